namespace AddinExpress.AddIns.XLDupRemover.Forms
{
    internal partial class xdrWizard : DevExpress.XtraEditors.XtraForm
    {
        private void secondRangeColumnsComboBox_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            e.AcceptValue = !(e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Cancel);
            if (e.AcceptValue && tblKeyColumnsCTR.FocusedColumn == this.colSecondRangeColumnCTR) {
                DevExpress.XtraTreeList.Nodes.TreeListNode nd = tblKeyColumnsCTR.FocusedNode;
                nd.SetValue(tblKeyColumnsCTR.FocusedColumn, e.Value);
                if (e.Value != null && !((bool)nd.GetValue(this.colCheckboxColumnCTR))) {
                    SetColumnCheckedCTR(nd, true);
                    RefreshItemsCountLabelsCTR();
                }
            }
        }
        private void xdrWizard_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }
        private void xdrWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Options.Save();
        }
        #region Combobox draw

        private static void DrawSelectedComboboxItem(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e, DevExpress.XtraTreeList.TreeList treeList)
        {
            if (e.State != System.Windows.Forms.DrawItemState.Selected)
                return;
            e.Cache.FillRectangle(new System.Drawing.SolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), r, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        private void secondRangeColumnsComboBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            if (e.State != System.Windows.Forms.DrawItemState.Selected)
                return;
            DrawSelectedComboboxItem(e, this.tblKeyColumnsCTR);
        }

        #endregion

        #region Common Buttons
        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo adxThI = new AdxThreadInfo()) { adxThI.ShowAboutForm(false, pcMain.SelectedTabPage); UpdateInfoPanelsState(adxThI); }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowHelp();
        }

        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo adxThI = new AdxThreadInfo()) System.Diagnostics.Process.Start(adxThI.GenerateSupportMail("Duplicate Remover for Microsoft Excel"));
        }
        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActivateProduct();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
