// Stands in for Excel's Worksheet/_Worksheet object over a ClosedXML IXLWorksheet.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        Application Application { get; }
        object Parent { get; }
        string Name { get; set; }
        int Index { get; }
        XlSheetType Type { get; }
        XlSheetVisibility Visible { get; set; }
        XlRange Cells { get; }
        XlRange Rows { get; }
        XlRange Columns { get; }
        XlRange UsedRange { get; }
        RangeIndexer Range { get; }
        XlRange get_Range(object Cell1, object Cell2 = null);
        bool ProtectContents { get; }
        bool FilterMode { get; }
        bool AutoFilterMode { get; set; }
        bool TransitionExpEval { get; set; }
        AutoFilter AutoFilter { get; }
        Sort Sort { get; }
        void Activate();
        void Select(object Replace = null);
        void Delete();
        void Move(object Before = null, object After = null);
        void Copy(object Before = null, object After = null);
        object Evaluate(object Name);
    }

    /// <summary>
    /// What late-bound (IDispatch) callers may do that C# members cannot express next to the typed ones on a sheet:
    /// set Visible to true/false.
    /// </summary>
    public abstract class WorksheetDispatch
    {
        public bool Visible { set { SetVisible(value ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden); } }
        internal abstract void SetVisible(XlSheetVisibility v);
    }

    [ComVisible(false)]
    public class Worksheet : WorksheetDispatch, _Worksheet
    {
        internal readonly Workbook Book;
        internal readonly IXLWorksheet Sheet;
        internal XlRange selection, activeCell;
        /// <summary>Worksheet or Excel 4 macro sheet; chart and dialog sheets are shown to callers through their Facade.</summary>
        internal XlSheetType kind = XlSheetType.xlWorksheet;
        private object facade;

        internal Worksheet(Workbook book, IXLWorksheet sheet)
        {
            Book = book; Sheet = sheet;
            activeCell = selection = new XlRange(this, sheet.Cell(1, 1).AsRange());
        }

        public Application Application => Book.Application;
        public object Parent => Book;
        public string Name { get => Sheet.Name; set { Sheet.Name = value; Book.Saved = false; } }
        public int Index => Sheet.Position;
        public XlSheetType Type => kind;
        /// <summary>What callers get for this sheet: itself, or the Chart/DialogSheet it holds the place of.</summary>
        internal object Facade => facade ?? (facade = kind == XlSheetType.xlChart ? new Chart(this) : kind == XlSheetType.xlDialogSheet ? new DialogSheet(this) : (object)this);
        /// <summary>The book sheet behind a sheet object of any type; null for anything else.</summary>
        internal static Worksheet Of(object sheet) => sheet as Worksheet ?? (sheet as OtherSheet)?.Inner;

        public new XlSheetVisibility Visible
        {
            get => Sheet.Visibility == XLWorksheetVisibility.Visible ? XlSheetVisibility.xlSheetVisible
                : Sheet.Visibility == XLWorksheetVisibility.Hidden ? XlSheetVisibility.xlSheetHidden : XlSheetVisibility.xlSheetVeryHidden;
            set => SetVisible(value);
        }
        internal override void SetVisible(XlSheetVisibility v)
        {
            if (v != XlSheetVisibility.xlSheetVisible && Book.SheetList.Count(s => s != this && s.Sheet.Visibility == XLWorksheetVisibility.Visible) == 0)
                throw Errors.Com("Unable to set the Visible property of the Worksheet class");
            Sheet.Visibility = v == XlSheetVisibility.xlSheetVisible ? XLWorksheetVisibility.Visible
                : v == XlSheetVisibility.xlSheetHidden ? XLWorksheetVisibility.Hidden : XLWorksheetVisibility.VeryHidden;
            if (v != XlSheetVisibility.xlSheetVisible && Book.activeSheet == this)
                Book.SetActiveSheet(Book.SheetList.First(s => s.Sheet.Visibility == XLWorksheetVisibility.Visible));
        }

        public XlRange Cells => new XlRange(this, Sheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber));
        public XlRange Rows => Cells.Rows;
        public XlRange Columns => Cells.Columns;

        /// <summary>Excel's used range: from the first to the last cell holding anything; $A$1 on an empty sheet.</summary>
        public XlRange UsedRange
        {
            get
            {
                IXLRange used = Sheet.RangeUsed(XLCellsUsedOptions.All);
                return new XlRange(this, used ?? Sheet.Cell(1, 1).AsRange());
            }
        }

        public RangeIndexer Range => new RangeIndexer(get_Range);

        /// <summary>Cell1 is an address (A1 or, in R1C1 mode, R1C1; several areas separated by commas) or a Range; Cell2 the other corner.</summary>
        public XlRange get_Range(object Cell1, object Cell2 = null)
        {
            XlRange first = Cell1 as XlRange ?? XlRange.Parse(this, Convert.ToString(Cell1));
            if (Errors.Missing(Cell2)) return first;
            XlRange second = Cell2 as XlRange ?? XlRange.Parse(this, Convert.ToString(Cell2));
            return first.BoundingBoxWith(second);
        }

        public bool ProtectContents => Sheet.IsProtected;
        public bool FilterMode => Sheet.AutoFilter != null && Sheet.AutoFilter.IsEnabled && Sheet.AutoFilter.Range.Rows().Any(r => r.WorksheetRow().IsHidden);
        public bool AutoFilterMode
        {
            get => Sheet.AutoFilter != null && Sheet.AutoFilter.IsEnabled;
            set { if (!value) Sheet.AutoFilter.Clear(); }
        }
        public bool TransitionExpEval { get; set; }
        /// <summary>The sheet's AutoFilter, or null when it has none.</summary>
        public AutoFilter AutoFilter => AutoFilterMode ? new AutoFilter(this, Sheet.AutoFilter) : null;
        public Sort Sort => new Sort();

        public void Activate()
        {
            if (Sheet.Visibility != XLWorksheetVisibility.Visible) throw Errors.Com("Activate method of Worksheet class failed");
            Book.SetActiveSheet(this);
        }
        public void Select(object Replace = null) => Activate();

        public void Delete()
        {
            if (Book.SheetList.Count(s => s != this && s.Sheet.Visibility == XLWorksheetVisibility.Visible) == 0)
                throw Errors.Com("A workbook must contain at least one visible worksheet.");
            bool wasActive = Book.activeSheet == this;
            int pos = Sheet.Position;
            Sheet.Delete();
            Book.Saved = false;
            if (wasActive)
            {
                var rest = Book.SheetList.Where(s => s.Sheet.Visibility == XLWorksheetVisibility.Visible).ToList();
                Book.activeSheet = null;
                Book.SetActiveSheet(rest.FirstOrDefault(s => s.Sheet.Position >= pos) ?? rest.Last());
            }
        }

        /// <summary>Moves the sheet before/after another sheet (of this or another workbook); with neither, into a new workbook. The moved sheet becomes active.</summary>
        public void Move(object Before = null, object After = null)
        {
            Worksheet target = Of(Before) ?? Of(After);
            if (target != null && target.Book == Book)
            {
                int pos = target.Sheet.Position + (Of(Before) != null ? 0 : 1);
                if (pos > Sheet.Position) pos--;
                Sheet.Position = pos;
                Book.Saved = false;
                if (Sheet.Visibility == XLWorksheetVisibility.Visible) Activate();
                return;
            }
            Copy(Before, After);
            Delete();
        }

        /// <summary>Copies the sheet before/after another sheet (of this or another workbook); with neither, into a new workbook. A visible copy becomes active.</summary>
        public void Copy(object Before = null, object After = null)
        {
            Worksheet target = Of(Before) ?? Of(After);
            Workbook dest = target?.Book ?? Application.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
            string name = Name;
            for (int i = 2; dest.Book.Worksheets.Contains(name); i++) name = Name + " (" + i + ")";
            int pos = target == null ? 1 : target.Sheet.Position + (Of(Before) != null ? 0 : 1);
            IXLWorksheet copy = Sheet.CopyTo(dest.Book, name, pos);
            if (target == null) dest.Book.Worksheets.Where(w => w != copy).ToList().ForEach(w => w.Delete());
            dest.Saved = false;
            Worksheet made = dest.Wrap(copy);
            made.kind = kind;
            if (copy.Visibility == XLWorksheetVisibility.Visible) made.Activate();
        }

        /// <summary>
        /// Evaluates a formula (with or without "=") on this sheet with ClosedXML's engine; numbers come back as double.
        /// That engine has no array evaluation, so a MAX/MIN/SUM over a range that needs it is computed as Excel's array
        /// evaluation gives it: the inner expression once per row of the first range referenced, then aggregated.
        /// </summary>
        public object Evaluate(object Name)
        {
            string f = Convert.ToString(Name).TrimStart('=');
            try { return XlRange.FromCellValue(Sheet.Evaluate(f), false); }
            catch (InvalidOperationException)
            {
                var m = System.Text.RegularExpressions.Regex.Match(f, @"^(MAX|MIN|SUM)\((.*)\)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                var refs = System.Text.RegularExpressions.Regex.Match(f, @"\$?[A-Z]{1,3}\$?\d+:\$?[A-Z]{1,3}\$?\d+");
                if (!m.Success || !refs.Success) throw;
                XlRange area = get_Range(refs.Value);
                var values = Enumerable.Range(area.Row, area.Rows.Count)
                    .Select(r => Sheet.Evaluate(m.Groups[2].Value, XLHelper.GetColumnLetterFromNumber(area.Column) + r))
                    .Select(v => XlRange.FromCellValue(v, false)).OfType<double>().ToList();
                string op = m.Groups[1].Value.ToUpperInvariant();
                return values.Count == 0 ? 0.0 : op == "MAX" ? values.Max() : op == "MIN" ? values.Min() : values.Sum();
            }
        }

        /// <summary>Pastes what Range.Copy put on the clipboard at Destination (default: the selection).</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            var dest = Destination as XlRange ?? selection;
            dest.PasteSpecial(XlPasteType.xlPasteAll);
        }

        public override string ToString() => Name;
    }
}
