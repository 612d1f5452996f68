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
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.XLDupRemover.Actions;
using AddinExpress.AddIns.XLDupRemover.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using DuplicateRemover.Engine;

namespace AddinExpress.AddIns.XLDupRemover.Forms {
    internal partial class xdrWizard : XtraForm {
        /// <summary>
        /// At most this many key columns are listed on the final page (the last two lines then give
        /// way to an ellipsis and the total).
        /// </summary>
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 12;
        /// <summary>
        /// The one dialog of the add-in open at a time, the wizard or the quick remover.
        /// </summary>
        private static Form activeForm;

        private System.ComponentModel.IContainer components;
        internal readonly AppOptions Options;
        internal readonly ActionProcess ActionProcess;
        private readonly Hashtable arrTabPageLabels = new Hashtable();
        private readonly List<Color> arrCellPatternColors = new List<Color>();
        private EventHandler btnNextClickHandler;
        private EventHandler btnBackClickHandler;
        private EventHandler btnFinishClickHandler;
        private readonly RadioButtonsEnum<FindDataTypeSSR, CheckEdit> FindDataTypeSSR_RadioButtons = new RadioButtonsEnum<FindDataTypeSSR, CheckEdit>();
        private readonly RadioButtonsEnum<FindDataTypeCTR, CheckEdit> FindDataTypeCTR_RadioButtons = new RadioButtonsEnum<FindDataTypeCTR, CheckEdit>();
        private readonly RadioButtonsEnum<ProcessAction, CheckEdit> ProcessAction_RadioButtons = new RadioButtonsEnum<ProcessAction, CheckEdit>();
        private readonly RadioButtonsEnum<CopyOption, CheckEdit> CopyOption_RadioButtons = new RadioButtonsEnum<CopyOption, CheckEdit>();

        private XtraTabControl pcMain;
        private XtraTabPage tsWelcome, tsSearchMode, tsSelectRangesCTR, tsSelectDuplicateModeSSR, tsSelectDuplicateModeCTR, tsKeyColumnsSSR, tsKeyColumnsCTR, tsActions, tsFinish;
        private PanelControl StepNamesPanel, AutoSelectTableTipPanel, pnlCommand;
        private PictureBox CurrentStepIndicatorImage;
        private LabelControl lblTrialInfo, lblSourceRange, lblKeyColumnsCountSSR, lblKeyColumnsCountCTR, lblCopyOptions, lblSingleRangeAction, lblSingleRangeKeyColumns, lblProcessing, lblTable2StepLabel;
        private SimpleButton btnBack, btnNext, btnFinish, btnStop, btnCancel, btnBuyNow, btnEnterCode;
        private BarManager addinBarManager;
        private Bar bar1;
        private BarButtonItem btnAbout, btnHelp, btnSupport, btnReg;
        private CheckEdit rbSearchSingleRange, rbSearchCompareTwoLists;
        private CheckEdit rbActSelect, rbActColor, rbActCopy, rbActMoveDuplicates, rbActDeleteDuplicates, rbActAddStatusColumn;
        private CheckEdit rbCopyToNewSheet, rbCopyToNewBook, rbCopyToExistingSheet;
        private CheckEdit cbIgnoreExtraSpacesSSR, cbIgnoreEmptyValuesSSR, cbDataRangeHasHeaderSSR;
        private CheckEdit cbIgnoreExtraSpacesCTR, cbIgnoreEmptyValuesCTR, cbFirstRangeHasHeaderCTR, cbSecondRangeHasHeaderCTR;
        private ButtonEdit edSourceRange, edSecondRangeCTR, edCopyDestRange;
        private ComboBoxEdit cmbDuplicatesColor;
        private TreeList trSecondRange, tblKeyColumnsSSR, tblKeyColumnsCTR;
        private TreeListColumn sheetsTreeColumn, colCheckboxColumnSSR, colColumnNameSSR, colCheckboxColumnCTR, colFirstRangeColumnCTR, colSecondRangeColumnCTR;
        private RepositoryItemComboBox secondRangeColumnsComboBox;
        private ProgressBarControl pbSearch;

        internal xdrWizard(AdxThreadInfo threadInfo) {
            InitializeComponent();
            Options = new AppOptions();
            ActionProcess = new ActionProcess(Options);
            ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
            ActionProcess.SourceSSR.AfterFillColumnNames += KeyColumns_AfterFillColumnNames;
            ActionProcess.FirstSourceCTR.AfterFillColumnNames += KeyColumns_AfterFillColumnNames;
            ActionProcess.SecondSourceCTR.AfterFillColumnNames += SecondSourceCTR_AfterFillColumnNames;
            ActionProcess.BeforeStart += delegate { lblProcessing.Text = Consts.CaptionInterruptSearching; };
            ActionProcess.AfterFinish += delegate { lblProcessing.Text = Consts.msgSearchingFinished; };

            // Table 2 defaults to the active sheet, or to the range of the last comparison when
            // that is still open.
            ActionProcess.SecondSourceCTR.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            // The saved range can belong to a workbook that has since been closed; reading it then
            // throws, so the saved range is dropped and Table 2 falls back to the active sheet.
            if (AppOptions.TemporaryOptions.SecondRangeSave != null) {
                try {
                    edSecondRangeCTR.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle);
                    ActionProcess.SecondSourceCTR.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
                }
                catch {
                    AppOptions.TemporaryOptions.SecondRangeSave = null;
                }
            }
            // The sheets tree is filled only here, so it lists the workbooks and visible sheets
            // open when the wizard was created.
            FillSheetsTree();
            UpdateInfoPanelsState(threadInfo);
            // A registered and activated copy starts on the search mode page and skips the welcome
            // page with its trial buttons.
            pcMain.SelectedTabPage = threadInfo.RegisteredVersion && threadInfo.ActivatedVersion ? tsSearchMode : tsWelcome;
            Wizard_RefreshCaption(pcMain.SelectedTabPage);
            RefreshButtons();
        }

        #region InitializeComponent
        private static T Put<T>(Control AParent, T AControl, int x, int y, int w, int h, string AText) where T : Control {
            AControl.SetBounds(x, y, w, h);
            if (AText != null) AControl.Text = AText;
            AParent.Controls.Add(AControl);
            return AControl;
        }

