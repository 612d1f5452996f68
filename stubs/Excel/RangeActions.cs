// Stands in for Excel's Range formatting, navigation (End, CurrentRegion, SpecialCells, Find) and editing (Insert, Delete, Copy, Sort, AutoFill) over ClosedXML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Range
    {
        // ---- formats ------------------------------------------------------------------------------------------

        /// <summary>The number format code ("General" for none); null when the cells differ. A char is taken as COM takes it: its code.</summary>
        public object NumberFormat
        {
            get => Common(c => FormatCode(c.Style.NumberFormat));
            set
            {
                string f = value is char ch ? ((int)ch).ToString() : Convert.ToString(value, CultureInfo.InvariantCulture);
                foreach (IXLRange a in areas) a.Style.NumberFormat.Format = f == "General" ? "" : f;
            }
        }

        private static readonly Dictionary<int, string> BuiltIn = new Dictionary<int, string>
        {
            { 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" }, { 11, "0.00E+00" },
            { 12, "# ?/?" }, { 13, "# ??/??" }, { 14, "m/d/yyyy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" }, { 18, "h:mm AM/PM" },
            { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" }, { 22, "m/d/yyyy h:mm" }, { 45, "mm:ss" }, { 46, "[h]:mm:ss" },
            { 47, "mmss.0" }, { 48, "##0.0E+0" }, { 49, "@" }
        };
        private static string FormatCode(IXLNumberFormat f) =>
            !string.IsNullOrEmpty(f.Format) ? f.Format : BuiltIn.TryGetValue(f.NumberFormatId, out string s) ? s : "General";

        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        internal IEnumerable<IXLStyle> Styles => areas.Select(a => a.Style);

        public object HorizontalAlignment
        {
            get => Common(c => (int)ToXl(c.Style.Alignment.Horizontal));
            set { foreach (IXLStyle s in Styles) s.Alignment.Horizontal = FromXl((XlHAlign)Convert.ToInt32(value)); }
        }
        private static readonly (XLAlignmentHorizontalValues cx, XlHAlign xl)[] HAligns =
        {
            (XLAlignmentHorizontalValues.General, XlHAlign.xlHAlignGeneral), (XLAlignmentHorizontalValues.Left, XlHAlign.xlHAlignLeft),
            (XLAlignmentHorizontalValues.Center, XlHAlign.xlHAlignCenter), (XLAlignmentHorizontalValues.Right, XlHAlign.xlHAlignRight),
            (XLAlignmentHorizontalValues.Fill, XlHAlign.xlHAlignFill), (XLAlignmentHorizontalValues.Justify, XlHAlign.xlHAlignJustify),
            (XLAlignmentHorizontalValues.CenterContinuous, XlHAlign.xlHAlignCenterAcrossSelection), (XLAlignmentHorizontalValues.Distributed, XlHAlign.xlHAlignDistributed)
        };
        private static XlHAlign ToXl(XLAlignmentHorizontalValues v) => HAligns.First(p => p.cx == v).xl;
        private static XLAlignmentHorizontalValues FromXl(XlHAlign v) => HAligns.First(p => p.xl == v).cx;

        public object WrapText
        {
            get => Common(c => c.Style.Alignment.WrapText);
            set { foreach (IXLStyle s in Styles) s.Alignment.WrapText = Convert.ToBoolean(value); }
        }
        /// <summary>true/false when all cells agree, DBNull when mixed (Excel's Null).</summary>
        public object Locked
        {
            get => Common(c => c.Style.Protection.Locked) ?? DBNull.Value;
            set { foreach (IXLStyle s in Styles) s.Protection.Locked = Convert.ToBoolean(value); }
        }

        public object ColumnWidth
        {
            get => Common(c => ws.Sheet.Column(c.Address.ColumnNumber).Width);
            set { foreach (IXLRange a in areas) ws.Sheet.Columns(C1(a), C2(a)).Width = Convert.ToDouble(value); }
        }
        public object RowHeight
        {
            get => Common(c => ws.Sheet.Row(c.Address.RowNumber).Height);
            set { foreach (IXLRange a in areas) ws.Sheet.Rows(R1(a), R2(a)).Height = Convert.ToDouble(value); }
        }

        /// <summary>Rows or columns hidden; only whole rows/columns can be hidden, as in Excel. As in Excel, showing rows
        /// leaves hidden the rows that an active AutoFilter hides.</summary>
        public object Hidden
        {
            get
            {
                if (IsEntireRows) return areas.All(a => Enumerable.Range(R1(a), a.RowCount()).All(r => ws.Sheet.Row(r).IsHidden));
                if (IsEntireColumns) return areas.All(a => Enumerable.Range(C1(a), a.ColumnCount()).All(c => ws.Sheet.Column(c).IsHidden));
                throw Errors.Com("Unable to get the Hidden property of the Range class");
            }
            set
            {
                bool h = Convert.ToBoolean(value);
                IXLAutoFilter filter = ws.Sheet.AutoFilter;
                var filtered = !h && filter != null && filter.IsEnabled ? filter.Range.Rows().Skip(1).Select(r => r.WorksheetRow()).Where(r => r.IsHidden).ToList() : new List<IXLRow>();
                foreach (IXLRange a in areas)
                {
                    if (IsEntireRows) { if (h) ws.Sheet.Rows(R1(a), R2(a)).Hide(); else { ws.Sheet.Rows(R1(a), R2(a)).Unhide(); filtered.ForEach(r => r.Hide()); } }
                    else if (IsEntireColumns) { if (h) ws.Sheet.Columns(C1(a), C2(a)).Hide(); else ws.Sheet.Columns(C1(a), C2(a)).Unhide(); }
                    else throw Errors.Com("Unable to set the Hidden property of the Range class");
                }
            }
        }

        /// <summary>Fits the widths of the columns (or heights of the rows) to their contents.</summary>
        public object AutoFit()
        {
            foreach (IXLRange a in areas)
            {
                // Any range that is not Rows fits its columns in this stub; Excel's AutoFit fails
                // on a range that is not whole rows or whole columns.
                if (kind == Kind.Rows) ws.Sheet.Rows(R1(a), R2(a)).AdjustToContents();
                else ws.Sheet.Columns(C1(a), C2(a)).AdjustToContents();
            }
            return true;
        }

        // ---- merged cells -------------------------------------------------------------------------------------

        public object MergeCells
        {
            get => Common(c => c.IsMerged());
            set { if (Convert.ToBoolean(value)) Merge(); else UnMerge(); }
        }
        public Range MergeArea
        {
            get
            {
                IXLCell c = A.FirstCell();
                IXLRange m = ws.Sheet.MergedRanges.FirstOrDefault(r => r.Contains(c));
                return m == null ? Make(R1(A), C1(A), R1(A), C1(A)) : new Range(ws, ws.Sheet.Range(m.RangeAddress));
            }
        }
        public void Merge(object Across = null)
        {
            bool across = !Errors.Missing(Across) && Convert.ToBoolean(Across);
            foreach (IXLRange a in areas)
            {
                if (across) for (int r = R1(a); r <= R2(a); r++) ws.Sheet.Range(r, C1(a), r, C2(a)).Merge();
                else a.Merge();
            }
        }
        public void UnMerge() { foreach (IXLRange a in areas) foreach (IXLRange m in ws.Sheet.MergedRanges.Where(m => m.Intersects(a)).ToList()) m.Unmerge(); }

        // ---- clearing, inserting, deleting ---------------------------------------------------------------------

        public object Clear()
        {
            foreach (IXLRange a in areas) { UnMergeIn(a); a.Clear(XLClearOptions.All); }
            Changed();
            return true;
        }
        public object ClearContents()
        {
            // This stub does not check merged cells; Excel refuses with an error to clear the
            // contents of only part of a merged area.
            foreach (IXLRange a in areas) a.Clear(XLClearOptions.Contents);
            Changed();
            return true;
        }
        private void UnMergeIn(IXLRange a) { foreach (IXLRange m in ws.Sheet.MergedRanges.Where(m => m.Intersects(a)).ToList()) m.Unmerge(); }

        /// <summary>Deletes whole rows/columns, or shifts cells up/left (by default up when the range is wider than tall).</summary>
        public object Delete(object Shift = null)
        {
            foreach (IXLRange a in areas.OrderByDescending(R1).ThenByDescending(C1).ToList())
            {
                if (IsEntireRows) ws.Sheet.Rows(R1(a), R2(a)).Delete();
                else if (IsEntireColumns) ws.Sheet.Columns(C1(a), C2(a)).Delete();
                else
                {
                    bool up = Errors.Missing(Shift) ? a.ColumnCount() >= a.RowCount() : (XlDeleteShiftDirection)Convert.ToInt32(Shift) == XlDeleteShiftDirection.xlShiftUp;
                    // As in Excel, cells of a table's data rows deleted upwards take their whole table rows, and the table shrinks by them.
                    IXLTable t = up ? ws.Sheet.Tables.FirstOrDefault(x => C1(a) <= C2(x) && C2(a) >= C1(x) && R1(a) > R1(x) && R2(a) <= R2(x)) : null;
                    IXLRange cut = t == null ? a : ws.Sheet.Range(R1(a), Math.Min(C1(a), C1(t)), R2(a), Math.Max(C2(a), C2(t)));
                    int[] shrunk = t == null ? null : new[] { R1(t), C1(t), R2(t) - a.RowCount(), C2(t) };
                    cut.Delete(up ? XLShiftDeletedCells.ShiftCellsUp : XLShiftDeletedCells.ShiftCellsLeft);
                    if (t != null) t.Resize(ws.Sheet.Range(shrunk[0], shrunk[1], shrunk[2], shrunk[3]));
                }
            }
            ws.Book.Saved = false;
            return true;
        }

        /// <summary>Inserts whole rows/columns, or cells shifting the others down/right; this range then points at the moved cells.</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            // CopyOrigin is ignored and only the first area is inserted; Excel uses CopyOrigin to
            // take the formats of the inserted cells from above/left or from below/right.
            IXLRange a = A;
            if (IsEntireRows) ws.Sheet.Row(R1(a)).InsertRowsAbove(a.RowCount());
            else if (IsEntireColumns) ws.Sheet.Column(C1(a)).InsertColumnsBefore(a.ColumnCount());
            else
            {
                bool down = Errors.Missing(Shift) ? a.ColumnCount() >= a.RowCount() : (XlInsertShiftDirection)Convert.ToInt32(Shift) == XlInsertShiftDirection.xlShiftDown;
                if (down) a.InsertRowsAbove(a.RowCount()); else a.InsertColumnsBefore(a.ColumnCount());
            }
            ws.Book.Saved = false;
            return true;
        }

        // ---- copy and paste -----------------------------------------------------------------------------------

        /// <summary>Copies to Destination (values, formulas shifted, formats), or onto the stand-in's clipboard for PasteSpecial/Paste.</summary>
        public object Copy(object Destination = null)
        {
            // Without a Destination this stub keeps the range on Application.clipboard only; Excel
            // puts the copy on the system clipboard.
            if (Errors.Missing(Destination)) { Application.clipboard = this; Application.CutCopyMode = 1; return true; }
            var dest = (Range)Destination;
            dest.A.FirstCell().CopyFrom(A);
            dest.Changed();
            return true;
        }

        public object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            // Operation, SkipBlanks and Transpose are ignored in this stub; Excel applies them,
            // for example adding copied values onto the targets with xlPasteSpecialOperationAdd or
            // swapping rows and columns with Transpose.
            Range src = Application.clipboard ?? throw Errors.Com("PasteSpecial method of Range class failed");
            IXLRange from = src.A;
            if (Paste == XlPasteType.xlPasteAll || Paste == XlPasteType.xlPasteFormulas || Paste == XlPasteType.xlPasteFormats)
            {
                // Areas of one copy (same columns, or same rows) are pasted closed up in sheet order, as Excel does.
                bool down = src.areas.All(a => a.RangeAddress.FirstAddress.ColumnNumber == from.RangeAddress.FirstAddress.ColumnNumber);
                IXLCell at = A.FirstCell();
                foreach (IXLRange area in src.areas.OrderBy(a => down ? a.RangeAddress.FirstAddress.RowNumber : a.RangeAddress.FirstAddress.ColumnNumber))
                {
                    at.CopyFrom(area);
                    at = down ? at.CellBelow(area.RowCount()) : at.CellRight(area.ColumnCount());
                }
            }
            else
            {
                for (int r = 1; r <= from.RowCount(); r++)
                    for (int c = 1; c <= from.ColumnCount(); c++)
                    {
                        IXLCell s = from.Cell(r, c), d = A.FirstCell().CellBelow(r - 1).CellRight(c - 1);
                        if (Paste == XlPasteType.xlPasteValuesAndNumberFormats || Paste == XlPasteType.xlPasteFormulasAndNumberFormats)
                            d.Style.NumberFormat.Format = FormatCode(s.Style.NumberFormat) == "General" ? "" : FormatCode(s.Style.NumberFormat);
                        if (Paste == XlPasteType.xlPasteFormulasAndNumberFormats && s.HasFormula) d.FormulaR1C1 = s.FormulaR1C1;
                        else d.Value = s.Value;
                    }
            }
            Changed();
            return true;
        }

        // ---- navigation ---------------------------------------------------------------------------------------

        /// <summary>Ctrl+arrow from the first cell: to the edge of the filled block, or to the next filled cell, or to the sheet's edge.</summary>
        public Range get_End(XlDirection Direction)
        {
            int r = R1(A), c = C1(A);
            bool vertical = Direction == XlDirection.xlUp || Direction == XlDirection.xlDown;
            int step = Direction == XlDirection.xlDown || Direction == XlDirection.xlToRight ? 1 : -1;
            int pos = vertical ? r : c, max = vertical ? XLHelper.MaxRowNumber : XLHelper.MaxColumnNumber;
            var filled = new SortedSet<int>(vertical
                ? ws.Sheet.Column(c).CellsUsed(XLCellsUsedOptions.Contents).Select(x => x.Address.RowNumber)
                : ws.Sheet.Row(r).CellsUsed(XLCellsUsedOptions.Contents).Select(x => x.Address.ColumnNumber));
            int next = pos + step;
            if (next >= 1 && next <= max)
            {
                if (filled.Contains(pos) && filled.Contains(next))
                    while (filled.Contains(pos + step)) pos += step;
                else
                {
                    var ahead = step > 0 ? filled.Where(x => x > pos) : filled.Where(x => x < pos).Reverse();
                    pos = ahead.Any() ? ahead.First() : (step > 0 ? max : 1);
                }
            }
            return vertical ? Make(pos, c, pos, c) : Make(r, pos, r, pos);
        }
        public RangeEnd End => new RangeEnd(this);

        /// <summary>The block around the first cell bounded by empty rows and columns.</summary>
        public Range CurrentRegion
        {
            get
            {
                var used = new HashSet<(int, int)>(ws.Sheet.CellsUsed(XLCellsUsedOptions.Contents).Select(x => (x.Address.RowNumber, x.Address.ColumnNumber)));
                int r1 = R1(A), c1 = C1(A), r2 = R1(A), c2 = C1(A);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    bool Any(int ra, int ca, int rb, int cb) => used.Any(p => p.Item1 >= ra && p.Item1 <= rb && p.Item2 >= ca && p.Item2 <= cb);
                    if (r1 > 1 && Any(r1 - 1, Math.Max(1, c1 - 1), r1 - 1, c2 + 1)) { r1--; grown = true; }
                    if (Any(r2 + 1, Math.Max(1, c1 - 1), r2 + 1, c2 + 1)) { r2++; grown = true; }
                    if (c1 > 1 && Any(Math.Max(1, r1 - 1), c1 - 1, r2 + 1, c1 - 1)) { c1--; grown = true; }
                    if (Any(Math.Max(1, r1 - 1), c2 + 1, r2 + 1, c2 + 1)) { c2++; grown = true; }
                }
                return Make(r1, c1, r2, c2);
            }
        }

        /// <summary>Cells of a kind within the range (a single cell stands for the used range, as in Excel); COMException when there are none.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            Range scope = CountLarge == 1 ? ws.UsedRange : this;
            if (Type == XlCellType.xlCellTypeLastCell)
            {
                IXLRange u = ws.UsedRange.A;
                return Make(R2(u), C2(u), R2(u), C2(u));
            }
            int filter = Errors.Missing(Value) ? 23 : Convert.ToInt32(Value);
            bool ValueKind(IXLCell c)
            {
                XLDataType t = c.Value.Type; // reading Value calculates a formula first
                int k = t == XLDataType.Boolean ? 4 : t == XLDataType.Text ? 2 : t == XLDataType.Error ? 16 : 1;
                return (filter & k) != 0;
            }
            Func<IXLCell, bool> pick;
            switch (Type)
            {
                case XlCellType.xlCellTypeConstants: pick = c => !c.HasFormula && !c.IsEmpty(XLCellsUsedOptions.Contents) && ValueKind(c); break;
                case XlCellType.xlCellTypeFormulas: pick = c => c.HasFormula && ValueKind(c); break;
                case XlCellType.xlCellTypeBlanks: pick = c => c.IsEmpty(XLCellsUsedOptions.Contents); break;
                case XlCellType.xlCellTypeComments: pick = c => c.HasComment; break;
                case XlCellType.xlCellTypeVisible: pick = c => !ws.Sheet.Row(c.Address.RowNumber).IsHidden && !ws.Sheet.Column(c.Address.ColumnNumber).IsHidden; break;
                default: throw Errors.Com();
            }
            IXLRange used = ws.UsedRange.A;
            var found = new List<IXLRange>();
            foreach (IXLRange a in scope.areas)
            {
                // Only the part inside the used range can hold anything but blanks; visible cells are counted by whole runs.
                IXLRange look = a;
                if (Type != XlCellType.xlCellTypeVisible)
                {
                    var x = new Range(ws, a).Intersect(new Range(ws, used));
                    if (x == null) continue;
                    look = x.A;
                }
                if (Type == XlCellType.xlCellTypeVisible) { found.AddRange(VisibleRuns(a)); continue; }
                for (int r = R1(look); r <= R2(look); r++)
                {
                    int start = -1;
                    for (int c = C1(look); c <= C2(look) + 1; c++)
                    {
                        bool hit = c <= C2(look) && pick(ws.Sheet.Cell(r, c));
                        if (hit && start < 0) start = c;
                        if (!hit && start >= 0) { found.Add(ws.Sheet.Range(r, start, r, c - 1)); start = -1; }
                    }
                }
            }
            if (found.Count == 0) throw Errors.Com("No cells were found.");
            return new Range(ws, MergeRows(found).ToArray());
        }

        private IEnumerable<IXLRange> VisibleRuns(IXLRange a)
        {
            var rows = Runs(R1(a), R2(a), r => !ws.Sheet.Row(r).IsHidden);
            var cols = Runs(C1(a), C2(a), c => !ws.Sheet.Column(c).IsHidden);
            foreach (var rr in rows) foreach (var cc in cols) yield return ws.Sheet.Range(rr.Item1, cc.Item1, rr.Item2, cc.Item2);
        }
        private static List<(int, int)> Runs(int from, int to, Func<int, bool> ok)
        {
            var res = new List<(int, int)>();
            int start = -1;
            for (int i = from; i <= to + 1; i++)
            {
                bool hit = i <= to && ok(i);
                if (hit && start < 0) start = i;
                if (!hit && start >= 0) { res.Add((start, i - 1)); start = -1; }
            }
            return res;
        }
        /// <summary>Joins runs of the same columns on consecutive rows into blocks.</summary>
        private IEnumerable<IXLRange> MergeRows(List<IXLRange> runs)
        {
            var open = new List<int[]>();
            var done = new List<int[]>();
            foreach (IXLRange run in runs)
            {
                int[] hit = open.FirstOrDefault(o => o[2] == R1(run) - 1 && o[1] == C1(run) && o[3] == C2(run));
                if (hit != null) hit[2] = R2(run);
                else open.Add(new[] { R1(run), C1(run), R2(run), C2(run) });
            }
            done.AddRange(open);
            return done.OrderBy(b => b[0]).ThenBy(b => b[1]).Select(b => ws.Sheet.Range(b[0], b[1], b[2], b[3]));
        }

        // ---- find -----------------------------------------------------------------------------------------------

        private sealed class FindArgs { public string What; public XlFindLookIn LookIn; public XlLookAt LookAt; public XlSearchOrder Order; public bool Previous, MatchCase; }
        private static FindArgs lastFind;

        /// <summary>Excel's Find: wildcards * ? ~, in values (displayed text), formulas or comments, starting after After and wrapping.</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            // When LookIn, LookAt or SearchOrder are missing, this stub uses xlFormulas, xlPart
            // and xlByRows; Excel reuses the values from the last Find, or from the Find dialog.
            lastFind = new FindArgs
            {
                What = Convert.ToString(What),
                LookIn = Errors.Missing(LookIn) ? XlFindLookIn.xlFormulas : (XlFindLookIn)Convert.ToInt32(LookIn),
                LookAt = Errors.Missing(LookAt) ? XlLookAt.xlPart : (XlLookAt)Convert.ToInt32(LookAt),
                Order = Errors.Missing(SearchOrder) ? XlSearchOrder.xlByRows : (XlSearchOrder)Convert.ToInt32(SearchOrder),
                Previous = SearchDirection == XlSearchDirection.xlPrevious,
                MatchCase = !Errors.Missing(MatchCase) && Convert.ToBoolean(MatchCase)
            };
            return FindFrom(After as Range, lastFind.Previous);
        }
        public Range FindNext(object After = null) => lastFind == null ? null : FindFrom(After as Range, false);

        private Range FindFrom(Range after, bool previous)
        {
            FindArgs f = lastFind;
            string pattern = "^" + Regex.Replace(Regex.Escape(f.What), @"~\\\*|~\\\?|~~|\\\*|\\\?", m =>
                m.Value == @"\*" ? ".*" : m.Value == @"\?" ? "." : Regex.Escape(m.Value.Substring(m.Value.Length - 1))) + "$";
            if (f.LookAt == XlLookAt.xlPart) pattern = pattern.Substring(1, pattern.Length - 2);
            var re = new Regex(pattern, (f.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.Singleline);
            var cells = new List<IXLCell>();
            foreach (IXLRange a in areas)
            {
                IEnumerable<IXLCell> used = a.CellsUsed(XLCellsUsedOptions.Contents | XLCellsUsedOptions.Comments);
                cells.AddRange(f.Order == XlSearchOrder.xlByRows
                    ? used.OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber)
                    : used.OrderBy(c => c.Address.ColumnNumber).ThenBy(c => c.Address.RowNumber));
            }
            if (previous) cells.Reverse();
            int ar = after?.Row ?? R1(A), ac = after?.Column ?? C1(A);
            int start = cells.FindIndex(c => c.Address.RowNumber == ar && c.Address.ColumnNumber == ac);
            if (start < 0)
            {
                // The After cell holds nothing: begin with the first cell past it in search order.
                Func<IXLCell, bool> past = f.Order == XlSearchOrder.xlByRows
                    ? (Func<IXLCell, bool>)(c => c.Address.RowNumber > ar || (c.Address.RowNumber == ar && c.Address.ColumnNumber > ac))
                    : c => c.Address.ColumnNumber > ac || (c.Address.ColumnNumber == ac && c.Address.RowNumber > ar);
                start = (previous ? cells.FindIndex(c => !past(c)) : cells.FindIndex(c => past(c))) - 1;
                if (start < -1) start = -1;
            }
            for (int k = 1; k <= cells.Count; k++)
            {
                IXLCell c = cells[((start + k) % cells.Count + cells.Count) % cells.Count];
                string text = f.LookIn == XlFindLookIn.xlComments ? (c.HasComment ? c.GetComment().Text : null)
                    : f.LookIn == XlFindLookIn.xlValues ? c.GetFormattedString() : FormulaOf(c, false);
                if (!string.IsNullOrEmpty(text) && re.IsMatch(text)) return Make(c.Address.RowNumber, c.Address.ColumnNumber, c.Address.RowNumber, c.Address.ColumnNumber);
            }
            return null;
        }

        // ---- sort and fill --------------------------------------------------------------------------------------

        /// <summary>Sorts the first area by up to three keys (cells or column addresses); blanks go last; Header xlYes keeps the first row.</summary>
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortRows, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            IXLRange a = A;
            bool header = Header == XlYesNoGuess.xlYes || (Header == XlYesNoGuess.xlGuess && ListHeaderRows == 1);
            bool byColumns = Orientation == XlSortOrientation.xlSortColumns;
            if (!byColumns)
            {
                // xlSortRows sorts columns left to right by the key rows.
                IXLRange body = header ? ws.Sheet.Range(R1(a), C1(a) + 1, R2(a), C2(a)) : a;
                // The key is not passed on: each key that is given sorts the whole body by
                // ClosedXML's left-to-right sort; Excel sorts by the row that the key names.
                foreach (var (key, order) in new[] { (Key1, Order1), (Key2, Order2), (Key3, Order3) })
                    if (!Errors.Missing(key))
                        body.SortLeftToRight(order == XlSortOrder.xlAscending ? XLSortOrder.Ascending : XLSortOrder.Descending,
                            !Errors.Missing(MatchCase) && Convert.ToBoolean(MatchCase), true);
                Changed();
                return 0;
            }
            IXLRange rows = header ? ws.Sheet.Range(R1(a) + 1, C1(a), R2(a), C2(a)) : a;
            rows.SortColumns.Clear();
            foreach (var (key, order) in new[] { (Key1, Order1), (Key2, Order2), (Key3, Order3) })
            {
                if (Errors.Missing(key)) continue;
                int col = key is Range kr ? kr.Column : key is string ks ? Parse(ws, ks).Column : Convert.ToInt32(key);
                rows.SortColumns.Add(col - C1(a) + 1, order == XlSortOrder.xlAscending ? XLSortOrder.Ascending : XLSortOrder.Descending,
                    true, !Errors.Missing(MatchCase) && Convert.ToBoolean(MatchCase));
            }
            rows.Sort();
            Changed();
            return 0;
        }

        /// <summary>Fills Destination (which starts with this range) from this range: a series steps numbers by their trend (1 for one cell), else copies.</summary>
        public object AutoFill(Range Destination, XlAutoFillType Type = XlAutoFillType.xlFillDefault)
        {
            IXLRange src = A, dst = Destination.A;
            bool down = dst.RowCount() > src.RowCount() || dst.ColumnCount() == src.ColumnCount();
            int lines = down ? src.ColumnCount() : src.RowCount(), len = down ? src.RowCount() : src.ColumnCount(), total = down ? dst.RowCount() : dst.ColumnCount();
            for (int l = 1; l <= lines; l++)
            {
                IXLCell Src(int i) => down ? src.Cell(i, l) : src.Cell(l, i);
                IXLCell Dst(int i) => down ? dst.Cell(i, l) : dst.Cell(l, i);
                var nums = Enumerable.Range(1, len).Select(i => Src(i)).ToList();
                // Only plain numbers make a series here, so dates and texts such as month names
                // are copied; with xlFillDefault Excel continues them as a series.
                bool numeric = nums.All(c => !c.HasFormula && c.DataType == XLDataType.Number);
                bool series = numeric && (Type == XlAutoFillType.xlFillSeries || (Type == XlAutoFillType.xlFillDefault && len > 1));
                double step = len > 1 ? (nums[len - 1].GetDouble() - nums[0].GetDouble()) / (len - 1) : 1;
                for (int i = len + 1; i <= total; i++)
                {
                    if (series) { Dst(i).Value = nums[0].GetDouble() + step * (i - 1); Dst(i).Style = Src(1).Style; }
                    else Dst(i).CopyFrom(Src((i - 1) % len + 1));
                }
            }
            Destination.Changed();
            return true;
        }

        /// <summary>Excel's guess whether the first row is a header: all text while the next row holds other types or looks different.</summary>
        public int ListHeaderRows
        {
            get
            {
                IXLRange a = A;
                if (a.RowCount() < 2) return 0;
                var first = Enumerable.Range(1, a.ColumnCount()).Select(c => a.Cell(1, c)).ToList();
                var second = Enumerable.Range(1, a.ColumnCount()).Select(c => a.Cell(2, c)).ToList();
                if (first.All(c => c.IsEmpty()) || first.Any(c => !c.IsEmpty() && c.DataType != XLDataType.Text)) return 0;
                if (second.Any(c => !c.IsEmpty() && c.DataType != XLDataType.Text)) return 1;
                bool Looks(IXLCell c) => c.Style.Font.Bold || c.Style.Font.Italic || c.Style.Fill.PatternType != XLFillPatternValues.None;
                return first.Any(Looks) != second.Any(Looks) ? 1 : 0;
            }
        }

        public object Calculate() { ws.Sheet.RecalculateAllFormulas(); return true; }
    }

    /// <summary>Serves range.End[direction] as well as get_End(direction).</summary>
    public sealed class RangeEnd
    {
        private readonly Range range;
        internal RangeEnd(Range range) { this.range = range; }
        public Range this[XlDirection Direction] => range.get_End(Direction);
    }
}
