using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlDataManager;
using ClosedXML.Excel;
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class DataManagerTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly AddinModule module = new AddinModule();
    Excel.Worksheet ws;

    public DataManagerTests()
    {
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
        Ui.Messages.Clear();
        Ui.Pump(() => true);
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
    }



    /// <summary>Opens a book with the texts in A1 down and connects the module.</summary>
    void Book(params string[] cells)
    {
        string path = Path.Combine(Path.GetTempPath(), "cellcleaner.xlsx");
        using (var wb = new XLWorkbook())
        {
            IXLWorksheet s = wb.AddWorksheet("Sheet1");
            for (int i = 0; i < cells.Length; i++) s.Cell(i + 1, 1).Value = cells[i];
            wb.SaveAs(path);
        }
        ws = (Excel.Worksheet)host.Open(path).Worksheets[1];
        host.Load(module);
    }

    /// <summary>Opens the pane as the ribbon button does once the trial check has passed.</summary>
    DataManagerPane Pane(params string[] cells)
    {
        if (ws == null) Book(cells);
        Call(module, "ShowPanel");
        return (DataManagerPane)Field<AddinExpress.XL.ADXExcelTaskPanesManager>(module, "xlTaskPanesManager").Items[0].TaskPaneInstance;
    }

    /// <summary>Ticks exactly the named options of the pane, types the range and clicks the group's Run button.</summary>
    static void Run(DataManagerPane pane, int group, string range, params string[] options)
    {
        foreach (CheckEdit check in Checks(pane))
            check.Checked = options.Contains(check.Name);
        pane.edSecondRange.Text = range;
        Call(pane, "btnRun" + group + "_Click", null, EventArgs.Empty);
    }

    static CheckEdit[] Checks(Control c) => c.Controls.Cast<Control>().SelectMany(x => (x is CheckEdit e ? new[] { e } : new CheckEdit[0]).Concat(Checks(x))).ToArray();

    string Cell(int row) => Convert.ToString(((Excel.Range)ws.Cells[row, 1]).Value2);

    [Fact]
    public void TrimRemovesSpacesAndNbspEntities()
    {
        var pane = Pane("  hello   world  ", "a&nbsp;b", "x");
        Run(pane, 1, "A1:A3", "chTrimTrailingLeadingSpaces", "chTrimSpacesBetween", "chRemoveNbsp");
        Assert.Equal(new[] { "hello world", "ab", "x" }, new[] { Cell(1), Cell(2), Cell(3) });
        Assert.Equal(new[] { "7 values were trimmed." }, Ui.Messages);
    }

    [Fact]
    public void ChangeCaseCapitalizesEachWord()
    {
        var pane = Pane("miXed woRDs", "hello-wORLD 2nd");
        Run(pane, 2, "A1:A2", "chChangeCaseProper");
        Assert.Equal(new[] { "Mixed Words", "Hello-World 2nd" }, new[] { Cell(1), Cell(2) });
        Assert.Equal(new[] { "2 cells were processed." }, Ui.Messages);
    }

    /// <summary>The typed characters join the history; a cell that only lost a NUL is written too (ordinal test).</summary>
    [Fact]
    public void RemoveCharactersDropsTheTickedKinds()
    {
        var pane = Pane("x", "a1b2,c$");
        ((Excel.Range)ws.Cells[1, 1]).Value2 = "a\0b";
        Field<ComboBoxEdit>(pane, "cbCustomCharacters").Text = "$";
        Run(pane, 3, "A1:A2", "chRemoveNonPrintingCharacters", "chRemoveDigitalCharacters", "chRemoveCustomCharacters");
        Assert.Equal(new[] { "ab", "ab,c" }, new[] { Cell(1), Cell(2) });
        Assert.Equal(new[] { "4 values were removed." }, Ui.Messages);
        Assert.Equal("$", Field<ComboBoxEdit>(pane, "cbCustomCharacters").Properties.Items[0]);
    }

    [Fact]
    public void ConvertTurnsTextToNumbersAndReplacesCharacters()
    {
        var pane = Pane("1 234", "a,b;c", "line1\nline2");
        Field<ComboBoxEdit>(pane, "cbCharSet").Text = ",;";
        Field<ComboBoxEdit>(pane, "cbChar1").Text = "-";
        Field<ComboBoxEdit>(pane, "cbChar2").Text = "/";
        Field<ComboBoxEdit>(pane, "cbChar2").Text = "//";
        Run(pane, 4, "A1:A3", "chTextToNumber", "chCharSetToSymbol", "chCarriageReturnToSymbol");
        Assert.Equal(1234d, ((Excel.Range)ws.Cells[1, 1]).Value2);
        Assert.Equal(new[] { "a-b-c", "line1/line2" }, new[] { Cell(2), Cell(3) });
        Assert.Equal(new[] { "3 cells were processed." }, Ui.Messages);
    }

    /// <summary>The box follows the selection and is picked with Excel's InputBox; an empty range is refused.</summary>
    [Fact]
    public void RangeBoxFollowsSelectionAndPicker()
    {
        var pane = Pane("a", "b", "", "d");
        ws.Range["A1"].Select();
        Assert.Equal("$A$1", pane.edSecondRange.Text);
        string offered = null;
        pane.edSecondRange.Text = "";
        Ui.When<Form>(_ =>
        {
            Form box = Application.OpenForms.Cast<Form>().Single(f => f.Name == "InputBox");
            offered = box.Controls["Edit"].Text;
            box.Controls["Edit"].Text = "A3";
            ((Button)box.AcceptButton).PerformClick();
        });
        pane.edSecondRange.PerformClick(null);
        Assert.Equal("$A$1:$A$2", offered);
        Assert.Equal("$A$3", pane.edSecondRange.Text);
        Run(pane, 1, "A3", "chTrimTrailingLeadingSpaces");
        Assert.Equal(new[] { "Selected range contains NO data!\nPlease select a range with data." }, Ui.Messages);
    }

    /// <summary>An address with the row missing at one end is no range: the run is refused and no cell changes.</summary>
    [Fact]
    public void AnAddressMissingARowIsRefused()
    {
        var pane = Pane("a", "b");
        Run(pane, 2, "A1:A", "chChangeCaseUpper");
        Assert.Equal(new[] { "Please select the valid range." }, Ui.Messages);
        Assert.Equal(new[] { "a", "b" }, new[] { Cell(1), Cell(2) });
    }

    [Fact]
    public void OptionsAreSavedAndComeBack()
    {
        var pane = Pane("a");
        Field<ComboBoxEdit>(pane, "cbCustomCharacters").Text = "#";
        Run(pane, 3, "A1", "chRemoveLetterCharacters", "chRemoveCustomCharacters");
        Call(module, "ShowPanel");
        Assert.False(pane.Visible);
        var again = new DataManagerPane();
        again.LoadSettings();
        Assert.Equal(new[] { "chRemoveCustomCharacters", "chRemoveLetterCharacters" }, Checks(again).Where(c => c.Checked).Select(c => c.Name).OrderBy(n => n));
        Assert.Equal("#", Field<ComboBoxEdit>(again, "cbCustomCharacters").Properties.Items[0]);
    }

    /// <summary>About shows the collection's about form; Activate asks the licence helper, which declines, so the Run buttons stay locked.</summary>
    [Fact]
    public void AboutAndActivateFromTheHeader()
    {
        var pane = Pane("a");
        bool about = false;
        Ui.When<aboutForm>(f => { about = true; f.Close(); });
        Ui.Find<SimpleButton>(pane, "btnAbout").PerformClick();
        Assert.True(about);
        Ui.Find<SimpleButton>(pane, "btnActivate").PerformClick();
        Assert.True(Ui.Find<SimpleButton>(pane, "btnActivate").Visible);
        Assert.False(Field<SimpleButton>(pane, "btnRun1").Enabled);
    }

    [Fact]
    public void RibbonButtonStopsAtTheLicenceGate()
    {
        Book("a");
        bool trialShown = false;
        Ui.When<trialForm>(form => { trialShown = !Ui.Find<Button>(form, "btnContinue").Enabled; form.Close(); });
        host.Click("adxRibbonButton_a24d62270ce74d3182fbb077930340c8");
        Assert.True(trialShown);
        Assert.Null(Field<AddinExpress.XL.ADXExcelTaskPanesManager>(module, "xlTaskPanesManager").Items[0].TaskPaneInstance);
    }

    /// <summary>Stop ends the whole run, not only the current area.</summary>
    [Fact]
    public void StopEndsTheRun()
    {
        Pane("a", "b", "c");
        var manager = module.DataManager;
        Assert.True(manager.CheckConditionBeforeRun("A1,A3"));
        var progress = (ProgressValueArgs)Activator.CreateInstance(typeof(ProgressValueArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null, null }, null);
        var op = new StopAfterFirst(manager, progress);
        manager.ProcessData(progress, new DataManagerOperation[] { op });
        Assert.Equal(1, op.Cells);
    }

    class StopAfterFirst : DataManagerOperation
    {
        readonly ProgressValueArgs progress;
        public int Cells;
        public StopAfterFirst(DataManager m, ProgressValueArgs p) : base(m) { progress = p; }
        internal override void Process(Excel.Range Cell) { Cells++; progress.Cancel = true; }
    }

    /// <summary>What counts as a space, a non-printing character and a number.</summary>
    [Fact]
    public void StepRules()
    {
        Book("\u00a0a\u00a0", "a \t\n b", "x", "1-2", " ", "-12", "1E+3");
        var cells = Enumerable.Range(1, 7).Select(r => (Excel.Range)ws.Cells[r, 1]).ToArray();
        cells[2].Value2 = "x\u200By\u0007\u040F\u0081";
        new TrimTrailingLeadingSpaces(null).Process(cells[0]);
        new RemoveIterativeSpaces(null).Process(cells[1]);
        new RemoveNonPrintingCharacters(null).Process(cells[2]);
        var toNumber = new TextToNumber(null, ".");
        foreach (var c in cells.Skip(3)) toNumber.Process(c);
        Assert.Equal(new object[] { "a", "a b", "xy\u040F", "1-2", " ", -12d, 1000d }, cells.Select(c => c.Value2));
        Assert.Equal(2, toNumber.CountProcessed());
    }
}
