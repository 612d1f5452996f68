/*
 * Runs the modal dialog that collects a source column of names, a destination top-left cell and a
 * set of name-part flags, then hands them to ActionProcess to split the names on the active Excel
 * worksheet. Execute is the entry point. It checks the host window, Office version, sheet and
 * licence state, creates the single form instance and, after an OK result, shows the process's
 * final message. Run calls ProcessData, which validates both address boxes, writes the chosen
 * parts into the AppOptions object shared with ActionProcess and starts the run. The range buttons
 * go through ShowRangeSelectDialog, which hides the form while Excel's InputBox is open.
 * ActionProcess's BeforeStart and AfterFinish events turn the Close button into Stop and back, and
 * close the form.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.Skins;
using AddinExpress.MSO;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.AddIns.Templates;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.XLSplitNames.Classes;

namespace AddinExpress.AddIns.XLSplitNames.Forms
{
    internal partial class xsnSplitNamesForm: XtraForm
    {
        #region ' Constructor & Dispose '
        /// <summary>
        /// Holds the open dialog while Execute runs. A non-null value makes a second Execute call
        /// return false at once, and Execute's finally clears it.
        /// </summary>
        private static xsnSplitNamesForm activeForm = null;

        private readonly ActionProcess ActionProcess;
        /// <summary>
        /// Maps each name-part flag to its check box. The constructor reads flags from Options into
        /// the boxes, and ProcessData ORs the checked flags back together.
        /// </summary>
        private readonly Dictionary<NamePartValues, CheckEdit> arrNamePartCheckBox;
        /// <summary>
        /// This same instance is passed to the ActionProcess constructor, so the NameParts value
        /// that ProcessData stores here is the one the run sees.
        /// </summary>
        private readonly AppOptions Options;

        public xsnSplitNamesForm()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(IxnenexSP).Assembly);
            InitializeComponent();
            this.ApplyDefaultSkinStyle();
            UserLookAndFeel.Default.StyleChanged += new EventHandler(DefaultLookAndFeel_StyleChanged);
            using (AdxThreadInfo curThreadActivation = new AdxThreadInfo())
            {
                // An activated copy hides the Activate button. Run stays enabled only while
                // activated or with trial days left, so a copy with 0 trial days can open but
                // cannot run.
                if (curThreadActivation.ActivatedVersion)
                    this.dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                this.dialogTemplate.EnableOkButton = curThreadActivation.ActivatedVersion || curThreadActivation.TrialDays > 0;
            }
            this.Text = "Split Names for Microsoft Excel";
            // None keeps Run from closing the dialog on its own. AfterFinish sets OK after a run
            // that was not stopped, so failed validation leaves the dialog open.
            this.dialogTemplate.ButtonOK.DialogResult = DialogResult.None;
            this.dialogTemplate.ButtonCancel.Text = "Close";
            this.AcceptButton = this.dialogTemplate.ButtonOK;
            this.CancelButton = this.dialogTemplate.ButtonCancel;
            Options = new AppOptions();
            arrNamePartCheckBox = new Dictionary<NamePartValues, CheckEdit>()
            {
                {NamePartValues.Prefix,this.cbInsertPrefix},
                {NamePartValues.FirstName,this.cbInsertFirstName},
                {NamePartValues.MiddleName,this.cbInsertMiddleName},
                {NamePartValues.LastName,this.cbInsertLastName},
                {NamePartValues.Suffix,this.cbInsertSuffix},
            };
            // Checks a box only when all bits of its flag are set in the saved NameParts. For
            // example, with FirstName|LastName saved, only the first and last name boxes start
            // checked.
            foreach (KeyValuePair<NamePartValues, CheckEdit> kvp in arrNamePartCheckBox)
            {
                kvp.Value.Checked=(kvp.Key & Options.NameParts) == kvp.Key;
            }
            this.ActionProcess = new ActionProcess(this.Options);
            this.ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(this.pbSearch);
            // BeforeStart and AfterFinish switch the dialog between its idle and running states,
            // and AfterFinish closes the form when the run ends.
            this.ActionProcess.BeforeStart+= this.ActionProcess_BeforeStart;
            this.ActionProcess.AfterFinish+= this.ActionProcess_AfterFinish;
            
            this.ActionProcess.ProcessRows+=this.ActionProcess_ProcessRows;


            Excel.Range sourceRange = null;

            try
            {
                // Pre-fills the source box from the current selection, expanded to its data block
                // or table body and cut to its first column, and selects that range in the sheet.
                sourceRange = AutoExpandFirstColumnRange(adxExcelUtils.Application.Selection as Excel.Range);
                this.edSourceRange.Text = sourceRange.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                adxRangeUtils.RangeSelect(sourceRange);
            }
            finally
            {
                // The finally runs even if reading the selection fails, so the COM reference is
                // released and Excel's cursor is reset before the exception leaves the
                // constructor.
                adxUtils.ReleaseComObject(sourceRange); sourceRange = null;
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
            }
        }

        private void ApplyDefaultSkinStyle()
        {
        }

        private void DefaultLookAndFeel_StyleChanged(object sender, System.EventArgs e)
        {
            this.ApplyDefaultSkinStyle();
        }
        #endregion ' Constructor & Dispose '

        #region ' Execute '

        /// <summary>
        /// Use this method to display the dialog from the corresponding add-in command objects' Execute method.
        /// </summary>
        public static bool Execute(ADXAddinModule addinModule)
        {
            try
            {
                bool ExecuteResult = false;
                if (activeForm!=null)
                    return false;
                ADXAddinModule AM = addinModule as ADXAddinModule;

                // Unless a debugger is attached, the dialog only opens when the foreground window
                // has the Excel main-window class name checked here.
                if (!System.Diagnostics.Debugger.IsAttached && !string.Equals(adxWindows.GetClassName(adxWindows.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(AM, "Split Names", Consts.msgNotSupportedVersion))
                    return false;
                if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet))
                    return false;
                // Grouped sheets are refused with a warning, which the catch below shows in a
                // message box before returning false.
                if (adxExcelUtils.Application.ActiveWindow!=null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count>1)
                    throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Split Names please ungroup sheets and run the add-in again.", ((Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
                using (AdxThreadInfo tvf = new AdxThreadInfo())
                {
                    if (tvf.ActivatedVersion)
                        activeForm = new xsnSplitNamesForm();
                    else 
                    {
                        // Licence gate. With 0 trial days the trial form is shown and no dialog
                        // opens. With 1 to 5 days the trial form is shown and then the dialog
                        // opens. With more days, or when activated, the dialog opens directly.
                        if (tvf.TrialDays < 1)
                        {
                            tvf.ShowTrialForm();
                            activeForm = null;
                            return false;
                        }
                        else 
                        {
                            if (tvf.TrialDays <= 5)
                                tvf.ShowTrialForm();
                            activeForm = new xsnSplitNamesForm();
                        }
                    }
                }
                try
                {
                    // OK is only set by ActionProcess_AfterFinish after a successful run, so the
                    // final message appears only then, and Close or a stopped run returns false.
                    ExecuteResult = (activeForm.ShowDialog() == DialogResult.OK);
                    if (ExecuteResult)
                        MessageBoxHtml.Show(activeForm.ActionProcess.GetFinalMessage(), "Split Names", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return ExecuteResult;
                }
                finally
                {
                    // Always restores Excel's screen updating, interactivity, find options and
                    // cursor, whether the dialog ended normally or threw. Exceptions other than
                    // the two caught below still propagate afterwards.
                    activeForm = null;
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);
                    adxExcelUtils.Application.ScreenUpdating = true;
                    if (!adxExcelUtils.Application.Interactive)
                        adxExcelUtils.Application.Interactive = true;
                    adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
                }
            }

            catch (EAdxExcelAddinAbortException)
            {
                return false;
            }

            catch (EAdxExcelAddinWarning EW)
            {
                MessageBoxHtml.Show(EW.Message, "Split Names", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion

        #region ' Methods '

        private void ShowHelp()
        { adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, @"./split/howto.html"); }

        private void ProcessData()
        {
            try
            {
                Excel.Range rng; NamePartValues params_NameParts;
                    // The checks run in this order, so an empty source box is reported before an
                    // empty destination box. Each warning carries its editor so the catch below
                    // can focus it.
                    if (string.IsNullOrEmpty(edSourceRange.Text))
                        throw new EAdxExcelAddinWarning("No source column is selected. Please select a column with names that you want to split", edSourceRange);
                    if (string.IsNullOrEmpty(edResultRange.Text))
                        throw new EAdxExcelAddinWarning("No destination is selected. Please select a top left cell to place the results.", edResultRange);

                    rng = null;
                    try
                    {
                        // A text that cannot be resolved to a range ends up in the catch below,
                        // which shows a request for a valid range when the utils exception has
                        // ErrorCode 3.
                        rng = adxRangeUtils.RangeByAddressLocal(this.edSourceRange.Text);

                        this.ActionProcess.SourceRange = rng;
                        adxRangeUtils.RangeSelect(this.ActionProcess.SourceRange);
                    }
                    finally
                    {
                        rng = null;
                        adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                    }

                    try
                    {
                        rng = adxRangeUtils.RangeByAddressLocal(this.edResultRange.Text);
                        this.ActionProcess.ResultTopLeftCell = rng;
                    }
                    finally
                    {
                        rng = null;
                        adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                    }
                

                // Builds the flag set from the check boxes. For example, first and last name
                // checked gives FirstName|LastName. It is stored in Options before the emptiness
                // check but saved only after every validation has passed.
                params_NameParts = NamePartValues.None;
                foreach (KeyValuePair<NamePartValues, CheckEdit> kvp in arrNamePartCheckBox)
                {
                    if (kvp.Value.Checked)
                        params_NameParts |= kvp.Key;
                }
                this.Options.NameParts = params_NameParts;

                if (params_NameParts == NamePartValues.None)
                    throw new EAdxExcelAddinWarning("At least one column must be selected.", this.cbInsertFirstName);
                
                // Checks the destination before anything is saved or run. A warning thrown here
                // keeps the dialog open, because Run's button does not close it by itself.
                this.ActionProcess.ValidateResultRange(this.ActionProcess.ResultTopLeftCell);
                this.Options.Save();
                ActionProcess.Run();
            }
            catch (EAdxExcelAddinException ex)
            {
                if (ex is EAdxExcelAddinWarning)
                {
                    EAdxExcelAddinWarning EW = ex as EAdxExcelAddinWarning;
                    if (EW.Control!=null)
                    {
                        // Moves focus to the editor or check box that the warning names before the
                        // message appears, so the user lands on the field to correct.
                        this.ActiveControl = EW.Control;
                    }
                    MessageBoxHtml.Show(ex.Message, "Split Names for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(ex is EAdxExcelUtilsException && ((ex as EAdxExcelUtilsException).ErrorCode) == 3)
                    MessageBoxHtml.Show("Please select the valid range.", "Split Names for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    throw;
            }
        }

        /// <summary>
        /// Computes where Excel's InputBox should appear, just under the given control, in points
        /// relative to Excel's XLDESK child window. If that window is not found, R stays zeroed and
        /// the offset is measured from the screen origin.
        /// </summary>
        private void CalcPosition(Control Ctrl, ref adxWindows.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            PointF PixelsPerPoint = new PointF(1, 1);
            IntPtr DeskWnd = IntPtr.Zero;
            DeskWnd = adxWindows.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (DeskWnd != IntPtr.Zero)
            {
                adxWindows.GetWindowRect(DeskWnd, ref R);
            }
            using (Graphics g = Ctrl.CreateGraphics())
            {
                // Points are 1/72 inch, so at 96 DPI one point is 96/72 ≈ 1.333 pixels. A control
                // 400 px right of the desk then gives Left ≈ 300.
                PixelsPerPoint.X = g.DpiX/72;
                PixelsPerPoint.Y = g.DpiY/72;
            }
            adxWindows.RECT BR;
            BR = new adxWindows.RECT();
            adxWindows.GetWindowRect(Ctrl.Handle, ref BR);
            // Let's calculate the offset for the dialog box position
            R.Left = (int) Math.Truncate((BR.Left - R.Left) / PixelsPerPoint.X); // does not calculate scroll bar width and user defined borders inside MS Excel window
            // Places the box 5 pixels below the control's bottom edge before converting to points.
            R.Top = (int) Math.Truncate((BR.Bottom - R.Top + 5) / PixelsPerPoint.Y);
        }

        /// <summary>
        /// Asks the user for a range through Excel's InputBox with Type 8, which returns a Range,
        /// or False when cancelled. It returns false only on cancel. On success it rewrites
        /// ARangeAddress with the chosen range's local address, or with an empty string for an
        /// empty range. Any other return type throws.
        /// </summary>
        private bool ShowRangeSelectDialog(
            ref string ARangeAddress,
            Control AUnderControl,
            string AMessageText,
            bool AExternalAddress,
            bool ASelectCurrentRegion)
        {
            bool result = true;
            Excel.XlReferenceStyle ReferenceStyle = adxExcelUtils.Application.ReferenceStyle;
            // When the box is empty and expansion is wanted, the InputBox is pre-filled from the
            // current selection. Any failure there is reported as the protected-sheet warning,
            // worded for the ribbon on application version 12 and later.
            if (ASelectCurrentRegion && string.IsNullOrEmpty(ARangeAddress))
            {
                try
                {
                    ARangeAddress = AutoExpandFirstColumnRange(adxExcelUtils.Application.Selection as Excel.Range).get_AddressLocal(true, true, ReferenceStyle, false, Type.Missing);
                }
                catch
                {
                    throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ? "You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : "You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }
            }
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlIBeam;
            adxWindows.RECT R;
            R = new adxWindows.RECT();
            this.CalcPosition(AUnderControl, ref R);
            IntPtr PastFocus = adxWindows.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            object RetVal = null;
            
            try
            {
                // The timer hides this form once the InputBox shows up, so the user can click the
                // sheet. SynchronizingObject makes Elapsed run on the form's UI thread.
                hideFormTimer = new System.Timers.Timer(50);
                hideFormTimer.Elapsed += new System.Timers.ElapsedEventHandler(hideFormTimer_Elapsed);
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();
                RetVal = adxExcelUtils.Application.InputBox(AMessageText, System.Windows.Forms.Application.ProductName, ARangeAddress, R.Left, R.Top, Type.Missing, Type.Missing, 8);
            }
            finally
            {
                if (hideFormTimer != null)
                    hideFormTimer.Dispose();
                // Runs even if InputBox throws. It shows the form again, restores the focus taken
                // before the call and keeps Excel's main window disabled while this modal form is
                // up.
                this.Visible = true;
                adxWindows.SetFocus(PastFocus);
                adxWindows.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
            }
            if (RetVal is Excel.Range)
            {
                Excel.Range tmpRange = RetVal as Excel.Range;
                if (tmpRange != null)
                    try
                    {
                        if (tmpRange.Rows.Count == 0 && tmpRange.Columns.Count == 0)
                            ARangeAddress = "";
                        else
                            ARangeAddress = tmpRange.get_AddressLocal(true, true, ReferenceStyle, AExternalAddress, Type.Missing);
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(tmpRange);
                    }
            }
            else if (RetVal is bool && !((bool)RetVal))
                result = false;
            else
                throw new EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
            return result;
        }

        /// <summary>
        /// Polls every 50 ms during the InputBox call. The first time the active window has the
        /// class name checked here, it stops polling and hides the form, which
        /// ShowRangeSelectDialog's finally shows again.
        /// </summary>
        private void hideFormTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (string.Equals(adxWindows.GetClassName(adxWindows.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
            {
                (sender as System.Timers.Timer).Stop();
                this.Visible = false;
            }
        }

        /// <summary>
        /// Turns a selection into the source column. Inside a table it takes the data body, or just
        /// the first cell when the table has no rows. Outside a table it takes the expanded block,
        /// or the range itself when ExpandRange returns null. The result is then cut to the
        /// selection's first column and trimmed to used data.
        /// </summary>
        private Excel.Range AutoExpandFirstColumnRange(Excel.Range ARange)
        {
            Excel.Range e = null;
            if (adxRangeUtils.HasListObject(ARange))
            {
                var iobj = adxRangeUtils.GetListObject(ARange);
                if (adxListObjectUtils.GetListRowsCount(iobj) > 0)
                {
                    e = adxListObjectUtils.Get_DataBodyRange(iobj);
                }
                else
                    e = ARange.Cells[1, 1] as Excel.Range;
            }
            else
            {
                e = adxRangeUtils.ExpandRange(ARange);
                if (e == null)
                    e = ARange;
            }
            if (e != null)
            {

                // For example, selecting C5 in a table covering A1:D20 gives the body A2:D20,
                // which is cut to C2:C20 and then trimmed to the rows that hold data.
                e = adxExcelUtils.Application.Intersect(e, (ARange.Columns[1] as Excel.Range).EntireColumn);
                e = adxRangeUtils.GetUsedDataRange(e);
            }
            else
                e = ARange.Columns[1] as Excel.Range;
            return e;
        }
        #endregion ' Methods '
        #region ' UI Event Handlers '

        /// <summary>
        /// Both range editors use this handler and tell themselves apart by the sender. The source
        /// box gets local addresses expanded to its column. The destination box gets external
        /// addresses reduced to one cell.
        /// </summary>
        private void edSourceRange_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ButtonEdit edControl = sender as ButtonEdit;
            string address = string.Empty;
            string message = string.Empty;
            bool externalAddress = false;
            bool usedRange = true;
            address = edControl.Text;
            if (edControl == this.edSourceRange)
            {
                message = "Select a source column with original names.";
                usedRange = true;
                externalAddress = false;
            }
            else if (edControl == this.edResultRange)
            {
                message = "Select a top left cell for the resulting table.";
                externalAddress = true;
                usedRange = false;
            }
            Excel.Range rng = null;
            try
            {
                // Nothing changes if the InputBox is cancelled. Otherwise the returned address is
                // resolved again, so a source range typed or picked by hand goes through the same
                // column expansion as the initial selection.
                if (this.ShowRangeSelectDialog(ref address, edControl, message, externalAddress, usedRange))
                {
                    if (edControl == this.edSourceRange)
                    {
                        rng = adxRangeUtils.RangeByAddressLocal(address);
                        rng = AutoExpandFirstColumnRange(rng);
                        adxRangeUtils.RangeSelect(rng);
                        edControl.Text = rng.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, externalAddress);
                    }
                    else if (edControl == this.edResultRange)
                    {
                        rng = adxRangeUtils.RangeByAddressLocal(address);
                        // Only the top-left cell is kept. For example, picking D3:F10 stores just
                        // D3, qualified with its workbook and sheet because externalAddress is
                        // true.
                        rng = rng.Cells[1,1] as Excel.Range;
                        edControl.Text = rng.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, externalAddress);
                    }

                    edControl.SelectAll();
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                if (ex is EAdxExcelAddinWarning)
                    MessageBoxHtml.Show(ex.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (ex is EAdxExcelUtilsException && ((ex as EAdxExcelUtilsException).ErrorCode) == 3)
                    MessageBoxHtml.Show("Please select the valid range.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    throw;
            }
            finally
            {
                adxUtils.ReleaseComObject(rng);
                rng = null;
            }
        }

        private void dialogTemplate_AdxAboutClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                // Shows the about form through the licence helper, which the using block disposes
                // afterwards.
                threadInfo.ShowAboutForm(false);
            }
        }

        private void dialogTemplate_AdxOkClick(object sender, EventArgs e)
        {
            ProcessData();
        }

        private void dialogTemplate_AdxHelpClick(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void dialogTemplate_AdxActivateClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                // Hides the Activate button only when Method2 reports true, and leaves the dialog
                // unchanged otherwise.
                if (threadInfo.AppObject.Method2("Split Names for Microsoft Excel", Consts.ProductHelpFilePath, "Excel"))
                    this.dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        private void dialogTemplate_AdxLogoClick(object sender, EventArgs e)
        {
            // Process.Start hands this fixed address to the shell, which opens it with the default
            // handler.
            System.Diagnostics.Process.Start("http://www.addins-vendor.example/excel-addins-collection/index.php");
        }

        private void dialogTemplate_AdxSupportClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                // Starts, through the shell, whatever string GenerateSupportMail builds for this
                // product name.
                System.Diagnostics.Process.Start(threadInfo.GenerateSupportMail("Split Names for Microsoft Excel"));
            }
        }
        #endregion ' UI Event Handlers '

        #region ' ThreadLetter9 events '

        private void ActionProcess_ProcessRows(ActionProcess Sender)
        {
        }

        /// <summary>
        /// Ends a run. Success sets OK, which closes the form and makes Execute show the final
        /// message. Otherwise the Stop setup from BeforeStart is undone and Cancel closes the form.
        /// </summary>
        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
        {
            // Lets pending window messages be processed before the form's state changes and it
            // closes.
            Application.DoEvents();
            this.Cursor = Cursors.Default;
            if (Success)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            this.dialogTemplate.ButtonCancel.Text = "&Close";
            this.dialogTemplate.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.dialogTemplate.ButtonCancel;
            // Removes the Stop handler added in BeforeStart, so a later click on the button cannot
            // call InterruptSearch again.
            this.dialogTemplate.ButtonCancel.Click -= new EventHandler(btnClose_Click);
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Switches the form into running mode. It shows a wait cursor and the progress bar, turns
        /// Close into a Stop button that does not close the form, and disables Run so a second run
        /// cannot start.
        /// </summary>
        private void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            this.KeyPreview = false;
            this.pbSearch.Visible = true;
            this.dialogTemplate.ButtonCancel.Text = "Stop";
            this.dialogTemplate.ButtonCancel.DialogResult = DialogResult.None;
            this.CancelButton = this.dialogTemplate.ButtonCancel;
            // Added per run and removed again in AfterFinish's failure branch.
            this.dialogTemplate.ButtonCancel.Click += new EventHandler(btnClose_Click);
            this.dialogTemplate.ButtonOK.Enabled = false;

        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Asks the running ActionProcess to stop. The form then closes through AfterFinish
            // rather than through this click.
            this.ActionProcess.InterruptSearch();
        }
        #endregion ' ThreadLetter9 events '


    }
}

#pragma warning restore 1591
