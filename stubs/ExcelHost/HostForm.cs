// Stands in for Excel's main window: ribbon, name box, sheet grid, sheet tabs and docked task panes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class HostForm : Form, IMessageFilter
    {
        readonly HostSession session;
        readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 140 };
        readonly TextBox nameBox = new TextBox { Width = 120 };
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.CellSelect, RowHeadersWidth = 60,
        };
        readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        readonly Panel paneArea = new Panel { Dock = DockStyle.Right, Width = 320, Visible = false };
        readonly Splitter splitter = new Splitter { Dock = DockStyle.Right, Visible = false };
        readonly HashSet<ADXExcelTaskPane> shownPanes = new HashSet<ADXExcelTaskPane>();
        readonly List<Action> followers = new List<Action>();
        bool dirty = true, syncing;

        public HostForm(HostSession session)
        {
            this.session = session;
            Text = "Microsoft Excel";
            Size = new Size(1100, 750);
            KeyPreview = true;
            Win32Shim.NativeBridge.MainWindow = this;
            session.App.Hwnd = Handle.ToInt32();

            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&New", null, (s, e) => session.NewWorkbook());
            file.DropDownItems.Add("&Open...", null, (s, e) => OpenFile());
            file.DropDownItems.Add("&Save", null, (s, e) => Save(false));
            file.DropDownItems.Add("Save &As...", null, (s, e) => Save(true));
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            var menu = new MenuStrip();
            menu.Items.Add(file);

            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            bar.Controls.Add(nameBox);
            nameBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ActiveSheet?.get_Range(nameBox.Text).Select(); };

            Controls.Add(grid);
            Controls.Add(splitter);
            Controls.Add(paneArea);
            Controls.Add(sheetTabs);
            Controls.Add(bar);
            Controls.Add(ribbon);
            Controls.Add(menu);
            MainMenuStrip = menu;

            grid.SelectionChanged += (s, e) => SelectFromGrid();
            grid.CellEndEdit += (s, e) =>
                Cell(e.RowIndex + 1, e.ColumnIndex + 1).Value2 = grid[e.ColumnIndex, e.RowIndex].Value;

            Excel.Application app = session.App;
            app.SheetChange += (sh, target) => dirty = true;
            app.SheetActivate += sh => dirty = true;
            app.WorkbookActivate += wb => dirty = true;
            app.WorkbookDeactivate += wb => dirty = true;
            app.WorkbookNewSheet += (wb, sh) => dirty = true;
            app.SheetSelectionChange += (sh, target) => ShowSelection();
            ADXExcelTaskPane.HostDock = DockPane;
            Application.Idle += OnIdle;
            Application.AddMessageFilter(this);
        }

        /// <summary>A click or key outside the sheet (ribbon, task pane, dialog) may have changed cells with events off: show them again.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYUP = 0x101, WM_LBUTTONUP = 0x202;
            Control target = Control.FromHandle(m.HWnd);
            if ((m.Msg == WM_KEYUP || m.Msg == WM_LBUTTONUP) && target != grid && !grid.Contains(target))
                dirty = true;
            return false;
        }

        Excel.Worksheet ActiveSheet => session.App.ActiveSheet as Excel.Worksheet;

        Excel.Range Cell(int row, int column) => (Excel.Range)ActiveSheet.Cells[row, column];

        /// <summary>Builds the ribbon tabs, groups and controls of the loaded modules (tabs with one Id are merged).</summary>
        public void BuildRibbon()
        {
            foreach (ADXRibbonTab tab in session.RibbonTabs)
            {
                TabPage page = ribbon.TabPages[tab.Id];
                if (page == null)
                {
                    ribbon.TabPages.Add(tab.Id, tab.Caption);
                    page = ribbon.TabPages[tab.Id];
                    page.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true });
                }
                foreach (ADXRibbonGroup group in tab.Controls.OfType<ADXRibbonGroup>())
                {
                    var box = new GroupBox { Text = group.Caption, AutoSize = true, Height = 80 };
                    // Controls fill columns top-down, as in a ribbon group, so a group with many stays within the strip.
                    var flow = new FlowLayoutPanel { Location = new Point(3, 16), Size = new Size(2000, 60), FlowDirection = FlowDirection.TopDown };
                    box.Controls.Add(flow);
                    page.Controls[0].Controls.Add(box);
                    Follow(box, group);
                    foreach (object control in group.Controls)
                        flow.Controls.Add(RibbonControl(control));
                    flow.PerformLayout();
                    flow.Width = flow.Controls.Cast<Control>().Select(c => c.Right + c.Margin.Right).DefaultIfEmpty(0).Max();
                }
            }
            foreach (ADXKeyboardShortcut shortcut in session.Shortcuts)
            {
                Keys keys = ParseShortcut(shortcut.ShortcutText);
                KeyDown += (s, e) => { if (keys != Keys.None && e.KeyData == keys) { e.Handled = true; shortcut.RaiseAction(); dirty = true; } };
            }
        }

        Control RibbonControl(object control)
        {
            if (control is ADXRibbonComboBox combo)
            {
                var box = new ComboBox { Width = 140 };
                box.Items.AddRange(combo.Items.Cast<ADXRibbonItem>().Select(i => (object)i.Caption).ToArray());
                box.Text = combo.Text;
                box.SelectionChangeCommitted += (s, e) => combo.RaiseChange((string)box.SelectedItem);
                box.Leave += (s, e) => { if (box.Text != combo.Text) combo.RaiseChange(box.Text); };
                Follow(box, combo);
                // The add-in refills the items and sets the text (another quantity, a saved unit): shown when the box is not in use.
                followers.Add(() =>
                {
                    object[] items = combo.Items.Cast<ADXRibbonItem>().Select(i => (object)i.Caption).ToArray();
                    if (box.Focused || box.DroppedDown) return;
                    if (!items.SequenceEqual(box.Items.Cast<object>())) { box.Items.Clear(); box.Items.AddRange(items); }
                    if (box.Text != combo.Text) box.Text = combo.Text;
                });
                return box;
            }
            var button = (ADXRibbonButton)control;
            var check = new CheckBox { Appearance = Appearance.Button, AutoCheck = false, AutoSize = true, Text = button.Caption };
            check.Click += (s, e) => button.RaiseClick();
            Follow(check, button);
            followers.Add(() => check.Checked = button.Pressed);
            return check;
        }

        void Follow(Control shown, IADXRibbonComponent control) =>
            followers.Add(() => { shown.Visible = control.Visible; shown.Enabled = control.Enabled; });

        /// <summary>Parses shortcut texts such as "Ctrl+Shift+M" or "F5".</summary>
        public static Keys ParseShortcut(string text)
        {
            Keys keys = Keys.None;
            foreach (string part in (text ?? "").Split('+').Where(p => p.Length > 0))
            {
                string p = part.Trim();
                if (p.Equals("Ctrl", StringComparison.OrdinalIgnoreCase)) keys |= Keys.Control;
                else if (p.Equals("Shift", StringComparison.OrdinalIgnoreCase)) keys |= Keys.Shift;
                else if (p.Equals("Alt", StringComparison.OrdinalIgnoreCase)) keys |= Keys.Alt;
                else if (Enum.TryParse(char.IsDigit(p[0]) && p.Length == 1 ? "D" + p : p, true, out Keys key)) keys |= key;
                else return Keys.None;
            }
            return keys;
        }

        /// <summary>Docks a pane on the right before it is first shown; the area shows while a pane is shown.</summary>
        void DockPane(ADXExcelTaskPane pane, bool show)
        {
            if (show)
            {
                pane.TopLevel = false;
                pane.FormBorderStyle = FormBorderStyle.None;
                pane.Dock = DockStyle.Fill;
                paneArea.Controls.Add(pane);
                pane.ADXAfterTaskPaneShow += (s, e) => ShowPane(pane, true);
                pane.ADXAfterTaskPaneHide += (s, e) => ShowPane(pane, false);
            }
            else
                ShowPane(pane, false);
        }

        void ShowPane(ADXExcelTaskPane pane, bool show)
        {
            if (show)
                shownPanes.Add(pane);
            else
                shownPanes.Remove(pane);
            paneArea.Visible = splitter.Visible = shownPanes.Count > 0;
            if (show)
                pane.BringToFront();
        }

        void OnIdle(object sender, EventArgs e)
        {
            foreach (Action follow in followers)
                follow();
            if (dirty)
                ShowSheet();
        }

        /// <summary>Shows the active sheet's cells, the sheet tabs and the selection.</summary>
        void ShowSheet()
        {
            dirty = false;
            syncing = true;
            Excel.Workbook book = session.App.ActiveWorkbook;
            Text = book == null ? "Microsoft Excel" : book.Name + " - Microsoft Excel";
            int top = grid.FirstDisplayedScrollingRowIndex, left = grid.FirstDisplayedScrollingColumnIndex;
            sheetTabs.Items.Clear();
            grid.Rows.Clear();
            grid.Columns.Clear();
            if (book != null)
                foreach (object sh in book.Sheets)
                {
                    dynamic sheet = sh;
                    if (sheet.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                        continue; // Excel shows no tab for a hidden sheet
                    var item = new ToolStripButton((string)sheet.Name) { Checked = sh == session.App.ActiveSheet };
                    item.Click += (s, e) => sheet.Activate();
                    sheetTabs.Items.Add(item);
                }
            Excel.Worksheet ws = ActiveSheet;
            if (ws != null)
            {
                Excel.Range used = ws.UsedRange;
                // Only the used range plus a margin is laid out, at least 50 rows and 26 columns,
                // whereas Excel's grid reaches the sheet's last row and column; a selection beyond
                // the laid-out cells is not highlighted.
                int rows = Math.Max(50, used.Row + used.Rows.Count), cols = Math.Max(26, used.Column + used.Columns.Count);
                for (int c = 1; c <= cols; c++)
                    grid.Columns.Add("C" + c, ColumnName(c));
                grid.Rows.Add(rows);
                for (int r = 1; r <= rows; r++)
                    grid.Rows[r - 1].HeaderCell.Value = r.ToString();
                for (int r = used.Row; r < used.Row + used.Rows.Count; r++)
                    for (int c = used.Column; c < used.Column + used.Columns.Count; c++)
                        grid[c - 1, r - 1].Value = Cell(r, c).Text;
                grid.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(top, rows - 1));
                grid.FirstDisplayedScrollingColumnIndex = Math.Max(0, Math.Min(left, cols - 1));
            }
            syncing = false;
            ShowSelection();
        }

        static string ColumnName(int c) => c <= 26 ? ((char)('A' + c - 1)).ToString() : ColumnName((c - 1) / 26) + ColumnName((c - 1) % 26 + 1);

        void ShowSelection()
        {
            if (syncing || dirty || !(session.App.Selection is Excel.Range sel) || grid.Columns.Count == 0)
                return;
            syncing = true;
            nameBox.Text = sel.get_Address(false, false);
            grid.ClearSelection();
            for (int r = sel.Row; r < sel.Row + sel.Rows.Count && r <= grid.RowCount; r++)
                for (int c = sel.Column; c < sel.Column + sel.Columns.Count && c <= grid.ColumnCount; c++)
                    grid[c - 1, r - 1].Selected = true;
            syncing = false;
        }

        void SelectFromGrid()
        {
            if (syncing || ActiveSheet == null || grid.SelectedCells.Count == 0)
                return;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            Excel.Range first = Cell(cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1);
            Excel.Range last = Cell(cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1);
            syncing = true;
            ActiveSheet.get_Range(first, last).Select();
            syncing = false;
            nameBox.Text = ((Excel.Range)session.App.Selection).get_Address(false, false);
        }

        void OpenFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Excel workbooks (*.xlsx)|*.xlsx" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    session.Open(dialog.FileName);
        }

        void Save(bool saveAs)
        {
            Excel.Workbook book = session.App.ActiveWorkbook;
            if (book == null)
                return;
            if (!saveAs && book.Path != "")
            {
                book.Save();
                return;
            }
            using (var dialog = new SaveFileDialog { Filter = "Excel workbooks (*.xlsx)|*.xlsx", FileName = book.Name })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    book.SaveAs(dialog.FileName);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= OnIdle;
            Application.RemoveMessageFilter(this);
            ADXExcelTaskPane.HostDock -= DockPane;
            session.Shutdown();
            base.OnFormClosed(e);
        }
    }
}
