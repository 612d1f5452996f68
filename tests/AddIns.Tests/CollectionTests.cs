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
using DevExpress.XtraEditors;
using ExcelHost;
using Microsoft.Win32;
using Xunit;

public class CollectionTests
{
    internal const string Key = @"Software\IxneNex.com Add-ins Collection for Microsoft Excel";

    static void Host(string check)
    {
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
            if (!host.WaitForExit(120000)) host.Kill();
            host.WaitForExit();
            Assert.True(host.ExitCode == 0, errors.ToString());
        }
    }

    [Fact]
    public void FirstStartMergesEveryAddinIntoOneTabAndSwitchesThemAllOn()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        try { Host(nameof(CollectionProbe.Start)); }
        finally { Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }

    [Fact]
    public void OptionsSwitchAddinsOffAndOnAndTheChoiceHoldsAtTheNextStart()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        try { Host(nameof(CollectionProbe.SwitchOff)); Host(nameof(CollectionProbe.StaysOffThenOn)); }
        finally { Registry.CurrentUser.DeleteSubKeyTree(Key, false); }
    }

    [Fact]
    public void OutsideExcelNoAddinIsLoaded()
    {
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

    public CollectionProbe() { AddinStartupComplete += delegate { Application.Idle += Run; }; }

    void Run(object sender, EventArgs e)
    {
        Application.Idle -= Run;
        int code = 1;
        try { GetType().GetMethod(Environment.GetEnvironmentVariable("PROBE")).Invoke(this, null); code = 0; }
        catch (TargetInvocationException x) { Console.Error.WriteLine(x.InnerException); }
        Environment.Exit(code);
    }

    List<ADXRibbonGroup> Groups => root.HostComponents.OfType<ADXRibbonTab>().Single().Controls.OfType<ADXRibbonGroup>().ToList();
    List<string> Names => ((List<ADXAddinModule>)root.GetType().GetField("_modules", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(root)).Select(m => m.AddinName).ToList();
    string Activity => (string)Registry.CurrentUser.OpenSubKey(root.RegistryKey + @"\Settings").GetValue("AddinsActivity");
    ADXRibbonButton Button(string id) => (ADXRibbonButton)root.FindRibbonControl(id);

    bool Refused(Action click)
    {
        bool trialShown = false;
        Ui.When<trialForm>(f => { trialShown = !Ui.Find<Button>(f, "btnContinue").Enabled; f.Close(); });
        click();
        Ui.Pump(() => trialShown, 3000);
        return trialShown;
    }

    void Options(bool on, params string[] addins) =>
        Ui.When<_ExcelCollection.OptionsDialog>(d =>
        {
            foreach (string addin in addins) Ui.Find<CheckEdit>(d, addin).Checked = on;
            Ui.Find<SimpleButton>(d, "btnOK").PerformClick();
        });

    public void Start()
    {
        Assert.Equal(12, Names.Count);
        Assert.Equal(string.Join(",", Names.Select(n => n + ":True")), Activity);
        Assert.Equal(new[] { "Workbook Manager", "Find and Replace", "Merging Data", "Removing Duplicates", "Data Management", "Tools" }, Groups.Select(g => g.Caption));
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
        Assert.Contains(Names[2] + ":True", Activity);
    }
}
