using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.FindAndReplace;
using AddinExpress.AddIns.Templates;
using AddinExpress.XL;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class FindAndReplaceTests : IDisposable
{
    const string Key = @"Software\Advanced Find and Replace for Microsoft Excel";
    readonly HostSession host = new HostSession();
    readonly Excel.Workbook book1, book2;
    readonly AddinModule module;

    public FindAndReplaceTests()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        book1 = host.NewWorkbook();
        Fill(book1, "apple|=\"ab\"&\"c\"|banana", "Apple pie|ab|x");
        ((Excel.Worksheet)book1.Worksheets[1]).Range["C2"].AddComment("ripe apple");
        book2 = host.NewWorkbook();
        Fill(book2, "pineapple|b");
        Excel.Worksheet ws2 = (Excel.Worksheet)book2.Worksheets[1];
        ws2.Range["B2"].Hyperlinks.Add(ws2.Range["B2"], "http://apple.example/", Type.Missing, Type.Missing, "link");
        module = (AddinModule)host.Load(new AddinModule());
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
    }

    static void Fill(Excel.Workbook book, params string[] rows)
    {
        Excel.Worksheet ws = (Excel.Worksheet)book.Worksheets[1];
        for (int r = 0; r < rows.Length; r++)
        {
            string[] values = rows[r].Split('|');
            for (int c = 0; c < values.Length; c++)
                ((Excel.Range)ws.Cells[r + 1, c + 1]).Formula = values[c];
        }
    }

    string Cell(Excel.Workbook book, string address) => Convert.ToString(((Excel.Worksheet)book.Worksheets[1]).Range[address].Value2);

    /// <summary>The pane as the module opens it once the licence gate has let it through.</summary>
    FindPanel OpenPane()
    {
        Call(module, "ShowFindPanel");
        FindTaskPane pane = (FindTaskPane)Field<ADXExcelTaskPanesCollectionItem>(module, "adxExcelTaskPanesCollectionItem1").TaskPaneInstance;
        Assert.True(pane.Visible);
        return Field<FindPanel>(pane, "findPanel");
    }

    /// <summary>
    /// Sets the pane's options and searches the checked sheets as Find all does once the licence
    /// helper's Method5 has granted each sheet's used range.
    /// </summary>
    TreeList Find(FindPanel panel, string mask, bool entireCell = false, bool matchCase = false, params string[] lookIn)
    {
        Field<ComboBoxEdit>(panel, "cbFind").Text = mask;
        Field<CheckEdit>(panel, "chEntireCell").Checked = entireCell;
        Field<CheckEdit>(panel, "chMatchCase").Checked = matchCase;
        foreach (string box in new[] { "rbValue", "rbFormula", "rbComment", "rbHyperlink" })
            Field<CheckEdit>(panel, box).Checked = lookIn.Length == 0 ? box == "rbValue" : lookIn.Contains(box);
        Field<CheckEdit>(panel, "rbSelection").Checked = false;
        Field<CheckEdit>(panel, "rbSelectAll").Checked = true;
        Call(panel, "SetSearchOptions");
        Logic logic = Field<Logic>(panel, "logic");
        logic.ClearResults();
        foreach (TreeListNode sheet in Field<TreeList>(panel, "tlSearchIn").Nodes.SelectMany(b => b.Nodes).Where(n => n.Checked))
        {
            Excel._Worksheet ws = (Excel._Worksheet)host.App.Workbooks[sheet.ParentNode.GetValue(0).ToString()].Worksheets[sheet.GetValue(0).ToString()];
            ProgressForm.DialogExecuteThread(e => { logic.progressArgs = e; logic.DoFindInRange(ws.UsedRange); }, false, null);
        }
        panel.BuildResultsTree();
        return Field<TreeList>(panel, "tlResults");
    }

    /// <summary>The hits of the results tree: "book/sheet/address/type/value".</summary>
    static string[] Hits(TreeList results) => results.Nodes.SelectMany(b => b.Nodes).SelectMany(s => s.Nodes)
        .Select(n => string.Join("/", n.ParentNode.ParentNode.GetValue(0), n.ParentNode.GetValue(0), n.GetValue(0), n.GetValue(1), n.GetValue(2))).ToArray();

    static void Click(FindPanel panel, string button) => Ui.Find<SimpleButton>(panel, button).PerformClick();

    /// <summary>The ribbon button and the shortcut stop at the licence helper's trial form: closed, no pane.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PaneStopsAtTheTrialForm(bool ribbon)
    {
        bool trialShown = false;
        Ui.When<trialForm>(form => { trialShown = !Ui.Find<Button>(form, "btnContinue").Enabled; form.Close(); });
        if (ribbon) host.Click("IXNENEX.FAR.RIBBON.FIND_AND_REPLACE");
        else host.Press("Ctrl+F");
        Assert.True(trialShown);
        Assert.Null(Field<ADXExcelTaskPanesCollectionItem>(module, "adxExcelTaskPanesCollectionItem1").TaskPaneInstance);
    }

    /// <summary>Find all sends each sheet to the licence helper, which grants no range: the search stops with the error.</summary>
    [Fact]
    public void FindAllStopsAtTheLicenceHelper()
    {
        FindPanel panel = OpenPane();
        Field<ComboBoxEdit>(panel, "cbFind").Text = "apple";
        Ui.Pump(() => true);
        Ui.Messages.Clear();
        Click(panel, "btnFindAll");
        Assert.Single(Ui.Messages);
        Assert.Empty(Field<TreeList>(panel, "tlResults").Nodes);
    }

    [Fact]
    public void FindAllListsHitsPerWorkbookAndSheet()
    {
        FindPanel panel = OpenPane();
        Assert.Equal("Book1/Sheet1 Book1/Sheet2 Book1/Sheet3 Book2/Sheet1 Book2/Sheet2 Book2/Sheet3", string.Join(" ", Field<TreeList>(panel, "tlSearchIn").Nodes
            .SelectMany(b => b.Nodes.Select(s => b.GetValue(0) + "/" + s.GetValue(0)))));
        TreeList results = Find(panel, "*apple;ab*", true, false, "rbValue", "rbFormula");
        Assert.Equal(new[] { "Book1/Sheet1/$A$1/Value/apple", "Book1/Sheet1/$B$1/Value/abc", "Book1/Sheet1/$B$2/Value/ab",
            "Book2/Sheet1/$A$1/Value/pineapple" }, Hits(results).OrderBy(h => h).ToArray());
        Assert.Equal(new[] { "Book1/Sheet1/$B$1/Formula/=\"ab\"&\"c\"" }, Hits(Find(panel, "=*", true, false, "rbFormula")));
        Assert.Equal(new[] { "Book1/Sheet1/$C$2/Comment/ripe apple", "Book2/Sheet1/$B$2/Hyperlink/http://apple.example/" },
            Hits(Find(panel, "*apple*", true, false, "rbComment", "rbHyperlink")).OrderBy(h => h).ToArray());
    }

    /// <summary>A comment that a file stores as plain text, as other programs write it, is found too.</summary>
    [Fact]
    public void FindsACommentStoredAsPlainTextInAFile()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fr1.xlsx");
        using (var wb = new ClosedXML.Excel.XLWorkbook()) { wb.AddWorksheet("Sheet1").Cell("C2").CreateComment().AddText("x"); wb.SaveAs(path); }
        using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(path, true))
        {
            var text = doc.WorkbookPart.WorksheetParts.Single().WorksheetCommentsPart.Comments.Descendants<DocumentFormat.OpenXml.Spreadsheet.CommentText>().Single();
            text.RemoveAllChildren();
            text.Append(new DocumentFormat.OpenXml.Spreadsheet.Text("sweet apple"));
        }
        host.Open(path);
        Assert.Contains("fr1.xlsx/Sheet1/$C$2/Comment/sweet apple", Hits(Find(OpenPane(), "*apple*", true, false, "rbComment")));
    }

    [Fact]
    public void FindInResultsKeepsMatchingHits()
    {
        FindPanel panel = OpenPane();
        TreeList results = Find(panel, "apple");
        Field<ComboBoxEdit>(panel, "cbFind").Text = "pie";
        Click(panel, "btnFindInResults");
        Assert.Equal(new[] { "Book1/Sheet1/$A$2/Value/Apple pie" }, Hits(results));
    }

    [Fact]
    public void ReplaceAllAndHighlighted()
    {
        FindPanel panel = OpenPane();
        TreeList results = Find(panel, "APPLE");
        TreeListNode pine = results.Nodes[1].Nodes[0].Nodes[0];
        results.Selection.Set(pine);
        Field<ComboBoxEdit>(panel, "cbReplace").Text = "pear";
        Click(panel, "btnReplace");
        Assert.Equal("pinepear", Cell(book2, "A1"));
        Assert.Equal("apple", Cell(book1, "A1"));
        Click(panel, "btnReplaceAll");
        Assert.Equal("pear|pear pie", Cell(book1, "A1") + "|" + Cell(book1, "A2"));
        Assert.Equal("pinepear", pine.GetValue(2));
    }

    [Fact]
    public void ExportResultsAndRows()
    {
        FindPanel panel = OpenPane();
        TreeList results = Find(panel, "apple");
        Click(panel, "btnExport");
        Excel.Workbook export = host.App.ActiveWorkbook;
        Assert.Equal("Workbook|Worksheet|Address|Type|Value", string.Join("|", "ABCDE".Select(c => Cell(export, c + "1"))));
        Assert.Equal("Book2|Sheet1|$A$1|Value|pineapple", string.Join("|", "ABCDE".Select(c => Cell(export, c + "4"))));
        results.Selection.Set(results.Nodes[0].Nodes[0]);
        Field<CheckEdit>(panel, "chHighlighted").Checked = true;
        Click(panel, "btnExportRows");
        Excel.Workbook rows = host.App.ActiveWorkbook;
        Assert.Equal("Results for Sheet1", ((Excel._Worksheet)rows.Worksheets[1]).Name);
        Assert.Equal("apple|Apple pie|", string.Join("|", new[] { "A1", "A2", "A3" }.Select(a => Cell(rows, a))));
        Assert.Equal("abc", Cell(rows, "B1"));
        Field<CheckEdit>(panel, "chHighlighted").Checked = false;
        Click(panel, "btnExportRows");
        Excel.Workbook both = host.App.ActiveWorkbook;
        Assert.Equal("2 Results for Sheet1", ((Excel._Worksheet)both.Worksheets[2]).Name);
        Assert.Equal("pineapple", Convert.ToString(((Excel._Worksheet)both.Worksheets[2]).Range["A1"].Value2));
    }

    [Theory]
    [InlineData("btnSelect", "$A$1:$A$2", false)]
    [InlineData("btnSelect", "$A$1:$A$2", true)]
    [InlineData("btnSelectRows", "$A$1:$C$2", false)]
    [InlineData("btnSelectColumns", "$A$1:$A$2,$A:$A", false)]
    public void SelectHitsOfHighlightedSheet(string button, string selection, bool workbookNode)
    {
        FindPanel panel = OpenPane();
        TreeList results = Find(panel, "apple");
        results.Selection.Set(workbookNode ? results.Nodes[0] : results.Nodes[0].Nodes[0]);
        Field<CheckEdit>(panel, "chHighlighted").Checked = true;
        Click(panel, button);
        Assert.Equal("Book1", host.App.ActiveWorkbook.Name);
        Assert.Equal(selection, ((Excel.Range)host.App.Selection).Address);
    }

    /// <summary>Hits of same-named sheets in two workbooks are selected each in its own workbook; the last one stays.</summary>
    [Fact]
    public void SelectAllHitsPerWorkbook()
    {
        FindPanel panel = OpenPane();
        Find(panel, "apple");
        Click(panel, "btnSelect");
        Assert.Equal("Book2", host.App.ActiveWorkbook.Name);
        Assert.Equal("$A$1", ((Excel.Range)host.App.Selection).Address);
    }

    /// <summary>A search stopped while the cells are read keeps the results so far.</summary>
    [Fact]
    public void StoppedSearchKeepsResults()
    {
        Logic logic = new Logic(host.App);
        logic.FindLoc = FindLocation.Value;
        SearchResults found = null;
        ProgressForm.DialogExecuteThread(e => { e.Cancel = true; logic.progressArgs = e; found = logic.DoFindInRange(((Excel.Worksheet)book1.Worksheets[1]).UsedRange); }, false, null);
        Assert.NotNull(found);
    }

    [Fact]
    public void GoToHit()
    {
        FindPanel panel = OpenPane();
        TreeList results = Find(panel, "apple");
        results.FocusedNode = results.Nodes[0].Nodes[0].Nodes[1];
        Assert.Equal("Book1", host.App.ActiveWorkbook.Name);
        Assert.Equal("$A$2", ((Excel.Range)host.App.Selection).Address);
    }

    [Fact]
    public void SettingsAndHistoriesKeptInRegistry()
    {
        FindPanel panel = OpenPane();
        Find(panel, "apple", false, true, "rbComment");
        Click(panel, "btnFindInResults");
        panel.Parent.Hide();
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key + @"\Settings"))
            Assert.Equal(new[] { "apple" }, (string[])key.GetValue("ListFind"));
        Field<CheckEdit>(panel, "chMatchCase").Checked = false;
        Field<CheckEdit>(panel, "rbComment").Checked = false;
        Assert.Same(panel, OpenPane());
        Assert.True(Field<CheckEdit>(panel, "chMatchCase").Checked);
        Assert.True(Field<CheckEdit>(panel, "rbComment").Checked);
        Assert.Equal("apple", Field<ComboBoxEdit>(panel, "cbFind").Properties.Items[0]);
    }

    /// <summary>The matching rules: wildcards only with Entire cell, several masks, "~", case.</summary>
    [Theory]
    [InlineData("app", false, false, "apple|Apple pie|pineapple")]
    [InlineData("App", false, true, "Apple pie")]
    [InlineData("apple", true, false, "apple")]
    [InlineData("a*b*", true, false, "ab|abc")]
    [InlineData("?b;b", true, false, "ab|b")]
    [InlineData("*e", true, false, "apple|Apple pie|pineapple")]
    [InlineData("a*", false, false, "")]
    public void MatchingRules(string mask, bool entireCell, bool matchCase, string expected)
    {
        FindPanel panel = OpenPane();
        string[] values = Hits(Find(panel, mask, entireCell, matchCase)).Select(h => h.Split('/').Last()).OrderBy(v => v).ToArray();
        Assert.Equal(expected, string.Join("|", values));
    }
}
