using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Addins.Common.XL
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxWorkbookUtils
    {
        /// <summary>
        /// True for a workbook shared for editing by several users.
        /// </summary>
        public static bool IsShared(Excel.Workbook AWorkbook) { return AWorkbook.MultiUserEditing; }

        public static bool SameWorkbook(Excel.Workbook AWorkbook1, Excel.Workbook AWorkbook2)
        {
            return ((Excel._Workbook)AWorkbook1).FullName == ((Excel._Workbook)AWorkbook2).FullName;
        }
    }
}
