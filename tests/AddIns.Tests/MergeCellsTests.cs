using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlMergeCellsWizard;
using ClosedXML.Excel;
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class MergeCellsTests : IDisposable
{
    const string Settings = @"Software\Merge Cells Wizard for Microsoft Excel";
    readonly HostSession host = new HostSession();

    public MergeCellsTests()
    {
        // Each test starts with the wizard's saved options removed.
        Registry.CurrentUser.DeleteSubKeyTree(Settings, false);
        Ui.Messages.Clear();
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(Settings, false);
    }

    /// <summary>Opens a book with a 3x3 block (B2 empty; the sheet protected, with A1 unlocked if partly locked, or filtered if asked) and connects the module.</summary>
    Excel.Worksheet Book(string state = null)
    {
        string path = Path.Combine(Path.GetTempPath(), "mergecells.xlsx");
        using (var wb = new XLWorkbook())
        {
            IXLWorksheet s = wb.AddWorksheet("Sheet1");
            string[] cells = { "a", "b", "c", "d", "", "f", "g", "h", "i" };
            // The cells fill row by row: i / 3 is the row and i % 3 the column, so index 4 (B2)
            // stays empty.
            for (int i = 0; i < 9; i++) s.Cell(i / 3 + 1, i % 3 + 1).Value = cells[i];
            // A1 is unlocked before protecting, so only the other eight cells are locked.
            if (state == "partly locked") s.Cell("A1").Style.Protection.Locked = false;
            if (state == "protected" || state == "partly locked") s.Protect();
            // The filter keeps only the "d" row visible below the header row.
            if (state == "filtered") s.Range("A1:C3").SetAutoFilter().Column(1).EqualTo("d");
            wb.SaveAs(path);
        }
        host.Open(path);
        host.Load(new AddinModule());
        return (Excel.Worksheet)host.App.ActiveSheet;
    }

    /// <summary>
    /// Cells are read row by row, so the empty B2 shows as "||".
    /// </summary>
    static string Read(Excel.Worksheet ws) => string.Join("|", Enumerable.Range(1, 9)
        .Select(i => Convert.ToString(((Excel.Range)ws.Cells[(i - 1) / 3 + 1, (i - 1) % 3 + 1]).Value2)));



    /// <summary>Opens the wizard as StartForm does once the licence check has passed, and acts on it while it is shown.</summary>
    static void Wizard(Action<mainForm> act)
    {
        Exception error = null;
        Ui.When<mainForm>(f =>
        {
            // Errors are caught inside the dialog callback so the form still closes. They are
            // rethrown once ShowDialog returns.
            try { act(f); } catch (Exception e) { error = e; }
            if (!f.IsDisposed) f.Close();
        });
        new mainForm().ShowDialog();
        if (error != null) throw error;
    }

    [Fact]
    public void RibbonButtonStopsAtTheTrialForm()
    {
        Book();
        bool refused = false;
        Ui.When<trialForm>(form => { refused = !Ui.Find<Button>(form, "btnContinue").Enabled; form.Close(); });
        host.Click("adxRibbonButton_2b44dfd341a34f808e0a89e6854f776a");
        Assert.True(refused);
        Assert.Empty(Application.OpenForms.OfType<mainForm>());
    }

    /// <summary>
    /// Merge (small, or confirmed 10000 cells with the progress window) reaches the licence check inside MergeCells,
    /// which stops it with its message: no backup sheet, the cells as they were.
    /// </summary>
    [Theory]
    [InlineData("A1:C3")]
    [InlineData("A1:CV100")]
    public void MergeStopsAtTheLicenceCheck(string selection)
    {
        Excel.Worksheet ws = Book();
        // A1:CV100 is 100 x 100 = 10000 cells, the size that asks for confirmation and runs with
        // the progress window.
        ws.Range[selection].Select();
        Wizard(f =>
        {
            Assert.False(Field<DialogTemplate>(f, "dialogTemplate1").EnableOkButton);
            Field<CheckEdit>(f, "chMerge").Checked = true;
            Field<CheckEdit>(f, "chBackUpWorksheet").Checked = true;
            Call(f, "btnOk_Click", null, EventArgs.Empty);
        });
        // A single worksheet means no backup sheet was added.
        Assert.Equal("trial expired.", Ui.Messages.Last());
        Assert.Equal("a|b|c|d||f|g|h|i", Read(ws));
        Assert.Equal(1, ws.Range["A1"].MergeArea.Cells.Count);
        Assert.Equal(1, host.App.ActiveWorkbook.Worksheets.Count);
    }

    [Theory]
    [InlineData("protected", "The selected range contains protected cells.\n\rPlease unprotect the cells or select a different range.")]
    [InlineData("partly locked", "The selected range contains protected cells.\n\rPlease unprotect the cells or select a different range.")]
    [InlineData("filtered", "The selected range contains filtered rows.\n\rPlease select a different range.")]
    public void MergeRefusesProtectedOrFilteredCells(string state, string message)
    {
        Excel.Worksheet ws = Book(state);
        ws.Range["A1:C3"].Select();
        Wizard(f => Call(f, "btnOk_Click", null, EventArgs.Empty));
        Assert.Equal(new[] { message }, Ui.Messages);
    }

    [Fact]
    public void SeparatorAndOptionRules()
    {
        Excel.Worksheet ws = Book();
        ws.Range["A1:A2,C1:C2"].Select();
        Wizard(f =>
        {
            Assert.Equal("\n", Call(f, "GetSeparator"));
            Field<CheckEdit>(f, "rbCommaSep").Checked = true;
            Assert.False(Field<CheckEdit>(f, "rbLineBreakSep").Checked);
            Assert.Equal(",", Call(f, "GetSeparator"));
            var other = Field<ComboBoxEdit>(f, "cbSeparator");
            Assert.False(other.Enabled);
            Field<CheckEdit>(f, "rbOtherSep").Checked = true;
            Assert.True(other.Enabled);
            // The typed token and the Alt+Enter pressed at position 1 each become a line break,
            // giving "a\nb\n".
            other.Text = "ab[ALT+ENTER]";
            other.SelectionStart = 1;
            Call(other, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.Enter));
            Assert.Equal("a\nb\n", Call(f, "GetSeparator"));

            Field<CheckEdit>(f, "chMerge").Checked = true;
            // Merge forces Clear on and locks it.
            Assert.True(Field<CheckEdit>(f, "chClear").Checked);
            Assert.False(Field<CheckEdit>(f, "chClear").Enabled);

            // Direction index 2 offers only the first or the last selected cell.
            Field<ComboBoxEdit>(f, "cbDirection").SelectedIndex = 2;
            Assert.Equal(new object[] { "the first selected cell", "the last selected cell" }, Field<ComboBoxEdit>(f, "cbMethod").Properties.Items.Cast<object>());
        });
    }

    [Fact]
    public void SettingsComeBack()
    {
        Book().Range["A1:C3"].Select();
        Wizard(f =>
        {
            Assert.Equal("left cell", Field<ComboBoxEdit>(f, "cbMethod").Text);
            Field<ComboBoxEdit>(f, "cbDirection").SelectedIndex = 1;
            Field<ComboBoxEdit>(f, "cbMethod").SelectedIndex = 1;
            Field<CheckEdit>(f, "rbOtherSep").Checked = true;
            Field<ComboBoxEdit>(f, "cbSeparator").Text = " / ";
            Field<CheckEdit>(f, "chWrapText").Checked = true;
            Field<CheckEdit>(f, "chIgnoreEmptyCells").Checked = true;
            // Cancel still saves the options, as the second opening shows. Merge and Clear are not
            // brought back.
            Ui.Find<SimpleButton>(f, "btnCancel").PerformClick();
        });
        Wizard(f =>
        {
            Assert.Equal("column by column", Field<ComboBoxEdit>(f, "cbDirection").Text);
            Assert.Equal("bottom cell", Field<ComboBoxEdit>(f, "cbMethod").Text);
            Assert.True(Field<CheckEdit>(f, "rbOtherSep").Checked);
            Assert.False(Field<CheckEdit>(f, "rbLineBreakSep").Checked);
            Assert.Equal(" / ", Field<ComboBoxEdit>(f, "cbSeparator").Text);
            Assert.True(Field<CheckEdit>(f, "chWrapText").Checked && Field<CheckEdit>(f, "chIgnoreEmptyCells").Checked);
            Assert.False(Field<CheckEdit>(f, "chMerge").Checked || Field<CheckEdit>(f, "chClear").Checked);
        });
    }

    [Fact]
    public void AboutShowsAndActivationIsDeclined()
    {
        Book();
        bool about = false;
        Wizard(f =>
        {
            Ui.When<aboutForm>(a => { about = true; a.Close(); });
            Ui.Find<SimpleButton>(f, "btnAbout").PerformClick();
            // Activation is declined, and the Activate button stays visible.
            Ui.Find<SimpleButton>(f, "btnActivate").PerformClick();
            Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, Field<DialogTemplate>(f, "dialogTemplate1").ShowActivateButton);
        });
        Assert.True(about);
    }
}
