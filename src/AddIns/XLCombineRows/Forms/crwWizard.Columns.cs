/*
 * Handles the column tables of the wizard form. It fills the key-column tree from the source
 * range's columns and their first-row text, and it loads the workbook's colour palette. It also
 * runs the combine-columns table, where each row is checked and given a delimiter. Checking a row
 * opens its delimiter dropdown, and picking a delimiter for an unchecked row checks it. Both paths
 * call CombinedColumnsTable_SetChecked and then refresh the count labels. Toolbar handlers open
 * the about, help, support and activation actions.
 */
namespace AddinExpress.AddIns.XLCombineRows.Forms
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using DevExpress.XtraBars;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.ViewInfo;
  using DevExpress.XtraNavBar;
  using DevExpress.XtraTabbedMdi;
  using DevExpress.XtraTreeList;
  using DevExpress.XtraTreeList.Columns;
  using DevExpress.XtraTreeList.Nodes;
  using Excel = Microsoft.Office.Interop.Excel;
  using AddinExpress.AddIns.XLCombineRows.Actions;
  using AddinExpress.AddIns.XLCombineRows.Classes;
  using AddinExpress.Addins.Common;

  partial class crwWizard : XtraForm
  {
    private struct RangeRec
    {
      public Excel.Range Range { get; set; }
      public string RangeAddress { get; set; }
    }

    /// <summary>
    /// With AOnlyRefreshText true and nodes already present, the existing nodes and their check
    /// state are kept and only the name and text cells are rewritten. Otherwise the tree is rebuilt
    /// with one unchecked node per source column, and each node's tag is that column.
    /// </summary>
    void tblKeyColumns_Populate(bool AOnlyRefreshText) {
      tblKeyColumns.BeginUnboundLoad();
      try {
        int i;
        if (! (AOnlyRefreshText && (tblKeyColumns.Nodes.Count > 0))) {
          tblKeyColumns.Nodes.Clear();
          for (i = 0; i < ActionProcess.SourceSSR.RangeColumns.Count; i++) { tblKeyColumns.AppendNode(new object[] { false, String.Empty, String.Empty }, -1, ActionProcess.SourceSSR.RangeColumns[i]); }
        }

        // idxRow moves in step with idxCol and is passed as the column argument of Cells[1,
        // idxRow]. So node 0 shows the text of cell (1,1), node 1 shows cell (1,2), and so on
        // along the first data row.
        int idxCol = 0;
        int idxRow = 1;
        Excel.Range cell = null;
        while (idxCol < ActionProcess.SourceSSR.RangeColumns.Count) {
          TreeListNode node = tblKeyColumns.Nodes[idxCol];
          cell = ActionProcess.SourceSSR.DataRange.Cells[1, idxRow] as Excel.Range;
          node.SetValue(NamesColumnSSR, ActionProcess.SourceSSR.RangeColumns[idxCol].ColumnName);
          node.SetValue(FirstRangeRowContentSSR, cell.Text);
          // Each cell's COM reference is released inside the loop, so one Range wrapper per column
          // is not left waiting for collection.
          adxUtils.ReleaseComObject(cell);
          idxCol++;
          idxRow++;
        }
      } finally { tblKeyColumns.EndUnboundLoad(); }
    }

    /// <summary>
    /// Rebuilds arrCellPatternColors from palette entries 1 through 55 of the given workbook.
    /// </summary>
    private void FillPatternColors(Excel.Workbook workbook) {
      int rgbValue = 0;
      arrCellPatternColors.Clear();
      for (int i = 1; i < 56; i++) {
        // get_Colors returns a boxed double holding an OLE colour, so it is unboxed as double
        // before it is narrowed to int; ColorTranslator.FromOle then reads the value's byte order.
        rgbValue = (int)(double)workbook.get_Colors(i);
        arrCellPatternColors.Add(ColorTranslator.FromOle(rgbValue));
      }
    }

    private void crwWizard_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {}

    private void crwWizard_FormClosing(object sender, FormClosingEventArgs e) {}

    /// <summary>
    /// Focuses the column, opens its in-place editor and, if that editor is a combo box, drops its
    /// list down so the user can pick at once.
    /// </summary>
    private static void ShowColumnComboboxPopup(TreeListColumn treeListColumn) {
      TreeList tL = treeListColumn.TreeList;
      tL.FocusedColumn = treeListColumn;
      tL.ShowEditor();
      ComboBoxEdit cmb = tL.ActiveEditor as ComboBoxEdit;
      if (cmb != null)
        cmb.ShowPopup();
    }

    /// <summary>
    /// Owner-draws only the selected item, using the tree's focused-cell colours with the text
    /// inset 2 pixels. Setting Handled stops the default drawing, which still runs for unselected
    /// items.
    /// </summary>
    private static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList) {
      if (e.State != DrawItemState.Selected) return;
      e.Cache.FillRectangle(new SolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
      Rectangle r = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
      e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font,
        e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), r,
        e.Appearance.GetStringFormat());
      e.Handled = true;
    }


    /// <summary>
    /// The about form is shown for the current tab page, and the info panels are refreshed
    /// afterwards from the same thread-info object.
    /// </summary>
    private void btnAbout_ItemClick(object sender, ItemClickEventArgs e) {
      using (var thInfo = new AdxThreadInfo()) {
        thInfo.ShowAboutForm(false, pcMain.SelectedTabPage);
        UpdateInfoPanelsState(thInfo);
      }
    }

    private void btnHelp_ItemClick(object sender, ItemClickEventArgs e) {
      this.ShowHelp();
    }

    /// <summary>
    /// The string built for the product is passed to the shell through Process.Start.
    /// </summary>
    private void btnSupport_ItemClick(object sender, ItemClickEventArgs e) {
      using (var thInfo = new AdxThreadInfo()) {
        System.Diagnostics.Process.Start(thInfo.GenerateSupportMail("Combine Rows Wizard for Microsoft Excel"));
      }
    }

    private void btnReg_ItemClick(object sender, ItemClickEventArgs e) {
      this.ActivateProduct();
    }

    /// <summary>
    /// One handler serves both buttons; the sender decides whether every row is checked or cleared.
    /// </summary>
    private void btnSelectAllCombinedColumn_Click(object sender, EventArgs e) {
      if (sender == btnSelectAllCombinedColumn) {
        CombinedColumnsTable_SetAllColumnsChecked(true);
        return;
      }
      if (sender == btnClearAllCombinedColumn) {
        CombinedColumnsTable_SetAllColumnsChecked(false);
        return;
      }
    }

    private void tblCombineColumns_CellValueChanging(object sender, CellValueChangedEventArgs e) {
      if (e.Node == null) return;
      if (e.Column == colCombineColumnChecked) {
        // The new state is worked out by inverting the value stored in the node rather than read
        // from the event, so a click on a checked row gives false.
        bool value = !(bool)e.Node.GetValue(colCombineColumnChecked);
        CombinedColumnsTable_SetChecked(e.Node, value);
        CombinedColumnsTable_RefreshItemsCountLabels();
        // Opening the delimiter dropdown right after a row is checked asks the user to choose its
        // delimiter straight away.
        if (value)
          ShowColumnComboboxPopup(colCombineColumnDelimiter);
      }
    }

    /// <summary>
    /// The first entry of Consts.ValueDelimiters is used as the default.
    /// </summary>
    object tblCombineColumns_DefaultDelimiter { get { return Consts.ValueDelimiters[0]; } }

    private void DelimiterRepositoryItemComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e) {
      if (e.State != DrawItemState.Selected) return;
      DrawSelectedComboboxItem(e, tblCombineColumns);
    }
    private void DelimiterRepositoryItemComboBox_CloseUp(object sender, CloseUpEventArgs e) {
      // A cancelled close rejects the value; any other close mode accepts it.
      e.AcceptValue = e.CloseMode != PopupCloseMode.Cancel;
      if (e.AcceptValue && tblCombineColumns.FocusedColumn == colCombineColumnDelimiter) {
        TreeListNode node = tblCombineColumns.FocusedNode;
        node.SetValue(tblCombineColumns.FocusedColumn, e.Value);
        // The delimiter just applied is remembered as the last one used.
        tblCombineColumns_lastUsedDelimiter = node.GetValue(tblCombineColumns.FocusedColumn);
        // Choosing a non-null delimiter on an unchecked row checks that row, so a delimiter is
        // never set without its row also being counted.
        if (e.Value != null && !(bool)node.GetValue(colCombineColumnChecked)) {
          CombinedColumnsTable_SetChecked(node, true);
          CombinedColumnsTable_RefreshItemsCountLabels();
        }
      }
    }

    /// <summary>
    /// The update is ended in finally, so an enumerator that throws does not leave the item
    /// collection stuck in update mode.
    /// </summary>
    private void FillDelimiterTypeComboBox(ComboBoxItemCollection delimiterComboboxItems, IEnumerable<ValueDelimiter> values) {
      delimiterComboboxItems.BeginUpdate();
      try {
        delimiterComboboxItems.Clear();
        foreach (var v in values)
          delimiterComboboxItems.Add(v);
      } finally { delimiterComboboxItems.EndUpdate(); }
    }

    private void tblCombineColumns_ShownEditor(object sender, EventArgs e) {
      TreeList treeList = sender as TreeList;
      BaseEdit activeEditor = treeList.ActiveEditor;
      // Only the delimiter editor, and only while it holds focus, is set to the standard window
      // colours.
      if (treeList.FocusedColumn == colCombineColumnDelimiter
        && activeEditor != null && activeEditor.EditorContainsFocus) {
          activeEditor.BackColor = SystemColors.Window;
          activeEditor.ForeColor = SystemColors.WindowText;
      }
    }
  }
}
