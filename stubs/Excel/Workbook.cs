// Stands in for Excel's Workbooks, Workbook/_Workbook, Sheets, Windows and Window objects, each workbook held in a ClosedXML XLWorkbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> list = new List<Workbook>();
        private int newCount;
        internal Workbooks(Application app) { Application = app; }

        public Application Application { get; }
        public object Parent => Application;
        public int Count => list.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Workbook this[object Index] => get_Item(Index);

        /// <summary>1-based index or workbook name (with or without its extension), as Excel takes it.</summary>
        public Workbook get_Item(object Index)
        {
            if (Index is string name)
                return list.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? list.FirstOrDefault(w => string.Equals(System.IO.Path.GetFileNameWithoutExtension(w.Name), name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > list.Count) throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
            return list[i - 1];
        }

        /// <summary>A new workbook: one sheet for xlWBATWorksheet, else three (Excel 2010's default), or a copy of a template file.</summary>
        public Workbook Add(object Template = null)
        {
            XLWorkbook book;
            if (Template is string path) book = new XLWorkbook(path);
            else
            {
                book = new XLWorkbook();
                // Any Template other than a path or missing always gives one worksheet here,
                // whereas Excel makes a chart, macro or dialog sheet for those constants, and
                // Excel's blank workbook follows SheetsInNewWorkbook instead of a fixed three.
                int sheets = Errors.Missing(Template) ? 3 : 1;
                for (int i = 1; i <= sheets; i++) book.AddWorksheet("Sheet" + i);
            }
            var wb = new Workbook(Application, book, null, "Book" + (++newCount));
            list.Add(wb);
            Application.OnNewWorkbook(wb);
            Application.SetActiveWorkbook(wb);
            return wb;
        }

        /// <summary>For late-bound callers that pass the file name only (reflection does not fill optional parameters).</summary>
        public Workbook Open(string Filename) => Open(Filename, null);

        /// <summary>
        /// Only Filename is used; ReadOnly, Password, Format and the other options are ignored,
        /// whereas Excel honours them.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            string full = System.IO.Path.GetFullPath(Filename);
            Workbook wb = list.FirstOrDefault(w => string.Equals(w.FullName, full, StringComparison.OrdinalIgnoreCase));
            if (wb == null)
            {
                if (!File.Exists(full)) throw Errors.Com("'" + Filename + "' could not be found.");
                var book = new XLWorkbook(full);
                Comment.ReadPlainTexts(book, full);
                wb = new Workbook(Application, book, full, System.IO.Path.GetFileName(full));
                list.Add(wb);
                Application.RecentFiles.Add(full);
                Application.OnWorkbookOpen(wb);
            }
            Application.SetActiveWorkbook(wb);
            return wb;
        }

        public void Close() { foreach (Workbook wb in list.ToArray()) wb.Close(); }
        internal void Remove(Workbook wb) { list.Remove(wb); }
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public interface _Workbook
    {
        Application Application { get; }
        object Parent { get; }
        string Name { get; }
        string FullName { get; }
        string Path { get; }
        bool Saved { get; set; }
        bool MultiUserEditing { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        object ActiveSheet { get; }
        Windows Windows { get; }
        void Activate();
        void Save();
        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    [ComVisible(false)]
    public class Workbook : _Workbook
    {
        internal readonly XLWorkbook Book;
        private readonly Dictionary<IXLWorksheet, Worksheet> wrappers = new Dictionary<IXLWorksheet, Worksheet>();
        private string fullName;
        internal Worksheet activeSheet;

        internal Workbook(Application app, XLWorkbook book, string fullName, string name)
        {
            Application = app; Book = book; this.fullName = fullName; Name = name;
            Windows = new Windows(new Window(this));
            Worksheets = new Sheets(this, null, XlSheetType.xlWorksheet);
            Sheets = new Sheets(this, null);
            IXLWorksheet active = book.Worksheets.FirstOrDefault(w => w.TabActive && w.Visibility == XLWorksheetVisibility.Visible)
                ?? book.Worksheets.FirstOrDefault(w => w.Visibility == XLWorksheetVisibility.Visible);
            activeSheet = active == null ? null : Wrap(active);
        }

        public Application Application { get; }
        public object Parent => Application;
        public string Name { get; private set; }
        public string FullName => fullName ?? Name;
        public string Path => fullName == null ? "" : System.IO.Path.GetDirectoryName(fullName);
        public bool Saved { get; set; } = true;
        /// <summary>
        /// Always false in this stub, whereas Excel reports true for a shared workbook.
        /// </summary>
        public bool MultiUserEditing => false;
        public Sheets Worksheets { get; }
        public Sheets Sheets { get; }
        public object ActiveSheet => activeSheet?.Facade;
        public Windows Windows { get; }

        /// <summary>Excel's default 56-colour palette, turned from RGB into OLE (BGR) colours.</summary>
        internal static readonly int[] Palette = new[]
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF, 0x800000, 0x008000, 0x000080, 0x808000,
            0x800080, 0x008080, 0xC0C0C0, 0x808080, 0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
            0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF, 0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99,
            0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99, 0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333
        }.Select(rgb => (rgb & 0xFF) << 16 | (rgb & 0xFF00) | rgb >> 16).ToArray();
        private readonly int[] colors = (int[])Palette.Clone();
        internal int PaletteColor(int index) => colors[index - 1];
        /// <summary>The workbook palette: Colors[i] as a double OLE colour, or the whole palette as a 1-based array.</summary>
        public object get_Colors(object Index = null)
        {
            if (!Errors.Missing(Index)) return (double)PaletteColor(Convert.ToInt32(Index));
            Array all = Array.CreateInstance(typeof(object), new[] { 56 }, new[] { 1 });
            for (int i = 1; i <= 56; i++) all.SetValue((double)colors[i - 1], i);
            return all;
        }

        internal Worksheet Wrap(IXLWorksheet ws)
        {
            if (!wrappers.TryGetValue(ws, out Worksheet w)) wrappers[ws] = w = new Worksheet(this, ws);
            return w;
        }
        internal List<Worksheet> SheetList => Book.Worksheets.OrderBy(w => w.Position).Select(Wrap).ToList();

        public void Activate() => Application.SetActiveWorkbook(this);

        public void Save()
        {
            if (fullName == null) { SaveAs(System.IO.Path.Combine(Environment.CurrentDirectory, Name + ".xlsx")); return; }
            SaveAs(fullName);
        }

        /// <summary>
        /// FileFormat, Password and the other options are ignored and ClosedXML always writes its
        /// own format, whereas Excel saves in the format asked for.
        /// </summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Errors.Missing(Filename) ? FullName : System.IO.Path.GetFullPath((string)Filename);
            if (System.IO.Path.GetExtension(path) == "") path += ".xlsx";
            foreach (IXLWorksheet ws in Book.Worksheets) ws.TabActive = ws.TabSelected = activeSheet != null && ws == activeSheet.Sheet;
            Book.SaveAs(path);
            fullName = path; Name = System.IO.Path.GetFileName(path); Saved = true;
            Application.RecentFiles.Add(path);
            Application.OnWorkbookAfterSave(this, true);
        }

        /// <summary>
        /// With SaveChanges missing this stub closes without saving and without asking, whereas
        /// Excel prompts the user when the workbook has changes.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (Application.OnWorkbookBeforeClose(this)) return;
            if (SaveChanges is bool save && save)
            {
                if (Errors.Missing(Filename)) Save(); else SaveAs(Filename);
            }
            Application.Workbooks.Remove(this);
            if (Application.ActiveWorkbook == this)
            {
                Workbook next = null;
                foreach (Workbook w in Application.Workbooks) next = w;
                Application.SetActiveWorkbook(next);
            }
            Book.Dispose();
        }

        /// <summary>As Excel, switches the sheet and brings its workbook to the front before it raises the events: the
        /// workbook's and window's first, then the sheets'.</summary>
        internal void SetActiveSheet(Worksheet ws)
        {
            Worksheet old = activeSheet;
            activeSheet = ws;
            Activate();
            if (old == ws) return;
            if (old != null) Application.OnSheetDeactivate(old.Facade);
            Application.OnSheetActivate(ws.Facade);
        }
    }

    /// <summary>A workbook's sheets (all of them, those of one type, or a fixed selection such as Window.SelectedSheets).</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook wb;
        private readonly List<Worksheet> fixedList;
        private readonly XlSheetType? only;
        internal Sheets(Workbook wb, List<Worksheet> fixedList, XlSheetType? only = null) { this.wb = wb; this.fixedList = fixedList; this.only = only; }

        private List<Worksheet> List => fixedList ?? wb.SheetList.Where(s => only == null || s.kind == only).ToList();
        public Application Application => wb.Application;
        public object Parent => wb;
        public int Count => List.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index] => get_Item(Index);

        public object get_Item(object Index)
        {
            List<Worksheet> l = List;
            if (Index is string name)
                return l.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase))?.Facade
                    ?? throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > l.Count) throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
            return l[i - 1].Facade;
        }

        /// <summary>
        /// Adds Count sheets of Type (default: this collection's type, else worksheets) before Before, after After, or
        /// before the active sheet, named as Excel names them (Sheet4, Chart1, Macro1, Dialog1); the last one added becomes active.
        /// </summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            XlSheetType kind = Errors.Missing(Type) ? only ?? XlSheetType.xlWorksheet : (XlSheetType)Convert.ToInt32(Type);
            string prefix = kind == XlSheetType.xlChart ? "Chart" : kind == XlSheetType.xlDialogSheet ? "Dialog" : kind == XlSheetType.xlWorksheet ? "Sheet" : "Macro";
            int n = Errors.Missing(Count) ? 1 : Convert.ToInt32(Count);
            Worksheet added = null;
            for (int k = 0; k < n; k++)
            {
                int pos;
                if (Worksheet.Of(Before) is Worksheet b) pos = b.Sheet.Position;
                else if (Worksheet.Of(After) is Worksheet a) pos = a.Sheet.Position + 1;
                else pos = wb.activeSheet?.Sheet.Position ?? wb.Book.Worksheets.Count + 1;
                int i = wb.SheetList.Count(s => s.kind == kind) + 1;
                while (wb.Book.Worksheets.Contains(prefix + i)) i++;
                added = wb.Wrap(wb.Book.Worksheets.Add(prefix + i, pos));
                added.kind = kind;
                wb.Saved = false;
                wb.Application.OnWorkbookNewSheet(wb, added.Facade);
            }
            added?.Activate();
            return added?.Facade;
        }

        public IEnumerator GetEnumerator() => List.Select(s => s.Facade).GetEnumerator();
    }

    public class Windows : IEnumerable
    {
        private readonly Window window;
        internal Windows(Window window) { this.window = window; }
        /// <summary>
        /// Always one window in this stub, whereas Excel can open several windows on one workbook.
        /// </summary>
        public int Count => 1;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Window this[object Index] => Convert.ToInt32(Index) == 1 ? window : throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
        public IEnumerator GetEnumerator() => new[] { window }.GetEnumerator();
    }

    /// <summary>The one window of a workbook: its active sheet, selection and window state.</summary>
    public class Window
    {
        private readonly Workbook wb;
        private XlWindowState state = XlWindowState.xlMaximized;
        internal Window(Workbook wb) { this.wb = wb; }

        public Application Application => wb.Application;
        public object Parent => wb;
        public string Caption => wb.Name;
        public bool Visible { get; set; } = true;
        public object ActiveSheet => wb.ActiveSheet;
        public object Selection => wb.activeSheet?.selection;
        public Range ActiveCell => wb.activeSheet?.activeCell;
        public Sheets SelectedSheets => new Sheets(wb, wb.activeSheet == null ? new List<Worksheet>() : new List<Worksheet> { wb.activeSheet });
        public void Activate() => wb.Activate();

        public XlWindowState WindowState
        {
            get => state;
            set { if (state == value) return; state = value; wb.Application.OnWindowResize(wb, this); }
        }
    }
}
