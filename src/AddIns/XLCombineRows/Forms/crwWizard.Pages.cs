using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using AddinExpress.MSO;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.AddIns.XLCombineRows.Actions;
using AddinExpress.AddIns.XLCombineRows.Classes;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.XLCombineRows.Forms
{
    using XL = AddinExpress.Addins.Common.XL;

    partial class crwWizard : XtraForm
    {
        /// <summary>
        /// At most this many combined columns are listed on the final page.
        /// </summary>
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 12;
        /// <summary>
        /// The wizard open at the moment; one at a time.
        /// </summary>
        private static crwWizard activeForm;

        private System.ComponentModel.IContainer components;
        internal readonly AppOptions Options;
        internal readonly ActionProcess ActionProcess;
        private readonly Hashtable arrTabPageLabels = new Hashtable();
        private readonly List<Color> arrCellPatternColors = new List<Color>();
        private EventHandler btnNextClickHandler, btnBackClickHandler, btnFinishClickHandler;
        private object tblCombineColumns_lastUsedDelimiter;

        private XtraTabControl pcMain;
        private XtraTabPage tsWelcome, tsSelectTable, tsKeyColumns, tsActionColumns, tsFinish;
        private PanelControl StepNamesPanel, AutoSelectTableTipPanel, pnlActionProgress, pnlCommand;
        private PictureBox CurrentStepIndicatorImage;
        private ButtonEdit edSourceRange;
        private CheckEdit cbDataRangeHasHeader, cbIgnoreExtraSpacesSSR, cbIgnoreEmptyValuesSSR, cbMergeUniqueValues, cbMergeNonEmptyValues;
        private TreeList tblKeyColumns, tblCombineColumns;
        private TreeListColumn colKeyColumnChecked, NamesColumnSSR, FirstRangeRowContentSSR, colCombineColumnChecked, colCombineColumnName, colCombineColumnDelimiter;
        private RepositoryItemComboBox DelimiterRepositoryItemComboBox;
        private SimpleButton btnSelectAllKeyColumns, btnUnselectAllKeyColumns, btnSelectAllCombinedColumn, btnClearAllCombinedColumn;
        private SimpleButton btnBack, btnNext, btnFinish, btnStop, btnCancel, btnBuyNow, btnEnterCode;
        private LabelControl lblTrialInfo, lblKeyColumnsCount, lblCombineColumnsCount, lblSingleRangeAction, lblSingleRangeKeyColumns;
        private LabelControl lblFinishHeader, lblFinishMessage, lblRowsCountLabel, lblRowsCount;
        private LinkLabel lblHomePage;
        private ProgressBarControl pbSearch;
        private BarManager addinBarManager;
        private Bar bar1;
        private BarButtonItem btnAbout, btnHelp, btnSupport, btnReg;

        internal crwWizard(AdxThreadInfo threadInfo)
        {
            InitializeComponent();
            Options = new AppOptions();
            ActionProcess = new ActionProcess(Options);
            // The handlers are attached before UpdateInfoPanelsState and the first page selection.
            ActionProcess.SourceSSR.AfterFillColumnNames += Source_AfterFillColumnNames;
            ActionProcess.BeforeStart += ActionProcess_BeforeStart;
            ActionProcess.AfterFinish += ActionProcess_AfterFinish;
            ActionProcess.ProcessRows += ActionProcess_ProcessRows;
            UpdateInfoPanelsState(threadInfo);
            // A registered and activated copy skips the welcome page, which shows the trial state
            // and the buy buttons.
            pcMain.SelectedTabPage = threadInfo.RegisteredVersion && threadInfo.ActivatedVersion ? tsSelectTable : tsWelcome;
            Wizard_RefreshCaption(pcMain.SelectedTabPage);
            RefreshButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the bar manager, so it is disposed here.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region InitializeComponent
        private static T Add<T>(Control AParent, T AControl, int x, int y, int w, int h, string AText) where T : Control
        {
            // A null text leaves the control's default text.
            AControl.SetBounds(x, y, w, h);
            if (AText != null)
                AControl.Text = AText;
            AParent.Controls.Add(AControl);
            return AControl;
        }

        private static CheckEdit AddCheck(Control AParent, int y, string ACaption, EventHandler AHandler)
        {
            CheckEdit check = Add(AParent, new CheckEdit(), 20, y, 420, 22, null);
            check.Properties.Caption = ACaption;
            check.CheckedChanged += AHandler;
            return check;
        }

        private SimpleButton AddButton(Control AParent, int x, int y, string AText, EventHandler AHandler)
        {
            SimpleButton button = Add(AParent, new SimpleButton(), x, y, 90, 24, AText);
            button.Click += AHandler;
            return button;
        }

        private XtraTabPage AddPage(string AStepName)
        {
            XtraTabPage page = new XtraTabPage();
            page.Text = AStepName;
            // TabIndex is the page count before the add, so it equals the page's position.
            // GotoPage relies on this, and step labels are placed 26 px apart: page 0 at y 12,
            // page 1 at 38.
            page.TabIndex = pcMain.TabPages.Count;
            pcMain.TabPages.Add(page);
            Add(page, new LabelControl(), 20, 10, 420, 20, AStepName).Font = new Font(Font, FontStyle.Bold);
            // Each page is the key to its step label on the left panel.
            arrTabPageLabels[page] = Add(StepNamesPanel, new LabelControl(), 24, 12 + 26 * page.TabIndex, 120, 20, AStepName);
            return page;
        }

        private static TreeListColumn AddColumn(TreeList ATree, string ACaption, int AWidth, RepositoryItem AEdit)
        {
            TreeListColumn column = new TreeListColumn();
            column.Caption = ACaption;
            column.Width = AWidth;
            column.ColumnEdit = AEdit;
            column.OptionsColumn.AllowEdit = AEdit != null;
            ATree.Columns.Add(column);
            // Columns appear in the order they are added. A column with no editor cannot be
            // edited.
            column.VisibleIndex = ATree.Columns.Count - 1;
            return column;
        }

        private TreeList AddColumnsTree(Control AParent)
        {
            TreeList tree = Add(AParent, new TreeList(), 20, 66, 420, 170, null);
            // Both trees use the key-column draw and click handlers.
            tree.CustomDrawNodeCell += tblKeyColumns_CustomDrawNodeCell;
            tree.MouseClick += tblKeyColumns_MouseClick;
            return tree;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            ClientSize = new Size(640, 430);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            Text = Consts.ProductName;
            KeyDown += crwWizard_KeyDown;
            FormClosing += crwWizard_FormClosing;

            pcMain = Add(this, new XtraTabControl(), 0, 0, 0, 0, null);
            pcMain.Dock = DockStyle.Fill;
            pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            StepNamesPanel = Add(this, new PanelControl(), 0, 0, 150, 0, null);
            StepNamesPanel.Dock = DockStyle.Left;
            CurrentStepIndicatorImage = Add(StepNamesPanel, new PictureBox(), 8, 12, 12, 20, null);
            CurrentStepIndicatorImage.BackColor = SystemColors.Highlight;
            pnlCommand = Add(this, new PanelControl(), 0, 0, 0, 44, null);
            pnlCommand.Dock = DockStyle.Bottom;
            btnBack = AddButton(pnlCommand, 255, 10, "< &Back", btnBack_Click);
            btnNext = AddButton(pnlCommand, 350, 10, "&Next >", btnNext_Click);
            btnFinish = AddButton(pnlCommand, 445, 10, "&Finish", btnFinish_Click);
            btnStop = AddButton(pnlCommand, 445, 10, "&Stop", btnStop_Click);
            btnCancel = AddButton(pnlCommand, 540, 10, "Cancel", null);
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;

            addinBarManager = new BarManager(components);
            bar1 = new Bar();
            bar1.BarName = bar1.Text = "Tools";
            btnAbout = new BarButtonItem(addinBarManager, "About");
            btnAbout.ItemClick += btnAbout_ItemClick;
            btnHelp = new BarButtonItem(addinBarManager, "Help");
            btnHelp.ItemClick += btnHelp_ItemClick;
            btnSupport = new BarButtonItem(addinBarManager, "Support");
            btnSupport.ItemClick += btnSupport_ItemClick;
            btnReg = new BarButtonItem(addinBarManager, "Register");
            btnReg.ItemClick += btnReg_ItemClick;
            addinBarManager.Bars.Add(bar1);
            bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(btnAbout), new LinkPersistInfo(btnHelp), new LinkPersistInfo(btnSupport), new LinkPersistInfo(btnReg) });
            addinBarManager.Form = pnlCommand;
            StandaloneBarDockControl footer = Add(pnlCommand, new StandaloneBarDockControl(), 4, 8, 250, 28, null);
            addinBarManager.DockControls.Add(footer);
            bar1.DockStyle = BarDockStyle.Standalone;
            bar1.StandaloneBarDockControl = footer;

            tsWelcome = AddPage("Welcome");
            Add(tsWelcome, new LabelControl(), 20, 40, 420, 60, "This wizard merges the rows of a table that have the same values\nin the key columns, and joins the values of the other columns\nyou pick with a delimiter.");
            lblTrialInfo = Add(tsWelcome, new LabelControl(), 20, 120, 420, 20, null);
            btnBuyNow = AddButton(tsWelcome, 20, 150, "Buy Now", btnBuyNow_Click);
            btnEnterCode = AddButton(tsWelcome, 120, 150, "Enter Code", btnEnterCode_Click);
            lblHomePage = Add(tsWelcome, new LinkLabel(), 20, 190, 420, 20, Consts.ProductHomePage);
            lblHomePage.Links[0].LinkData = Consts.ProductHomePage;
            lblHomePage.LinkClicked += lblHomePage_LinkClicked;

            tsSelectTable = AddPage("Select table");
            Add(tsSelectTable, new LabelControl(), 20, 40, 420, 20, "Select your table:");
            edSourceRange = Add(tsSelectTable, new ButtonEdit(), 20, 62, 300, 22, null);
            edSourceRange.ButtonClick += RangeInputbox_ButtonClick;
            AutoSelectTableTipPanel = Add(tsSelectTable, new PanelControl(), 20, 100, 420, 40, null);
            Add(AutoSelectTableTipPanel, new LabelControl(), 6, 6, 400, 28, "Tip: select your table, or click a cell in it, before you start the wizard.");

            tsKeyColumns = AddPage("Key columns");
            cbDataRangeHasHeader = AddCheck(tsKeyColumns, 40, "My table has headers", cbRangeHasHeader_CheckedChanged);
            tblKeyColumns = AddColumnsTree(tsKeyColumns);
            colKeyColumnChecked = AddColumn(tblKeyColumns, "", 30, new RepositoryItemCheckEdit());
            NamesColumnSSR = AddColumn(tblKeyColumns, "Columns", 190, null);
            FirstRangeRowContentSSR = AddColumn(tblKeyColumns, "First row", 180, null);
            tblKeyColumns.CellValueChanged += delegate { RefreshItemsCountLabelsSSR(); };
            lblKeyColumnsCount = Add(tsKeyColumns, new LabelControl(), 20, 240, 220, 20, null);
            btnSelectAllKeyColumns = AddButton(tsKeyColumns, 250, 238, "Select all", btnSelectAllKeyColumns_Click);
            btnUnselectAllKeyColumns = AddButton(tsKeyColumns, 350, 238, "Unselect all", btnSelectAllKeyColumns_Click);
            cbIgnoreExtraSpacesSSR = AddCheck(tsKeyColumns, 266, "Ignore extra spaces", IgnoreExtraSpaces_CheckedChanged);
            cbIgnoreEmptyValuesSSR = AddCheck(tsKeyColumns, 290, "Ignore empty values", IgnoreEmptyValues_CheckedChanged);

            tsActionColumns = AddPage("Columns to combine");
            Add(tsActionColumns, new LabelControl(), 20, 40, 420, 20, "Tick the columns whose values are combined and pick their delimiters:");
            tblCombineColumns = AddColumnsTree(tsActionColumns);
            DelimiterRepositoryItemComboBox = new RepositoryItemComboBox();
            DelimiterRepositoryItemComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            DelimiterRepositoryItemComboBox.CloseUp += DelimiterRepositoryItemComboBox_CloseUp;
            DelimiterRepositoryItemComboBox.DrawItem += DelimiterRepositoryItemComboBox_DrawItem;
            FillDelimiterTypeComboBox(DelimiterRepositoryItemComboBox.Items, Consts.ValueDelimiters);
            tblCombineColumns.RepositoryItems.Add(DelimiterRepositoryItemComboBox);
            colCombineColumnChecked = AddColumn(tblCombineColumns, "", 30, new RepositoryItemCheckEdit());
            colCombineColumnName = AddColumn(tblCombineColumns, "Columns", 250, null);
            colCombineColumnDelimiter = AddColumn(tblCombineColumns, "Delimiter", 120, DelimiterRepositoryItemComboBox);
            tblCombineColumns.CellValueChanging += tblCombineColumns_CellValueChanging;
            tblCombineColumns.ShownEditor += tblCombineColumns_ShownEditor;
            lblCombineColumnsCount = Add(tsActionColumns, new LabelControl(), 20, 240, 220, 20, null);
            btnSelectAllCombinedColumn = AddButton(tsActionColumns, 250, 238, "Select all", btnSelectAllCombinedColumn_Click);
            btnClearAllCombinedColumn = AddButton(tsActionColumns, 350, 238, "Unselect all", btnSelectAllCombinedColumn_Click);
            cbMergeUniqueValues = AddCheck(tsActionColumns, 266, "Combine unique values only", cbMergeUniqueValues_CheckedChanged);
            cbMergeNonEmptyValues = AddCheck(tsActionColumns, 290, "Skip empty values", cbMergeNonEmptyValues_CheckedChanged);

            tsFinish = AddPage("Finish");
            lblFinishHeader = Add(tsFinish, new LabelControl(), 20, 40, 420, 20, "Ready to combine rows");
            lblFinishMessage = Add(tsFinish, new LabelControl(), 20, 62, 420, 20, Consts.CaptionStartSearching);
            lblSingleRangeAction = Add(tsFinish, new LabelControl(), 20, 90, 420, 20, "Rows of the table {0} are combined; these columns are merged:");
            lblSingleRangeKeyColumns = Add(tsFinish, new LabelControl(), 20, 112, 420, 120, null);
            pnlActionProgress = Add(tsFinish, new PanelControl(), 20, 240, 420, 50, null);
            pnlActionProgress.Visible = false;
            pbSearch = Add(pnlActionProgress, new ProgressBarControl(), 4, 4, 410, 20, null);
            lblRowsCountLabel = Add(pnlActionProgress, new LabelControl(), 4, 28, 120, 18, "Rows processed:");
            lblRowsCount = Add(pnlActionProgress, new LabelControl(), 130, 28, 120, 18, null);

            pcMain.SelectedPageChanging += pcMain_SelectedPageChanging;
            pcMain.SelectedPageChanged += pcMain_SelectedPageChanged;
            pcMain.BringToFront();
            ResumeLayout(false);
        }
        #endregion InitializeComponent

        #region Execute
        /// <summary>
        /// Opens the wizard from Excel's window for the active worksheet. Returns true when the rows
        /// were combined; the result is then shown.
        /// </summary>
        public static bool Execute(ADXAddinModule addinModule)
        {
            try
            {
                if (activeForm != null)
                    return false;
                // Unless a debugger is attached, the wizard runs only when Excel's main window
                // (class XLMAIN) is in the foreground.
                if (!Debugger.IsAttached && !String.Equals(adxWindows.GetClassName(adxWindows.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, Consts.ProductNameShort, Consts.msgNotSupportedVersion))
                    return false;
                // A chart sheet or other non-worksheet makes the call end quietly.
                if (!XL.adxWorksheetUtils.IsWorksheet(XL.adxExcelUtils.Application.ActiveSheet))
                    return false;
                Excel._Workbook book = XL.adxExcelUtils.Application.ActiveWorkbook;
                // A group of selected sheets or a shared workbook ends with a warning naming the
                // workbook.
                if (XL.adxExcelUtils.Application.ActiveWindow != null && XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
                    throw new XL.EAdxExcelAddinWarning(String.Format(Consts.msgWarningMultipleSheetsSelected, book.Name));
                if (XL.adxWorkbookUtils.IsShared(XL.adxExcelUtils.Application.ActiveWorkbook))
                    throw new XL.EAdxExcelAddinWarning(String.Format(Consts.msgWarningCantProcessSharedWorkbook, book.Name));
                // The input is checked before the licence, so bad input is reported even after the
                // trial has ended.
                CheckInputData();
                using (AdxThreadInfo thr = new AdxThreadInfo())
                {
                    // Near or past the end of the trial, an unactivated copy opens only if the
                    // trial form returns OK.
                    if (!thr.ActivatedVersion && thr.TrialDays < Consts.TRIAL_MIN_DAYS_LEFT && thr.ShowTrialForm() != DialogResult.OK)
                        return false;
                    // thr is read only while the wizard is built and is disposed right after.
                    activeForm = new crwWizard(thr);
                }
                try
                {
                    // activeForm stays set for the whole dialog, so a second Execute during it
                    // returns false.
                    bool result = activeForm.ShowDialog() == DialogResult.OK;
                    if (result)
                    {
                        MessageBox.Show(activeForm.ActionProcess.GetFinalMessage(), Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        using (AdxThreadInfo thr = new AdxThreadInfo())
                        {
                            // Days passed is TRIAL_MAX_DAYS minus the days left. Once more than
                            // TRIAL_NAGSCREEN_DAYS_PASSED have passed, the trial form follows each
                            // successful run.
                            if ((!thr.RegisteredVersion || !thr.ActivatedVersion) && Consts.TRIAL_MAX_DAYS - thr.TrialDays > Consts.TRIAL_NAGSCREEN_DAYS_PASSED)
                                thr.ShowTrialForm();
                        }
                    }
                    return result;
                }
                finally
                {
                    // The run switches Interactive off and leaves it so; it is switched back here.
                    activeForm.Dispose();
                    activeForm = null;
                    XL.adxExcelUtils.Application.ScreenUpdating = true;
                    XL.adxExcelUtils.Application.Interactive = true;
                    XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
                }
            }
            catch (XL.EAdxExcelAddinAbortException)
            {
                // An abort ends quietly. A warning is shown as an HTML message box, and both
                // return false.
                return false;
            }
            catch (XL.EAdxExcelAddinWarning ex)
            {
                MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// A cell of an Excel table gives the table's data rows; any other range grows to the block
        /// of used cells around it.
        /// </summary>
        private Excel.Range AutoExpandRange(Excel.Range ARange)
        {
            // For a table with no data rows, only the first cell of the given range is returned.
            if (XL.adxRangeUtils.HasListObject(ARange))
            {
                object listObject = XL.adxRangeUtils.GetListObject(ARange);
                return XL.adxListObjectUtils.GetListRowsCount(listObject) > 0 ? XL.adxListObjectUtils.Get_DataBodyRange(listObject) : (Excel.Range)ARange.Cells[1, 1];
            }
            // If no used block is found, the range is kept as given.
            return XL.adxRangeUtils.GetUsedDataRange(XL.adxRangeUtils.ExpandRange(ARange)) ?? ARange;
        }

        /// <summary>
        /// Runs the combine once the pages are checked: the choices go to the process, and the run
        /// starts for an activated copy or while trial days are left.
        /// </summary>
        private void Processdata()
        {
            pcMain.SelectedTabPage = tsFinish;
            // A SelectedPageChanging handler can cancel the switch, so the run goes on only once
            // the finish page is actually showing.
            if (pcMain.SelectedTabPage != tsFinish)
                return;
            ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
            // Options are saved before the licence check, so the choices are kept even if the run
            // does not start.
            Options.Save();
            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                if ((!thr.RegisteredVersion || !thr.ActivatedVersion) && thr.TrialDays < Consts.TRIAL_MIN_DAYS_LEFT)
                    return;
            }
            try
            {
                ActionProcess.Run();
            }
            catch (XL.EAdxExcelAddinWarning ex)
            {
                MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancel closes the dialog, so Execute returns false and shows no final message.
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion Execute

        #region Licence
        private void DisconnectButtonHandlers()
        {
            // RemoveAll drops every copy of each handler. Calling Connect again therefore never
            // leaves a handler attached twice.
            btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
            btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
        }

        private void ConnectButtonHandlers()
        {
            DisconnectButtonHandlers();
            btnNextClickHandler += internalNextClick;
            btnBackClickHandler += internalBackClick;
            btnFinishClickHandler += internalFinishClick;
        }

        /// <summary>
        /// Next, Back and Finish work for an activated copy or while trial days are left; after the
        /// trial they are cut off and hidden.
        /// </summary>
        private void UpdateInfoPanelsState(AdxThreadInfo thr)
        {
            // The handlers are dropped first, so an expired trial leaves Next, Back and Finish
            // with none.
            DisconnectButtonHandlers();
            // Both flags are needed; a registered copy that is not activated is treated as a
            // trial.
            bool registered = thr.RegisteredVersion && thr.ActivatedVersion;
            btnReg.Visibility = registered ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnBuyNow.Visible = btnEnterCode.Visible = !registered;
            if (registered)
            {
                lblTrialInfo.Text = thr.InfRec;
                ConnectButtonHandlers();
            }
            else if (thr.TrialDays >= Consts.TRIAL_MIN_DAYS_LEFT)
            {
                lblTrialInfo.Text = string.Format(Consts.msgTrialInfo, thr.TrialDays);
                if (thr.TrialDays <= Consts.TRIAL_WARNING_DAYS_LEFT)
                    lblTrialInfo.ForeColor = Color.Red;
                ConnectButtonHandlers();
            }
            else
            {
                lblTrialInfo.Text = Consts.msgTrialExpired;
                lblTrialInfo.ForeColor = Color.Red;
                btnNext.Visible = btnBack.Visible = btnFinish.Visible = false;
            }
        }

        private void ActivateProduct()
        {
            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                thr.AppObject.Method2(Consts.ProductName, Consts.ProductHelpFilePath, "Excel");
                UpdateInfoPanelsState(thr);
            }
            RefreshButtons();
        }
        #endregion Licence

        #region Pages
        private void GotoPage(int AStep)
        {
            // Hidden pages are skipped. At either end the loop stops and the page stays the same,
            // so Back from page 0 does nothing.
            for (int i = pcMain.SelectedTabPage.TabIndex + AStep; i >= 0 && i < pcMain.TabPages.Count; i += AStep)
            {
                if (pcMain.TabPages[i].PageVisible)
                {
                    pcMain.SelectedTabPage = pcMain.TabPages[i];
                    return;
                }
            }
        }

        private void GotoNextPage()
        {
            GotoPage(1);
        }

        private void GotoPrevPage()
        {
            GotoPage(-1);
        }

        private void RefreshButtons()
        {
            XtraTabPage page = pcMain.SelectedTabPage;
            btnBack.Enabled = page != tsWelcome;
            btnBack.Visible = btnCancel.Visible = page != tsFinish;
            // Finish takes the place of Next on the columns page. Stop sits where Finish is and
            // shows only on the finish page.
            btnNext.Visible = page != tsFinish && page != tsActionColumns;
            btnFinish.Visible = page == tsActionColumns;
            btnStop.Visible = page == tsFinish;
        }
        #endregion Pages

        #region Key columns
        private int GetCheckedCount(TreeList ATree)
        {
            int count = 0;
            foreach (TreeListNode node in ATree.Nodes)
                if (node.Visible && (bool)node.GetValue(ATree.Columns[0]))
                    count++;
            return count;
        }

        private int GetVisibleCount(TreeList ATree)
        {
            int count = 0;
            foreach (TreeListNode node in ATree.Nodes)
                if (node.Visible)
                    count++;
            return count;
        }

        private void RefreshItemsCountLabelsSSR()
        {
            lblKeyColumnsCount.Text = string.Format("Selected {0} of {1} columns", GetCheckedCount(tblKeyColumns), tblKeyColumns.Nodes.Count);
        }

        private void SetAllKeyColumnsCheckedState(bool AChecked)
        {
            foreach (TreeListNode node in tblKeyColumns.Nodes)
                node.SetValue(colKeyColumnChecked, AChecked);
            RefreshItemsCountLabelsSSR();
        }

        /// <summary>
        /// Makes the ticked columns the key columns. At least one column must be ticked and one left
        /// to combine, and no more than the Excel version's formula can join.
        /// </summary>
        private void CheckKeyColumnsSelectedCount()
        {
            List<xlColumnListItem> keyColumns = ActionProcess.SourceSSR.RangeColumns.KeyColumns;
            // The list is rebuilt, and IsKeyColumn is written for every node, so a column that is
            // no longer ticked is cleared.
            keyColumns.Clear();
            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                xlColumnListItem column = (xlColumnListItem)node.Tag;
                column.IsKeyColumn = (bool)node.GetValue(colKeyColumnChecked);
                if (column.IsKeyColumn)
                    keyColumns.Add(column);
            }
            int count = keyColumns.Count;
            if (count == 0)
                throw new XL.EAdxExcelAddinWarning(Consts.msgWarningNoKeyColumnsSelect);
            // Every column ticked as a key leaves nothing to combine.
            if (count == tblKeyColumns.Nodes.Count)
                throw new XL.EAdxExcelAddinWarning(Consts.msgWarningAllColumnsSelectedAsKey);
            bool xl2007 = XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2007;
            int maxCount = xl2007 ? Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2007 : Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2003;
            // With IgnoreExtraSpaces set, the ignore-spaces limit for the Excel version applies,
            // and the warning adds the plain limit.
            int limit = !Options.IgnoreExtraSpaces ? maxCount : xl2007 ? Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 : Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003;
            if (count > limit)
                throw new EDRETooManyKeyColumnsWarning(string.Format(Consts.msgTooManykeyColumnsWarning, count, limit, count - limit)
                    + (Options.IgnoreExtraSpaces ? "<br><br>" + string.Format(Consts.msgTooManykeyColumnsIgnoreSpacesWarning, maxCount) : string.Empty));
        }
        #endregion Key columns

        #region Columns to combine
        /// <summary>
        /// One node per column of the table (its tag is the column): tick, name and delimiter. A
        /// text-only refresh keeps the ticks and delimiters and renames the nodes.
        /// </summary>
        private void CombinedColumnsTable_Populate(bool AOnlyRefreshText)
        {
            xlColumnList columns = ActionProcess.SourceSSR.RangeColumns;
            tblCombineColumns.BeginUnboundLoad();
            try
            {
                // The rename loop indexes nodes by column position, so a text-only refresh expects
                // as many nodes as columns.
                if (!AOnlyRefreshText || tblCombineColumns.Nodes.Count == 0)
                {
                    tblCombineColumns.Nodes.Clear();
                    foreach (xlColumnListItem column in columns)
                        tblCombineColumns.AppendNode(new object[] { false, column.ColumnName, null }, -1, column);
                }
                for (int i = 0; i < columns.Count; i++)
                    tblCombineColumns.Nodes[i].SetValue(colCombineColumnName, columns[i].ColumnName);
            }
            finally
            {
                tblCombineColumns.EndUnboundLoad();
            }
            CombinedColumnsTable_RefreshItemsCountLabels();
        }

        /// <summary>
        /// Key columns are not offered for combining.
        /// </summary>
        private void CombinedColumnsTable_HideKeyColumns()
        {
            foreach (TreeListNode node in tblCombineColumns.Nodes)
                node.Visible = !((xlColumnListItem)node.Tag).IsKeyColumn;
            CombinedColumnsTable_RefreshItemsCountLabels();
        }

        private void CombinedColumnsTable_RefreshItemsCountLabels()
        {
            lblCombineColumnsCount.Text = string.Format("Selected {0} of {1} columns", GetCheckedCount(tblCombineColumns), GetVisibleCount(tblCombineColumns));
        }

        /// <summary>
        /// A ticked column without a delimiter gets the one used last, or the first of the list.
        /// </summary>
        private void CombinedColumnsTable_SetChecked(TreeListNode ANode, bool AChecked)
        {
            ANode.SetValue(colCombineColumnChecked, AChecked);
            if (AChecked && ANode.GetValue(colCombineColumnDelimiter) == null)
                ANode.SetValue(colCombineColumnDelimiter, tblCombineColumns_lastUsedDelimiter ?? tblCombineColumns_DefaultDelimiter);
        }

        private void CombinedColumnsTable_SetAllColumnsChecked(bool AChecked)
        {
            foreach (TreeListNode node in tblCombineColumns.Nodes)
                if (node.Visible)
                    CombinedColumnsTable_SetChecked(node, AChecked);
            CombinedColumnsTable_RefreshItemsCountLabels();
        }

        /// <summary>
        /// Hands the ticked columns with their delimiters to the process; each needs a delimiter.
        /// </summary>
        private void CombinedColumnsTable_Validate()
        {
            List<CombinedColumnsItem> combined = ActionProcess.SourceSSR.CombinedColumns;
            combined.Clear();
            foreach (TreeListNode node in tblCombineColumns.Nodes)
            {
                if (!node.Visible || !(bool)node.GetValue(colCombineColumnChecked))
                    continue;
                object value = node.GetValue(colCombineColumnDelimiter);
                // The cell holds either a ValueDelimiter from the list or a plain string.
                string delimiter = value is ValueDelimiter ? ((ValueDelimiter)value).Delimiter : value as string;
                if (string.IsNullOrEmpty(delimiter))
                {
                    // The node with no delimiter is focused before the warning, so that row is the
                    // one shown.
                    tblCombineColumns.FocusedNode = node;
                    throw new XL.EAdxExcelAddinWarning(Consts.msgWarningCombineColumnsFillDelimiter);
                }
                combined.Add(new CombinedColumnsItem((xlColumnListItem)node.Tag, delimiter));
            }
            if (combined.Count == 0)
                throw new XL.EAdxExcelAddinWarning(Consts.msgWarningCombineColumnsNoColumnsSelected);
        }
        #endregion Columns to combine
    }
}
