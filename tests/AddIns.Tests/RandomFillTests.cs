using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlRandomFill;
using AddinExpress.XL;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class RandomFillTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws;
    readonly AddinModule module = new AddinModule();
    TaskPaneRandomFill pane;

    public RandomFillTests()
    {
        // Cleared before loading, unlike the merge tests; every message a test asserts comes from
        // that test.
        Ui.Messages.Clear();
        ws = (Excel.Worksheet)host.NewWorkbook().Worksheets[1];
        host.Load(module);
    }

    public void Dispose()
    {
        host.Shutdown();
        pane?.Dispose();
        // With false, a missing key does not throw.
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
    }



    ADXExcelTaskPanesCollectionItem PaneItem => Field<ADXExcelTaskPanesManager>(module, "xlTaskPanesManager").Items[0];

    /// <summary>Opens the pane as the ribbon click does once the trial check has passed.</summary>
    TaskPaneRandomFill OpenPane()
    {
        // Calls the handler behind the ribbon button directly, bypassing the trial check.
        Call(module, "ShowPanel");
        return pane = (TaskPaneRandomFill)PaneItem.TaskPaneInstance;
    }

    /// <summary>Clicks a button of the pane, its group opened first; message boxes it shows are answered.</summary>
    void Click(string button, string group = "navBarGroupCustom")
    {
        // The button sits in a collapsible group that is opened first, as the user must.
        Field<DevExpress.XtraNavBar.NavBarGroup>(pane, group).Expanded = true;
        Ui.Pump(() => true);
        Field<SimpleButton>(pane, button).PerformClick();
    }

    /// <summary>Answers Excel's range InputBox with an address, or cancels it when the address is null.</summary>
    static void AnswerInputBox(string address)
    {
        // Excel's InputBox is modal and blocks the caller, so a timer on the UI thread polls for
        // it every 50 ms. It is disposed on the first find, so the box is answered once.
        var step = new Timer { Interval = 50 };
        step.Tick += delegate
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Name == "InputBox" && o.Visible);
            if (f == null) return;
            step.Dispose();
            if (address != null) Ui.Find<TextBox>(f, "Edit").Text = address;
            Ui.Find<Button>(f, address != null ? "OK" : "Cancel").PerformClick();
        };
        step.Start();
    }

    /// <summary>The values the generator behind the licence check makes for a fill of the given kind.</summary>
    string[] Generate(int tag, int cells)
    {
        ProgressValueArgs args = null;
        // A generator that never ends would hang the test. After 5 s it is cancelled through its
        // progress arguments and the test fails.
        var job = Task.Run(() => ProgressForm.DialogExecuteThread(e => { args = e; pane.GenerateValues(tag, cells, e); }, false, null));
        bool done = job.Wait(5000);
        if (!done) args.Cancel = true;
        Assert.True(done, "the generator does not end");
        return pane.ValuesList.ToArray();
    }

    /// <summary>
    /// Custom list numbers are 1-based; the four lists a fresh Excel has are 1 to 4.
    /// </summary>
    string[] List(int n) => ((Array)host.App.GetCustomListContents(n)).Cast<string>().ToArray();

    /// <summary>Clicks a node of the custom-list tree: it alone is selected and focused.</summary>
    static void Pick(TreeList tree, DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        tree.Selection.Set(node);
        tree.FocusedNode = node;
    }

    [Fact]
    public void RibbonClickStopsAtTrialForm()
    {
        Ui.When<trialForm>(f => f.Close());
        host.Click("adxRibbonButton_e3e721d7aa2d4693b2a6752b604143bb");
        Assert.Null(PaneItem.TaskPaneInstance);
    }

    [Fact]
    public void RangeBoxFollowsSelectionAndPicker()
    {
        ws.Range["B2:C4"].Select();
        OpenPane();
        Assert.True(pane.Visible);
        Assert.Equal("$B$2:$C$4", pane.edSecondRange.Text);
        ws.Range["D1"].Select();
        Assert.Equal("$D$1", pane.edSecondRange.Text);
        AnswerInputBox("E5:F6");
        pane.edSecondRange.PerformClick(pane.edSecondRange.Properties.Buttons[0]);
        Assert.Equal("$E$5:$F$6", pane.edSecondRange.Text);
        Assert.Equal("$E$5:$F$6", ((Excel.Range)host.App.Selection).Address);
    }

    [Fact]
    public void FillStopsAtLicenceCheck()
    {
        ws.Range["A1:B2"].Select();
        OpenPane();
        Click("btnInteger", "navBarGroupInteger");
        Assert.Equal(new[] { "trial expired.", "Some cells haven't been filled.\nPlease make sure the cells are not protected." }, Ui.Messages);
        Assert.Null(ws.Range["A1"].Value2);
    }

    [Fact]
    public void IntegersAreUniqueWithinBounds()
    {
        OpenPane();
        // Bounds given in reverse still span 1 to 10, each value once.
        Field<SpinEdit>(pane, "edFromInt").Value = 10;
        Field<SpinEdit>(pane, "edToInt").Value = 1;
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), Generate(10, 5).OrderBy(int.Parse));
        Field<SpinEdit>(pane, "edToInt").Value = 1000;
        string[] values = Generate(10, 400);
        // 400 distinct values out of the 991 between 10 and 1000.
        Assert.Equal(400, values.Distinct().Count());
        Assert.All(values, v => Assert.InRange(int.Parse(v), 10, 1000));
    }

    [Fact]
    public void DatesKeepToWeekdayFilterAndReachLastDay()
    {
        OpenPane();
        Field<DateEdit>(pane, "edFromDate").DateTime = new DateTime(2024, 1, 1);
        Field<DateEdit>(pane, "edToDate").DateTime = new DateTime(2024, 1, 14);
        Field<CheckEdit>(pane, "chbWeekend").Checked = true;
        Field<CheckEdit>(pane, "chbWorkday").Checked = false;
        // Four cells over a 14-day span are sampled; the span has exactly four weekend days, the last one included.
        Assert.Equal(new[] { 6, 7, 13, 14 }.Select(d => new DateTime(2024, 1, d).ToShortDateString()), Generate(30, 4).OrderBy(DateTime.Parse));
    }

    [Fact]
    public void HexadecimalAloneAllowsStrings()
    {
        OpenPane();
        // With every other character set off, hexadecimal alone must still enable the string fill.
        foreach (string c in new[] { "chbAZ", "chbAZ_Shift", "chbSymbol", "chbSpace", "chbDigits", "chbCustom" })
            Field<CheckEdit>(pane, c).Checked = false;
        Field<CheckEdit>(pane, "chbHexadecimal").Checked = true;
        Assert.True(Field<SimpleButton>(pane, "btnString").Enabled);
        Assert.Equal("1234567890ABCDEF", Call(pane, "GenerateBaseString"));
    }

    [Fact]
    public void CustomListJobs()
    {
        ws.Range["A1"].Value2 = "red"; ws.Range["A2"].Value2 = "green"; ws.Range["A3"].Value2 = "blue";
        ws.Range["A1:A3"].Select();
        OpenPane();
        // A cancelled InputBox must create no list, so the count stays at 4.
        AnswerInputBox(null);
        Click("btnNewList");
        Assert.Equal(4, host.App.CustomListCount);
        AnswerInputBox("A1:A3");
        Click("btnNewList");
        Assert.Equal(new[] { "red", "green", "blue" }, List(5));
        var tree = Field<TreeList>(pane, "trCList");
        // Node 4 is list 5, the new one.
        Pick(tree, tree.Nodes[4]);
        Assert.Equal(new[] { "red", "green", "blue" }, Generate(60, 3));
        Click("btnCreateWSheets");
        Assert.Equal(new[] { "Sheet1", "blue", "green", "red", "Sheet2", "Sheet3" }, ws.Parent is Excel.Workbook wb ? wb.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name) : null);
        // Child 1 is "green".
        Pick(tree, tree.Nodes[4].Nodes[1]);
        Click("btnDeleteCustomList");
        Assert.Equal(new[] { "red", "blue" }, List(5));
        Pick(tree, tree.Nodes[4]);
        Click("btnDeleteCustomList");
        Assert.Equal(4, host.App.CustomListCount);
    }

    [Fact]
    public void SheetNamesWithColonAreRefused()
    {
        // Excel sheet names cannot contain ":", so the whole list is refused and the three sheets
        // stay.
        host.App.AddCustomList(new[] { "a:b", "c" });
        OpenPane();
        var tree = Field<TreeList>(pane, "trCList");
        Pick(tree, tree.Nodes[4]);
        Click("btnCreateWSheets");
        Assert.StartsWith("One or more items of the custom list cannot be used", Ui.Messages.Single());
        Assert.Equal(3, ws.Parent is Excel.Workbook wb ? wb.Worksheets.Count : 0);
    }

    [Fact]
    public void HeaderAboutAndDeclinedActivation()
    {
        OpenPane();
        bool about = false;
        Ui.When<aboutForm>(f => { about = true; f.Close(); });
        Ui.Find<SimpleButton>(pane, "btnAbout").PerformClick();
        Assert.True(about);
        Ui.Find<SimpleButton>(pane, "btnActivate").PerformClick();
        // A declined activation leaves the Activate button shown.
        Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, Field<TaskPaneTemplate>(pane, "taskPaneTemplate1").ShowActivateButton);
    }

    [Fact]
    public void SettingsComeBack()
    {
        OpenPane();
        Field<CheckEdit>(pane, "chbUniqueValuesBool").Checked = true;
        Field<SpinEdit>(pane, "edFromInt").Value = 3;
        Field<ComboBoxEdit>(pane, "edMask").Text = "??-??";
        Generate(80, 1);
        PaneItem.HideTaskPane();
        // Opened twice so that reading the settings is shown not to consume them.
        for (int start = 0; start < 2; start++)
        {
            using (var again = new TaskPaneRandomFill())
            {
                Assert.True(Field<CheckEdit>(again, "chbUniqueValuesBool").Checked);
                Assert.Equal(3, Field<SpinEdit>(again, "edFromInt").Value);
                Assert.Equal(4, Field<ComboBoxEdit>(again, "edMask").Properties.Items.Count);
            }
        }
    }
}
