using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLMergeTables.Forms
{
    partial class mtwWizard
    {
        private void pcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);

            if (e.Page == tsWelcome)
            { }
            else if (e.Page == tsSelectFirstRange)
            {
                if (string.IsNullOrEmpty(edFirstRange.Text))
                {
                    //First selection
                    if ((AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet).ProtectContents)
                    {
                        throw new AddinExpress.Addins.Common.XL.EAdxExcelAddinWarning(((int)AddinExpress.Addins.Common.XL.adxExcelUtils.Application.appVersion >= (int)AddinExpress.Addins.Common.XL.ExcelVersion.EXCEL_2007) ? "You can not use" + " the Merge Tables Wizard " + "on a protected sheet!" + "\n\nTo unprotect the sheet go to" + "\nReview tab -> Changes group -> Unprotect Sheet button." + "\nYou may be prompted for a password." : "You can not use" + " the Merge Tables Wizard " + "on a protected sheet!" + "\n\nTo unprotect the sheet go" + " to Tools -> Protection -> Unprotect Sheet." + "\nYou may be prompted for a password.");
                    }
                 
                    Excel.Range r1 = null; // Master 
                    Excel.Range r2 = null;
                    try
                    {
                        r2 = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Selection as Excel.Range;
                        r1 = AutoExpandRange(r2);

                        edFirstRange.Text = r1.get_AddressLocal(true, true, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ReferenceStyle, false, System.Type.Missing);
                        r1.Select();
                        ActionProcess.Options.ProcessFilteredRowsOnly = AddinExpress.Addins.Common.XL.adxRangeUtils.IsRangeFiltered(r1);
                        ProcessFilteredOnlyPanel.Visible = ActionProcess.Options.ProcessFilteredRowsOnly;

                        AutoSelectTableTipPanel.Visible = !ProcessFilteredOnlyPanel.Visible && (AddinExpress.Addins.Common.XL.adxRangeUtils.IsSingleCellRange(r1));
                    }
                    finally
                    {
                        AddinExpress.Addins.Common.adxUtils.ReleaseComObject(r1);
                        r1 = null;
                        AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
                    }
                }
                else
                {
                    //Last select
                    if (ActionProcess.FirstSource.BaseRange != null)
                        AddinExpress.Addins.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSource.BaseRange);
                }

                ActiveControl = edFirstRange;
            }
            else if (e.Page == tsSelectSecondRange)
            {
                //Focus controls selecting
                e.Page.SelectNextControl(null, true, true, false, true);

                if (ActionProcess.SecondSource.RangeSheet != null)
                {
                    AddinExpress.Addins.Common.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSource.RangeSheet);

                    DevExpress.XtraTreeList.Nodes.TreeListNode FocusedTreeNode = null;
                    string LastSelectedWorkbookName = ((ActionProcess.SecondSource.RangeSheet.Parent as Excel.Workbook) as Excel._Workbook).Name;
                    string LastSelectedWorksheetName = ((ActionProcess.SecondSource.RangeSheet) as Excel._Worksheet).Name;
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in trSecondRange.Nodes)
                    {
                        if (node.Level == 0)
                        {
                            if ((string)node.GetValue(sheetsTreeColumn) == LastSelectedWorkbookName)
                            {
                                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in node.Nodes)
                                {
                                    if ((string)childNode.GetValue(sheetsTreeColumn) == LastSelectedWorksheetName)
                                    {
                                        FocusedTreeNode = childNode;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (FocusedTreeNode != null)
                    {
                        FocusedTreeNode.ParentNode.ExpandAll();
                        FocusedTreeNode.Selected = true;
                        FocusedTreeNode.TreeList.FocusedNode = FocusedTreeNode;
                        FocusedTreeNode.TreeList.MakeNodeVisible(FocusedTreeNode);
                    }

                    RangeRec r2 = new RangeRec();
                    try
                    {
                        r2.RangeAddress = AddinExpress.Addins.Common.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                        r2.Range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(r2.RangeAddress);
                        r2.Range.Select();
                    }
                    catch (AddinExpress.Addins.Common.XL.EAdxExcelUtilsException exc)
                    {
                        if (exc.ErrorCode != 3)
                            throw;
                    }
                    finally
                    {
                        AddinExpress.Addins.Common.adxUtils.ReleaseComObject(r2.Range);
                        r2.Range = null;
                    }
                }
            }
            else if (e.Page == tsKeyColumns)
            {
                cbIgnoreExtraSpaces.Checked = Options.IgnoreExtraSpaces;

                cbFirstRangeHasHeader.Enabled = (!AddinExpress.Addins.Common.XL.adxRangeUtils.HasListObject(ActionProcess.FirstSource.DataRange));
                cbSecondRangeHasHeader.Enabled = !AddinExpress.Addins.Common.XL.adxRangeUtils.HasListObject(ActionProcess.SecondSource.DataRange) && !(ActionProcess.SecondSource.BaseRange.Areas.Count == 1 && (ActionProcess.SecondSource.BaseRange.Rows.Count == 1));

                if (ActionProcess.SecondSource.RangeChanged)
                {
                    ActionProcess.SecondSource.RangeChanged = false;
                    cbSecondRangeHasHeader.Checked = ActionProcess.SecondSource.HasHeaderRow;
                    SetAllKeyColumnsCheckedState(false);
                }
                if (ActionProcess.FirstSource.RangeChanged)
                {
                    ActionProcess.FirstSource.RangeChanged = false;
                    cbFirstRangeHasHeader.Checked = ActionProcess.FirstSource.HasHeaderRow;
                    RefreshRange1CountLabels();
                }

                SelectAllSameColumns();

                if (tblKeyColumns.FocusedNode == null && tblKeyColumns.Nodes.Count > 0)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode r1 = tblKeyColumns.Nodes.FirstNode;
                    r1.TreeList.MakeNodeVisible(r1);
                    r1.Selected = true;
                    r1.TreeList.FocusedNode = r1;
                }
                ActiveControl = tblKeyColumns;
            }
            else if (e.Page == tsDisplayColumns)
            {
                FillUpdatedMasterColumnsCombobox();
                FillActionTypeComboBox();

                if (KeyColumnsChanged)
                {
                    KeyColumnsChanged = false;
                    SetAllDisplayColumnsCheckedRange2(true);
                }

                ActiveControl = tblDisplayColumnsRange2;
                if (tblDisplayColumnsRange2.FocusedNode == null && tblDisplayColumnsRange2.Nodes.Count > 0)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode r1 = tblDisplayColumnsRange2.Nodes.FirstNode;
                    r1.TreeList.MakeNodeVisible(r1);
                    r1.Selected = true;
                    r1.TreeList.FocusedNode = r1;
                }
                tblDisplayColumnsRange2_FocusedNodeChanged(tblDisplayColumnsRange2, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, tblDisplayColumnsRange2.FocusedNode));
            }
            else if (e.Page == tsResultOptions)
            {
                cbChangeUpdatedValuesColor.Checked = ActionProcess.Options.ChangeUpdatedValuesColor;
                cbInsertUpdateStatusColumn.Checked = ActionProcess.Options.InsertUpdateStatusColumn;
                cbAddNewRows.Enabled = !AddinExpress.Addins.Common.XL.adxRangeUtils.IsRangeFiltered(ActionProcess.FirstSource.DataRange);
                cbAddNewRows.Checked = !AddinExpress.Addins.Common.XL.adxRangeUtils.IsRangeFiltered(ActionProcess.FirstSource.DataRange) && ActionProcess.Options.AddNewRowsToTheEnd;
                bool hasUpdatedColumns = GetRange2HasUpdatedColumns();
                cbChangeUpdatedValuesColor.Enabled = hasUpdatedColumns;
                cmbUpdatedValuesColor.Enabled = hasUpdatedColumns;
                cbUpdateWithNonEmptyValues.Enabled = hasUpdatedColumns;
                cbUpdateOnlyEmptyMasterTableValues.Enabled = hasUpdatedColumns;
                cbUpdateWithNonEmptyValues.Checked = ActionProcess.Options.UpdateWithNonEmptyValues;
                cbUpdateOnlyEmptyMasterTableValues.Checked = ActionProcess.Options.UpdateOnlyEmptyMasterTableValues;
                cbClearColorOfNonUpdatedCells.Enabled = hasUpdatedColumns;
                cbClearColorOfNonUpdatedCells.Checked = hasUpdatedColumns && ActionProcess.Options.ClearColorOfNonUpdatedCells;

                if (arrCellPatternColors.Count == 0)
                {
                    Excel.Workbook r1 = null;
                    try
                    {
                        r1 = (ActionProcess.FirstSource.RangeWorksheet as Excel._Worksheet).Parent as Excel.Workbook;
                        FillPatternColors(r1);
                    }
                    finally
                    {
                        AddinExpress.Addins.Common.adxUtils.ReleaseComObject(r1);
                        r1 = null;
                    }
                }

                RefreshDuplicateColorsComboboxItems();
                cmbUpdatedValuesColor.SelectedIndex = Options.UpdatedValuesColorIndex - 1;

                //Focus controls selecting
                e.Page.SelectNextControl(null, true, true, false, true);
            }
            else if (e.Page == tsFinish)
            {
                FillSingleRangeInfoCaptions(ActionProcess.FirstSource);
            }

            RefreshButtons();
        }

        private void pcMain_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            bool goForward = (e.Page.TabIndex > e.PrevPage.TabIndex);
            if (!goForward)
                return;

            System.Windows.Forms.Control r1 = null;
            try
            {
                if (e.PrevPage != tsWelcome)
                {
                    if (e.PrevPage == tsSelectFirstRange)
                    {
                        if (ActionProcess.FirstSource.RangeSheet != null)
                            AddinExpress.Addins.Common.XL.adxWorksheetUtils.Activate(ActionProcess.FirstSource.RangeSheet);

                        if (!AddinExpress.Addins.Common.StrUtils.Equals(ActionProcess.FirstSource.RangeAddress, edFirstRange.Text))
                        {
                            ActionProcess.FirstSource.RangeAddress = edFirstRange.Text;
                            ActionProcess.FirstSource.RangeChanged = true;
                        }

                        r1 = edFirstRange;
                        //Master range processing
                        Excel.Range r2 = null;
                        try
                        {
                            r2 = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.FirstSource.RangeAddress);
                            ActionProcess.ValidateSourceRange(r2);
                            if (ActionProcess.FirstSource.RangeChanged)
                            {
                                ActionProcess.FirstSource.SetBaseRange(r2);
                                ActionProcess.FirstSource.BaseRange.Select();
                            }
                        }
                        finally
                        {
                            r2 = null;
                            AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (e.PrevPage == tsSelectSecondRange)
                    {
                        if (ActionProcess.SecondSource.RangeSheet != null)
                            AddinExpress.Addins.Common.XL.adxWorksheetUtils.Activate(ActionProcess.SecondSource.RangeSheet);

                        if (!AddinExpress.Addins.Common.StrUtils.Equals(ActionProcess.SecondSource.RangeAddress, AddinExpress.Addins.Common.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text)))
                        {
                            ActionProcess.SecondSource.RangeAddress = AddinExpress.Addins.Common.XL.adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                            ActionProcess.SecondSource.RangeChanged = true;
                        }
                        //Lookup range processing
                        r1 = edSecondRange;
                        Excel.Range r2 = null;
                        try
                        {
                            r2 = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(ActionProcess.SecondSource.RangeAddress);
                            ActionProcess.ValidateSecondRange(r2);
                            if (ActionProcess.SecondSource.RangeChanged)
                            {
                                ActionProcess.SecondSource.SetBaseRange(r2);
                                ActionProcess.SecondSource.BaseRange.Select();
                            }
                            ActionProcess.ValidateRangeIntersected(ActionProcess.SecondSource.BaseRange, ActionProcess.FirstSource.BaseRange, "Master and Lookup tables must not overlap!");
                        }
                        finally
                        {
                            r2 = null;
                            AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (e.PrevPage == tsKeyColumns)
                    {
                        r1 = tblKeyColumns;
                        tblKeyColumns_Validate();
                    }
                    else if (e.PrevPage == tsDisplayColumns)
                    {
                        r1 = tblDisplayColumnsRange2;
                        tblDisplayColumnsRange2_Validate();
                    }
                    else if (e.PrevPage == tsResultOptions)
                    { }
                    else if (e.PrevPage == tsFinish)
                    { }
                }
            }

            catch (AddinExpress.Addins.Common.XL.EAdxExcelAddinException exc)
            {
                if (r1 != null)
                {
                    ActiveControl = r1;

                    if (r1 is DevExpress.XtraEditors.ButtonEdit)
                    {
                        DevExpress.XtraEditors.ButtonEdit xBE = (r1 as DevExpress.XtraEditors.ButtonEdit);
                        xBE.SelectAll();
                    }
                    else if (r1 is DevExpress.XtraTreeList.TreeList)
                    {
                        DevExpress.XtraTreeList.TreeList xTL = (r1 as DevExpress.XtraTreeList.TreeList);
                        if (xTL.FocusedNode == null)
                        {
                            xTL.Nodes.FirstNode.Selected = true;
                            xTL.FocusedNode = xTL.Nodes.FirstNode;
                        }
                    }
                }
                e.Cancel = true;
                if (exc is AddinExpress.Addins.Common.XL.EAdxExcelAddinWarning)
                {
                    AddinExpress.Addins.Common.MessageBoxHtml.Show(exc.Message, "Merge Tables Wizard for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (exc is AddinExpress.Addins.Common.XL.EAdxExcelUtilsException && (exc as AddinExpress.Addins.Common.XL.EAdxExcelUtilsException).ErrorCode == 3)
                {
                    AddinExpress.Addins.Common.MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else
                    throw;
            }
            catch (System.Exception)
            {
                e.Cancel = true;
                throw;
            }
        }

        private void pcMain_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {
        }

        private void RangeInputbox_ButtonClick(object sender,
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraEditors.ButtonEdit RangeInputbox = sender as DevExpress.XtraEditors.ButtonEdit;
            string rangeAddr = string.Empty;
            string instructionString = string.Empty;
            bool AllowColumns = false;
            bool IgnoreEmptySelections = true;

            rangeAddr = RangeInputbox.Text;
            if (RangeInputbox == edFirstRange)
            {
                instructionString = "Select the Master Table." + "\n" + "It should contain one block of contiguous cells" + " and at least two rows.";
                AllowColumns = false;
                IgnoreEmptySelections = true;
            }
            else if (RangeInputbox == edSecondRange)
            {
                instructionString = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";
                AllowColumns = false;
                IgnoreEmptySelections = false;
            }

            Excel.Range autoRange = null;
            try
            {
                if (ShowRangeSelectDialog(ref rangeAddr, RangeInputbox, instructionString, AllowColumns, IgnoreEmptySelections))
                {
                    if (RangeInputbox == edFirstRange || RangeInputbox == edSecondRange)
                    {
                        autoRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(rangeAddr);
                        autoRange = AutoExpandRange(autoRange);
                        AddinExpress.Addins.Common.XL.adxRangeUtils.RangeSelect(autoRange);
                        RangeInputbox.Text = autoRange.get_AddressLocal(true, true, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ReferenceStyle, AllowColumns, System.Type.Missing);
                    }
                    else
                        RangeInputbox.Text = rangeAddr;
                    RangeInputbox.SelectAll();
                }
            }
            catch (AddinExpress.Addins.Common.XL.EAdxExcelAddinException exc)
            {
                if (exc is AddinExpress.Addins.Common.XL.EAdxExcelAddinWarning)
                {
                    AddinExpress.Addins.Common.MessageBoxHtml.Show(exc.Message, "Merge Tables Wizard for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (exc is AddinExpress.Addins.Common.XL.EAdxExcelUtilsException && (exc as AddinExpress.Addins.Common.XL.EAdxExcelUtilsException).ErrorCode == 3)
                {
                    AddinExpress.Addins.Common.MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else
                    throw;
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(autoRange);
                autoRange = null;
            }
        }

        private void trSecondRange_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
                return;

            Excel.Workbooks books = null;
            Excel.Workbook activeBook = null;
            Excel.Sheets sheets = null;
            Excel.Worksheet activeSheet = null;
            object SelectedRangeObj = null;

            try
            {
                switch (e.Node.Level)
                {
                    case 0:
                        books = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Workbooks;
                        activeBook = books[e.Node.GetValue(sheetsTreeColumn)];
                        activeSheet = (activeBook as Excel._Workbook).ActiveSheet as Excel.Worksheet;
                        (activeBook as Excel._Workbook).Activate();
                        ActionProcess.SecondSource.RangeSheet = activeSheet;
                        break;
                    case 1:
                        books = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Workbooks;
                        activeBook = books[e.Node.ParentNode.GetValue(sheetsTreeColumn)];
                        sheets = (activeBook as Excel._Workbook).Worksheets;
                        activeSheet = sheets[e.Node.GetValue(sheetsTreeColumn)] as Excel.Worksheet;
                        AddinExpress.Addins.Common.XL.adxWorksheetUtils.Activate(activeSheet);
                        ActionProcess.SecondSource.RangeSheet = activeSheet;
                        break;
                }

                if (string.IsNullOrEmpty(edSecondRange.Text) || ActionProcess.SecondSource.RangeSheet == null || ActionProcess.FirstSource.RangeSheet == null || !AddinExpress.Addins.Common.XL.adxWorksheetUtils.SameWorksheet(ActionProcess.SecondSource.RangeSheet, ActionProcess.FirstSource.RangeSheet))
                {
                    SelectedRangeObj = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Selection;
                    if (SelectedRangeObj is Excel.Range)
                    {
                        Excel.Range r1 = SelectedRangeObj as Excel.Range;
                        Excel.Range r2 = null;
                        try
                        {
                            r2 = AutoExpandRange(r1);
                            AddinExpress.Addins.Common.XL.adxRangeUtils.RangeSelect(r2);
                            edSecondRange.Text = r2.get_AddressLocal(true, true, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ReferenceStyle, false, System.Type.Missing);
                        }
                        finally
                        {
                            AddinExpress.Addins.Common.adxUtils.ReleaseComObject(r2);
                            r2 = null;
                            AddinExpress.Addins.Common.adxUtils.ReleaseComObject(r1);
                            r1 = null;
                        }
                    }
                    else
                        edSecondRange.Text = string.Empty;
                }
            }
            finally
            {
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(sheets);
                sheets = null;
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(activeBook);
                activeBook = null;
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(books);
                books = null;
            }
        }

        private void cbRangeHasHeader_CheckedChanged(object sender, System.EventArgs e)
        {
            if (sender == cbFirstRangeHasHeader)
            {
                ActionProcess.FirstSource.HasHeaderRow = cbFirstRangeHasHeader.Checked;
                AddinExpress.Addins.Common.XL.adxRangeUtils.RangeSelect(ActionProcess.FirstSource.DataRange);
            }
            else if (sender == cbSecondRangeHasHeader)
            {
                ActionProcess.SecondSource.HasHeaderRow = cbSecondRangeHasHeader.Checked;
            }
        }
        private void btnSelectAllColumns_Click(object sender, System.EventArgs e)
        {
            SetAllKeyColumnsCheckedState(false);
        }
        private static void DrawRowFocusRecatngle(DevExpress.XtraTreeList.TreeList treeList, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            if (treeList.FocusedNode != e.Node || !treeList.Focused)
                return;

            System.Drawing.Graphics grfx = e.Graphics;
            System.Drawing.Rectangle selRect = e.Bounds;
            treeList.Painter.DefaultPaintHelper.DrawNodeCell(e);
            System.Drawing.Drawing2D.HatchBrush br = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor);
            if (e.Column.VisibleIndex == 0 && !treeList.OptionsView.ShowCheckBoxes)
                grfx.FillRectangle(br, new System.Drawing.Rectangle(selRect.X, selRect.Y, 1, selRect.Height));
            if (e.Column.VisibleIndex == treeList.Columns.Count - 1)
                grfx.FillRectangle(br, new System.Drawing.Rectangle(selRect.Right - 1, selRect.Y, 1, selRect.Height));

            grfx.FillRectangle(br, new System.Drawing.Rectangle(selRect.X, selRect.Y, selRect.Width + 1, 1));
            grfx.FillRectangle(br, new System.Drawing.Rectangle(selRect.X, selRect.Bottom - 1, selRect.Width + 1, 1));
        }
        private void tblKeyColumns_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList tl = sender as DevExpress.XtraTreeList.TreeList;
            if (tl.FocusedNode == e.Node && tl.Focused)
            {
                DrawRowFocusRecatngle(tl, e);
                e.Handled = true;
            }
        }
        private void tblDisplayColumnsRange2_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (e.Node == null)
                return;

            if (e.Column == colActionChecked)
            {
                bool isChecked = !((bool)(e.Node.GetValue(colActionChecked)));
                SetColumnCheckedRange2(e.Node, isChecked, false);
                RefreshRange2CountLabels();
                if (isChecked)
                {
                    ShowColumnComboboxPopup(colActionActionType);
                }
            }
            else if (e.Column == colCheckboxColumnCTR)
            {
                bool isChecked = !((bool)(e.Node.GetValue(colCheckboxColumnCTR)));
                SetColumnCheckedRange1(e.Node, isChecked);
                RefreshRange1CountLabels();

                if (isChecked)
                {
                    ShowColumnComboboxPopup(colSecondRangeColumnCTR);
                }
            }
        }
        private void ShowColumnComboboxPopup(DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn)
        {
            DevExpress.XtraTreeList.TreeList xTL = treeListColumn.TreeList;
            xTL.FocusedColumn = treeListColumn;
            xTL.ShowEditor();
            DevExpress.XtraEditors.ComboBoxEdit cb = xTL.ActiveEditor as DevExpress.XtraEditors.ComboBoxEdit;
            if (cb != null)
            {
                cb.ShowPopup();
            }
        }
        private void ActionProcess_ProcessRows(AddinExpress.AddIns.XLMergeTables.Actions.ActionProcess Sender)
        {
            lblRowsCount.Text = Sender.FirstSource.ProcessedRowsCount.ToString();
        }
        private void ActionProcess_AfterFinish(AddinExpress.AddIns.XLMergeTables.Actions.ActionProcess Sender, bool Success)
        {
            System.Windows.Forms.Application.DoEvents();
            this.Cursor = System.Windows.Forms.Cursors.Default;

            if (Success)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                btnStop.Text = "&Close";
                btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                this.CancelButton = btnStop;
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
        private void ActionProcess_BeforeStart(AddinExpress.AddIns.XLMergeTables.Actions.ActionProcess Sender)
        {
            System.Windows.Forms.Application.DoEvents();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            this.KeyPreview = false;

            lblFinishHeader.Text = "Processing...";
            lblFinishMessage.Text = "To stop searching, click \"Stop\".";
            lblRowsCountLabel.Visible = true;
            lblRowsCount.Visible = true;
            lblRowsCount.Text = 0.ToString();
        }
        private void SourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            tblKeyColumns.BeginUnboundLoad();
            try
            {
                if (!AOnlyRefreshText || tblKeyColumns.Nodes.Count <= 0)
                {
                    tblKeyColumns.Nodes.Clear();
                    for (int i = 0; i < ActionProcess.FirstSource.RangeColumns.Count; i++)
                    {
                        tblKeyColumns.AppendNode(new object[] { false, ActionProcess.FirstSource.RangeColumns[i], string.Empty }, -1);
                    }
                }

                Excel.Range rangeCell = null;
                for (int i = 0, j = 0; i < ActionProcess.FirstSource.RangeColumns.Count; i++)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode treeNode = tblKeyColumns.Nodes[i];
                    rangeCell = ((Excel.Range)ActionProcess.FirstSource.DataRange.Cells[1, ++j]);
                    treeNode.SetValue(colFirstRangeRowContentCTR, rangeCell.Text);
                    AddinExpress.Addins.Common.adxUtils.ReleaseComObject(rangeCell);
                }
            }
            finally
            {
                tblKeyColumns.EndUnboundLoad();
            }
            if (AOnlyRefreshText)
                tblDisplayColumnsRange2.Refresh();
        }
    }
}
