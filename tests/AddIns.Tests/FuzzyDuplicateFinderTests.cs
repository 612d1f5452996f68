using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.FuzzyDuplicateFinder;
using AddinExpress.XL;
using ClosedXML.Excel;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class FuzzyDuplicateFinderTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly AddinModule module = new AddinModule();
    Excel.Worksheet ws;

    public FuzzyDuplicateFinderTests()
    {
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
        Ui.Messages.Clear();
        Ui.MessageAnswer = DialogResult.OK;
        Ui.Pump(() => true);
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
    }


    /// <summary>Opens a book with the texts in A1 down and connects the module as Excel does.</summary>
    void Book(params string[] cells)
    {
        string path = Path.Combine(Path.GetTempPath(), "fuzzy.xlsx");
        using (var wb = new XLWorkbook())
        {
            IXLWorksheet s = wb.AddWorksheet("Sheet1");
            for (int i = 0; i < cells.Length; i++) s.Cell(i + 1, 1).Value = cells[i];
            wb.SaveAs(path);
        }
        ws = (Excel.Worksheet)host.Open(path).Worksheets[1];
        host.Load(module);
    }

    /// <summary>Opens the pane as ShowFinder does once the licence gate has let it through.</summary>
    xlFinderTaskPane Pane(params string[] cells)
    {
        Book(cells);
        ADXExcelTaskPanesCollectionItem item = Field<ADXExcelTaskPanesManager>(module, "adxExcelTaskPanesManager").Items[0];
        typeof(ADXExcelTaskPanesCollectionItem).InvokeMember("CreateTaskPane", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, item, null);
        var pane = (xlFinderTaskPane)item.TaskPaneInstance;
        pane.InitControls(null);
        module.Settings.btnFinderPressed = true;
        module.enableFinder = true;
        pane.Show();
        return pane;
    }

    static FuzzyFinderTreeList Tree(xlFinderTaskPane pane) => Field<FuzzyFinderTreeList>(pane, "treeList");

    /// <summary>Types the range and the options and clicks Search; returns the groups as "name: values (addresses)".</summary>
    static string[] Search(xlFinderTaskPane pane, string range, int maxDiff = 1, int minLength = 2, string delimiters = null)
    {
        Field<DevExpress.XtraEditors.ButtonEdit>(pane, "ebUsedRange").Text = range;
        pane.spMaxNumberDiff.Value = maxDiff;
        pane.spMinLength.Value = minLength;
        pane.checkSplitCell.Checked = delimiters != null;
        if (delimiters != null) pane.cbDelimiters.Text = delimiters;
        Field<DevExpress.XtraEditors.SimpleButton>(pane, "btnSearchTypos").PerformClick();
        return Tree(pane).Nodes.Cast<TreeListNode>().Select(g => g.GetValue(0) + ": " +
            string.Join(", ", g.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(0) + " " + n.GetValue(3)))).ToArray();
    }

    static void Key(Control c, Keys keys) => Call(c, "OnKeyDown", new KeyEventArgs(keys));
    static void Click(xlFinderTaskPane pane, string button) => Field<DevExpress.XtraEditors.SimpleButton>(pane, button).PerformClick();
    string Cell(string address) => Convert.ToString(ws.Range[address].Value2);

    /// <summary>Focuses the node alone, as a click on its row does.</summary>
    static void Focus(FuzzyFinderTreeList tree, TreeListNode node) { tree.Selection.Clear(); tree.FocusedNode = node; }

    [Fact]
    public void SearchGroupsTypos()
    {
        var pane = Pane("Colour", "Color", "Colour", "Apple", "Aplpe", "Banana", "x");
        Assert.Equal(new[] { "Apple: Aplpe $A$5, Apple $A$4", "Colour: Color $A$2, Colour $A$1, Colour $A$3" }, Search(pane, "A1:A7"));
        Assert.False(Field<DevExpress.XtraEditors.SimpleButton>(pane, "btnSearchTypos").Enabled);
        Assert.Equal("$A$1:$A$7", ((Excel.Range)host.App.Selection).Address);
    }

    /// <summary>
    /// Typing the correct value of a group sets every cell of it; Ctrl+Q takes the focused row's
    /// value. Apply then asks the licence helper for the cells' addresses: it grants none, so no
    /// cell changes.
    /// </summary>
    [Fact]
    public void SetCorrectValueAndApplyStopsAtTheLicenceHelper()
    {
        var pane = Pane("Colour", "Color", "Apple", "Aplpe");
        Search(pane, "A1:A4");
        var tree = Tree(pane);
        TreeListNode group = tree.Nodes[1];
        Focus(tree, group);
        tree.FocusedColumn = tree.Columns[1];
        tree.ShowEditor();
        tree.EditingValue = "Colour";
        tree.PostEditor();
        Assert.Equal(new object[] { "Colour", "" }, group.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(1)));
        Focus(tree, tree.Nodes[0].Nodes[1]);
        Key(tree, Keys.Control | Keys.Q);
        Assert.Equal(new object[] { "Apple", "" }, tree.Nodes[0].Nodes.Cast<TreeListNode>().Select(n => n.GetValue(1)));
        Assert.True(Field<DevExpress.XtraEditors.SimpleButton>(pane, "btnApplyChanges").Enabled);
        Assert.Throws<System.Runtime.InteropServices.COMException>(() => Click(pane, "btnApplyChanges"));
        Assert.Equal(new[] { "Colour", "Color", "Apple", "Aplpe" }, new[] { Cell("A1"), Cell("A2"), Cell("A3"), Cell("A4") });
    }

    /// <summary>Going to a row selects its cell; Del deletes rows; Export writes the focused row with its group; New search clears.</summary>
    [Fact]
    public void GoToDeleteExportAndNewSearch()
    {
        var pane = Pane("Colour", "Color", "Colour", "Apple", "Aplpe");
        Search(pane, "A1:A5");
        var tree = Tree(pane);
        Focus(tree, tree.Nodes[1].Nodes[0]);
        Assert.Equal("$A$2", host.App.ActiveCell.Address);
        Ui.MessageAnswer = DialogResult.Yes;
        Key(tree, Keys.Delete);
        Assert.Equal(new[] { "Colour", "Colour" }, tree.Nodes[1].Nodes.Cast<TreeListNode>().Select(n => (string)n.GetValue(0)));
        Focus(tree, tree.Nodes[0].Nodes[0]);
        Click(pane, "btnExportAll");
        var sheet = (Excel.Worksheet)host.App.ActiveSheet;
        Assert.Equal(new[] { "Node name", "Value", "The correct value", "Address", "Apple", "Aplpe", "", "$A$5" },
            Enumerable.Range(1, 2).SelectMany(r => Enumerable.Range(1, 4).Select(c => Convert.ToString(((Excel.Range)sheet.Cells[r, c]).Value2))));
        Click(pane, "btnNewSearch");
        Assert.Equal(0, tree.Nodes.Count);
        Assert.True(Field<DevExpress.XtraEditors.SimpleButton>(pane, "btnSearchTypos").Enabled);
    }

    /// <summary>Ctrl+Z runs the undo of the applied changes, which asks first.</summary>
    [Fact]
    public void CtrlZAsksToUndo()
    {
        var pane = Pane("Colour", "Color");
        Search(pane, "A1:A2");
        Ui.MessageAnswer = DialogResult.No;
        Key(Tree(pane), Keys.Control | Keys.Z);
        Assert.Equal(new[] { "The last alteration will be cancelled. \nAre you sure you want to continue?" }, Ui.Messages);
    }

    /// <summary>The options, the delimiter history and the open pane are saved; at the next start the pane reopens through the licence gate.</summary>
    [Fact]
    public void OptionsAreSavedAndThePaneReopensAtStart()
    {
        var pane = Pane("abc;abd", "x");
        Search(pane, "A1:A2", 2, 3, ";");
        pane.checkMatchCase.Checked = true;
        host.Shutdown();
        var saved = new AddinSettings(module.RegistryKey);
        Assert.Equal(new object[] { 2, 3, true, true, ";", true }, new object[] { saved.maxNumberDiffChars, saved.minLengthCmpWords, saved.splitCell, saved.caseSensitive, saved.delimiters, saved.btnFinderPressed });
        Assert.Equal(new[] { ";" }, saved.delimitersHistory.Cast<string>());
        bool trialShown = false;
        Ui.When<trialForm>(f => { trialShown = true; f.Close(); });
        var again = new HostSession();
        again.NewWorkbook();
        again.Load(new AddinModule());
        again.Shutdown();
        Assert.True(trialShown);
    }

    [Fact]
    public void RibbonButtonStopsAtTheLicenceGate()
    {
        Book("a");
        bool trialShown = false;
        Ui.When<trialForm>(f => { trialShown = !Ui.Find<Button>(f, "btnContinue").Enabled; f.Close(); });
        host.Click("adxRibbonButton_cdcd00b7d6c941a9b81e8cb6bbca8e98");
        Assert.True(trialShown);
        Assert.Null(Field<ADXExcelTaskPanesManager>(module, "adxExcelTaskPanesManager").Items[0].TaskPaneInstance);
    }

    /// <summary>
    /// Distance counts a swap of neighbours as one edit; the search ignores case; words shorter
    /// than the minimum or lengths further apart than the limit are not compared; split cells
    /// give one entry per word; columns past ZZ get three letters.
    /// </summary>
    [Fact]
    public void MatchingRules()
    {
        Assert.Equal(new[] { 1, 3, 1 }, new[] { Utils.LevenshteinDistance("form", "from"), Utils.LevenshteinDistance("ca", "abc"), Utils.LevenshteinDistance("colour", "color") });
        Assert.Equal("$AAA$5", Utils.A1(5, 703));
        var pane = Pane("APPLE", "apple", "ab", "abc", "ab", "color colour", "abcdef", "abcdefgh");
        Assert.Equal(new[] { "APPLE: apple $A$2, APPLE $A$1" }, Search(pane, "A1:A8", 1, 3));
        Click(pane, "btnNewSearch");
        Assert.Equal(new[] { "APPLE: apple $A$2, APPLE $A$1", "color: color $A$6, colour $A$6" }, Search(pane, "A1:A8", 1, 5, " "));
    }

    /// <summary>With Match case on, a correct value that differs only in case is a change; off, it is not.</summary>
    [Fact]
    public void MatchCaseDecidesWhetherCaseIsAChange()
    {
        var pane = Pane("colour", "color");
        Search(pane, "A1:A2");
        TreeListNode row = Tree(pane).Nodes[0].Nodes.Cast<TreeListNode>().Single(n => (string)n.GetValue(0) == "colour");
        pane.checkMatchCase.Checked = false;
        Assert.False(pane.SetRightValue(row, "COLOUR"));
        pane.checkMatchCase.Checked = true;
        Assert.True(pane.SetRightValue(row, "COLOUR"));
    }
}
