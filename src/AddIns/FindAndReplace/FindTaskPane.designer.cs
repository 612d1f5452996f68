using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace AddinExpress.AddIns.FindAndReplace {
  public partial class FindTaskPane : ADXExcelTaskPane
  {
    private IContainer components;
    private FindPanel findPanel;

    public FindTaskPane()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void FindTaskPane_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
    {
        if (findPanel == null)
        {
            findPanel = new FindPanel(this.ExcelAppObj as Excel._Application);
            findPanel.Parent = this;            
            findPanel.Dock = DockStyle.Fill;
            findPanel.Size = this.ClientSize;
        }
        findPanel.SettingsLoad();
    }
    private void FindTaskPane_Resize(object sender, EventArgs e)
    {
    }

    private void FindTaskPane_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
    {
        if (findPanel != null)
            findPanel.SettingsSave();
    }
    const int WM_MOUSEWHEEL = 0x020A;
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WM_MOUSEWHEEL)
        {
            m.Result = IntPtr.Zero;
        }
        else
            base.WndProc(ref m);
    }

    private void FindTaskPane_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
    {
        Size newSize = e.NewRegionSize;
        float minWidth = 300f / this.AutoScaleFactor.Width;
        if (newSize.Width < minWidth)
        {
            if (this.Width - e.NewRegionSize.Width > 0)
                e.Cancel = true;
        }
    }

    internal void UpdateExcelContent()
    {
        findPanel.BuildSearchInTree();
    }

    internal void SyncTreeSelection(string AWorkBookName, string AWorkSheetName)
    {
        findPanel.SyncronizeSearchTreeSelection(AWorkBookName, AWorkSheetName);
    }

    private void FindTaskPane_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
    {
        AddinModule.CurrentInstance.ChangeButtonsState(false);
    }

    private void FindTaskPane_Activated(object sender, EventArgs e)
    {
        findPanel.InitializeControls();
        UpdateExcelContent();
    }

    private void FindTaskPane_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
    {
        findPanel.EnableControl(findPanel, false);
        
    }

    private void FindTaskPane_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
    {
        findPanel.EnableControl(findPanel, true);
    }

    private void FindTaskPane_Load(object sender, EventArgs e)
    {
        AddinModule.CurrentInstance.ChangeSkinStyle(AddinModule.CurrentInstance.OfficeColorScheme);
    }
  }
}
