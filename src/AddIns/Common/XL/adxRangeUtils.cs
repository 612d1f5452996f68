using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Addins.Common.XL
{
    /// <summary>
    /// Range helpers: addresses in A1, R1C1 and local form and back, counts, expansion to the
    /// data around a selection, and the conversions the wizards run on helper columns.
    /// </summary>
    [ComVisible(false)]
    public static class adxRangeUtils
    {
        /// <summary>
        /// How RangeValueToConst replaces formulas by their values: through the clipboard (copy,
        /// paste values), through Value, or through a plain assignment of Value2.
        /// </summary>
        public enum ConstConversionType { cctClipboard, cctValue, cctAssignment }

        public struct TExcelCellPos
        {
            public int Row;
            public int Column;
        }

        /// <summary>
        /// Corners of a block of cells, by sheet row and column numbers.
        /// </summary>
        public struct TExcelRangePos
        {
            public TExcelCellPos TopLeft;
            public TExcelCellPos BottomRight;
        }

        public static int RowsCount(Excel.Range ARange) { return ARange.Rows.Count; }

        public static int ColumnsCount(Excel.Range ARange) { return ARange.Columns.Count; }

        public static int RangeAreasCount(Excel.Range ARange) { return ARange.Areas.Count; }

        /// <summary>
        /// Cells of all areas, as long: whole columns of a big sheet overflow int.
        /// </summary>
        public static long CellsCount(Excel.Range ARange)
        {
            long count = 0;
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                Excel.Range area = ARange.Areas[i];
                count += (long)area.Rows.Count * area.Columns.Count;
            }
            return count;
        }

        public static bool IsSingleCellRange(Excel.Range ARange) { return CellsCount(ARange) == 1; }

        /// <summary>
        /// 1 gives "A", 27 "AA", 16384 "XFD".
        /// </summary>
        public static string ColumnNumberToName(int AColumn)
        {
            string name = string.Empty;
            for (; AColumn > 0; AColumn = (AColumn - 1) / 26)
                name = (char)('A' + (AColumn - 1) % 26) + name;
            return name;
        }

        /// <summary>
        /// Absolute A1 address of a cell: row 3, column 2 gives "$B$3".
        /// </summary>
        public static string A1(int ARow, int AColumn)
        {
            return "$" + ColumnNumberToName(AColumn) + "$" + ARow;
        }

        public static string R1C1(int ARow, int AColumn)
        {
            return "R" + ARow + "C" + AColumn;
        }

        /// <summary>
        /// Row and column of a single-cell address written in the given style ("$B$3" or "R3C2").
        /// </summary>
        public static void ParseExcelAddress(Excel._Application AExcelApp, string AAddress, Excel.XlReferenceStyle AStyle, ref int ARow, ref int AColumn)
        {
            Match m = AStyle == Excel.XlReferenceStyle.xlA1
                ? Regex.Match(AAddress, @"^\$?([A-Za-z]+)\$?(\d+)$")
                : Regex.Match(AAddress, @"^[Rr](\d+)[Cc](\d+)$");
            if (!m.Success)
                throw new EAdxExcelUtilsException(EAdxExcelUtilsException.ERRMSG_ReferenceIsNotValid, EAdxExcelUtilsException.ERRNO_ReferenceIsNotValid);
            if (AStyle == Excel.XlReferenceStyle.xlA1)
            {
                ARow = int.Parse(m.Groups[2].Value);
                AColumn = ColumnNameToNumber(m.Groups[1].Value);
            }
            else
            {
                ARow = int.Parse(m.Groups[1].Value);
                AColumn = int.Parse(m.Groups[2].Value);
            }
        }

        private static int ColumnNameToNumber(string AName)
        {
            int column = 0;
            foreach (char c in AName.ToUpperInvariant())
                column = column * 26 + (c - 'A' + 1);
            return column;
        }

        /// <summary>
        /// RelativeTo is used only when it is a cell (R1C1 relative addresses).
        /// </summary>
        public static string Address(Excel.Range ARange, bool ARowAbsolute, bool AColumnAbsolute, Excel.XlReferenceStyle AStyle, bool AExternal = false, object ARelativeTo = null)
        {
            return ARange.get_Address(ARowAbsolute, AColumnAbsolute, AStyle, AExternal, ARelativeTo is Excel.Range ? ARelativeTo : Type.Missing);
        }

        public static string AddressLocal(Excel.Range ARange, bool ARowAbsolute, bool AColumnAbsolute, Excel.XlReferenceStyle AStyle, bool AExternal = false, object ARelativeTo = null)
        {
            return ARange.get_AddressLocal(ARowAbsolute, AColumnAbsolute, AStyle, AExternal, ARelativeTo is Excel.Range ? ARelativeTo : Type.Missing);
        }

        /// <summary>
        /// Address in R1C1 notation, as formulas written through set_FormulaR1C1 take it.
        /// </summary>
        public static string AddressR1C1(Excel.Range ARange, bool ARowAbsolute, bool AColumnAbsolute, bool AExternal, object ARelativeTo = null)
        {
            return Address(ARange, ARowAbsolute, AColumnAbsolute, Excel.XlReferenceStyle.xlR1C1, AExternal, ARelativeTo);
        }

        /// <summary>
        /// Prefixes an address typed for a sheet with "'[Book]Sheet'!" unless it names its sheet.
        /// </summary>
        public static string CompileFullAddress(Excel.Worksheet ASheet, string AAddress)
        {
            if (ASheet == null || AAddress.IndexOf('!') >= 0)
                return AAddress;
            Excel._Worksheet ws = ASheet;
            return string.Format("'[{0}]{1}'!{2}", ((Excel._Workbook)ws.Parent).Name, ws.Name.Replace("'", "''"), AAddress);
        }

        /// <summary>
        /// Range of an address written in Excel's current reference style, with or without a
        /// "'[Book]Sheet'!" or "Sheet!" prefix (the active sheet otherwise); areas are separated by
        /// commas. A bad address throws EAdxExcelUtilsException code 3.
        /// </summary>
        public static Excel.Range RangeByAddressLocal(string AAddress)
        {
            return RangeByAddress(AAddress, adxExcelUtils.Current.ReferenceStyle);
        }

        public static Excel.Range RangeByAddress(string AAddress)
        {
            return RangeByAddressLocal(AAddress);
        }

        public static Excel.Range RangeByAddressA1(string AAddress)
        {
            return RangeByAddress(AAddress, Excel.XlReferenceStyle.xlA1);
        }

        private static Excel.Range RangeByAddress(string AAddress, Excel.XlReferenceStyle AStyle)
        {
            Excel.Application app = adxExcelUtils.Current.excelApp;
            try
            {
                Excel._Worksheet ws = app.ActiveSheet as Excel._Worksheet;
                Excel.Range result = null;
                foreach (Match part in Regex.Matches(AAddress, @"(?:'(?:[^']|'')*'|[^,'])+"))
                {
                    string text = part.Value.Trim();
                    int bang = text.LastIndexOf('!');
                    if (bang >= 0)
                    {
                        string sheet = text.Substring(0, bang);
                        if (sheet.StartsWith("'"))
                            sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
                        Excel._Workbook wb = app.ActiveWorkbook;
                        if (sheet.StartsWith("["))
                        {
                            wb = app.Workbooks[sheet.Substring(1, sheet.IndexOf(']') - 1)];
                            sheet = sheet.Substring(sheet.IndexOf(']') + 1);
                        }
                        ws = (Excel._Worksheet)wb.Worksheets[sheet];
                        text = text.Substring(bang + 1);
                    }
                    if (AStyle == Excel.XlReferenceStyle.xlR1C1)
                        text = R1C1ToA1(text);
                    Excel.Range area = ws.get_Range(text, Type.Missing);
                    result = result == null ? area : app.Union(result, area);
                }
                if (result == null)
                    throw new ArgumentException(AAddress);
                return result;
            }
            catch (Exception)
            {
                throw new EAdxExcelUtilsException(EAdxExcelUtilsException.ERRMSG_ReferenceIsNotValid, EAdxExcelUtilsException.ERRNO_ReferenceIsNotValid);
            }
        }

        /// <summary>
        /// "R2C3:R4C5" to "C2:E4", "R2:R4" to "2:4", "C3" to "C:C" (absolute references only).
        /// </summary>
        private static string R1C1ToA1(string AAddress)
        {
            var a1 = new List<string>();
            foreach (string end in AAddress.Split(':'))
            {
                Match m = Regex.Match(end.Trim(), @"^(?:[Rr](\d+))?(?:[Cc](\d+))?$");
                if (!m.Success || end.Trim().Length == 0)
                    throw new ArgumentException(AAddress);
                a1.Add((m.Groups[2].Success ? ColumnNumberToName(int.Parse(m.Groups[2].Value)) : "") + m.Groups[1].Value);
            }
            // A whole row ("R2") or column ("C3") alone is written "2:2" or "C:C" in A1.
            if (a1.Count == 1 && !Regex.IsMatch(a1[0], @"^[A-Z]+\d+$"))
                a1.Add(a1[0]);
            return string.Join(":", a1);
        }

        /// <summary>
        /// Selects the range, activating its workbook and sheet first as Select needs.
        /// </summary>
        public static void RangeSelect(Excel.Range ARange)
        {
            Excel._Worksheet ws = ARange.Worksheet;
            ((Excel._Workbook)ws.Parent).Activate();
            ws.Activate();
            ARange.Select();
        }

        public static Excel.Range RangeOffset(Excel.Range ARange, int ARowOffset, int AColumnOffset)
        {
            Excel._Worksheet ws = ARange.Worksheet;
            if (ARange.Row + ARowOffset < 1 || ARange.Column + AColumnOffset < 1
                || ARange.Row + ARowOffset + ARange.Rows.Count - 1 > ws.Rows.Count
                || ARange.Column + AColumnOffset + ARange.Columns.Count - 1 > ws.Columns.Count)
                throw new EAdxExcelUtilsException(EAdxExcelUtilsException.ERRMsg_RangeOffsetFailed, EAdxExcelUtilsException.ERRNO_RangeOffsetFailed);
            return ARange.get_Offset(ARowOffset, AColumnOffset);
        }

        public static TExcelRangePos GetRangePos(Excel.Range ARange)
        {
            TExcelRangePos pos;
            pos.TopLeft.Row = ARange.Row;
            pos.TopLeft.Column = ARange.Column;
            pos.BottomRight.Row = ARange.Row + ARange.Rows.Count - 1;
            pos.BottomRight.Column = ARange.Column + ARange.Columns.Count - 1;
            return pos;
        }

        public static Excel.Range RangeByPos(Excel.Worksheet ASheet, TExcelRangePos APos)
        {
            Excel._Worksheet ws = ASheet;
            return ws.get_Range(ws.Cells[APos.TopLeft.Row, APos.TopLeft.Column], ws.Cells[APos.BottomRight.Row, APos.BottomRight.Column]);
        }

        /// <summary>
        /// A single cell grows to the block of data around it; a larger range stays as it is.
        /// </summary>
        public static Excel.Range ExpandRange(Excel.Range ARange)
        {
            return IsSingleCellRange(ARange) ? ARange.CurrentRegion : ARange;
        }

        /// <summary>
        /// The part of the range inside its sheet's used range, or null when there is none.
        /// </summary>
        public static Excel.Range GetUsedDataRange(Excel.Range ARange)
        {
            return adxExcelUtils.Current.Intersect(ARange, ((Excel._Worksheet)ARange.Worksheet).UsedRange);
        }

        /// <summary>
        /// The sheet's AutoFilter range when the sheet has one (with AOnlyFiltered: when it also
        /// hides rows), cut to the given range when AIntersect is set; null otherwise.
        /// </summary>
        public static Excel.Range GetFilterRange(Excel.Range ARange, bool AOnlyFiltered, bool AIntersect)
        {
            Excel._Worksheet ws = ARange.Worksheet;
            if (!ws.AutoFilterMode || (AOnlyFiltered && !ws.FilterMode))
                return null;
            Excel.Range filterRange = ws.AutoFilter.Range;
            return AIntersect ? adxExcelUtils.Current.Intersect(filterRange, ARange) : filterRange;
        }

        public static bool IsRangeFiltered(Excel.Range ARange)
        {
            return GetFilterRange(ARange, true, true) != null;
        }

        /// <summary>
        /// True when no cell of the range holds a value (empty text counts as empty).
        /// </summary>
        public static bool IsEmptyValuesRange(Excel.Range ARange)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                object values = ARange.Areas[i].Value2;
                if (values is object[,] array)
                {
                    foreach (object value in array)
                        if (value != null && !"".Equals(value)) return false;
                }
                else if (values != null && !"".Equals(values))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when a row of the range is grouped in an outline (level above 1).
        /// </summary>
        public static bool IsRowsOutlined(Excel.Range ARange)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                Excel.Range rows = ARange.Areas[i].Rows;
                for (int r = 1; r <= rows.Count; r++)
                    if (Convert.ToInt32(((Excel.Range)rows[r, Type.Missing]).OutlineLevel) > 1) return true;
            }
            return false;
        }

        /// <summary>
        /// MergeCells is true when all cells are merged and null when some are.
        /// </summary>
        public static bool ContainsMergedCells(Excel.Range ARange)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                object merged = ARange.Areas[i].MergeCells;
                if (!(merged is bool) || (bool)merged) return true;
            }
            return false;
        }

        public static bool HasListObject(Excel.Range ARange) { return ARange.ListObject != null; }

        public static object GetListObject(Excel.Range ARange) { return ARange.ListObject; }

        /// <summary>
        /// Excel refuses Range.QueryTable when no query table lies under the range.
        /// </summary>
        public static bool HasQueryTable(Excel.Range ARange)
        {
            try
            {
                return ARange.GetType().InvokeMember("QueryTable", System.Reflection.BindingFlags.GetProperty, null, ARange, null) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the R1C1 formula into every area of the range.
        /// </summary>
        public static void set_FormulaR1C1(Excel.Range ARange, string AFormula)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
                ARange.Areas[i].FormulaR1C1 = AFormula;
        }

        /// <summary>
        /// Replaces the formulas of the range by the values they show.
        /// </summary>
        public static void RangeValueToConst(Excel.Range ARange, ConstConversionType AConversionType)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                Excel.Range area = ARange.Areas[i];
                if (AConversionType == ConstConversionType.cctClipboard)
                {
                    area.Copy(Type.Missing);
                    area.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                }
                else if (AConversionType == ConstConversionType.cctValue)
                    area.Value = area.Value;
                else
                    area.Value2 = area.Value2;
            }
        }

        /// <summary>
        /// Excel's sort skips hyphens and apostrophes, so keys holding them would sort apart
        /// from where MATCH looks; both are replaced by characters that sort as they compare.
        /// </summary>
        public static void ReplaceHyphenAndApostrophe(Excel.Range ARange)
        {
            for (int i = 1; i <= ARange.Areas.Count; i++)
            {
                Excel.Range area = ARange.Areas[i];
                object values = area.Value2;
                if (values is object[,] array)
                {
                    for (int row = array.GetLowerBound(0); row <= array.GetUpperBound(0); row++)
                        for (int col = array.GetLowerBound(1); col <= array.GetUpperBound(1); col++)
                            array[row, col] = ReplaceHyphenAndApostrophe(array[row, col]);
                    area.Value2 = array;
                }
                else if (values is string)
                    area.Value2 = ReplaceHyphenAndApostrophe(values);
            }
        }

        private static object ReplaceHyphenAndApostrophe(object AValue)
        {
            string text = AValue as string;
            return text == null ? AValue : text.Replace('-', '\u0001').Replace('\'', '\u0002');
        }

        /// <summary>
        /// Range.SpecialCells, also over the several areas of a filtered block; null when no cell
        /// qualifies. A single cell is not widened to the sheet as Excel does.
        /// </summary>
        public static Excel.Range SpecialCells(Excel.Range ARange, Excel.XlCellType AType, Excel.XlSpecialCellsValue AValue)
        {
            try
            {
                Excel.Range found = ARange.SpecialCells(AType, AValue);
                return IsSingleCellRange(ARange) ? adxExcelUtils.Current.Intersect(found, ARange) : found;
            }
            catch (COMException)
            {
                return null;
            }
        }
    }
}
