/*
 * Runs the Excel merge-tables wizard and handles the wizard form's controls. The static Execute
 * method checks that Excel is in a usable state, checks the licence or trial state, and shows one
 * modal wizard form at a time, tracked in the static activeForm field. After the dialog closes, it
 * restores Excel's screen-updating, interactivity and cursor settings. Instance members cover
 * several jobs: they pick source ranges through Excel's InputBox while the wizard is hidden, show
 * the registration or trial panels, forward navigation clicks to replaceable delegates, and fill
 * the step caption and combo boxes from ActionProcess.FirstSource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using AddinExpress.MSO;
using AddinExpress.XL;

using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.XLMergeTables.Actions;

namespace AddinExpress.AddIns.XLMergeTables.Forms
{
	internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm
	{
        #region private methods

        /// <summary>
        /// Sets up the info panels and button wiring for the licence state. Handlers are
        /// disconnected first so that reconnecting them does not attach them twice.
        /// </summary>
        void UpdateInfoPanelsState(AdxThreadInfo thr)
        {
            DisconnectButtonHandlers();
            // A registered and activated copy shows the registration details and hides the
            // register button. Any other state shows the trial panel instead.
            if (thr.RegisteredVersion && thr.ActivatedVersion)
            {
                lblRegInfo2.Text = thr.InfRec;
                lblRegInfo4.Text = thr.DataPtr;
                ConnectButtonHandlers();

                btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

                pnlRegistrationInfo.Visible = true;
                pnlTrialInfo.Visible = false;
            }
            else
            {
                if (thr.TrialDays >= 1)
                {
                    // Any trial with at least one day left keeps the wizard usable. With five or
                    // fewer days left the text turns red.
                    lblTrialInfo.Text = string.Format("Fully functional trial version: {0} days left", thr.TrialDays);
                    if (thr.TrialDays <= 5)
                        lblTrialInfo.ForeColor = Color.Red;
                    ConnectButtonHandlers();
                }
                else
                {
                    // An expired trial leaves the handlers disconnected and hides Next, Back and
                    // Finish, so the user cannot move through the wizard.
                    lblTrialInfo.Text = "Your trial period has expired.";
                    lblTrialInfo.Font = new Font(lblTrialInfo.Font, FontStyle.Bold);
                    lblTrialInfo.ForeColor = Color.Red;

                    DisconnectButtonHandlers();

                    btnNext.Visible = false;
                    btnBack.Visible = false;
                    btnFinish.Visible = false;
                }

                btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                pnlRegistrationInfo.Visible = false;
                pnlTrialInfo.Visible = true;
            }
        }

        /// <summary>
        /// Expands a selected range to the data it belongs to. If the range is inside a table, the
        /// result is the table's data body. If the table has no rows, the result is only its
        /// top-left cell. Otherwise the range is expanded, cut down to the used data, and the
        /// original range is returned when no used data is found.
        /// </summary>
        Excel.Range AutoExpandRange(Excel.Range ARange)
        {
            Excel.Range retRange = null;

            if (adxRangeUtils.HasListObject(ARange))
            {
                object wListObject = adxRangeUtils.GetListObject(ARange);
                if (adxListObjectUtils.GetListRowsCount(wListObject) > 0)
                {
                    retRange = adxListObjectUtils.Get_DataBodyRange(wListObject);
                }
                else
                    retRange = (ARange.Cells[1, 1] as Excel.Range);
            }
            else
            {
                retRange = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange));
                if (retRange == null)
                    retRange = ARange;
            }

            return retRange;
        }

        #endregion

        #region Execute

        /// <summary>
        /// Opens the wizard as a modal dialog and returns true only when it closes with OK. It
        /// returns false without showing anything if a wizard is already open, if Excel is not the
        /// foreground window, if the Office version is unsupported, or if the active sheet is not a
        /// worksheet.
        /// </summary>
        public static bool Execute(ADXAddinModule addinModule)
        {

            try
            {
                bool retValue = false;
                if (activeForm != null)
                    return false;
                // The foreground-window class check is skipped while a debugger is attached,
                // because the debugger window would otherwise be in front.
                if (!Debugger.IsAttached)
                    if (!String.Equals(adxWindows.GetClassName(adxWindows.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase))
                        return false;

                if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Merge Tables Wizard", Consts.msgNotSupportedVersion))
                {
                    return false;
                }
                if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet))
                {
                    return false;
                }
                // Grouped sheets raise a warning. The catch block at the end shows that warning
                // and returns false.
                if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
                {
                    throw new EAdxExcelAddinWarning(
                        String.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.",
                        ((Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
                }
                
                // The shared-workbook check and CheckInputData report problems by throwing the
                // warning or abort exceptions that are caught below. Because they run here,
                // neither licence checks nor the form start when the input is bad.
                ActionProcess.CheckSharedWorkbook(adxExcelUtils.Application.ActiveWorkbook);
                CheckInputData();
                
                // An activated copy opens directly, and so does a trial with days left. An expired
                // trial opens only if the trial form returns OK.
                using (AdxThreadInfo thr = new AdxThreadInfo())
                {
                    if (thr.ActivatedVersion)
                    {
                        activeForm = new mtwWizard(thr);
                    }
                    else if (thr.TrialDays < 1)
                    {
                        if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                        {
                            activeForm = new mtwWizard(thr);
                        }
                        else
                        {
                            activeForm = null;
                            return false;
                        }
                    }
                    else
                    {
                        activeForm = new mtwWizard(thr);
                    }
                }
                
                try
                {
                    // On OK, the final message from the wizard's ActionProcess is turned from HTML
                    // into plain text and shown with a help topic attached.
                    retValue = (activeForm.ShowDialog() == DialogResult.OK);

                    if (retValue)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Addins.Common.MessageBoxHtml.GetTextFromHTML(activeForm.ActionProcess.GetFinalMessage()),
                            "Merge Tables Wizard for Microsoft Excel",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1,
                            (MessageBoxOptions)0,
                            Consts.ProductHelpFilePath,
                            HelpNavigator.Topic,
                            "/howto-trimspaces.html");

                        using (AdxThreadInfo thr = new AdxThreadInfo())
                        {
                            if (!thr.RegisteredVersion || !thr.ActivatedVersion)
                            {
                                // For an unregistered copy the trial form is shown again once more
                                // than five days are used. For example, with 20 days left, 30 - 20
                                // = 10 > 5, so it is shown; with 27 days left, 3 is not greater
                                // than 5, so it is not.
                                if (30 - thr.TrialDays > 5)
                                {
                                    thr.ShowTrialForm();
                                }
                            }
                        }
                    }

                    return retValue;

                }
                finally
                {
                    // Runs whatever way the dialog ends. Clearing activeForm lets Execute run
                    // again, and Excel's find options, screen updating, interactivity and cursor
                    // are restored.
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
            catch (EAdxExcelAddinWarning Ex)
            {
                MessageBoxHtml.Show(Ex.Message, "Merge Tables Wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

        }

        /// <summary>
        /// Checks that the active sheet is unprotected and that the selection is a range with a
        /// current region. Any failure is thrown as a warning for Execute to show.
        /// </summary>
        private static void CheckInputData()
        {
            Excel.Range selection = null, selectionRegion = null;
            Excel.Worksheet workSheet = null;
            try
            {
                workSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
                if (workSheet.ProtectContents)
                    throw new EAdxExcelAddinWarning(
                        (int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2007 ?
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

                try
                {
                    // A non-range selection fails the cast, and a failed CurrentRegion call also
                    // lands here. Both become the same single-cell warning.
                    selection = (Excel.Range)adxExcelUtils.Application.Selection;
                    selectionRegion = selection.CurrentRegion;
                }
                catch
                {
                    throw new EAdxExcelAddinWarning("Merge Tables Wizard cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            }
            finally
            {
                // Releases the COM objects obtained above, even when a warning is thrown. The
                // cursor is always left as the northwest arrow during the wizard run.
                adxUtils.ReleaseComObject(workSheet);
                adxUtils.ReleaseComObject(selection);
                adxUtils.ReleaseComObject(selectionRegion);
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }
        }

        #endregion

        #region ShowSelectRangeDialog
        /// <summary>
        /// Works out where Excel's InputBox should appear so that it sits just under Ctrl. The
        /// position is relative to the XLDESK child window of Excel and converted from pixels to
        /// points. For example, at 96 DPI the factor is 96/72 ≈ 1.333, so a control 200 px right of
        /// the desk's left edge gives Left = 150.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref adxWindows.RECT R)
        {
            R.Left = R.Right = 0;
            PointF MCoeff = new PointF(1, 1);
            IntPtr deskPtr = IntPtr.Zero;
            deskPtr = adxWindows.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (deskPtr != IntPtr.Zero)
            {
                // If no XLDESK window is found, R keeps the zeroed Left and Right, and the
                // position is measured from the screen origin instead.
                adxWindows.GetWindowRect(deskPtr, ref R);
            }

            Graphics gr = Ctrl.CreateGraphics();
            try
            {
                MCoeff.X = gr.DpiX / 72;
                MCoeff.Y = gr.DpiY / 72;
            }
            finally
            {
                gr.Dispose();
            }

            adxWindows.RECT ctrlRect = new adxWindows.RECT();
            adxWindows.GetWindowRect(Ctrl.Handle, ref ctrlRect);

            R.Left = (int)Math.Truncate((ctrlRect.Left - R.Left) / MCoeff.X);
            // Uses the control's bottom edge plus 5 pixels, so the dialog opens below the control
            // rather than over it.
            R.Top = (int)Math.Truncate((ctrlRect.Bottom - R.Top + 5) / MCoeff.Y);
        }

        /// <summary>
        /// Lets the user pick a range with Excel's InputBox, using type 8 for a range reference.
        /// The chosen address is written back into ARangeAddress. Returns false when the user
        /// cancels.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)
        {
            bool retValue = true;
            Excel.XlReferenceStyle curRefStyle = adxExcelUtils.Application.ReferenceStyle;
            // With no address yet and ASelectCurrentRegion set, the default is filled from the
            // expanded current selection. Any failure there is reported as the protected-sheet
            // warning.
            if (ASelectCurrentRegion && string.IsNullOrEmpty(ARangeAddress))
            {
                try
                {
                    ARangeAddress = (AutoExpandRange(adxExcelUtils.Application.Selection as Excel.Range)).get_AddressLocal(true, true, curRefStyle, false);
                }
                catch
                {
                    throw new EAdxExcelAddinWarning(
                        (int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2007 ?
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }
            }

            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
            adxWindows.RECT R = new adxWindows.RECT();
            CalcPosition(AUnderControl, ref R);
            IntPtr hWnd = adxWindows.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            object selObj = null;
            try
            {
                // Every 50 ms the timer checks the active window, and hides the wizard once the
                // dialog shows. SynchronizingObject makes the Elapsed handler run on the form's
                // thread so that it can change Visible.
                hideFormTimer = new System.Timers.Timer(50);
                hideFormTimer.Elapsed += new ElapsedEventHandler(hideFormTimer_Elapsed);
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();
                // InputBox blocks until the user confirms or cancels. It returns a Range, or false
                // on cancel.
                selObj = adxExcelUtils.Application.InputBox(AMessageText, "Merge Tables Wizard for Microsoft Excel", ARangeAddress, R.Left, R.Top, Type.Missing, Type.Missing, 8);
            }
            finally
            {
                if (hideFormTimer != null)
                    hideFormTimer.Dispose();
                // Shows the wizard again and restores the focus it had before. Excel's main window
                // is then disabled again, so only the wizard takes input.
                Visible = true;
                adxWindows.SetFocus(hWnd);
                adxWindows.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }

            if (selObj is Excel.Range)
            {
                Excel.Range R1 = selObj as Excel.Range;
                if (R1 != null)
                {
                    try
                    {
                        // A range with no rows and no columns is stored as an empty address.
                        // Otherwise the address is absolute, in the current reference style, and
                        // includes the workbook and sheet only when AExternalAddress is set.
                        if (R1.Rows.Count == 0 && R1.Columns.Count == 0)
                        {
                            ARangeAddress = "";
                        }
                        else
                        {
                            ARangeAddress = R1.get_AddressLocal(true, true, curRefStyle, AExternalAddress);
                        }
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(R1);
                    }
                }
            }
            else if (selObj is bool && !((bool)selObj))
            {
                retValue = false;
            }
            else
            {
                // Anything other than a Range or false is treated as an error instead of being
                // ignored.
                throw new EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
            }

            return retValue;
        }
        /// <summary>
        /// Runs on each timer tick. When the active window has the class checked here, the timer
        /// stops and the wizard is hidden. Until then it keeps checking every 50 ms.
        /// </summary>
        private void hideFormTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (String.Equals(adxWindows.GetClassName(adxWindows.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
            {
                (sender as System.Timers.Timer).Stop();
                Visible = false;
            }
        }
        #endregion

        #region handlers for the wizard's controls
		/// <summary>
		/// Gives the clicked control the keyboard focus.
		/// </summary>
		private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
		{
			(sender as Control).Focus();
		}

		private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			// Draws top-level nodes of the second-range tree in bold. Child nodes keep the default
			// font.
			if (e.Node.Level == 0)
			{
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
			}
		}

        /// <summary>
        /// Sets both the background and text colour to the chosen colour, so the editor shows a
        /// solid swatch of it.
        /// </summary>
        private void cmbUpdatedValuesColor_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ColorEdit cmbUpdatedValuesColor = (sender as DevExpress.XtraEditors.ColorEdit);
            if (cmbUpdatedValuesColor == null)
                return;
            cmbUpdatedValuesColor.BackColor = cmbUpdatedValuesColor.Color;
            cmbUpdatedValuesColor.ForeColor = cmbUpdatedValuesColor.Color;
        }
        #endregion

        #region ButtonNavigations OnClick
        /// <summary>
        /// Default Next action: goes to the following page.
        /// </summary>
        private void internalNextClick(object sender, EventArgs e)
        {
            GotoNextPage();
        }
        /// <summary>
        /// Forwards the click to the delegate stored in btnNextClickHandler. When that field is
        /// null the click does nothing, which is how the buttons are turned off.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextClickHandler != null)
                btnNextClickHandler(sender, e);
        }

        private void internalBackClick(object sender, EventArgs e)
        {
            GotoPrevPage();
        }
        /// <summary>
        /// Forwards to btnBackClickHandler in the same way as Next, and does nothing while that
        /// field is null.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (btnBackClickHandler != null)
                btnBackClickHandler(sender, e);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Stopping only applies on the finish page, where the search is running. A click on
            // any other page is ignored.
            if (pcMain.SelectedTabPage == tsFinish)
                ActionProcess.InterruptSearch();
        }


        private void internalFinishClick(object sender, EventArgs e)
        {
            Processdata();
        }
	    /// <summary>
	    /// Forwards to btnFinishClickHandler, whose default action starts processing the data.
	    /// </summary>
	    private void btnFinish_Click(object sender, EventArgs e)
        {
            if (btnFinishClickHandler != null)
                btnFinishClickHandler(sender, e);
        }
        #endregion

        #region Ribbon Item's Handlers

        private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData != null)
            {
                // Starts the link's data string through the shell, so the system's default handler
                // opens it.
                Process.Start((string)e.Link.LinkData);
            }
        }

        private void ShowHelp()
        {
            // Opens the merge how-to topic inside the collection help file.
            adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, @"./mtw/howto-merge.html");
        }

        static void ShowBuyProductPage()
        {
            Process.Start("http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about");
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            ShowBuyProductPage();
        }
        private void btnEnterCode_Click(object sender, EventArgs e)
        {
            ActivateProduct();
        }
        #endregion

        #region IgnoreExtraSpaces
        /// <summary>
        /// Copies the check box state into Options.IgnoreExtraSpaces, so the setting is read from
        /// Options rather than from the control.
        /// </summary>
        private void IgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreExtraSpaces = (sender as CheckEdit).Checked;
        }
        #endregion

        #region Change wizard caption depends on active page
        /// <summary>
        /// Moves the step indicator beside the selected page's label and sets the window caption.
        /// Pages whose TabIndex lies strictly between the welcome and result-option pages use their
        /// own text in the caption.
        /// </summary>
        void Wizard_RefreshCaption(DevExpress.XtraTab.XtraTabPage ASelectedPage)
        {
            LabelControl tabPageLabel = (arrTabPageLabels[ASelectedPage] as LabelControl);
            if (tabPageLabel != null)
            {
                StepNamesPanel.SuspendLayout();
                // Only the Y position changes, so the indicator moves down the step list. Layout
                // is suspended so the move is drawn once.
                CurrentStepIndicatorImage.Location = new Point(CurrentStepIndicatorImage.Location.X, tabPageLabel.Location.Y);
                StepNamesPanel.ResumeLayout(false);
            }


            if (ASelectedPage == tsWelcome)
            {
                Text = Consts.ProductNameWithCollectionName + "";
            }
            else if (ASelectedPage.TabIndex > tsWelcome.TabIndex && ASelectedPage.TabIndex < tsResultOptions.TabIndex)
            {
                Text = "Merge Tables Wizard for Microsoft Excel: " + ASelectedPage.Text ?? "";
            }
            else if (ASelectedPage == tsResultOptions)
            {
                Text = "Merge Tables Wizard for Microsoft Excel: Final step";
            }
            else
            {
                Text = "Merge Tables Wizard for Microsoft Excel";
            }
        } 
        #endregion

        #region filling lblSingleRangeKeyColumns

        private void FillSingleRangeInfoCaptions(xlRange ARangeSource)
        {
            string strKeyColumns = string.Empty;

            List<xlColumnListItem> keyColumns = ARangeSource.RangeColumns.KeyColumns;

            List<string> tmpKeyColumns = new List<string>();

            // Once i reaches the limit the loop stops, so tmpKeyColumns holds at most
            // MAX_SHOWED_KEY_COLUMNS_COUNT entries before the last two are replaced.
            for (int i = 0; i < keyColumns.Count; i++)
            {
                if (i > MAX_SHOWED_KEY_COLUMNS_COUNT - 1)
                    break;
                
                tmpKeyColumns.Add(String.Format(" {0}. {1}", i+1, keyColumns[i].ColumnName));
            }
            if (keyColumns.Count > MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                tmpKeyColumns[tmpKeyColumns.Count - 2] = "     ·····";
                tmpKeyColumns[tmpKeyColumns.Count - 1] = String.Format("TOTAL - {0} Columns", ARangeSource.RangeColumns.KeyColumns.Count);
            }
            
            StringBuilder sb = new StringBuilder();
            foreach(string col in tmpKeyColumns)
                sb.AppendLine(col);

            strKeyColumns = sb.ToString();

            lblSingleRangeKeyColumns.Text = strKeyColumns;
        }

		#endregion

        #region filling Combos: ActionTypeComboBox, firstRangeRepositoryItemComboBox

        /// <summary>
        /// Fills the column action list. "Add to the end" is always offered. "Update values in" is
        /// offered only when the first range has at least one non-key column to update. For
        /// example, 3 columns that are all keys give only the first choice.
        /// </summary>
        private void FillActionTypeComboBox()
        {
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection cmbItems = ActionTypeRepositoryItemComboBox.Items;
            // BeginUpdate and EndUpdate wrap the clear and the adds, so the list refreshes once.
            // The finally block ensures EndUpdate runs even if an add fails.
            cmbItems.BeginUpdate();
            try
            {
                cmbItems.Clear();

                cmbItems.Add(ColumnActionType.AddToTheEnd);
                if (ActionProcess.FirstSource.RangeColumns.KeyColumns.Count < ActionProcess.FirstSource.RangeColumns.Count)
                    cmbItems.Add(ColumnActionType.UpdateValuesIn);
            }
            finally
            {
                cmbItems.EndUpdate();
            }
        }

        /// <summary>
        /// Fills the target list with the first range's non-key columns only, since key columns are
        /// used for matching rows and are not offered for updating.
        /// </summary>
        private void FillUpdatedMasterColumnsCombobox()
        {
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection cmbItems = firstRangeRepositoryItemComboBox.Items;
            
            cmbItems.BeginUpdate();
            try
            {
                cmbItems.Clear();

                foreach (xlColumnListItem col in ActionProcess.FirstSource.RangeColumns)
                    if (!col.IsKeyColumn)
                        cmbItems.Add(col);
            }
            finally
            {
                cmbItems.EndUpdate();
            }
        }

        #endregion
    }
}
