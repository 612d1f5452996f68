// The collection creates and merges the twelve add-ins only in a process named excel, which the test runner is not: so the
// tests of the merge start the host program (Excel.exe) with the collection and, as a second add-in, CollectionProbe.
// Inside the host, the probe runs the check named by PROBE on the collection and ends the host: exit code 0 when it held.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.MSO;
using AddinExpress.XL;
using ClosedXML.Excel;
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class CollectionTests
{
    internal const string Key = @"Software\IxneNex.com Add-ins Collection for Microsoft Excel";

    static void Host(string check)
    {
        // Runs the host under mono with the collection first and this assembly second, so the
        // probe is connected after the collection. PROBE names the probe method to run, and
        // standard error becomes the assertion message.
        var start = new ProcessStartInfo("mono", "Excel.exe --addin _ExcelCollection.dll --addin AddIns.Tests.dll")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardError = true,
        };
        start.EnvironmentVariables["PROBE"] = check;
        using (Process host = Process.Start(start))
        {
            var errors = new System.Text.StringBuilder();
            host.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
            host.BeginErrorReadLine();
            // After 120000 ms the host is killed and the test fails on its exit code. The second,
            // untimed WaitForExit also waits for the asynchronous standard-error reads to finish,
            // so the message is complete.
            if (!host.WaitForExit(120000)) host.Kill();
            host.WaitForExit();
            Assert.True(host.ExitCode == 0, errors.ToString());
        }
    }

    [Fact]
    public void FirstStartMergesEveryAddinIntoOneTabAndSwitchesThemAllOn()
    {
        // The settings key is deleted before and after, so this run is a first start and leaves
        // nothing for the next test.
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        try { Host(nameof(CollectionProbe.Start)); }
        finally { Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }

    [Fact]
    public void OptionsSwitchAddinsOffAndOnAndTheChoiceHoldsAtTheNextStart()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        // Two hosts in a row: the second reads the choice that the first one saved.
        try { Host(nameof(CollectionProbe.SwitchOff)); Host(nameof(CollectionProbe.StaysOffThenOn)); }
        finally { Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }

    /// <summary>Settings saved before an add-in joined the collection leave that add-in on.</summary>
    [Fact]
    public void AnAddinMissingFromTheSavedChoiceStaysOn()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        // The saved choice names only Workbook Manager, as off; every other add-in is missing from
        // it.
        using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(Key + @"\Settings"))
            settings.SetValue("AddinsActivity", "Workbook Manager for Microsoft Excel:False");
        try { Host(nameof(CollectionProbe.MissingStaysOn)); }
        finally { Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }

    [Fact]
    public void AnAddinsWarningIsShownAndTheHostGoesOn() => Host(nameof(CollectionProbe.ProtectedSheetWarning));

    [Fact]
    public void WorkbookManagerDeletesTheClickedSheetOfAnotherBook() => Host(nameof(CollectionProbe.DeleteSheetOfAnotherBook));

    [Fact]
    public void OutsideExcelNoAddinIsLoaded()
    {
        // The test runner is not named excel, so the collection's tab gets no controls.
        var root = new HostSession().Load(new _ExcelCollection.AddinModule());
        try { Assert.Empty(root.HostComponents.OfType<ADXRibbonTab>().Single().Controls); }
        finally { root.DisconnectFromHost(); Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }
}

/// <summary>Loaded by the host after the collection; runs the check named by PROBE once the host window runs.</summary>
public class CollectionProbe : ADXAddinModule
{
    const string OptionsId = "adxRibbonButton_7005c960dc5f425d8170a09ae7d99fac", FindId = "IXNENEX.FAR.RIBBON.FIND_AND_REPLACE";
    const string Find = "Advanced Find and Replace for Microsoft Excel", Workbooks = "Workbook Manager for Microsoft Excel";
    readonly ADXAddinModule root = CurrentInstance; // the collection, connected just before

    /// <summary>
    /// Waits for the first idle turn of the host's message loop, so the check runs once the window
    /// is up.
    /// </summary>
    public CollectionProbe() { AddinStartupComplete += delegate { Application.Idle += Run; }; }

    void Run(object sender, EventArgs e)
    {
        // Unsubscribing first makes the check run only once.
        Application.Idle -= Run;
        int code = 1;
        // The exit code stays 1 unless the probe method returns. Failed asserts arrive wrapped in
        // TargetInvocationException; the inner exception goes to standard error for Host.
        try { GetType().GetMethod(Environment.GetEnvironmentVariable("PROBE")).Invoke(this, null); code = 0; }
        catch (TargetInvocationException x) { Console.Error.WriteLine(x.InnerException); }
        Environment.Exit(code);
    }

