// Stands in for Excel's smaller range parts: Hyperlinks/Hyperlink, Comment, Font, Interior.
using System;
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Hyperlinks : IEnumerable
    {
        private readonly Range range;
        internal Hyperlinks(Range range) { this.range = range; }
        private IXLCell[] Cells => range.areas.SelectMany(a => a.Cells(false)).Where(c => c.HasHyperlink).ToArray();
        public Application Application => range.Application;
        public object Parent => range;
        public int Count => Cells.Length;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Hyperlink this[object Index] => get_Item(Index);
        public Hyperlink get_Item(object Index)
        {
            IXLCell[] cells = Cells;
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > cells.Length) throw Errors.Com();
            return new Hyperlink(range.ws, cells[i - 1]);
        }

        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            IXLCell cell = ((Range)Anchor).areas[0].FirstCell();
            var link = string.IsNullOrEmpty(Address) ? new XLHyperlink(Convert.ToString(SubAddress)) : new XLHyperlink(Address);
            if (!string.IsNullOrEmpty(Address) && !Errors.Missing(SubAddress)) link.InternalAddress = Convert.ToString(SubAddress);
            cell.SetHyperlink(link);
            if (!Errors.Missing(TextToDisplay)) cell.Value = Convert.ToString(TextToDisplay);
            else if (cell.IsEmpty()) cell.Value = string.IsNullOrEmpty(Address) ? Convert.ToString(SubAddress) : Address;
            range.Changed();
            return new Hyperlink(range.ws, cell);
        }

        public void Delete() { foreach (IXLCell c in Cells) c.GetHyperlink().Delete(); }
        public IEnumerator GetEnumerator() => Cells.Select(c => new Hyperlink(range.ws, c)).GetEnumerator();
    }

    /// <summary>A cell's hyperlink: Address is the external target ("" for a link within the workbook), SubAddress the place in the file.</summary>
    public class Hyperlink
    {
        private readonly Worksheet ws;
        private readonly IXLCell cell;
        internal Hyperlink(Worksheet ws, IXLCell cell) { this.ws = ws; this.cell = cell; }
        private XLHyperlink Link => cell.GetHyperlink();

        public Application Application => ws.Application;
        public object Parent => Range;
        public Range Range => new Range(ws, cell.AsRange());
        public string Name => TextToDisplay;
        public string Address
        {
            get => Link.IsExternal ? Link.ExternalAddress.OriginalString : "";
            set { var l = new XLHyperlink(value); if (!Link.IsExternal) l.InternalAddress = Link.InternalAddress; Replace(l); }
        }
        public string SubAddress
        {
            get => Link.InternalAddress ?? "";
            set
            {
                var l = Link.IsExternal ? new XLHyperlink(Link.ExternalAddress.OriginalString) { InternalAddress = value } : new XLHyperlink(value);
                Replace(l);
            }
        }
        public string TextToDisplay { get => cell.GetFormattedString(); set => cell.Value = value; }
        public string ScreenTip { get => Link.Tooltip; set => Link.Tooltip = value; }
        public void Delete() => Link.Delete();

        private void Replace(XLHyperlink l)
        {
            l.Tooltip = Link.Tooltip;
            cell.SetHyperlink(l);
            ws.Book.Saved = false;
        }
    }

    /// <summary>A cell comment (note). Text(Text, Start, Overwrite) reads it, or writes it and returns the new text.</summary>
    public class Comment
    {
        private readonly Worksheet ws;
        private readonly IXLCell cell;
        internal Comment(Worksheet ws, IXLCell cell) { this.ws = ws; this.cell = cell; }

        public Application Application => ws.Application;
        public object Parent => new Range(ws, cell.AsRange());
        public string Author => cell.GetComment().Author;
        public bool Visible { get => cell.GetComment().Visible; set => cell.GetComment().Visible = value; }

        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            string old = cell.GetComment().Text;
            if (Errors.Missing(Text)) return old;
            string t = Convert.ToString(Text);
            int start = Errors.Missing(Start) ? 1 : Convert.ToInt32(Start);
            bool overwrite = Errors.Missing(Overwrite) || Convert.ToBoolean(Overwrite);
            if (!Errors.Missing(Start))
            {
                string head = old.Substring(0, Math.Min(start - 1, old.Length));
                string tail = overwrite ? (start - 1 + t.Length < old.Length ? old.Substring(start - 1 + t.Length) : "") : old.Substring(head.Length);
                t = head + t + tail;
            }
            Set(cell, t);
            ws.Book.Saved = false;
            return t;
        }

        internal static void Set(IXLCell cell, string text)
        {
            string author = cell.HasComment ? cell.GetComment().Author : Environment.UserName;
            cell.Clear(XLClearOptions.Comments);
            IXLComment c = cell.CreateComment();
            c.Author = author;
            c.AddText(text);
        }

        public void Delete() { cell.Clear(XLClearOptions.Comments); ws.Book.Saved = false; }

        /// <summary>ClosedXML reads a comment's text from its formatted runs only: a comment that a file stores as plain
        /// text, as other programs write it, gets its text from the file here.</summary>
        internal static void ReadPlainTexts(XLWorkbook book, string path)
        {
            using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(path, false))
                foreach (var sheet in doc.WorkbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>())
                {
                    var part = doc.WorkbookPart.GetPartById(sheet.Id) as DocumentFormat.OpenXml.Packaging.WorksheetPart;
                    var list = part?.WorksheetCommentsPart?.Comments?.CommentList;
                    if (list == null) continue;
                    foreach (var c in list.Elements<DocumentFormat.OpenXml.Spreadsheet.Comment>())
                    {
                        IXLCell cell = book.Worksheet(sheet.Name).Cell(c.Reference);
                        if (cell.HasComment && cell.GetComment().Text == "") cell.GetComment().AddText(c.CommentText.InnerText);
                    }
                }
        }
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }
        /// <summary>
        /// Mixed values give null here, as in Interior, whereas Excel through interop gives DBNull.
        /// </summary>
        private object Get<T>(Func<IXLFont, T> f) { var v = range.areas.SelectMany(a => a.Cells(false)).Select(c => (object)f(c.Style.Font)).Distinct().ToList(); return v.Count == 1 ? v[0] : null; }
        private void Set(Action<IXLFont> f) { foreach (IXLStyle s in range.Styles) f(s.Font); }
        public object Bold { get => Get(f => f.Bold); set => Set(f => f.Bold = Convert.ToBoolean(value)); }
        public object Italic { get => Get(f => f.Italic); set => Set(f => f.Italic = Convert.ToBoolean(value)); }
        public object Size { get => Get(f => f.FontSize); set => Set(f => f.FontSize = Convert.ToDouble(value)); }
        public object Name { get => Get(f => f.FontName); set => Set(f => f.FontName = Convert.ToString(value)); }
        public object Color { get => Get(f => (double)Interior.ToOle(f.FontColor)); set => Set(f => f.FontColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value)))); }
    }

    /// <summary>Cell fill. Color is an OLE colour (BGR) as a double; ColorIndex indexes the workbook palette (xlColorIndexNone = no fill).</summary>
    public class Interior
    {
        private readonly Range range;
        internal Interior(Range range) { this.range = range; }
        /// <summary>
        /// Theme and indexed colours read as white here, whereas Excel resolves them to their RGB
        /// value; Font.Color reads through this too.
        /// </summary>
        internal static int ToOle(XLColor c) => c.ColorType == XLColorType.Color ? System.Drawing.ColorTranslator.ToOle(c.Color) : 0xFFFFFF;
        private object Get<T>(Func<IXLFill, T> f) { var v = range.areas.SelectMany(a => a.Cells(false)).Select(c => (object)f(c.Style.Fill)).Distinct().ToList(); return v.Count == 1 ? v[0] : null; }
        private void Set(Action<IXLFill> f) { foreach (IXLStyle s in range.Styles) f(s.Fill); }

        public object Color
        {
            get => Get(f => f.PatternType == XLFillPatternValues.None ? 16777215.0 : ToOle(f.BackgroundColor));
            set => Set(f => { f.PatternType = XLFillPatternValues.Solid; f.BackgroundColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value))); });
        }
        public object ColorIndex
        {
            get => Get(f => f.PatternType == XLFillPatternValues.None ? (int)XlColorIndex.xlColorIndexNone
                : Array.IndexOf(Workbook.Palette, ToOle(f.BackgroundColor)) + 1 is int i && i > 0 ? i : (int)XlColorIndex.xlColorIndexNone);
            set
            {
                int i = Convert.ToInt32(value);
                if (i == (int)XlColorIndex.xlColorIndexNone) Set(f => f.PatternType = XLFillPatternValues.None);
                else Set(f => { f.PatternType = XLFillPatternValues.Solid; f.BackgroundColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(range.ws.Book.PaletteColor(i))); });
            }
        }
        /// <summary>
        /// Any fill other than none reads as 1 here, whereas Excel gives the fill's own pattern
        /// constant.
        /// </summary>
        public object Pattern { get => Get(f => f.PatternType == XLFillPatternValues.None ? -4142 : 1); }
    }
    /// <summary>Excel's worksheet functions called from code (Application.WorksheetFunction).</summary>
    public class WorksheetFunction
    {
        /// <summary>COUNT: the number of cells holding numbers (dates included); text, logicals, errors and blanks are not counted.</summary>
        public double Count(object Arg1)
        {
            int n = 0;
            // Excel's COUNT takes up to 30 arguments of any kind, but here there is one, and it
            // must be a Range.
            foreach (Range area in ((Range)Arg1).Areas)
            {
                object v = area.Value2;
                if (v is object[,] a) { foreach (object o in a) if (o is double) n++; }
                else if (v is double) n++;
            }
            return n;
        }
    }

    public interface _Chart
    {
        string Name { get; set; }
        XlSheetVisibility Visible { get; set; }
    }

    /// <summary>
    /// A sheet that holds no cells (chart sheet, dialog sheet): it is not a worksheet, and its place, name and
    /// visibility are those of the book sheet that keeps its position in the workbook.
    /// </summary>
    public abstract class OtherSheet : WorksheetDispatch
    {
        internal readonly Worksheet Inner;
        internal OtherSheet(Worksheet inner) { Inner = inner; }
        internal override void SetVisible(XlSheetVisibility v) => Inner.SetVisible(v);
        public Application Application => Inner.Application;
        public object Parent => Inner.Parent;
        public string Name { get => Inner.Name; set => Inner.Name = value; }
        public int Index => Inner.Index;
        public new XlSheetVisibility Visible { get => Inner.Visible; set => Inner.SetVisible(value); }
        public void Activate() => Inner.Activate();
        /// <summary>
        /// Replace is ignored, whereas in Excel false adds the sheet to the current selection.
        /// </summary>
        public void Select(object Replace = null) => Inner.Activate();
        public void Delete() => Inner.Delete();
        public void Move(object Before = null, object After = null) => Inner.Move(Before, After);
        public void Copy(object Before = null, object After = null) => Inner.Copy(Before, After);
        public override string ToString() => Name;
    }

    public class Chart : OtherSheet, _Chart { internal Chart(Worksheet inner) : base(inner) { } }

    public class DialogSheet : OtherSheet { internal DialogSheet(Worksheet inner) : base(inner) { } }

    /// <summary>Shapes do not exist in this model (hyperlinks sit on cells); the type is here for the callers' casts.</summary>
    public abstract class Shape
    {
        public abstract object Parent { get; }
    }
}
