using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AddinExpress.Addins.Common.XL
{
    /// <summary>
    /// Remembers multiple buttons (Ribbon, Toolbar, ContextMenu) and toggles
    /// their <see cref="ADXCommandBarControl.Enabled"/> or <see cref="IADXRibbonComponent.Enabled"/> 
    /// based on whether all of the following conditions are met:
    /// 
    /// - The sheet is a regular worksheet (i.e. not a chart sheet)
    /// - The workbook is not minimized
    /// 
    /// You may also toggle the button states manually (but those will be
    /// overridden by worksheet/workbook change events).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ExcelButtonEnabledStateHandler
    {
        private IEnumerable<ADXCommandBarControl> commandbarControls;
        private IEnumerable<IADXRibbonComponent> ribbonControls;
        
        /// <summary>
        /// Creates a new handler and registers to respond to typical Excel change events.
        /// </summary>
        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents, 
            IEnumerable<ADXCommandBarControl> commandbarControls,
            IEnumerable<IADXRibbonComponent> ribbonControls)
        {
            this.commandbarControls = commandbarControls;
            this.ribbonControls = ribbonControls;
            ConnectEvents(excelAppEvents);
        }

        /// <summary>
        /// With no control lists, only the EnabledChanged event carries the state.
        /// </summary>
        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents) : this(excelAppEvents, null, null)
        {
        }

        private void ConnectEvents(ADXExcelAppEvents excelAppEvents)
        {
            excelAppEvents.SheetActivate                += this.adxExcelEvents_SheetActivate;
            excelAppEvents.SheetDeactivate              += this.adxExcelEvents_SheetDeactivate;
            excelAppEvents.WindowActivate               += this.adxExcelEvents_WindowActivate;
            excelAppEvents.WindowDeactivate             += this.adxExcelEvents_WindowDeactivate;
            excelAppEvents.WindowResize                 += this.adxExcelEvents_WindowResize;
        }

        /// <summary>
        /// Signature of the <see cref="EnabledChanged"/> event.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="enabled">Whether the buttons should be enabled (true) or disabled (false)</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public delegate void EnabledChangedEventHandler(object sender, bool enabled);

        /// <summary>
        /// Fires when the buttons enabled state changes based on a worksheet change event.
        /// </summary>
        public event EnabledChangedEventHandler EnabledChanged;

        /// <summary>
        /// Enables or disables all registed buttons, firing an <see cref="EnabledChanged"/> event.
        /// </summary>
        public void EnableButtons(bool enabled)
        {
            EnableCommandbarControls(enabled);
            EnableRibbonControls(enabled);

            // The event fires on every call, even when the state is unchanged.
            if (EnabledChanged != null)
                EnabledChanged(this, enabled);
        }

        private void EnableRibbonControls(bool enabled)
        {
            // Either list may be null, and null entries inside a list are skipped.
            if (ribbonControls != null)
                foreach (IADXRibbonComponent control in ribbonControls)
                    if(control != null)
                        control.Enabled = enabled;
        }

        private void EnableCommandbarControls(bool enabled)
        {
            if (commandbarControls != null)
                foreach (ADXCommandBarControl control in commandbarControls)
                    if(control != null)
                        control.Enabled = enabled;
        }

        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
        }

        /// <summary>
        /// The replacement sheet's state is read from Application.ActiveSheet rather than from the
        /// sheet being deactivated.
        /// </summary>
        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            object _LastActiveWS = null;
            try
            {
                _LastActiveWS = adxExcelUtils.Application.ActiveSheet;
                EnableButtons(adxWorksheetUtils.IsWorksheet(_LastActiveWS));

            }
            finally
            {
                adxUtils.ReleaseComObject(_LastActiveWS);
            }
        }

        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            object _window_activeSheet = null;
            try
            {
                // WindowState is read by late binding with the Excel culture passed in. A
                // minimized window disables the buttons even when its sheet is a worksheet.
                XlWindowState windowState = (XlWindowState)window.GetType().InvokeMember("WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
                _window_activeSheet = (window as Microsoft.Office.Interop.Excel.Window).ActiveSheet;
                EnableButtons((windowState != XlWindowState.xlMinimized) && adxWorksheetUtils.IsWorksheet(_window_activeSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(_window_activeSheet);
            }
        }
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            Workbooks _workbooks = null;
            try
            {
                _workbooks = adxExcelUtils.Application.Workbooks;
                // Buttons are disabled only when at most one workbook is open, since no other
                // window will activate to re-enable them. When other workbooks remain, their
                // WindowActivate sets the state instead.
                if (_workbooks.Count <= 1)
                {
                    EnableButtons(false);
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(_workbooks);
            }
        }

        /// <summary>
        /// Handles minimizing and restoring through the same rule as WindowActivate.
        /// </summary>
        private void adxExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            object _window_activeSheet = null;
            try
            {
                XlWindowState windowState = (XlWindowState)window.GetType().InvokeMember("WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
                _window_activeSheet = (window as Microsoft.Office.Interop.Excel.Window).ActiveSheet;
                EnableButtons((windowState != XlWindowState.xlMinimized) && adxWorksheetUtils.IsWorksheet(_window_activeSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(_window_activeSheet);
            }
        }
    }
}
