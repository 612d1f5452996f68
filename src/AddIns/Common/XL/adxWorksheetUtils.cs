using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Addins.Common.XL
{
    /// <summary>
    /// Worksheet helpers: type checks, activation, inserting helper rows and columns, and
    /// resetting state Excel keeps per sheet.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxWorksheetUtils
    {
        /// <summary>
        /// False for chart sheets and anything else that is not a worksheet.
        /// </summary>
        public static bool IsWorksheet(object ASheet) { return ASheet is Excel._Worksheet; }

        public static bool ProtectContents(Excel.Worksheet ASheet) { return ((Excel._Worksheet)ASheet).ProtectContents; }

        /// <summary>
        /// Activates the sheet's workbook, then the sheet.
        /// </summary>
        public static void Activate(object ASheet)
        {
            Excel._Worksheet ws = (Excel._Worksheet)ASheet;
            ((Excel._Workbook)ws.Parent).Activate();
            ws.Activate();
        }

        public static bool SameWorksheet(Excel.Worksheet ASheet1, Excel.Worksheet ASheet2)
        {
            Excel._Worksheet ws1 = ASheet1, ws2 = ASheet2;
            return adxWorkbookUtils.SameWorkbook((Excel.Workbook)ws1.Parent, (Excel.Workbook)ws2.Parent) && ws1.Name == ws2.Name;
        }

        /// <summary>
        /// Bottom right cell of the used range (Ctrl+End).
        /// </summary>
        public static Excel.Range FindLastCell(Excel.Worksheet ASheet)
        {
            Excel.Range used = ((Excel._Worksheet)ASheet).UsedRange;
            return used.Cells[used.Rows.Count, used.Columns.Count] as Excel.Range;
        }

        /// <summary>
        /// Excel shrinks a sheet's used range to its data when UsedRange is read.
        /// </summary>
        public static void ResetUsedRange(Excel.Worksheet ASheet)
        {
            Excel.Range used = ((Excel._Worksheet)ASheet).UsedRange;
        }

        /// <summary>
        /// Excel keeps the last Find options (match case, whole cell...) for the next Find; a blank
        /// search puts back the defaults.
        /// </summary>
        public static void ResetFindOptions(Excel.Worksheet ASheet)
        {
            ((Excel._Worksheet)ASheet).Cells.Find(string.Empty, Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart,
                Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, false, false);
        }

        public static void SortFieldsClear(Excel.Worksheet ASheet)
        {
            ASheet.Sort.SortFields.Clear();
        }

        /// <summary>
        /// Inserts ACount whole columns at the range's first column, shifting it right, and
        /// returns the new columns.
        /// </summary>
        public static Excel.Range InsertEntireColumns(Excel.Range ARange, int ACount)
        {
            Excel._Worksheet ws = ARange.Worksheet;
            int column = ARange.Column;
            ColumnsAt(ws, column, ACount).Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Type.Missing);
            return ColumnsAt(ws, column, ACount);
        }

        private static Excel.Range ColumnsAt(Excel._Worksheet ws, int AColumn, int ACount)
        {
            return ws.get_Range(ws.Cells[1, AColumn], ws.Cells[1, AColumn + ACount - 1]).EntireColumn;
        }

        /// <summary>
        /// Inserts ACount whole rows at the range's first row, shifting it down; code 8 when the
        /// sheet's data would be pushed past its last row.
        /// </summary>
        public static void InsertRows(Excel.Range ARange, int ACount)
        {
            Excel._Worksheet ws = ARange.Worksheet;
            Excel.Range used = ws.UsedRange;
            if (used.Row + used.Rows.Count - 1 + ACount > ws.Rows.Count)
                throw new EAdxExcelUtilsException(EAdxExcelUtilsException.ERRMsg_RangeResizeWorksheetRowsCountExceeded, EAdxExcelUtilsException.ERRNO_RangeResizeWorksheetRowsCountExceeded);
            ws.get_Range(ws.Cells[ARange.Row, 1], ws.Cells[ARange.Row + ACount - 1, 1]).EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Type.Missing);
        }
    }
}
