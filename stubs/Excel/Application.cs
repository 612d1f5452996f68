// Stands in for Excel's Application object (Microsoft.Office.Interop.Excel._Application/Application) over ClosedXML workbooks.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);
    public delegate void AppEvents_SheetDeactivateEventHandler(object Sh);
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, XlRange Target);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, XlRange Target);
    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowResizeEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_WorkbookNewSheetEventHandler(Workbook Wb, object Sh);
    public delegate void AppEvents_WorkbookAfterSaveEventHandler(Workbook Wb, bool Success);

    public interface _Application
    {
        Application Application { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        object Parent { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        object Selection { get; }
        XlRange ActiveCell { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        XlRange Cells { get; }
        XlRange Rows { get; }
        XlRange Columns { get; }
        RangeIndexer Range { get; }
        XlRange get_Range(object Cell1, object Cell2 = null);
        string Version { get; }
        string Path { get; }
        string PathSeparator { get; }
        Sheets Excel4MacroSheets { get; }
        Sheets Excel4IntlMacroSheets { get; }
        string Name { get; }
        int Build { get; }
        bool UserControl { get; set; }
        bool ScreenUpdating { get; set; }
        bool Interactive { get; set; }
        bool EnableEvents { get; set; }
        bool DisplayAlerts { get; set; }
        bool Visible { get; set; }
        bool ClipboardWindowVisible { get; set; }
        XlCalculation Calculation { get; set; }
        XlMousePointer Cursor { get; set; }
        object StatusBar { get; set; }
        object CutCopyMode { get; set; }
        XlReferenceStyle ReferenceStyle { get; set; }
        int Hwnd { get; set; }
        XlRange Intersect(XlRange Arg1, XlRange Arg2, params object[] Args);
        XlRange Union(XlRange Arg1, XlRange Arg2, params object[] Args);
        RecentFiles RecentFiles { get; }
        Dialogs Dialogs { get; }
        string TemplatesPath { get; }
        int CustomListCount { get; }
        object GetCustomListContents(int ListNum);
        void AddCustomList(object ListArray, object ByRow = null);
        void DeleteCustomList(int ListNum);
        object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null);
        object ExecuteExcel4Macro(string String);
        object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null);
        void Calculate();
    }

    [ComVisible(false)]
    public partial class Application : _Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        Application _Application.Application => this;
        public object Parent => this;
        public Workbooks Workbooks { get; }
        internal Workbook activeWorkbook;
        public Workbook ActiveWorkbook => activeWorkbook;
        public object ActiveSheet => activeWorkbook?.ActiveSheet;
        public Window ActiveWindow => activeWorkbook?.Windows[1];
        public object Selection => ActiveWindow?.Selection;
        public XlRange ActiveCell => ActiveWindow?.ActiveCell;
        public Sheets Worksheets => activeWorkbook?.Worksheets;
        public Sheets Sheets => activeWorkbook?.Sheets;
        public XlRange Cells => (ActiveSheet as Worksheet)?.Cells;
        public XlRange Rows => (ActiveSheet as Worksheet)?.Rows;
        public XlRange Columns => (ActiveSheet as Worksheet)?.Columns;
        public RangeIndexer Range => new RangeIndexer(get_Range);

        /// <summary>An address is read on the active sheet (or "Sheet!A1" / "[Book]Sheet!A1"); a Range is taken as it is.</summary>
        public XlRange get_Range(object Cell1, object Cell2 = null)
        {
            if (Cell1 is XlRange r) return r.Worksheet.get_Range(Cell1, Cell2);
            string a = Convert.ToString(Cell1);
            Worksheet ws = ActiveSheet as Worksheet;
            int bang = a.LastIndexOf('!');
            if (bang >= 0)
            {
                string sheet = a.Substring(0, bang).Trim('\'');
                Workbook wb = activeWorkbook;
                if (sheet.StartsWith("["))
                {
                    int close = sheet.IndexOf(']');
                    wb = Workbooks[sheet.Substring(1, close - 1)];
                    sheet = sheet.Substring(close + 1);
                }
                ws = (Worksheet)wb.Worksheets[sheet];
                a = a.Substring(bang + 1);
            }
            if (ws == null) throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            return ws.get_Range(a, Cell2);
        }

        /// <summary>
        /// Always "14.0" here, whereas Excel reports the version of the Excel that is running.
        /// </summary>
        public string Version => "14.0";
        public string Name => "Microsoft Excel";
        /// <summary>The folder the host program runs from.</summary>
        public string Path => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);
        public string PathSeparator => System.IO.Path.DirectorySeparatorChar.ToString();
        public Sheets Excel4MacroSheets => activeWorkbook == null ? null : new Sheets(activeWorkbook, null, XlSheetType.xlExcel4MacroSheet);
        public Sheets Excel4IntlMacroSheets => activeWorkbook == null ? null : new Sheets(activeWorkbook, null, XlSheetType.xlExcel4IntlMacroSheet);
        /// <summary>
        /// A fixed build number here, whereas Excel reports its own build.
        /// </summary>
        public int Build => 4760;
        public WorksheetFunction WorksheetFunction { get; } = new WorksheetFunction();
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public Microsoft.Office.Core.LanguageSettings LanguageSettings { get; } = new Microsoft.Office.Core.LanguageSettings();
        /// <summary>
        /// UserControl and Visible start true here, whereas an Excel started from code starts
        /// hidden, with UserControl false.
        /// </summary>
        public bool UserControl { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public bool Interactive { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool ClipboardWindowVisible { get; set; }
        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;
        public object StatusBar { get; set; } = false;
        public object CutCopyMode { get; set; } = false;
        public int Hwnd { get; set; }
        internal XlRange clipboard;
        public object ActiveProtectedViewWindow => null;

        private XlCalculation calculation = XlCalculation.xlCalculationAutomatic;
        public XlCalculation Calculation
        {
            get => calculation;
            set { calculation = value; if (value == XlCalculation.xlCalculationAutomatic) Calculate(); }
        }
        public void Calculate() { foreach (Workbook wb in Workbooks) wb.Book.RecalculateAllFormulas(); }

        private XlReferenceStyle referenceStyle = XlReferenceStyle.xlA1;
        public XlReferenceStyle ReferenceStyle
        {
            get => referenceStyle;
            set { if (value != XlReferenceStyle.xlA1 && value != XlReferenceStyle.xlR1C1) throw Errors.Com(); referenceStyle = value; }
        }

        public XlRange Intersect(XlRange Arg1, XlRange Arg2, params object[] Args)
        {
            XlRange result = Arg1.Intersect(Arg2);
            foreach (object o in Args)
                if (o is XlRange r && result != null) result = result.Intersect(r);
            return result;
        }

        public XlRange Union(XlRange Arg1, XlRange Arg2, params object[] Args)
        {
            var list = new List<XlRange> { Arg1, Arg2 };
            foreach (object o in Args) if (o is XlRange r) list.Add(r);
            return XlRange.UnionOf(list);
        }

        // Events, raised by the model when its state changes (and only while EnableEvents is on).
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_WindowActivateEventHandler WindowActivate;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event AppEvents_WindowResizeEventHandler WindowResize;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookNewSheetEventHandler WorkbookNewSheet;
        public event AppEvents_WorkbookAfterSaveEventHandler WorkbookAfterSave;

        internal void OnSheetActivate(object sh) { if (EnableEvents) SheetActivate?.Invoke(sh); }
        internal void OnSheetDeactivate(object sh) { if (EnableEvents) SheetDeactivate?.Invoke(sh); }
        internal void OnSheetSelectionChange(object sh, XlRange target) { if (EnableEvents) SheetSelectionChange?.Invoke(sh, target); }
        internal void OnSheetChange(object sh, XlRange target) { if (EnableEvents) SheetChange?.Invoke(sh, target); }
        internal void OnWindowResize(Workbook wb, Window wn) { if (EnableEvents) WindowResize?.Invoke(wb, wn); }
        internal void OnNewWorkbook(Workbook wb) { if (EnableEvents) NewWorkbook?.Invoke(wb); }
        internal void OnWorkbookOpen(Workbook wb) { if (EnableEvents) WorkbookOpen?.Invoke(wb); }
        internal void OnWorkbookNewSheet(Workbook wb, object sh) { if (EnableEvents) WorkbookNewSheet?.Invoke(wb, sh); }
        internal void OnWorkbookAfterSave(Workbook wb, bool ok) { if (EnableEvents) WorkbookAfterSave?.Invoke(wb, ok); }
        internal bool OnWorkbookBeforeClose(Workbook wb)
        {
            bool cancel = false;
            if (EnableEvents) WorkbookBeforeClose?.Invoke(wb, ref cancel);
            return cancel;
        }

        /// <summary>Makes <paramref name="wb"/> the active workbook, raising the deactivate/activate events.</summary>
        internal void SetActiveWorkbook(Workbook wb)
        {
            if (activeWorkbook == wb) return;
            Workbook old = activeWorkbook;
            if (old != null && EnableEvents)
            {
                WorkbookDeactivate?.Invoke(old);
                WindowDeactivate?.Invoke(old, old.Windows[1]);
            }
            activeWorkbook = wb;
            if (wb != null && EnableEvents)
            {
                WorkbookActivate?.Invoke(wb);
                WindowActivate?.Invoke(wb, wb.Windows[1]);
            }
        }
    }

    /// <summary>Serves COM's parameterised properties (app.Range[a, b], range.Resize[r, c]...) from C#.</summary>
    public sealed class RangeIndexer
    {
        private readonly Func<object, object, XlRange> get;
        internal RangeIndexer(Func<object, object, XlRange> get) { this.get = get; }
        public XlRange this[object Arg1, object Arg2 = null] => get(Arg1, Arg2);
    }

    internal static class Errors
    {
        /// <summary>Excel's usual "Exception from HRESULT: 0x800A03EC" for a call it refuses.</summary>
        internal static COMException Com(string message = "Exception from HRESULT: 0x800A03EC") => new COMException(message, unchecked((int)0x800A03EC));
        internal static bool Missing(object o) => o == null || o is System.Reflection.Missing;
    }
}
