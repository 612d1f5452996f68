/*
 * Wizard form logic for the Combine Rows add-in, driven through the DevExpress tab pages in
 * pcMain. Leaving a page forward (pcMain_SelectedPageChanging) validates that page's input against
 * ActionProcess.SourceSSR and cancels the move on a failure; entering a page
 * (pcMain_SelectedPageChanged) fills its controls from SourceSSR and Options and selects the
 * matching Excel range. Option checkboxes write straight into Options, and ActionProcess reports
 * progress back through its BeforeStart, ProcessRows and AfterFinish handlers. Range picking goes
 * through Excel's InputBox while a timer hides this form, and every Excel Range obtained here is
 * released through adxUtils.ReleaseComObject.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.Utils;

using AddinExpress.AddIns.XLCombineRows.Classes;
using AddinExpress.AddIns.XLCombineRows.Actions;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;

namespace AddinExpress.AddIns.XLCombineRows.Forms
{
    using XL = AddinExpress.Addins.Common.XL;
	partial class crwWizard : XtraForm
	{
        #region Services

        /// <summary>
        /// Checks that the active sheet is unprotected and that the selection's CurrentRegion can
        /// be read, throwing an EAdxExcelAddinWarning otherwise; the finally block releases all
        /// three COM objects and resets the Excel cursor whether or not a warning was thrown.
        /// </summary>
        static void CheckInputData()
        {
            Excel.Range singleCell = null;
            Excel.Range autoRange = null;
            Excel.Worksheet excelWorksheet = null;
            try
            {
                // A cast failure here, such as when the active sheet is not a Worksheet, is
                // outside the inner try and propagates unchanged, though the finally block still
                // runs.
                excelWorksheet = (Excel.Worksheet)XL.adxExcelUtils.Application.ActiveSheet;
                if (excelWorksheet.ProtectContents)
                    throw new XL.EAdxExcelAddinWarning((int)XL.adxExcelUtils.Application.appVersion >= (int)XL.ExcelVersion.EXCEL_2007 ? 
                        "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : 
                        "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

                try
                {
                    // When the selection is not a Range, 'as' yields null and reading
                    // CurrentRegion throws, so that case ends up as the selection warning below.
                    singleCell = XL.adxExcelUtils.Application.Selection as Excel.Range;
                    autoRange = singleCell.CurrentRegion;
                }
                catch
                {
                    throw new XL.EAdxExcelAddinWarning("Combine Rows Wizard cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(excelWorksheet);
                adxUtils.ReleaseComObject(singleCell);
                adxUtils.ReleaseComObject(autoRange);
                XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }
        }

        /// <summary>
        /// Fills R with Left and Top coordinates for the Excel InputBox so the dialog appears just
        /// under Ctrl, measured from the XLDESK child window of Excel's main window and converted
        /// from pixels to points.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref adxWindows.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            PointF Ratio = new PointF(1, 1);
            IntPtr Dest = IntPtr.Zero;
            // If XLDESK is not found, R keeps its zero Left and whatever Top the caller passed, so
            // offsets are then measured from the screen origin.
            Dest = adxWindows.FindWindowEx(XL.adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (Dest != IntPtr.Zero)
            {
                adxWindows.GetWindowRect(Dest, ref R);
            }
            Graphics myGraph = Ctrl.CreateGraphics();
            try
            {
                // Points are 1/72 inch, so dividing pixels by DPI/72 converts them; at 96 DPI the
                // ratio is 96/72 = 1.333.
                Ratio.X = myGraph.DpiX / 72;
                Ratio.Y = myGraph.DpiY / 72;
            }
            finally
            {
                myGraph.Dispose();
            }
            adxWindows.RECT cr = new adxWindows.RECT();
            adxWindows.GetWindowRect(Ctrl.Handle, ref cr);
            // Example at 96 DPI: control left at 400 px and desk left at 100 px gives (400 - 100)
            // / 1.333 = 225 points.
            R.Left = (int)(Math.Truncate(((cr.Left - R.Left)) / Ratio.X));
            // Top uses the control's bottom edge plus 5 pixels, so the dialog opens slightly below
            // the control instead of covering it.
            R.Top = (int)(Math.Truncate(((cr.Bottom - R.Top + 5)) / Ratio.Y));
        }

        /// <summary>
        /// Lets the user pick a range with Excel's InputBox (Type 8, a range reference) and writes
        /// its local address back into ARangeAddress; returns false when the user cancels and
        /// throws when InputBox returns anything other than a Range or False.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)
        {
            bool Result = true;
            Excel.XlReferenceStyle excelReferenceStyle = XL.adxExcelUtils.Application.ReferenceStyle;

            // Only when the caller asks for it and has no address yet, the current selection is
            // auto-expanded and used as the dialog's default.
            if ((ASelectCurrentRegion) && (String.IsNullOrEmpty(ARangeAddress)))
                try
                {
                    ARangeAddress = AutoExpandRange(XL.adxExcelUtils.Application.Selection as Excel.Range).get_AddressLocal(true, true,
                        excelReferenceStyle, false, Type.Missing);
                }
                catch
                {
                    throw new XL.EAdxExcelAddinWarning((int)XL.adxExcelUtils.Application.appVersion >= (int)XL.ExcelVersion.EXCEL_2007 ?
                        "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                        "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }

            // The default cursor is shown while the InputBox is open; the finally block below
            // switches back to the arrow cursor.
            XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
            adxWindows.RECT Pos = new adxWindows.RECT();

            CalcPosition(AUnderControl, ref Pos);
            // The focused window handle is saved so focus can be returned to the same control
            // after the modal InputBox closes.
            IntPtr activeControl = adxWindows.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            object inputboxResult = null;
            try
            {
                // InputBox blocks this thread until the user answers, so a 50 ms timer is what
                // hides this form while the dialog is open.
                hideFormTimer = new System.Timers.Timer(50);
                hideFormTimer.Elapsed += new ElapsedEventHandler(hideFormTimer_Elapsed);
                // Setting SynchronizingObject makes Elapsed run on the form's UI thread, which is
                // needed because the handler changes Visible.
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();

                inputboxResult = XL.adxExcelUtils.Application.InputBox(
                    Prompt: AMessageText,
                    Title: Consts.ProductName,
                    Default: ARangeAddress,
                    Left: Pos.Left,
                    Top: Pos.Top,
                    Type: 8);
            }
            finally
            {
                if (hideFormTimer != null)
                    hideFormTimer.Dispose();
                // The form is shown again and focus restored even if InputBox threw, and Excel's
                // main window is disabled again while the wizard stays up.
                Visible = true;
                adxWindows.SetFocus(activeControl);
                adxWindows.EnableWindow(XL.adxExcelUtils.Application.MainWindowHandle, false);
                XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }
            if (inputboxResult is Excel.Range)
            {
                Excel.Range rng = inputboxResult as Excel.Range;
                if (rng != null)
                {
                    try
                    {
                        // A range reporting zero rows and zero columns is turned into an empty
                        // address instead of formatting it.
                        if ((rng.Rows.Count == 0) && (rng.Columns.Count == 0))
                        {
                            ARangeAddress = "";
                        }
                        else
                        {
                            ARangeAddress = rng.get_AddressLocal(true, true, excelReferenceStyle, AExternalAddress, Type.Missing);
                        }
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(rng);
                    }
                }
            }
            else if ((inputboxResult is Boolean) && (!((bool)inputboxResult)))
            {
                // InputBox returns False when the user cancels; Result then tells the caller to
                // leave ARangeAddress as it was.
                Result = false;
            }
            else
            {
                throw new XL.EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
            }
            return Result;
        }

        /// <summary>
        /// Polls the active window; once its class name matches the given name the timer stops, so
        /// the form is hidden only once per dialog.
        /// </summary>
        private void hideFormTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (string.Equals(adxWindows.GetClassName(adxWindows.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
            {
                (sender as System.Timers.Timer).Stop();
                Visible = false;
            }
        }

        /// <summary>
        /// Opens the link's LinkData with the shell only when the link carries data; a non-string
        /// LinkData would fail the cast.
        /// </summary>
        private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData != null)
                Process.Start((string)e.Link.LinkData);
        }

        #endregion

        #region events handlers

        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Top-level nodes (Level 0) are drawn bold so group rows stand out from their children.
        /// </summary>
        private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Level == 0)
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Sets the editor's back and fore colors to the chosen color, so its text blends in and
        /// only the color itself shows.
        /// </summary>
        private void cmbDuplicatesColor_EditValueChanged(object sender, EventArgs e)
        {
            ColorEdit edit = sender as ColorEdit;
            if (edit == null)
                return;
            edit.BackColor = edit.Color;
            edit.ForeColor = edit.Color;
        }

        // Move to the next page by clicking the Next button.
        // An event handler to catch the Click event sent by the Next button.
        //
        private void internalNextClick(object sender, EventArgs e)
        {
            GotoNextPage();
        }

        /// <summary>
        /// Responds to the Click event of the btnNext
        /// </summary>
        /// <param name="sender">The object that initiates the event</param>
        /// <param name="e">The event arguments</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Forwards the click to whatever delegate btnNextClickHandler holds, such as
            // internalNextClick; with no delegate the click does nothing.
            if (btnNextClickHandler != null)
                btnNextClickHandler(sender, e);
        }

        // Move to the previous page by clicking the Back button.
        // An event handler to catch the Click event sent by the Back button.
        // 
        private void internalBackClick(object sender, EventArgs e)
        {
            GotoPrevPage();
        }

        /// <summary>
        /// Responds to the Click event of the btnBack
        /// </summary>
        /// <param name="sender">The object that initiates the event</param>
        /// <param name="e">The event arguments</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Same delegate forwarding as btnNext_Click, using btnBackClickHandler; nothing
            // happens while it is null.
            if (btnBackClickHandler != null)
                btnBackClickHandler(sender, e);
        }

        /// <summary>
        /// Responds to the Click event of the btnStop
        /// </summary>
        /// <param name="sender">The object that initiates the event</param>
        /// <param name="e">The event arguments</param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Asks ActionProcess to interrupt the running pass; the button turns into Close only
            // after AfterFinish reports a failure.
            ActionProcess.InterruptSearch();
        }

        // Complete the process.
        private void internalFinishClick(object sender, EventArgs e)
        {
            // Runs the combine step through Processdata, whose progress comes back in the
            // ActionProcess event handlers further down.
            Processdata();
        }

        /// <summary>
        /// Responds to the Click event of the btnFinish
        /// </summary>
        /// <param name="sender">The object that initiates the event</param>
        /// <param name="e">The event arguments</param>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Null when no finish handler is attached, in which case the click is ignored.
            if (btnFinishClickHandler != null)
                btnFinishClickHandler(sender, e);
        }

        #endregion

        #region ProductFooter

        private void ShowHelp()
        {
            // Opens the how-to topic inside the product collection's compiled help file.
            adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "./crw/howto.html");
        }

        static private void ShowBuyProductPage()
        {
            // Opens the purchase web page through the shell's default handler for the address.
            System.Diagnostics.Process.Start(@"http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about");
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

        #region Key Columns page

        /// <summary>
        /// Key-column option checkboxes write straight into Options; pcMain_SelectedPageChanged
        /// copies the values back into the checkboxes each time the page is entered.
        /// </summary>
        private void IgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreExtraSpaces = (sender as CheckEdit).Checked;
        }

        private void IgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.IgnoreEmptyValues = (sender as CheckEdit).Checked;
        }

        #endregion

        #region Finish page

        /// <summary>
        /// Finish-page merge options are mirrored into Options in the same way and restored when
        /// tsActionColumns is shown.
        /// </summary>
        private void cbMergeUniqueValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.MergeUniqueValues = (sender as CheckEdit).Checked;
        }

        private void cbMergeNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.MergeNonEmptyValues = (sender as CheckEdit).Checked;
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Moves the step marker image next to the label mapped to the page and rebuilds the window
        /// caption from the page's position.
        /// </summary>
        private void Wizard_RefreshCaption(XtraTabPage ASelectedPage)
        {
            // arrTabPageLabels maps a tab page to its step-name label; pages with no label skip
            // the marker move but still get a caption.
            LabelControl tabPageLabelControl = arrTabPageLabels[ASelectedPage] as LabelControl;
            if (tabPageLabelControl != null)
            {
                StepNamesPanel.SuspendLayout();

                CurrentStepIndicatorImage.Top =  tabPageLabelControl.Top;
                CurrentStepIndicatorImage.Height = tabPageLabelControl.Height;
                
                StepNamesPanel.ResumeLayout(false);
            }
            // Caption rules: the welcome page shows the collection name, pages ordered between
            // welcome and tsActionColumns show a step number, tsActionColumns shows "Final step",
            // and any other page shows the product name.
            if (ASelectedPage == tsWelcome)
                this.Text = string.Format("{0}", Consts.ProductNameWithCollectionName) ?? "";
            else if ((ASelectedPage.TabIndex > tsWelcome.TabIndex) && (ASelectedPage.TabIndex < tsActionColumns.TabIndex))
            {
                // The step number counts visible pages after welcome up to and including the
                // selected one by TabIndex; with welcome at 0, tables at 1 and key columns at 2,
                // the key columns page reads "Step 2", and a hidden page in between is not
                // counted.
                int stepNumber = 0;
                foreach (XtraTabPage page in pcMain.TabPages)
                {
                    if ((page.TabIndex > tsWelcome.TabIndex) && (page.TabIndex <= ASelectedPage.TabIndex) && page.PageVisible)
                    {
                        stepNumber++;
                    }
                }
                this.Text = string.Format("{0}: Step {1}", 
                    Consts.ProductName, 
                    stepNumber) ?? "";
            }
            else if (ASelectedPage == tsActionColumns)
                this.Text = string.Format("{0}: Final step", Consts.ProductName) ?? "";
            else
                this.Text = string.Format("{0}", Consts.ProductName) ?? "";
        }

        /// <summary>
        /// Builds the numbered column list for the finish page from SourceSSR.CombinedColumns, one
        /// line per column, capped at MAX_SHOWED_KEY_COLUMNS_COUNT lines.
        /// </summary>
        private string GetFormattedCombinedColumnsList()
        {
            List<CombinedColumnsItem> columnsList = ActionProcess.SourceSSR.CombinedColumns;
            List<string> columnsTextList = new List<string>();

            for (int i = 0; i < columnsList.Count; i++)
            {
                // Stops once the cap is reached, so the list never has more than
                // MAX_SHOWED_KEY_COLUMNS_COUNT entries.
                if (i > MAX_SHOWED_KEY_COLUMNS_COUNT - 1)
                    break;

                columnsTextList.Add(String.Format(" {0}. {1}", i + 1, columnsList[i].Column.ColumnName));
            }

            if (columnsList.Count > MAX_SHOWED_KEY_COLUMNS_COUNT)
            {
                // The last two shown entries are overwritten with an ellipsis and a total line;
                // for example, with a cap of 5 and 7 columns, columns 1 to 3 stay, then the dots,
                // then "TOTAL - 7 Columns".
                columnsTextList[columnsTextList.Count - 2] = "     ·····";
                columnsTextList[columnsTextList.Count - 1] = String.Format("TOTAL - {0} Columns", columnsList.Count);
            }

            StringBuilder resultString = new StringBuilder();
            foreach (string columnName in columnsTextList)
            {
                resultString.AppendLine(columnName);
            }
            return resultString.ToString();
        }

        /// <summary>
        /// Prepares the page being entered: it updates the caption, selects the matching range in
        /// Excel, copies saved options into the checkboxes and focuses the page's tree, then always
        /// refreshes the buttons.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);
            if (e.Page != tsWelcome)
            {
                if (e.Page == tsSelectTable)
                {
                    // Moves focus to the first tab-stop control on the table selection page.
                    e.Page.SelectNextControl(null, true, true, false, true);
                    // With no address typed yet, the protection check and auto-detection of the
                    // table run; otherwise the range already chosen is reselected in Excel.
                    if (String.IsNullOrEmpty(edSourceRange.Text))
                    {
                        #region Check for protected sheet
                        if ((XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet).ProtectContents)
                            throw new XL.EAdxExcelAddinWarning((int)XL.adxExcelUtils.Application.appVersion >= (int)XL.ExcelVersion.EXCEL_2007 ? 
                                "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                                "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                        #endregion

                        Excel.Range autoRange = null;
                        Excel.Range selection = null;

                        try
                        {
                            selection = XL.adxExcelUtils.Application.Selection as Excel.Range;
                            // Expands the selection to its surrounding table; its local address
                            // fills the edit box and the same range is selected in Excel.
                            autoRange = AutoExpandRange(selection);

                            edSourceRange.Text = autoRange.get_AddressLocal(true, true,
                                XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);

                            autoRange.Select();
                            // A tip panel appears when the expanded range is still a single cell,
                            // meaning no surrounding table was found.
                            AutoSelectTableTipPanel.Visible = XL.adxRangeUtils.IsSingleCellRange(autoRange);
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(autoRange);
                            autoRange = null;
                            XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (ActionProcess.SourceSSR.BaseRange != null)
                    {
                        XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.BaseRange);
                    }
                }
                else if (e.Page == tsKeyColumns)
                {
                    #region Move settings from previous pages

                    cbIgnoreExtraSpacesSSR.Checked = Options.IgnoreExtraSpaces;
                    cbIgnoreEmptyValuesSSR.Checked = Options.IgnoreEmptyValues;

                    #endregion

                    XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);

                    // The header checkbox is disabled when the data range belongs to a list
                    // object.
                    cbDataRangeHasHeader.Enabled = !XL.adxRangeUtils.HasListObject(ActionProcess.SourceSSR.DataRange);

                    // RangeChanged is set by pcMain_SelectedPageChanging when the address changes;
                    // clearing it here makes the header state and item counts refresh once per new
                    // range, not on every visit.
                    if (ActionProcess.SourceSSR.RangeChanged)
                    {
                        ActionProcess.SourceSSR.RangeChanged = false;
 
                        cbDataRangeHasHeader.Checked = ActionProcess.SourceSSR.HasHeaderRow;
                        RefreshItemsCountLabelsSSR();
                    }

                    // Focuses the first column row when nothing is focused yet, so the tree is
                    // ready for keyboard use.
                    if ((tblKeyColumns.FocusedNode == null) && tblKeyColumns.Nodes.Count > 0)
                    {
                        tblKeyColumns.MakeNodeVisible(tblKeyColumns.Nodes.FirstNode);
                        tblKeyColumns.Nodes.FirstNode.Selected = true;
                        tblKeyColumns.FocusedNode = tblKeyColumns.Nodes.FirstNode;
                    }

                    tblKeyColumns.Select();
                }
                else if (e.Page == tsActionColumns)
                {
                    cbMergeUniqueValues.Checked = Options.MergeUniqueValues;
                    cbMergeNonEmptyValues.Checked = Options.MergeNonEmptyValues;

                    // Key columns are hidden from the combine table before it is shown, keeping
                    // the two column lists apart.
                    CombinedColumnsTable_HideKeyColumns();

                    if ((tblCombineColumns.FocusedNode == null) && tblCombineColumns.Nodes.Count > 0)
                    {
                        tblCombineColumns.MakeNodeVisible(tblCombineColumns.Nodes.FirstNode);
                        tblCombineColumns.Nodes.FirstNode.Selected = true;
                        tblCombineColumns.FocusedNode = tblCombineColumns.Nodes.FirstNode;
                    }

                    tblCombineColumns.Select();
                }
                else if (e.Page == tsFinish)
                {
                    // Fills the finish page labels with the data range address and the
                    // combined-columns list.
                    FillProcessingPageInfo();
                }
            }
            RefreshButtons();
        }

        private string singleRangeActionFormat;

        private void FillProcessingPageInfo()
        {
            // The label's original text is used as a format string. It is kept on the first call,
            // because the label holds the range address afterwards.
            if (singleRangeActionFormat == null)
                singleRangeActionFormat = lblSingleRangeAction.Text;
            // The address is built with relative row and column references, without dollar signs,
            // and in the workbook's current reference style.
            lblSingleRangeAction.Text = String.Format(singleRangeActionFormat,
                XL.adxRangeUtils.AddressLocal(ActionProcess.SourceSSR.DataRange, false, false, XL.adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
            lblSingleRangeKeyColumns.Text = GetFormattedCombinedColumnsList();
        }

        /// <summary>
        /// Validates the page being left, but only on forward moves; any failure cancels the page
        /// change, and errorControl records which control gets focus when that happens.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            // Forward means the target page has a higher TabIndex; going back skips all
            // validation.
            bool isForward = ((e.Page.TabIndex > e.PrevPage.TabIndex));
            if (!isForward)
            {
                return;
            }
            Control errorControl = null;
            try
            {

                #region Validate data

                if (e.PrevPage != tsWelcome)
                {
                        if (e.PrevPage == tsSelectTable)
                        {
                            if (ActionProcess.SourceSSR.RangeWorksheet != null)
                            {
                                XL.adxWorksheetUtils.Activate(ActionProcess.SourceSSR.RangeWorksheet);
                            }
                            // A changed address is saved and flagged, so the base range is reset
                            // below and pages after this one know to refresh.
                            if (!StrUtils.Equals(ActionProcess.SourceSSR.RangeAddress, this.edSourceRange.Text))
                            {
                                ActionProcess.SourceSSR.RangeAddress = this.edSourceRange.Text;
                                ActionProcess.SourceSSR.RangeChanged = true;
                            }
                            errorControl = edSourceRange;
                            Excel.Range sourceRange = null;
                            try
                            {
                                // Resolves and validates the typed address; the base range is
                                // reset and selected only when the address actually changed.
                                sourceRange = XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SourceSSR.RangeAddress);
                                ActionProcess.ValidateSourceRange(sourceRange);
                                if (ActionProcess.SourceSSR.RangeChanged)
                                {
                                    ActionProcess.SourceSSR.SetBaseRange(sourceRange);
                                    ActionProcess.SourceSSR.BaseRange.Select();
                                }
                            }
                            finally
                            {
                                sourceRange = null;
                                XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                            }
                            errorControl = null;
                            #region Check Query Table
                            // A query table in Excel 2003 with a build below 8000 stops the wizard
                            // with an update warning.
                            if (XL.adxRangeUtils.HasQueryTable(ActionProcess.SourceSSR.BaseRange) && 
                                (XL.adxExcelUtils.Application.appVersion == XL.ExcelVersion.EXCEL_2003) && 
                                (XL.adxExcelUtils.Application.Build < 8000))
                            {
                                throw new XL.EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
                            }
                            #endregion
                        }
                        else if (e.PrevPage == tsKeyColumns)
                        {
                            // No control is blamed while the data range itself is revalidated;
                            // later failures focus the key-columns tree.
                            errorControl = null;
                            ActionProcess.ValidateSourceRange(ActionProcess.SourceSSR.DataRange);
                            errorControl = tblKeyColumns;
                            CheckKeyColumnsSelectedCount();
                        }
                        else if (e.PrevPage == tsActionColumns)
                        {
                            errorControl = tblCombineColumns;
                            CombinedColumnsTable_Validate();
                        }
                }

                #endregion
            }
            catch (XL.EAdxExcelAddinException xlException)
            {
                // set focus on the error
                if (errorControl != null)
                {
                    this.ActiveControl = errorControl;
                    if (errorControl is ButtonEdit)
                    {
                        ButtonEdit buttonEdit = errorControl as ButtonEdit;
                        buttonEdit.SelectAll();
                    }
                    else if (errorControl is TreeList)
                    {
                        TreeList tree = errorControl as TreeList;
                        if (tree.FocusedNode == null)
                        {
                            tree.Nodes.FirstNode.Selected = true;
                            tree.FocusedNode = tree.Nodes.FirstNode;
                        }
                    }
                }

                // Every EAdxExcelAddinException cancels the page change; abort exceptions do so
                // silently, with no message.
                e.Cancel = true;
                if (!(xlException is XL.EAdxExcelAddinAbortException))
                {
                    if (xlException is XL.EAdxExcelAddinWarning)
                    {
                        // A too-many-key-columns warning gets its own dialog title; other warnings
                        // use the product name.
                        if (xlException is EDRETooManyKeyColumnsWarning)
                        {
                            MessageBoxHtml.Show(xlException.Message, "Too many columns selected for comparison", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                            MessageBoxHtml.Show(xlException.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // A utils exception with error code 3 is shown as an invalid-range
                        // message; any other non-warning exception is rethrown after the change is
                        // cancelled.
                        if (xlException is XL.EAdxExcelUtilsException &&
                            (xlException as XL.EAdxExcelUtilsException).ErrorCode == 3)
                            MessageBoxHtml.Show("Please select the valid range.", Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            throw;
                    }
                }
            }
            catch
            {
                // Exceptions of other types also cancel the page change before they propagate.
                e.Cancel = true;
                throw;
            }
        }

        private void pcMain_Selected(object sender, TabPageEventArgs e)
        {
        }
        #endregion

        #region Actions: Table selecting

        /// <summary>
        /// Shared handler for the range edit boxes: it opens the InputBox seeded with the box's
        /// text, and for edSourceRange also auto-expands the picked range and shows its absolute
        /// address.
        /// </summary>
        private void RangeInputbox_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ButtonEdit edit = sender as ButtonEdit;
            string rangeAddress = String.Empty;
            string messageText = string.Empty;
            bool externalAddressing = false;
            bool selectCurrentRegion = true;

            rangeAddress = edit.Text;

            // Only edSourceRange gets a prompt and auto-expansion; other edits use an empty prompt
            // and take the returned address as it is.
            if (edit == edSourceRange)
            {
                messageText = "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";
                externalAddressing = false;
                selectCurrentRegion = true;
            }
            Excel.Range resultRange = null;
            try
            {
                if (ShowRangeSelectDialog(ref rangeAddress, edit, messageText, externalAddressing, selectCurrentRegion))
                {
                    // The picked address is expanded to its surrounding table and selected, so the
                    // box shows the whole table even if the user picked one cell.
                    if (edit == edSourceRange)
                    {
                        resultRange = XL.adxRangeUtils.RangeByAddressLocal(rangeAddress);
                        resultRange = AutoExpandRange(resultRange);
                        XL.adxRangeUtils.RangeSelect(resultRange);
                        edit.Text = resultRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle, externalAddressing, Type.Missing);
                    }
                    else
                    {
                        edit.Text = rangeAddress;
                    }
                    edit.SelectAll();
                }
            }
            catch (XL.EAdxExcelAddinException xlException)
            {
                if (xlException is XL.EAdxExcelAddinWarning)
                {
                    MessageBoxHtml.Show(xlException.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if (xlException is XL.EAdxExcelUtilsException &&
                        (xlException as XL.EAdxExcelUtilsException).ErrorCode == 3)
                        MessageBoxHtml.Show("Please select the valid range.", Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        throw;
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(resultRange);
                resultRange = null;
            }
        }

        /// <summary>
        /// Saves the header flag into SourceSSR and reselects the data range in Excel after the
        /// change.
        /// </summary>
        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == cbDataRangeHasHeader)
            {
                ActionProcess.SourceSSR.HasHeaderRow = cbDataRangeHasHeader.Checked;
                XL.adxRangeUtils.RangeSelect(ActionProcess.SourceSSR.DataRange);
            }
        }
        #endregion

        #region Actions: Key Columns
        /// <summary>
        /// Shared by the select-all and unselect-all buttons, telling them apart by sender.
        /// </summary>
        private void btnSelectAllKeyColumns_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllKeyColumns)
            {
                SetAllKeyColumnsCheckedState(true);
            }
            else if (sender == btnUnselectAllKeyColumns)
            {
                SetAllKeyColumnsCheckedState(false);
            }
        }

        /// <summary>
        /// Draws a dotted focus border around each cell of the focused node, and only while the
        /// tree itself has focus; other cells keep default drawing.
        /// </summary>
        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeList list = sender as TreeList;
            if ((list.FocusedNode != e.Node) || !list.Focused)
                return;

            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            // The cell is first drawn normally, then the border lines are painted over it with a
            // 50% hatch of the cell's back and fore colors.
            list.Painter.DefaultPaintHelper.DrawNodeCell(e);
            HatchBrush brush = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);
            // A left edge is drawn only on the first visible column and only when checkboxes do
            // not occupy that space.
            if ((e.Column.VisibleIndex == 0) && (!list.OptionsView.ShowCheckBoxes))
                g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y, 1, bounds.Height));

            // A right edge goes on the last column; top and bottom lines go on every cell, one
            // pixel wider so adjacent cells join.
            if (e.Column.VisibleIndex == list.Columns.Count - 1)
                g.FillRectangle(brush, new Rectangle(bounds.Right - 1, bounds.Y, 1, bounds.Height));

            g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y, bounds.Width + 1, 1));
            g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Bottom - 1, bounds.Width + 1, 1));
            ((CustomDrawNodeCellEventArgs)e).Handled = true;
        }
        #endregion

        #region Processing
        /// <summary>
        /// Shows the running count of processed rows reported by ActionProcess.
        /// </summary>
        private void ActionProcess_ProcessRows(ActionProcess Sender)
        {
            lblRowsCount.Text = Sender.ProcessedRowsCount.ToString();
        }

        /// <summary>
        /// Called when processing ends; success sets DialogResult to OK, and failure turns the Stop
        /// button into a Close button bound to Cancel and to the Escape key.
        /// </summary>
        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
        {
            // Pending window messages are handled first, so the last progress update is drawn
            // before the dialog result is set.
            Application.DoEvents();
            this.Cursor = Cursors.Default;
            if (Success)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                btnStop.Text = "&Close";
                btnStop.DialogResult = DialogResult.Cancel;
                this.CancelButton = btnStop;
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Switches the finish page into progress mode before processing starts, with a wait
        /// cursor, processing texts and a visible progress panel.
        /// </summary>
        private void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            // KeyPreview is turned off so form-level key handling does not act while processing
            // runs.
            KeyPreview = false;
            lblFinishHeader.Text = "Processing...";
            lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            pnlActionProgress.Visible = true;
            lblRowsCountLabel.Visible = false;
            lblRowsCount.Visible = false;
        }
        #endregion

        /// <summary>
        /// After the source fills its column names, both column trees are repopulated, passing
        /// along whether only their text needs refreshing.
        /// </summary>
        private void Source_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            tblKeyColumns_Populate(AOnlyRefreshText);
            CombinedColumnsTable_Populate(AOnlyRefreshText);
        }
    }
}
