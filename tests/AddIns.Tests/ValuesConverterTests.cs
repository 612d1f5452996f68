using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.ValuesConverter;
using AddinExpress.MSO;
using AddinExpress.XL;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using ExcelHost;
using Microsoft.Win32;
using Xunit;
using static Ui;
using Excel = Microsoft.Office.Interop.Excel;

public class ValuesConverterTests : IDisposable
{
    const string Settings = @"Software\Measurement Units Converter for Microsoft Excel";
    const string UnitsConverter = "adxRibbonButton_147c1d6650114f38a34535ae139ad4f0";
    const string ConvertRange = "adxRibbonButton_06a6e885e22b45c69860dd2cd45c726b";
    readonly HostSession host = new HostSession();
    readonly Excel.Worksheet ws;
    readonly AddinModule module;

    public ValuesConverterTests()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Settings, false);
        Ui.Messages.Clear();
        Ui.Pump(() => true); // message boxes are answered from now on, also those a job shows on its own thread
        host.NewWorkbook();
        ws = (Excel.Worksheet)host.App.ActiveSheet;
        ws.Range["A1"].Value2 = 10;
        ws.Range["A2"].Value2 = "3 5 abc";
        module = (AddinModule)host.Load(new AddinModule());
    }

    public void Dispose()
    {
        host.Shutdown();
        Registry.CurrentUser.DeleteSubKeyTree(Settings, false);
    }



    ADXRibbonComboBox Combo(string caption) => host.Components.OfType<ADXRibbonComboBox>().Single(c => c.Caption.StartsWith(caption));

    /// <summary>Opens the pane as the Units Converter button does once the trial check has passed, then picks a quantity in its tree and the units.</summary>
    ValuesConverterCombo Pane(string quantity, string from, string to)
    {
        Call(module, "ShowPanel");
        var pane = (ValuesConverterCombo)Field<ADXExcelTaskPanesCollectionItem>(module, "ActiveTaskPane").TaskPaneInstance;
        var tree = Field<TreeList>(pane, "treeList1");
        tree.SetFocusedNode(tree.Nodes.Single(n => (string)n.GetValue(0) == quantity));
        Field<ComboBoxEdit>(pane, "edFrom").Text = from;
        Field<ComboBoxEdit>(pane, "edTo").Text = to;
        return pane;
    }

    static string Result(ValuesConverterCombo pane, string value)
    {
        Field<TextEdit>(pane, "edValueFrom").Text = value;
        return Field<ButtonEdit>(pane, "edResult").Text;
    }

    /// <summary>The pane converts the active cell, a typed value, each of several values (text kept), and after Reverse; temperature adds an offset.</summary>
    [Fact]
    public void LiveConversionInThePane()
    {
        ValuesConverterCombo pane = Pane("Length", "foot ( Imperial ) ", "meter ( Metric ) ");
        Assert.Equal("3.048", Field<ButtonEdit>(pane, "edResult").Text);
        Assert.Equal("0.9144 1.524 abc", Result(pane, "3 5 abc"));
        Assert.Equal("abc", Result(pane, "abc"));
        ws.Range["A2"].Select();
        Assert.Equal("0.9144 1.524 abc", Field<ButtonEdit>(pane, "edResult").Text);
        Field<SimpleButton>(pane, "btnReverse").PerformClick();
        Assert.Equal("meter ( Metric ) ", Field<ComboBoxEdit>(pane, "edFrom").Text);
        Assert.Equal("3.28083989501312", Result(pane, "1"));
        Pane("Temperature", "Fahrenheit ( Imperial ) ", "Celsius ( Metric ) ");
        Assert.Equal("100", Result(pane, "212"));
        Assert.Equal("-40", Result(pane, "-40"));
    }

    /// <summary>The ribbon's Unit/From/To choices are kept and name the unit with its system, as two systems share "gallon".</summary>
    [Fact]
    public void RibbonUnitsAreKeptWithTheirSystem()
    {
        Combo("Unit").RaiseChange("Volume");
        Combo("From").RaiseChange("gallon ( Imperial ) ");
        Combo("To").RaiseChange("liter ( Metric ) ");
        Combo("Unit").RaiseChange("Length");
        Combo("Unit").RaiseChange("Volume");
        Assert.Equal("gallon ( Imperial ) ", Combo("From").Text);
        Assert.Equal(4.54609, module.RecalculateValue(1, "Volume", Combo("From").Text, Combo("To").Text));
        Assert.Equal("Volume", new adxRegistry(Settings).ActiveMeasurement);
        var tree = Field<TreeList>(Pane("Volume", "pint ( US ) ", "pint ( Imperial ) "), "treeList1");
        Assert.Equal("Volume", tree.FocusedNode.GetValue(0));
    }

    /// <summary>Both ribbon buttons stop at the licence helper's trial form: closed, no pane and the cells as they were.</summary>
    [Theory]
    [InlineData(UnitsConverter)]
    [InlineData(ConvertRange)]
    public void RibbonButtonsStopAtTheTrialForm(string ribbonId)
    {
        ws.Range["A1:A2"].Select();
        bool refused = false;
        Ui.When<trialForm>(f => { refused = !Ui.Find<Button>(f, "btnContinue").Enabled; f.Close(); });
        host.Click(ribbonId);
        Assert.True(refused);
        Assert.Null(Field<ADXExcelTaskPanesCollectionItem>(module, "ActiveTaskPane").TaskPaneInstance);
        Assert.Equal(10.0, ws.Range["A1"].Value2);
    }

    /// <summary>Convert, convert to comments and convert removing text reach the licence check in ConvertRange, which stops them with its message.</summary>
    [Theory]
    [InlineData("btnConvert")]
    [InlineData("barButtonItem1")]
    [InlineData("barButtonItem2")]
    public void PaneConversionsStopAtTheLicenceCheck(string button)
    {
        ValuesConverterCombo pane = Pane("Length", "foot ( Imperial ) ", "meter ( Metric ) ");
        ws.Range["A1:A2"].Select();
        Assert.Equal("$A$1:$A$2", pane.edSecondRange.Text);
        if (button == "btnConvert") Field<DropDownButton>(pane, button).PerformClick();
        else Field<BarButtonItem>(pane, button).PerformClick();
        Ui.Pump(() => Ui.Messages.Count > 0, 3000);
        Assert.Equal(new[] { "Your trial period has expired." }, Ui.Messages);
        Assert.Equal(10.0, ws.Range["A1"].Value2);
        Assert.Null(ws.Range["A1"].Comment);
    }

    /// <summary>The quick filter lists the quantities whose type, unit or system matches; a quantity picked then starts from the first unit that matches; the filter and its history are saved when the pane hides.</summary>
    [Fact]
    public void QuickFilterAndItsHistory()
    {
        ValuesConverterCombo pane = Pane("Length", "foot ( Imperial ) ", "meter ( Metric ) ");
        var tree = Field<TreeList>(pane, "treeList1");
        var filter = Field<ComboBoxEdit>(pane, "edFilter");
        filter.Text = "imperial";
        Assert.True(Ui.Pump(() => tree.Nodes.Count == 6));
        tree.SetFocusedNode(tree.Nodes.Single(n => (string)n.GetValue(0) == "Mass"));
        Assert.Equal("ounce ( Imperial ) ", Field<ComboBoxEdit>(pane, "edFrom").Text);
        Call(pane, "edFilter_Leave", filter, EventArgs.Empty);
        pane.Hide();
        var reg = new adxRegistry(Settings);
        Assert.Equal("imperial", reg.FilterText);
        Assert.Equal(new[] { "imperial" }, reg.FilterList);
    }

    /// <summary>Options: Uncheck all hides every quantity (pane, ribbon, data files); Check all shows them again.</summary>
    [Fact]
    public void OptionsHideAndShowQuantities()
    {
        ValuesConverterCombo pane = Pane("Length", "foot ( Imperial ) ", "meter ( Metric ) ");
        var tree = Field<TreeList>(pane, "treeList1");
        foreach (string all in new[] { "btnUncheckAll", "btnCheckAll" })
        {
            Ui.When<OptionsForm>(f => { Ui.Find<SimpleButton>(f, all).PerformClick(); Ui.Find<SimpleButton>(f, "btnOK").PerformClick(); });
            Ui.Find<SimpleButton>(pane, "btnOptions").PerformClick();
            int shown = all == "btnCheckAll" ? 7 : 0;
            Assert.Equal(shown, tree.Nodes.Count);
            Assert.Equal(shown, Combo("Unit").Items.Count);
            Assert.Equal(shown, new DimensionClasses().Cast<DimensionClass>().Sum(c => System.Xml.Linq.XDocument.Load(c._FileName).Descendants("quantity").Count(q => (string)q.Attribute("visible") == "1")));
        }
    }

    /// <summary>Activation through the pane is declined by the licence helper, so its button stays.</summary>
    [Fact]
    public void ActivateIsDeclined()
    {
        ValuesConverterCombo pane = Pane("Length", "foot ( Imperial ) ", "meter ( Metric ) ");
        Ui.Find<SimpleButton>(pane, "btnActivate").PerformClick();
        Assert.Equal(BarItemVisibility.Always, Field<TaskPaneTemplate>(pane, "taskPaneTemplate1").ShowActivateButton);
    }
}
