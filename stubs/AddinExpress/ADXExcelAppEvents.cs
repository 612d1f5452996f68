// Stand-in for the add-in framework's Excel application events component (AddinExpress.MSO.ADXExcelAppEvents).
using System;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
    public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);
    public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);
    public delegate void ADXExcelWorkbook_EventHandler(object sender, object hostObj, object sheet);
    public delegate void ADXExcelWorkbookAfterSave_EventHandler(object sender, object hostObj, bool success);
    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);
    public delegate void ADXExcelProtectedViewWindowActivate_EventHandler(object sender, object protectedViewWindow);
    public delegate void ADXExcelProtectedViewWindowDeactivate_EventHandler(object sender, object protectedViewWindow);

    public class ADXHostBeforeActionEventArgs : EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject, bool cancel) { HostObject = hostObject; Cancel = cancel; }
        public object HostObject { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>Forwards the events of the connected Excel Application (set by the module's ConnectToHost).</summary>
    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents() { }
        public ADXExcelAppEvents(IContainer container) { container.Add(this); }

        public event ADXHostActiveObject_EventHandler SheetActivate;
        public event ADXHostActiveObject_EventHandler SheetDeactivate;
        public event ADXExcelSheet_EventHandler SheetSelectionChange;
        public event ADXExcelSheet_EventHandler SheetChange;
        public event ADXHostWindow_EventHandler WindowActivate;
        public event ADXHostWindow_EventHandler WindowDeactivate;
        public event ADXHostWindow_EventHandler WindowResize;
        public event ADXHostActiveObject_EventHandler WorkbookActivate;
        public event ADXHostActiveObject_EventHandler WorkbookDeactivate;
        public event ADXHostActiveObject_EventHandler NewWorkbook;
        public event ADXHostActiveObject_EventHandler WorkbookOpen;
        public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;
        public event ADXExcelWorkbook_EventHandler WorkbookNewSheet;
        public event ADXExcelWorkbookAfterSave_EventHandler WorkbookAfterSave;
        /// <summary>
        /// Connect never subscribes to Excel's protected view window events, so these two events
        /// never run in this stub, although Excel raises them when a protected view window is
        /// activated or deactivated.
        /// </summary>
        public event ADXExcelProtectedViewWindowActivate_EventHandler ProtectedViewWindowActivate;
        public event ADXExcelProtectedViewWindowDeactivate_EventHandler ProtectedViewWindowDeactivate;

        Excel.Application app;

        /// <summary>Starts forwarding the events of the given Application (null stops it).</summary>
        internal void Connect(object application)
        {
            if (app != null)
            {
                app.SheetActivate -= OnSheetActivate;
                app.SheetDeactivate -= OnSheetDeactivate;
                app.SheetSelectionChange -= OnSheetSelectionChange;
                app.SheetChange -= OnSheetChange;
                app.WindowActivate -= OnWindowActivate;
                app.WindowDeactivate -= OnWindowDeactivate;
                app.WindowResize -= OnWindowResize;
                app.WorkbookActivate -= OnWorkbookActivate;
                app.WorkbookDeactivate -= OnWorkbookDeactivate;
                app.NewWorkbook -= OnNewWorkbook;
                app.WorkbookOpen -= OnWorkbookOpen;
                app.WorkbookBeforeClose -= OnWorkbookBeforeClose;
                app.WorkbookNewSheet -= OnWorkbookNewSheet;
                app.WorkbookAfterSave -= OnWorkbookAfterSave;
            }
            app = application as Excel.Application;
            if (app != null)
            {
                app.SheetActivate += OnSheetActivate;
                app.SheetDeactivate += OnSheetDeactivate;
                app.SheetSelectionChange += OnSheetSelectionChange;
                app.SheetChange += OnSheetChange;
                app.WindowActivate += OnWindowActivate;
                app.WindowDeactivate += OnWindowDeactivate;
                app.WindowResize += OnWindowResize;
                app.WorkbookActivate += OnWorkbookActivate;
                app.WorkbookDeactivate += OnWorkbookDeactivate;
                app.NewWorkbook += OnNewWorkbook;
                app.WorkbookOpen += OnWorkbookOpen;
                app.WorkbookBeforeClose += OnWorkbookBeforeClose;
                app.WorkbookNewSheet += OnWorkbookNewSheet;
                app.WorkbookAfterSave += OnWorkbookAfterSave;
            }
        }

        void OnSheetActivate(object Sh) { ADXEvents.Raise(SheetActivate, this, Sh); }
        void OnSheetDeactivate(object Sh) { ADXEvents.Raise(SheetDeactivate, this, Sh); }
        void OnSheetSelectionChange(object Sh, Excel.Range Target) { ADXEvents.Raise(SheetSelectionChange, this, Sh, Target); }
        void OnSheetChange(object Sh, Excel.Range Target) { ADXEvents.Raise(SheetChange, this, Sh, Target); }
        void OnWindowActivate(Excel.Workbook Wb, Excel.Window Wn) { ADXEvents.Raise(WindowActivate, this, Wb, Wn); }
        void OnWindowDeactivate(Excel.Workbook Wb, Excel.Window Wn) { ADXEvents.Raise(WindowDeactivate, this, Wb, Wn); }
        void OnWindowResize(Excel.Workbook Wb, Excel.Window Wn) { ADXEvents.Raise(WindowResize, this, Wb, Wn); }
        void OnWorkbookActivate(Excel.Workbook Wb) { ADXEvents.Raise(WorkbookActivate, this, Wb); }
        void OnWorkbookDeactivate(Excel.Workbook Wb) { ADXEvents.Raise(WorkbookDeactivate, this, Wb); }
        void OnNewWorkbook(Excel.Workbook Wb) { ADXEvents.Raise(NewWorkbook, this, Wb); }
        void OnWorkbookOpen(Excel.Workbook Wb) { ADXEvents.Raise(WorkbookOpen, this, Wb); }
        void OnWorkbookNewSheet(Excel.Workbook Wb, object Sh) { ADXEvents.Raise(WorkbookNewSheet, this, Wb, Sh); }
        void OnWorkbookAfterSave(Excel.Workbook Wb, bool Success) { ADXEvents.Raise(WorkbookAfterSave, this, Wb, Success); }

        void OnWorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            var e = new ADXHostBeforeActionEventArgs(Wb, Cancel);
            ADXEvents.Raise(WorkbookBeforeClose, this, e);
            Cancel = e.Cancel;
        }
    }
}
