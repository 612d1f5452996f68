/*
 * Event handlers and page-switch logic for a multi-page Excel duplicate-search wizard built on a
 * tab control. The option handlers copy control states into the shared Options object, and some
 * then ask the page to redraw its dependent controls. The Next, Back and Finish buttons call
 * through replaceable delegate fields rather than calling the paging methods directly. When the
 * tab changes, pcMain_SelectedPageChanged updates the caption, loads the new page's controls from
 * Options and from the ranges held by ActionProcess, selects those ranges in Excel, and then
 * refreshes the buttons. Excel COM objects fetched here are released in finally blocks so they are
 * let go even when a step throws.
 */
namespace AddinExpress.AddIns.XLDupRemover.Forms {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraTab;
    using AddinExpress.Addins.Common;
    using AddinExpress.AddIns.XLDupRemover.Actions;
    using AddinExpress.AddIns.XLDupRemover.Classes;
    using XL = AddinExpress.Addins.Common.XL;
    using Excel = Microsoft.Office.Interop.Excel;
    using DuplicateRemover.Engine;

    internal partial class xdrWizard : XtraForm {

        #region Event Handlers

        /// <summary>
        /// Moves keyboard focus to whichever control raised the click. Because it works on sender
        /// rather than a named field, one handler can serve several key-column lists.
        /// </summary>
        private void tblKeyColumns_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            (sender as Control).Focus();
        }

