using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace AddinExpress.Addins.Common.XL
{
    /// <summary>
    /// The Excel application the add-ins work in, wrapped once by Initialize. Application is null
    /// until then; the other helpers that need Excel throw EAdxExcelUtilsException code 200.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxExcelUtils
    {
        /// <summary>
        /// Codes of EAdxExcelUtilsException.ErrorCode, by meaning.
        /// </summary>
        public enum ErrorExcelUtils
        {
            esetExcelRangeAddressBad = EAdxExcelUtilsException.ERRNO_ReferenceIsNotValid
        }

        public static adxExcelUtils Application { get; private set; }

        /// <summary>
        /// Wraps the host's application; a later call with another application replaces it.
        /// </summary>
        public static void Initialize(Excel._Application app)
        {
            Application = new adxExcelUtils(app);
        }

        /// <summary>
        /// The wrapped application for the other helpers, or the "not initialized" error.
        /// </summary>
        internal static adxExcelUtils Current
        {
            get
            {
                if (Application == null)
                    throw new EAdxExcelUtilsException(EAdxExcelUtilsException.ErrMsg_adxExcelUtils_isNotInitialized, EAdxExcelUtilsException.ERRNO_AdxExcelUtilsError);
                return Application;
            }
        }

        public readonly Excel.Application excelApp;
        public readonly ExcelVersion appVersion;
        public readonly CultureInfo excelCulture;
        public readonly CultureInfo EnglishCulture = new CultureInfo(1033);

        private adxExcelUtils(Excel._Application app)
        {
            excelApp = (Excel.Application)app;
            // Versions the enum does not name (newer hosts) stay UNKNOWN.
            int major = (int)double.Parse(app.Version, CultureInfo.InvariantCulture);
            appVersion = Enum.IsDefined(typeof(ExcelVersion), major) ? (ExcelVersion)major : ExcelVersion.UNKNOWN;
            excelCulture = new CultureInfo(app.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
        }

        public string ProductName { get { return excelApp.Name; } }
        public string ProductVersion { get { return excelApp.Version; } }
        /// <summary>
        /// The object model does not tell the service pack; empty when it is not known.
        /// </summary>
        public string ProductServicePack { get { return string.Empty; } }
        /// <summary>
        /// Bitness of the process Excel runs in.
        /// </summary>
        public bool Is64bit { get { return IntPtr.Size == 8; } }
        public int Build { get { return excelApp.Build; } }
        public IntPtr MainWindowHandle { get { return new IntPtr(excelApp.Hwnd); } }

        public Excel.XlReferenceStyle ReferenceStyle
        {
            get { return excelApp.ReferenceStyle; }
            set { excelApp.ReferenceStyle = value; }
        }

        public Excel.XlMousePointer Cursor
        {
            get { return excelApp.Cursor; }
            set { excelApp.Cursor = value; }
        }

        public bool ScreenUpdating
        {
            get { return excelApp.ScreenUpdating; }
            set { excelApp.ScreenUpdating = value; }
        }

        public bool Interactive
        {
            get { return excelApp.Interactive; }
            set { excelApp.Interactive = value; }
        }

        public bool EnableEvents
        {
            get { return excelApp.EnableEvents; }
            set { excelApp.EnableEvents = value; }
        }

        public bool DisplayAlerts
        {
            get { return excelApp.DisplayAlerts; }
            set { excelApp.DisplayAlerts = value; }
        }

        public bool ClipboardWindowVisible
        {
            get { return excelApp.ClipboardWindowVisible; }
            set { excelApp.ClipboardWindowVisible = value; }
        }

        public Excel.XlCalculation Calculation
        {
            get { return excelApp.Calculation; }
            set { excelApp.Calculation = value; }
        }

        /// <summary>
        /// A text to show, or false to give the status bar back to Excel.
        /// </summary>
        public object StatusBar
        {
            get { return excelApp.StatusBar; }
            set { excelApp.StatusBar = value; }
        }

        /// <summary>
        /// false cancels the marquee of a pending copy or cut.
        /// </summary>
        public object CutCopyMode
        {
            get { return excelApp.CutCopyMode; }
            set { excelApp.CutCopyMode = value; }
        }

        public Excel.Window ActiveWindow { get { return excelApp.ActiveWindow; } }
        public object ActiveSheet { get { return excelApp.ActiveSheet; } }
        public Excel.Workbook ActiveWorkbook { get { return excelApp.ActiveWorkbook; } }
        public object Selection { get { return excelApp.Selection; } }
        public Excel.Workbooks Workbooks { get { return excelApp.Workbooks; } }
        public Excel.WorksheetFunction WorksheetFunction { get { return excelApp.WorksheetFunction; } }

        /// <summary>
        /// Excel's InputBox; with Type 8 it returns the picked Range, or false when cancelled.
        /// </summary>
        public object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            return excelApp.InputBox(Prompt, Title ?? System.Type.Missing, Default ?? System.Type.Missing, Left ?? System.Type.Missing,
                Top ?? System.Type.Missing, HelpFile ?? System.Type.Missing, HelpContextID ?? System.Type.Missing, Type ?? System.Type.Missing);
        }

        /// <summary>
        /// The common cells of both ranges, or null when they do not meet.
        /// </summary>
        public Excel.Range Intersect(Excel.Range Arg1, Excel.Range Arg2)
        {
            return excelApp.Intersect(Arg1, Arg2);
        }

        public Excel.Range Union(Excel.Range Arg1, Excel.Range Arg2)
        {
            return excelApp.Union(Arg1, Arg2);
        }

        /// <summary>
        /// Excel's ConvertFormula, for a formula or an address, giving the converted text.
        /// </summary>
        public string ConvertFormulaLocal(string formula, Excel.XlReferenceStyle fromReferenceStyle, Excel.XlReferenceStyle toReferenceStyle,
            Excel.XlReferenceType toAbsolute, object relativeTo)
        {
            return Convert.ToString(excelApp.ConvertFormula(formula, fromReferenceStyle, toReferenceStyle, toAbsolute, relativeTo));
        }
    }
}
