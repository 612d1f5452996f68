/*
 * Handles the wizard page where each column of the second range is listed in a tree and given an
 * action, along with the updated-values color picker, the option check boxes and the help, about
 * and support buttons. When the second source's columns arrive, the column tree and the
 * second-range combo box are rebuilt from ActionProcess.SecondSource.RangeColumns. Rows whose
 * action is MatchWith count as disabled: gray text, a disabled check box, disabled combo editors
 * and no editing while focused. Picking from a drop-down writes into the focused node, checks the
 * row and refreshes the count labels, and check boxes copy their state into Options.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Registrator;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.ViewInfo;
using AddinExpress.AddIns.XLMergeTables.Actions;
using AddinExpress.AddIns.XLMergeTables.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLMergeTables.Forms {
    internal partial class mtwWizard : XtraForm { 


        /// <summary>
        /// With AOnlyRefreshText only the key-columns tree repaints; otherwise the display tree and
        /// the combo box are both rebuilt from the same column list, so they show the same columns
        /// in the same order.
        /// </summary>
        private void SecondSourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText) {        
            if (AOnlyRefreshText) {
                tblKeyColumns.Refresh();                    
            } else {
                // The finally makes sure EndUnboundLoad runs even if reading the source columns
                // throws, so the tree is not left in unbound-load mode.
                tblDisplayColumnsRange2.BeginUnboundLoad();
                DevExpress.XtraEditors.Controls.ComboBoxItemCollection comboItems = null;
                try {
                    if (!AOnlyRefreshText || tblDisplayColumnsRange2.Nodes.Count <= 0) {
                        tblDisplayColumnsRange2.Nodes.Clear();
                        for (int i = 0; i < ActionProcess.SecondSource.RangeColumns.Count; i++) {
                            // Each new root-level row (parent -1) starts unchecked, holds the
                            // column item in its second cell and has no value in the last two
                            // cells.
                            tblDisplayColumnsRange2.AppendNode(new object[] {
                                                                   false,
                                                                   ActionProcess.SecondSource.RangeColumns[i],
                                                                   null,
                                                                   null
                            }, -1);
                        }
                    }
                }
                finally {
                    tblDisplayColumnsRange2.EndUnboundLoad();
                }                
                comboItems = secondRangeColumnsComboBox.Items;
                // Clearing and re-adding between BeginUpdate and EndUpdate updates the list once
                // instead of once per item.
                comboItems.BeginUpdate();
                try {
                    comboItems.Clear();
                    foreach (xlColumnListItem xlColumnListItem in ActionProcess.SecondSource.RangeColumns)  {
                        comboItems.Add(xlColumnListItem);
                    }
                }
                finally {
                    comboItems.EndUpdate();
                }
            }            
        }
        private struct RangeRec {
            public Excel.Range Range { get; set; }
            public string RangeAddress { get; set; }
        }

        /// <summary>
        /// Reads the colors from the workbook's own palette, so the picker shows that workbook's
        /// colors.
        /// </summary>
        private void FillPatternColors(Excel.Workbook workbook) {
            int iColor = 0;
            this.arrCellPatternColors.Clear();
            // The loop reads palette entries 1 to 56, so list position p maps to palette index p + 1.
            for (int i = 1; i <= 56; ++i) { // see Excel color table
                // The palette entry comes back as a boxed double, and is converted to an int OLE
                // color that ColorTranslator.FromOle turns into a Color.
                iColor = (int)(double)workbook.get_Colors(i);
                this.arrCellPatternColors.Add(ColorTranslator.FromOle(iColor));
            }
        }

        /// <summary>
        /// Depends on FillPatternColors having filled arrCellPatternColors; item order here is
        /// palette order.
        /// </summary>
        private void RefreshDuplicateColorsComboboxItems() {
            ComboBoxItemCollection items = cmbUpdatedValuesColor.Properties.Items;
            items.BeginUpdate();
            items.Clear();
            foreach (Color cellPatternColor in this.arrCellPatternColors) {
                items.Add(cellPatternColor);
            }
            items.EndUpdate();
            // Text color equal to background hides the item text, so the edit shows only a color
            // swatch.
            cmbUpdatedValuesColor.ForeColor = cmbUpdatedValuesColor.BackColor;
        }

        private void cmbUpdatedValuesColor_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit == null) return;
            comboBoxEdit.BackColor = (Color)comboBoxEdit.SelectedItem;
            comboBoxEdit.ForeColor = comboBoxEdit.BackColor;
            // Stored 1-based: choosing the first item (index 0) stores 1, the first palette entry
            // read in FillPatternColors.
            Options.UpdatedValuesColorIndex = comboBoxEdit.SelectedIndex + 1;
        }

        private void cmbUpdatedValuesColor_DrawItem(object sender, ListBoxDrawItemEventArgs e) {
            if (e.Index < 0) return;            
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;            
            rect.Offset(5, 2);
            // For a 100 by 20 item the swatch starts 5 px right and 2 px down and is 89 by 15; the
            // extra minus one allows for DrawRectangle drawing one pixel past the width and
            // height, so the border stays inside the item.
            rect.Size = new Size(rect.Width - 10 - 1, rect.Height - 4 - 1);            
            Brush colorBrush = new SolidBrush((Color)e.Item);
            g.FillRectangle(colorBrush, rect);
            colorBrush.Dispose();
            Brush borderBrush = new SolidBrush(Color.Black);
            Pen borderPen = new Pen(borderBrush, 1);
            e.Graphics.DrawRectangle(borderPen, rect);
            borderPen.Dispose();
            borderBrush.Dispose();
            // The comparison is for exactly Selected, so a state that combines Selected with other
            // flags draws no focus frame.
            if (e.State == DrawItemState.Selected) {
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);
            }
            // Handled stops the default item painting, so only the swatch is shown.
            e.Handled = true;
        }

        private void secondRangeColumnsComboBox_CloseUp(object sender, CloseUpEventArgs e) {
            // Any close other than Cancel accepts the value; the value is written only when the
            // key-columns tree is editing the second-range column.
            e.AcceptValue = (e.CloseMode != PopupCloseMode.Cancel);
            if (e.AcceptValue && (tblKeyColumns.FocusedColumn == colSecondRangeColumnCTR)) {
                TreeListNode node = tblKeyColumns.FocusedNode;
                node.SetValue(tblKeyColumns.FocusedColumn, e.Value);
                // Picking a real column for a row that is not yet checked checks that row in range
                // 1 and refreshes its count labels; clearing to null leaves the check as it was.
                if ((e.Value != null) && !(bool)node.GetValue(colCheckboxColumnCTR)) {
                    SetColumnCheckedRange1(node, true);
                    RefreshRange1CountLabels();
                }
            }
        }

        private void mtwWizard_KeyDown(object sender, KeyEventArgs e) {
        }

        private void mtwWizard_FormClosing(object sender, FormClosingEventArgs e) {
        }

        private void cmbShowRowsByType_EditValueChanged(object sender, EventArgs e) {
            // Filtering is on only while FilterNodes runs, so every node is checked once against
            // the new choice and filtering stays off at other times.
            tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = true;
            tblDisplayColumnsRange2.FilterNodes();
            tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = false;                        
        }

        private void tblDisplayColumnsRange2_FilterNode(object sender, FilterNodeEventArgs e) {
            // Index 1 shows only AddToTheEnd rows, index 2 only UpdateValuesIn rows, any other
            // index shows all rows; with index 2 a MatchWith row gives true and false, so it is
            // hidden.
            e.Node.Visible = ((cmbShowRowsByType.SelectedIndex != 1) || (ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.AddToTheEnd)
                          && ((cmbShowRowsByType.SelectedIndex != 2) || (ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn);
            e.Handled = true;
        }

        private void btnSelectAllRange2_Click(object sender, EventArgs e) {
            // One handler serves both buttons, told apart by sender; any other sender does
            // nothing.
            if (sender == btnSelectAllRange2) {
                SetAllDisplayColumnsCheckedRange2(true);
            } else if(sender == btnClearAllRange2){
                SetAllDisplayColumnsCheckedRange2(false);
            }
        }

        private void mtwWizard_Load(object sender, EventArgs e) {

        }

        private void tblDisplayColumnsRange2_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e) {
            
        }

        private bool tblDisplayColumnsRange2_IsNodeEnabled(TreeListNode node) {
            // disables "Matching" rows
            return ((ColumnActionType)node.GetValue(colActionActionType) != ColumnActionType.MatchWith);
        }

        /// <summary>
        /// Only disabled rows are restyled, with a separate text color when focused; enabled rows
        /// keep the default look.
        /// </summary>
        private void tblDisplayColumnsRange2_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e) {
            if (e.Node == null) return;
            if (!tblDisplayColumnsRange2_IsNodeEnabled(e.Node)) {
                if (e.Node.Focused) {
                    e.Appearance.ForeColor = this.disabledSelectedCellTextForeColor;
                } else {
                    e.Appearance.ForeColor = this.disabledCellTextForeColor;
                }
            }
        }

        private void tblDisplayColumnsRange2_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e) {
            CheckEditViewInfo checkEditViewInfo;
            // Only the drawing state of the check box is made disabled; the stored checked value
            // is not changed.
            if ((e.Column == this.colActionChecked) && !tblDisplayColumnsRange2_IsNodeEnabled(e.Node)) {                
                checkEditViewInfo = e.EditViewInfo as CheckEditViewInfo;
                if (checkEditViewInfo != null) {
                    checkEditViewInfo.CheckInfo.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
                }
            }
            TreeList treeList = sender as TreeList;
            // For the focused row of a focused tree the row focus frame is drawn instead and
            // Handled skips the default cell drawing, for every cell of that row.
            if (treeList.FocusedNode == e.Node && treeList.Focused) {
                DrawRowFocusRecatngle(treeList, e);                
                e.Handled = true;
            }
        }

        private void tblDisplayColumnsRange2_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e) {
            // The master-column cell gets the first range's column list only when the action is
            // neither AddToTheEnd nor MatchWith; other columns keep their default editor.
            if (e.Column == this.colActionMasterColumn) {
                if ((ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.AddToTheEnd) {
                    e.RepositoryItem = this.DisabledRepositoryItemComboBox;
                    return;
                }
                if ((ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.MatchWith) {
                    e.RepositoryItem = this.DisabledRepositoryItemComboBox;
                    return;
                }
                e.RepositoryItem = this.firstRangeRepositoryItemComboBox;
                return;
            } else if(e.Column == this.colActionActionType) {
                if (tblDisplayColumnsRange2_IsNodeEnabled(e.Node)) {
                    e.RepositoryItem = this.ActionTypeRepositoryItemComboBox;
                    return;
                }
                e.RepositoryItem = this.DisabledRepositoryItemComboBox;
                return;
            }
        }

        /// <summary>
        /// OptionsBehavior.Editable applies to the whole tree, so it is switched on every focus
        /// change: moving onto a MatchWith row locks editing and moving off unlocks it.
        /// </summary>
        private void tblDisplayColumnsRange2_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            if (e.Node == null) return;
            if (!tblDisplayColumnsRange2_IsNodeEnabled(e.Node)) {
                e.Node.TreeList.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedRow;
                e.Node.TreeList.OptionsBehavior.Editable = false;
            } else {
                e.Node.TreeList.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                e.Node.TreeList.OptionsBehavior.Editable = true;
            }
        }

        /// <summary>
        /// Serves both drop-downs of the display tree, told apart by the focused column.
        /// </summary>
        private void ActionTypeRepositoryItemComboBox_CloseUp(object sender, CloseUpEventArgs e) {
            e.AcceptValue = (e.CloseMode != PopupCloseMode.Cancel);
            if (!e.AcceptValue) return;
            if (tblDisplayColumnsRange2.FocusedColumn == this.colActionActionType) {
                TreeListNode node = tblDisplayColumnsRange2.FocusedNode;
                ColumnActionType actionType = (ColumnActionType)e.Value;
                node.SetValue(colActionActionType, actionType);                                
                // Any accepted action checks the row and refreshes the counts.
                SetColumnCheckedRange2(node, true, true);
                RefreshRange2CountLabels();
                if (actionType == ColumnActionType.UpdateValuesIn) {
                    // UpdateValuesIn needs a master column, so its list opens at once; AddToTheEnd
                    // clears any master column left from an earlier choice.
                    ShowColumnComboboxPopup(this.colActionMasterColumn);
                } else if (actionType == ColumnActionType.AddToTheEnd) {
                    node.SetValue(colActionMasterColumn, null);                    
                }
            } else if (tblDisplayColumnsRange2.FocusedColumn == this.colActionMasterColumn) {
                TreeListNode node = tblDisplayColumnsRange2.FocusedNode;                
                node.SetValue(colActionMasterColumn, e.Value);
                // Picking a master column checks the row only when no action is set and the row is
                // unchecked.
                if ((node.GetValue(colActionActionType) == null) && !(bool)node.GetValue(colActionChecked)) {
                    SetColumnCheckedRange2(node, true, true);
                    RefreshRange2CountLabels();
                }
            }
        }

        /// <summary>
        /// These handlers copy each check box into Options as it changes, so Options follows the
        /// form without a separate save step.
        /// </summary>
        private void cbUpdateOnlyEmptyMasterTableValues_CheckedChanged(object sender, EventArgs e) {
            Options.UpdateOnlyEmptyMasterTableValues = this.cbUpdateOnlyEmptyMasterTableValues.Checked;
        }

        private void cbUpdateWithNonEmptyValues_CheckedChanged(object sender, EventArgs e) {
            Options.UpdateWithNonEmptyValues = this.cbUpdateWithNonEmptyValues.Checked;
        }

        private void cbClearColorOfNonUpdatedCells_CheckedChanged(object sender, EventArgs e) {
            Options.ClearColorOfNonUpdatedCells = this.cbClearColorOfNonUpdatedCells.Checked;
        }

        private void cbAddNewRows_CheckedChanged(object sender, EventArgs e) {
            Options.AddNewRowsToTheEnd = this.cbAddNewRows.Checked;
        }

        private void cbInsertUpdateStatusColumn_CheckedChanged(object sender, EventArgs e) {
            Options.InsertUpdateStatusColumn = this.cbInsertUpdateStatusColumn.Checked;
        }

        private void cbChangeUpdatedValuesColor_CheckedChanged(object sender, EventArgs e) {
            Options.ChangeUpdatedValuesColor = this.cbChangeUpdatedValuesColor.Checked;
        }

        private void cmbUpdatedValuesColor_Popup(object sender, EventArgs e) {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            Control popUpWindow = ((DevExpress.Utils.Win.IPopupControl)comboBoxEdit).PopupWindow;
            // Width is set only when a popup window exists, and makes the list as wide as the
            // edit.
            if (popUpWindow != null) {
                popUpWindow.Width = comboBoxEdit.Size.Width;
            }
        }

        private void cmbUpdatedValuesColor_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e) {
            
        }

        /// <summary>
        /// Paints a selected item in the tree's focused-cell colors, with text inset 2 px at each
        /// side; unselected items return unhandled and keep the default drawing.
        /// </summary>
        private static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList) {
            if (e.State != DrawItemState.Selected) return;
            e.Cache.FillRectangle(new SolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
            Rectangle rectTxt = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), 
                               rectTxt, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        private void secondRangeColumnsComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e) {
            if (e.State != DrawItemState.Selected) return;
            DrawSelectedComboboxItem(e, this.tblKeyColumns);
        }

        private void btnAbout_ItemClick(object sender, ItemClickEventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo()) {
                // The info panels are refreshed with the same thread-info object after
                // ShowAboutForm returns, before the object is disposed.
                threadInfo.ShowAboutForm(false, pcMain.SelectedTabPage);
                UpdateInfoPanelsState(threadInfo);
            }
        }

        private void btnHelp_ItemClick(object sender, ItemClickEventArgs e) {
            ShowHelp();
        }

        private void btnSupport_ItemClick(object sender, ItemClickEventArgs e) {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
                System.Diagnostics.Process.Start(threadInfo.GenerateSupportMail("Merge Tables Wizard for Microsoft Excel"));
        }

        private void btnReg_ItemClick(object sender, ItemClickEventArgs e) {
            ActivateProduct();
        }

        private struct ColumnsCountInfo {
            public int TotalColumns;
            public int UpdatedColumns;
            public int AddedColumns;
        }
    }



}