        private static CheckEdit Check(Control AParent, int y, string ACaption, EventHandler AHandler) {
            CheckEdit checkEdit = Put(AParent, new CheckEdit(), 20, y, 420, 22, null);
            checkEdit.Properties.Caption = ACaption;
            checkEdit.CheckedChanged += AHandler;
            return checkEdit;
        }

        private static CheckEdit Radio(Control AParent, int AGroup, int y, string ACaption, EventHandler AHandler) {
            CheckEdit radio = Check(AParent, y, ACaption, AHandler);
            radio.Properties.CheckStyle = CheckStyles.Radio;
            radio.Properties.RadioGroupIndex = AGroup;
            return radio;
        }

        private ButtonEdit RangeEdit(Control AParent, int y) {
            ButtonEdit edit = Put(AParent, new ButtonEdit(), 20, y, 300, 22, null);
            edit.ButtonClick += RangeInputbox_ButtonClick;
            return edit;
        }

        private XtraTabPage Page(string AStepName, LabelControl AStepLabel) {
            XtraTabPage page = new XtraTabPage();
            page.Text = AStepName;
            // TabIndex is set to the page's position in TabPages; GotoNextPage and GotoPrevPage
            // index TabPages by it, and the forward check in pcMain_SelectedPageChanging compares
            // it.
            page.TabIndex = pcMain.TabPages.Count;
            pcMain.TabPages.Add(page);
            Put(page, new LabelControl(), 20, 10, 420, 20, AStepName).Font = new Font(Font, FontStyle.Bold);
            // A page given an existing label shares that step label with its counterpart of the
            // other search mode. A new label goes one row of 26 below the last control in the
            // panel: with only the indicator image there, the first label sits at 12 + 26 * 1 =
            // 38.
            if (AStepLabel == null)
                AStepLabel = Put(StepNamesPanel, new LabelControl(), 24, 12 + 26 * StepNamesPanel.Controls.Count, 120, 20, AStepName);
            // This maps each page to its step label, so later pages can reuse the label of a page
            // built earlier.
            arrTabPageLabels[page] = AStepLabel;
            return page;
        }

        private TreeList KeyColumnsTree(Control AParent, params TreeListColumn[] AColumns) {
            TreeList tree = Put(AParent, new TreeList(), 20, 66, 420, 170, null);
            tree.Columns.AddRange(AColumns);
            for (int i = 0; i < AColumns.Length; i++)
                AColumns[i].VisibleIndex = i;
            // The first column must hold a bool; GetCheckedCount and ValidateKeyColumns cast its
            // value without a check.
            AColumns[0].ColumnEdit = new RepositoryItemCheckEdit();
            tree.CellValueChanged += tblKeyColumns_CellValueChanged;
            tree.MouseClick += tblKeyColumns_MouseClick;
            return tree;
        }

        private static TreeListColumn Column(string ACaption, int AWidth) {
            TreeListColumn column = new TreeListColumn();
            column.Caption = ACaption;
            column.Width = AWidth;
            return column;
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            ClientSize = new Size(640, 430);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            Text = Consts.ProductName;
            KeyDown += xdrWizard_KeyDown;
            FormClosing += xdrWizard_FormClosing;

            pcMain = Put(this, new XtraTabControl(), 0, 0, 0, 0, null);
            pcMain.Dock = DockStyle.Fill;
            pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            StepNamesPanel = Put(this, new PanelControl(), 0, 0, 150, 0, null);
            StepNamesPanel.Dock = DockStyle.Left;
            pnlCommand = Put(this, new PanelControl(), 0, 0, 0, 44, null);
            pnlCommand.Dock = DockStyle.Bottom;
            btnBack = Put(pnlCommand, new SimpleButton(), 300, 10, 80, 24, "< Back");
            btnNext = Put(pnlCommand, new SimpleButton(), 385, 10, 80, 24, "Next >");
            btnFinish = Put(pnlCommand, new SimpleButton(), 470, 10, 80, 24, "Finish");
            btnStop = Put(pnlCommand, new SimpleButton(), 470, 10, 80, 24, "Stop");
            btnCancel = Put(pnlCommand, new SimpleButton(), 555, 10, 80, 24, "Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            btnBack.Click += btnBack_Click;
            btnNext.Click += btnNext_Click;
            btnFinish.Click += btnFinish_Click;
            btnStop.Click += btnStop_Click;

            addinBarManager = new BarManager(components);
            bar1 = new Bar();
            bar1.BarName = bar1.Text = "Tools";
            btnAbout = new BarButtonItem();
            btnAbout.Caption = "About";
            btnAbout.ItemClick += btnAbout_ItemClick;
            btnHelp = new BarButtonItem();
            btnHelp.Caption = "Help";
            btnHelp.ItemClick += btnHelp_ItemClick;
            btnSupport = new BarButtonItem();
            btnSupport.Caption = "Support";
            btnSupport.ItemClick += btnSupport_ItemClick;
            btnReg = new BarButtonItem();
            btnReg.Caption = "Register";
            btnReg.ItemClick += btnReg_ItemClick;
            addinBarManager.Bars.Add(bar1);
            addinBarManager.Items.AddRange(new BarItem[] { btnAbout, btnHelp, btnSupport, btnReg });
            bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(btnAbout), new LinkPersistInfo(btnHelp), new LinkPersistInfo(btnSupport), new LinkPersistInfo(btnReg) });
            addinBarManager.Form = pnlCommand;
            StandaloneBarDockControl footerBarDockControl = Put(pnlCommand, new StandaloneBarDockControl(), 4, 8, 290, 28, null);
            addinBarManager.DockControls.Add(footerBarDockControl);
            bar1.DockStyle = BarDockStyle.Standalone;
            bar1.StandaloneBarDockControl = footerBarDockControl;

            CurrentStepIndicatorImage = Put(StepNamesPanel, new PictureBox(), 8, 12, 12, 20, null);
            CurrentStepIndicatorImage.BackColor = SystemColors.Highlight;

