using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.XLCombineRows;
using AddinExpress.AddIns.XLCombineRows.Classes;
using AddinExpress.AddIns.XLCombineRows.Forms;
using AddinExpress.AddIns.Templates;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class CombineRowsTests : IDisposable
{
    readonly HostSession host = new HostSession();
    Excel.Worksheet ws;

    public CombineRowsTests()
    {
        Dispose();
        ws = (Excel.Worksheet)host.NewWorkbook().Worksheets[1];
        Fill("A1", "Name|City|Phone", "a|X|1", "b|Y|2", "a|Z|3", "A |X|4", "c||5", "b||6");
        host.Load(new AddinModule());
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Example Software\Combine Rows Wizard for Excel", false);
    }

    void Fill(string cell, params string[] rows)
    {
        for (int r = 0; r < rows.Length; r++)
        {
            string[] values = rows[r].Split('|');
            for (int c = 0; c < values.Length; c++)
                if (values[c] != "")
                    ((Excel.Range)ws.Range[cell].Cells[r + 1, c + 1]).Value2 = double.TryParse(values[c], out double d) ? (object)d : values[c];
        }
    }

    /// <summary>The cells of the sheet, rows joined with ";" and cells with "|".</summary>
    string Read(string address)
    {
        Excel.Range range = ws.Range[address];
        return string.Join(";", Enumerable.Range(1, range.Rows.Count).Select(r => string.Join("|",
            Enumerable.Range(1, range.Columns.Count).Select(c => Convert.ToString(((Excel.Range)range.Cells[r, c]).Value2)))));
    }


    static void Click(object form, string button) => Field<SimpleButton>(form, button).PerformClick();

    /// <summary>Clicks the tick of the row named <paramref name="name"/>, as the user does.</summary>
    static void Tick(TreeList tree, string name)
    {
        tree.CloseEditor();
        tree.FocusedNode = tree.Nodes.First(n => (string)n.GetValue(tree.Columns[1]) == name);
        tree.FocusedColumn = tree.Columns[0];
        tree.ShowEditor();
    }

    /// <summary>Picks item <paramref name="index"/> of the open delimiter drop-down.</summary>
    static void PickDelimiter(TreeList tree, int index)
    {
        ComboBoxEdit combo = (ComboBoxEdit)tree.ActiveEditor;
        ((ListBox)((ToolStripControlHost)((ToolStripDropDown)combo.PopupWindow).Items[0]).Control).SelectedIndex = index;
        combo.ClosePopup();
    }

    /// <summary>
    /// Drives the wizard from the cell selected on the sheet. The licence helper refuses, so the
    /// navigation is connected as for a licensed copy; once Finish has passed the pages, the run
    /// is made as Finish makes it behind the licence check.
    /// </summary>
    crwWizard RunWizard(string cell, string[] keys, string[] combined, int[] delimiters, bool unique = false, bool skipEmpty = false, bool ignoreEmpty = false, Action<crwWizard> beforeRun = null, string pick = null, bool header = true)
    {
        crwWizard wizard = OpenWizard(cell);
        Click(wizard, "btnNext");
        if (pick != null)
            PickTable(wizard, pick);
        Click(wizard, "btnNext");
        Field<CheckEdit>(wizard, "cbDataRangeHasHeader").Checked = header;
        foreach (string key in keys)
            Tick(Field<TreeList>(wizard, "tblKeyColumns"), key);
        Field<CheckEdit>(wizard, "cbIgnoreEmptyValuesSSR").Checked = ignoreEmpty;
        Click(wizard, "btnNext");
        TreeList tree = Field<TreeList>(wizard, "tblCombineColumns");
        for (int i = 0; i < combined.Length; i++)
        {
            Tick(tree, combined[i]);
            PickDelimiter(tree, delimiters[i]);
        }
        Field<CheckEdit>(wizard, "cbMergeUniqueValues").Checked = unique;
        Field<CheckEdit>(wizard, "cbMergeNonEmptyValues").Checked = skipEmpty;
        Click(wizard, "btnFinish");
        Assert.Equal("Finish", Field<DevExpress.XtraTab.XtraTabControl>(wizard, "pcMain").SelectedTabPage.Text);
        beforeRun?.Invoke(wizard);
        wizard.ActionProcess.Run();
        wizard.Close();
        return wizard;
    }

    /// <summary>Clicks the button of the table box and answers Excel's InputBox with the address.</summary>
    static void PickTable(crwWizard wizard, string address)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "InputBox" && f.Visible);
            if (box == null) return;
            timer.Dispose();
            Ui.Find<TextBox>(box, "Edit").Text = address;
            Ui.Find<Button>(box, "OK").PerformClick();
        };
        timer.Start();
        Field<ButtonEdit>(wizard, "edSourceRange").PerformClick(null);
    }

    crwWizard OpenWizard(string cell)
    {
        ws.Range[cell].Select();
        crwWizard wizard;
        using (AdxThreadInfo thr = new AdxThreadInfo())
            wizard = new crwWizard(thr);
        wizard.GetType().GetMethod("ConnectButtonHandlers", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, null);
        wizard.Show();
        return wizard;
    }

    /// <summary>
    /// Rows with equal names (letter case and extra spaces aside) become the first of them; the
    /// cities and phones of the group are joined with their delimiters. The choices are saved.
    /// </summary>
    [Theory]
    [InlineData(false, false, "Name|City|Phone;a|X; Z; X|1, 3, 4;b|Y; |2, 6;c||5;||;||;||")]
    [InlineData(true, true, "Name|City|Phone;a|X; Z|1, 3, 4;b|Y|2, 6;c||5;||;||;||")]
    public void WizardCombinesRowsWithEqualKeys(bool unique, bool skipEmpty, string expected)
    {
        crwWizard wizard = RunWizard("B3", new[] { "Name" }, new[] { "City", "Phone" }, new[] { 0, 1 }, unique, skipEmpty);
        Assert.Equal(expected, Read("A1:C7"));
        Assert.Equal(DialogResult.OK, wizard.DialogResult);
        Assert.Equal("6 rows have been processed.\r\n5 duplicate rows were combined into 2 rows.\r\n1 unique rows were left unchanged.", wizard.ActionProcess.GetFinalMessage().Replace(Environment.NewLine, "\r\n"));
        AppOptions options = new AppOptions();
        Assert.Equal(new[] { unique, skipEmpty }, new[] { options.MergeUniqueValues, options.MergeNonEmptyValues });
    }

    /// <summary>
    /// Several key columns must all match; rows whose keys are all empty merge only when empty
    /// values are not ignored; without a header the first row is data, its columns named by letter.
    /// Numbers joined with spaces stay text.
    /// </summary>
    [Theory]
    [InlineData("Name,City", false, true, "Phone", 3, "Name|City|Phone;a|X|1\n4;b|Y|2;a|Z|3;c||5;b||6;||")]
    [InlineData("City", false, true, "Name", 1, "Name|City|Phone;a, A |X|1;b|Y|2;a|Z|3;c, b||5;||;||")]
    [InlineData("City", true, true, "Name", 1, "Name|City|Phone;a, A |X|1;b|Y|2;a|Z|3;c||5;b||6;||")]
    [InlineData("Column A", false, false, "Column C", 2, "Name|City|Phone;a|X|1 3 4;b|Y|2 6;c||5;||;||;||")]
    public void KeyRules(string keys, bool ignoreEmpty, bool header, string combined, int delimiter, string expected)
    {
        RunWizard("A1", keys.Split(','), new[] { combined }, new[] { delimiter }, ignoreEmpty: ignoreEmpty, header: header);
        Assert.Equal(expected, Read("A1:C7"));
    }

    /// <summary>A table picked with Excel's InputBox: only its rows are combined.</summary>
    [Fact]
    public void WizardCombinesTheRowsOfAPickedTable()
    {
        RunWizard("B3", new[] { "Name" }, new[] { "City", "Phone" }, new[] { 0, 1 }, pick: "A1:C5");
        Assert.Equal("Name|City|Phone;a|X; Z; X|1, 3, 4;b|Y|2;c||5;b||6;||;||", Read("A1:C7"));
    }

    /// <summary>In an Excel table the rows are combined in the same way, and the table shrinks by the deleted rows.</summary>
    [Fact]
    public void WizardCombinesTheRowsOfAnExcelTable()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "crw-table.xlsx");
        using (var book = new ClosedXML.Excel.XLWorkbook())
        {
            var sheet = book.AddWorksheet("Sheet1");
            for (int r = 1; r <= 7; r++)
                for (int c = 1; c <= 3; c++)
                    sheet.Cell(r, c).Value = ClosedXML.Excel.XLCellValue.FromObject(((Excel.Range)ws.Cells[r, c]).Value2);
            sheet.Range("A1:C7").CreateTable();
            book.SaveAs(path);
        }
        ws = (Excel.Worksheet)host.Open(path).Worksheets[1];
        RunWizard("B3", new[] { "Name" }, new[] { "City", "Phone" }, new[] { 0, 1 });
        Assert.Equal("Name|City|Phone;a|X; Z; X|1, 3, 4;b|Y; |2, 6;c||5;||;||;||", Read("A1:C7"));
        Assert.Equal("$A$1:$C$4", ws.Range["A1"].ListObject.Range.Address);
    }

    class StopAtStep : AddinExpress.AddIns.XLCombineRows.Classes.IProgressControl
    {
        public Action Stop;
        int steps;
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int Position { get; set; }
        public int Step { get; set; }
        public void PerformStep() { if (++steps == 2) Stop(); }
    }

    /// <summary>Stop in the middle of the run leaves the table, and Excel's alerts, as they were.</summary>
    [Fact]
    public void StopLeavesTheTableAsItWas()
    {
        crwWizard wizard = RunWizard("B3", new[] { "Name" }, new[] { "City" }, new[] { 0 },
            beforeRun: w => w.ActionProcess.ProgressIndicator = new StopAtStep { Stop = () => Click(w, "btnStop") });
        Assert.Equal("Name|City|Phone|;a|X|1|;b|Y|2|;a|Z|3|;A |X|4|;c||5|;b||6|", Read("A1:D7"));
        Assert.True(host.App.DisplayAlerts);
        Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
    }

    /// <summary>Next and Finish keep the page, with a message, until the choices make sense.</summary>
    [Theory]
    [InlineData("", null, "Key columns", "You must select at least one column for comparison.")]
    [InlineData("Name,City,Phone", null, "Key columns", "Please unselect the column(s) with the values you need to merge.")]
    [InlineData("Name", "", "Columns to combine", "You must select at least one column from the Table.")]
    public void PagesRefuseMissingChoices(string keys, string combined, string page, string message)
    {
        Ui.Pump(() => true);
        Ui.Messages.Clear();
        using (crwWizard wizard = OpenWizard("B3"))
        {
            Click(wizard, "btnNext");
            Click(wizard, "btnNext");
            foreach (string key in keys.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Tick(Field<TreeList>(wizard, "tblKeyColumns"), key);
            Click(wizard, "btnNext");
            if (combined != null)
                Click(wizard, "btnFinish");
            Assert.Equal(page, Field<DevExpress.XtraTab.XtraTabControl>(wizard, "pcMain").SelectedTabPage.Text);
            Assert.Equal(new[] { message }, Ui.Messages);
        }
    }

    /// <summary>
    /// From Excel's window the ribbon button stops at the licence helper's trial form: closed,
    /// nothing runs.
    /// </summary>
    [Fact]
    public void RibbonButtonStopsAtTheLicenceGate()
    {
        using (Ui.ExcelInFront())
        {
            bool trialShown = false;
            Ui.When<trialForm>(form => { trialShown = true; form.Close(); });
            host.Click("IXNENEX.ADDINS.CRW.RIBBON.ADVANCED_WIZARD");
            Assert.True(trialShown);
            Assert.Equal("Name|City|Phone;a|X|1;b|Y|2", Read("A1:C3"));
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
        using (crwWizard wizard = new crwWizard(thr))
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
}