    List<ADXRibbonGroup> Groups => root.HostComponents.OfType<ADXRibbonTab>().Single().Controls.OfType<ADXRibbonGroup>().ToList();
    /// <summary>
    /// Reads the collection's private _modules list; Names keeps that order.
    /// </summary>
    List<ADXAddinModule> Modules => (List<ADXAddinModule>)root.GetType().GetField("_modules", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(root);
    List<string> Names => Modules.Select(m => m.AddinName).ToList();
    /// <summary>
    /// The format is "Name:True,Name:False,..." in module order, as Start checks.
    /// </summary>
    string Activity => (string)Registry.CurrentUser.OpenSubKey(root.RegistryKey + @"\Settings").GetValue("AddinsActivity");
    ADXRibbonButton Button(string id) => (ADXRibbonButton)root.FindRibbonControl(id);

    /// <summary>
    /// True only if the trialForm handler ran within 3000 ms of the click and found btnContinue
    /// disabled. The form is closed, so the host goes on.
    /// </summary>
    bool Refused(Action click)
    {
        bool trialShown = false;
        Ui.When<trialForm>(f => { trialShown = !Ui.Find<Button>(f, "btnContinue").Enabled; f.Close(); });
        click();
        Ui.Pump(() => trialShown, 3000);
        return trialShown;
    }

    /// <summary>
    /// Check boxes are found by add-in name. Register this before clicking the Options button, as
    /// SwitchOff does.
    /// </summary>
    void Options(bool on, params string[] addins) =>
        Ui.When<_ExcelCollection.OptionsDialog>(d =>
        {
            foreach (string addin in addins) Ui.Find<CheckEdit>(d, addin).Checked = on;
            Ui.Find<SimpleButton>(d, "btnOK").PerformClick();
        });

    public void Start()
    {
        Assert.Equal(12, Names.Count);
        // On a first start every add-in is saved as on.
        Assert.Equal(string.Join(",", Names.Select(n => n + ":True")), Activity);
        Assert.Equal(new[] { "Workbook Manager", "Find and Replace", "Merging Data", "Removing Duplicates", "Data Management", "Tools" }, Groups.Select(g => g.Caption));
        // Groups[2] is "Merging Data" and holds the three wizards.
        Assert.Equal(new[] { "Merge Tables Wizard", "Combine Rows Wizard", "Merge Cells Wizard" }, Groups[2].Controls.Select(c => c.Caption));
        Assert.Equal("Options", Groups.Last().Controls.Single().Caption);
        Assert.True(Refused(() => Button(FindId).RaiseClick())); // a pane add-in
        Assert.True(Refused(() => Button("adxRibbonButton_2b44dfd341a34f808e0a89e6854f776a").RaiseClick())); // a wizard add-in
    }

    public void SwitchOff()
    {
        Options(false, Find, Workbooks);
        Button(OptionsId).RaiseClick();
        Off(true);
    }

    public void StaysOffThenOn()
    {
        // This runs in a new host after SwitchOff, so this checks that the off choice was kept.
        Off(true);
        Options(true, Find, Workbooks);
        Button(OptionsId).RaiseClick();
        Off(false);
    }

    void Off(bool off)
    {
        Assert.Equal(!off, Button(FindId).Visible);
        Assert.Equal(!off, Groups[0].Visible); // Workbook Manager's group has no other button
        Assert.True(Groups[2].Visible);
        Assert.Equal(!off, root.HostComponents.OfType<ADXExcelTaskPanesCollectionItem>().Single(i => i.TaskPaneClassName.EndsWith("FindTaskPane")).Enabled);
        Assert.Equal(!off, root.HostComponents.OfType<ADXKeyboardShortcut>().Single(s => s.ShortcutText == "Ctrl+F").Enabled);
        Assert.Contains(Find + ":" + !off, Activity);
        // An add-in not named in Options stays on.
        Assert.Contains(Names[2] + ":True", Activity);
    }

    public void MissingStaysOn()
    {
        // Workbook Manager was saved as off; Find and Replace was not saved at all and stays on.
        Assert.False(Groups[0].Visible);
        Assert.True(Button(FindId).Visible);
        Assert.True(root.HostComponents.OfType<ADXExcelTaskPanesCollectionItem>().Single(i => i.TaskPaneClassName.EndsWith("FindTaskPane")).Enabled);
        Assert.True(root.HostComponents.OfType<ADXKeyboardShortcut>().Single(s => s.ShortcutText == "Ctrl+F").Enabled);
    }

    /// <summary>A book saved with the given sheets, each filled by <paramref name="fill"/>, opened in the host.</summary>
    static Excel.Workbook Book(string name, Action<IXLWorksheet> fill, params string[] sheets)
    {
        // The fixed name in the temp folder means a rerun overwrites the earlier file.
        string path = Path.Combine(Path.GetTempPath(), name);
        using (var wb = new XLWorkbook())
        {
            foreach (string sheet in sheets) fill(wb.AddWorksheet(sheet));
            wb.SaveAs(path);
        }
        return ((Excel.Application)CurrentInstance.HostApplication).Workbooks.Open(path);
    }

    /// <summary>A left click as the window system delivers it, through WinForms' message dispatch.</summary>
    static void MouseClick(Control c)
    {
        // Msg and XplatUI are WinForms internals reached through reflection.
        Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        MethodInfo send = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage",
            BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
        // lParam 0x50005 packs x = 5 in the low word and y = 5 in the high word. wParam 1 marks
        // the left button held on the down message.
        foreach (int m in new[] { 0x201, 0x202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP at (5, 5)
            send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, m), (IntPtr)(m == 0x201 ? 1 : 0), (IntPtr)0x50005 });
    }

