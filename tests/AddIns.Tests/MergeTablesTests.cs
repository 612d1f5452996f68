using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.XLMergeTables;
using AddinExpress.AddIns.XLMergeTables.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class MergeTablesTests : IDisposable
{
    const string Master = "Id|Name|Price;1|a|10;2|b|20;3|c|30", Merged = "Id|Name|Price|Stock|MTW Status;1|a|10||Non-updated;2|b|25|5|Updated;3|c||7|Updated;4||40|8|New row";
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws, lookup;

    public MergeTablesTests()
    {
        Dispose();
        Excel.Workbook book = host.NewWorkbook();
        ws = (Excel.Worksheet)book.Worksheets[1];
        lookup = (Excel.Worksheet)book.Worksheets[2];
        Fill(ws, Master);
        Fill(lookup, "Id|Price|Stock;2|25|5;3||7;4|40|8");
        lookup.Activate();
        lookup.Range["A1"].Select();
        ws.Activate();
        host.Load(new AddinModule());
        Ui.Pump(() => true);
        Ui.Messages.Clear();
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Add-in Express\Merge Tables Wizard for Excel", false);
        AppOptions.TemporaryOptions.SecondRangeSave = null;
    }

    static void Fill(Excel.Worksheet sheet, string rows)
    {
        string[] lines = rows.Split(';');
        for (int r = 0; r < lines.Length; r++)
        {
            string[] values = lines[r].Split('|');
            for (int c = 0; c < values.Length; c++)
                ((Excel.Range)sheet.Cells[r + 1, c + 1]).Value2 = double.TryParse(values[c], out double d) ? (object)d : values[c];
        }
    }

    /// <summary>The cells, rows joined with ";" and cells with "|".</summary>
    static string Read(Excel.Worksheet sheet, string address)
    {
        Excel.Range range = sheet.Range[address];
        return string.Join(";", Enumerable.Range(1, range.Rows.Count).Select(r => string.Join("|",
            Enumerable.Range(1, range.Columns.Count).Select(c => Convert.ToString(((Excel.Range)range.Cells[r, c]).Value2)))));
    }


    static void Next(mtwWizard wizard) => Field<SimpleButton>(wizard, "btnNext").PerformClick();

    static string Page(mtwWizard wizard) => Field<DevExpress.XtraTab.XtraTabControl>(wizard, "pcMain").SelectedTabPage.Name;

    /// <summary>Clicks the key check box of a master column, as the user does.</summary>
    static void CheckKey(mtwWizard wizard, int row)
    {
        var tree = Field<TreeList>(wizard, "tblKeyColumns");
        tree.FocusedNode = tree.Nodes[row];
        tree.FocusedColumn = Field<TreeListColumn>(wizard, "colCheckboxColumnCTR");
        tree.ShowEditor();
        ((ComboBoxEdit)tree.ActiveEditor).ClosePopup();
        tree.HideEditor();
    }

    /// <summary>Picks the lookup table in the tree of sheets (book 1, sheet n): the table around that sheet's selection.</summary>
    static void PickSheet(mtwWizard wizard, int sheet)
    {
        var tree = Field<TreeList>(wizard, "trSecondRange");
        tree.FocusedNode = tree.Nodes[0].Nodes[sheet - 1];
    }

    /// <summary>
    /// The wizard on the table around B2, navigation connected as for a licensed copy (the licence
    /// helper refuses).
    /// </summary>
    mtwWizard OpenWizard()
    {
        ws.Range["B2"].Select();
        mtwWizard wizard;
        using (AdxThreadInfo thr = new AdxThreadInfo())
            wizard = new mtwWizard(thr);
        Call(wizard, "ConnectButtonHandlers");
        Call(wizard, "RefreshButtons");
        wizard.Show();
        Next(wizard);
        return wizard;
    }

    /// <summary>
    /// Goes through the steps with the table on Sheet2 as lookup table and Id as key, sets the
    /// options, and clicks Finish: it stops at the licence check, so the merge then runs as Finish
    /// runs it behind the check.
    /// </summary>
    string RunWizard(Action<mtwWizard> options = null)
    {
        using (mtwWizard wizard = OpenWizard())
        {
            Next(wizard);
            PickSheet(wizard, 2);
            Next(wizard);
            CheckKey(wizard, 0);
            Next(wizard);
            Next(wizard);
            options?.Invoke(wizard);
            Field<SimpleButton>(wizard, "btnFinish").PerformClick();
            Assert.Equal("tsFinish", Page(wizard));
            Assert.Equal("", Read(ws, "D1"));
            wizard.Options.Save();
            wizard.ActionProcess.Run();
            return wizard.ActionProcess.GetFinalMessage();
        }
    }

    /// <summary>From Excel's window, the button and the shortcut stop at the licence helper's trial form: closed, nothing runs.</summary>
    [Fact]
    public void CommandsStopAtTheLicenceGate()
    {
        using (Ui.ExcelInFront())
        {
            int trialShown = 0;
            for (int i = 0; i < 2; i++)
            {
                Ui.When<trialForm>(form => { trialShown++; form.Close(); });
                if (i == 0) host.Click("IXNENEX.MTW.RIBBON.ADVANCED_WIZARD"); else host.Press("Ctrl+Shift+M");
            }
            Assert.Equal(2, trialShown);
            Assert.Equal(Master, Read(ws, "A1:C4"));
        }
    }

    /// <summary>
    /// By default matched rows are updated (an empty lookup value clears the master cell), the
    /// other lookup columns are added, a status column is filled and unmatched lookup rows are
    /// appended; the helper columns on both sheets go again.
    /// </summary>
    [Fact]
    public void WizardMergesTheLookupTable()
    {
        Assert.StartsWith("2 of 3 matching rows were found.", RunWizard());
        Assert.Equal(Merged, Read(ws, "A1:E5"));
        Assert.Equal("Id|Price|Stock|;2|25|5|;3||7|;4|40|8|", Read(lookup, "A1:D4"));
    }

    static ClosedXML.Excel.IXLRange Cells(Excel.Worksheet sheet, string address) =>
        ((ClosedXML.Excel.IXLWorksheet)typeof(Excel.Worksheet).GetField("Sheet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sheet)).Range(address);

    /// <summary>A master table that is an Excel table widens over the added columns and takes the new rows.</summary>
    [Fact]
    public void MasterTableObjectGrows()
    {
        Cells(ws, "A1:C4").CreateTable();
        RunWizard();
        Assert.Equal(Merged, Read(ws, "A1:E5"));
        Assert.Equal("$A$1:$E$5", ws.Range["A1"].ListObject.Range.Address);
    }

    /// <summary>A filtered master table: only its visible rows are merged, the filtered-out row stays hidden and as it was, no rows are appended.</summary>
    [Fact]
    public void FilteredMasterMergesOnlyItsVisibleRows()
    {
        Cells(ws, "A1:C4").SetAutoFilter().Column(2).NotEqualTo("b");
        Assert.StartsWith("1 of 2 matching rows were found.", RunWizard());
        Assert.Equal("Id|Name|Price|Stock|MTW Status;1|a|10||Non-updated;2|b|20||;3|c||7|Updated;||||", Read(ws, "A1:E5"));
        Assert.True((bool)ws.Range["A3"].EntireRow.Hidden);
    }

    [Theory]
    [InlineData("cbUpdateWithNonEmptyValues", "A1:E5", "Id|Name|Price|Stock|MTW Status;1|a|10||Non-updated;2|b|25|5|Updated;3|c|30|7|Updated;4||40|8|New row")]
    [InlineData("cbInsertUpdateStatusColumn", "A1:E5", "Id|Name|Price|Stock|;1|a|10||;2|b|25|5|;3|c||7|;4||40|8|")]
    [InlineData("cbAddNewRows", "A4:E5", "3|c||7|Updated;||||")]
    public void OptionsChangeTheMerge(string option, string address, string expected)
    {
        RunWizard(wizard => Field<CheckEdit>(wizard, option).Checked ^= true);
        Assert.Equal(expected, Read(ws, address));
        Assert.Equal(option == "cbUpdateWithNonEmptyValues", new AppOptions().UpdateWithNonEmptyValues);
    }

    [Fact]
    public void OnlyEmptyMasterCellsAreUpdated()
    {
        ws.Range["C3"].Value2 = "";
        RunWizard(wizard => Field<CheckEdit>(wizard, "cbUpdateOnlyEmptyMasterTableValues").Checked = true);
        Assert.Equal("10;25;30;40", Read(ws, "C2:C5"));
    }

    /// <summary>Updated cells take the chosen palette colour (the 56th is there too); the others lose theirs.</summary>
    [Fact]
    public void UpdatedCellsAreColoured()
    {
        ws.Range["C2"].Interior.ColorIndex = 6;
        RunWizard(wizard =>
        {
            Field<CheckEdit>(wizard, "cbChangeUpdatedValuesColor").Checked = true;
            Field<CheckEdit>(wizard, "cbClearColorOfNonUpdatedCells").Checked = true;
            Field<ComboBoxEdit>(wizard, "cmbUpdatedValuesColor").SelectedIndex = 55;
        });
        Assert.Equal(new[] { -4142, 56, 56 }, new[] { "C2", "C3", "C4" }.Select(a => Convert.ToInt32(ws.Range[a].Interior.ColorIndex)));
    }

    [Fact]
    public void NothingMatchedRollsBack()
    {
        Fill(lookup, "Id|Price|Stock;7|25|5;8||7;9|40|8");
        string message = RunWizard(wizard => Field<CheckEdit>(wizard, "cbAddNewRows").Checked = false);
        Assert.StartsWith("No matching rows were found.", message);
        Assert.Equal(Master + ";||", Read(ws, "A1:C5"));
        Assert.Equal("|;|;|;|", Read(ws, "D1:E4"));
    }

    /// <summary>A warning in the middle of the merge leaves Excel's alerts and AutoCorrect as they were.</summary>
    [Fact]
    public void AWarningRestoresExcelSettings()
    {
        lookup.Range["A3"].Value2 = new string('x', 300);
        Assert.Throws<EAdxExcelAddinWarning>(() => RunWizard());
        Assert.True(host.App.DisplayAlerts);
        Assert.True(host.App.AutoCorrect.AutoExpandListRange);
        Assert.Equal(Master, Read(ws, "A1:C4"));
    }

    /// <summary>The licence helper refuses: the wizard shows the expired trial, Enter Code is declined, and it cannot go on.</summary>
    [Fact]
    public void ExpiredWizardStaysOnWelcome()
    {
        using (AdxThreadInfo thr = new AdxThreadInfo())
        using (mtwWizard wizard = new mtwWizard(thr))
        {
            wizard.Show();
            bool about = false;
            Ui.When<aboutForm>(form => { about = true; form.Close(); });
            Field<DevExpress.XtraBars.BarButtonItem>(wizard, "btnAbout").PerformClick();
            Field<SimpleButton>(wizard, "btnEnterCode").PerformClick();
            Next(wizard);
            Assert.True(about);
            Assert.Equal("Your trial period has expired.", Field<LabelControl>(wizard, "lblTrialInfo").Text);
            Assert.Equal("tsWelcome", Page(wizard));
        }
    }

    /// <summary>Stop ends the run after the block in hand: no headers, no appended rows, and Excel's alerts back on.</summary>
    [Fact]
    public void StopCancelsTheMerge()
    {
        RunWizard(wizard => wizard.ActionProcess.ProcessRows += delegate { Field<SimpleButton>(wizard, "btnStop").PerformClick(); });
        Assert.True(host.App.DisplayAlerts);
        Assert.Equal("Id|Name|Price||;1|a|10||Non-updated;2|b|25|5|Updated;3|c||7|Updated;||||", Read(ws, "A1:E5"));
    }

    /// <summary>Each step refuses what it cannot take, with a message, and stays.</summary>
    [Fact]
    public void StepsRefuseBadInput()
    {
        using (mtwWizard wizard = OpenWizard())
        {
            Field<ButtonEdit>(wizard, "edFirstRange").Text = "$A$1:$C$1";
            Next(wizard);
            Assert.Equal("tsSelectFirstRange", Page(wizard));
            Field<ButtonEdit>(wizard, "edFirstRange").Text = "$A$1:$C$4";
            Next(wizard);
            PickSheet(wizard, 1);
            Next(wizard);
            Assert.Equal("tsSelectSecondRange", Page(wizard));
            PickSheet(wizard, 2);
            Next(wizard);
            Next(wizard);
            Assert.Equal("tsKeyColumns", Page(wizard));
        }
        Assert.Equal(new[] { "The Master Table is not valid!", "Master and Lookup tables must not overlap!", "Please select at least one column for comparison." },
            Ui.Messages.Select(m => m.Split('\n')[0]));
    }
}
