/*
 * Implements the Excel task pane that finds near-duplicate text in a worksheet range and lets the
 * user correct it in place. A search reads the range's cell values into a flat item list
 * (GetInfo), pairs items whose length difference and edit distance stay within the configured
 * limit (DoSearch), stores the pairs as groups in a two-level store tree, and mirrors that tree
 * into the visible tree list (UpdateTree). The user picks a right value for a group or item
 * (DoSetRightValues) and writes it back to the cells (ApplyChangeNode), with undo and export to a
 * worksheet or a text file. Store entries reach their tree rows through TreeObject, and rows reach
 * their store entries through Tag. The Enable* properties switch the pane between search mode and
 * results mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Core;

using AddinExpress.MSO;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

using System.ComponentModel;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.Templates;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Handler;

namespace AddinExpress.FuzzyDuplicateFinder
{
    [ComVisible(false)]
    [ProgId("FuzzyDuplicateFinder.xlFinderTaskPane")]
    public partial class xlFinderTaskPane : ADXExcelTaskPane
    {
        /// <summary>
        /// Each access reads AddinModule.CurrentInstance again, so the pane keeps no copy of the
        /// module.
        /// </summary>
        internal AddinModule module {
            get { return AddinModule.CurrentInstance; }
        }

        /// <summary>
        /// Column indices into the tree list: 0 holds a cell's current text, 1 the chosen right
        /// value and 3 the cell address. GetValue and SetValue use these throughout.
        /// </summary>
        const int ciRightValue = 1;
        const int ciCurrentValue = 0;
        const int ciAction = 2;
        const int ciAddress = 3;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Flat list of SearchItem entries collected from the searched cells. DoSearch compares
        /// every pair in it, and it is cleared before each new search and after a canceled one.
        /// </summary>
        private SearchItems fItems;

        /// <summary>
        /// Filled lazily by the ExcelApp getter. The ExcelApp setter releases the old reference.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application excelApp;
        private AddinExpress.AddIns.Templates.TaskPaneTemplate xlTaskPaneTemplate;
        DevExpress.XtraEditors.PanelControl panelControl1;
        private PopupMenu treeMenu;

        /// <summary>
        /// The setter releases the previous Workbooks reference before storing the new one.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbooks excelWorkBooks;

        //For TreeList
        FuzzyFinderTreeList treeList;
        /// <summary>
        /// Holds the range address without any sheet prefix, in the form shown in the range editor.
        /// </summary>
        private string fUsedRangeAddress = string.Empty;

        FinderParamStore fuzzyParams;
        BarItemActions itemActions;

        /// <summary>
        /// Root of the result tree. Its Nodes are the duplicate groups, and each group's Nodes are
        /// the matched items. Each entry is linked to its visible row through TreeObject.
        /// </summary>
        TreeListStore treeListStore;

        /// <summary>
        /// Follows the value last given to EnableSearch, so it is true while the pane is in search
        /// mode.
        /// </summary>
        private bool selectionChangeConnected;

        internal bool SelectionChangeConnected {
            get { return selectionChangeConnected;}
        }

        private DevExpress.XtraEditors.LabelControl lbUsedRange;
        private DevExpress.XtraEditors.ButtonEdit ebUsedRange;
        private DevExpress.XtraEditors.PanelControl panelControl2;

        internal BarItemActions ItemActions {
            get { return itemActions; }
        }

        internal Microsoft.Office.Interop.Excel.Application ExcelApp {
            get {
                // The application object is fetched from the module on first use. Assigning a
                // value releases the previous COM reference first, which is why Dispose assigns
                // null.
                if(excelApp == null){
                    excelApp = module.ExcelApp.Application;
                }
                return excelApp;
            }
            set {
                if (excelApp != null) {
                    adxUtils.ReleaseComObject(excelApp);
                }
                excelApp = value;
            }
        }

        internal Microsoft.Office.Interop.Excel.Workbooks ExcelWorkBooks {
            get { return excelWorkBooks; }
            set {
                if (excelWorkBooks != null) {
                    adxUtils.ReleaseComObject(excelWorkBooks);
                }
                excelWorkBooks = value;
            }
        }

        internal string UsedRangeAddress {
            get { return fUsedRangeAddress; }
            set {
                fUsedRangeAddress = value;
                //local address
                int dPos = fUsedRangeAddress.IndexOf('!');
                if (dPos > 0) {
                    fUsedRangeAddress = fUsedRangeAddress.Remove(0, dPos + 1);
                }
                // Writing the editor text keeps the visible box in step with the stripped address.
                ebUsedRange.Text = fUsedRangeAddress;
            }
        }

        /// <summary>
        /// A value of 0 means the screen density has not been read yet; PixelsPerInch fills it on
        /// first access. fScaleUpdated limits UpdateScale to one resize, and fDPIratio stays 1.0
        /// until UpdateScale computes it.
        /// </summary>
        private int fPixelsPerInch = 0;
        private bool fScaleUpdated = false;
        private int fMinSizeOfTaskPane = Consts.minWidthOfTaskPane;
        private double fDPIratio = 1.0;
        private DevExpress.XtraEditors.PanelControl panelSearch;
        private DevExpress.XtraEditors.SimpleButton btnSearchTypos;
        internal DevExpress.XtraEditors.SpinEdit spMinLength;
        private DevExpress.XtraEditors.LabelControl lbMinLength;
        internal DevExpress.XtraEditors.ComboBoxEdit cbDelimiters;
        internal DevExpress.XtraEditors.CheckEdit checkSplitCell;
        private DevExpress.XtraEditors.LabelControl lbDelimiters;
        internal DevExpress.XtraEditors.SpinEdit spMaxNumberDiff;
        private DevExpress.XtraEditors.LabelControl lbMaxNumberDiff;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        internal DevExpress.XtraEditors.CheckEdit checkMatchCase;
        private DevExpress.XtraEditors.DropDownButton btnNewSearch;
        private DevExpress.XtraEditors.SimpleButton btnExportAll;
        private DevExpress.XtraEditors.SimpleButton btnUndoChanges;
        private DevExpress.XtraEditors.SimpleButton btnApplyChanges;

        internal bool EnableSearch {
            // The getter reports the search button's state. The setter turns search mode on (true)
            // or results mode on (false).
            get { return btnSearchTypos.Enabled; }
            set {
                foreach (Control c in panelSearch.Controls)
                {
                    // The delimiter label and box depend on both the mode and the split-cell
                    // checkbox. In search mode they stay disabled while splitting is off.
                    if (c == cbDelimiters || c == lbDelimiters)
                    {
                        c.Enabled = value && checkSplitCell.Checked;
                    }
                    else
                    {
                        c.Enabled = value;
                    }
                }
                // These controls work the opposite way: match case and New Search can be used only
                // in results mode. In results mode the range editor also becomes read-only and its
                // picker button is disabled.
                checkMatchCase.Enabled = !value;
                ebUsedRange.Properties.ReadOnly = !value;
                ebUsedRange.Properties.Buttons[0].Enabled = value;
                btnNewSearch.Enabled = !value;
                this.selectionChangeConnected = value;
            }
        }

        internal bool EnableApply {
            get { return btnApplyChanges.Enabled; }
            set {
                // Nothing happens unless the state actually changes. Enabling apply always
                // disables undo, which in turn clears the Applied flags of every group through
                // EnableUndo.
                if (btnApplyChanges.Enabled != value) {
                    btnApplyChanges.Enabled = value;
                    if (value) {
                        EnableUndo = false;
                    }
                }
            }
        }

        internal bool EnableExport {
            get { return btnExportAll.Enabled; }
            set {
                // The button is written only when its state differs from the requested one.
                if (btnExportAll.Enabled != value) {
                    btnExportAll.Enabled = value;
                }
            }
        }

        internal bool EnableUndo {
            get { return btnUndoChanges.Enabled; }
            set
            {
                if (btnUndoChanges.Enabled != value)
                {
                    btnUndoChanges.Enabled = value;
                    // A real change from enabled to disabled clears Applied on every top-level
                    // group store. DoUndoChangesAll then skips those groups until something is
                    // applied again.
                    if (!value) {
                        foreach (TreeListStore t in treeListStore.Nodes) {
                            t.Applied = false;
                        }
                    }
                }
            }
        }

        internal int PixelsPerInch {
            get {
                if(fPixelsPerInch == 0)
                {
                    // Reads the horizontal logical pixels per inch of the pane's device context
                    // once. The result is cached in fPixelsPerInch.
                    fPixelsPerInch = WinAPI.GetDeviceCaps(WinAPI.GetDC(this.Handle), (int)WinAPI.DeviceCap.LOGPIXELSX);
                }
                return fPixelsPerInch;
            }
        }

        internal double DPIratio {
            get { return fDPIratio; }
        }

        internal int MinSizeOfTaskPane {
            get
            {
                // At non-normal density the base minimum width is scaled by DPIratio. For example,
                // a base of 200 with a ratio of 1.5 gives 300. Until UpdateScale sets the ratio it
                // is 1.0, so the base width comes back unchanged.
                if (this.PixelsPerInch != Consts.PixelsPerInchNormal)
                {
                    fMinSizeOfTaskPane = (int)System.Math.Round(Consts.minWidthOfTaskPane * this.DPIratio, 0);
                }
                return fMinSizeOfTaskPane;
            }
        }

        internal FinderParamStore FuzzyParams {
            get { return fuzzyParams; }
        }
        

        public xlFinderTaskPane()
        {
            // InitializeComponent must run first, because DoOfficeColorSchemeChanged below sets
            // lbUsedRange and the tree list is added to the template's inner panel created there.
            InitializeComponent();

            fuzzyParams = new FinderParamStore(this);
            treeList = new FuzzyFinderTreeList(this);
            xlTaskPaneTemplate.InnerPanel.Controls.Add(treeList);
            DoOfficeColorSchemeChanged(module.OfficeColorScheme);

            treeList.BringToFront();
            itemActions = new BarItemActions();

            // The template's About, Help, Support, Activate and Logo buttons are routed to the
            // matching handlers of this pane.
            xlTaskPaneTemplate.AdxAboutClick += new TaskPaneTemplate.ClickEventHandler(this.OnTaskPaneAboutClick);
            xlTaskPaneTemplate.AdxHelpClick += new TaskPaneTemplate.ClickEventHandler(this.OnTaskPaneHelpClick);
            xlTaskPaneTemplate.AdxSupportClick += new TaskPaneTemplate.ClickEventHandler(this.OnTaskPaneSupportClick);
            xlTaskPaneTemplate.AdxActivateClick += new TaskPaneTemplate.ClickEventHandler(this.OnTaskPaneActivateClick);
            xlTaskPaneTemplate.AdxLogoClick += new TaskPaneTemplate.ClickEventHandler(this.OnTaskPaneLogoClick);

            module.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(OnOfficeColorSchemeChanged);
            // The item list and the root store, which has no parent, empty text and no value, are
            // created here. Dispose uses both without null checks.
            fItems = new SearchItems(true);
            treeListStore = new TreeListStore(null, string.Empty, null);
        }


        protected override void Dispose(bool disposing)
        {
            // The owned helpers are disposed before the COM references are released. Each of them
            // is assumed to have been created by the constructor.
            treeListStore.Dispose();
            fItems.Dispose();
            itemActions.Dispose();
            if (treeList != null)
            {
                treeList.Dispose();
                treeList = null;
            }
            fuzzyParams.Dispose();
            // Assigning null goes through the setters, which call adxUtils.ReleaseComObject on the
            // held references.
            ExcelWorkBooks = null;
            ExcelApp = null;

            // Designer components are disposed only when Dispose is called from code.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnOfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            // The pane's label is recolored, and the module is also asked to change its skin style
            // to match the new scheme.
            this.DoOfficeColorSchemeChanged(theme);
            module.ChangeSkinStyle(theme);
        }

        private void OnBarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each bar item carries a BarItemKind in its Tag, set by BarAddItem. The focused tree
            // node is passed as the sender, so node-based actions act on it.
            this.DoAction(treeList.FocusedNode, (BarItemKind)e.Item.Tag);
        }

        private void OnSplitCellCheckedChanged(object sender, EventArgs e)
        {
            // The delimiter label and box are usable only while splitting cells is checked.
            lbDelimiters.Enabled = (sender as CheckEdit).Checked;
            cbDelimiters.Enabled = (sender as CheckEdit).Checked;
        }

        private void OnBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            // When the finder is enabled, visibility follows the saved pressed state of the finder
            // button and the pane is reset for a new search. Otherwise the pane stays hidden.
            this.Text = Consts.ProductNameShort + Consts.ProductHostNameShort;
            if (module.enableFinder) {
                this.Visible = module.Settings.btnFinderPressed;
                this.DoNewSearch();
            } else {
                this.Visible = false;
            }
        }

        private void OnTaskPaneActivated(object sender, EventArgs e)
        {
            // Posts WParam 1 to the pane itself, so the minimum-width check in
            // OnTaskPanePostMessage runs after the activation has been handled.
            this.ADXPostMessage((IntPtr)1, IntPtr.Zero);
        }

        private void OnTaskPanePostMessage(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // Only WParam 1 is acted on. A pane narrower than MinSizeOfTaskPane is widened to that
            // width, and its height is kept.
            if (e.WParam == (IntPtr)1) {
                Size s = this.ClientSize;
                if (s.Width < this.MinSizeOfTaskPane) {
                    this.ClientSize = new Size(this.MinSizeOfTaskPane, this.ClientSize.Height);
                }
            }
        }

        private void OnTaskPaneCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            // Closing the pane goes through module.HideFinder instead of only hiding this control.
            module.HideFinder(true);
        }

        private void OnTaskPaneSplitterMove(object sender, ADXSplitterMoveEventArgs e)
        {
            Size s = e.NewRegionSize;
            // A move is refused when it would leave the pane below the minimum width. Any move
            // that makes the pane wider than it is now is allowed, even if it stays below the
            // minimum. For example, with the minimum at 200 and the pane at 150, dragging to 180
            // is allowed and dragging to 120 is refused.
            if (s.Width < this.MinSizeOfTaskPane) {
                e.Cancel = true;
            }
            if (e.NewRegionSize.Width - this.Width > 0) {
                e.Cancel = false;
            }
        }

        private void OnTaskPaneLogoClick(object sender, EventArgs e)
        {
            // Opens the product home page through the shell.
            System.Diagnostics.Process.Start(Consts.ProductHomePage);
        }

        private void OnTaskPaneSupportClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                // Builds a support mail link for the product and opens it through the shell. The
                // thread info object is disposed afterwards.
                System.Diagnostics.Process.Start(info.GenerateSupportMail(Consts.ProductName, false));
            }
        }

        private void OnTaskPaneActivateClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                // The product name, the help file's path in the application directory and the host
                // name are passed to Method2. A true result hides the activate button.
                string appDir = Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(Consts.HelpFile));

                if (info.AppObject.Method2(Consts.ProductName, appDir, "Excel"))
                {
                    this.xlTaskPaneTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private void OnTaskPaneHelpClick(object sender, EventArgs e)
        {
            // Opens the help collection file from the application directory at its how-to page.
            adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(Consts.CollectionHelpFile)),"./fdf/howto.html");
        }

        private void OnTaskPaneAboutClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                // When the about form returns Abort, the finder is hidden through
                // HideFinder(false).
                if (info.ShowAboutForm(module, false) == DialogResult.Abort)
                {
                    module.HideFinder(false);
                }
            }
        }

        private void OnAnyButtonClick(object sender, EventArgs e)
        {
            BarItemKind act = BarItemKind.mkNone;

            // Simple buttons carry their BarItemKind in Tag, set in InitControls. Any other sender
            // stays at mkNone, which matches no case in DoAction. The sender passed on is null, so
            // mkSetAsRightValue does nothing when started from a button.
            if(sender is DevExpress.XtraEditors.SimpleButton){
                act = (BarItemKind)(sender as DevExpress.XtraEditors.SimpleButton).Tag;
            }

            this.DoAction(null, act);
        }

        private void OnUsedRangeEditButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Every window in the pane is disabled while Excel's input box is open. The finally
            // block enables them again, even if the call throws.
            this.EnableControl(this, false);
            try
            {
                // Type 8 asks Excel for a range reference. Cancel returns a Boolean instead, which
                // fails the Range test below, so the old address is kept.
                object sel = ExcelApp.InputBox(Consts.msgPromptSelectionRange, Consts.ProductName, fUsedRangeAddress, 100, 100, Type.Missing, Type.Missing, 8);

                if (sel is Excel.Range) {
                    // The picked range's local absolute address, including the external part, goes
                    // through the setter, which strips the sheet name. The range is then selected
                    // in Excel and released.
                    UsedRangeAddress = (sel as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true, null);
                    (sel as Excel.Range).Select();
                    adxUtils.ReleaseComObject(sel);
                }
            }
            finally
            {
                this.EnableControl(this, true);
            }
        }

        private void OnUsedRangeEditValueChanged(object sender, EventArgs e)
        {
            // Text typed into the editor is stored as the address directly, without the '!'
            // stripping that the UsedRangeAddress setter performs.
            fUsedRangeAddress = (sender as DevExpress.XtraEditors.ButtonEdit).Text;
        }

        private void OnMaxNumberSpinKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Up and Down keys reach the spin editor. Every other key is marked handled,
            // so the value cannot be typed in.
            if(e.KeyCode != Keys.Up && e.KeyCode != Keys.Down){
                e.Handled = true;
            }
        }

        private void OnExcelSheetActivate(object Sh)
        {
            // Activating a sheet, a workbook or an opened workbook refreshes the address from the
            // current selection.
            UpdateUsedRange();
        }

        private void OnExcelSheetDeactivate(object Sh)
        {
            UpdateUsedRange();
        }

        private void OnExcelWorkbookActivate(Excel.Workbook Wb)
        {
            UpdateUsedRange();
        }

        private void OnExcelSheetSelectionChange(object Sh, Excel.Range Target)
        {
            // The changed selection is used directly as Target. The setter strips its sheet
            // prefix.
            UsedRangeAddress = Target.get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true, null);
        }

        private void OnExcelWorkbookOpen(Excel.Workbook Wb)
        {
            UpdateUsedRange();
        }

        private void OnExcelBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {
            // The pane's windows stay disabled while Excel is in cell edit mode.
            // OnExcelAfterCellEdit enables them again.
            this.EnableControl(this, false);
        }

        private void OnExcelAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {
            this.EnableControl(this, true);
        }

        protected override void WndProc(ref Message m)
        {
            // This one window message is consumed with a zero result and never reaches the base
            // handler. All other messages pass through.
            if(m.Msg == 0x020A)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        private void DoOfficeColorSchemeChanged(OfficeColorScheme theme)
        {
            // Silver gets a black label; every other scheme gets a white one.
            if(theme == OfficeColorScheme.Silver)
            {
                lbUsedRange.ForeColor = Color.Black;
            }
            else
            {
                lbUsedRange.ForeColor = Color.White;
            }
        }

        internal bool IsMergedCells(Excel.Range range)
        {
            // A null range counts as merged. So does any MergeCells value that is not a Boolean,
            // such as the value Excel gives for a partly merged range.
            bool value = true;
            if (range != null) {
                object merged = range.MergeCells;
                if (merged is Boolean) {
                    value = (bool)merged;
                }
            }

            return value;
        }

        internal Excel.Range GetUsedRange(Excel.Range xlSelection)
        {
            // Narrows the selection to the cells worth reading, and the caller must release the
            // result. A multi-cell or multi-area selection is intersected with the active sheet's
            // used range; if the intersection is empty or throws, the result is null. A single
            // cell instead gives the used part of the active cell's column. For example, an active
            // cell at C5 with a used range of A1:F20 gives C1:C20.
            Excel.Range xlResult = null;
            if (xlSelection != null) {
                Excel.Areas xlAreas = xlSelection.Areas;
                Excel.Application xlApp = xlSelection.Application;
                Excel.Range xlRows = xlSelection.Rows;
                Excel.Range xlColumns = xlSelection.Columns;
                Excel.Worksheet xlSheet = xlApp.ActiveSheet as Excel.Worksheet;
                if (xlRows.Count > 1 || xlColumns.Count > 1 || xlAreas.Count > 1) {
                    try
                    {
                        xlResult = xlApp.Intersect(xlSheet.UsedRange, xlSelection, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch
                    {
                    }
                }
                else {
                    Excel.Range xlCell = xlApp.ActiveCell;
                    try
                    {
                        xlResult = xlApp.Intersect(xlSheet.UsedRange, xlCell.EntireColumn, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch
                    {
                        // If the column intersection throws, the whole used range is searched
                        // instead.
                        xlResult = xlSheet.UsedRange;
                    }
                    adxUtils.ReleaseComObject(xlCell);
                }
                // Every intermediate COM object is released here. Only the returned range is left
                // for the caller.
                adxUtils.ReleaseComObject(xlAreas);
                adxUtils.ReleaseComObject(xlSheet);
                adxUtils.ReleaseComObject(xlColumns);
                adxUtils.ReleaseComObject(xlRows);
                adxUtils.ReleaseComObject(xlApp);
            }
            return xlResult;
        }

        internal void UpdateUsedRange()
        {
            // The selection may not be a range at all, for example a chart or a shape. In that
            // case the address is left unchanged.
            Excel.Range xlSelection = ExcelApp.Selection as Excel.Range;
            if(xlSelection != null)
            {
                //local address
                UsedRangeAddress = xlSelection.get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true, null);
                adxUtils.ReleaseComObject(xlSelection);
            }
        }

        //Find typos
        internal void DoFindTypos()
        {
            // The search requires an open workbook. Without one, the user is told and no state is
            // touched.
            if(!module.IsOpenWBExists())
            {
                XtraMessageBox.Show(Consts.msgWrongSheet, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Old items and tree rows are cleared up front, so a run that stops early leaves an
            // empty result.
            Utils.UpdateParam(ExcelApp);
            fItems.Clear();
            treeList.ClearNodes();

            Excel.Range xlRange = null;
            // A blank address skips parsing. xlRange then stays null, which leads to the
            // wrong-range message below.
            if (UsedRangeAddress.Trim() != string.Empty)
            {
                try
                {
                    string dAddress = UsedRangeAddress;

                    // An address written in R1C1 style is converted to absolute A1 before
                    // get_Range, which expects A1 text. The conversion runs only when
                    // module.ExcelUtils exists.
                    if (ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlR1C1 && module.ExcelUtils != null)
                    {
                        dAddress = module.ExcelUtils.ConvertFormulaLocal(dAddress, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, Excel.XlReferenceType.xlAbsolute, Type.Missing);
                    }
                    xlRange = ExcelApp.get_Range(dAddress, Type.Missing);
                }
                catch
                {
                    // If the address cannot be parsed, the invalid-range message is shown. xlRange
                    // stays null, so the wrong-range message below is shown as well.
                    XtraMessageBox.Show(Consts.msgInvalidRange, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            if (xlRange != null) {
                Excel.Range xlUsedRange = GetUsedRange(xlRange);
                bool searchAll = true;
                // If the used range carries a filter, the user decides whether to go on. Answering
                // No ends the run with nothing shown.
                Excel.Range xlFilterRange = adxRangeUtils.GetFilterRange(xlUsedRange, true, true);
                if (xlFilterRange != null) {
                    searchAll = XtraMessageBox.Show(Consts.msgFilterExists, Consts.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes;
                    adxUtils.ReleaseComObject(xlFilterRange);
                }
                if (searchAll) {
                    ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
                    // The range must have more than one cell. GetInfo returns true for any
                    // non-null range, so the "no string" message appears for a single cell or an
                    // empty intersection.
                    if (xlUsedRange != null && xlUsedRange.Count > 1 && GetInfo(xlUsedRange)) {
                        xlUsedRange.Select();
                        // At least two items are needed to form a pair.
                        if (fItems.Count > 1)
                        {
                            bool canceled = false;
                            // The search and then the tree fill each run in a progress dialog. The
                            // flag passed is true only above 1000 items or 100000 store entries.
                            // If either run does not return OK, the items and the tree are
                            // cleared.
                            if (ProgressForm.DialogExecuteThread(new ProgressMethod(DoSearch), (fItems.Count > 1000)) != System.Windows.Forms.DialogResult.OK)
                            {
                                canceled = true;
                            }
                            if (ProgressForm.DialogExecuteThread(new ProgressMethod(DoUpdateTreeList), (treeListStore.Count() > 100000)) != System.Windows.Forms.DialogResult.OK)
                            {
                                canceled = true;
                            }
                            if (canceled)
                            {
                                fItems.Clear();
                                treeList.ClearNodes();
                            }
                            // The delimiter list is updated after a run over two or more items,
                            // whether or not that run was canceled.
                            fuzzyParams.UpdateDelimiters();
                        }
                        else
                        {
                            XtraMessageBox.Show(Consts.msgNoDuplicates, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        adxUtils.ReleaseComObject(xlUsedRange);
                    }
                    else
                    {
                        XtraMessageBox.Show(Consts.msgNoString, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                XtraMessageBox.Show(Consts.msgWrongRange, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
            // The range parsed from the address is released on every path that created it.
            if (xlRange != null){
                adxUtils.ReleaseComObject(xlRange);
            }
        }

        internal void DoCheckedNode(TreeListNode checkedNode, bool value)
        {
            // Sets the node itself. For a child node it also sets the parent and every sibling, so
            // checking or unchecking any item marks the whole group. A top-level node changes only
            // itself.
            if (checkedNode.Checked != value)
            {
                checkedNode.Checked = value;
            }
            if (checkedNode.ParentNode != null)
            {
                checkedNode.ParentNode.Checked = value;
                foreach (TreeListNode tn in checkedNode.ParentNode.Nodes)
                {
                    if (tn.Checked != value)
                    {
                        tn.Checked = value;
                    }
                }
            }
        }

        internal bool GetInfo(Excel.Range xlRange)
        {
            // Turns every area of the range into SearchItems and returns true for any non-null
            // range.
            int i, j;
            int col = 0, row = 0, cellCol = 0;
            bool result = true;
            Excel.Range r = null;
            Excel.XlReferenceStyle curRef = ExcelApp.ReferenceStyle;
            if (xlRange == null){
                return false;
            }
            object[,] values = null;
            Excel.Areas areas = xlRange.Areas;
            for (int ia = 1; ia <= areas.Count; ia++) {
                r = areas[ia];
                // The sheet name stored with each item comes from the active sheet and is read
                // again for each area.
                Excel.Worksheet xlSheet = ExcelApp.ActiveSheet as Excel.Worksheet;
                string sheetName = string.Empty;

                if (xlSheet != null) {
                    sheetName = xlSheet.Name;
                }
                // A multi-cell area's Value is a 2-D array. A single cell gives a scalar, which is
                // wrapped into a 1x1 array so the same loops handle both. Bounds are read with
                // GetLowerBound, because Excel's arrays start at 1.
                if (r.Count > 1) {
                    values = (object[,])r.Value;
                } else {
                    values = new object[1, 1];
                    values.SetValue(r.Value, 0, 0);
                }
                // The top-left cell's address is parsed into the col and row counters. These
                // counters then step with the loops to give each cell its address.
                Excel.Range fRange = r[1, 1] as Excel.Range;
                string address = fRange.get_AddressLocal(true, true, curRef, false, null);
                string formAddress = address;
                Utils.ParseExcelAddress(ExcelApp, address, curRef, ref col, ref row);
                if (values != null) {
                    for (i = values.GetLowerBound(1); i <= values.GetUpperBound(1); i++) {
                        cellCol = col;
                        for (j = values.GetLowerBound(0); j <= values.GetUpperBound(0); j++) {
                            if(values[j,i] != null){
                                string sValue = values[j, i].ToString().Trim();
                                // In A1 style the shown address and the formula address are the
                                // same. In R1C1 style the formula address is converted to absolute
                                // A1.
                                if(curRef == Excel.XlReferenceStyle.xlA1){
                                    address = Utils.A1(cellCol, row);
                                    formAddress = address;
                                }else{
                                    address = Utils.R1C1(cellCol, row);
                                    formAddress = (string)ExcelApp.ConvertFormula(address, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, Excel.XlReferenceType.xlAbsolute, Type.Missing);
                                }
                                // With split cells on, the trimmed text is cut at each delimiter
                                // and at line breaks, and each piece shorter than the minimum is
                                // dropped. For example, with delimiters ", " and a minimum of 3,
                                // "red, blue" gives "red", "" and "blue", and the empty piece is
                                // dropped.
                                if (fuzzyParams.SplitCell) {
                                    string seps = fuzzyParams.Delimiters + '\n';
                                    string[] words = sValue.Split(seps.ToCharArray());
                                    foreach (string s in words) {
                                        if(s.Length >= fuzzyParams.MinLengthCmpWords)
                                            fItems.AddObject(new SearchItem(s, address, true, sheetName, formAddress));
                                    }
                                } else if (sValue.Length >= fuzzyParams.MinLengthCmpWords) {
                                    // Otherwise the whole trimmed cell text becomes one item,
                                    // provided it meets the minimum length.
                                    fItems.AddObject(new SearchItem(sValue, address, false, sheetName, formAddress));
                                }
                            }
                            cellCol++;
                        }
                        row++;
                    }
                }
                if (r != null){
                    // Each area is released after its values have been read.
                    adxUtils.ReleaseComObject(r);
                }
            }
            adxUtils.ReleaseComObject(areas);
            return result;
        }

        internal void DoNewSearch()
        {
            // Returns the pane to search mode with an empty tree. Apply, export and undo are
            // turned off, and the address is refreshed from the current selection.
            treeList.ClearNodes();
            EnableApply = false;
            EnableExport = false;
            EnableUndo = false;
            EnableSearch = true;
            UpdateUsedRange();
        }

        internal void DoSearch(ProgressValueArgs e)
        {
            // Compares each unused item with every later unused item and builds one candidate
            // group per outer item in the scratch list group. The group is kept only if at least
            // one of its matches is fuzzy.
            bool sameValue = false;
            int diffNumber = 0;
            bool objectAdded = false;
            int weight = 0;
            SearchItem currentItem = null;
            SearchItem nextItem = null;
            TreeListStore currentStore = null;
            treeListStore.Clear();
            int maxNumberDiff = (int)spMaxNumberDiff.Value;
            SearchItems group = new SearchItems(false);
            e.Text = Consts.processSearchItems;
            // The outer loop's last index is Count - 2, and MaxValue uses the same number.
            e.MaxValue = fItems.Count - 2;
            for (int i = 0; i <= fItems.Count - 2; i++){
                currentItem = fItems[i] as SearchItem;
                objectAdded = false;
                // Items already placed in a stored group are skipped, both as the first and as the
                // second member of a pair.
                if(!currentItem.Updated){
                    for (int j = i + 1; j <= fItems.Count - 1; j++){
                        weight = 0;
                        nextItem = fItems[j] as SearchItem;
                        //Matching
                        if(!nextItem.Updated && (Math.Abs(currentItem.Len - nextItem.Len) <= maxNumberDiff)){
                            if (currentItem.Value == nextItem.Value)
                            {
                                weight = 100;
                            }
                            else {
                                diffNumber = Utils.LevenshteinDistance(currentItem.Value.ToLower(), nextItem.Value.ToLower());
                                if (diffNumber <= maxNumberDiff) {
                                    weight = 50;
                                }
                            }
                            if(weight > 0){
                                // The first match adds both the current and the next item. Later
                                // matches add only the next item, so the group holds the current
                                // item plus all of its matches.
                                if (objectAdded) {
                                    group.Add(nextItem);
                                } else {
                                    group.AddObject(currentItem);
                                    group.AddObject(nextItem);
                                    objectAdded = true;
                                }
                                // sameValue becomes true on the first fuzzy match. A group whose
                                // matches are all exact copies of the current item is dropped.
                                if (!sameValue && weight < 100) {
                                    sameValue = true;
                                }
                            }
                        }
                        if (e.Cancel) {
                            break;
                        }
                    }
                }   
                //Add group to store
                if (group.Count > 0) {
                    // A kept group is titled with the value GetOftenUsedValue returns. Its items
                    // are marked Updated so that later passes skip them. The scratch list is
                    // cleared either way.
                    if (sameValue) {
                        string val = group.GetOftenUsedValue();
                        currentStore = treeListStore.Add(null, val);
                        currentStore.Add(group);

                        group.SetUpdatedState(true);
                        sameValue = false;
                    }
                    group.Clear();
                }
                e.UpdatePosition();
                if (e.Cancel) {
                    break;
                }
            }
            // If no groups were found, the message is shown from inside the progress method.
            // Otherwise, unless the run was canceled, the pane switches to results mode and export
            // is enabled.
            if (treeListStore.Nodes.Count <= 0) {
                XtraMessageBox.Show(Consts.msgNoDuplicates, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else if (!e.Cancel) {
                EnableSearch = false;
                EnableExport = true;
            }
            group.Clear();
            group = null;
        }

        internal void DoUpdateTreeList(ProgressValueArgs e)
        {
            e.Text = Consts.processUpdateTree;
            // The store's total count sizes the progress. UpdateTree advances once for every group
            // and once for every child.
            e.MaxValue = treeListStore.Count();
            UpdateTree(treeListStore, e);
        }

        internal void UpdateTree(TreeListStore store, ProgressValueArgs e)
        {
            TreeListNode node = null;
            TreeListNode group = null;
            SearchItem value = null;
            treeList.CollapseAll();
            // Sorting is switched off while rows are appended and set back to ascending at the
            // end, so the final list is ordered by current value.
            treeList.Columns[ciCurrentValue].SortOrder = SortOrder.None;
            if (store.Nodes.Count > 0)
            {
                foreach (TreeListStore s in store.Nodes)
                {
                    group = treeList.AppendNode(null, null);
                    group.SetValue(ciCurrentValue, s.Text);
                    // TreeObject links each store entry to its row. DoApplyChangesAll and
                    // DoUndoChangesAll use it to reach the rows.
                    s.TreeObject = group;
                    if (s.Nodes.Count > 0 && !e.Cancel)
                    {
                        foreach (TreeListStore ts in s.Nodes)
                        {
                            value = ts.Value;
                            // Each item becomes a leaf under its group, showing its current text
                            // and address. Its right value column starts empty.
                            node = treeList.Nodes.TreeList.AppendNode(null, group);
                            node.HasChildren = false;
                            ts.TreeObject = node;
                            if (value != null)
                            {
                                node.SetValue(ciCurrentValue, value.Value);
                                node.SetValue(ciAddress, value.Address);
                            }
                            e.UpdatePosition();
                            if (e.Cancel) {
                                break;
                            }
                        }
                    }
                    e.UpdatePosition();
                    if (e.Cancel) {
                        break;
                    }
                }
            }
            treeList.Columns[ciCurrentValue].SortOrder = SortOrder.Ascending;
            // If any rows exist, the first one gets the focus and the tree becomes the active
            // control.
            if (treeList.Nodes.Count > 0)
            {
                this.ActiveControl = treeList;
                treeList.SetFocusedNode(treeList.Nodes[0]);
            }
        }

        internal void DoApplyChanges(ProgressValueArgs e)
        {
            bool changeApplied = false;
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                e.Text = Consts.processApplyChanges;
                // With several rows selected, child rows are applied directly.
                if (treeList.Selection.Count > 1)
                {
                    e.MaxValue = treeList.Selection.Count - 1;
                    foreach (TreeListNode node in treeList.Selection)
                    {
                        if (node.ParentNode != null)
                        {
                            if(ApplyChangeNode(node, info)){
                                changeApplied = true;
                            }
                        }
                        else
                        {
                            // A collapsed group applies all of its children. An expanded group's
                            // children are applied only when they are selected themselves. In both
                            // cases the group row is unchecked.
                            if (!node.Expanded)
                            {
                                foreach (TreeListNode item in node.Nodes)
                                {
                                    if(ApplyChangeNode(item, info)){
                                        changeApplied = true;
                                    }
                                }
                            }
                            node.Checked = false;
                        }
                        e.UpdatePosition();
                        if (e.Cancel) {
                            break;
                        }
                    }
                }
                else
                {
                    // With at most one row selected, the focused row decides: a group applies all
                    // of its children, and a child applies only itself.
                    TreeListNode node = treeList.FocusedNode;
                    if(node != null)
                    {
                        if (node.ParentNode == null)
                        {
                            foreach (TreeListNode item in node.Nodes)
                            {
                                if (ApplyChangeNode(item, info)) {
                                    changeApplied = true;
                                }
                            }
                            node.Checked = false;
                        }
                        else
                        {
                            if(ApplyChangeNode(node, info)){
                                changeApplied = true;
                            }
                        }
                    }
                }
                treeList.Refresh();
            }
            // Only an uncanceled run that wrote at least one value turns apply off and undo on.
            if (!e.Cancel) {
                if (changeApplied) {
                    EnableApply = false;
                    EnableUndo = true;
                }
            }
        }

        internal void DoApplyChangesAll(ProgressValueArgs e)
        {
            bool changeApplied = false;
            bool errorCaptured = false;
            bool wrongValue = false;
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                e.Text = Consts.processApplyChanges;
                // CountChanged sizes the progress. When no entries are flagged Changed, nothing is
                // done.
                int count = treeListStore.CountChanged();
                if (count > 0)
                {
                    e.MaxValue = count - 1;
                    foreach (TreeListStore store in treeListStore.Nodes) {
                        wrongValue = false;
                        // Only groups flagged Changed, and that have items, are visited.
                        if(store.Changed && store.Nodes.Count > 0)
                        {
                            foreach (TreeListStore item in store.Nodes)
                            {
                                if(item.Changed) {
                                    // A failed write keeps the item's Changed flag and raises the
                                    // warning shown after the loop.
                                    if(ApplyChangeNode(item.TreeObject, info)){
                                        changeApplied = true;
                                        item.Changed = false;
                                    }else{
                                        errorCaptured = true;
                                        wrongValue = true;
                                    }
                                }
                                // Each visited item's row is unchecked, whether or not its write
                                // succeeded.
                                if (item.TreeObject != null) {
                                    item.TreeObject.Checked = false;
                                }
                                e.UpdatePosition();
                                if (e.Cancel) {
                                    break;
                                }
                            }
                            e.UpdatePosition();
                            if (e.Cancel){
                                break;
                            }
                        }
                        // The group's Changed flag is cleared unless one of its items failed, so a
                        // failed group is retried on the next run. This line also runs for groups
                        // that were not visited.
                        if (!wrongValue) {
                            store.Changed = false;
                        }
                    }
                }
                if (!e.Cancel) {
                    if (errorCaptured) {
                        XtraMessageBox.Show(Consts.msgSomeValuesNotCorrected, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (changeApplied)
                    {
                        EnableApply = false;
                        EnableUndo = true;
                    }
                }
            }
        }

        internal bool ApplyChangeNode(TreeListNode node, AdxThreadInfo info)
        {
            // Writes one row's right value into its cell. The store entry is read from the row's
            // Tag and its item from that entry's Value.
            bool result = false;
            SearchItem sItem = null;
            if (node.Tag is TreeListStore) {
                sItem = (node.Tag as TreeListStore).Value;
            }
            if (sItem != null)
            {
                string rValue = (string)node.GetValue(ciRightValue);
                // The write happens only when the row has a right value and the item has a pending
                // change. Only then is SetExcelValue called, and it must succeed.
                if (rValue != null && sItem.Changed && sItem.SetExcelValue(ExcelApp, rValue, info))
                {
                    // After a successful write the new value is recorded and the item is moved
                    // from pending to applied, which UndoChangeNode requires.
                    sItem.NewValue = rValue;
                    sItem.Changed = false;
                    sItem.IsApply = true;
                    result = true;
                    // Unchecks the row together with its parent and siblings, through
                    // DoCheckedNode.
                    DoCheckedNode(node, false);
                }
            }
            return result;
        }

        internal void DoAction(object sender, BarItemKind barItemKind)
        {
            // Tree updates are suspended for the whole action, dialogs included. The finally block
            // resumes them even if the action throws.
            treeList.BeginUpdate();
            treeList.BeginUnboundLoad();
            try
            {
                switch (barItemKind)
                {
                    case BarItemKind.mkSetAsRightValue:
                        if (sender is TreeListNode) {
                            DoSetRightValues(sender as TreeListNode);
                        }
                        break;
                    case BarItemKind.mkUndoChanges:
                        // Bulk actions run in a progress dialog. The flag passed is true only when
                        // the count involved exceeds 1000.
                        ProgressForm.DialogExecute(new ProgressMethod(DoUndoChangesAll), (treeListStore.CountApplied() > 1000));
                        break;
                    case BarItemKind.mkDeleteItem:
                        DoDeleteNode(treeList.Selection);
                        break;
                    case BarItemKind.mkFindTypos:
                        DoFindTypos();
                        break;
                    case BarItemKind.mkCollapseNode:
                        treeList.ExpandCollapseNode(false);
                        break;
                    case BarItemKind.mkExpandNode:
                        treeList.ExpandCollapseNode(true);
                        break;
                    case BarItemKind.mkApplyChanges:
                        ProgressForm.DialogExecute(new ProgressMethod(DoApplyChanges), (treeList.Selection.Count > 1000));
                        break;
                    case BarItemKind.mkApplyChangesAll:
                        ProgressForm.DialogExecute(new ProgressMethod(DoApplyChangesAll), (treeListStore.CountChanged() > 1000));
                        break;
                    case BarItemKind.mkSelectAll:
                        // Select all is done by sending a Ctrl+A keystroke to the focused control.
                        SendKeys.Send("^A");
                        break;
                    case BarItemKind.mkExportToWorkSheet:
                        ProgressForm.DialogExecute(new ProgressMethod(DoExportToWorkSheet), (treeList.Selection.Count > 1000));
                        break;
                    case BarItemKind.mkExportToFile:
                        ProgressForm.DialogExecute(new ProgressMethod(DoExportToFile), (treeList.Selection.Count > 1000));
                        break;
                    case BarItemKind.mkCloseFinder:
                        module.HideFinder(false);
                        break;
                    case BarItemKind.mkNewSearch:
                        this.DoNewSearch();
                        break;
                }
            }
            finally
            {
                treeList.EndUnboundLoad();
                treeList.EndUpdate();
            }
        }

        internal bool SetRightValue(TreeListNode node, string value)
        {

            // Returns true when the given value differs from the row's current text. It also
            // updates the row's right value column and the item's pending flag.
            bool result = false;
            SearchItem sItem = null;
            if (node != null)
            {
                if (node.Tag != null) {
                    sItem = (node.Tag as TreeListStore).Value;
                }
                string lValue = (string)node.GetValue(ciCurrentValue);

                // With case sensitivity on, the strict comparison is used. With it off, only
                // differences other than case count.
                bool isChange = lValue.ToLower() != value.ToLower();
                if (fuzzyParams.CaseSensitive) {
                    isChange = lValue != value;
                }

                // For example, a current value of "Color" and a new value of "color" count as a
                // change only when case sensitivity is on.
                if (isChange)
                {
                    // The right value is written only on child rows. Group rows keep that column
                    // empty.
                    if (node.ParentNode != null) {
                        node.SetValue(ciRightValue, value);
                    }
                    if (sItem != null)
                    {
                        // The item is flagged Changed only for a non-blank value. ApplyChangeNode
                        // requires Changed, so a blank right value is never written.
                        if (value.Trim() != string.Empty)
                            sItem.Changed = true;
                        else
                            sItem.Changed = false;
                    }
                    result = true;
                }
                else
                {
                    // If the value equals the current text, the right value column is cleared and
                    // no change is left pending.
                    if (node.ParentNode != null) {
                        node.SetValue(ciRightValue, string.Empty);
                    }
                    if(sItem != null){
                        sItem.Changed = false;
                    }
                }
            }
            return result;
        }

        internal void DoSetRightValues(TreeListNode rightValueNode)
        {
            // Uses the row's own current text as the right value for its group. A null value
            // becomes an empty string.
            if (rightValueNode == null) {
                return;
            }

            string newValue = string.Empty;
            object objValue = rightValueNode.GetValue(ciCurrentValue);
            if (objValue != null)
            {
                newValue = (string)objValue;
            }

            this.DoSetRightValues(rightValueNode, newValue, true);
        }

        internal void DoSetRightValues(TreeListNode rightValueNode, string newValue, bool byGroup)
        {
            // The group is the parent of a child row, or the row itself when it is a top-level
            // row.
            TreeListNode groupNode = rightValueNode;
            if (rightValueNode.ParentNode != null)
            {
                groupNode = rightValueNode.ParentNode;
            }
            bool valueChanged = false;

            // With several rows selected, only selected rows belonging to this group are touched:
            // the group row itself or its children.
            if (treeList.Selection.Count > 1)
            {
                foreach (TreeListNode node in treeList.Selection)
                {
                    if (node == groupNode || node.ParentNode == groupNode)
                    {
                        if (SetRightValue(node, newValue))
                        {
                            valueChanged = true;
                            this.DoCheckedNode(node, true);
                        }
                        if (node.ParentNode == null)
                        {
                            // A selected group row is unchecked. If it is collapsed, each of its
                            // children is given the value. If it is expanded, its children count
                            // only when they are selected themselves.
                            this.DoCheckedNode(node, false);
                            if (!node.Expanded)
                            {
                                foreach (TreeListNode item in node.Nodes)
                                {
                                    if (SetRightValue(item, newValue))
                                    {
                                        valueChanged = true;
                                        this.DoCheckedNode(item, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }else if(groupNode != null && byGroup != false){
                // With a single selection and byGroup set, the group is unchecked, its own entry
                // and each child get the value, and the group is checked again if any child
                // changed. For example, choosing "colour" gives "color" and "colr" that right
                // value, while the "colour" row's own right value is cleared because it is equal.
                this.DoCheckedNode(groupNode, false);
                SetRightValue(groupNode, newValue);
                for(int i = 0; i < groupNode.Nodes.Count; i++){
                    if(SetRightValue(groupNode.Nodes[i], newValue)){
                        valueChanged = true;
                    }
                }
                if (valueChanged) {
                    this.DoCheckedNode(groupNode, true);
                }
            }
            else if (SetRightValue(rightValueNode, newValue))
            {
                // Without byGroup, only the given row is set and checked.
                valueChanged = true;
                this.DoCheckedNode(rightValueNode, true);
            }

            if (valueChanged) {
                // Apply is enabled only when at least one value changed. Through EnableApply, this
                // also disables undo.
                EnableApply = true;
            }
        }

        internal void DoDeleteNode(TreeListMultiSelection selection)
        {
            if (selection != null) {
                // The singular or plural prompt is chosen from the selection count. Nothing
                // happens unless the user answers Yes.
                string s = Consts.msgDeleteItem;
                if(selection.Count > 1){
                    s = Consts.msgDeleteItems;
                }
                DialogResult i = XtraMessageBox.Show(this, s, Consts.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (i == System.Windows.Forms.DialogResult.Yes) {
                    TreeListStore store = null;
                    foreach (TreeListNode node in selection) {
                        // Each row's store entry is disposed and the row's Tag cleared before
                        // DeleteSelectedNodes removes the rows.
                        store = node.Tag as TreeListStore;
                        if(store != null){
                            store.Dispose();
                        }
                        node.Tag = null;
                    }
                    treeList.DeleteSelectedNodes();
                }
            }
        }

        internal void DoExportToFile(ProgressValueArgs e)
        {
            SaveFileDialog f = new SaveFileDialog();
            f.FileName = "data";
            f.DefaultExt = "txt";
            f.Filter = "Text files (*.txt)|*.txt";
            f.InitialDirectory = "c:\\";
            // The user picks the target file in a dialog. Nothing is written if the dialog does
            // not return OK.
            if(f.ShowDialog() == System.Windows.Forms.DialogResult.OK){
                e.Text = Consts.processExportToFile;
                // Lines are collected in memory and written once with WriteAllText after the loop.
                // Canceling stops the loop, but the lines collected so far are still written.
                StringWriter r = new StringWriter();
                if (treeList.Selection.Count > 1) {
                    e.MaxValue = treeList.Selection.Count - 1;
                    foreach (TreeListNode node in treeList.Selection){
                        // In multi-selection mode a group line is written without a leading tab.
                        // Each item row is a tab, its value, a tab, its address, a tab and its
                        // right value, for example "\tcolr\t$A$3\tcolor".
                        if (node.ParentNode == null) {
                            r.WriteLine((string)node.GetValue(ciCurrentValue));
                        }else{
                            r.Write('\t' + (string)node.GetValue(ciCurrentValue));
                            r.Write('\t' + (string)node.GetValue(ciAddress));
                            r.WriteLine('\t' + (string)node.GetValue(ciRightValue));
                        }
                        e.UpdatePosition();
                        if (e.Cancel) {
                            break;
                        }
                    }
                } else {
                    TreeListNode node = treeList.FocusedNode;
                    if(node != null){
                        if (node.ParentNode == null) {
                            // With a single focused group, its title line starts with a tab and is
                            // followed by all of its children.
                            r.WriteLine('\t' + (string)node.GetValue(ciCurrentValue));
                            foreach (TreeListNode tn in node.Nodes)
                            {
                                r.Write('\t' + (string)tn.GetValue(ciCurrentValue));
                                r.Write('\t' + (string)tn.GetValue(ciAddress));
                                r.WriteLine('\t' + (string)tn.GetValue(ciRightValue));
                            }
                        } else {
                            r.Write('\t' + (string)node.GetValue(ciCurrentValue));
                            r.Write('\t' + (string)node.GetValue(ciAddress));
                            r.WriteLine('\t' + (string)node.GetValue(ciRightValue));
                        }
                    }
                }
                File.WriteAllText(f.FileName, r.ToString());
            }
        }

        internal void DoExportToWorkSheet(ProgressValueArgs e)
        {
            Excel.Workbook xlBook = ExcelApp.ActiveWorkbook;
            if (xlBook != null) {
                Excel.Sheets xlSheets = xlBook.Sheets;
                if (xlSheets != null) {
                    // Adding one worksheet with no Before or After argument places the new sheet
                    // before the active sheet. Every row is written to that new sheet.
                    Excel.Worksheet xlSheet = xlSheets.Add(Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                    if(xlSheet != null){
                        int shRow = 1;
                        string curGrName = string.Empty;
                        e.Text = Consts.processExportToWorkSheet;
                        // Row 1 holds the headers. The columns are group name, value, right value
                        // and address.
                        if (treeList.Selection.Count > 1) {
                            (xlSheet.Cells[shRow, 1] as Excel.Range).Value = "Node name";
                            (xlSheet.Cells[shRow, 2] as Excel.Range).Value = "Value";
                            (xlSheet.Cells[shRow, 3] as Excel.Range).Value = "The correct value";
                            (xlSheet.Cells[shRow, 4] as Excel.Range).Value = "Address";
                            shRow++;
                            e.MaxValue = treeList.Selection.Count - 1;
                            string lastGrName = string.Empty;
                            string tempName = string.Empty;
                            foreach (TreeListNode node in treeList.Selection){
                                if (node.ParentNode == null) {
                                    curGrName = (string)node.GetValue(ciCurrentValue);
                                    // For a selected group, only its unselected children are
                                    // written here. Selected children get their own rows elsewhere
                                    // in this loop, so no child is written twice.
                                    if (node.HasChildren)
                                    {
                                        foreach (TreeListNode tn in node.Nodes)
                                        {
                                            if (!tn.Selected)
                                            {
                                                (xlSheet.Cells[shRow, 1] as Excel.Range).Value = curGrName;
                                                (xlSheet.Cells[shRow, 2] as Excel.Range).Value = (string)tn.GetValue(ciCurrentValue);
                                                (xlSheet.Cells[shRow, 3] as Excel.Range).Value = (string)tn.GetValue(ciRightValue);
                                                (xlSheet.Cells[shRow, 4] as Excel.Range).Value = (string)tn.GetValue(ciAddress);
                                                shRow++;
                                            }
                                        }
                                    }
                                } else {
                                    // A child row uses its parent's text as the group name.
                                    tempName = (string)node.ParentNode.GetValue(ciCurrentValue);
                                    if (tempName != lastGrName) {
                                        lastGrName = tempName;
                                    }
                                    (xlSheet.Cells[shRow, 1] as Excel.Range).Value = tempName;
                                    (xlSheet.Cells[shRow, 2] as Excel.Range).Value = (string)node.GetValue(ciCurrentValue);
                                    (xlSheet.Cells[shRow, 3] as Excel.Range).Value = (string)node.GetValue(ciRightValue);
                                    (xlSheet.Cells[shRow, 4] as Excel.Range).Value = (string)node.GetValue(ciAddress);
                                    shRow++;
                                }
                                e.UpdatePosition();
                                if (e.Cancel) {
                                    break;
                                }

                            }
                        } else {
                            TreeListNode node = treeList.FocusedNode;
                            if(node != null){
                                (xlSheet.Cells[shRow, 1] as Excel.Range).Value = "Node name";
                                (xlSheet.Cells[shRow, 2] as Excel.Range).Value = "Value";
                                (xlSheet.Cells[shRow, 3] as Excel.Range).Value = "The correct value";
                                (xlSheet.Cells[shRow, 4] as Excel.Range).Value = "Address";
                                shRow++;
                                // With a single focused row, a group writes all of its children,
                                // and a child writes only its own row.
                                if (node.ParentNode == null) {
                                    curGrName = (string)node.GetValue(ciCurrentValue);
                                    foreach (TreeListNode tn in node.Nodes) {
                                        (xlSheet.Cells[shRow, 1] as Excel.Range).Value = curGrName;
                                        (xlSheet.Cells[shRow, 2] as Excel.Range).Value = (string)tn.GetValue(ciCurrentValue);
                                        (xlSheet.Cells[shRow, 3] as Excel.Range).Value = (string)tn.GetValue(ciRightValue);
                                        (xlSheet.Cells[shRow, 4] as Excel.Range).Value = (string)tn.GetValue(ciAddress);
                                        shRow++;
                                    }
                                } else {
                                    (xlSheet.Cells[shRow, 1] as Excel.Range).Value = (string)node.ParentNode.GetValue(ciCurrentValue);
                                    (xlSheet.Cells[shRow, 2] as Excel.Range).Value = (string)node.GetValue(ciCurrentValue);
                                    (xlSheet.Cells[shRow, 3] as Excel.Range).Value = (string)node.GetValue(ciRightValue);
                                    (xlSheet.Cells[shRow, 4] as Excel.Range).Value = (string)node.GetValue(ciAddress);
                                }
                            }
                        }
                        // The new sheet, the Sheets collection and the workbook are released in
                        // reverse order of how they were obtained.
                        adxUtils.ReleaseComObject(xlSheet);
                    }
                    adxUtils.ReleaseComObject(xlSheets);
                }
                adxUtils.ReleaseComObject(xlBook);
            }
        }

        internal void DoUndoChangesAll(ProgressValueArgs e)
        {
            bool changeApplied = false;
            // The user must confirm first. Answering No returns without changing any flags.
            if (XtraMessageBox.Show(this, Consts.txtUndoConfirmation, Consts.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            e.Text = Consts.processApplyChanges;
            int count = treeListStore.CountApplied();
            if (count > 0)
            {
                e.MaxValue = count - 1;
                foreach (TreeListStore store in treeListStore.Nodes) {
                    // Only groups flagged Applied, and that have items, are visited. Each item's
                    // Applied flag is cleared when its undo succeeds.
                    if (store.Applied && store.Nodes.Count > 0) {
                        foreach (TreeListStore item in store.Nodes) {
                            if(item.Applied){
                                if(UndoChangeNode(item.TreeObject)){
                                    changeApplied = true;
                                    item.Applied = false;
                                }
                            }
                            e.UpdatePosition();
                            if (e.Cancel) {
                                break;
                            }
                        }
                        e.UpdatePosition();
                        if (e.Cancel) {
                            break;
                        }
                    }
                    // The group's Applied flag is cleared even if some of its items could not be
                    // undone.
                    store.Applied = false;
                }
            }
            if (!e.Cancel) {
                // After an uncanceled run that undid something, apply is enabled again and undo
                // disabled.
                if (changeApplied) {
                    EnableApply = true;
                    EnableUndo = false;
                }
            }
        }

        internal void DoUndoChanges(ProgressValueArgs e)
        {
            bool changeApplied = false;
            // Undoes the selected rows, or else the focused row. A focused group undoes all of its
            // children.
            if (treeList.Selection != null)
            {
                if (treeList.Selection.Count > 1)
                {
                    e.MaxValue = treeList.Selection.Count - 1;
                    for(int i = 0; i < treeList.Selection.Count; i++)
                    {
                        if (UndoChangeNode(treeList.Selection[i])) {
                            changeApplied = true;
                        }
                        e.UpdatePosition();
                        if (e.Cancel) {
                            break;
                        }
                    }
                }
                else
                {
                    TreeListNode node = treeList.FocusedNode;
                    if (node != null)
                    {
                        if (node.ParentNode == null)
                        {
                            for (int i = 0; i < node.Nodes.Count; i++)
                            {
                                if (UndoChangeNode(node.Nodes[i])) {
                                    changeApplied = true;
                                }
                            }
                        }
                        else
                        {
                            if (UndoChangeNode(node)) {
                                changeApplied = true;
                            }
                        }
                    }
                }
            }
            if (!e.Cancel) {
                if (changeApplied)
                {
                    EnableApply = true;
                    EnableUndo = false;
                }
            }
        }

        internal bool UndoChangeNode(TreeListNode node)
        {
            // Works only on items marked IsApply. Column 0 still holds the cell's original text,
            // and ResetExcelValue writes that text back.
            bool result = false;
            SearchItem sItem = null;
            if (node != null && node.Tag is TreeListStore) {
                sItem = (node.Tag as TreeListStore).Value;
            }
            if (sItem != null && sItem.IsApply)
            {
                string rValue = (string)node.GetValue(ciCurrentValue);
                if (rValue != null && sItem.ResetExcelValue(ExcelApp, rValue))
                {
                    sItem.NewValue = rValue;
                    // After a successful reset the item is flagged Changed again, so the same
                    // right value can be reapplied. The row's group is unchecked.
                    sItem.Changed = true;
                    sItem.IsApply = false;
                    result = true;
                    this.DoCheckedNode(node, false);
                }
            }
            return result;
        }

        internal virtual double GetDPIratio()
        {
            // The ratio is the screen density divided by the normal density. Below 1 it is divided
            // by 0.85; above 1 it is multiplied by 1.0. For example, 0.75 times normal density
            // gives about 0.882, and 1.5 times normal gives 1.5.
            double controlDPIration = 1.0;
            double formRatio = 0.85;
            double value = 1.0;
            if (this.PixelsPerInch == Consts.PixelsPerInchNormal)
            {
                return value;
            }
            value = (double)this.PixelsPerInch / Consts.PixelsPerInchNormal;
            if (value < 1.0)
            {
                value = value / formRatio;
            }
            else
            {
                value = value * controlDPIration;
            }
            return value;
        }

        internal void UpdateScale()
        {
            // The ratio is recomputed on every call. Controls are resized only once, and only when
            // the density is not normal.
            fDPIratio = this.GetDPIratio();
            if(!fScaleUpdated && PixelsPerInch != Consts.PixelsPerInchNormal)
            {
                panelControl1.Height = (int)Math.Round(panelControl1.Height * this.DPIratio, 0);
                panelControl2.Height = (int)Math.Round(panelControl2.Height * this.DPIratio, 0);
                panelSearch.Width = (int)Math.Round(panelSearch.Width * this.DPIratio, 0);
                // Search panel controls keep their X position, while their Y position and size are
                // scaled. Controls anchored to the top right are moved left by their growth, so
                // their right edge stays put.
                foreach(Control c in panelSearch.Controls){
                    Point p = c.Location;
                    Point newLocation = new Point(p.X, (int)Math.Round((c.Location.Y * this.DPIratio), 0));
                    Size s = c.Size;
                    c.Size = new Size((int)Math.Round(s.Width * this.DPIratio, 0), (int)Math.Round(s.Height * this.DPIratio, 0));
                    if(c.Anchor == (AnchorStyles.Top | AnchorStyles.Right)){
                        newLocation.X = newLocation.X - (c.Size.Width - s.Width);
                    }
                    c.Location = newLocation;
                    // Font sizes are scaled by the ratio times 0.9 and then rounded to a whole
                    // point.
                    c.Font = new Font(c.Font.FontFamily, (float)(int)Math.Round(c.Font.Size * this.DPIratio * 0.9, 0));
                }
                lbDelimiters.Location = new Point(lbDelimiters.Location.X - 10, lbDelimiters.Location.Y);
                panelControl3.Width = (int)Math.Round(panelControl3.Width * this.DPIratio, 0);
                // Controls in the button panel are fully scaled and then moved left by the apply
                // button's original X. For example, with X = 10 and ratio 1.5, that button lands
                // at 15 - 10 = 5.
                Point pb = btnApplyChanges.Location;
                int location = pb.X;
                foreach (Control c in panelControl3.Controls)
                {
                    Point p = c.Location;
                    Point newLocation = new Point((int)Math.Round(p.X * this.DPIratio, 0), (int)Math.Round(c.Location.Y * this.DPIratio, 0));
                    Size s = c.Size;
                    c.Size = new Size((int)Math.Round(s.Width * this.DPIratio, 0), (int)Math.Round(s.Height * this.DPIratio, 0));

                    newLocation.X -= location;
                    c.Location = newLocation;
                    c.Font = new Font(c.Font.FontFamily, (float)(int)Math.Round(c.Font.Size * this.DPIratio * 0.9, 0));
                }
                foreach (TreeListColumn col in treeList.Columns)
                {
                    col.AppearanceCell.Font = new Font(col.AppearanceCell.Font.FontFamily, (float)(int)Math.Round(col.AppearanceCell.Font.Size * this.DPIratio * 0.9, 0));
                    col.AppearanceHeader.Font = new Font(col.AppearanceCell.Font.FontFamily, (float)(int)Math.Round(col.AppearanceCell.Font.Size * this.DPIratio * 0.8, 0));
                    // Column 0 keeps its width. The other columns are scaled.
                    if (col.AbsoluteIndex != 0)
                    {
                        col.Width = (int)Math.Round(col.Width * this.DPIratio, 0);
                    }
                }
                this.xlTaskPaneTemplate.HeaderPanel.Height = (int)Math.Round(this.xlTaskPaneTemplate.HeaderPanel.Height * this.DPIratio, 0);
                Size sl = lbUsedRange.Size;
                lbUsedRange.Size = new Size((int)Math.Round(lbUsedRange.Width * this.DPIratio, 0), (int)Math.Round(lbUsedRange.Height * this.DPIratio, 0));
                // The range editor shrinks by as much as the label grew, so the two still fit in
                // the header. It is then centered vertically, less 2 pixels.
                ebUsedRange.Width = ebUsedRange.Width - (lbUsedRange.Size.Width - sl.Width);
                ebUsedRange.Location = new Point(ebUsedRange.Location.X, (xlTaskPaneTemplate.HeaderPanel.Height - ebUsedRange.Height) / 2 - 2);
                ebUsedRange.Properties.Appearance.Font = new Font(ebUsedRange.Properties.Appearance.Font.FontFamily, (float)(int)Math.Round(ebUsedRange.Properties.Appearance.Font.Size * this.DPIratio * 0.9, 0));
                fScaleUpdated = true;
            }
        }

        internal void InitControls(AdxThreadInfo info)
        {
            BarManager bm = this.xlTaskPaneTemplate.AddinBarManager;
            if (bm != null) {
                // Calls the bar manager's non-public Activate member through reflection.
                bm.GetType().InvokeMember("Activate", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, bm, null);
            }

            if (info != null && info.RegisteredVersion)
            {
                this.xlTaskPaneTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            // Brings the delimiter controls in line with the checkbox's initial state.
            this.OnSplitCellCheckedChanged(checkSplitCell, null);
            // These tags are read by OnAnyButtonClick. The apply button applies all changes, and
            // the export button exports to a worksheet.
            btnSearchTypos.Tag = BarItemKind.mkFindTypos;
            btnApplyChanges.Tag = BarItemKind.mkApplyChangesAll;
            btnUndoChanges.Tag = BarItemKind.mkUndoChanges;
            btnExportAll.Tag = BarItemKind.mkExportToWorkSheet;
            btnNewSearch.Tag = BarItemKind.mkNewSearch;
        }

        internal void DoFirstStart()
        {
            // On the first start the About form and the help page are shown once, and then the
            // flag is cleared.
            if (fuzzyParams.FirstStart)
            {
                this.OnTaskPaneAboutClick(this, null);
                this.OnTaskPaneHelpClick(this, null);
                fuzzyParams.FirstStart = false;
            }
        }

        internal BarItem BarAddItem(BarItemLinkCollection links, BarItemAction action, bool beginGroup)
        {
            // Creates a button item and adds it through the overload below, which sets its tag,
            // caption, shortcut and click handler.
            BarItem item = new BarButtonItem();
            this.BarAddItem(links, item, action, beginGroup);
            return item;
        }

        internal void BarAddItem(BarItemLinkCollection links, BarItem item, BarItemAction action, bool beginGroup)
        {
            BarItemLink link = links.Add(item);
            if(action != null){
                // The Tag holds the BarItemKind that OnBarItemClick casts back. A shortcut is set
                // only when the action defines one.
                item.Tag = action.Kind;
                item.Caption = action.Text;
                Shortcut sc = action.Shortcut;
                if(sc != Shortcut.None){
                    item.ItemShortcut = new BarShortcut(sc);
                }
            }
            item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnBarItemClick);
            if (beginGroup) {
                // Starting a group puts a separator before this link.
                link.BeginGroup = true;
            }
        }

        internal void TreeMenuShow(Point mPos)
        {
            // The popup is created once and reused, and its links are rebuilt each time it is
            // shown.
            if(treeMenu == null){
                treeMenu = new PopupMenu(this.xlTaskPaneTemplate.AddinBarManager);
            }
            treeMenu.ClearLinks();
            if (this.treeList.FocusedNode != null && this.treeList.FocusedNode.ParentNode != null)
            {
                // "Set as right value" appears only when a child row is focused and at most one
                // row is selected. Otherwise the menu is the same without it.
                if ((this.treeList.Selection != null) && (this.treeList.Selection.Count <= 1))
                {
                    this.BarAddItem(treeMenu.ItemLinks, itemActions.acSetAsRightValue, false);
                }
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acApplyChanges, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acUndoChanges, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acSelectAll, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acDeleteNode, true);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acExportToWorkSheet, true);
            }
            else
            {
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acApplyChanges, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acUndoChanges, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acSelectAll, false);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acDeleteNode, true);
                this.BarAddItem(treeMenu.ItemLinks, itemActions.acExportToWorkSheet, true);
            }
            treeMenu.ShowPopup(mPos);
        }

        internal void EnableControl(Control control, bool enabled)
        {
            // Enables or disables each window through Win32 EnableWindow, recursing through all
            // child controls. Controls without a handle are skipped, but their children are still
            // visited.
            if(control.IsHandleCreated){
                WinAPI.EnableWindow(control.Handle, enabled);
            }
            if(control.Controls.Count > 0){
                foreach (Control c in control.Controls) {
                    this.EnableControl(c, enabled);
                }
            }
        }

        internal TreeListHitTest GetTreeListHitTest(TreeList tree, Point mPos)
        {
            // Reads the tree's non-public handler field through reflection and asks it for the hit
            // test at the point. Returns null when the field is empty.
            object hh = tree.GetType().InvokeMember("handler", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField, null, treeList, null);
            if(hh != null){
                return (hh as TreeListHandler).GetHitTest(mPos);
            }
            return null;
        }
    }
}