        /// <summary>
        /// Top-level nodes of the second-range tree are matched against workbook names when the
        /// page opens, so bolding level 0 sets workbook rows apart from their sheet rows.
        /// </summary>
        private void trSecondRange_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e) {
            if (e.Node.Level == 0) {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Paints both background and text in the chosen colour, so the editor shows a solid swatch
        /// with its text hidden. A sender that is not a ColorEdit is ignored.
        /// </summary>
        private void cmbDuplicatesColor_EditValueChanged(object sender, System.EventArgs e) {
            ColorEdit data = sender as ColorEdit;
            if (data == null) return;
            data.BackColor = data.Color;
            data.ForeColor = data.Color;
        }

        /// <summary>
        /// Matches the standard event signature, so it can be stored in btnNextClickHandler; it
        /// just moves the wizard one page forward.
        /// </summary>
        private void internalNextClick(object sender, EventArgs e) {
            GotoNextPage();
        }

        /// <summary>
        /// The button calls only the delegate in btnNextClickHandler. While that field is null, a
        /// click does nothing, and assigning another handler changes what Next does without
        /// touching this method.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e) {
            if (null != btnNextClickHandler) {
                btnNextClickHandler(sender, e);
            }
        }

        private void internalBackClick(object sender, EventArgs e) {
            GotoPrevPage();
        }

        /// <summary>
        /// Works like btnNext_Click: a null btnBackClickHandler makes Back do nothing.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e) {
            if (null != btnBackClickHandler) {
                btnBackClickHandler(sender, e);
            }
        }

        /// <summary>
        /// Asks ActionProcess to interrupt a search that is running; the wizard page itself is left
        /// as it is.
        /// </summary>
        private void btnStop_Click(object sender, System.EventArgs e)  {
            ActionProcess.InterruptSearch();
        }

        /// <summary>
        /// Runs the processing with the current Options and ActionProcess ranges. btnFinish_Click
        /// reaches it only if it has been placed in btnFinishClickHandler.
        /// </summary>
        private void internalFinishClick(object sender, EventArgs e) {
            Processdata();
        }

        private void btnFinish_Click(object sender, System.EventArgs e) {
            if (null != btnFinishClickHandler) {
                btnFinishClickHandler(sender, e);
            }
        }

        /// <summary>
        /// Opens the how-to topic inside the product collection's compiled help file.
        /// </summary>
        private void ShowHelp() {
            global::AddinExpress.Addins.Common.adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "./dre/howto.html");
        }


        /// <summary>
        /// Opens the purchase page with the shell's default handler for the address, usually the
        /// browser.
        /// </summary>
        private static void ShowBuyProductPage() {
            System.Diagnostics.Process.Start("http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about");
        }

        private void btnBuyNow_Click(object sender, System.EventArgs e) {
            ShowBuyProductPage();
        }

        private void btnEnterCode_Click(object sender, System.EventArgs e) {
            ActivateProduct();
        }

        /// <summary>
        /// Writes the search mode first so that EnableSheetsSelectSearchMode sees the new value.
        /// Since only rbSearchSingleRange is read, one handler works for both radio buttons of the
        /// pair.
        /// </summary>
        private void SelectSearchMode_CheckedChanged(object sender, System.EventArgs e) {
            Options.SearchSingleRange = rbSearchSingleRange.Checked;
            EnableSheetsSelectSearchMode();
        }

        /// <summary>
        /// The radio group's Value is the selected data type, so no per-button branching is needed.
        /// </summary>
        private void FindDataTypeSSR_CheckedChanged(object sender, System.EventArgs e) {
            Options.FindDataTypeSSR = FindDataTypeSSR_RadioButtons.Value;
        }

        private void FindDataTypeCTR_CheckedChanged(object sender, System.EventArgs e) {
            Options.FindDataTypeCTR = FindDataTypeCTR_RadioButtons.Value;
        }

        /// <summary>
        /// The single-range and two-list pages load their checkboxes from this one option, so a
        /// change made on either page carries over to the other.
        /// </summary>
        private void IgnoreExtraSpaces_CheckedChanged(object sender, System.EventArgs e) {
            Options.IgnoreExtraSpaces = (sender as CheckEdit).Checked;
        }

        /// <summary>
        /// Shared the same way as IgnoreExtraSpaces: both pages' checkboxes read and write the same
        /// IgnoreEmptyValues option.
        /// </summary>
        private void IgnoreEmptyValues_CheckedChanged(object sender, System.EventArgs e) {
            Options.IgnoreEmptyValues = (sender as CheckEdit).Checked;
        }

        /// <summary>
        /// Picking an action can change which copy and colour controls make sense, so the page is
        /// redrawn right after Options changes.
        /// </summary>
        private void SelectAction_CheckedChanged(object sender, System.EventArgs e) {
            Options.ProcessAction = ProcessAction_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }

        /// <summary>
        /// The copy destination type decides whether a target range is needed, so the page is
        /// redrawn after the option is stored.
        /// </summary>
        private void CopyDestRangeType_CheckedChanged(object sender, System.EventArgs e) {
            Options.CopyOption = CopyOption_RadioButtons.Value;
            RefreshControlsOnActionsPage();
        }
        #endregion


        /// <summary>
        /// Moves the step marker image beside the label mapped to the page, then sets the window
        /// title. Pages with no label in arrTabPageLabels keep the marker where it is.
        /// </summary>
        private void Wizard_RefreshCaption(XtraTabPage ASelectedPage) {

            LabelControl stepNameControl = arrTabPageLabels[ASelectedPage] as LabelControl;

            if (stepNameControl != null) {
                StepNamesPanel.SuspendLayout();
                CurrentStepIndicatorImage.Top = stepNameControl.Top;
                CurrentStepIndicatorImage.Height = stepNameControl.Height;
                StepNamesPanel.ResumeLayout(false);
            }

            // The welcome page shows only the product name and returns early, so it never gets a
            // step number.
            if (ASelectedPage == tsWelcome) {
                this.Text = String.Format("{0}", Consts.ProductNameWithCollectionName);
                return;
            }
            // Step numbers count visible pages by TabIndex, not by their order in TabPages. For
            // example, with welcome at 0, pages at 1, 2 and 3, page 2 hidden and page 3 selected,
            // pages 1 and 3 are counted and the title reads Step 2. Hidden pages therefore never
            // leave gaps in the numbering.
            if ((ASelectedPage.TabIndex > tsWelcome.TabIndex) && (ASelectedPage.TabIndex < tsActions.TabIndex)) {
                Int32 iActualStepCnt = 0;
                foreach (XtraTabPage tsPage in pcMain.TabPages) {
                    if ((tsPage.TabIndex > tsWelcome.TabIndex) && (tsPage.TabIndex <= ASelectedPage.TabIndex) && tsPage.PageVisible) {
                        iActualStepCnt++;
                    }
                }
                this.Text = String.Format("{0}: Step {1}", "Duplicate Remover for Microsoft Excel", iActualStepCnt);
                return;
            }
            // The actions page sits at the upper bound of the numbered range and is labelled as
            // the final step. Any later page, such as the finish page, falls through to the plain
            // title.
            if (ASelectedPage == tsActions) {
                this.Text = String.Format("{0}: Final step", "Duplicate Remover for Microsoft Excel");
                return;
            }

            this.Text = String.Format("{0}", "Duplicate Remover for Microsoft Excel");
        }

        /// <summary>
        /// Fills the finish-page summary with the chosen action message and up to
        /// MAX_SHOWED_KEY_COLUMNS_COUNT key column names taken from the given range.
        /// </summary>
        private void FillSingleRangeInfoCaptions(xlRange ARangeSource) {
            string sLabel1 = string.Empty;
            string sLabel2 = string.Empty;
            string sLabel3 = string.Empty;

            // Each message template takes the data type name and the source address; the copy and
            // move templates also take a destination label as a third argument.
            switch (Options.ProcessAction) {
                case ProcessAction.daSelect:
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle));
                    break;
                case ProcessAction.daColor:
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle));
                    break;
                case ProcessAction.daCopy:
                    // For an existing worksheet, the destination is shown as an external address
                    // that includes the workbook and sheet names. Other copy options show a fixed
                    // label from COPYOPTIONS_LABELS.
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                        sLabel2 = ActionProcess.CopyDestRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle, true);
                    else
                        sLabel2 = Consts.COPYOPTIONS_LABELS[Options.CopyOption];
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle), sLabel2);
                    break;
                case ProcessAction.daDelete:
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle));
                    break;
                case ProcessAction.daMove:
                    if (Options.CopyOption == CopyOption.coExistingWorksheet)
                        sLabel2 = ActionProcess.CopyDestRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle, true);
                    else
                        sLabel2 = Consts.COPYOPTIONS_LABELS[Options.CopyOption];
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle), sLabel2);
                    break;
                case ProcessAction.daAddStatusColumn:
                    sLabel1 = string.Format(Consts.ACTION_FINALPAGE_MESSAGES[Options.ProcessAction], Options.FindDataTypeName, ARangeSource.DataRange.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle));
                    break;
            }
            // The loop keeps at most MAX_SHOWED_KEY_COLUMNS_COUNT numbered entries. If there are
            // more key columns, the last two kept entries are swapped for an ellipsis and a total.
            // For example, with a limit of 5 and 8 columns, names 1 to 3 stay, then the dots, then
            // "TOTAL - 8 Columns". The swap needs the limit to be at least 2.
            List<xlColumnListItem> arrKeyColumns = ARangeSource.RangeColumns.KeyColumns;
            List<string> arrColumnNames = new List<string>();
            for (Int32 i = 0; i < arrKeyColumns.Count; i++) {
                if (i > MAX_SHOWED_KEY_COLUMNS_COUNT - 1) break;
                arrColumnNames.Add(String.Format(" {0}. {1}", i + 1, arrKeyColumns[i].ColumnName));
            }
            if (arrKeyColumns.Count > MAX_SHOWED_KEY_COLUMNS_COUNT) {
                arrColumnNames[arrColumnNames.Count - 2] = "     ·····";
                arrColumnNames[arrColumnNames.Count - 1] = string.Format("TOTAL - {0} Columns", arrKeyColumns.Count);
            }
            // Each entry ends with a line break, so the label shows one column per line.
            System.Text.StringBuilder sbColumnNames = new System.Text.StringBuilder();
            foreach (string s in arrColumnNames) {
                sbColumnNames.AppendLine(s);
            }
            sLabel3 = sbColumnNames.ToString();

            lblSingleRangeAction.Text = sLabel1;
            lblSingleRangeKeyColumns.Text = sLabel3;
        }

        /// <summary>
        /// Runs on every tab change, including back navigation. Each page block loads its controls
        /// from Options and ActionProcess, so a page shows the stored state rather than whatever it
        /// showed last time.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e) {
            Wizard_RefreshCaption(e.Page);

            if (e.Page != tsWelcome) {
                #region Page[2]
                // The radio buttons are set from Options before EnableSheetsSelectSearchMode runs,
                // so the sheet controls match the stored mode.
                if (e.Page == tsSearchMode) {
                    rbSearchSingleRange.Checked = this.Options.SearchSingleRange;
                    rbSearchCompareTwoLists.Checked = !this.Options.SearchSingleRange;

                    e.Page.SelectNextControl(null, true, true, false, true);
                    EnableSheetsSelectSearchMode();
                    // An empty source box means no range has been chosen yet, so one is proposed
                    // from the Excel selection; otherwise the stored base range is selected again.
                    if (string.IsNullOrEmpty(edSourceRange.Text)) {
                        Excel.Worksheet actShet = XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                        // A protected active sheet stops the wizard by throwing a warning, which
                        // also skips RefreshButtons at the end of this handler. Versions 12 and
                        // later get ribbon-style unprotect instructions, earlier ones get
                        // menu-style instructions.
                        if (actShet.ProtectContents) {
                            if ((int)XL.adxExcelUtils.Application.appVersion >= 12) {
                                throw new XL.EAdxExcelAddinWarning("You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password.");
                            }
                            else {
                                throw new XL.EAdxExcelAddinWarning("You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                            }
                        }
                        Excel.Range rangeFromSelection = null;
                        Excel.Range autoRngSrc = null;
                        try {
                            autoRngSrc = XL.adxExcelUtils.Application.Selection as Excel.Range;
                            // Grows the current selection through AutoExpandRange and writes the
                            // resulting local address into the source box.
                            rangeFromSelection = AutoExpandRange(autoRngSrc);

                            edSourceRange.Text = rangeFromSelection.get_AddressLocal(true, true, XL.adxExcelUtils.Application.ReferenceStyle);
                            rangeFromSelection.Select();

                            // The tip panel appears only when the range is still a single cell
                            // after expansion.
                            AutoSelectTableTipPanel.Visible = XL.adxRangeUtils.IsSingleCellRange(rangeFromSelection);
                        }
                        finally {
                            adxUtils.ReleaseComObject(rangeFromSelection);
                            rangeFromSelection = null;
                            XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else {
                        if (this.Options.SearchSingleRange) {
                            if (this.ActionProcess.SourceSSR.BaseRange != null)
                                XL.adxRangeUtils.RangeSelect(this.ActionProcess.SourceSSR.BaseRange);
                        }
                        else {
                            if (this.ActionProcess.FirstSourceCTR.BaseRange != null)
                                XL.adxRangeUtils.RangeSelect(this.ActionProcess.FirstSourceCTR.BaseRange);
                        }
                    }
                }
                #endregion Page[2]
                #region Page[3]
                // Opens on the sheet already chosen for the second range. It then looks for that
                // sheet in the tree, first by workbook name among level-0 nodes and then by sheet
                // name among that node's children.
                if (e.Page == tsSelectRangesCTR) {
                    e.Page.SelectNextControl(null, true, true, false, true);
                    if (this.ActionProcess.SecondSourceCTR.RangeSheet != null) {
                        XL.adxWorksheetUtils.Activate(this.ActionProcess.SecondSourceCTR.RangeSheet);

                        DevExpress.XtraTreeList.Nodes.TreeListNode fndNode = null;
                        string sWorkbookName = ((this.ActionProcess.SecondSourceCTR.RangeSheet as Excel.Worksheet).Parent as Excel.Workbook).Name;
                        string sWorksheetName = (this.ActionProcess.SecondSourceCTR.RangeSheet as Excel.Worksheet).Name;
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode wbNode in trSecondRange.Nodes) {
                            if ((wbNode.Level == 0) && ((string)wbNode.GetValue(this.sheetsTreeColumn) == sWorkbookName)) {
                                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode shtNode in wbNode.Nodes) {
                                    if ((string)shtNode.GetValue(this.sheetsTreeColumn) == sWorksheetName) {
                                        fndNode = shtNode;
                                        break;
                                    }
                                }
                            }
                        }
                        // If the sheet is found, its workbook node is expanded and the sheet node
                        // is selected, focused and scrolled into view; if not, the tree is left
                        // alone.
                        if ((fndNode != null)) {
                            fndNode.ParentNode.ExpandAll();
                            fndNode.Selected = true;
                            fndNode.TreeList.FocusedNode = fndNode;
                            fndNode.TreeList.MakeNodeVisible(fndNode);
                        }

                        RangeRec rngData = new RangeRec();
                        try {
                            // Combines the stored sheet with the typed address and selects that
                            // range in Excel. A bad-address error is ignored, so empty or invalid
                            // text just leaves the selection as it is; any other Excel utility
                            // error is rethrown.
                            rngData.RangeAddress = XL.adxRangeUtils.CompileFullAddress(this.ActionProcess.SecondSourceCTR.RangeSheet, edSecondRangeCTR.Text);
                            rngData.Range = XL.adxRangeUtils.RangeByAddressLocal(rngData.RangeAddress);
                            rngData.Range.Select();
                        }
                        catch (XL.EAdxExcelUtilsException eUtils) {
                            if ((int)eUtils.ErrorCode != (int)XL.adxExcelUtils.ErrorExcelUtils.esetExcelRangeAddressBad) {
                                throw;
                            }
                        }
                        finally {
                            adxUtils.ReleaseComObject(rngData.Range);
                            rngData.Range = null;
                        }
                    }
                }
                #endregion Page[3]
                #region Page[4] from 6
                // Loads the stored data type into the radio group before focus moves to the first
                // control on the page.
                if (e.Page == tsSelectDuplicateModeSSR) {
                    this.FindDataTypeSSR_RadioButtons.Value = this.Options.FindDataTypeSSR;
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                if (e.Page == tsSelectDuplicateModeCTR) {
                    this.FindDataTypeCTR_RadioButtons.Value = this.Options.FindDataTypeCTR;
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                #endregion Page[4]
                #region Page[7]
                // Key columns page for the two-list search: restores the shared options and
                // selects the first list's data in Excel.
                if (e.Page == tsKeyColumnsCTR) {
                    cbIgnoreExtraSpacesCTR.Checked = this.Options.IgnoreExtraSpaces;
                    cbIgnoreEmptyValuesCTR.Checked = this.Options.IgnoreEmptyValues;
                    XL.adxRangeUtils.RangeSelect(this.ActionProcess.FirstSourceCTR.DataRange);
                    // The second range's header checkbox is enabled only if the data is not an
                    // Excel table and the range is not exactly one area of one row. A single row
                    // cannot hold both a header and data.
                    cbSecondRangeHasHeaderCTR.Enabled = !XL.adxRangeUtils.HasListObject(this.ActionProcess.SecondSourceCTR.DataRange) && ((this.ActionProcess.SecondSourceCTR.BaseRange.Areas.Count != 1) || (this.ActionProcess.SecondSourceCTR.BaseRange.Rows.Count != 1));
                    cbFirstRangeHasHeaderCTR.Enabled = !XL.adxRangeUtils.HasListObject(this.ActionProcess.FirstSourceCTR.DataRange);
                    
                    // RangeChanged is cleared as it is read, so header defaults and key-column
                    // resets happen once per range change and not on every visit. A new second
                    // range also clears all key-column checks.
                    if (this.ActionProcess.SecondSourceCTR.RangeChanged) {
                        this.ActionProcess.SecondSourceCTR.RangeChanged = false;
                        this.cbSecondRangeHasHeaderCTR.Checked = this.ActionProcess.SecondSourceCTR.HasHeaderRow;
                        SetAllKeyColumnsCheckedStateCTR(false);
                    }
                    if (this.ActionProcess.FirstSourceCTR.RangeChanged) {
                        this.ActionProcess.FirstSourceCTR.RangeChanged = false;
                        this.cbFirstRangeHasHeaderCTR.Checked = this.ActionProcess.FirstSourceCTR.HasHeaderRow;
                        RefreshItemsCountLabelsCTR();
                    }
                    // Runs on every visit, after any reset caused by a range change.
                    SelectAllSameColumnsCTR();

                    // Focuses the first key column only when nothing is focused yet, so a node
                    // picked on an earlier visit keeps its focus.
                    if (tblKeyColumnsCTR.FocusedNode == null && tblKeyColumnsCTR.Nodes.Count > 0) {
                        tblKeyColumnsCTR.MakeNodeVisible(tblKeyColumnsCTR.Nodes.FirstNode);
                        tblKeyColumnsCTR.Nodes.FirstNode.Selected = true;
                        tblKeyColumnsCTR.FocusedNode = tblKeyColumnsCTR.Nodes.FirstNode;
                    }
                    tblKeyColumnsCTR.Select();
                }
                // Key columns page for the single-range search. It follows the same flag-consuming
                // pattern as the two-list page, but the header checkbox depends only on whether
                // the data is an Excel table.
                if (e.Page == tsKeyColumnsSSR) {
                    cbIgnoreExtraSpacesSSR.Checked = this.Options.IgnoreExtraSpaces;
                    cbIgnoreEmptyValuesSSR.Checked = this.Options.IgnoreEmptyValues;
                    XL.adxRangeUtils.RangeSelect(this.ActionProcess.SourceSSR.DataRange);
                    cbDataRangeHasHeaderSSR.Enabled = !XL.adxRangeUtils.HasListObject(this.ActionProcess.SourceSSR.DataRange);

                    if (this.ActionProcess.SourceSSR.RangeChanged) {
                        this.ActionProcess.SourceSSR.RangeChanged = false;
                        this.cbDataRangeHasHeaderSSR.Checked = this.ActionProcess.SourceSSR.HasHeaderRow;
                        RefreshItemsCountLabelsSSR();
                    }
                    // If no key columns are checked, all of them are checked, so the page never
                    // opens with an empty selection.
                    if (GetKeyColumnsSSR_CheckedCount() == 0) {
                        SetAllKeyColumnsCheckedStateSSR(true);
                    }

                    if (tblKeyColumnsSSR.FocusedNode == null && tblKeyColumnsSSR.Nodes.Count > 0) {
                        tblKeyColumnsSSR.MakeNodeVisible(tblKeyColumnsSSR.Nodes.FirstNode);
                        tblKeyColumnsSSR.Nodes.FirstNode.Selected = true;
                        tblKeyColumnsSSR.FocusedNode = tblKeyColumnsSSR.Nodes.FirstNode;
                    }
                    tblKeyColumnsSSR.Select();
                }
                #endregion Page[7]
                #region Page[8]
                // Pattern colours are read from a workbook only while the list is empty, so later
                // visits reuse it. The workbook is the one holding the single-range source, or the
                // second list in two-list mode.
                if (e.Page == tsActions) {
                    if (arrCellPatternColors.Count == 0) {
                        Excel.Workbook book_ = null;
                        try {
                            if (this.Options.SearchSingleRange)
                                book_ = (this.ActionProcess.SourceSSR.RangeWorksheet as Excel.Worksheet).Parent as Excel.Workbook;
                            else
                                book_ = (this.ActionProcess.SecondSourceCTR.RangeWorksheet as Excel.Worksheet).Parent as Excel.Workbook;

                            FillPatternColors(book_);
                        }
                        finally {
                            adxUtils.ReleaseComObject(book_);
                            book_ = null;
                        }
                    }
                    RefreshDuplicateColorsComboboxItems();
                    // ColorIndex counts from 1 and the combo counts from 0: a ColorIndex of 1
                    // selects item 0.
                    this.cmbDuplicatesColor.SelectedIndex = this.Options.ColorIndex - 1;

                    // The move and delete actions are offered only when Options.FindDuplicatesMode
                    // is true.
                    rbActMoveDuplicates.Visible = Options.FindDuplicatesMode;
                    rbActDeleteDuplicates.Visible = Options.FindDuplicatesMode;

                    // Both radio groups are set from Options before the page is redrawn, so
                    // enabled states are worked out from the stored action and copy option.
                    this.ProcessAction_RadioButtons.Value = this.Options.ProcessAction;
                    this.CopyOption_RadioButtons.Value = this.Options.CopyOption;
                    RefreshControlsOnActionsPage();
                    e.Page.SelectNextControl(null, true, true, false, true);
                }
                // Two-list mode summarises the first list, since FillSingleRangeInfoCaptions takes
                // one source range.
                if (e.Page == tsFinish) {
                    if (this.Options.SearchSingleRange) {
                        FillSingleRangeInfoCaptions(this.ActionProcess.SourceSSR);
                    }
                    else {
                        FillSingleRangeInfoCaptions(this.ActionProcess.FirstSourceCTR);
                    }
                }
                #endregion Page[8]
            }
            // Runs after any page set-up, including the welcome page. It is skipped only when a
            // set-up step above throws.
            RefreshButtons();
        }
    }

}