    public void ProtectedSheetWarning()
    {
        // The sheet is protected and holds A1 = "ab" and A2 = "cd".
        var ws = (Excel.Worksheet)Book("protected.xlsx", s => { s.Cell("A1").Value = "ab"; s.Cell("A2").Value = "cd"; s.Protect(); }, "Sheet1").Worksheets[1];
        ADXAddinModule cleaner = Modules.OfType<AddinExpress.AddIns.xlDataManager.AddinModule>().Single();
        Ui.Call(cleaner, "ShowPanel");
        var pane = (AddinExpress.AddIns.xlDataManager.DataManagerPane)Ui.Field<ADXExcelTaskPanesManager>(cleaner, "xlTaskPanesManager").Items[0].TaskPaneInstance;
        Ui.Find<CheckEdit>(pane, "chChangeCaseUpper").Checked = true;
        pane.edSecondRange.Text = "A1:A2";
        // Earlier messages are cleared so that Single() sees only the warning from this click.
        Ui.Messages.Clear();
        Ui.Pump(() => false, 300);
        MouseClick(Ui.Find<SimpleButton>(pane, "btnRun2"));
        Ui.Pump(() => false, 300);
        Assert.StartsWith("You can not use the Cell Cleaner for Microsoft Excel on a protected sheet!", Ui.Messages.Single());
        // The cells are unchanged: the upper-case change was not applied.
        Assert.Equal("ab,cd", ((Excel.Range)ws.get_Range("A1")).Text + "," + ((Excel.Range)ws.get_Range("A2")).Text);
        // The host window is still shown after the warning.
        Assert.True(Application.OpenForms.OfType<HostForm>().Single().Visible);
    }

    public void DeleteSheetOfAnotherBook()
    {
        // one.xlsx has sheets b, a, c; two.xlsx has sheets x, y.
        Excel.Workbook one = Book("one.xlsx", s => { }, "b", "a", "c"), two = Book("two.xlsx", s => { }, "x", "y");
        ADXAddinModule manager = Modules.OfType<AddinExpress.AddIns.xlWorkbookManager.AddinModule>().Single();
        Ui.Call(manager, "ShowFindPanel");
        var pane = (AddinExpress.AddIns.xlWorkbookManager.ADXExcelTaskPane1)Ui.Field<ADXExcelTaskPanesManager>(manager, "xlFManager").Items[0].TaskPaneInstance;
        Ui.Pump(() => false, 300);
        pane.trLeft.FocusedNode = pane.trLeft.Nodes.First(n => (string)n.GetValue(0) == "one.xlsx").Nodes.First(n => (string)n.GetValue(0) == "a");
        Ui.Call(pane.trLeft, "OnKeyUp", new KeyEventArgs(Keys.Down));
        Ui.Field<DevExpress.XtraBars.BarItem>(pane, "barBtDelete").PerformClick();
        // Only "a" of one.xlsx is gone; two.xlsx is untouched.
        Assert.Equal("b,c|x,y", string.Join("|", new[] { one, two }.Select(wb => string.Join(",", wb.Sheets.Cast<Excel.Worksheet>().Select(s => s.Name)))));
    }
}
