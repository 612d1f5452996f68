using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlWorkbookManager;
using ClosedXML.Excel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class WorkbookManagerTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly AddinModule module = new AddinModule();
    /// <summary>
    /// The current directory is saved because renaming a book saves it relative to that directory.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "wbm-tests"), cwd = Environment.CurrentDirectory;
    HostForm win;
    ADXExcelTaskPane1 pane;

    public WorkbookManagerTests()
    {
        // The folder is recreated so books left by an earlier test cannot clash with names saved
        // here.
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        Ui.Messages.Clear();
        Ui.Pump(() => true);
    }

    public void Dispose()
    {
        // The current directory is restored before shutdown so later tests resolve relative paths
        // as before.
        Environment.CurrentDirectory = cwd;
        win?.Close();
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
    }


    /// <summary>A book saved with the given sheets ("~name" hidden, "!name" very hidden), opened in Excel.</summary>
    Excel.Workbook Book(string name, params string[] sheets)
    {
        string path = Path.Combine(dir, name + ".xlsx");
        using (var wb = new XLWorkbook())
        {
            foreach (string s in sheets)
                wb.AddWorksheet(s.TrimStart('~', '!')).Visibility =
                    s[0] == '~' ? XLWorksheetVisibility.Hidden : s[0] == '!' ? XLWorksheetVisibility.VeryHidden : XLWorksheetVisibility.Visible;
            wb.SaveAs(path);
        }
        return host.Open(path);
    }

    /// <summary>Docks the pane in the host window as the ribbon button does once the trial check has passed.</summary>
    void Open()
    {
        // The host window is shown before the module loads so the pane has a window to dock in.
        win = new HostForm(host);
        win.Show();
        host.Load(module);
        Call(module, "ShowFindPanel");
        pane = (ADXExcelTaskPane1)Field<AddinExpress.XL.ADXExcelTaskPanesManager>(module, "xlFManager").Items[0].TaskPaneInstance;
        // This always waits the full 200 ms so the pane can fill its tree.
        Ui.Pump(() => false, 200);
    }

    /// <summary>
    /// The format is "Book: sheet, sheet | Book2: ...", with hidden sheets suffixed " [Hidden]" or
    /// " [VeryHidden]".
    /// </summary>
    string Tree() => string.Join(" | ", pane.trLeft.Nodes.Select(b => b.GetValue(0) + ": " + string.Join(", ", b.Nodes.Select(s => s.GetValue(0)))));

    static string Sheets(Excel.Workbook wb) => string.Join(",", wb.Sheets.Cast<object>().Select(s => (string)((dynamic)s).Name));

    TreeListNode Node(string book, string sheet = null)
    {
        TreeListNode b = pane.trLeft.Nodes.First(n => (string)n.GetValue(0) == book);
        // StartsWith is used because hidden sheets carry a visibility suffix after the name.
        return sheet == null ? b : b.Nodes.First(n => ((string)n.GetValue(0)).StartsWith(sheet));
    }

    /// <summary>Selects the nodes (the first one focused) and clicks the pane's bar item.</summary>
    void Click(string item, params TreeListNode[] nodes)
    {
        Select(nodes);
        Field<BarItem>(pane, item).PerformClick();
    }

    void Select(TreeListNode[] nodes)
    {
        if (nodes.Length == 0) return;
        pane.trLeft.FocusedNode = nodes[0];
        // The selection is cleared after focusing so that exactly the given nodes end up selected.
        pane.trLeft.Selection.Clear();
        foreach (TreeListNode n in nodes) n.Selected = true;
    }

    [Fact]
    public void TreeShowsBooksAndSheetsFollowsExcelAndActivatesTheChosenSheet()
    {
        Book("One", "a", "~b", "!c");
        Open();
        Assert.Equal("One.xlsx: a, b [Hidden], c [VeryHidden]", Tree());

        host.NewWorkbook();
        Assert.Equal("One.xlsx: a, b [Hidden], c [VeryHidden] | Book1: Sheet1, Sheet2, Sheet3", Tree());

        pane.trLeft.FocusedNode = Node("One.xlsx", "a");
        // Releasing a key over the focused node activates its book and sheet in Excel.
        Call(pane.trLeft, "OnKeyUp", new KeyEventArgs(Keys.Down));
        Assert.Equal("One.xlsx", host.App.ActiveWorkbook.Name);
        Assert.Equal("a", ((Excel.Worksheet)host.App.ActiveSheet).Name);
    }

    [Fact]
    public void AddsABookAndASheetOfEachType()
    {
        Excel.Workbook one = Book("One", "a", "b");
        Open();
        Click("miNewWBook");
        Assert.Equal(2, host.App.Workbooks.Count);

        one.Activate();
        foreach (string item in new[] { "miWSheet", "miChart", "miMacros", "miMacrosInt", "miDialog" })
            Click(item, Node("One.xlsx", "b"));
        // Each new sheet goes in before the selected sheet b, so b stays last.
        Assert.Equal("a,Sheet3,Chart1,Macro1,Macro2,Dialog1,b", Sheets(one));
        Assert.IsType<Excel.Chart>(one.Sheets["Chart1"]);
        Assert.IsType<Excel.DialogSheet>(one.Sheets["Dialog1"]);
        Assert.Equal(Excel.XlSheetType.xlExcel4MacroSheet, ((Excel.Worksheet)one.Sheets["Macro1"]).Type);
        // The state icon follows the sheet type: worksheet 1, macro 2, chart 3, dialog 4.
        Assert.Equal(new[] { 1, 1, 3, 2, 2, 4, 1 }, Node("One.xlsx").Nodes.Select(n => n.StateImageIndex));
    }

    [Fact]
    public void RenamesSheetsWithin31CharactersAndBooksBySavingAs()
    {
        Excel.Workbook one = Book("One", "a", "b");
        Open();
        Rename(Node("One.xlsx", "b"), new string('x', 40));
        // A 40-character name is cut to 31 characters, Excel's limit for sheet names.
        Assert.Equal("a," + new string('x', 31), Sheets(one));

        // Renaming a book saves it under the bare name, which lands in the current directory.
        Environment.CurrentDirectory = dir;
        Rename(Node("One.xlsx"), "Two");
        Assert.Equal("Two.xlsx", one.Name);
        Assert.True(File.Exists(Path.Combine(dir, "Two.xlsx")));
        Assert.Equal("Two.xlsx", pane.trLeft.Nodes[0].GetValue(0));
    }

    void Rename(TreeListNode node, string name)
    {
        Click("barBtRename", node);
        pane.trLeft.EditingValue = name;
        pane.trLeft.CloseEditor();
    }

    [Fact]
    public void DeletesSheetsButNotTheLastAndClosesBooks()
    {
        Excel.Workbook one = Book("One", "a", "b");
        Book("Single", "only");
        Open();
        Click("barBtDelete", Node("One.xlsx", "b"));
        Assert.Equal("a", Sheets(one));
        Assert.Equal("One.xlsx: a | Single.xlsx: only", Tree());

        Click("barBtDelete", Node("Single.xlsx", "only"));
        // Deleting the last visible sheet is refused with Excel's message, and the sheet remains.
        Assert.StartsWith("A workbook must contain at least one visible worksheet.", Ui.Messages.Single());
        Assert.Equal(1, host.App.Workbooks["Single.xlsx"].Sheets.Count);

        Click("barBtDelete", Node("Single.xlsx"));
        Assert.Equal(1, host.App.Workbooks.Count);
        Assert.Equal("One.xlsx: a", Tree());
    }

    [Fact]
    public void HidesVeryHidesAndUnhidesSheets()
    {
        Excel.Workbook one = Book("One", "a", "b", "c");
        Open();
        // barButtonItem8 hides a sheet. Later, barButtonItem7 on the book node unhides every
        // sheet.
        Click("barButtonItem8", Node("One.xlsx", "b"));
        Click("barBtVeryHidden", Node("One.xlsx", "c"));
        Assert.Equal("One.xlsx: a, b [Hidden], c [VeryHidden]", Tree());
        Assert.Equal(Excel.XlSheetVisibility.xlSheetHidden, ((Excel.Worksheet)one.Sheets["b"]).Visible);
        Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, ((Excel.Worksheet)one.Sheets["c"]).Visible);

        Click("barButtonItem7", Node("One.xlsx"));
        Assert.Equal("One.xlsx: a, b, c", Tree());
        Assert.All(one.Sheets.Cast<Excel.Worksheet>(), s => Assert.Equal(Excel.XlSheetVisibility.xlSheetVisible, s.Visible));
    }

    [Fact]
    public void SortsTheSheetsOfTheSelectedBookInExcel()
    {
        Excel.Workbook one = Book("One", "b", "!c", "a");
        Open();
        ((Excel.Worksheet)one.Sheets["b"]).Activate();
        Click("barBtSortAZ", Node("One.xlsx"));
        Assert.Equal("a,b,c", Sheets(one));
        Click("barBtSortZA", Node("One.xlsx"));
        Assert.Equal("c,b,a", Sheets(one));
        // Sorting must not change a sheet's visibility.
        Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, ((Excel.Worksheet)one.Sheets["c"]).Visible);
        Assert.Equal("b", ((Excel.Worksheet)host.App.ActiveSheet).Name);
    }

    /// <summary>Drags the selected nodes over the upper or lower half of the target row and drops them (Ctrl: copy).</summary>
    void Drop(TreeListNode target, bool lowerHalf, bool ctrl, params TreeListNode[] dragged)
    {
        Select(dragged);
        var tl = pane.trLeft;
        // The test finds the y positions at which x = 60 hits the target row, then goes one pixel
        // inside its top or bottom edge.
        var rows = Enumerable.Range(0, tl.Height).Where(y => tl.CalcHitInfo(new Point(60, y)).Node == target).ToList();
        var screen = tl.PointToScreen(new Point(60, lowerHalf ? rows.Last() - 1 : rows.First() + 1));
        // The drop code reads the real cursor, so the cursor is moved and the test waits until
        // Windows reports the new position.
        Cursor.Position = screen;
        Ui.Pump(() => Control.MousePosition == screen, 1000);
        // In KeyState, bit 8 is the Ctrl key, which turns the move into a copy.
        var e = new DragEventArgs(new DataObject(dragged[0]), ctrl ? 8 : 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
        Call(tl, "OnDragOver", e);
        Call(tl, "OnDragDrop", e);
    }

    [Fact]
    public void DragMovesASheetAboveOrBelowAnotherAndCtrlCopiesIt()
    {
        Excel.Workbook one = Book("One", "a", "b", "c", "!v");
        Excel.Workbook two = Book("Two", "x");
        Open();
        // Dropping a on b's lower half puts it after b, giving b,a,c,v.
        Drop(Node("One.xlsx", "b"), true, false, Node("One.xlsx", "a"));
        Assert.Equal("b,a,c,v", Sheets(one));
        Drop(Node("One.xlsx", "b"), false, false, Node("One.xlsx", "c"));
        Assert.Equal("c,b,a,v", Sheets(one));

        // A copy to another book keeps the very hidden state in both books.
        Drop(Node("Two.xlsx", "x"), true, true, Node("One.xlsx", "v"));
        Assert.Equal("x,v", Sheets(two));
        Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, ((Excel.Worksheet)two.Sheets["v"]).Visible);
        Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, ((Excel.Worksheet)one.Sheets["v"]).Visible);
    }

    [Fact]
    public void SavesTheSelectedBookAndCtrlSSavesTheActiveOne()
    {
        Excel.Workbook one = Book("One", "a");
        Open();
        ((Excel.Range)((Excel.Worksheet)one.Sheets["a"]).Cells[1, 1]).Value2 = "saved";
        Click("barBtSave", Node("One.xlsx", "a"));
        // ClosedXML reads the file on disk, so this checks the save and not the open workbook.
        Assert.Equal("saved", new XLWorkbook(one.FullName).Worksheet("a").Cell(1, 1).GetString());

        ((Excel.Range)((Excel.Worksheet)one.Sheets["a"]).Cells[1, 1]).Value2 = "again";
        host.Press("Ctrl+S");
        Assert.Equal("again", new XLWorkbook(one.FullName).Worksheet("a").Cell(1, 1).GetString());
    }

    [Fact]
    public void OpensARecentBookFromTheOpenMenu()
    {
        string path = Book("One", "a").FullName;
        host.App.Workbooks["One.xlsx"].Close();
        host.NewWorkbook();
        Open();
        // Only the book closed above is listed, with its full path as the description.
        BarItem recent = Field<PopupMenu>(pane, "mnuOpen").ItemLinks.Cast<BarItemLink>().Single().Item;
        Assert.Equal(path, recent.Description);
        recent.PerformClick();
        // The reopened book is added after the ones already open.
        Assert.Equal("Book1: Sheet1, Sheet2, Sheet3 | One.xlsx: a", Tree());
    }

    /// <summary>About shows the about form; Help, Support and Logo hand their address to the shell; Activate is declined.</summary>
    [Fact]
    public void HeaderButtonsShowAboutAndActivationDeclines()
    {
        host.NewWorkbook();
        Open();
        bool about = false;
        Ui.When<aboutForm>(f => { about = true; f.Close(); });
        foreach (var button in new[] { "btnAbout", "btnHelp", "btnSupport", "btnLogo", "btnActivate" })
            Ui.Find<SimpleButton>(pane, button).PerformClick();
        Assert.True(about);
        Assert.True(Ui.Find<SimpleButton>(pane, "btnActivate").Visible);
    }

    [Fact]
    public void RibbonButtonStopsAtTheTrialForm()
    {
        host.NewWorkbook();
        host.Load(module);
        bool refused = false;
        Ui.When<trialForm>(form => { refused = !Ui.Find<Button>(form, "btnContinue").Enabled; form.Close(); });
        host.Click("adxRibbonButton_a9ae7693b03740a59acc5366069314a2");
        Assert.True(refused);
        // A refused check leaves no pane instance created.
        Assert.Null(Field<AddinExpress.XL.ADXExcelTaskPanesManager>(module, "xlFManager").Items[0].TaskPaneInstance);
    }
}