            tsWelcome = Page("Welcome", null);
            Put(tsWelcome, new LabelControl(), 20, 40, 420, 60, "This wizard finds duplicate or unique rows in a table, or compares two tables,\nand then selects, colors, copies, moves or deletes the rows found,\nor marks them in a status column.");
            lblTrialInfo = Put(tsWelcome, new LabelControl(), 20, 120, 420, 20, null);
            btnBuyNow = Put(tsWelcome, new SimpleButton(), 20, 150, 100, 24, "Buy Now");
            btnBuyNow.Click += btnBuyNow_Click;
            btnEnterCode = Put(tsWelcome, new SimpleButton(), 130, 150, 100, 24, "Enter Code");
            btnEnterCode.Click += btnEnterCode_Click;

            tsSearchMode = Page("Search mode", null);
            rbSearchSingleRange = Radio(tsSearchMode, 1, 40, "Search for duplicates or uniques in a single table", SelectSearchMode_CheckedChanged);
            rbSearchCompareTwoLists = Radio(tsSearchMode, 1, 64, "Compare two tables", SelectSearchMode_CheckedChanged);
            lblSourceRange = Put(tsSearchMode, new LabelControl(), 20, 100, 420, 20, Consts.CaptionSelectDataRangeSSR);
            edSourceRange = RangeEdit(tsSearchMode, 122);
            AutoSelectTableTipPanel = Put(tsSearchMode, new PanelControl(), 20, 156, 420, 40, null);
            Put(AutoSelectTableTipPanel, new LabelControl(), 6, 6, 400, 28, "Tip: select your table, or click a cell in it, before you start the wizard.");

            lblTable2StepLabel = Put(StepNamesPanel, new LabelControl(), 24, 12 + 26 * StepNamesPanel.Controls.Count, 120, 20, "Table 2");
            tsSelectRangesCTR = Page("Select Table 2", lblTable2StepLabel);
            Put(tsSelectRangesCTR, new LabelControl(), 20, 40, 420, 20, "Pick the sheet of Table 2, then its range:");
            trSecondRange = Put(tsSelectRangesCTR, new TreeList(), 20, 62, 420, 150, null);
            sheetsTreeColumn = Column("Workbooks and sheets", 400);
            trSecondRange.Columns.Add(sheetsTreeColumn);
            sheetsTreeColumn.VisibleIndex = 0;
            trSecondRange.NodeCellStyle += trSecondRange_NodeCellStyle;
            trSecondRange.MouseClick += tblKeyColumns_MouseClick;
            trSecondRange.FocusedNodeChanged += trSecondRange_FocusedNodeChanged;
            edSecondRangeCTR = RangeEdit(tsSelectRangesCTR, 222);

