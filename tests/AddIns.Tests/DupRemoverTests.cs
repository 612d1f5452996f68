using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.XLDupRemover;
using AddinExpress.AddIns.XLDupRemover.Actions;
using AddinExpress.AddIns.XLDupRemover.Forms;
using AddinExpress.AddIns.Templates;
using DevExpress.XtraEditors;
using DuplicateRemover.Engine;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class DupRemoverTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws;

    public DupRemoverTests()
    {
        Dispose();
        ws = (Excel.Worksheet)host.NewWorkbook().Worksheets[1];
        Fill("A1", "Name|Qty", "a|1", "b|2", "a|1", "c|3", "B|2");
        host.Load(new AddinModule());
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Contoso Software\Duplicate Remover for Excel", false);
        AppOptions.TemporaryOptions.SecondRangeSave = null;
    }

    void Fill(string cell, params string[] rows)
    {
        for (int r = 0; r < rows.Length; r++)
        {
            string[] values = rows[r].Split('|');
            for (int c = 0; c < values.Length; c++)
                ((Excel.Range)ws.Range[cell].Cells[r + 1, c + 1]).Value2 = double.TryParse(values[c], out double d) ? (object)d : values[c];
        }
    }

    /// <summary>The cells of the active sheet, rows joined with ";" and cells with "|".</summary>
    string Read(string address)
    {
        Excel.Range range = ((Excel.Worksheet)host.App.ActiveSheet).Range[address];
        return string.Join(";", Enumerable.Range(1, range.Rows.Count).Select(r => string.Join("|",
            Enumerable.Range(1, range.Columns.Count).Select(c => Convert.ToString(((Excel.Range)range.Cells[r, c]).Value2)))));
    }


    static void Choose(object form, string radioButtons, object value)
    {
        object group = Field<object>(form, radioButtons);
        group.GetType().GetProperty("Value").SetValue(group, value);
    }

    static void Click(object form, string button) => Field<SimpleButton>(form, button).PerformClick();

    /// <summary>
    /// Drives the wizard from the table selected on the sheet: the licence helper refuses, so the
    /// navigation is connected as for a licensed copy and, once Finish has passed the pages, the run
    /// is made as Finish makes it behind the licence check.
    /// </summary>
    xdrWizard RunWizard(string table, string table2, Enum find, ProcessAction action, CopyOption copy = CopyOption.coNewWorksheet, string dest = null)
    {
        ws.Range[table].Select();
        xdrWizard wizard;
        using (AdxThreadInfo thr = new AdxThreadInfo())
            wizard = new xdrWizard(thr);
        wizard.GetType().GetMethod("ConnectButtonHandlers", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, null);
        wizard.Show();
        Click(wizard, "btnNext");
        Field<CheckEdit>(wizard, table2 == null ? "rbSearchSingleRange" : "rbSearchCompareTwoLists").Checked = true;
        Click(wizard, "btnNext");
        if (table2 != null)
        {
            Field<ButtonEdit>(wizard, "edSecondRangeCTR").Text = table2;
            Click(wizard, "btnNext");
        }
        Choose(wizard, table2 == null ? "FindDataTypeSSR_RadioButtons" : "FindDataTypeCTR_RadioButtons", find);
        Click(wizard, "btnNext");
        Click(wizard, "btnNext");
        Choose(wizard, "ProcessAction_RadioButtons", action);
        Choose(wizard, "CopyOption_RadioButtons", copy);
        Field<ButtonEdit>(wizard, "edCopyDestRange").Text = dest;
        Click(wizard, "btnFinish");
        Assert.Equal("Finish", Field<DevExpress.XtraTab.XtraTabControl>(wizard, "pcMain").SelectedTabPage.Text);
        wizard.ActionProcess.Run();
        wizard.Close();
        return wizard;
    }

    /// <summary>
    /// From Excel's window, both commands stop at the licence helper's trial form: closed, nothing runs.
    /// </summary>
    [Theory]
    [InlineData("IXNENEX.DRE.RIBBON.ADVANCED_WIZARD")]
    [InlineData("IXNENEX.DRE.RIBBON.QUICK_REMOVER")]
    public void CommandsStopAtTheLicenceGate(string ribbonId)
    {
        using (Ui.ExcelInFront())
        {
            bool trialShown = false;
            Ui.When<trialForm>(form => { trialShown = !Ui.Find<Button>(form, "btnContinue").Enabled; form.Close(); });
            host.Click(ribbonId);
            Assert.True(trialShown);
            Assert.Equal("Name|Qty;a|1;b|2;a|1;c|3;B|2", Read("A1:B6"));
        }
    }

    /// <summary>
    /// About shows the collection's about form; Enter Code asks the licence helper, which declines,
    /// so the wizard's navigation stays cut off.
    /// </summary>
    [Fact]
    public void AboutAndEnterCodeKeepTheWizardLocked()
    {
        using (AdxThreadInfo thr = new AdxThreadInfo())
        using (xdrWizard wizard = new xdrWizard(thr))
        {
            wizard.Show();
            bool about = false;
            Ui.When<aboutForm>(form => { about = true; form.Close(); });
            Field<DevExpress.XtraBars.BarButtonItem>(wizard, "btnAbout").PerformClick();
            Click(wizard, "btnEnterCode");
            Click(wizard, "btnNext");
            Assert.True(about);
            Assert.Equal("Welcome", Field<DevExpress.XtraTab.XtraTabControl>(wizard, "pcMain").SelectedTabPage.Text);
        }
    }

    [Theory]
    [InlineData((int)FindDataTypeSSR.fdsDuplicates, (int)ProcessAction.daDelete, "A1:B7", "Name|Qty;a|1;b|2;c|3;|;|;|")]
    [InlineData((int)FindDataTypeSSR.fdsDuplicatesAnd1stOne, (int)ProcessAction.daAddStatusColumn, "C1:C3", "Duplicate Remover marks;Duplicate or 1st occurrence;Duplicate or 1st occurrence")]
    [InlineData((int)FindDataTypeSSR.fdsUniques, (int)ProcessAction.daCopy, "A1:B3", "Name|Qty;c|3;|")]
    [InlineData((int)FindDataTypeSSR.fdsUniquesAnd1stOne, (int)ProcessAction.daSelect, "A2:B3", "a|1;b|2")]
    public void WizardSingleTable(int find, int action, string address, string expected)
    {
        RunWizard("A3", null, (FindDataTypeSSR)find, (ProcessAction)action);
        Assert.Equal(expected, Read(address));
        if ((ProcessAction)action == ProcessAction.daSelect)
            Assert.Equal("$A$2:$B$3,$A$5:$B$5", ((Excel.Range)host.App.Selection).Address);
    }

    [Fact]
    public void WizardSingleTableColorsDuplicates()
    {
        RunWizard("A3", null, FindDataTypeSSR.fdsDuplicates, ProcessAction.daColor);
        Assert.Equal(new[] { false, true, false, true }, new[] { "A3", "A4", "B5", "B6" }.Select(a => Convert.ToInt32(ws.Range[a].Interior.ColorIndex) == 3));
    }

    [Theory]
    [InlineData((int)FindDataTypeCTR.fdCTRDuplicates, (int)ProcessAction.daMove, "Name|Qty;a|1;b|2;a|1;B|2", "A1:B5", "Name|Qty;c|3;|;|;|")]
    [InlineData((int)FindDataTypeCTR.fdCTRUniques, (int)ProcessAction.daAddStatusColumn, "|;|;|;|;|", "C1:C7", "Duplicate Remover marks;;;;Unique;;")]
    public void WizardTwoTables(int find, int action, string moved, string address, string expected)
    {
        Fill("F1", "Name|Qty", "a|1", "B|2");
        RunWizard("A1", "F1:G3", (FindDataTypeCTR)find, (ProcessAction)action, CopyOption.coExistingWorksheet, "J1");
        Assert.Equal(moved, Read("J1:K5"));
        Assert.Equal(expected, Read(address));
    }

    [Fact]
    public void QuickRemoverDeletesDuplicatesOfTheTableAroundTheCell()
    {
        ws.Range["B4"].Select();
        using (frmQuickDuplicates form = new frmQuickDuplicates())
        {
            form.Show();
            Click(form, "btnOK");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("2 duplicate values have been found and deleted.", form.ActionProcess.GetFinalMessage());
        }
        Assert.Equal("Name|Qty;a|1;b|2;c|3;|", Read("A1:B5"));
        Assert.Equal(ProcessAction.daDelete, new AppOptions().QuickRemove_ProcessAction);
    }

    [Fact]
    public void WizardOptionsAreSavedWhenItClosesAndRestored()
    {
        RunWizard("A3", null, FindDataTypeSSR.fdsUniques, ProcessAction.daColor);
        AppOptions options = new AppOptions();
        Assert.True(options.SearchSingleRange);
        Assert.Equal(FindDataTypeSSR.fdsUniques, options.FindDataTypeSSR);
        Assert.Equal(ProcessAction.daColor, options.ProcessAction);
        Assert.Equal(37, options.ColorIndex);
    }

    /// <summary>
    /// Keys ignore letter case; extra spaces and empty keys count only when they are not ignored.
    /// </summary>
    [Theory]
    [InlineData(true, true, "1;1;1;;;")]
    [InlineData(false, false, "1;;1;1;1;")]
    public void KeyRules(bool ignoreSpaces, bool ignoreEmpty, string marked)
    {
        Fill("D1", "a b", " a  b ", "A B", "", "", "c");
        ActionProcess process = new ActionProcess(new AppOptions());
        process.Options.SearchSingleRange = true;
        process.Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicatesAnd1stOne;
        process.Options.ProcessAction = ProcessAction.daAddStatusColumn;
        process.Options.IgnoreExtraSpaces = ignoreSpaces;
        process.Options.IgnoreEmptyValues = ignoreEmpty;
        process.SourceSSR.SetBaseRange(ws.Range["D1:D6"]);
        process.SourceSSR.HasHeaderRow = false;
        process.SourceSSR.RangeColumns.KeyColumns.AddRange(process.SourceSSR.RangeColumns);
        process.Run();
        Assert.Equal(marked, string.Join(";", Read("E1:E6").Split(';').Select(s => s == "" ? "" : "1")));
    }
}
