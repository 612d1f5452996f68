// Stands in for Excel's application services: custom lists, recent files, built-in dialogs, InputBox, ConvertFormula, AutoCorrect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Application
    {
        public AutoCorrect AutoCorrect { get; } = new AutoCorrect();
        public RecentFiles RecentFiles { get; } = new RecentFiles();
        public Dialogs Dialogs => new Dialogs(this);
        public string TemplatesPath =>
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Templates") + System.IO.Path.DirectorySeparatorChar;

        // ---- custom lists: the four built-in lists first, as in Excel ----------------------------------------------

        private readonly List<string[]> customLists = new List<string[]>
        {
            CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames, CultureInfo.InvariantCulture.DateTimeFormat.DayNames,
            CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames.Take(12).ToArray(), CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToArray()
        };
        private const int BuiltInLists = 4;

        /// <summary>
        /// The built-in lists hold the invariant culture's English names whatever the user's
        /// culture; in Excel they follow its language.
        /// </summary>
        public int CustomListCount => customLists.Count;

        /// <summary>The list's items as a 1-based array of strings.</summary>
        public object GetCustomListContents(int ListNum)
        {
            if (ListNum < 1 || ListNum > customLists.Count) throw Errors.Com();
            string[] items = customLists[ListNum - 1];
            Array a = Array.CreateInstance(typeof(object), new[] { items.Length }, new[] { 1 });
            for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i + 1);
            return a;
        }

        /// <summary>Adds a list from an array of items or from the cells of a range; an existing equal list is not added twice.</summary>
        public void AddCustomList(object ListArray, object ByRow = null)
        {
            IEnumerable source = ListArray is XlRange r ? (r.Value is Array v ? v : new[] { r.Value }) : (IEnumerable)ListArray;
            string[] items = source.Cast<object>().Where(o => o != null && Convert.ToString(o) != "").Select(o => Convert.ToString(o)).ToArray();
            if (items.Length == 0) throw Errors.Com("Method 'AddCustomList' of object '_Application' failed");
            if (!customLists.Any(l => l.SequenceEqual(items))) customLists.Add(items);
        }

        public void DeleteCustomList(int ListNum)
        {
            if (ListNum <= BuiltInLists || ListNum > customLists.Count) throw Errors.Com("Method 'DeleteCustomList' of object '_Application' failed");
            customLists.RemoveAt(ListNum - 1);
        }

        // ---- ConvertFormula ----------------------------------------------------------------------------------------

        private static readonly Regex A1Token = new Regex(@"(?<![A-Za-z0-9_.""])(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![A-Za-z0-9_(])");
        private static readonly Regex R1C1Token = new Regex(@"(?<![A-Za-z0-9_.""])[Rr](\[-?\d+\]|\d+)?[Cc](\[-?\d+\]|\d+)?(?![A-Za-z0-9_(])");

        /// <summary>Rewrites the cell references of a formula (or a bare address) between A1 and R1C1 and sets their absoluteness.</summary>
        public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null)
        {
            string f = Convert.ToString(Formula);
            XlReferenceStyle to = Errors.Missing(ToReferenceStyle) ? FromReferenceStyle : (XlReferenceStyle)Convert.ToInt32(ToReferenceStyle);
            XlReferenceType? abs = Errors.Missing(ToAbsolute) ? (XlReferenceType?)null : (XlReferenceType)Convert.ToInt32(ToAbsolute);
            XlRange rel = RelativeTo as XlRange ?? ActiveCell;
            // A bare address given no RelativeTo cell has nothing to be relative to: R1C1 keeps its numbers ("A1" gives "R1C1").
            bool bare = !(RelativeTo is XlRange) && !f.StartsWith("=");
            int br = rel?.Row ?? 1, bc = rel?.Column ?? 1;
            string Emit(int row, bool rowAbs, int col, bool colAbs)
            {
                if (abs.HasValue)
                {
                    rowAbs = abs == XlReferenceType.xlAbsolute || abs == XlReferenceType.xlAbsRowRelColumn;
                    colAbs = abs == XlReferenceType.xlAbsolute || abs == XlReferenceType.xlRelRowAbsColumn;
                }
                if (to == XlReferenceStyle.xlA1)
                    return (colAbs ? "$" : "") + ClosedXML.Excel.XLHelper.GetColumnLetterFromNumber(col) + (rowAbs ? "$" : "") + row;
                return "R" + (rowAbs || bare ? row.ToString() : row == br ? "" : "[" + (row - br) + "]") + "C" + (colAbs || bare ? col.ToString() : col == bc ? "" : "[" + (col - bc) + "]");
            }
            // Quoted parts (sheet names, strings) are kept as they are.
            return string.Concat(Regex.Split(f, @"('[^']*'|""[^""]*"")").Select(part =>
            {
                if (part.StartsWith("'") || part.StartsWith("\"")) return part;
                if (FromReferenceStyle == XlReferenceStyle.xlA1)
                    return A1Token.Replace(part, m =>
                    {
                        int col = ClosedXML.Excel.XLHelper.GetColumnNumberFromLetter(m.Groups[2].Value);
                        if (col > ClosedXML.Excel.XLHelper.MaxColumnNumber) return m.Value;
                        return Emit(int.Parse(m.Groups[4].Value), m.Groups[3].Value == "$", col, m.Groups[1].Value == "$");
                    });
                return R1C1Token.Replace(part, m =>
                {
                    int Part(Group g, int b) => !g.Success ? b : g.Value.StartsWith("[") ? b + int.Parse(g.Value.Trim('[', ']')) : int.Parse(g.Value);
                    bool Abs(Group g) => g.Success && !g.Value.StartsWith("[");
                    return Emit(Part(m.Groups[1], br), Abs(m.Groups[1]), Part(m.Groups[2], bc), Abs(m.Groups[2]));
                });
            }));
        }

        /// <summary>Only SHOW.DETAIL(1, row, TRUE/FALSE) is known: it expands or collapses the outline group at that row.</summary>
        public object ExecuteExcel4Macro(string String)
        {
            Match m = Regex.Match(String, @"^SHOW\.DETAIL\(1,\s*(\d+),\s*(TRUE|FALSE)\)$", RegexOptions.IgnoreCase);
            if (!m.Success || !(ActiveSheet is Worksheet ws)) throw Errors.Com();
            var row = ws.Sheet.Row(int.Parse(m.Groups[1].Value));
            if (m.Groups[2].Value.ToUpperInvariant() == "TRUE") row.Expand(); else row.Collapse();
            return true;
        }

        // ---- InputBox --------------------------------------------------------------------------------------------

        /// <summary>
        /// A modal WinForms dialog (Form.Name "InputBox", TextBox "Edit", buttons "OK"/"Cancel"). Type 8 returns the Range typed
        /// (or picked on the sheet while the box is open), 1 a double, 4 a bool, otherwise the text; Cancel returns false.
        /// </summary>
        public object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            // HelpFile and HelpContextID are ignored, so no Help button is shown; Excel shows one
            // when both are given.
            int type = Errors.Missing(Type) ? 2 : Convert.ToInt32(Type);
            using (var form = new Form { Name = "InputBox", Text = Errors.Missing(Title) ? "Microsoft Excel" : Convert.ToString(Title),
                FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false,
                ClientSize = new System.Drawing.Size(320, 110), StartPosition = FormStartPosition.CenterScreen })
            {
                var label = new Label { Text = Prompt, Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(304, 36) };
                var edit = new TextBox { Name = "Edit", Location = new System.Drawing.Point(8, 46), Width = 304, Text = Errors.Missing(Default) ? "" : Convert.ToString(Default) };
                var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(156, 78) };
                var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(237, 78) };
                form.Controls.AddRange(new Control[] { label, edit, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                // Left and Top are used as screen pixels here; Excel reads them as points.
                if (!Errors.Missing(Left) && !Errors.Missing(Top))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new System.Drawing.Point(Convert.ToInt32(Left), Convert.ToInt32(Top));
                }
                object result = false;
                AppEvents_SheetSelectionChangeEventHandler picked = (sh, target) =>
                    edit.Text = target.get_Address(true, true, ReferenceStyle, target.Worksheet != ActiveSheet);
                form.FormClosing += (s, e) =>
                {
                    if (form.DialogResult != DialogResult.OK) return;
                    try { result = ReadInput(edit.Text, type); }
                    catch (Exception)
                    {
                        MessageBox.Show(form, "The reference that you typed is not valid, or you did not provide a valid reference where one was required.", "Microsoft Excel");
                        e.Cancel = true;
                    }
                };
                SheetSelectionChange += picked;
                try { form.ShowDialog(); }
                finally { SheetSelectionChange -= picked; }
                return result;
            }
        }

        private object ReadInput(string text, int type)
        {
            string t = text.Trim();
            if ((type & 8) != 0) return get_Range(ReferenceStyle == XlReferenceStyle.xlR1C1 ? ConvertFormula(t.TrimStart('='), XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1) : t.TrimStart('='));
            if ((type & 1) != 0) return double.Parse(t, CultureInfo.CurrentCulture);
            if ((type & 4) != 0) return bool.Parse(t);
            return text;
        }
    }

    /// <summary>Only the AutoCorrect option the callers switch.</summary>
    public class AutoCorrect
    {
        public bool AutoExpandListRange { get; set; } = true;
    }

    public class RecentFiles : IEnumerable
    {
        private readonly List<RecentFile> list = new List<RecentFile>();
        public int Maximum { get; set; } = 9;
        public int Count => list.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public RecentFile this[int Index] => Index >= 1 && Index <= list.Count ? list[Index - 1] : throw Errors.Com();
        public RecentFile Add(string Name)
        {
            list.RemoveAll(f => string.Equals(f.Path, Name, StringComparison.OrdinalIgnoreCase));
            var file = new RecentFile(this, Name);
            list.Insert(0, file);
            if (list.Count > Maximum) list.RemoveAt(list.Count - 1);
            return file;
        }
        internal void Remove(RecentFile f) => list.Remove(f);
        internal int IndexOf(RecentFile f) => list.IndexOf(f) + 1;
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    /// <summary>A most-recently-used entry; Name and Path are the file's full path, as Excel gives them.</summary>
    public class RecentFile
    {
        private readonly RecentFiles owner;
        internal RecentFile(RecentFiles owner, string path) { this.owner = owner; Path = path; }
        public string Name => Path;
        public string Path { get; }
        public int Index => owner.IndexOf(this);
        public void Delete() => owner.Remove(this);
    }

    public class Dialogs
    {
        private readonly Application app;
        internal Dialogs(Application app) { this.app = app; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Dialog this[XlBuiltInDialog Index] => new Dialog(app, Index);
    }

    /// <summary>
    /// A built-in dialog. Open and Save As show the WinForms file dialogs and do the job; Save saves the active book.
    /// Page setup, print and the chart wizard have no counterpart here: Show reports them as cancelled (false).
    /// </summary>
    public class Dialog
    {
        private readonly Application app;
        private readonly XlBuiltInDialog kind;
        internal Dialog(Application app, XlBuiltInDialog kind) { this.app = app; this.kind = kind; }

        public bool Show(params object[] Args)
        {
            string arg1 = Args != null && Args.Length > 0 && !Errors.Missing(Args[0]) ? Convert.ToString(Args[0]) : null;
            switch (kind)
            {
                case XlBuiltInDialog.xlDialogOpen:
                    using (var d = new OpenFileDialog { Filter = "Excel Workbook (*.xlsx;*.xlsm)|*.xlsx;*.xlsm|All files (*.*)|*.*", FileName = arg1 ?? "" })
                    {
                        if (d.ShowDialog() != DialogResult.OK) return false;
                        app.Workbooks.Open(d.FileName);
                        return true;
                    }
                case XlBuiltInDialog.xlDialogSaveAs:
                    if (app.ActiveWorkbook == null) return false;
                    using (var d = new SaveFileDialog { Filter = "Excel Workbook (*.xlsx)|*.xlsx", FileName = arg1 ?? app.ActiveWorkbook.Name })
                    {
                        if (d.ShowDialog() != DialogResult.OK) return false;
                        app.ActiveWorkbook.SaveAs(d.FileName);
                        return true;
                    }
                case XlBuiltInDialog.xlDialogSaveWorkbook:
                    if (app.ActiveWorkbook == null) return false;
                    app.ActiveWorkbook.Save();
                    return true;
                default:
                    return false;
            }
        }
    }
}