            tsSelectDuplicateModeSSR = Page("Find", null);
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicates, Radio(tsSelectDuplicateModeSSR, 2, 40, "Duplicates (except 1st occurrences)", FindDataTypeSSR_CheckedChanged));
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsDuplicatesAnd1stOne, Radio(tsSelectDuplicateModeSSR, 2, 64, "Duplicates + 1st occurrences", FindDataTypeSSR_CheckedChanged));
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniques, Radio(tsSelectDuplicateModeSSR, 2, 88, "Uniques", FindDataTypeSSR_CheckedChanged));
            FindDataTypeSSR_RadioButtons.Add(FindDataTypeSSR.fdsUniquesAnd1stOne, Radio(tsSelectDuplicateModeSSR, 2, 112, "Uniques + 1st occurrences of duplicates", FindDataTypeSSR_CheckedChanged));
            tsSelectDuplicateModeCTR = Page("Find", (LabelControl)arrTabPageLabels[tsSelectDuplicateModeSSR]);
            FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRDuplicates, Radio(tsSelectDuplicateModeCTR, 3, 40, "Duplicates: rows of Table 1 found in Table 2", FindDataTypeCTR_CheckedChanged));
            FindDataTypeCTR_RadioButtons.Add(FindDataTypeCTR.fdCTRUniques, Radio(tsSelectDuplicateModeCTR, 3, 64, "Uniques: rows of Table 1 not found in Table 2", FindDataTypeCTR_CheckedChanged));

            tsKeyColumnsSSR = Page("Key columns", null);
            cbDataRangeHasHeaderSSR = Check(tsKeyColumnsSSR, 40, "My table has headers", cbRangeHasHeader_CheckedChanged);
            colCheckboxColumnSSR = Column("", 30);
            colColumnNameSSR = Column("Columns", 370);
            tblKeyColumnsSSR = KeyColumnsTree(tsKeyColumnsSSR, colCheckboxColumnSSR, colColumnNameSSR);
            lblKeyColumnsCountSSR = Put(tsKeyColumnsSSR, new LabelControl(), 20, 240, 420, 20, null);
            cbIgnoreExtraSpacesSSR = Check(tsKeyColumnsSSR, 262, "Ignore extra spaces", IgnoreExtraSpaces_CheckedChanged);
            cbIgnoreEmptyValuesSSR = Check(tsKeyColumnsSSR, 286, "Skip empty cells", IgnoreEmptyValues_CheckedChanged);
            tsKeyColumnsCTR = Page("Key columns", (LabelControl)arrTabPageLabels[tsKeyColumnsSSR]);
            cbFirstRangeHasHeaderCTR = Check(tsKeyColumnsCTR, 34, "Table 1 has headers", cbRangeHasHeader_CheckedChanged);
            cbSecondRangeHasHeaderCTR = Check(tsKeyColumnsCTR, 34, "Table 2 has headers", cbRangeHasHeader_CheckedChanged);
            cbSecondRangeHasHeaderCTR.Left = 240;
            cbFirstRangeHasHeaderCTR.Width = cbSecondRangeHasHeaderCTR.Width = 200;
            colCheckboxColumnCTR = Column("", 30);
            colFirstRangeColumnCTR = Column("Table 1 columns", 185);
            colSecondRangeColumnCTR = Column("Table 2 columns", 185);
            tblKeyColumnsCTR = KeyColumnsTree(tsKeyColumnsCTR, colCheckboxColumnCTR, colFirstRangeColumnCTR, colSecondRangeColumnCTR);
            secondRangeColumnsComboBox = new RepositoryItemComboBox();
            secondRangeColumnsComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            secondRangeColumnsComboBox.CloseUp += secondRangeColumnsComboBox_CloseUp;
            secondRangeColumnsComboBox.DrawItem += secondRangeColumnsComboBox_DrawItem;
            tblKeyColumnsCTR.RepositoryItems.Add(secondRangeColumnsComboBox);
            colSecondRangeColumnCTR.ColumnEdit = secondRangeColumnsComboBox;
            lblKeyColumnsCountCTR = Put(tsKeyColumnsCTR, new LabelControl(), 20, 240, 420, 20, null);
            cbIgnoreExtraSpacesCTR = Check(tsKeyColumnsCTR, 262, "Ignore extra spaces", IgnoreExtraSpaces_CheckedChanged);
            cbIgnoreEmptyValuesCTR = Check(tsKeyColumnsCTR, 286, "Skip empty cells", IgnoreEmptyValues_CheckedChanged);

            tsActions = Page("Action", null);
            ProcessAction_RadioButtons.Add(ProcessAction.daSelect, rbActSelect = Radio(tsActions, 4, 36, "Select", SelectAction_CheckedChanged));
            ProcessAction_RadioButtons.Add(ProcessAction.daColor, rbActColor = Radio(tsActions, 4, 58, "Fill with color", SelectAction_CheckedChanged));
            rbActColor.Width = 200;
            cmbDuplicatesColor = Put(tsActions, new ComboBoxEdit(), 230, 58, 120, 22, null);
            cmbDuplicatesColor.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbDuplicatesColor.EditValueChanged += cmbDuplicatesColor_EditValueChanged;
            cmbDuplicatesColor.SelectedIndexChanged += cmbDuplicatesColor_SelectedIndexChanged;
            ProcessAction_RadioButtons.Add(ProcessAction.daCopy, rbActCopy = Radio(tsActions, 4, 80, "Copy to another location", SelectAction_CheckedChanged));
            ProcessAction_RadioButtons.Add(ProcessAction.daMove, rbActMoveDuplicates = Radio(tsActions, 4, 102, "Move to another location", SelectAction_CheckedChanged));
            ProcessAction_RadioButtons.Add(ProcessAction.daDelete, rbActDeleteDuplicates = Radio(tsActions, 4, 124, "Delete rows", SelectAction_CheckedChanged));
            ProcessAction_RadioButtons.Add(ProcessAction.daAddStatusColumn, rbActAddStatusColumn = Radio(tsActions, 4, 146, "Add a status column", SelectAction_CheckedChanged));
            lblCopyOptions = Put(tsActions, new LabelControl(), 20, 178, 420, 20, Consts.CaptionCopyOptions_Copy);
            CopyOption_RadioButtons.Add(CopyOption.coNewWorksheet, rbCopyToNewSheet = Radio(tsActions, 5, 200, "New worksheet", CopyDestRangeType_CheckedChanged));
            CopyOption_RadioButtons.Add(CopyOption.coNewWorkbook, rbCopyToNewBook = Radio(tsActions, 5, 222, "New workbook", CopyDestRangeType_CheckedChanged));
            CopyOption_RadioButtons.Add(CopyOption.coExistingWorksheet, rbCopyToExistingSheet = Radio(tsActions, 5, 244, "This cell:", CopyDestRangeType_CheckedChanged));
            rbCopyToExistingSheet.Width = 120;
            edCopyDestRange = RangeEdit(tsActions, 244);
            edCopyDestRange.Left = 150;

            tsFinish = Page("Finish", null);
            lblSingleRangeAction = Put(tsFinish, new LabelControl(), 20, 40, 420, 40, null);
            lblSingleRangeKeyColumns = Put(tsFinish, new LabelControl(), 20, 86, 420, 150, null);
            lblProcessing = Put(tsFinish, new LabelControl(), 20, 246, 420, 20, Consts.CaptionStartSearching);
            pbSearch = Put(tsFinish, new ProgressBarControl(), 20, 270, 420, 20, null);

            pcMain.SelectedPageChanging += pcMain_SelectedPageChanging;
            pcMain.SelectedPageChanged += pcMain_SelectedPageChanged;
            pcMain.BringToFront();
            ResumeLayout(false);
        }
        #endregion InitializeComponent

        #region Execute
        /// <summary>
        /// Opens the wizard. Returns true when it ran the search; the result is then shown.
        /// </summary>
        public static bool Execute(AddinModule addinModule) {
            return RunDialog(addinModule, delegate(AdxThreadInfo thr) { return new xdrWizard(thr); }, delegate(Form form) { return ((xdrWizard)form).ActionProcess; });
        }

        /// <summary>
        /// The start shared by the wizard and the quick remover: one dialog at a time, Excel's
        /// window in front, a supported Excel, a single worksheet selected in an unshared workbook,
        /// and the licence (an activated copy or trial days left, or the trial form accepted).
        /// </summary>
        internal static bool RunDialog(AddinModule addinModule, Func<AdxThreadInfo, Form> ACreateForm, Func<Form, ActionProcess> AProcess) {
            try {
                // While a wizard or quick remover is open, a second start does nothing and reports
                // false.
                if (activeForm != null)
                    return false;
                // The dialog opens only when Excel's main window is in front. Under a debugger,
                // focus is on the debugger, so this check is skipped.
                if (!Debugger.IsAttached && !String.Equals(adxWindows.GetClassName(adxWindows.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, Consts.ProductNameShort, Consts.msgNotSupportedVersion))
                    return false;
                if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet))
                    return false;
                // Several selected sheets form a group; the add-in refuses to work on a group and
                // says so.
                if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
                    throw new EAdxExcelAddinWarning(String.Format(Consts.msgWarningMultipleSheetsSelected, ((Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
                if (adxWorkbookUtils.IsShared(adxExcelUtils.Application.ActiveWorkbook))
                    throw new EAdxExcelAddinWarning(String.Format(Consts.msgWarningCantProcessSharedWorkbook, ((Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
                using (AdxThreadInfo thr = new AdxThreadInfo()) {
                    // Without activation and with fewer trial days left than the minimum, the
                    // wizard opens only when the trial form is closed with OK.
                    if (!thr.ActivatedVersion && thr.TrialDays < Consts.TRIAL_MIN_DAYS_LEFT && thr.ShowTrialForm() != DialogResult.OK)
                        return false;
                    // The form reads the licence state in its constructor, so it must be created
                    // while this AdxThreadInfo is still alive.
                    activeForm = ACreateForm(thr);
                }
                try {
                    // The result is OK only when Processdata has run the search and set
                    // DialogResult itself.
                    bool result = activeForm.ShowDialog() == DialogResult.OK;
                    if (result) {
                        MessageBox.Show(AProcess(activeForm).GetFinalMessage(), Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        using (AdxThreadInfo thr = new AdxThreadInfo()) {
                            // An unregistered copy shows the trial form after a run once more than
                            // five of the trial days have passed.
                            if ((!thr.RegisteredVersion || !thr.ActivatedVersion) && Consts.TRIAL_MAX_DAYS - thr.TrialDays > Consts.TRIAL_NAGSCREEN_DAYS_PASSED)
                                thr.ShowTrialForm();
                        }
                    }
                    return result;
                }
                finally {
                    // This runs whether the dialog succeeded, was cancelled or threw. It frees the
                    // slot for the next dialog and restores the screen updating and the cursor
                    // that SetSourceRange changed.
                    activeForm.Dispose();
                    activeForm = null;
                    adxExcelUtils.Application.ScreenUpdating = true;
                    adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
                }
            }
            catch (EAdxExcelAddinAbortException) {
                // An abort ends the dialog quietly, with no message.
                return false;
            }
            catch (EAdxExcelAddinWarning ex) {
                MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// A cell in an Excel table gives the table's data; otherwise the selection grows to the
        /// block of used cells around it.
        /// </summary>
        internal static Excel.Range AutoExpandRange(Excel.Range ARange) {
            if (adxRangeUtils.HasListObject(ARange)) {
                object listObject = adxRangeUtils.GetListObject(ARange);
                // A table with no data rows gives just its first cell rather than an empty data
                // body.
                return adxListObjectUtils.GetListRowsCount(listObject) > 0 ? adxListObjectUtils.Get_DataBodyRange(listObject) : (Excel.Range)ARange.Cells[1, 1];
            }
            // When no used data surrounds the selection, the selection is returned as it is.
            return adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange)) ?? ARange;
        }
        #endregion Execute

        #region Licence
        private void DisconnectButtonHandlers() {
            // RemoveAll strips every copy of each handler, so Connect after Disconnect leaves
            // exactly one. Repeated activation attempts therefore never double the navigation.
            btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
            btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
        }

        private void ConnectButtonHandlers() {
            DisconnectButtonHandlers();
            btnNextClickHandler += internalNextClick;
            btnBackClickHandler += internalBackClick;
            btnFinishClickHandler += internalFinishClick;
        }

        /// <summary>
        /// The navigation works for an activated copy or while trial days are left; once the trial
        /// is over Next, Back and Finish are cut off and hidden.
        /// </summary>
        private void UpdateInfoPanelsState(AdxThreadInfo thr) {
            // Handlers are cut first, so the expired branch ends with none connected.
            DisconnectButtonHandlers();
            btnReg.Visibility = thr.RegisteredVersion && thr.ActivatedVersion ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnBuyNow.Visible = btnEnterCode.Visible = btnReg.Visibility == BarItemVisibility.Always;
            if (thr.RegisteredVersion && thr.ActivatedVersion) {
                lblTrialInfo.Text = thr.InfRec;
                ConnectButtonHandlers();
            }
            else if (thr.TrialDays >= Consts.TRIAL_MIN_DAYS_LEFT) {
                lblTrialInfo.Text = string.Format(Consts.msgTrialInfo, thr.TrialDays);
                if (thr.TrialDays <= Consts.TRIAL_WARNING_DAYS_LEFT)
                    lblTrialInfo.ForeColor = Color.Red;
                ConnectButtonHandlers();
            }
            else {
                lblTrialInfo.Text = Consts.msgTrialExpired;
                lblTrialInfo.ForeColor = Color.Red;
                btnNext.Visible = btnBack.Visible = btnFinish.Visible = false;
            }
        }

        private void ActivateProduct() {
            using (AdxThreadInfo thr = new AdxThreadInfo()) {
                thr.AppObject.Method2(Consts.ProductName, Consts.ProductHelpFilePath, "Excel");
                UpdateInfoPanelsState(thr);
            }
            RefreshButtons();
        }
        #endregion Licence

        #region Pages
        private void GotoNextPage() {
            // Pages hidden for the other search mode are skipped. On the last visible page nothing
            // happens.
            for (int i = pcMain.SelectedTabPage.TabIndex + 1; i < pcMain.TabPages.Count; i++) {
                if (pcMain.TabPages[i].PageVisible) {
                    pcMain.SelectedTabPage = pcMain.TabPages[i];
                    return;
                }
            }
        }

        private void GotoPrevPage() {
            for (int i = pcMain.SelectedTabPage.TabIndex - 1; i >= 0; i--) {
                if (pcMain.TabPages[i].PageVisible) {
                    pcMain.SelectedTabPage = pcMain.TabPages[i];
                    return;
                }
            }
        }

        private void RefreshButtons() {
            XtraTabPage page = pcMain.SelectedTabPage;
            // Back stays disabled on the first page, and the Finish page has no Back or Cancel
            // while the search runs there.
            btnBack.Enabled = page != tsWelcome;
            btnBack.Visible = btnCancel.Visible = page != tsFinish;
            btnNext.Visible = page != tsFinish && page != tsActions;
            // Finish replaces Next only on the action page, and Stop replaces Finish on the last
            // page. Both share a position in the button row.
            btnFinish.Visible = page == tsActions;
            btnStop.Visible = page == tsFinish;
        }

        /// <summary>
        /// Shows the pages of the chosen search mode: Table 2 and the two-table pages, or the
        /// single-table ones.
        /// </summary>
        private void EnableSheetsSelectSearchMode() {
            bool single = rbSearchSingleRange.Checked;
            // The two-table pages and the single-table pages are never visible together, so the
            // page walk goes through one mode only.
            tsSelectRangesCTR.PageVisible = tsSelectDuplicateModeCTR.PageVisible = tsKeyColumnsCTR.PageVisible = !single;
            tsSelectDuplicateModeSSR.PageVisible = tsKeyColumnsSSR.PageVisible = single;
            lblTable2StepLabel.Visible = !single;
            lblSourceRange.Text = single ? Consts.CaptionSelectDataRangeSSR : Consts.CaptionSelectDataRangeCTR;
        }

        private void RefreshControlsOnActionsPage() {
            bool copy = rbActCopy.Checked || rbActMoveDuplicates.Checked;
            lblCopyOptions.Text = rbActMoveDuplicates.Checked ? Consts.CaptionCopyOptions_Move : Consts.CaptionCopyOptions_Copy;
            lblCopyOptions.Enabled = rbCopyToNewSheet.Enabled = rbCopyToNewBook.Enabled = rbCopyToExistingSheet.Enabled = copy;
            edCopyDestRange.Enabled = copy && rbCopyToExistingSheet.Checked;
            cmbDuplicatesColor.Enabled = rbActColor.Checked;
        }

        /// <summary>
        /// Checks the page being left when the wizard moves forward; a warning keeps the page.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, TabPageChangingEventArgs e) {
            // Only forward moves are checked: going back, or the first selection with no previous
            // page, needs no valid input.
            if (e.PrevPage == null || e.Page.TabIndex <= e.PrevPage.TabIndex)
                return;
            Control errorControl = null;
            try {
                if (e.PrevPage == tsSearchMode) {
                    errorControl = edSourceRange;
                    // The first range goes to the single-table source or to Table 1, depending on
                    // the mode saved in Options.
                    SetSourceRange(Options.SearchSingleRange ? ActionProcess.SourceSSR : ActionProcess.FirstSourceCTR, edSourceRange.Text, false);
                }
                else if (e.PrevPage == tsSelectRangesCTR) {
                    errorControl = edSecondRangeCTR;
                    // The typed address is joined to the sheet picked in the tree, so a bare cell
                    // address refers to Table 2's sheet.
                    SetSourceRange(ActionProcess.SecondSourceCTR, adxRangeUtils.CompileFullAddress(ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text), true);
                    // Table 1 and Table 2 must not overlap; an overlap raises the warning and
                    // keeps the page.
                    ActionProcess.ValidateRangeIntersected(ActionProcess.FirstSourceCTR.BaseRange, ActionProcess.SecondSourceCTR.BaseRange, Consts.msgWarningRangesIntersected);
                }
                else if (e.PrevPage == tsKeyColumnsSSR || e.PrevPage == tsKeyColumnsCTR) {
                    errorControl = e.PrevPage == tsKeyColumnsSSR ? tblKeyColumnsSSR : tblKeyColumnsCTR;
                    ValidateKeyColumns(e.PrevPage == tsKeyColumnsSSR);
                }
                else if (e.PrevPage == tsActions) {
                    // The old destination is cleared first, so a destination from an earlier visit
                    // does not remain after the action changes to one that needs none.
                    ActionProcess.CopyDestRange = null;
                    if ((rbActCopy.Checked || rbActMoveDuplicates.Checked) && rbCopyToExistingSheet.Checked) {
                        errorControl = edCopyDestRange;
                        ActionProcess.CopyDestRange = adxRangeUtils.RangeByAddressLocal(edCopyDestRange.Text);
                        ActionProcess.ValidateCopyDestRange(ActionProcess.CopyDestRange);
                    }
                }
            }
            catch (EAdxExcelAddinException ex) {
                // Cancelling keeps the page being left, and focus moves to the control holding the
                // bad input.
                e.Cancel = true;
                if (errorControl != null)
                    ActiveControl = errorControl;
                if (ex is EAdxExcelAddinWarning)
                    MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (ex is EAdxExcelUtilsException && (int)((EAdxExcelUtilsException)ex).ErrorCode == (int)adxExcelUtils.ErrorExcelUtils.esetExcelRangeAddressBad)
                    MessageBoxHtml.Show(Consts.msgWarningSelectValidRange, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    throw;
            }
        }

        /// <summary>
        /// Checks the range at AAddress and, when the address changed, makes it the table's range
        /// (which refills its columns).
        /// </summary>
        private void SetSourceRange(xlRange ASource, string AAddress, bool ASecondRange) {
            Excel.Range range = adxRangeUtils.RangeByAddressLocal(AAddress);
            if (ASecondRange)
                ActionProcess.ValidateSecondRange(range);
            else
                ActionProcess.ValidateSourceRange(range);
            // The range is reset only when the address text differs (compared exactly, so a change
            // of case counts). Returning to a page with the same address keeps the columns and
            // ticks already set.
            if (ASource.BaseRange == null || !String.Equals(ASource.RangeAddress, AAddress)) {
                ASource.SetBaseRange(range);
                ASource.RangeAddress = AAddress;
                ASource.RangeChanged = true;
            }
            // RunDialog puts the cursor back to the default when the dialog closes.
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
        }

        private void Processdata() {
            // Moving to the last page goes through pcMain_SelectedPageChanging. If the action page
            // fails its checks, the page does not change and nothing runs.
            pcMain.SelectedTabPage = tsFinish;
            if (pcMain.SelectedTabPage != tsFinish)
                return;
            using (AdxThreadInfo thr = new AdxThreadInfo()) {
                // The licence is checked again just before the run, not only when the dialog
                // opened.
                if ((!thr.RegisteredVersion || !thr.ActivatedVersion) && thr.TrialDays < Consts.TRIAL_MIN_DAYS_LEFT)
                    return;
            }
            try {
                ActionProcess.Run();
                // The Table 2 range is kept for the next wizard, whose constructor offers it again
                // while its workbook stays open.
                if (!Options.SearchSingleRange)
                    AppOptions.TemporaryOptions.SecondRangeSave = ActionProcess.SecondSourceCTR.BaseRange;
                // Setting DialogResult closes the modal form; OK makes RunDialog show the final
                // message.
                DialogResult = DialogResult.OK;
            }
            catch (EAdxExcelAddinWarning ex) {
                MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A warning during the run closes the wizard as cancelled, so no final message
                // follows.
                DialogResult = DialogResult.Cancel;
            }
        }

        private void RangeInputbox_ButtonClick(object sender, ButtonPressedEventArgs e) {
            ButtonEdit edit = (ButtonEdit)sender;
            string prompt = edit == edCopyDestRange ? Consts.msgPromptDialogSelectCopyDestRange : edit == edSecondRangeCTR ? Consts.msgPromptDialogSelectSecondRange
                : rbSearchSingleRange.Checked ? Consts.msgPromptDialogSelectSearchRange : Consts.msgPromptDialogSelectFirstRange;
            // Type 8 makes Excel's InputBox return a Range; Cancel returns the bool False.
            object selection = adxExcelUtils.Application.InputBox(prompt, Consts.ProductName, edit.Text, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);
            Excel.Range range = selection as Excel.Range;
            // Cancel leaves the text as it was. A result that is neither a Range nor a bool is
            // treated as a failed input box.
            if (range != null) {
                // Only the copy destination is written as an external address with book and sheet,
                // so it can point into another workbook.
                edit.Text = range.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, edit == edCopyDestRange);
                // The picked range's sheet becomes Table 2's sheet, so the address is later read
                // against the right sheet.
                if (edit == edSecondRangeCTR)
                    ActionProcess.SecondSourceCTR.RangeSheet = range.Worksheet;
            }
            else if (!(selection is bool))
                throw new EAdxExcelAddinException(Consts.msgWarningInputBoxFailed);
        }
        #endregion Pages

        #region Table 2 sheets
        private void FillSheetsTree() {
            trSecondRange.BeginUnboundLoad();
            try {
                trSecondRange.Nodes.Clear();
                Excel.Workbooks books = adxExcelUtils.Application.Workbooks;
                // Excel's Workbooks collection starts at 1.
                for (int i = 1; i <= books.Count; i++) {
                    Excel.Workbook book = books[i];
                    TreeListNode bookNode = trSecondRange.AppendNode(new object[] { book.Name }, -1);
                    foreach (object sheet in book.Worksheets) {
                        Excel.Worksheet worksheet = sheet as Excel.Worksheet;
                        // Hidden and very hidden sheets are left out of the list.
                        if (worksheet != null && worksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                            trSecondRange.AppendNode(new object[] { worksheet.Name }, bookNode);
                    }
                }
            }
            finally {
                trSecondRange.EndUnboundLoad();
            }
        }

        private void trSecondRange_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            // Only sheet nodes, at level 1, choose a sheet; clicking a workbook node does nothing.
            if (e.Node == null || e.Node.Level != 1)
                return;
            // The workbook and the sheet are found by the names shown in the tree.
            Excel.Workbook book = adxExcelUtils.Application.Workbooks[(string)e.Node.ParentNode.GetValue(sheetsTreeColumn)];
            ActionProcess.SecondSourceCTR.RangeSheet = (Excel.Worksheet)book.Worksheets[(string)e.Node.GetValue(sheetsTreeColumn)];
            // The sheet is activated so the user sees the sheet that Table 2 will be taken from.
            adxWorksheetUtils.Activate(ActionProcess.SecondSourceCTR.RangeSheet);
        }
        #endregion Table 2 sheets

        #region Key columns
        private void KeyColumns_AfterFillColumnNames(xlRange ARange, bool AOnlyRefreshText) {
            // The single-table source and Table 1 share this handler; the source tells which tree
            // to fill.
            TreeList tree = ARange == ActionProcess.SourceSSR ? tblKeyColumnsSSR : tblKeyColumnsCTR;
            // A text-only refresh keeps the nodes, and with them the ticks and pairs.
            if (AOnlyRefreshText) {
                tree.Refresh();
                return;
            }
            tree.BeginUnboundLoad();
            tree.Nodes.Clear();
            // New rows start unticked. On the two-table tree, the Table 2 column starts empty.
            foreach (xlColumnListItem column in ARange.RangeColumns)
                tree.AppendNode(tree == tblKeyColumnsSSR ? new object[] { false, column } : new object[] { false, column, null }, -1);
            tree.EndUnboundLoad();
        }

        private void SecondSourceCTR_AfterFillColumnNames(xlRange ARange, bool AOnlyRefreshText) {
            // The combo lists Table 2's columns; the tree is redrawn so paired cells show the new
            // names.
            secondRangeColumnsComboBox.Items.Clear();
            foreach (xlColumnListItem column in ARange.RangeColumns)
                secondRangeColumnsComboBox.Items.Add(column);
            tblKeyColumnsCTR.Refresh();
        }

        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e) {
            xlRange range = sender == cbDataRangeHasHeaderSSR ? ActionProcess.SourceSSR : sender == cbFirstRangeHasHeaderCTR ? ActionProcess.FirstSourceCTR : ActionProcess.SecondSourceCTR;
            // Nothing changes before a range is set, or when the flag already matches the box.
            if (range.BaseRange != null && range.HasHeaderRow != ((CheckEdit)sender).Checked)
                range.HasHeaderRow = ((CheckEdit)sender).Checked;
        }

        private void tblKeyColumns_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            // Ticking or unticking in the two-table tree also sets or clears the Table 2 pair.
            if (sender == tblKeyColumnsCTR && e.Column == colCheckboxColumnCTR)
                SetColumnCheckedCTR(e.Node, (bool)e.Value);
            RefreshItemsCountLabelsSSR();
            RefreshItemsCountLabelsCTR();
        }

        private static int GetCheckedCount(TreeList ATree) {
            int count = 0;
            // Every first cell holds a bool, because rows are always added with false.
            foreach (TreeListNode node in ATree.Nodes)
                if ((bool)node.GetValue(ATree.Columns[0]))
                    count++;
            return count;
        }

        private int GetKeyColumnsSSR_CheckedCount() {
            return GetCheckedCount(tblKeyColumnsSSR);
        }

        private void RefreshItemsCountLabelsSSR() {
            lblKeyColumnsCountSSR.Text = string.Format("Selected {0} of {1} columns", GetKeyColumnsSSR_CheckedCount(), tblKeyColumnsSSR.Nodes.Count);
        }

        private void RefreshItemsCountLabelsCTR() {
            lblKeyColumnsCountCTR.Text = string.Format("Selected {0} of {1} columns", GetCheckedCount(tblKeyColumnsCTR), tblKeyColumnsCTR.Nodes.Count);
        }

        private void SetAllKeyColumnsCheckedStateSSR(bool AChecked) {
            foreach (TreeListNode node in tblKeyColumnsSSR.Nodes)
                node.SetValue(colCheckboxColumnSSR, AChecked);
            RefreshItemsCountLabelsSSR();
        }

        private void SetAllKeyColumnsCheckedStateCTR(bool AChecked) {
            foreach (TreeListNode node in tblKeyColumnsCTR.Nodes)
                SetColumnCheckedCTR(node, AChecked);
            RefreshItemsCountLabelsCTR();
        }

        /// <summary>
        /// A ticked Table 1 column is paired with the Table 2 column of the same name, or with the
        /// only column when each table has one; unticking drops the pair.
        /// </summary>
        private void SetColumnCheckedCTR(TreeListNode ANode, bool AChecked) {
            ANode.SetValue(colCheckboxColumnCTR, AChecked);
            if (!AChecked) {
                // Unticking drops the pair, so a later tick pairs the column by name again.
                ANode.SetValue(colSecondRangeColumnCTR, null);
                return;
            }
            // A pair already chosen, for example from the combo, is kept.
            if (ANode.GetValue(colSecondRangeColumnCTR) != null)
                return;
            xlColumnListItem second = ActionProcess.SecondSourceCTR.RangeColumns[((xlColumnListItem)ANode.GetValue(colFirstRangeColumnCTR)).ColumnName];
            // When no Table 2 column has the same name, the pair stays empty unless each table has
            // exactly one column.
            if (second == null && ActionProcess.FirstSourceCTR.RangeColumns.Count == 1 && ActionProcess.SecondSourceCTR.RangeColumns.Count == 1)
                second = ActionProcess.SecondSourceCTR.RangeColumns[0];
            ANode.SetValue(colSecondRangeColumnCTR, second);
        }

        /// <summary>
        /// With no key column ticked yet, ticks every Table 1 column that has a match in Table 2.
        /// </summary>
        private void SelectAllSameColumnsCTR() {
            // Once anything is ticked, the user's own choices are left alone.
            if (GetCheckedCount(tblKeyColumnsCTR) > 0)
                return;
            foreach (TreeListNode node in tblKeyColumnsCTR.Nodes) {
                SetColumnCheckedCTR(node, true);
                // A column without a match is unticked again, so only matched columns end up
                // ticked.
                if (node.GetValue(colSecondRangeColumnCTR) == null)
                    SetColumnCheckedCTR(node, false);
            }
            RefreshItemsCountLabelsCTR();
        }

        /// <summary>
        /// Fills the key column lists from the ticked rows (for two tables, in pairs) and checks
        /// their number against the limit of the Excel version.
        /// </summary>
        private void ValidateKeyColumns(bool ASingleRange) {
            TreeList tree = ASingleRange ? tblKeyColumnsSSR : tblKeyColumnsCTR;
            xlRange first = ASingleRange ? ActionProcess.SourceSSR : ActionProcess.FirstSourceCTR;
            // The lists are rebuilt from scratch, so leaving the page again does not add the key
            // columns twice.
            first.RangeColumns.KeyColumns.Clear();
            ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Clear();
            foreach (xlColumnListItem column in first.RangeColumns)
                column.IsKeyColumn = false;
            foreach (TreeListNode node in tree.Nodes) {
                if (!(bool)node.GetValue(tree.Columns[0]))
                    continue;
                xlColumnListItem column = (xlColumnListItem)node.GetValue(tree.Columns[1]);
                column.IsKeyColumn = true;
                first.RangeColumns.KeyColumns.Add(column);
                if (!ASingleRange) {
                    xlColumnListItem second = node.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
                    if (second == null) {
                        // The row missing its Table 2 column gets focus before the warning, and
                        // pcMain_SelectedPageChanging then keeps the page.
                        tree.FocusedNode = node;
                        throw new EAdxExcelAddinWarning(Consts.msgWarningFillSecondKeyColumnName);
                    }
                    ActionProcess.SecondSourceCTR.RangeColumns.KeyColumns.Add(second);
                }
            }
            int count = first.RangeColumns.KeyColumns.Count;
            // At least one key column is needed.
            if (count == 0)
                throw new EAdxExcelAddinWarning(Consts.msgWarningNoKeyColumnsSelect);
            bool xl2007 = adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007;
            int maxCount = xl2007 ? Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2007 : Consts.DRE_MAX_KEYCOLUMNS_COUNT_XL2003;
            // Ignoring extra spaces switches to a separate limit for each Excel version. With 10
            // ticked and a limit of 8, the message reports 10, 8 and the excess, 2.
            int limit = !Options.IgnoreExtraSpaces ? maxCount : xl2007 ? Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 : Consts.DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003;
            // When spaces are ignored, the note gives maxCount, the limit that applies with the
            // option off.
            if (count > limit)
                throw new EDRETooManyKeyColumnsWarning(string.Format(Consts.msgTooManykeyColumnsWarning, count, limit, count - limit)
                    + (Options.IgnoreExtraSpaces ? "<br><br>" + string.Format(Consts.msgTooManykeyColumnsIgnoreSpacesWarning, maxCount) : string.Empty));
        }
        #endregion Key columns

        #region Colors
        /// <summary>
        /// Reads the workbook's 56 palette colours; list position p is colour index p + 1.
        /// </summary>
        private void FillPatternColors(Excel.Workbook AWorkbook) {
            arrCellPatternColors.Clear();
            // get_Colors returns a boxed double, so it is unboxed as double before the conversion
            // to int; unboxing it straight to int would throw.
            for (int i = 1; i <= 56; i++)
                arrCellPatternColors.Add(ColorTranslator.FromOle((int)(double)AWorkbook.get_Colors(i)));
        }

        private void RefreshDuplicateColorsComboboxItems() {
            cmbDuplicatesColor.Properties.Items.Clear();
            foreach (Color color in arrCellPatternColors)
                cmbDuplicatesColor.Properties.Items.Add(color);
        }

        private void cmbDuplicatesColor_SelectedIndexChanged(object sender, EventArgs e) {
            // SelectedIndex is -1 when nothing is chosen; the colour then stays as it was.
            if (cmbDuplicatesColor.SelectedIndex < 0)
                return;
            cmbDuplicatesColor.BackColor = (Color)cmbDuplicatesColor.SelectedItem;
            // The colour index is 1-based: the first item gives ColorIndex 1.
            Options.ColorIndex = cmbDuplicatesColor.SelectedIndex + 1;
        }
        #endregion Colors
    }
}
