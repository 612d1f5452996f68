using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlRandomSortNet;
using CenterSpace.Free;
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class RandomSortTests : IDisposable
{
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws;
    readonly AddinModule module = new AddinModule();

    public RandomSortTests()
    {
        ws = (Excel.Worksheet)host.NewWorkbook().Worksheets[1];
        ws.Range["A1:C1"].Value2 = new object[,] { { "Name", "Score", "Group" } };
        for (int r = 2; r <= 11; r++)
            ws.Range["A" + r + ":C" + r].Value2 = new object[,] { { "Item" + r, r * 10, r % 3 == 0 ? "A" : "B" } };
        host.Load(module);
        Ui.Pump(() => true); // answers message boxes from now on
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(module.RegistryKey, false);
    }



    AddinExpress.XL.ADXExcelTaskPanesCollectionItem PaneItem => Field<AddinExpress.XL.ADXExcelTaskPanesManager>(module, "xlFManager").Items[0];

    /// <summary>Opens the pane as the ribbon click does once the trial check has passed.</summary>
    TaskPaneRandomSorter OpenPane(string address)
    {
        ws.Range[address].Select();
        Call(module, "ShowFindPanel");
        return (TaskPaneRandomSorter)PaneItem.TaskPaneInstance;
    }

    static void Check(TaskPaneRandomSorter pane, string name) => Field<CheckEdit>(pane, name).Checked = true;

    string[,] Texts(string address)
    {
        var range = ws.Range[address];
        var texts = new string[range.Rows.Count, range.Columns.Count];
        for (int i = 0; i < texts.GetLength(0); i++)
            for (int j = 0; j < texts.GetLength(1); j++)
                texts[i, j] = ((Excel.Range)range.Cells[i + 1, j + 1]).Text.ToString();
        return texts;
    }

    /// <summary>The Mix job from just behind the licence check: DoSortRange on the range, as FillRange calls it.</summary>
    static object[,] Mix(TaskPaneRandomSorter pane, Excel.Range range, int seed)
    {
        var values = new object[range.Rows.Count, range.Columns.Count];
        ProgressForm.DialogExecuteThread(e => Call(pane, "DoSortRange", new MersenneTwister(seed), range, range, values, e), false, 90);
        return values;
    }

    /// <summary>The Select job from just behind the licence check: DoSelect on the range, as FillRange calls it.</summary>
    static Excel.Range Select(TaskPaneRandomSorter pane, Excel.Range range)
    {
        Excel.Range picked = null;
        ProgressForm.DialogExecuteThread(e => picked = (Excel.Range)Call(pane, "DoSelect", new MersenneTwister(7), range, range, null, e), false, 100);
        return picked;
    }

    [Fact]
    public void RibbonClickAndPaneStopAtTheLicenceCheck()
    {
        Ui.When<trialForm>(form => form.Close());
        host.Click("adxRibbonButton_b0c333bc14b84cf0af1e8732dab46005");
        Assert.Null(PaneItem.TaskPaneInstance);

        var pane = OpenPane("A2:C11");
        Assert.True(pane.Visible);
        Assert.Contains("trial expired.", Ui.Messages);
        Assert.Equal("", pane.edSecondRange.Text);
    }

    /// <summary>About shows the about form; Help, Support and Logo hand their address to the shell; Activate is declined.</summary>
    [Fact]
    public void HeaderButtonsShowAboutAndActivationDeclines()
    {
        var pane = OpenPane("A2:C11");
        bool about = false;
        Ui.When<aboutForm>(f => { about = true; f.Close(); });
        foreach (var button in new[] { "btnAbout", "btnHelp", "btnSupport", "btnLogo", "btnActivate" })
            Ui.Find<SimpleButton>(pane, button).PerformClick();
        Assert.True(about);
        Assert.True(Ui.Find<SimpleButton>(pane, "btnActivate").Visible);
    }

    static IEnumerable<IEnumerable<string>> Rows(string[,] t) => Enumerable.Range(0, t.GetLength(0)).Select(i => Enumerable.Range(0, t.GetLength(1)).Select(j => t[i, j]));
    static IEnumerable<IEnumerable<string>> Columns(string[,] t) => Enumerable.Range(0, t.GetLength(1)).Select(j => Enumerable.Range(0, t.GetLength(0)).Select(i => t[i, j]));
    static string Key(IEnumerable<string> cells, bool sorted) => string.Join("|", sorted ? cells.OrderBy(c => c, StringComparer.Ordinal) : cells);
    static IEnumerable<string> Sorted(IEnumerable<string> keys) => keys.OrderBy(k => k, StringComparer.Ordinal);

    [Fact]
    public void EveryMixModeKeepsEveryValue()
    {
        var pane = OpenPane("A2:C11");
        var before = Texts("A2:C11");
        // What each mode keeps: the values of each row, of each column, whole rows, whole columns, all values.
        Func<string[,], IEnumerable<string>>[] kept = {
            t => Rows(t).Select(r => Key(r, true)), t => Columns(t).Select(c => Key(c, true)),
            t => Sorted(Rows(t).Select(r => Key(r, false))), t => Sorted(Columns(t).Select(c => Key(c, false))),
            t => Sorted(t.Cast<string>()) };
        for (int m = 0; m < kept.Length; m++)
        {
            Check(pane, "chEditSort" + (m + 1));
            var values = Mix(pane, ws.Range["A2:C11"], m);
            var after = new string[10, 3];
            for (int i = 0; i < 10; i++) for (int j = 0; j < 3; j++) after[i, j] = (string)values[i, j];
            Assert.NotEqual(Key(before.Cast<string>(), false), Key(after.Cast<string>(), false));
            Assert.Equal(kept[m](before), kept[m](after));
        }
    }

    /// <summary>The shuffle moves a formula and a number as they are, not as they are shown.</summary>
    [Fact]
    public void MixMovesFormulasAndFullValues()
    {
        ws.Range["B2"].Formula = "=1/3";
        ws.Range["B3"].Value2 = 30.25;
        ws.Range["B3"].NumberFormat = "0";
        var pane = OpenPane("A2:C11");
        Check(pane, "chEditSort5");
        Assert.Equal(new[] { "30.25", "=1/3" }, Mix(pane, ws.Range["B2:B3"], 1).Cast<string>().OrderBy(v => v, StringComparer.Ordinal));
    }

    [Fact]
    public void SelectPicksCountsAndPercentsAndExports()
    {
        var pane = OpenPane("A2:C11");
        var range = ws.Range["A2:C11"];
        Check(pane, "chSelRows");
        Check(pane, "chNumberOfRows");
        pane.edRandRows.Value = 4;
        var rows = Select(pane, range);
        Assert.Equal(12, (int)rows.Cells.Count);
        Assert.All(rows.Areas.Cast<Excel.Range>(), a => Assert.Equal(3, a.Columns.Count));

        Field<CheckEdit>(pane, "chSelExport").Checked = true;
        Call(pane, "ExportToSheet", rows);
        var result = (Excel.Worksheet)host.App.ActiveWorkbook.Sheets["Result"];
        var names = Enumerable.Range(1, 4).Select(r => (string)((Excel.Range)result.Cells[r, 1]).Text).ToList();
        Assert.All(names, n => Assert.Equal((int.Parse(n.Substring(4)) * 10).ToString(), ((Excel.Range)result.Cells[names.IndexOf(n) + 1, 2]).Text));
        ws.Activate();

        Check(pane, "chSelColumns");
        pane.edRandRows.Value = 5; // capped at the range's 3 columns
        Assert.Equal(30, (int)Select(pane, range).Cells.Count);

        Check(pane, "chSelSells");
        Check(pane, "chPercentage");
        Field<SpinEdit>(pane, "edRandPercent").Value = 15; // 4.5 cells rounds to 4
        Assert.Equal(4, (int)Select(pane, range).Cells.Count);
        Field<SpinEdit>(pane, "edRandPercent").Value = 1; // at least one
        Assert.Equal(1, (int)Select(pane, range).Cells.Count);
    }

    [Fact]
    public void MergedFilteredAndProtectedRangesAreRefused()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "randomsorter.xlsx");
        using (var wb = new ClosedXML.Excel.XLWorkbook())
        {
            foreach (string name in new[] { "Merged", "Filtered", "Protected" })
            {
                var s = wb.AddWorksheet(name);
                for (int r = 1; r <= 6; r++) { s.Cell(r, 1).Value = "x" + r; s.Cell(r, 2).Value = r % 2; }
            }
            wb.Worksheet("Merged").Range("A2:B2").Merge();
            wb.Worksheet("Filtered").Range("A1:B6").SetAutoFilter().Column(2).EqualTo(1);
            wb.Worksheet("Protected").Protect();
            wb.SaveAs(path);
        }
        var pane = OpenPane("A1");
        Field<DevExpress.XtraNavBar.NavBarGroup>(pane, "navBarGroup2").Expanded = true;
        var book = host.Open(path);
        foreach (string name in new[] { "Merged", "Filtered", "Protected" })
        {
            ((Excel.Worksheet)book.Worksheets[name]).Activate();
            pane.edSecondRange.Text = "A1:B6";
            Field<SimpleButton>(pane, name == "Protected" ? "btnSelect" : "btnMix").PerformClick();
            Assert.StartsWith("The selected range contains " + name.ToLower(), Ui.Messages.Last());
        }
    }

    [Fact]
    public void RangeBoxOffersTheDataAroundTheSelection()
    {
        var pane = OpenPane("B3");
        string offered = null;
        Ui.When<Form>(_ =>
        {
            Form box = Application.OpenForms.Cast<Form>().Single(f => f.Name == "InputBox");
            offered = box.Controls["Edit"].Text;
            box.Controls["Edit"].Text = "B2:C4";
            ((Button)box.AcceptButton).PerformClick();
        });
        pane.edSecondRange.PerformClick(null);
        Assert.Equal("$A$1:$C$11", offered);
        Assert.Equal("$B$2:$C$4", pane.edSecondRange.Text);
        ws.Range["A2:B5"].Select();
        Assert.Equal("$A$2:$B$5", pane.edSecondRange.Text);
        Assert.Equal("$H$20", pane.AutoExpandRange(ws.Range["H20"]).Address);
    }

    [Fact]
    public void OptionsAreSavedWhenThePaneHides()
    {
        var pane = OpenPane("A2:C11");
        Check(pane, "chEditSort4");
        Check(pane, "chSelColumns");
        Check(pane, "chPercentage");
        pane.edRandRows.Value = 7;
        pane.Hide();
        var again = new TaskPaneRandomSorter();
        Assert.True(Field<CheckEdit>(again, "chEditSort4").Checked);
        Assert.True(again.chSelColumns.Checked);
        Assert.True(Field<CheckEdit>(again, "chPercentage").Checked);
        Assert.Equal(7, again.edRandRows.Value);
        again.Dispose();
    }
}
