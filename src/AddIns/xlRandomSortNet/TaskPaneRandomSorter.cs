/*
 * Drives an Excel task pane that either shuffles the contents of a chosen range or selects a
 * random subset of its rows, columns or cells. A button click validates the address typed in
 * edSecondRange and hands FillRange to a progress-form thread; the clicked button's Tag picks
 * shuffling (90) or selecting (100). FillRange resolves the range and optionally skips header
 * rows. For each area it then either calls DoSortRange, which builds a value array through the
 * shared ValuesList filled by FillFromExcelRange, or DoSelect, which unions randomly picked
 * ranges. Handlers for Excel selection, sheet and workbook events keep edSecondRange and the
 * header-skip limits in step with Excel's selection. Pane options are restored by RegistryLoad in
 * the constructor and stored by RegistrySave when the pane hides.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.Templates;
using System.IO;
using System.Diagnostics;
using AddinExpress.MSO;
using DevExpress.XtraNavBar;
using AddinExpress.AddIns;
using AddinExpress.AddIns.Common.WinAPI;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CenterSpace.Free;


namespace AddinExpress.AddIns.xlRandomSortNet {
    /// <summary>
    /// </summary>
    public partial class TaskPaneRandomSorter : AddinExpress.XL.ADXExcelTaskPane {
        private AddinModule FAddin;

        #region Controls
        private DevExpress.XtraEditors.PanelControl Header;
        private DevExpress.XtraEditors.PanelControl Panel;
        private AddinExpress.AddIns.Templates.TaskPaneTemplate taskPaneTemplate1;
        public DevExpress.XtraEditors.ButtonEdit edSecondRange;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnMix;
        private DevExpress.XtraEditors.CheckEdit chEditSort2;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chEditSort1;
        private DevExpress.XtraEditors.CheckEdit chEditSort3;
        private DevExpress.XtraEditors.CheckEdit chEditSort4;
        private DevExpress.XtraEditors.CheckEdit chEditSort5;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl lblInfoSelect;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        public DevExpress.XtraEditors.CheckEdit chSelRows;
        public DevExpress.XtraEditors.CheckEdit chSelSells;
        public DevExpress.XtraEditors.CheckEdit chSelColumns;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private DevExpress.XtraEditors.CheckEdit chPercentage;
        private DevExpress.XtraEditors.CheckEdit chSelExport;
        private DevExpress.XtraEditors.CheckEdit chNumberOfRows;
        private DevExpress.XtraEditors.SpinEdit edRandPercent;
        public DevExpress.XtraEditors.SpinEdit edRandRows;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.SpinEdit spinEdit1;
        public DevExpress.XtraEditors.CheckEdit checkEdit1;
        public DevExpress.XtraEditors.SpinEdit spinEdit2;
        public DevExpress.XtraEditors.CheckEdit checkEdit2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.IContainer components;
        #endregion Controls

        /// <summary>
        /// Win32 EnableWindow. EnableControl uses it to enable or disable each control's window
        /// directly by handle, in addition to the managed Enabled flag it sets on the two buttons.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        /// <summary>
        /// AddIn always returns AddinModule.CurrentInstance. A value given to the setter is stored
        /// in FAddin, but every member here reaches the module through this getter.
        /// </summary>
        public AddinModule AddIn {
            get {
                return AddinModule.CurrentInstance;
            }
            set {
                FAddin = value;
            }
        }

        #region RandomSorter

        /// <summary>
        /// Working list of cell contents shared by two methods. FillFromExcelRange clears and
        /// refills it in row-major order. DoSortRange draws from it and removes each drawn entry,
        /// so no value is placed twice.
        /// </summary>
        private List<string> FValues;

        /// <summary>
        /// напол€ем Array из Range 
        /// </summary>
        /// <param name="ARange">Range</param>
        private void FillFromExcelRange(Excel.Range ARange, ProgressValueArgs e) {
            // Clears FValues first, so each call replaces the list rather than appending. Cells
            // are read area by area, then row by row, left to right, which gives row-major order
            // for a single area: in a 2x3 area, index 4 is row 2, column 2. Each COM object
            // obtained here (the Areas collection, each area, each cell) is released in a finally.
            // Setting e.Cancel stops all three loops and leaves a partial list.
            FValues.Clear();
            Excel.Range cellRange = null;
            Excel.Range AuxRange = null;
            // Going through Areas lets a multi-area selection be read; a single block has exactly
            // one area.
            Excel.Areas ranges = ARange.Areas;
            if (ranges != null) {
                try {
                    for (int rangeIndex = 1; rangeIndex <= ranges.Count; rangeIndex++) {
                        // Cancellation is checked at every loop level, so a cancel takes effect
                        // within one cell read.
                        if (e.Cancel) break;
                        cellRange = ranges[rangeIndex];
                        if (cellRange != null) {
                            try {
                                // Row and column counts are read again through adxRangeUtils on
                                // every loop test. cellRange[i, j] is relative to the area's
                                // top-left cell.
                                for (int i = 1; i <= adxRangeUtils.RowsCount(cellRange); i++) {
                                    if (e.Cancel) break;
                                    for (int j = 1; j <= adxRangeUtils.ColumnsCount(cellRange); j++) {
                                        if (e.Cancel) break;
                                        AuxRange = (cellRange[i, j] as Excel.Range);
                                        if (AuxRange != null) {
                                            try {
                                                // Formula gives the cell's formula, or its constant
                                                // as typed, so the shuffle moves the contents as
                                                // they are.
                                                FValues.Add(AuxRange.Formula.ToString());
                                            }
                                            finally {
                                                adxUtils.ReleaseComObject(AuxRange);
                                            }
                                        }
                                    }
                                }
                            }
                            finally {
                                adxUtils.ReleaseComObject(cellRange);
                            }
                        }
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(ranges);
                }
            }
        }

        /// <summary>
        /// Exposes FValues. The constructor sets it to a new empty list, and FillFromExcelRange and
        /// DoSortRange then use it without a null check.
        /// </summary>
        public List<string> ValuesList {
            get { return FValues; }
            set { FValues = value; }
        }
        #endregion RandomSorter

        /// <summary>
        /// InitializeComponent must run before RegistryLoad and MaxValueEditor, because both write
        /// to the controls it creates.
        /// </summary>
        public TaskPaneRandomSorter() {

            // Registers the assembly holding the custom skin with the skin manager so that skinned
            // controls can resolve it.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            InitializeComponent();
            // Calls the non-public Activate method of the template's bar manager through
            // reflection. OnPostMessageReceived repeats the same call after the pane is activated.
            taskPaneTemplate1.addinBarManager.GetType().InvokeMember("Activate",
            System.Reflection.BindingFlags.Static
            | System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, taskPaneTemplate1.addinBarManager, null);
            #region RandomSorter
            // Must exist before any shuffle runs, because FillFromExcelRange clears this list
            // directly.
            ValuesList = new List<string>();
            #endregion RandomSorter
            RegistryLoad();
            // Setting Interactive off and back on acts as a probe. If Excel rejects either
            // assignment, the catch disables every control in the pane through EnableControl.
            try {
                AddIn.ExcelApp.Interactive = false;
                AddIn.ExcelApp.Interactive = true;
            }
            catch {
                EnableControl(this, false);
            }
            // Sets the upper limit of edRandRows from the selection-dimension check boxes just
            // restored from the registry.
            MaxValueEditor();

        }

        /// <summary>
        /// Copies several groups of settings into an adxRegistry opened on the module's
        /// RegistryKey: the navigation-group expansion states, the header-skip options and counts,
        /// the selection dimension and amount mode and values, and the five sort-mode boxes.
        /// RegistryLoad reads the same properties back, so any new setting must be added to both.
        /// OnAfterTaskPaneHide calls this.
        /// </summary>
        private void RegistrySave() {
            //Open Registry Settings Key
            adxRegistry ADXRegistry = new adxRegistry(this.AddIn.RegistryKey);
            ADXRegistry.navBarGroup1 = this.navBarGroup1.Expanded;
            ADXRegistry.navBarGroup2 = this.navBarGroup2.Expanded;
            ADXRegistry.checkEdit1 = this.checkEdit1.Checked;
            ADXRegistry.checkEdit2 = this.checkEdit2.Checked;
            // Spin values are stored as integers through Convert.ToInt32, while edRandPercent
            // below is stored as its decimal value.
            ADXRegistry.spinEdit1Value = Convert.ToInt32(this.spinEdit1.Value);
            ADXRegistry.spinEdit2Value = Convert.ToInt32(this.spinEdit2.Value);


            ADXRegistry.chSelColumns = this.chSelColumns.Checked;
            ADXRegistry.chSelRows = this.chSelRows.Checked;
            ADXRegistry.chSelSells = this.chSelSells.Checked;
            ADXRegistry.chNumberOfRows = this.chNumberOfRows.Checked;
            ADXRegistry.chPercentage = this.chPercentage.Checked;

            ADXRegistry.edRandPercentValue = this.edRandPercent.Value;
            ADXRegistry.edRandRowsValue = Convert.ToInt32(this.edRandRows.Value);

            ADXRegistry.chEditSort1 = this.chEditSort1.Checked;
            ADXRegistry.chEditSort2 = this.chEditSort2.Checked;
            ADXRegistry.chEditSort3 = this.chEditSort3.Checked;
            ADXRegistry.chEditSort4 = this.chEditSort4.Checked;
            ADXRegistry.chEditSort5 = this.chEditSort5.Checked;

        }

        /// <summary>
        /// Mirror of RegistrySave, property for property, run from the constructor once the
        /// controls exist.
        /// </summary>
        private void RegistryLoad() {

            adxRegistry ADXRegistry = new adxRegistry(this.AddIn.RegistryKey);
            this.navBarGroup1.Expanded = ADXRegistry.navBarGroup1;
            this.navBarGroup2.Expanded = ADXRegistry.navBarGroup2;
            this.checkEdit1.Checked = ADXRegistry.checkEdit1;
            this.checkEdit2.Checked = ADXRegistry.checkEdit2;
            this.spinEdit1.Value = ADXRegistry.spinEdit1Value;
            this.spinEdit2.Value = ADXRegistry.spinEdit2Value;

            this.chSelColumns.Checked = ADXRegistry.chSelColumns;
            this.chSelRows.Checked = ADXRegistry.chSelRows;
            this.chSelSells.Checked = ADXRegistry.chSelSells;
            this.chNumberOfRows.Checked = ADXRegistry.chNumberOfRows;
            this.chPercentage.Checked = ADXRegistry.chPercentage;
            this.edRandPercent.Value = ADXRegistry.edRandPercentValue;
            this.edRandRows.Value = ADXRegistry.edRandRowsValue;

            this.chEditSort1.Checked = ADXRegistry.chEditSort1;
            this.chEditSort2.Checked = ADXRegistry.chEditSort2;
            this.chEditSort3.Checked = ADXRegistry.chEditSort3;
            this.chEditSort4.Checked = ADXRegistry.chEditSort4;
            this.chEditSort5.Checked = ADXRegistry.chEditSort5;
        }

        /// <summary>
        /// Disposes the designer's component container before the base pane does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Mouse-wheel messages sent to the pane window are answered with a zero result and not
        /// passed to the base procedure, so the pane does not act on the wheel.
        /// </summary>
        protected override void WndProc(ref Message m) {
            const int WM_MOUSEWHEEL = 0x020A;
            if (m.Msg == WM_MOUSEWHEEL) {
                m.Result = System.IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Applies the add-in's skin for the current Office color scheme when the pane loads.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {
            AddIn.ChangeSkinStyle(AddIn.OfficeColorScheme);
        }

        /// <summary>
        /// Re-enables the whole pane once Excel leaves cell edit mode.
        /// </summary>
        private void OnAfterCellEdit(object sender, ADXAfterCellEditEventArgs e) {
            EnableControl(this, true);
        }

        /// <summary>
        /// Disables the whole pane while a cell is being edited in Excel; OnAfterCellEdit undoes
        /// this.
        /// </summary>
        private void OnBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e) {
            EnableControl(this, false);
        }
        
        /// <summary>
        /// When the license info reports an activated copy, the Activate button is hidden.
        /// UpdateUsedRangeThr then fills edSecondRange from the current selection.
        /// </summary>
        private void OnAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                if (threadInfo.ActivatedVersion) {
                    taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
            UpdateUsedRangeThr();
        }

        /// <summary>
        /// Settings are persisted every time the pane is hidden, so they survive until the next
        /// RegistryLoad.
        /// </summary>
        private void OnAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e) {
            RegistrySave();
        }

        /// <summary>
        /// Closing the pane from its close button passes false to AddIn.ChangeButtonsState.
        /// </summary>
        private void OnCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e) {
            AddIn.ChangeButtonsState(false);
        }

        /// <summary>
        /// Subscribes OnPostMessageReceived and posts a message with WParam 1. That handler runs
        /// later from the message queue, repeats the bar manager activation and unsubscribes
        /// itself, so each activation causes one deferred call. The labels are hidden and then
        /// shown again, ending visible. The limit of edRandRows is then recomputed.
        /// </summary>
        private void OnActivated(object sender, EventArgs e) {
            this.ADXPostMessageReceived += new AddinExpress.XL.ADXPostMessageReceivedEventHandler(OnPostMessageReceived);
            ADXPostMessage((IntPtr)1, IntPtr.Zero);
            labelControl1.Visible = false;
            labelControl2.Visible = false;
            labelControl3.Visible = false;
            labelControl4.Visible = false;
            lblInfo.Visible = false;
            labelControl1.Visible = true;
            labelControl2.Visible = true;
            labelControl3.Visible = true;
            labelControl4.Visible = true;
            lblInfo.Visible = true;
            MaxValueEditor();
        }

        /// HACK - required for local machine activation to work correctly
        public void OnPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e) {
            // Only the message posted by OnActivated (WParam 1) triggers the reflective Activate
            // call. The handler removes itself after any received message, whatever its WParam.
            if (e.WParam == (IntPtr)1) {
                taskPaneTemplate1.addinBarManager.GetType().InvokeMember("Activate",
                System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, taskPaneTemplate1.addinBarManager, null);
            }
            this.ADXPostMessageReceived -= new AddinExpress.XL.ADXPostMessageReceivedEventHandler(this.OnPostMessageReceived);
        }

        /// <summary>
        /// Refreshes the range box from the newly active sheet's selection. It also passes to
        /// AddIn.EnableButtons whether that sheet is a worksheet.
        /// </summary>
        private void OnExcelSheetActivate(object Sh) {
            UpdateUsedRange();
            AddIn.EnableButtons(adxWorksheetUtils.IsWorksheet(Sh));
        }

        /// <summary>
        /// Tests the application's ActiveSheet at event time rather than Sh, which is the sheet
        /// being left.
        /// </summary>
        private void OnExcelSheetDeactivate(object Sh) {
            UpdateUsedRange();
            AddIn.EnableButtons(adxWorksheetUtils.IsWorksheet(((Excel.Application)ExcelAppObj).ActiveSheet));
        }

        /// <summary>
        /// Row count of the last single-area selection. OnSpinEditValueChanging uses it to keep
        /// each header-skip spin at most one below it.
        /// </summary>
        public int maxRangCount = 1;
        public int areaMaxRang = 1;
        /// <summary>
        /// Refreshes the range box from the application's selection in the newly active workbook.
        /// </summary>
        private void OnExcelWorkbookActivate(Excel.Workbook Wb) {
            UpdateUsedRange();
        }
        /// <summary>
        /// For a single-area selection, this records the row count and lowers any header-skip spin
        /// that is not below it to the count minus one. For example, selecting 5 rows with
        /// spinEdit1 at 7 sets spinEdit1 to 4, so at least one row remains after skipping.
        /// Multi-area selections disable the header options, because FillRange applies them only to
        /// a single area.
        /// </summary>
        private void OnExcelSheetSelectionChange(object Sh, Excel.Range range) {
            if (adxRangeUtils.RangeAreasCount(range) == 1) {
                maxRangCount = adxRangeUtils.RowsCount(range);
                if (maxRangCount <= Convert.ToInt32(spinEdit1.Value)) spinEdit1.Value = maxRangCount - 1;
                if (maxRangCount <= Convert.ToInt32(spinEdit2.Value)) spinEdit2.Value = maxRangCount - 1;
            }
            checkEdit1.Enabled = adxRangeUtils.RangeAreasCount(range) == 1;
            checkEdit2.Enabled = adxRangeUtils.RangeAreasCount(range) == 1;
            spinEdit1.Enabled = adxRangeUtils.RangeAreasCount(range) == 1 && checkEdit1.Checked;
            spinEdit2.Enabled = adxRangeUtils.RangeAreasCount(range) == 1 && checkEdit2.Checked;
            // The address is built in the application's current reference style in external form.
            // UsedRangeAddress then strips everything up to the '!' before showing it.
            Excel.XlReferenceStyle appReferenceStyle = (ExcelAppObj as Excel.Application).ReferenceStyle;
            UsedRangeAddress = range.get_AddressLocal(true, true, appReferenceStyle, true, null);

        }


        /// <summary>
        /// Recursively enables or disables the control and all of its descendants by calling
        /// EnableWindow on each created handle. A control without a handle yet is skipped, but its
        /// children are still visited. btnMix and btnSelect also get their managed Enabled flag set
        /// on every call.
        /// </summary>
        internal void EnableControl(Control control, bool enabled) {
            btnMix.Enabled = enabled;
            btnSelect.Enabled = enabled;
            if (control.IsHandleCreated)
                EnableWindow(control.Handle, enabled);
            if (control.Controls.Count > 0) {
                foreach (Control childControl in control.Controls) {
                    EnableControl(childControl, enabled);
                }
            }
        }

        #region RandomSorter
        /// <summary>
        /// The clicked button's Tag chooses the operation: 90 shuffles and 100 selects at random.
        /// FillRange later receives the same Tag. The range is checked for size, merged cells,
        /// filters and protection, and large jobs need the user's confirmation. Any check that
        /// shows a message returns before FillRange starts.
        /// </summary>
        private void btnMix_Click(object sender, EventArgs e) {

            try {
                // A Tag that is missing or not numeric throws here, and the outer catch reports it
                // as an invalid range.
                int idXXX = Convert.ToInt32((sender as SimpleButton).Tag);

                Excel.Range range = null;
                try {
                    // The typed text is parsed as an A1 address or as a local address, depending
                    // on the application's reference style.
                    if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                        range = adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                    else range = adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                    //work maximum cells
                    if (adxRangeUtils.CellsCount(range) > 100000000) {
                        MessageBox.Show("The selected range exceeds 100 million cells.\n\r" + "Please select a smaller range and run the add-in again.", "Random Sorter for Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    //Merge
                    if (!(range.MergeCells is bool) || (bool)range.MergeCells) {
                        // MergeCells is a bool only when the range is entirely merged or entirely
                        // unmerged. A mixed range returns a non-bool, so it is refused as well.
                        MessageBox.Show("The selected range contains merged cells.\n\r" + "Please unmerge the cells or select a different range.", "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //AutoFilter
                    Excel.Range rangeAutoFilter = adxRangeUtils.GetFilterRange(range, true, true);
                    // A non-null result from GetFilterRange refuses the run. The returned object
                    // is still released by the finally after the message.
                    if (rangeAutoFilter != null) {
                        try {
                            MessageBox.Show("The selected range contains filtered rows.\n\r" + "Please select a different range.", "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        finally {
                            adxUtils.ReleaseComObject(rangeAutoFilter);
                        }
                    }

                    //protect sheet
                    object sheet = (ExcelAppObj as Excel._Application).ActiveSheet;
                    if (sheet != null) {
                        try {
                            // ProtectContents is read late-bound from the active sheet. The run is
                            // refused when the sheet is protected and any cell of the range is
                            // locked: Locked is true, or null for a mix.
                            if ((bool)sheet.GetType().InvokeMember("ProtectContents", System.Reflection.BindingFlags.GetProperty,
                                                                null, sheet, null) == true && (range.Locked != null) && !false.Equals(range.Locked)) {
                                MessageBox.Show("The selected range contains protected cells.\n\r" + "Please unprotect the cells or select a different range.", "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        finally {
                            adxUtils.ReleaseComObject(sheet);
                        }
                    }
                    // When a fixed count is used, holds the number of rows, columns or cells that
                    // will be picked: the requested count, capped by the range's size in that
                    // dimension.
                    int max;
                    switch (idXXX) {
                        // Shuffling more than 10,000 cells asks for confirmation, and Cancel
                        // returns without starting.
                        case 90:
                            if (adxRangeUtils.CellsCount(range) > 10000) {
                                if (MessageBox.Show("You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?", "Random Sorter for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                                    return;
                                }
                            }
                            break;
                        // For selection, the estimated number of picks is compared with 10,000.
                        // With a percentage, 20% of 60,000 rows gives 12,000 and prompts. With a
                        // fixed count of 500 on a 300-row range, max is capped at 300 and no
                        // prompt appears.
                        case 100:
                            if (chPercentage.Checked) {
                                if (chSelRows.Checked) {
                                    if ((decimal)adxRangeUtils.RowsCount(range) * edRandPercent.Value / 100 > 10000) {
                                        if (MessageBox.Show("You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?", "Random Sorter for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                                            return;
                                        }
                                    }
                                }
                                else if (chSelColumns.Checked) {
                                    if ((decimal)adxRangeUtils.ColumnsCount(range) * edRandPercent.Value / 100 > 10000) {
                                        if (MessageBox.Show("You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?", "Random Sorter for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                                            return;
                                        }
                                    }
                                }
                                else {
                                    if ((decimal)adxRangeUtils.CellsCount(range) * edRandPercent.Value / 100 > 10000) {
                                        if (MessageBox.Show("You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?", "Random Sorter for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                                            return;
                                        }
                                    }
                                }
                            }
                            else {
                                max = 0;
                                if (chSelRows.Checked) {
                                    if (Convert.ToInt32(edRandRows.Value) < adxRangeUtils.RowsCount(range)) max = Convert.ToInt32(edRandRows.Value);
                                    else max = adxRangeUtils.RowsCount(range);
                                }
                                else if (chSelColumns.Checked) {
                                    if (Convert.ToInt32(edRandRows.Value) < adxRangeUtils.ColumnsCount(range)) max = Convert.ToInt32(edRandRows.Value);
                                    else max = adxRangeUtils.ColumnsCount(range);
                                }
                                else {
                                    if (Convert.ToInt32(edRandRows.Value) < adxRangeUtils.CellsCount(range)) max = Convert.ToInt32(edRandRows.Value);
                                    else max = Convert.ToInt32(adxRangeUtils.CellsCount(range));
                                }
                                if (max > 10000) {
                                    if (MessageBox.Show("You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?", "Random Sorter for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                                        return;
                                    }
                                }
                            }
                            break;
                    }



                }
                finally {
                    // range is released in this finally on every path, including the early returns
                    // above.
                    if (range != null) adxUtils.ReleaseComObject(range);
                }
            }
            catch {
                // After the message the handler returns, so an unparsable or failing range never
                // starts FillRange.
                MessageBox.Show("Please select a valid range!", "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //выполняем датчик случайных чисел на данных
            ProgressForm.DialogExecuteThread(new ProgressMethod(this.FillRange), true, (sender as Control).Tag);

        }
        /// <summary>
        /// main of sorter
        /// </summary>
        /// <param name="e"></param>
        public void FillRange(ProgressValueArgs e) {
            // Runs on the progress form's thread, with e.DataObj carrying the button Tag (90
            // shuffle, 100 select). It disables both buttons and screen updating, resolves the
            // range typed in edSecondRange, optionally drops header rows, and then processes each
            // area in turn. The inner finally restores screen updating and the buttons and
            // releases the range objects. Any exception ends the run through the empty outer
            // catch.
            try {
                btnMix.Enabled = false;
                btnSelect.Enabled = false;

                int idXXX = Convert.ToInt32(e.DataObj);
                // Seeds the generator from the current tick count, truncated to int with
                // unchecked, so each run starts a different sequence.
                MersenneTwister A_rnd = new MersenneTwister(unchecked((int)DateTime.Now.Ticks));
                AddIn.ExcelApp.ScreenUpdating = false;
                List<String> ListValues = new List<string>();

                #region RangeDeclaration
                // ICellRange is the parsed text and SaveRange the range actually processed.
                // ACurrentRange is the current area, URange the selection built for the last area,
                // and IURange the union over all areas. Each one is released in the finally.
                Excel.Range SaveRange = null;
                Excel.Range ACurrentRange = null;
                Excel.Range ICellRange = null;
                Excel.Range IURange = null;
                Excel.Range URange = null;
                #endregion RangeDeclaration
                try {

                    #region main core
                    using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                        if (threadInfo.AppObject != null) {
                            // Only an activated copy, or one with trial days left, resolves the
                            // range. The R1C1 address of ICellRange is passed to
                            // AppObject.Method5, and its string result is parsed as an A1 address
                            // to give SaveRange. Otherwise SaveRange stays null, the Select below
                            // throws, and the run ends through the outer catch after the finally.
                            if (threadInfo.ActivatedVersion | threadInfo.TrialDays > 0) {
                                if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1) {
                                    ICellRange = adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                                }
                                else {
                                    ICellRange = adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                                }
                                string rngAddress = adxRangeUtils.AddressR1C1(ICellRange, true, true, true, System.Type.Missing);
                                SaveRange = adxRangeUtils.RangeByAddressA1((string)threadInfo.AppObject.Method5(rngAddress));
                            }
                            else MessageBox.Show("trial expired.");
                        }
                    }
                    SaveRange.Select();
                    // Header rows are skipped only for a single area. A spin value h first shrinks
                    // the range by h rows and then moves it down h rows: A1:C10 with h = 2 becomes
                    // A1:C8, then A3:C10. spinEdit1 applies to shuffling and spinEdit2 to
                    // selection, each only while its check box is both checked and enabled.
                    if (adxRangeUtils.RangeAreasCount(SaveRange) == 1) {
                        switch (idXXX) {
                            case 90:
                                if (checkEdit1.Checked && checkEdit1.Enabled) {
                                    SaveRange = SaveRange.get_Resize(adxRangeUtils.RowsCount(SaveRange) - Convert.ToInt32(spinEdit1.Value), System.Type.Missing);
                                    SaveRange = SaveRange.get_Offset(Convert.ToInt32(spinEdit1.Value), System.Type.Missing);
                                }
                                break;
                            case 100:
                                if (checkEdit2.Checked && checkEdit2.Enabled) {
                                    SaveRange = SaveRange.get_Resize(adxRangeUtils.RowsCount(SaveRange) - Convert.ToInt32(spinEdit2.Value), System.Type.Missing);
                                    SaveRange = SaveRange.get_Offset(Convert.ToInt32(spinEdit2.Value), System.Type.Missing);
                                }
                                break;
                        }
                    }
                    e.Text = "Filling the range...";
                    // CellsCount can exceed the int range for very large ranges, so the progress
                    // maximum is clamped to Int32.MaxValue.
                    if (adxRangeUtils.CellsCount(SaveRange) > Int32.MaxValue)
                        e.MaxValue = Int32.MaxValue;
                    else e.MaxValue = (int)adxRangeUtils.CellsCount(SaveRange);
                    for (int AIndexRange = 1; AIndexRange <= adxRangeUtils.RangeAreasCount(SaveRange); AIndexRange++) {
                        // Areas are indexed from 1. Avalues is sized to the area and filled by
                        // DoSortRange; in selection mode it goes unused.
                        ACurrentRange = SaveRange.Areas[AIndexRange];
                        Object[,] Avalues = new Object[(adxRangeUtils.RowsCount(ACurrentRange)), (adxRangeUtils.ColumnsCount(ACurrentRange))];
                        try {
                            switch (idXXX) {
                                case 90:
                                    // The arguments make DoSortRange's ARange the current area and
                                    // its ACurrentRange the whole SaveRange, which is used only to
                                    // find the worksheet.
                                    DoSortRange(A_rnd, ACurrentRange, SaveRange, Avalues, e);
                                    break;
                                case 100:
                                    // In the same way, DoSelect receives SaveRange as
                                    // ACurrentRange and the current area as ARange. The first
                                    // area's result starts IURange, and later areas are merged in
                                    // with Application.Union, whose unused optional arguments are
                                    // passed as Type.Missing.
                                    URange = DoSelect(A_rnd, SaveRange, ACurrentRange, URange, e);
                                    if (AIndexRange == 1) IURange = URange;
                                    else IURange = AddIn.ExcelApp.Union(IURange, URange, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                        System.Type.Missing, System.Type.Missing);
                                    IURange.Select();
                                    break;
                            }
                            // Export runs once per area with that area's picked range, so a
                            // multi-area selection creates one result sheet per area.
                            if (idXXX == 100 && chSelExport.Checked)
                                ExportToSheet(URange);
                        }
                        finally {
                            // A shuffled area is written back with a single set_Value of the whole
                            // array unless the run was cancelled. A cancelled area therefore keeps
                            // its contents, while areas finished earlier keep their new contents.
                            // In selection mode, a cancel reselects SaveRange; otherwise the
                            // accumulated union is selected.
                            switch (idXXX) {
                                case 90:
                                    if (!e.Cancel) ACurrentRange.set_Value(System.Type.Missing, Avalues);
                                    break;
                                case 100:
                                    if (e.Cancel) {
                                        if (SaveRange != null) SaveRange.Select();
                                    }
                                    else {
                                        if (IURange != null)
                                            IURange.Select();
                                    }
                                    break;
                            }
                        }
                    }
                    #endregion
                }
                finally {
                    // Screen updating is restored even when processing throws, so Excel gets it
                    // back after an error.
                    AddIn.ExcelApp.ScreenUpdating = true;
                    btnMix.Enabled = true;
                    btnSelect.Enabled = true;
                    #region CheckCOMObject
                    if (SaveRange != null) adxUtils.ReleaseComObject(SaveRange);
                    if (ICellRange != null) adxUtils.ReleaseComObject(ICellRange);
                    if (ACurrentRange != null) adxUtils.ReleaseComObject(ACurrentRange);
                    if (URange != null) adxUtils.ReleaseComObject(URange);
                    if (IURange != null) adxUtils.ReleaseComObject(IURange);
                    #endregion
                }
            }
            catch {
            }
        }
        /// <summary>
        /// ‘ормируем диапазон рандомных €чеек в заданной области
        /// </summary>
        /// <param name="A_rnd">GetRandGetRandom</param>
        /// <param name="ACurrentRange">CurrentRegion</param>
        /// <param name="ARange">Range</param>
        /// <returns>returns Excel.Range</returns>
        private Excel.Range DoSelect(MersenneTwister A_rnd, Excel.Range ACurrentRange, Excel.Range ARange, Excel.Range AURange, ProgressValueArgs e) {
            //проверка данных
            if (edRandPercent.Value < 0) edRandPercent.Value = 0;
            // A count of zero or less in edRandRows is raised to 1 before picking, just as a
            // negative percentage is raised to 0 on the line above.
            if (edRandRows.Value <= 0) edRandRows.Value = 1;
#region BrakeRule
            // Builds a random selection inside ARange, the current area, and returns it as an
            // Excel range. The percentage or fixed-count mode decides how many items are picked.
            // Each checked dimension box (rows, columns, cells) runs its own pick over a fresh
            // candidate list 1..N from FillingUniqueList. Each pick's first choice reassigns
            // AURange, so when several boxes are checked the returned range comes from the last
            // one run. rangeArg1 is reused by the Set* methods and released here.
            Excel.Range rangeArg1 = null;
            try {
                int value;

                List<int> UniqueList = new List<int>();
                e.Text = "Selection...";
                if (chPercentage.Checked) {
                    if (chSelRows.Checked) {
                        FillingUniqueList(UniqueList, adxRangeUtils.RowsCount(ARange), e);
                        // Percentage of the area's rows, rounded by Convert.ToInt32. 37 rows at
                        // 10% gives 3.7, so 4 rows are picked. 3 rows at 10% gives 0.3, which
                        // rounds to 0 and is then raised to 1, so a percentage pick always takes
                        // at least one row.
                        value = Convert.ToInt32((decimal)adxRangeUtils.RowsCount(ARange) * edRandPercent.Value / 100);
                        if (value <= 0) value = 1;
                        e.MaxValue = value;
                        SetSelectRows(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                    if (chSelColumns.Checked) {
                        FillingUniqueList(UniqueList, adxRangeUtils.ColumnsCount(ARange), e);
                        value = Convert.ToInt32((decimal)adxRangeUtils.ColumnsCount(ARange) * edRandPercent.Value / 100);
                        if (value <= 0) value = 1;
                        e.MaxValue = value;
                        SetSelectColumns(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                    if (chSelSells.Checked) {
                        // Cells are numbered 1..rows*columns in row-major order, and
                        // SetSelectSells turns each number back into a row and column.
                        FillingUniqueList(UniqueList, adxRangeUtils.ColumnsCount(ARange) * adxRangeUtils.RowsCount(ARange), e);
                        value = Convert.ToInt32((decimal)(adxRangeUtils.ColumnsCount(ARange) * adxRangeUtils.RowsCount(ARange)) * edRandPercent.Value / 100);
                        if (value <= 0) value = 1;
                        e.MaxValue = value;
                        SetSelectSells(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                }
                if (chNumberOfRows.Checked) {
                    if (chSelRows.Checked) {
                        FillingUniqueList(UniqueList, adxRangeUtils.RowsCount(ARange), e);
                        // A fixed count larger than the area's row count is cut to that count:
                        // asking for 50 rows from a 20-row area picks all 20.
                        if (edRandRows.Value > adxRangeUtils.RowsCount(ARange)) value = adxRangeUtils.RowsCount(ARange);
                        else value = Convert.ToInt32(edRandRows.Value);
                        e.MaxValue = value;
                        SetSelectRows(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                    if (chSelColumns.Checked) {
                        FillingUniqueList(UniqueList, adxRangeUtils.ColumnsCount(ARange), e);
                        if (edRandRows.Value > adxRangeUtils.ColumnsCount(ARange)) value = adxRangeUtils.ColumnsCount(ARange);
                        else value = Convert.ToInt32(edRandRows.Value);
                        e.MaxValue = value;
                        SetSelectColumns(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                    if (chSelSells.Checked) {
                        FillingUniqueList(UniqueList, adxRangeUtils.ColumnsCount(ARange) * adxRangeUtils.RowsCount(ARange), e);
                        if (edRandRows.Value > adxRangeUtils.ColumnsCount(ARange) * adxRangeUtils.RowsCount(ARange)) value = adxRangeUtils.ColumnsCount(ARange) * adxRangeUtils.RowsCount(ARange);
                        else value = Convert.ToInt32(edRandRows.Value);
                        e.MaxValue = value;
                        SetSelectSells(A_rnd, ACurrentRange, ARange, ref AURange, e, ref rangeArg1, value, UniqueList);
                        UniqueList.Clear();
                    }
                }
            }
            finally {
                 if (rangeArg1 != null) adxUtils.ReleaseComObject(rangeArg1);
            }
#endregion
            return AURange;
        }

        /// <summary>
        /// Appends 1..ValuesCount, the candidate row, column or cell numbers. The Set* methods
        /// remove each number once it is picked, which keeps picks distinct. A count of zero or
        /// less adds nothing, and a cancel stops after the current number has been added.
        /// </summary>
        private static void FillingUniqueList(List<int> UniqueList, int ValuesCount, ProgressValueArgs e) {
            for (int i = 1; i <= ValuesCount; i++) {
                UniqueList.Add(i);
                if (e.Cancel) break;
            }
        }

        /// <summary>
        /// Picks quantityRows distinct rows. Each pass draws a random position in UniqueList, maps
        /// the row number found there to that full-width row of ARange, and removes the number from
        /// the list. The first pick becomes AURange directly, because Union needs two ranges; later
        /// picks are unioned in through rangeArg1, which the caller releases. The loop ends early
        /// when the list is empty or the run is cancelled.
        /// </summary>
        private void SetSelectRows(MersenneTwister A_rnd, Excel.Range ACurrentRange, Excel.Range ARange, ref Excel.Range AURange, ProgressValueArgs e, ref Excel.Range rangeArg1, int quantityRows, List<int> UniqueList) {
            for (int i = 1; i <= quantityRows; i++) {
                if (UniqueList.Count <= 0) break;
                object c1 = null;
                object c2 = null;
                try {
                    // The draw is a position in the list, not a row number, so a row that has
                    // already been removed can never be drawn again.
                    int value = A_rnd.Next(0, UniqueList.Count - 1);
                    if (e.Cancel) break;
                    e.UpdatePosition();
                    c1 = ARange.Cells[UniqueList[value], 1];
                    c2 = ARange.Cells[UniqueList[value], adxRangeUtils.ColumnsCount(ARange)];
                    // GetAddress returns an absolute address in the application's reference style.
                    // The two-argument GetRange resolves that address, converting it from R1C1
                    // first when needed.
                    string RangeAddr = GetAddress(c1, c2, ACurrentRange);
                    if (i == 1)
                        AURange = GetRange(RangeAddr, System.Type.Missing);
                    else {
                        rangeArg1 = GetRange(RangeAddr, System.Type.Missing);
                        AURange = AddIn.ExcelApp.Union(AURange, rangeArg1, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing);

                    }
                    // Removing the chosen entry shrinks the pool that the next draw is bounded by.
                    UniqueList.RemoveAt(value);
                }
                finally {
                    if (c1 != null) adxUtils.ReleaseComObject(c1);
                    if (c2 != null) adxUtils.ReleaseComObject(c2);
                }
            }
        }
        /// <summary>
        /// Same procedure as SetSelectRows, but for columns: each pick spans the full height of
        /// ARange at a randomly chosen remaining column number.
        /// </summary>
        private void SetSelectColumns(MersenneTwister A_rnd, Excel.Range ACurrentRange, Excel.Range ARange, ref Excel.Range AURange, ProgressValueArgs e, ref Excel.Range rangeArg1, int quantityColumns, List<int> UniqueList) {
            for (int i = 1; i <= quantityColumns; i++) {
                if (UniqueList.Count <= 0) break;
                object c1 = null;
                object c2 = null;
                try {
                    int value = A_rnd.Next(0, UniqueList.Count - 1);
                    if (e.Cancel) break;
                    e.UpdatePosition();
                    c1 = ARange.Cells[1, UniqueList[value]];
                    c2 = ARange.Cells[adxRangeUtils.RowsCount(ARange), UniqueList[value]];
                    string RangeAddr = GetAddress(c1, c2, ACurrentRange);
                    if (i == 1)
                        AURange = GetRange(RangeAddr, System.Type.Missing);
                    else {
                        rangeArg1 = GetRange(RangeAddr, System.Type.Missing);
                        AURange = AddIn.ExcelApp.Union(AURange, rangeArg1, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing);

                    }
                    UniqueList.RemoveAt(value);
                }
                finally {
                    if (c1 != null) adxUtils.ReleaseComObject(c1);
                    if (c2 != null) adxUtils.ReleaseComObject(c2);
                }
            }
        }
        /// <summary>
        /// Same procedure as SetSelectRows, but for single cells, with UniqueList holding row-major
        /// cell numbers.
        /// </summary>
        private void SetSelectSells(MersenneTwister A_rnd, Excel.Range ACurrentRange, Excel.Range ARange, ref Excel.Range AURange, ProgressValueArgs e, ref Excel.Range rangeArg1, int quantitySells, List<int> UniqueList) {
            for (int i = 1; i <= quantitySells; i++) {
                if (UniqueList.Count <= 0) break;
                object c1 = null;
                try {
                    int value = A_rnd.Next(0, UniqueList.Count - 1);
                    if (e.Cancel) break;
                    e.UpdatePosition();
                    // Converts cell number k into a row and column for C columns. The row is
                    // ceiling(k / C). An exact multiple falls in the last column; otherwise the
                    // column is k - C*floor(k / C). With C = 4, k = 8 gives row 2, column 4, and k
                    // = 6 gives 1.5, so row 2, column 2.
                    double fValue = Convert.ToDouble(UniqueList[value]) / Convert.ToDouble(adxRangeUtils.ColumnsCount(ARange));
                    if (Convert.ToInt32(Math.Ceiling(fValue)) == Convert.ToInt32(Math.Floor(fValue)))
                        c1 = ARange.Cells[Convert.ToInt32(Math.Ceiling(fValue)), adxRangeUtils.ColumnsCount(ARange)];
                    else c1 = ARange.Cells[Convert.ToInt32(Math.Ceiling(fValue)), Convert.ToInt32(UniqueList[value]) - adxRangeUtils.ColumnsCount(ARange) * Convert.ToInt32(Math.Floor(fValue))];
                    // Passing the same cell as both corners gives a one-cell address.
                    string RangeAddr = GetAddress(c1, c1, ACurrentRange);
                    if (i == 1)
                        AURange = GetRange(RangeAddr, System.Type.Missing);
                    else {
                        rangeArg1 = GetRange(RangeAddr, System.Type.Missing);
                        AURange = AddIn.ExcelApp.Union(AURange, rangeArg1, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                System.Type.Missing, System.Type.Missing);

                    }
                    UniqueList.RemoveAt(value);
                }
                finally {
                    if (c1 != null) adxUtils.ReleaseComObject(c1);
                }
            }
        }
        /// <summary>
        /// ‘ормируем массив рандомных значений в заданной области
        /// </summary>
        /// <param name="A_rnd">GetRandGetRandom</param>
        /// <param name="ARange">Range</param>
        /// <param name="Avalues">Values Array</param>
        private void DoSortRange(MersenneTwister A_rnd, Excel.Range ARange, Excel.Range ACurrentRange, object[,] Avalues, ProgressValueArgs e) {
            // Fills Avalues, which is sized to ARange (the current area), with the area's contents
            // rearranged; FillRange writes the array back to the sheet. Each checked sort box
            // applies its own rearrangement in the order below, and a later one overwrites what an
            // earlier one wrote into Avalues. All modes read cell contents through
            // FillFromExcelRange into ValuesList and draw with A_rnd. sortRange holds the range
            // being read and is released before each reuse and at the end.
            Excel.Range sortRange = null;
            try {
                btnMix.Enabled = false;
                e.Text = "Sorting...";
                // Mode 1 shuffles within each row. The row is read into ValuesList, and each
                // column slot then takes a random remaining value, which is removed so each value
                // is placed once.
                if (chEditSort1.Checked) {
                    for (int i = 1; i <= adxRangeUtils.RowsCount(ARange); i++) {
                        if (e.Cancel) break;
                        if (sortRange != null) adxUtils.ReleaseComObject(sortRange);
                        sortRange = GetRange(ARange.Cells[i, 1], ARange.Cells[i, adxRangeUtils.ColumnsCount(ARange)], ACurrentRange);
                        // FillFromExcelRange clears ValuesList and refills it with this row's
                        // contents, so each row is shuffled only among its own values.
                        FillFromExcelRange(sortRange, e);
                        for (int j = 1; j <= adxRangeUtils.ColumnsCount(ARange); j++) {
                            if (e.Cancel) break;
                            e.UpdatePosition();
                            if (ValuesList.Count <= 0) break;
                            // The draw bound drops by one for each column filled, following the
                            // shrinking list. With 4 columns, j = 1 draws with bound 3 and j = 4
                            // with bound 0.
                            int value = A_rnd.Next(0, adxRangeUtils.ColumnsCount(ARange) - 1 - (j - 1));
                            Avalues[i - 1, j - 1] = ValuesList[value];
                            ValuesList.RemoveAt(value);
                        }
                    }
                }
                // Mode 2 does the same within each column, drawing against the list's remaining
                // count.
                if (chEditSort2.Checked) {
                    for (int i = 1; i <= adxRangeUtils.ColumnsCount(ARange); i++) {
                        if (e.Cancel) break;
                        if (sortRange != null) adxUtils.ReleaseComObject(sortRange);
                        sortRange = GetRange(ARange.Cells[1, i], ARange.Cells[adxRangeUtils.RowsCount(ARange), i], ACurrentRange);
                        FillFromExcelRange(sortRange, e);
                        for (int j = 1; j <= adxRangeUtils.RowsCount(ARange); j++) {
                            if (e.Cancel) break;
                            e.UpdatePosition();
                            if (ValuesList.Count <= 0) break;
                            int value = A_rnd.Next(0, ValuesList.Count - 1);
                            Avalues[j - 1, i - 1] = ValuesList[value];
                            ValuesList.RemoveAt(value);
                        }
                    }
                }
                // Mode 3 moves whole rows. The area is read once in row-major order, and each
                // target row i takes every cell of a randomly chosen remaining source row r, using
                // index (r-1)*C + (j-1). With C = 3, source row 2 supplies indexes 3, 4 and 5.
                if (chEditSort3.Checked) {
                    List<int> UniqueList = new List<int>();
                    for (int i = 1; i <= adxRangeUtils.RowsCount(ARange); i++) {
                        UniqueList.Add(i);
                        if (e.Cancel) break;
                    }
                    if (sortRange != null) adxUtils.ReleaseComObject(sortRange);
                    sortRange = GetRange(ARange.Cells[1, 1], ARange.Cells[adxRangeUtils.RowsCount(ARange), adxRangeUtils.ColumnsCount(ARange)], ACurrentRange);
                    FillFromExcelRange(sortRange, e);
                    for (int i = 1; i <= adxRangeUtils.RowsCount(ARange); i++) {
                        // When UniqueList runs out, or on cancel, the remaining target rows of
                        // Avalues are left as they are.
                        if (e.Cancel || UniqueList.Count <= 0) break;
                        int valueRows = A_rnd.Next(0, UniqueList.Count - 1);
                        for (int j = 1; j <= adxRangeUtils.ColumnsCount(ARange); j++) {
                            if (e.Cancel) break;
                            e.UpdatePosition();
                            Avalues[i - 1, j - 1] = ValuesList[UniqueList[valueRows] * adxRangeUtils.ColumnsCount(ARange) - adxRangeUtils.ColumnsCount(ARange) + j - 1];
                        }
                        UniqueList.RemoveAt(valueRows);
                    }
                }
                // Mode 4 moves whole columns in the same way. Target column j takes source column
                // c, reading index (i-1)*C + (c-1) for each row i. With C = 3 and c = 2, rows 1
                // and 2 read indexes 1 and 4.
                if (chEditSort4.Checked) {
                    List<int> UniqueList = new List<int>();
                    for (int j = 1; j <= adxRangeUtils.ColumnsCount(ARange); j++) {
                        UniqueList.Add(j);
                        if (e.Cancel) break;
                    }
                    if (sortRange != null) adxUtils.ReleaseComObject(sortRange);
                    sortRange = GetRange(ARange.Cells[1, 1], ARange.Cells[adxRangeUtils.RowsCount(ARange), adxRangeUtils.ColumnsCount(ARange)], ACurrentRange);
                    FillFromExcelRange(sortRange, e);
                    for (int j = 1; j <= adxRangeUtils.ColumnsCount(ARange); j++) {
                        if (e.Cancel || UniqueList.Count <= 0) break;
                        int valueColumns = A_rnd.Next(0, UniqueList.Count - 1);
                        for (int i = 1; i <= adxRangeUtils.RowsCount(ARange); i++) {
                            if (e.Cancel) break;
                            e.UpdatePosition();
                            Avalues[i - 1, j - 1] = ValuesList[UniqueList[valueColumns] - 1 + (i * adxRangeUtils.ColumnsCount(ARange) - adxRangeUtils.ColumnsCount(ARange))];

                        }
                        UniqueList.RemoveAt(valueColumns);
                    }
                }
                // Mode 5 shuffles all cells of the area together. Every value goes into one list,
                // and each slot, row by row, takes a random remaining value.
                if (chEditSort5.Checked) {
                    FillFromExcelRange(ARange, e);
                    for (int i = 1; i <= adxRangeUtils.RowsCount(ARange); i++) {
                        if (e.Cancel) break;
                        for (int j = 1; j <= adxRangeUtils.ColumnsCount(ARange); j++) {
                            if (e.Cancel) break;
                            e.UpdatePosition();
                            if (ValuesList.Count <= 0) break;
                            int value = A_rnd.Next(0, ValuesList.Count - 1);
                            Avalues[i - 1, j - 1] = ValuesList[value];
                            ValuesList.RemoveAt(value);
                        }
                    }
                }
            }
            finally {
                // sortRange is released here whichever modes ran, including when one of them
                // threw.
                btnMix.Enabled = true;
                if (sortRange != null) adxUtils.ReleaseComObject(sortRange);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ExportRange"></param>
        private void ExportToSheet(Excel.Range ExportRange) {

            // Copies ExportRange and adds a new worksheet before the active sheet. The new sheet
            // is named Result, or Result1, Result2 and so on when earlier names are taken. The
            // copy is then pasted at the application's active cell, which is on the new sheet once
            // Add has made it active. Nothing happens when there is no active workbook.
            Excel.Sheets xlSheets = null;
            object xlActiveSheet = null;
            Excel.Worksheet xlSheet = null;
            Excel._Workbook xlWorkBook = (ExcelAppObj as Excel.Application).ActiveWorkbook;
            if (xlWorkBook != null) {
                try {
                    xlSheets = xlWorkBook.Sheets as Excel.Sheets;
                    xlActiveSheet = xlWorkBook.ActiveSheet;
                    ExportRange.Copy();
                    xlSheet = xlSheets.Add(xlActiveSheet, System.Type.Missing,
                             System.Type.Missing, System.Type.Missing) as Excel.Worksheet;
                    bool gotName = false;
                    string sheetName = "Result";
                    string appendix = String.Empty;
                    // Name probing relies on Sheets.get_Item throwing for an unknown name. Each
                    // name that already exists advances the suffix from empty to 1, then 2 and so
                    // on, and the first name that throws is given to the new sheet.
                    while (!gotName) {
                        object getSheet = null;
                        try {
                            getSheet = xlSheets.get_Item(sheetName + appendix);
                            if (appendix == String.Empty) appendix = "1";
                            else { appendix = (Convert.ToInt32(appendix) + 1).ToString(); }
                        }
                        catch {
                            xlSheet.Name = sheetName + appendix;
                            gotName = true;
                        }
                        finally {
                            if (getSheet != null) adxUtils.ReleaseComObject(getSheet);
                        }    
                    }
                    xlSheet.Paste((ExcelAppObj as Excel.Application).ActiveCell, false);
                }
                finally {
                    // Cleanup
                    adxUtils.ReleaseComObject(xlWorkBook);
                    if (xlSheets != null) adxUtils.ReleaseComObject(xlSheets);
                    if (xlActiveSheet != null) adxUtils.ReleaseComObject(xlActiveSheet);
                    if (xlSheet != null) adxUtils.ReleaseComObject(xlSheet);
                }
            }
        }

        /// <summary>
        /// Resolves an address through Application.Range, which takes A1 references. In R1C1 mode,
        /// cell1 is first converted from R1C1 to A1 with ConvertFormula. The Set* methods pass a
        /// whole address as cell1 and Type.Missing as cell2.
        /// </summary>
        private Excel.Range GetRange(object cell1, object cell2) {
            if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                return AddIn.ExcelApp.get_Range(cell1, cell2);
            else return AddIn.ExcelApp.get_Range(AddIn.ExcelApp.ConvertFormula(cell1, Excel.XlReferenceStyle.xlR1C1,
                             Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing), cell2);
        }

        /// <summary>
        /// Resolves cell1 and cell2 (cells or addresses) on the worksheet of AICurrentRange, so the
        /// range is built on the sheet being processed rather than on whichever sheet is active.
        /// Returns null when that worksheet is null. The worksheet reference is released after use.
        /// </summary>
        private Excel.Range GetRange(object cell1, object cell2, Excel.Range AICurrentRange) {
            Excel.Range result = null;
            Excel._Worksheet curSheet = AICurrentRange.Worksheet;
            if (curSheet != null) {
                try {
                    result = (Excel.Range)curSheet.get_Range(cell1, cell2);
                }
                finally {
                    adxUtils.ReleaseComObject(curSheet);
                }
            }
            else return result;
            return result;
        }

        /// <summary>
        /// Returns the absolute address of the range spanning cell1 to cell2, in A1 or R1C1 form
        /// according to the application's reference style. Returns an empty string when the range
        /// cannot be built. The temporary range is released before returning.
        /// </summary>
        private string GetAddress(object cell1, object cell2, Excel.Range AICurrentRange) {
            string result = String.Empty;
            Excel.Range RangeSel = GetRange(cell1, cell2, AICurrentRange);
            if (RangeSel != null) {
                try {
                    if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                        result = RangeSel.get_Address(true, true, Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
                    else result = RangeSel.get_Address(true, true, Excel.XlReferenceStyle.xlR1C1, System.Type.Missing, System.Type.Missing);
                }
                finally {
                    adxUtils.ReleaseComObject(RangeSel);
                }
            }
            return result;
        }
        #endregion RandomSorter

        #region EventHandler
        #region CheckedChanged
        /// <summary>
        /// Changed handlers for the sort and select check boxes, forwarding to CheckedSort and
        /// CheckedSelect.
        /// </summary>
        private void CheckedChangedSort(object sender, EventArgs e) {
            CheckedSort();
        }
        private void CheckedChangedSelect(object sender, EventArgs e) {
            CheckedSelect();
        }
        /// <summary>
        /// Empty: a change to a sort box needs no editor update, because DoSortRange reads the
        /// boxes directly when a run starts.
        /// </summary>
        private void CheckedSort() {
        }
        /// <summary>
        /// Enables the editor that matches the amount mode: edRandPercent for a percentage,
        /// edRandRows for a fixed count. Export is offered only while rows or columns are being
        /// selected and is disabled for single-cell selection.
        /// </summary>
        private void CheckedSelect() {
            if (chPercentage.Checked) {
                edRandPercent.Enabled = true;
                edRandRows.Enabled = false;
            }
            if (chNumberOfRows.Checked) {
                edRandPercent.Enabled = false;
                edRandRows.Enabled = true;
            }
            if (chSelColumns.Checked || chSelRows.Checked) chSelExport.Enabled = true;
            else chSelExport.Enabled = false;
        }
        #endregion CheckedChanged

        /// <summary>
        /// Opens Excel's range InputBox under the edit, prefilled with the edit's text. When the
        /// text is empty, the current selection expanded by AutoExpandRange is offered instead. On
        /// OK, the chosen range is selected in Excel and its address is written back; Cancel leaves
        /// the text unchanged. Any exception is swallowed here, including the protected-sheet
        /// message from ShowRangeSelectDialog.
        /// </summary>
        private void edSecondRange_ButtonClick(object sender, ButtonPressedEventArgs e) {
            ButtonEdit edit = sender as ButtonEdit;
            string tempValue = edit.Text;
            string messageText = String.Empty;
            Excel.XlReferenceStyle appReferenceStyle = AddIn.ExcelApp.ReferenceStyle;
            messageText = "Select Range";
            bool externalAddress = false;
            bool selectCurrentRegion = true;
            Excel.Range rangeSecondRange = null;
            try {
                if (ShowRangeSelectDialog(ref tempValue, edit, messageText, externalAddress, selectCurrentRegion)) {
                    try {
                        // The returned address is in local form, so it is parsed with
                        // RangeByAddressLocal before being selected.
                        rangeSecondRange = adxRangeUtils.RangeByAddressLocal(tempValue);
                        rangeSecondRange.Select();
                    }
                    finally {
                        if (rangeSecondRange != null) adxUtils.ReleaseComObject(rangeSecondRange);
                    }
                    edit.Text = tempValue;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns false only when the user cancels, which makes the InputBox return the bool
        /// false. For a range, it writes the address in the application's reference style into
        /// ARangeAddress and returns true; any other return type throws. The pane is disabled while
        /// the box is open. Afterwards, even if InputBox throws, the pane is re-enabled, the cursor
        /// is reset and focus goes back to the control that had it.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion) {
            bool result = true;
            Excel.XlReferenceStyle appReferenceStyle = AddIn.ExcelApp.ReferenceStyle;
            // With ASelectCurrentRegion set, an empty address is replaced by the expanded
            // selection. Any failure at that step is reported with the protected-sheet message.
            if (ASelectCurrentRegion && (ARangeAddress == String.Empty)) {
                try {
                    ARangeAddress = AutoExpandRange(AddIn.ExcelApp.Selection as Excel.Range).get_AddressLocal(null, null, appReferenceStyle, false, null);
                }
                catch {
                    throw new Exception("You can not use the Random Sorter for Excel on a protected sheet!To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.");
                }
            }
            AddIn.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
            // Convert location to Excel coordinates
            WinAPI.RECT R = new WinAPI.RECT();
            // CalcPosition sets the box's top-left corner from the window rectangle it finds,
            // converted to points.
            CalcPosition(AUnderControl, ref R);
            // Keep track of active control
            IntPtr focusedControl = WinAPI.GetFocus();
            EnableControl(this, false);
            object retvar = null;
            try {
                // Type 8 makes Application.InputBox return a Range object for a valid reference,
                // or false on Cancel.
                retvar = AddIn.ExcelApp.InputBox(AMessageText, "Random Sorter for Microsoft Excel",
                         ARangeAddress, R.Left, R.Top, System.Type.Missing, System.Type.Missing, 8);
            }
            finally {
                EnableControl(this, true);
                AddIn.ExcelApp.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                // Restore active control
                WinAPI.SetFocus(focusedControl);
            }
            if (retvar is Excel.Range) {
                Excel.Range range = retvar as Excel.Range;
                if (range != null) {
                    try {
                        // A range with no cells gives an empty address.
                        if (range.Cells.Count == 0)
                            ARangeAddress = "";
                        else
                            ARangeAddress = range.get_AddressLocal(System.Type.Missing,
                               System.Type.Missing, appReferenceStyle, AExternalAddress, System.Type.Missing);
                    }
                    finally {
                        if (range != null) adxUtils.ReleaseComObject(range);
                    }
                }
            }
            else if (retvar is bool && ((bool)retvar == false))
                result = false;
            else
                throw new Exception("Application.InputBox has returned value of unexpected type.");
            return result;
        }

        /// <summary>
        /// For a range inside a table (ListObject), returns the table's data body when it has rows,
        /// otherwise the first cell of ARange. The ListObject, ListRows and DataBodyRange members
        /// are read late-bound through reflection. Outside a table, it expands ARange with
        /// ExpandRange and takes the used data range of the result.
        /// </summary>
        public Excel.Range AutoExpandRange(Excel.Range ARange) {
            Excel.Range rngCursor = null;
            if (adxRangeUtils.HasListObject(ARange)) {
                object objListObject = ARange.GetType().InvokeMember("ListObject", System.Reflection.BindingFlags.GetProperty, null, ARange, null);
                object objListRows = objListObject.GetType().InvokeMember("ListRows", System.Reflection.BindingFlags.GetProperty, null, objListObject, null);
                int iListRowsCount = (int)objListRows.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, objListRows, null);
                if (iListRowsCount > 0)
                    rngCursor = objListObject.GetType().InvokeMember("DataBodyRange", System.Reflection.BindingFlags.GetProperty, null, objListObject, null) as Excel.Range;
                else
                    rngCursor = ARange.Cells[1, 1] as Excel.Range;
            }
            else {
                rngCursor = (adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange)));
                // Outside a table the result is ARange when no used data range exists.
                if (rngCursor == null)
                    rngCursor = ARange;
            }
            return rngCursor;
        }

        /// <summary>
        /// Computes InputBox coordinates in R. It reads the screen rectangle of the child window of
        /// class XLDESK found under the pane's handle, when one exists, together with the screen's
        /// logical DPI. The divisor is DPI / 72 in integer arithmetic, so 96 DPI gives 1 and 144
        /// gives 2, turning pixel offsets into points. Left comes from the control's client X, and
        /// Top from its client Y plus its height plus 5 pixels, each taken relative to the
        /// rectangle read.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref WinAPI.RECT R) {
            R.Left = 0;
            R.Right = 0;
            float xPixelsPerInch = 0, yPixelsPerInch = 0;
            IntPtr CWnd = WinAPI.FindWindowEx(this.Handle, (System.IntPtr)WinAPI.NULL, "XLDESK", (System.IntPtr)WinAPI.NULL);
            if (CWnd != (System.IntPtr)WinAPI.NULL)
                WinAPI.GetWindowRect(CWnd, ref R);
            //------------------------------------
            System.IntPtr winDC = WinAPI.GetDC((System.IntPtr)WinAPI.NULL);
            try {
                xPixelsPerInch = WinAPI.GetDeviceCaps(winDC, WinAPI.DeviceCap.LOGPIXELSX) / 72;
                yPixelsPerInch = WinAPI.GetDeviceCaps(winDC, WinAPI.DeviceCap.LOGPIXELSY) / 72;
            }
            finally {
                // The screen DC obtained from GetDC is released in the finally even if
                // GetDeviceCaps throws.
                WinAPI.ReleaseDC((System.IntPtr)WinAPI.NULL, winDC);
            }
            //---------------------------------------------
            R.Left = (Ctrl.ClientRectangle.X - R.Left) / (int)xPixelsPerInch;
            R.Top = (Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) / (int)yPixelsPerInch;
        }

        /// <summary>
        /// Setting the address strips everything up to and including the first '!', so an external
        /// address such as [Book1]Sheet1!$A$1:$B$3 is shown as $A$1:$B$3. The result is then pushed
        /// into edSecondRange. An address with no '!', or with one at position 0, is kept whole.
        /// </summary>
        internal string UsedRangeAddress {
            get {
                return FUsedRangeAddress;
            }
            set {
                FUsedRangeAddress = value;
                // Exclude Sheet Name
                int pos = FUsedRangeAddress.IndexOf('!');
                if (pos > 0) FUsedRangeAddress = FUsedRangeAddress.Remove(0, pos + 1);
                edSecondRange.Text = FUsedRangeAddress;
            }
        }

        /// <summary>
        /// Last address shown in edSecondRange, without its sheet prefix. It is empty until the
        /// first update.
        /// </summary>
        private string FUsedRangeAddress = String.Empty;

        /// <summary>
        /// Reads Excel's current selection and applies the same header-spin limits and enabling as
        /// OnExcelSheetSelectionChange, then shows the selection's address in the application's
        /// reference style. Nothing happens when the selection is not a range, for example a
        /// selected shape, since the cast then yields null.
        /// </summary>
        internal void UpdateUsedRange() {
            
            Excel.Range AppSelObj = null;
            Excel.Range SelectRange = (ExcelAppObj as Excel.Application).Selection as Excel.Range;
            if (SelectRange != null) {
                try {
                    AppSelObj = SelectRange;
                    if (adxRangeUtils.RangeAreasCount(AppSelObj) == 1) {
                        maxRangCount = adxRangeUtils.RowsCount(AppSelObj);
                        if (maxRangCount <= Convert.ToInt32(spinEdit1.Value)) spinEdit1.Value = maxRangCount - 1;
                        if (maxRangCount <= Convert.ToInt32(spinEdit2.Value)) spinEdit2.Value = maxRangCount - 1;
                    }
                    checkEdit1.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1;
                    checkEdit2.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1;
                    spinEdit1.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1 && checkEdit1.Checked;
                    spinEdit2.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1 && checkEdit2.Checked;
                    if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                        UsedRangeAddress = AppSelObj.get_AddressLocal(
                            System.Type.Missing, System.Type.Missing, Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
                    else UsedRangeAddress = AppSelObj.get_AddressLocal(
                            System.Type.Missing, System.Type.Missing, Excel.XlReferenceStyle.xlR1C1, System.Type.Missing, System.Type.Missing);

                }
                finally {
                    adxUtils.ReleaseComObject(SelectRange);
                    if (AppSelObj != null) adxUtils.ReleaseComObject(AppSelObj);
                }
            }
        }

        /// <summary>
        /// Performs the same update as UpdateUsedRange, but only for an activated copy or one with
        /// trial days left. The selection's R1C1 address goes through AppObject.Method5, and the
        /// returned string is parsed as an A1 address before use; otherwise a message is shown and
        /// nothing changes. OnAfterTaskPaneShow calls this.
        /// </summary>
        internal void UpdateUsedRangeThr() {

            Excel.Range AppSelObj = null;
            Excel.Range SelectRange = (ExcelAppObj as Excel.Application).Selection as Excel.Range;
            if (SelectRange != null) {
                try {
                    using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                        if (threadInfo.ActivatedVersion || threadInfo.TrialDays > 0) {
                            string tempAddress = adxRangeUtils.AddressR1C1(SelectRange, true, true, true, System.Type.Missing);
                            AppSelObj = adxRangeUtils.RangeByAddressA1((string)threadInfo.AppObject.Method5(tempAddress));
                            if (adxRangeUtils.RangeAreasCount(AppSelObj) == 1) {
                                maxRangCount = adxRangeUtils.RowsCount(AppSelObj);
                                if (maxRangCount <= Convert.ToInt32(spinEdit1.Value)) spinEdit1.Value = maxRangCount - 1;
                                if (maxRangCount <= Convert.ToInt32(spinEdit2.Value)) spinEdit2.Value = maxRangCount - 1;
                            }
                            checkEdit1.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1;
                            checkEdit2.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1;
                            spinEdit1.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1 && checkEdit1.Checked;
                            spinEdit2.Enabled = adxRangeUtils.RangeAreasCount(AppSelObj) == 1 && checkEdit2.Checked;
                            if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                                UsedRangeAddress = AppSelObj.get_AddressLocal(
                                    System.Type.Missing, System.Type.Missing, Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
                            else UsedRangeAddress = AppSelObj.get_AddressLocal(
                                    System.Type.Missing, System.Type.Missing, Excel.XlReferenceStyle.xlR1C1, System.Type.Missing, System.Type.Missing);
                        }
                        else MessageBox.Show("trial expired.");
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(SelectRange);
                    if (AppSelObj != null) adxUtils.ReleaseComObject(AppSelObj);
                }
            }
        }
        #region taskPaneTemplateEvent
        /// <summary>
        /// Opens a fixed web address through Process.Start, which passes it to the default handler
        /// for web links.
        /// </summary>
        private void taskPaneTemplate1_AdxLogoClick(object sender, EventArgs e) {
            System.Diagnostics.Process.Start("http://www.addin-vendor.example/excel-addins-collection/index.php");
        }

        /// <summary>
        /// Passes the product title, the path of Help.chm in the add-in directory and the host name
        /// to AppObject.Method2. A true result hides the Activate button for the rest of the
        /// session.
        /// </summary>
        private void taskPaneTemplate1_AdxActivateClick(object sender, EventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                string source = Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("Help.chm"));
                if (threadInfo.AppObject.Method2("Random Sorter for Microsoft Excel", source, "Excel"))
                    taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;

            }
        }

        /// <summary>
        /// Starts the string built by GenerateSupportMail as a process, so the shell hands it to
        /// its default handler.
        /// </summary>
        private void taskPaneTemplate1_AdxSupportClick(object sender, EventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                System.Diagnostics.Process.Start(threadInfo.GenerateSupportMail("Random Sorter for Microsoft Excel", false));
            }
        }

        /// <summary>
        /// Opens help_cl.chm from the add-in directory at its how-to topic.
        /// </summary>
        private void taskPaneTemplate1_AdxHelpClick(object sender, EventArgs e) {
            AddinExpress.Addins.Common.adxHtmlHelp.ShowHelp(Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "./rns/howto.html");
        }

        /// <summary>
        /// When the about form returns Abort, the pane closes and both add-in command bar buttons
        /// are set back to up.
        /// </summary>
        private void taskPaneTemplate1_AdxAboutClick(object sender, EventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                if (threadInfo.ShowAboutForm(false) == DialogResult.Abort) {
                    this.Close();
                    AddIn.adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                    AddIn.adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                }
            }
        }

        #endregion taskPaneTemplateEvent

        #region EditValueChanging

        /// <summary>
        /// Caps the percentage at 100. Typing 150 cancels that edit and sets the editor to 100
        /// instead.
        /// </summary>
        private void edRandPercent_EditValueChanging(object sender, ChangingEventArgs e) {
            if (Convert.ToDouble(e.NewValue) > 100) {
                edRandPercent.Value = 100;
            }
            e.Cancel = Convert.ToDouble(e.NewValue) > 100;
        }

        /// <summary>
        /// Applies the same guard to the count. Negative values are refused, and a value above
        /// Properties.MaxValue is refused with the editor set to MaxValue. MaxValueEditor sets that
        /// limit.
        /// </summary>
        private void edRandRows_EditValueChanging(object sender, ChangingEventArgs e) {
            if (Convert.ToInt32(e.NewValue) > Convert.ToInt32(edRandRows.Properties.MaxValue)) {
                edRandRows.Value = Convert.ToInt32(edRandRows.Properties.MaxValue);
            }
            e.Cancel = Convert.ToInt32(e.NewValue) < 0 || Convert.ToInt32(e.NewValue) > Convert.ToInt32(edRandRows.Properties.MaxValue);
        }
        #endregion EditValueChanging

        private void navBarGroup2_ItemChanged(object sender, EventArgs e) {
        }

        private void navBarGroup1_ItemChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// spinEdit1 is editable only while checkEdit1 is both enabled and checked. Selection
        /// updates disable checkEdit1 for multi-area ranges.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e) {
            if (!checkEdit1.Enabled) spinEdit1.Enabled = false;
            else spinEdit1.Enabled = checkEdit1.Checked;
        }

        /// <summary>
        /// Same rule for checkEdit2 and spinEdit2.
        /// </summary>
        private void checkEdit2_CheckedChanged(object sender, EventArgs e) {
            if (!checkEdit2.Enabled) spinEdit2.Enabled = false;
            else spinEdit2.Enabled = checkEdit2.Checked;
        }

        /// <summary>
        /// Shared by the header spins: it refuses any value above maxRangCount - 1, so a 10-row
        /// selection allows at most 9 rows to be skipped.
        /// </summary>
        private void OnSpinEditValueChanging(object sender, ChangingEventArgs e) {
            e.Cancel = Convert.ToInt32(e.NewValue) > maxRangCount - 1;
        }
        #endregion EventHandler

        /// <summary>
        /// Each change of a selection-dimension box recomputes the maximum of edRandRows.
        /// </summary>
        private void chSelRows_CheckedChanged(object sender, EventArgs e) {
            MaxValueEditor();
        }

        private void chSelColumns_CheckedChanged(object sender, EventArgs e) {
            MaxValueEditor();
        }

        private void chSelSells_CheckedChanged(object sender, EventArgs e) {
            MaxValueEditor();
        }

        /// <summary>
        /// Sets the maximum of edRandRows by selection dimension. Cells get 100,000,000. Rows and
        /// columns get the worksheet size for the running Excel version: 1,048,576 rows and 16,384
        /// columns from version 12, and 65,536 and 256 before it. The checks run in order, so when
        /// several boxes are checked the last matching one wins, and with none checked the limit
        /// stays as it was.
        /// </summary>
        private void MaxValueEditor() {
            if (chSelSells.Checked) edRandRows.Properties.MaxValue = 100000000;
            if ((int)adxExcelUtils.Application.appVersion >= 12) {
                if (chSelRows.Checked) edRandRows.Properties.MaxValue = 1048576;
                if (chSelColumns.Checked) edRandRows.Properties.MaxValue = 16384;
            }
            else {
                if (chSelRows.Checked) edRandRows.Properties.MaxValue = 65536;
                if (chSelColumns.Checked) edRandRows.Properties.MaxValue = 256;
            }
        }

        /// <summary>
        /// A left click anywhere on a group caption except its expand button toggles the group, so
        /// the whole caption acts as a toggle.
        /// </summary>
        private void navBarControl1_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                NavBarControl nav = sender as NavBarControl;
                NavBarHitInfo hitInfo = nav.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.InGroupCaption && !hitInfo.InGroupButton) {
                    hitInfo.Group.Expanded = !hitInfo.Group.Expanded;
                }
            }
        }

    }
}
