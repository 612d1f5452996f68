using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using AddinExpress.AddIns.Templates;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// The pane's content: what to find and what to replace it with (with their histories), the
    /// search options, the "search in" tree (workbooks and their checkable sheets), the results
    /// tree (workbook, sheet, hit) and the buttons that run the operations on both trees.
    /// </summary>
    public class FindPanel : XtraUserControl
    {
        private readonly Logic logic;
        private readonly adxRegistry reg;
        // Set while an operation runs: the Excel events it raises must not rebuild the trees.
        private bool busy;

        private ComboBoxEdit cbFind, cbReplace;
        private CheckEdit chMatchCase, chEntireCell, rbSelection;
        private CheckEdit rbValue, rbFormula, rbComment, rbHyperlink;
        private CheckEdit rbRows, rbColumns, rbSelectActive, rbSelectAll, chHighlighted;
        private TreeList tlSearchIn, tlResults;
        private SimpleButton btnFindAll, btnFindInResults, btnReplace, btnReplaceAll;
        private readonly List<SimpleButton> resultButtons = new List<SimpleButton>();

        public FindPanel(Excel._Application excelApp)
        {
            logic = new Logic(excelApp);
            // Needs AddinModule.CurrentInstance, so the add-in module is built before any panel.
            reg = new adxRegistry(AddinModule.CurrentInstance.RegistryKey);
            InitializeComponent();
        }

        /// <summary>
        /// Check edits sharing radio group index 1 or 2 act as one choice; -1 makes an independent
        /// check box. Checking "All sheets" checks every node, unchecking it changes nothing; a
        /// workbook's check is copied to its sheets. The loop copies action into a so each button's
        /// delegate keeps its own value. One control per row: the results take the remaining
        /// height, "search in" 120 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            cbFind = new ComboBoxEdit { Name = "cbFind", Dock = DockStyle.Fill };
            cbReplace = new ComboBoxEdit { Name = "cbReplace", Dock = DockStyle.Fill };
            chMatchCase = Check("chMatchCase", "Match case", -1);
            chEntireCell = Check("chEntireCell", "Entire cell", -1);
            rbSelection = Check("rbSelection", "In the selection only", -1);
            rbValue = Check("rbValue", "Values", -1);
            rbFormula = Check("rbFormula", "Formulas", -1);
            rbComment = Check("rbComment", "Comments", -1);
            rbHyperlink = Check("rbHyperlink", "Hyperlinks", -1);
            rbRows = Check("rbRows", "By rows", 1);
            rbColumns = Check("rbColumns", "By columns", 1);
            rbSelectActive = Check("rbSelectActive", "Active sheet", 2);
            rbSelectAll = Check("rbSelectAll", "All sheets", 2);
            chHighlighted = Check("chHighlighted", "Highlighted results only", -1);
            rbSelectAll.CheckedChanged += (s, e) => { if (rbSelectAll.Checked) tlSearchIn.NodesIterator.DoOperation(new CheckTreeOperation(true)); };

            tlSearchIn = Tree("tlSearchIn", "Search in");
            tlSearchIn.OptionsView.ShowCheckBoxes = true;
            tlSearchIn.AfterCheckNode += (s, e) => { foreach (TreeListNode sheet in e.Node.Nodes) sheet.Checked = e.Node.Checked; };
            tlResults = Tree("tlResults", "Address", "Type", "Value");
            tlResults.OptionsSelection.MultiSelect = true;
            tlResults.FocusedNodeChanged += new FocusedNodeChangedEventHandler(tlResults_FocusedNodeChanged);

            btnFindAll = Button("btnFindAll", "Find all", delegate { FindAll(); });
            btnFindInResults = Button("btnFindInResults", "Find in results", delegate { FindInResults(); });
            btnReplace = Button("btnReplace", "Replace", delegate { Replace(false); });
            btnReplaceAll = Button("btnReplaceAll", "Replace all", delegate { Replace(true); });
            FlowLayoutPanel actions = Flow(chHighlighted);
            foreach (ResultsListAction action in Enum.GetValues(typeof(ResultsListAction)))
            {
                ResultsListAction a = action;
                SimpleButton button = Button("btn" + action, action.ToString(), delegate { DoResultsAction(a); });
                resultButtons.Add(button);
                actions.Controls.Add(button);
            }

            table.Controls.Add(new LabelControl { Text = "Find what:" });
            table.Controls.Add(cbFind);
            table.Controls.Add(new LabelControl { Text = "Replace with:" });
            table.Controls.Add(cbReplace);
            table.Controls.Add(Flow(chMatchCase, chEntireCell, rbSelection));
            table.Controls.Add(Flow(new LabelControl { Text = "Look in:" }, rbValue, rbFormula, rbComment, rbHyperlink));
            table.Controls.Add(Flow(new LabelControl { Text = "Search:" }, rbRows, rbColumns, rbSelectActive, rbSelectAll));
            table.Controls.Add(tlSearchIn);
            table.Controls.Add(Flow(btnFindAll, btnFindInResults, btnReplace, btnReplaceAll));
            table.Controls.Add(tlResults);
            table.Controls.Add(actions);
            table.RowCount = table.Controls.Count;
            for (int i = 0; i < table.RowCount; i++)
                table.RowStyles.Add(table.GetControlFromPosition(0, i) == tlResults ? new RowStyle(SizeType.Percent, 100)
                    : table.GetControlFromPosition(0, i) == tlSearchIn ? new RowStyle(SizeType.Absolute, 120) : new RowStyle(SizeType.AutoSize));
            Controls.Add(table);
            // A short pane scrolls rather than squeezing the results.
            AutoScroll = true;
            AutoScrollMinSize = new Size(0, 720);
            Name = "FindPanel";
        }

        private static CheckEdit Check(string name, string caption, int radioGroup)
        {
            CheckEdit check = new CheckEdit { Name = name, AutoSize = true };
            check.Properties.Caption = caption;
            check.Properties.RadioGroupIndex = radioGroup;
            return check;
        }

        private static SimpleButton Button(string name, string text, EventHandler click)
        {
            SimpleButton button = new SimpleButton { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static FlowLayoutPanel Flow(params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            flow.Controls.AddRange(controls);
            return flow;
        }

        private static TreeList Tree(string name, params string[] captions)
        {
            TreeList tree = new TreeList { Name = name, Dock = DockStyle.Fill };
            foreach (string caption in captions)
                tree.Columns.AddVisible(caption);
            tree.OptionsBehavior.Editable = false;
            return tree;
        }

        internal void SettingsLoad()
        {
            cbFind.Properties.Items.Clear();
            cbReplace.Properties.Items.Clear();
            if (reg.ListFind != null) cbFind.Properties.Items.AddRange(reg.ListFind);
            if (reg.ListReplace != null) cbReplace.Properties.Items.AddRange(reg.ListReplace);
            // The edit text is restored apart from the history, so it need not be one of its
            // items.
            cbFind.Text = reg.edFindText;
            cbReplace.Text = reg.edReplaceText;
            chMatchCase.Checked = reg.chMatchCase;
            chEntireCell.Checked = reg.chEntireCell;
            rbSelection.Checked = reg.rbSelection;
            rbValue.Checked = reg.rbValue;
            rbFormula.Checked = reg.rbFormula;
            rbComment.Checked = reg.rbComment;
            rbHyperlink.Checked = reg.rbHyperlink;
            // Radio partners uncheck each other, so when both stored values are true the one set
            // last wins, and checking "All sheets" checks the whole tree.
            rbColumns.Checked = reg.rbColumns;
            rbRows.Checked = reg.rbRows;
            rbSelectAll.Checked = reg.rbSelectAll;
            rbSelectActive.Checked = reg.rbSelectActive;
        }

        internal void SettingsSave()
        {
            reg.ListFind = ItemsOf(cbFind);
            reg.ListReplace = ItemsOf(cbReplace);
            reg.edFindText = cbFind.Text;
            reg.edReplaceText = cbReplace.Text;
            reg.chMatchCase = chMatchCase.Checked;
            reg.chEntireCell = chEntireCell.Checked;
            reg.rbSelection = rbSelection.Checked;
            reg.rbValue = rbValue.Checked;
            reg.rbFormula = rbFormula.Checked;
            reg.rbComment = rbComment.Checked;
            reg.rbHyperlink = rbHyperlink.Checked;
            reg.rbRows = rbRows.Checked;
            reg.rbColumns = rbColumns.Checked;
            reg.rbSelectAll = rbSelectAll.Checked;
            reg.rbSelectActive = rbSelectActive.Checked;
        }

        private static string[] ItemsOf(ComboBoxEdit combo)
        {
            string[] items = new string[combo.Properties.Items.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = combo.Properties.Items[i].ToString();
            return items;
        }

        /// <summary>The text goes first in the combo's history.</summary>
        private static void AddHistory(ComboBoxEdit combo)
        {
            string text = combo.Text;
            // Removed then put first, so a repeat moves to the top without a duplicate: ["x",
            // "abc"] and "abc" give ["abc", "x"].
            if (combo.Properties.Items.Contains(text))
                combo.Properties.Items.Remove(text);
            combo.Properties.Items.Insert(0, text);
            combo.Text = text;
        }

        /// <summary>
        /// Rebuilds the workbooks and their sheets; the sheets that were checked stay checked, and
        /// with "All sheets" every sheet is.
        /// </summary>
        internal void BuildSearchInTree()
        {
            // Run rebuilds once the operation ends, so a rebuild requested during it is skipped.
            if (busy) return;
            // Checked sheets are read before the nodes are cleared; keys join the book and sheet
            // names directly, as "Book1.xlsxSheet1".
            ScanCheckOperation checkedSheets = new ScanCheckOperation(true);
            tlSearchIn.NodesIterator.DoOperation(checkedSheets);
            tlSearchIn.BeginUpdate();
            try
            {
                tlSearchIn.ClearNodes();
                foreach (Excel._Workbook book in logic.ExcelApp.Workbooks)
                {
                    TreeListNode bookNode = tlSearchIn.AppendNode(new object[] { book.Name }, null);
                    // Worksheets leaves out chart sheets, so they are never listed.
                    foreach (object sheet in book.Worksheets)
                    {
                        string sheetName = ((Excel._Worksheet)sheet).Name;
                        TreeListNode sheetNode = tlSearchIn.AppendNode(new object[] { sheetName }, bookNode);
                        sheetNode.Checked = rbSelectAll.Checked || checkedSheets.chList.Contains(book.Name + sheetName);
                    }
                    bookNode.Expanded = true;
                }
            }
            finally
            {
                tlSearchIn.EndUpdate();
            }
        }

        /// <summary>Focuses the active sheet in the "search in" tree; with "Active sheet" the check moves to it.</summary>
        internal void SyncronizeSearchTreeSelection(string AWorkBookName, string AWorkSheetName)
        {
            if (busy) return;
            tlSearchIn.NodesIterator.DoOperation(new SyncActiveSelectionOperation(AWorkBookName, AWorkSheetName, rbSelectActive.Checked));
        }

        /// <summary>The buttons that work on results are enabled only when there are results.</summary>
        internal void InitializeControls()
        {
            bool hasResults = tlResults.Nodes.Count > 0;
            btnFindInResults.Enabled = hasResults;
            btnReplace.Enabled = hasResults;
            btnReplaceAll.Enabled = hasResults;
            foreach (SimpleButton button in resultButtons)
                button.Enabled = hasResults;
        }

        /// <summary>Enables or disables the control and all the controls in it (while Excel edits a cell).</summary>
        internal void EnableControl(Control control, bool enabled)
        {
            foreach (Control child in control.Controls)
                EnableControl(child, enabled);
            // The panel itself stays enabled; re-enabling ends in InitializeControls so the result
            // buttons stay off while there are no results.
            if (control != this)
                control.Enabled = enabled;
            if (enabled && control == this)
                InitializeControls();
        }

        private void SetSearchOptions()
        {
            logic.MaskString = cbFind.Text;
            logic.MatchCase = chMatchCase.Checked;
            logic.MatchByte = chEntireCell.Checked;
            logic.LookAt = chEntireCell.Checked ? Excel.XlLookAt.xlWhole : Excel.XlLookAt.xlPart;
            logic.Order = rbColumns.Checked ? Excel.XlSearchOrder.xlByColumns : Excel.XlSearchOrder.xlByRows;
            logic.SearchInSelection = rbSelection.Checked;
            // The looked-in kinds combine as flags: Values and Comments give Value | Comment; none
            // checked gives None.
            logic.FindLoc = (rbValue.Checked ? FindLocation.Value : FindLocation.None) | (rbFormula.Checked ? FindLocation.Formula : FindLocation.None)
                | (rbComment.Checked ? FindLocation.Comment : FindLocation.None) | (rbHyperlink.Checked ? FindLocation.Hyperlink : FindLocation.None);
        }

        /// <summary>
        /// Runs an operation through the progress form with Logic.progressArgs set; an error is
        /// shown and gives false. The "search in" tree is brought up to date afterwards.
        /// </summary>
        private bool Run(string text, bool showProgress, ProgressMethod job)
        {
            // Excel events raised by the job then skip rebuilding the trees.
            busy = true;
            try
            {
                ProgressForm.DialogExecuteThread(delegate(ProgressValueArgs e)
                {
                    logic.progressArgs = e;
                    e.Text = text;
                    job(e);
                }, showProgress, null);
                return true;
            }
            catch (Exception ex)
            {
                // The error is shown here; the caller sees false and builds no results.
                XtraMessageBox.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // busy is cleared first, or BuildSearchInTree would return at once; this runs
                // after errors too.
                busy = false;
                BuildSearchInTree();
                InitializeControls();
            }
        }

        /// <summary>Finds the mask in the checked sheets (or their selections) and lists the hits.</summary>
        private void FindAll()
        {
            // An empty mask does nothing, not even touch the history.
            if (cbFind.Text == string.Empty) return;
            AddHistory(cbFind);
            SetSearchOptions();
            // Earlier hits are dropped so a new search does not add to them.
            logic.ClearResults();
            if (!Run(rbSelection.Checked ? Consts.msgSearchInSelection : Consts.msgSearchAll, true,
                delegate { tlSearchIn.NodesIterator.DoOperation(new ScanTreeOperation(logic)); }))
                return;
            BuildResultsTree();
            if (logic.Results.Count == 0)
                XtraMessageBox.Show(Consts.msgNotFound, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Fills the results tree from Logic.Results: workbook, sheet, then address, kind and value of each hit.</summary>
        internal void BuildResultsTree()
        {
            // Focus moves while nodes are cleared and added; busy keeps those changes from
            // selecting cells in Excel.
            busy = true;
            tlResults.BeginUpdate();
            try
            {
                tlResults.ClearNodes();
                Hashtable parents = new Hashtable();
                foreach (SearchResult result in logic.Results)
                {
                    TreeListNode book = parents[result.BookName] as TreeListNode;
                    if (book == null)
                        parents[result.BookName] = book = tlResults.AppendNode(new object[] { result.BookName, null, null }, null);
                    // Excel sheet names cannot contain "]", so a key such as "Book1.xlsx]Sheet1"
                    // names one sheet of one book.
                    string sheetKey = result.BookName + "]" + result.SheetName;
                    TreeListNode sheet = parents[sheetKey] as TreeListNode;
                    if (sheet == null)
                        parents[sheetKey] = sheet = tlResults.AppendNode(new object[] { result.SheetName, null, null }, book);
                    // A null value shows as an empty string.
                    tlResults.AppendNode(new object[] { result.Address, result.Located, Convert.ToString(result.Value) }, sheet);
                }
                tlResults.ExpandAll();
            }
            finally
            {
                tlResults.EndUpdate();
                busy = false;
            }
            InitializeControls();
        }

        /// <summary>Keeps only the hits whose kind is looked in and whose text holds the mask.</summary>
        private void FindInResults()
        {
            if (cbFind.Text == string.Empty) return;
            AddHistory(cbFind);
            SetSearchOptions();
            FindInResultsOperation operation = new FindInResultsOperation(logic);
            tlResults.NodesIterator.DoOperation(operation);
            // Nodes are deleted only after the walk, and a sheet or workbook left with no hits
            // goes with them.
            foreach (TreeListNode node in operation.NodesToDelete)
            {
                TreeListNode sheet = node.ParentNode;
                tlResults.DeleteNode(node);
                if (sheet.Nodes.Count == 0)
                {
                    TreeListNode book = sheet.ParentNode;
                    tlResults.DeleteNode(sheet);
                    if (book.Nodes.Count == 0)
                        tlResults.DeleteNode(book);
                }
            }
            InitializeControls();
        }

        /// <summary>Replaces the mask of the last search in all hits or in the highlighted ones.</summary>
        private void Replace(bool replaceAll)
        {
            // Replaces the mask and match options of the last search, not the current text in the
            // find box.
            AddHistory(cbReplace);
            Run(replaceAll ? Consts.msgReplaceAll : Consts.msgReplaceSelected, false, delegate
            {
                tlResults.NodesIterator.DoOperation(new ReplaceResultsOperation(logic, logic.MaskString, cbReplace.Text, logic.MatchCase, logic.MatchByte, replaceAll));
            });
        }

        private void DoResultsAction(ResultsListAction action)
        {
            Run(string.Empty, false, delegate
            {
                // With "Highlighted results only" off, the action applies to every result.
                tlResults.NodesIterator.DoOperation(new ResultsListOperation(logic, action, !chHighlighted.Checked));
            });
        }

        /// <summary>A hit that gets the focus is shown in Excel.</summary>
        private void tlResults_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Only hits, at level 2 under workbook (0) and sheet (1), select a range.
            if (busy || e.Node == null || e.Node.Level != 2) return;
            logic.SelectRange(tlResults, e.Node.ParentNode.ParentNode.GetValue(0).ToString(), e.Node.ParentNode.GetValue(0).ToString(), e.Node.GetValue(0).ToString());
        }
    }
}
