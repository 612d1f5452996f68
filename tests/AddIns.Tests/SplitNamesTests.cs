using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.XLSplitNames;
using AddinExpress.AddIns.XLSplitNames.Forms;
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class SplitNamesTests : IDisposable
{
    const string OptionsKey = @"Software\Add-in Express\Split Names for Excel";
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws;

    public SplitNamesTests()
    {
        // Saved part choices would otherwise carry over between tests, since
        // ChosenPartsComeBackNextTime writes them here. Passing false means a missing key is not
        // an error.
        Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
        ws = (Excel.Worksheet)host.NewWorkbook().Worksheets[1];
        // Rows A1:A7 hold a header, five names, a blank row and one more name. The run report
        // counts the blank row too, so seven rows give "6 names were processed".
        string[] names = { "Full name", "Mr. John Smith", "Mary Ann Jones", "Smith Jr., John", "Dr. Peter K. Brown III", null, "Ludwig van Beethoven" };
        for (int i = 0; i < names.Length; i++)
            ws.Range["A" + (i + 1)].Value2 = names[i];
        // The bold header lets the run be checked for copying header formatting to the result
        // header (G1).
        ws.Range["A1"].Font.Bold = true;
        // The cursor sits inside A1:A5 and A6 is empty, so the wizard's default source is that
        // block, $A$1:$A$5.
        ws.Range["A3"].Select();
        host.Load(new AddinModule());
    }

    public void Dispose()
    {
        // ToList is needed because closing a form changes OpenForms while it is being enumerated.
        foreach (Form form in Application.OpenForms.OfType<xsnSplitNamesForm>().ToList())
            form.Close();
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
    }

    string Read(string address)
    {
        Excel.Range range = ws.Range[address];
        // Cells are joined with "|" and rows with ";", and an empty cell reads as "". For example,
        // a header row and an empty row over two columns read as "First name|Last name;|".
        return string.Join(";", Enumerable.Range(1, range.Rows.Count).Select(r => string.Join("|",
            Enumerable.Range(1, range.Columns.Count).Select(c => Convert.ToString(((Excel.Range)range.Cells[r, c]).Value2)))));
    }

    /// <summary>
    /// The private field is read by name, so renaming it in the form breaks every test that uses
    /// this.
    /// </summary>
    static ActionProcess Process(xsnSplitNamesForm form) =>
        (ActionProcess)typeof(xsnSplitNamesForm).GetField("ActionProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>The wizard as it opens once the licence check has passed.</summary>
    static xsnSplitNamesForm Open(params string[] parts)
    {
        var form = new xsnSplitNamesForm();
        form.Show();
        // Every box is set, not only the wanted ones, because the form may start with choices
        // saved by an earlier run.
        foreach (string name in new[] { "Prefix", "FirstName", "MiddleName", "LastName", "Suffix" })
            Ui.Find<CheckEdit>(form, "cbInsert" + name).Checked = parts.Contains(name);
        return form;
    }

    /// <summary>What Run (the OK button, enabled for a licensed copy) does, with the boxes' addresses.</summary>
    static void Run(xsnSplitNamesForm form, string source, string dest)
    {
        if (source != null) Ui.Find<ButtonEdit>(form, "edSourceRange").Text = source;
        if (dest != null) Ui.Find<ButtonEdit>(form, "edResultRange").Text = dest;
        // The private method is invoked by name, which skips the OK button and its licence state.
        typeof(xsnSplitNamesForm).GetMethod("ProcessData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
    }

    /// <summary>Clicks the box's button and answers Excel's InputBox that it opens.</summary>
    static void Pick(xsnSplitNamesForm form, string box, Action<TextBox> answer)
    {
        // The InputBox is modal, so the button click below does not return until it is answered.
        // The timer is started first and fires from inside that modal loop.
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            Form input = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "InputBox" && f.Visible);
            if (input == null) return;
            // The timer is disposed on the first visible InputBox so that box is answered only
            // once.
            timer.Dispose();
            answer(Ui.Find<TextBox>(input, "Edit"));
            Ui.Find<Button>(input, "OK").PerformClick();
        };
        timer.Start();
        ButtonEdit edit = Ui.Find<ButtonEdit>(form, box);
        edit.PerformClick(edit.Properties.Buttons[0]);
    }

    [Fact]
    public void RibbonButtonStopsAtTheLicenceGate()
    {
        using (Ui.ExcelInFront())
        {
            bool trialShown = false;
            // The handler is registered before the click because the trial form is modal and
            // blocks the click.
            Ui.When<trialForm>(form => { trialShown = true; form.Close(); });
            host.Click("IXNENEX.ADDINS.SNE.RIBBON.SPLIT_NAMES-BUTTON");
            Assert.True(trialShown);
            Assert.False(Application.OpenForms.OfType<xsnSplitNamesForm>().Any());
        }
    }

    [Fact]
    public void SplitsTheColumnIntoTheTickedParts()
    {
        // The run is expected to leave this setting as it found it (checked at the end).
        host.App.ClipboardWindowVisible = true;
        var form = Open("Prefix", "FirstName", "MiddleName", "LastName", "Suffix");
        Run(form, "$A$1:$A$7", "C1");
        Assert.Equal(DialogResult.OK, form.DialogResult);
        Assert.Equal("6 names were processed.", Process(form).GetFinalMessage());
        Assert.Equal("Salutation / Title|First name|Middle name|Last name|Suffix;Mr.|John||Smith|;|Mary|Ann|Jones|;|John||Smith|Jr.;" +
            "Dr.|Peter|K.|Brown|III;||||;|Ludwig||van Beethoven|;||||", Read("C1:G8"));
        Assert.True((bool)ws.Range["G1"].Font.Bold);
        // The selection covers only the written data rows, C2:G7, and leaves out the header.
        Assert.Equal("$C$2:$G$7", ((Excel.Range)host.App.Selection).Address);
        Assert.True(host.App.ClipboardWindowVisible);
    }

    [Fact]
    public void RangeBoxesPickTheSourceColumnAndTheDestinationCell()
    {
        var form = Open("FirstName");
        Assert.Equal("$A$1:$A$5", Ui.Find<ButtonEdit>(form, "edSourceRange").Text);
        Pick(form, "edSourceRange", edit => ws.Range["A7"].Select());
        // Typing E3:F4 leaves just its first cell, qualified with book and sheet, in the box.
        Pick(form, "edResultRange", edit => edit.Text = "E3:F4");
        Assert.Equal("$A$7", Ui.Find<ButtonEdit>(form, "edSourceRange").Text);
        Assert.Equal("[Book1]Sheet1!$E$3", Ui.Find<ButtonEdit>(form, "edResultRange").Text);
        Run(form, null, null);
        // Even a one-cell source gets a header: E3 holds the header and E4 holds the name from A7.
        Assert.Equal("First name;Ludwig", Read("E3:E4"));
    }

    [Fact]
    public void StopEndsTheRunWithoutReportingSuccess()
    {
        var form = Open("FirstName", "LastName");
        // Cancel is pressed before any row is processed, so only the header row is written.
        Process(form).BeforeStart += p => Ui.Find<SimpleButton>(form, "btnCancel").PerformClick();
        Run(form, "$A$1:$A$7", "C1");
        Assert.Equal(DialogResult.Cancel, form.DialogResult);
        Assert.Equal("&Close", Ui.Find<SimpleButton>(form, "btnCancel").Text);
        Assert.Equal("First name|Last name;|", Read("C1:D2"));
    }

    [Fact]
    public void ChosenPartsComeBackNextTime()
    {
        // A new form that is never shown must still read back the parts ticked in this run.
        Run(Open("Prefix", "Suffix"), "$A$1:$A$7", "C1");
        var next = new xsnSplitNamesForm();
        Assert.Equal(new[] { true, false, false, false, true },
            new[] { "Prefix", "FirstName", "MiddleName", "LastName", "Suffix" }.Select(n => Ui.Find<CheckEdit>(next, "cbInsert" + n).Checked));
    }

    [Theory]
    [InlineData("", "C1", "FirstName", "No source column is selected. Please select a column with names that you want to split")]
    [InlineData("$A$1:$A$7", "C1", "", "At least one column must be selected.")]
    [InlineData("$A$1:$A$7", "C1,E1", "FirstName", "Destination table is not valid!\nIt must contain one block of contiguous cells.")]
    public void RunRefusesWhatItCannotSplit(string source, string dest, string part, string message)
    {
        Ui.Messages.Clear();
        // done already holds, so this returns at once; the only effect is that message boxes are
        // answered from now on.
        Ui.Pump(() => true); // starts answering message boxes
        var form = Open(part);
        Run(form, source, dest);
        Assert.Equal(new[] { message }, Ui.Messages);
        Assert.Equal("", Read("C1"));
        // With DialogResult None the wizard stays open for the user to correct the input.
        Assert.Equal(DialogResult.None, form.DialogResult);
    }

    /// <summary>Help, Support and the logo hand an address to the shell (xdg-open), which takes it without an error.</summary>
    [Fact]
    public void HeaderButtonsShowAboutAndActivationDeclines()
    {
        var form = Open();
        bool about = false;
        Ui.When<aboutForm>(f => { about = true; f.Close(); });
        Ui.Find<SimpleButton>(form, "btnAbout").PerformClick();
        Ui.Find<SimpleButton>(form, "btnActivate").PerformClick();
        foreach (var button in new[] { "btnHelp", "btnSupport", "btnLogo" })
            Ui.Find<SimpleButton>(form, button).PerformClick();
        Assert.True(about);
        Assert.True(Ui.Find<SimpleButton>(form, "btnActivate").Visible);
        using (var info = new AdxThreadInfo())
            Assert.StartsWith("mailto:support@addins.example?subject=Split%20Names%20for%20Microsoft%20Excel%20version", info.GenerateSupportMail("Split Names for Microsoft Excel"));
    }

    /// <summary>The parser's rules, with the add-in's word lists.</summary>
    [Theory]
    [InlineData("Smith Jr., John", "|John||Smith|Jr.")]
    [InlineData("Smith, John A.", "|John|A.|Smith|")]
    [InlineData("J. Edgar Hoover", "|J. Edgar||Hoover|")]
    [InlineData("J.R. Ewing", "|J.|R.|Ewing|")]
    [InlineData("Prof. Maria de la Cruz, PhD", "Prof.|Maria||de la Cruz|PhD")]
    [InlineData("Madonna", "|Madonna|||")]
    public void ParserRules(string name, string parts)
    {
        var options = new AppOptions();
        var parser = new NameParser();
        // The parser's word lists are filled from the option defaults and sorted ignoring case
        // before parsing.
        foreach (var words in new[] { (parser.Prefixes, options.Prefixes), (parser.Suffixes, options.Suffixes), (parser.LastNamePrefixes, options.LastNamePrefixes) })
        {
            words.Item1.AddRange(words.Item2);
            words.Item1.Sort(StringComparer.InvariantCultureIgnoreCase);
        }
        parser.Parse(name);
        // The values come in the order prefix, first, middle, last, suffix. "Madonna" fills only
        // the first name.
        Assert.Equal(parts, string.Join("|", parser.NameParts.Values));
    }
}
