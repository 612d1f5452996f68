using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;

namespace AddinExpress.AddIns.xlWorkbookManager {
  partial class ADXExcelTaskPane1 {
    #region Windows Form Designer generated code

    /// <summary>
    /// The template's header holds the dock control of the main bar (built in InitControls); its
    /// inner panel holds the tree of open workbooks and their sheets. Tree state images: 0 workbook,
    /// 1 worksheet, 2 macro sheet, 3 chart, 4 dialog sheet, 7 node being renamed.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADXExcelTaskPane1));
      this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate(this.components);
      this.Header = this.taskPaneTemplate1.HeaderPanel;
      this.Panel = this.taskPaneTemplate1.InnerPanel;
      this.headerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.trLeft = new DevExpress.XtraTreeList.TreeList();
      this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.imgListDis = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.trLeft)).BeginInit();
      this.taskPaneTemplate1.SuspendLayout();
      this.SuspendLayout();
      // 
      // taskPaneTemplate1
      // 
      this.taskPaneTemplate1.Dock = DockStyle.Fill;
      this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.headerBarDockControl);
      this.taskPaneTemplate1.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.taskPaneTemplate1.InnerPanel.Controls.Add(this.trLeft);
      this.taskPaneTemplate1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      this.taskPaneTemplate1.Name = "taskPaneTemplate1";
      this.taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Always;
      this.taskPaneTemplate1.ShowOptionsButton = BarItemVisibility.Never;
      this.taskPaneTemplate1.Size = new System.Drawing.Size(300, 600);
      this.taskPaneTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxAboutClick);
      this.taskPaneTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxHelpClick);
      this.taskPaneTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxSupportClick);
      this.taskPaneTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxActivateClick);
      this.taskPaneTemplate1.AdxLogoClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxLogoClick);
      // 
      // headerBarDockControl
      // 
      this.headerBarDockControl.CausesValidation = false;
      this.headerBarDockControl.Dock = DockStyle.Fill;
      this.headerBarDockControl.Name = "headerBarDockControl";
      // 
      // barDockControlTop..Right: the bar manager's form dock places
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = DockStyle.Top;
      this.barDockControlTop.Size = new System.Drawing.Size(300, 0);
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = DockStyle.Bottom;
      this.barDockControlBottom.Size = new System.Drawing.Size(300, 0);
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = DockStyle.Left;
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 600);
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = DockStyle.Right;
      this.barDockControlRight.Size = new System.Drawing.Size(0, 600);
      // 
      // trLeft: one shown column (the names, edited in place), a hidden second one
      // 
      this.trLeft.AllowDrop = true;
      this.trLeft.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2});
      this.trLeft.Dock = DockStyle.Fill;
      this.trLeft.Name = "trLeft";
      this.trLeft.OptionsBehavior.DragNodes = true;
      this.trLeft.OptionsBehavior.ImmediateEditor = false;
      this.trLeft.OptionsSelection.MultiSelect = true;
      this.trLeft.OptionsView.ShowColumns = false;
      this.trLeft.OptionsView.ShowHorzLines = false;
      this.trLeft.OptionsView.ShowIndicator = false;
      this.trLeft.OptionsView.ShowVertLines = false;
      this.trLeft.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
      this.trLeft.StateImageList = this.imageList1;
      this.trLeft.TabIndex = 0;
      this.trLeft.MouseUp += new MouseEventHandler(this.trLeft_MouseUp);
      this.trLeft.MouseDown += new MouseEventHandler(this.trLeft_MouseDown);
      this.trLeft.MouseClick += new MouseEventHandler(this.trLeft_MouseClick);
      this.trLeft.MouseDoubleClick += new MouseEventHandler(this.trLeft_MouseDoubleClick);
      this.trLeft.MouseMove += new MouseEventHandler(this.trLeft_MouseMove);
      this.trLeft.KeyDown += new KeyEventHandler(this.trLeft_KeyDown);
      this.trLeft.KeyUp += new KeyEventHandler(this.trLeft_KeyUp);
      this.trLeft.DragDrop += new DragEventHandler(this.trLeft_DragDrop);
      this.trLeft.DragOver += new DragEventHandler(this.trLeft_DragOver);
      this.trLeft.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(this.trLeft_CalcNodeDragImageIndex);
      this.trLeft.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.trLeft_CustomDrawNodeCell);
      this.trLeft.CustomDrawNodeIndent += new CustomDrawNodeIndentEventHandler(this.trLeft_CustomDrawNodeIndent);
      this.trLeft.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.trLeft_FocusedNodeChanged);
      this.trLeft.SelectionChanged += new System.EventHandler(this.trLeft_SelectionChanged);
      this.trLeft.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.trLeft_ShowingEditor);
      this.trLeft.ShownEditor += new System.EventHandler(this.trLeft_ShownEditor);
      this.trLeft.HiddenEditor += new System.EventHandler(this.trLeft_HiddenEditor);
      this.trLeft.CellValueChanged += new CellValueChangedEventHandler(this.trLeft_CellValueChanged);
      // 
      // treeListColumn1
      // 
      this.treeListColumn1.Caption = "Worksheets tree";
      this.treeListColumn1.ColumnEdit = this.repositoryItemTextEdit1;
      this.treeListColumn1.FieldName = "Worksheets tree";
      this.treeListColumn1.Name = "treeListColumn1";
      this.treeListColumn1.Visible = true;
      this.treeListColumn1.VisibleIndex = 0;
      // 
      // treeListColumn2
      // 
      this.treeListColumn2.Caption = "treeListColumn2";
      this.treeListColumn2.FieldName = "treeListColumn2";
      this.treeListColumn2.Name = "treeListColumn2";
      // 
      // repositoryItemTextEdit1
      // 
      this.repositoryItemTextEdit1.AutoHeight = false;
      this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      this.repositoryItemTextEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemTextEdit1_EditValueChanged);
      // 
      // imageList1: the tree's state images
      // 
      this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // imageList2: the bar items' images
      // 
      this.imageList2.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // imgListDis
      // 
      this.imgListDis.ImageSize = new System.Drawing.Size(16, 16);
      this.imgListDis.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // ADXExcelTaskPane1
      // 
      this.ClientSize = new System.Drawing.Size(300, 600);
      this.Controls.Add(this.taskPaneTemplate1);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "ADXExcelTaskPane1";
      this.Text = "Workbook Manager";
      this.Load += new System.EventHandler(this.ADXExcelTaskPane1_Load);
      this.Shown += new System.EventHandler(this.ADXExcelTaskPane1_Shown);
      this.Activated += new System.EventHandler(this.ADXExcelTaskPane1_Activated);
      this.Deactivate += new System.EventHandler(this.ADXExcelTaskPane1_Deactivate);
      this.VisibleChanged += new System.EventHandler(this.ADXExcelTaskPane1_VisibleChanged);
      this.ADXBeforeTaskPaneShow += new AddinExpress.XL.ADXBeforeTaskPaneShowEventHandler(this.ADXExcelTaskPane1_ADXBeforeTaskPaneShow);
      this.ADXAfterTaskPaneShow += new AddinExpress.XL.ADXAfterTaskPaneShowEventHandler(this.ADXExcelTaskPane1_ADXAfterTaskPaneShow);
      this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.ADXExcelTaskPane1_ADXAfterTaskPaneHide);
      this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.ADXExcelTaskPane1_ADXCloseButtonClick);
      this.ADXBeforeCellEdit += new AddinExpress.XL.ADXBeforeCellEditEventHandler(this.ADXExcelTaskPane1_ADXBeforeCellEdit);
      this.ADXAfterCellEdit += new AddinExpress.XL.ADXAfterCellEditEventHandler(this.ADXExcelTaskPane1_ADXAfterCellEdit);
      this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.ADXExcelTaskPane1_ADXSplitterMove);
      this.ADXKeyFilter += new AddinExpress.XL.ADXKeyFilterEventHandler(this.ADXExcelTaskPane1_ADXKeyFilter);
      ((System.ComponentModel.ISupportInitialize)(this.trLeft)).EndInit();
      this.taskPaneTemplate1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
