// Stands in for Excel's Range object (and Areas) over ClosedXML ranges, which follow row/column inserts and deletes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Serves the late-bound indexed get of "Hyperlinks" (InvokeMember("Hyperlinks", GetProperty, .., new object[] { i })),
    /// which COM folds into Hyperlinks.Item(i). Range hides this indexer for C# callers with its own this[int].
    /// </summary>
    public abstract class RangeHyperlinkItem
    {
        [IndexerName("Hyperlinks")]
        public Hyperlink this[int Index] => ((Range)this).Hyperlinks[Index];
    }

    public partial class Range : RangeHyperlinkItem, IEnumerable
    {
        internal enum Kind { Cells, Rows, Columns }
        internal readonly Worksheet ws;
        internal readonly IXLRange[] areas;
        internal readonly Kind kind;

        internal Range(Worksheet ws, IXLRange area, Kind kind = Kind.Cells) : this(ws, new[] { area }, kind) { }
        internal Range(Worksheet ws, IXLRange[] areas, Kind kind = Kind.Cells) { this.ws = ws; this.areas = areas; this.kind = kind; }

        private IXLRange A => areas[0];
        private static int R1(IXLRange a) => a.RangeAddress.FirstAddress.RowNumber;
        private static int C1(IXLRange a) => a.RangeAddress.FirstAddress.ColumnNumber;
        private static int R2(IXLRange a) => a.RangeAddress.LastAddress.RowNumber;
        private static int C2(IXLRange a) => a.RangeAddress.LastAddress.ColumnNumber;
        private IXLRange Box(int r1, int c1, int r2, int c2)
        {
            if (r1 < 1 || c1 < 1 || r2 > XLHelper.MaxRowNumber || c2 > XLHelper.MaxColumnNumber) throw Errors.Com();
            return ws.Sheet.Range(r1, c1, r2, c2);
        }
        private Range Make(int r1, int c1, int r2, int c2, Kind k = Kind.Cells) => new Range(ws, Box(r1, c1, r2, c2), k);
        private IEnumerable<IXLCell> AllCells => areas.SelectMany(a => a.Cells(false));

        public Application Application => ws.Application;
        public object Parent => ws;
        public Worksheet Worksheet => ws;

        public int Row => R1(A);
        public int Column => C1(A);
        public Range Cells => new Range(ws, areas, Kind.Cells);
        public Range Rows => new Range(ws, areas, Kind.Rows);
        public Range Columns => new Range(ws, areas, Kind.Columns);
        public Areas Areas => new Areas(this);
        public Range EntireRow => new Range(ws, areas.Select(a => Box(R1(a), 1, R2(a), XLHelper.MaxColumnNumber)).ToArray(), Kind.Rows);
        public Range EntireColumn => new Range(ws, areas.Select(a => Box(1, C1(a), XLHelper.MaxRowNumber, C2(a))).ToArray(), Kind.Columns);
        internal bool IsEntireRows => C1(A) == 1 && C2(A) == XLHelper.MaxColumnNumber;
        internal bool IsEntireColumns => R1(A) == 1 && R2(A) == XLHelper.MaxRowNumber;

        /// <summary>Cells counts cells, Rows rows and Columns columns, over all areas.</summary>
        public int Count
        {
            get
            {
                long n = areas.Sum(a => kind == Kind.Rows ? a.RowCount() : kind == Kind.Columns ? a.ColumnCount() : (long)a.RowCount() * a.ColumnCount());
                if (n > int.MaxValue) throw new OverflowException("Arithmetic operation resulted in an overflow.");
                return (int)n;
            }
        }
        /// <summary>
        /// CountLarge counts cells whether the range is Cells, Rows or Columns; Excel's CountLarge
        /// counts the same items as Count, so on Rows it gives a number of rows there.
        /// </summary>
        public long CountLarge => areas.Sum(a => (long)a.RowCount() * a.ColumnCount());

        /// <summary>Cells[r, c] relative to the first area (may reach outside it); one index counts cells, rows or columns.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (Errors.Missing(ColumnIndex)) return Item1(Convert.ToInt32(RowIndex));
                int r = Convert.ToInt32(RowIndex);
                int c = ColumnIndex is string col ? XLHelper.GetColumnNumberFromLetter(col) : Convert.ToInt32(ColumnIndex);
                return Make(R1(A) + r - 1, C1(A) + c - 1, R1(A) + r - 1, C1(A) + c - 1);
            }
        }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public new object this[int RowIndex] => Item1(RowIndex);
        public object get_Item(object RowIndex, object ColumnIndex = null) => this[RowIndex, ColumnIndex];

        private Range Item1(int i)
        {
            if (kind == Kind.Rows) return Make(R1(A) + i - 1, C1(A), R1(A) + i - 1, C2(A), Kind.Rows);
            if (kind == Kind.Columns) return Make(R1(A), C1(A) + i - 1, R2(A), C1(A) + i - 1, Kind.Columns);
            int w = A.ColumnCount();
            int r = R1(A) + (i - 1) / w, c = C1(A) + (i - 1) % w;
            return Make(r, c, r, c);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IXLRange a in areas)
            {
                if (kind == Kind.Rows) for (int r = R1(a); r <= R2(a); r++) yield return Make(r, C1(a), r, C2(a), Kind.Rows);
                else if (kind == Kind.Columns) for (int c = C1(a); c <= C2(a); c++) yield return Make(R1(a), c, R2(a), c, Kind.Columns);
                else for (int r = R1(a); r <= R2(a); r++) for (int c = C1(a); c <= C2(a); c++) yield return Make(r, c, r, c);
            }
        }

        public RangeIndexer Offset => new RangeIndexer(get_Offset);
        public RangeIndexer Resize => new RangeIndexer(get_Resize);
        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = Errors.Missing(RowOffset) ? 0 : Convert.ToInt32(RowOffset), dc = Errors.Missing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(ws, areas.Select(a => Box(R1(a) + dr, C1(a) + dc, R2(a) + dr, C2(a) + dc)).ToArray(), kind);
        }
        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = Errors.Missing(RowSize) ? A.RowCount() : Convert.ToInt32(RowSize), cols = Errors.Missing(ColumnSize) ? A.ColumnCount() : Convert.ToInt32(ColumnSize);
            if (rows < 1 || cols < 1) throw Errors.Com();
            return Make(R1(A), C1(A), R1(A) + rows - 1, C1(A) + cols - 1, kind);
        }

        // ---- values -------------------------------------------------------------------------------------------

        private const int ErrBase = unchecked((int)0x800A0000);
        private static readonly Dictionary<XLError, int> ErrCodes = new Dictionary<XLError, int>
        {
            { XLError.NullValue, 2000 }, { XLError.DivisionByZero, 2007 }, { XLError.IncompatibleValue, 2015 },
            { XLError.CellReference, 2023 }, { XLError.NameNotRecognized, 2029 }, { XLError.NumberInvalid, 2036 }, { XLError.NoValueAvailable, 2042 }
        };

        /// <summary>Excel's variant for a cell value: double, string, bool, DateTime (Value) or OLE date (Value2), CVErr as Int32, null.</summary>
        internal static object FromCellValue(XLCellValue v, bool value2)
        {
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Number: return v.GetNumber();
                case XLDataType.Text: return v.GetText();
                case XLDataType.DateTime: return value2 ? (object)v.GetDateTime().ToOADate() : v.GetDateTime();
                case XLDataType.TimeSpan: return v.GetTimeSpan().TotalDays;
                default: return ErrBase + ErrCodes[v.GetError()];
            }
        }

        private object Read(Func<IXLCell, object> cell)
        {
            IXLRange a = A;
            int rows = a.RowCount(), cols = a.ColumnCount();
            if (rows == 1 && cols == 1) return cell(a.FirstCell());
            var res = (object[,])Array.CreateInstance(typeof(object), new[] { rows, cols }, new[] { 1, 1 });
            int r0 = R1(a), c0 = C1(a);
            foreach (IXLCell c in ws.Sheet.Range(r0, c0, R2(a), C2(a)).CellsUsed(XLCellsUsedOptions.AllContents))
                res[c.Address.RowNumber - r0 + 1, c.Address.ColumnNumber - c0 + 1] = cell(c);
            return res;
        }

        /// <summary>Writes a value, or a 2-D array (any lower bounds) into the first area; a scalar fills every cell. Raises SheetChange.</summary>
        private void Write(object value, Action<IXLCell, object> set)
        {
            if (value is Array arr && arr.Rank == 2)
            {
                int lr = arr.GetLowerBound(0), lc = arr.GetLowerBound(1);
                int rows = arr.GetLength(0), cols = arr.GetLength(1);
                IXLRange a = A;
                for (int r = 0; r < a.RowCount(); r++)
                    for (int c = 0; c < a.ColumnCount(); c++)
                        set(a.Cell(r + 1, c + 1), r < rows && c < cols ? arr.GetValue(lr + r, lc + c) : ErrBase + 2042);
            }
            else if (value is Array row && row.Rank == 1)
            {
                IXLRange a = A;
                for (int r = 1; r <= a.RowCount(); r++)
                    for (int c = 0; c < a.ColumnCount(); c++)
                        set(a.Cell(r, c + 1), c < row.Length ? row.GetValue(row.GetLowerBound(0) + c) : ErrBase + 2042);
            }
            else foreach (IXLCell c in AllCells) set(c, value);
            Changed();
        }

        internal void Changed()
        {
            ws.Book.Saved = false;
            Application.OnSheetChange(ws, this);
        }

        /// <summary>Like typing into the cell: "=..." is a formula, "'..." text, numbers/dates/TRUE/FALSE in strings are converted, "" empties it.</summary>
        internal static void SetCell(IXLCell c, object v)
        {
            if (v is Range r) v = r.Value;
            if (v == null || v is System.Reflection.Missing || v is DBNull || (v is string e && e.Length == 0))
            {
                c.Clear(XLClearOptions.Contents);
                return;
            }
            c.Style.IncludeQuotePrefix = false;
            switch (v)
            {
                case string s:
                    if (s.StartsWith("=") && s.Length > 1) { c.FormulaA1 = s.Substring(1); return; }
                    if (s.StartsWith("'")) { c.Value = s.Substring(1); c.Style.IncludeQuotePrefix = true; return; }
                    if (c.Style.NumberFormat.Format == "@" || c.Style.NumberFormat.NumberFormatId == 49) { c.Value = s; return; }
                    c.Value = ParseTyped(s, c);
                    return;
                case bool b: c.Value = b; return;
                case DateTime d: c.Value = d; return;
                case int i when i <= ErrBase + 2042 && i >= ErrBase + 2000:
                    c.Value = ErrCodes.First(p => ErrBase + p.Value == i).Key; return;
                case char ch: c.Value = (double)ch; return;
                case IConvertible n: c.Value = n.ToDouble(CultureInfo.InvariantCulture); return;
                default: c.Value = v.ToString(); return;
            }
        }

        private static XLCellValue ParseTyped(string s, IXLCell c)
        {
            CultureInfo cu = CultureInfo.CurrentCulture;
            if (s.Any(char.IsControl)) return s; // a tab or other control character keeps it text, as in Excel
            string t = s.Trim();
            if (t.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (t.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            const NumberStyles ns = NumberStyles.Float | NumberStyles.AllowThousands;
            if (t.Length > 0 && double.TryParse(t, ns, cu, out double d)) return d;
            if (t.EndsWith("%") && double.TryParse(t.TrimEnd('%'), ns, cu, out d))
            {
                c.Style.NumberFormat.NumberFormatId = 10;
                return d / 100;
            }
            // As typed into a cell: a date needs a date separator, a time's colon or a month's name ("3 2" stays text).
            if (t.Length > 2 && Regex.IsMatch(t, @"^[\d\w\s.,:/\-]+$") && (Regex.IsMatch(t, @"\d[/\-:]|[^\W\d_]{3}") || t.Contains(cu.DateTimeFormat.DateSeparator)) &&
                DateTime.TryParse(t, cu, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out DateTime dt))
            {
                bool timeOnly = !Regex.IsMatch(t, @"[/\-]") && t.Contains(":");
                if (timeOnly) { c.Style.NumberFormat.NumberFormatId = 20; return dt.TimeOfDay.TotalDays; }
                if (c.Style.NumberFormat.NumberFormatId == 0 && c.Style.NumberFormat.Format.Length == 0) c.Style.NumberFormat.NumberFormatId = 14;
                return dt;
            }
            return s;
        }

        public object Value { get => Read(c => FromCellValue(c.Value, false)); set => Write(value, SetCell); }
        /// <summary>
        /// RangeValueDataType is ignored in this stub; Excel uses it to choose the form of the
        /// value, such as XML spreadsheet data for xlRangeValueXMLSpreadsheet.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value) => Value = value;
        public object Value2 { get => Read(c => FromCellValue(c.Value, true)); set => Write(value, SetCell); }

        /// <summary>Displayed text of the cell; for several cells their common text, or null when they differ.</summary>
        public object Text
        {
            get
            {
                string first = null;
                foreach (IXLCell c in AllCells)
                {
                    string t = c.GetFormattedString();
                    if (first == null) first = t;
                    else if (first != t) return null;
                }
                return first;
            }
        }

        private static string FormulaOf(IXLCell c, bool r1c1)
        {
            if (c.HasFormula) return "=" + (r1c1 ? c.FormulaR1C1 : c.FormulaA1);
            object v = FromCellValue(c.Value, true);
            return v is double d ? (c.DataType == XLDataType.DateTime ? c.GetFormattedString() : d.ToString("R", CultureInfo.InvariantCulture))
                : v is bool b ? (b ? "TRUE" : "FALSE") : (c.Style.IncludeQuotePrefix ? "'" : "") + Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        public object Formula { get => Read(c => FormulaOf(c, false)); set => Write(value, SetCell); }
        public object FormulaR1C1
        {
            get => Read(c => FormulaOf(c, true));
            set => Write(value, (c, v) =>
            {
                // External references to this very book ([Book1]Sheet2!R1C1) become plain sheet references for ClosedXML.
                if (v is string s && s.StartsWith("=") && s.Length > 1) c.FormulaR1C1 = s.Substring(1).Replace("[" + ws.Book.Name + "]", "");
                else SetCell(c, v);
            });
        }

        /// <summary>true/false when all cells agree, null when mixed (as Excel's HasFormula).</summary>
        public object HasFormula => Common(c => c.HasFormula);
        public object PrefixCharacter => A.FirstCell().Style.IncludeQuotePrefix ? "'" : "";

        private object Common<T>(Func<IXLCell, T> f)
        {
            object first = null; bool any = false;
            foreach (IXLCell c in AllCells)
            {
                object v = f(c);
                if (!any) { first = v; any = true; }
                else if (!Equals(first, v)) return null;
            }
            // Cells that differ give null here; Excel returns Null for them, which .NET receives
            // as DBNull (Locked converts to DBNull itself).
            return first;
        }

        // ---- addresses ----------------------------------------------------------------------------------------

        public string Address => get_Address();
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool ra = Errors.Missing(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
            bool ca = Errors.Missing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
            bool ext = !Errors.Missing(External) && Convert.ToBoolean(External);
            Range rel = RelativeTo as Range;
            int br = rel?.Row ?? 1, bc = rel?.Column ?? 1;
            string s = string.Join(",", areas.Select(a => AreaAddress(a, ra, ca, ReferenceStyle == XlReferenceStyle.xlR1C1, br, bc)));
            if (!ext) return s;
            string sheet = "[" + ws.Book.Name + "]" + ws.Name;
            if (Regex.IsMatch(sheet, @"[^\w.\[\]]")) sheet = "'" + sheet.Replace("'", "''") + "'";
            return sheet + "!" + s;
        }
        /// <summary>
        /// This stub gives exactly what get_Address gives; Excel writes AddressLocal references in
        /// the user's language, so in some languages the R and C of R1C1 style are other letters.
        /// </summary>
        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null) => get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

        private static string AreaAddress(IXLRange a, bool ra, bool ca, bool r1c1, int br, int bc)
        {
            int r1 = R1(a), c1 = C1(a), r2 = R2(a), c2 = C2(a);
            string Row(int r) => r1c1 ? (ra ? "R" + r : r == br ? "R" : "R[" + (r - br) + "]") : (ra ? "$" : "") + r;
            string Col(int c) => r1c1 ? (ca ? "C" + c : c == bc ? "C" : "C[" + (c - bc) + "]") : (ca ? "$" : "") + XLHelper.GetColumnLetterFromNumber(c);
            if (r1 == 1 && r2 == XLHelper.MaxRowNumber)
                return r1c1 && c1 == c2 ? Col(c1) : Col(c1) + ":" + Col(c2);
            if (c1 == 1 && c2 == XLHelper.MaxColumnNumber)
                return r1c1 && r1 == r2 ? Row(r1) : Row(r1) + ":" + Row(r2);
            string first = r1c1 ? Row(r1) + Col(c1) : Col(c1) + Row(r1);
            if (r1 == r2 && c1 == c2) return first;
            return first + ":" + (r1c1 ? Row(r2) + Col(c2) : Col(c2) + Row(r2));
        }

        private static readonly Regex A1Ref = new Regex(@"^\$?([A-Za-z]{1,3})?\$?(\d+)?$");
        private static readonly Regex R1C1Ref = new Regex(@"^[Rr](\d+)?(?:[Cc](\d+)?)?$|^[Cc](\d+)$");

        /// <summary>Reads "A1", "$A$1:B2", "A:B", "1:3", "Sheet!A1", "A1,C3:D4", R1C1 absolute references, or a defined name.</summary>
        internal static Range Parse(Worksheet ws, string address)
        {
            var areas = new List<IXLRange>();
            foreach (string part0 in address.Split(','))
            {
                string part = part0.Trim();
                Worksheet sheet = ws;
                int bang = part.LastIndexOf('!');
                if (bang >= 0)
                {
                    string name = part.Substring(0, bang).Trim('\'');
                    if (name.Contains("]")) name = name.Substring(name.IndexOf(']') + 1);
                    sheet = (Worksheet)ws.Book.Worksheets[name];
                    part = part.Substring(bang + 1);
                }
                if (sheet != ws && areas.Count == 0 && address.Split(',').Length == 1) return Parse(sheet, part);
                string[] ends = part.Split(':');
                int[] b1 = Cell(ends[0], true), b2 = ends.Length > 1 ? Cell(ends[1], false) : null;
                if (b1 == null || (ends.Length > 1 && (b2 == null || b1[2] != b2[2]))) // as Excel, refuses a cell joined to a bare column or row (B1:B)
                {
                    if (ws.Book.Book.DefinedNames.TryGetValue(part, out IXLDefinedName dn) && dn.Ranges.Count > 0)
                    {
                        areas.AddRange(dn.Ranges.Select(r => ws.Sheet.Range(r.RangeAddress)));
                        continue;
                    }
                    throw Errors.Com();
                }
                if (b2 == null) b2 = Cell(ends[0], false);
                areas.Add(ws.Sheet.Range(Math.Min(b1[0], b2[0]), Math.Min(b1[1], b2[1]), Math.Max(b1[0], b2[0]), Math.Max(b1[1], b2[1])));
            }
            return new Range(ws, areas.ToArray());
        }

        /// <summary>Row and column of one end of a reference, and which of them it names (1 column, 2 row, 3 both); a missing row/column means the whole column/row.</summary>
        private static int[] Cell(string s, bool start)
        {
            Match m = A1Ref.Match(s);
            if (m.Success && (m.Groups[1].Success || m.Groups[2].Success))
            {
                int col = m.Groups[1].Success ? XLHelper.GetColumnNumberFromLetter(m.Groups[1].Value) : (start ? 1 : XLHelper.MaxColumnNumber);
                int row = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : (start ? 1 : XLHelper.MaxRowNumber);
                if (row < 1 || row > XLHelper.MaxRowNumber || col > XLHelper.MaxColumnNumber) return null;
                return new[] { row, col, (m.Groups[1].Success ? 1 : 0) + (m.Groups[2].Success ? 2 : 0) };
            }
            m = R1C1Ref.Match(s);
            if (!m.Success) return null;
            string rs = m.Groups[1].Value, cs = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            bool hasC = s.IndexOfAny(new[] { 'C', 'c' }) >= 0, hasR = s[0] == 'R' || s[0] == 'r';
            int rr = hasR && rs != "" ? int.Parse(rs) : (start ? 1 : XLHelper.MaxRowNumber);
            int cc = hasC && cs != "" ? int.Parse(cs) : (start ? 1 : XLHelper.MaxColumnNumber);
            return new[] { rr, cc, (hasC ? 1 : 0) + (hasR ? 2 : 0) };
        }

        internal Range Intersect(Range other)
        {
            if (other == null || other.ws != ws) return null;
            var res = new List<IXLRange>();
            foreach (IXLRange a in areas)
                foreach (IXLRange b in other.areas)
                {
                    int r1 = Math.Max(R1(a), R1(b)), c1 = Math.Max(C1(a), C1(b)), r2 = Math.Min(R2(a), R2(b)), c2 = Math.Min(C2(a), C2(b));
                    if (r1 <= r2 && c1 <= c2) res.Add(ws.Sheet.Range(r1, c1, r2, c2));
                }
            return res.Count == 0 ? null : new Range(ws, res.ToArray());
        }

        internal static Range UnionOf(IList<Range> ranges)
        {
            Worksheet w = ranges[0].ws;
            if (ranges.Any(r => r.ws != w)) throw Errors.Com("Method 'Union' of object '_Application' failed");
            // Excel joins areas that make one block: the same rows side by side, or the same columns one above the other.
            var list = ranges.SelectMany(r => r.areas).ToList();
            for (int i = 0; i < list.Count; i++)
                for (int j = list.Count - 1; j > i; j--)
                {
                    IXLRange a = list[i], b = list[j];
                    if ((R1(a) == R1(b) && R2(a) == R2(b) && (C2(a) + 1 == C1(b) || C2(b) + 1 == C1(a)))
                        || (C1(a) == C1(b) && C2(a) == C2(b) && (R2(a) + 1 == R1(b) || R2(b) + 1 == R1(a))))
                    {
                        list[i] = w.Sheet.Range(Math.Min(R1(a), R1(b)), Math.Min(C1(a), C1(b)), Math.Max(R2(a), R2(b)), Math.Max(C2(a), C2(b)));
                        list.RemoveAt(j);
                        j = list.Count;
                    }
                }
            return new Range(w, list.ToArray());
        }

        internal Range BoundingBoxWith(Range other)
        {
            var all = areas.Concat(other.areas).ToList();
            return Make(all.Min(R1), all.Min(C1), all.Max(R2), all.Max(C2));
        }

        // ---- selection ----------------------------------------------------------------------------------------

        /// <summary>Selects the range on the active sheet (Excel refuses on another sheet) and raises SheetSelectionChange.</summary>
        public object Select()
        {
            if (Application.ActiveSheet != ws) throw Errors.Com("Select method of Range class failed");
            ws.selection = new Range(ws, areas);
            if (ws.selection.Intersect(ws.activeCell) == null) ws.activeCell = Make(R1(A), C1(A), R1(A), C1(A));
            Application.OnSheetSelectionChange(ws, ws.selection);
            return true;
        }

        public object Activate()
        {
            if (Application.ActiveSheet != ws) throw Errors.Com("Activate method of Range class failed");
            if (Count == 1 && ws.selection.Intersect(this) != null) { ws.activeCell = this; return true; }
            return Select();
        }

        // ---- parts ---------------------------------------------------------------------------------------------

        public Hyperlinks Hyperlinks => new Hyperlinks(this);
        public Comment Comment => A.FirstCell().HasComment ? new Comment(ws, A.FirstCell()) : null;
        public Comment AddComment(object Text = null)
        {
            IXLCell c = A.FirstCell();
            if (c.HasComment) throw Errors.Com();
            Comment.Set(c, Errors.Missing(Text) ? "" : Convert.ToString(Text));
            return new Comment(ws, c);
        }

        public override string ToString() => "System.__ComObject";
    }

    public class Areas : IEnumerable
    {
        private readonly Range range;
        internal Areas(Range range) { this.range = range; }
        public Application Application => range.Application;
        public object Parent => range;
        public int Count => range.areas.Length;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[int Index] => get_Item(Index);
        public Range get_Item(int Index)
        {
            if (Index < 1 || Index > Count) throw Errors.Com();
            return new Range(range.ws, range.areas[Index - 1]);
        }
        public IEnumerator GetEnumerator() => range.areas.Select(a => new Range(range.ws, a)).GetEnumerator();
    }
}
