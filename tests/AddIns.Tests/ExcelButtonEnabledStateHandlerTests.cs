using System.ComponentModel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.MSO;
using ExcelHost;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class ExcelButtonEnabledStateHandlerTests
{
    /// <summary>
    /// A bare module whose container owns the events component and the ribbon button created below,
    /// so both share its lifetime.
    /// </summary>
    class Module : ADXAddinModule
    {
        readonly Container components = new Container();
        public override IContainer GetContainer() => components;
    }

    [Fact]
    public void ButtonsAreOffWhileTheWindowIsMinimizedOrTheLastOneCloses()
    {
        var host = new HostSession();
        var module = new Module();
        var events = new ADXExcelAppEvents(module.GetContainer());
        var button = new ADXRibbonButton(module.GetContainer());
        host.Load(module);
        adxExcelUtils.Initialize(host.App);
        // The handler is created only for its effect on the button, and the instance is not kept.
        new ExcelButtonEnabledStateHandler(events, null, new IADXRibbonComponent[] { button });

        Excel.Workbook book = host.NewWorkbook();
        // The button must be off while the only window is minimized, on again once it is restored,
        // and off after the last workbook closes.
        book.Windows[1].WindowState = Excel.XlWindowState.xlMinimized;
        Assert.False(button.Enabled);
        book.Windows[1].WindowState = Excel.XlWindowState.xlNormal;
        Assert.True(button.Enabled);
        book.Close();
        Assert.False(button.Enabled);
        host.Shutdown();
    }
}
