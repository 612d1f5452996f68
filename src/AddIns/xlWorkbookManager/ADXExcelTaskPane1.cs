/*
 * Shows Excel's open workbooks as root nodes and their sheets as child nodes in a tree inside a
 * task pane, with a toolbar, drop-down menus and a context menu for creating, opening, saving,
 * renaming, closing, deleting, hiding, sorting, copying and moving. GetAppContents rebuilds the
 * tree from the Excel object model. The action handlers then work on the selected or focused
 * nodes, finding each workbook and sheet in Excel by the node's text, with GetNodeSheetName
 * stripping the " [Hidden]" or " [VeryHidden]" suffix. A sheet node's Tag holds the Hidden or
 * HiddenVery marker object, which drives the menu enabling, the drawing, renaming and moves.
 * Handlers that change Excel usually turn ScreenUpdating off, detach the tree's or the add-in's
 * event handlers, and set dosort, then undo all of that in finally blocks. They release the COM
 * objects they fetch through adxUtils.ReleaseComObject.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.Extensions;
using AddinExpress.XL;
using AddinExpress.MSO;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.Common.Views;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlWorkbookManager;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Common.Controls;
using AddinExpress.AddIns.Common.Data;
using AddinExpress.AddIns.Common.Security;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using DevExpress.Skins;

namespace AddinExpress.AddIns.xlWorkbookManager {
  /// <summary>
  ///  ADX C# Excel task pane class (subclassed from ADXExcelTaskPane).
  /// </summary>
  public partial class ADXExcelTaskPane1 : AddinExpress.XL.ADXExcelTaskPane {

    #region Designer generated code
    /// <summary>
    /// Reads always come from AddinModule.CurrentInstance. A value given to the setter is stored in
    /// FAddin, which the getter does not use.
    /// </summary>
    public AddinModule AddIn {
      get { return AddinModule.CurrentInstance; }
      set { this.FAddin = value; }
    }

    private AddinModule FAddin;
    
    private PanelControl Header;

    private PanelControl Panel;

    private TaskPaneTemplate taskPaneTemplate1;

    /// <summary>
    /// Column 0 holds the displayed name: the workbook name for root nodes and the sheet name plus
    /// any hidden suffix for child nodes. Sort_Click briefly adds a column at index 2 to hold the
    /// sort key, and GetWorkBookProperties writes to index 3.
    /// </summary>
    public TreeList trLeft;

    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;

    private System.Windows.Forms.ImageList imageList1;

    private ImageList imageList2;
    /// <summary>
    /// imageList2 becomes the bar manager's image list in InitControls, so the ImageIndex values
    /// set on bar items index into it.
    /// </summary>
    private ImageList imgListDis;

    /// <summary>
    /// Host control for the standalone "Main menu" bar built in InitControls.
    /// </summary>
    private DevExpress.XtraBars.StandaloneBarDockControl headerBarDockControl;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
    private System.ComponentModel.IContainer components;

    private DevExpress.XtraBars.BarButtonItem miNewWBook;
    private DevExpress.XtraBars.BarButtonItem miWSheet;
    private DevExpress.XtraBars.BarButtonItem miChart;
    private DevExpress.XtraBars.BarButtonItem miMacros;
    private DevExpress.XtraBars.BarButtonItem miMacrosInt;
    private DevExpress.XtraBars.BarButtonItem miDialog;
    private DevExpress.XtraBars.BarButtonItem barBtn1;
    private DevExpress.XtraBars.BarButtonItem saveAsExecute;
    public DevExpress.XtraBars.BarButtonItem barBtSortAZ;
    public DevExpress.XtraBars.BarButtonItem barBtSortZA;
    private DevExpress.XtraBars.BarButtonItem barBtnPageSetup;
    private DevExpress.XtraBars.BarButtonItem barBtnPrint;
    public DevExpress.XtraBars.BarButtonItem barBtRename;
    public DevExpress.XtraBars.BarButtonItem barBtDelete;
    public DevExpress.XtraBars.BarButtonItem barBtDeleteClose;
    public DevExpress.XtraBars.BarButtonItem barBtCollapse;
    public DevExpress.XtraBars.BarButtonItem barBtExpand;
    private DevExpress.XtraBars.BarButtonItem barButtonItem7;
    private DevExpress.XtraBars.BarButtonItem barButtonItem8;
    private DevExpress.XtraBars.BarButtonItem barBtVeryHidden;
    private DevExpress.XtraBars.BarButtonItem barBtnCloseWbook;
    public DevExpress.XtraBars.BarButtonItem barBtOpen;
    public DevExpress.XtraBars.BarButtonItem barBtNew;
    public DevExpress.XtraBars.BarButtonItem barBtSave;
    private DevExpress.XtraBars.BarButtonItem barBtRefresh;
    private DevExpress.XtraBars.BarSubItem barSubItem1;
    private DevExpress.XtraBars.BarButtonItem barBtnCopySheet;
    private DevExpress.XtraBars.PopupMenu mnuPopup;
    private DevExpress.XtraBars.PopupMenu mnuOpen;
    private DevExpress.XtraBars.PopupMenu mnuSave;
    private DevExpress.XtraBars.PopupMenu mnuNew;
    /// <summary>
    /// Created in ControlsBarMenu and used there to load the Glyph and GlyphDisabled images of the
    /// toolbar buttons.
    /// </summary>
    private System.ComponentModel.ComponentResourceManager resourcesBar;

    /// <summary>
    /// Win32 EnableWindow, used to disable the tree's window while Excel is in cell edit mode and
    /// to enable it again afterwards.
    /// </summary>
    [DllImport("user32.dll")]
    static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;

    #endregion

    /// <summary>
    /// The skin assembly is registered before InitializeComponent so that its skin is available
    /// when ChangeSkinStyle applies the Office color scheme. InitControls must run after
    /// InitializeComponent because it uses components, taskPaneTemplate1 and the dock controls that
    /// the designer creates.
    /// </summary>
    public ADXExcelTaskPane1() {
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      this.InitializeComponent();
      AddIn.ChangeSkinStyle(AddinModule.CurrentInstance.OfficeColorScheme);

      this.InitControls();


      // Calls the bar manager's non-public Activate method through reflection. The same call is
      // repeated when the pane is shown and after the message posted on activation, so that the
      // bars react to input in the pane.
      this.taskPaneTemplate1.addinBarManager.GetType().InvokeMember("Activate",
        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod
        | System.Reflection.BindingFlags.Instance, null, this.taskPaneTemplate1.addinBarManager, null);

      // Registry wrapper for the add-in's key. ADXExcelTaskPane1_ADXCloseButtonClick uses it to
      // record that the pane is no longer visible.
      Reg = new adxRegistry(AddIn.RegistryKey);

      ComponentResourceManager res = new ComponentResourceManager(typeof(ADXExcelTaskPane1));
      // The tree's drag images are replaced by a single image from the resources.
      // trLeft_CalcNodeDragImageIndex always picks index 0 when it shows an image, so this image
      // must stay at index 0.
      this.trLeft.Painter.NodeDragImages.Images.Clear();
      Image ImgNodeDrag = (Image)res.GetObject("arrow_for_Kim");
      this.trLeft.Painter.NodeDragImages.Images.Add(ImgNodeDrag);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every bar item and the four popup menus and sets their captions, images, shortcuts,
    /// tags and click handlers. The items are only linked into bars and menus afterwards in
    /// InitControls, so this method must run first.
    /// </summary>
    internal void ControlsBarMenu() {
      this.resourcesBar = new ComponentResourceManager(typeof(ADXExcelTaskPane1));
      this.miNewWBook = new DevExpress.XtraBars.BarButtonItem();
      this.miWSheet = new DevExpress.XtraBars.BarButtonItem();
      this.miChart = new DevExpress.XtraBars.BarButtonItem();
      this.miMacros = new DevExpress.XtraBars.BarButtonItem();
      this.miMacrosInt = new DevExpress.XtraBars.BarButtonItem();
      this.miDialog = new DevExpress.XtraBars.BarButtonItem();
      this.barBtn1 = new DevExpress.XtraBars.BarButtonItem();
      this.saveAsExecute = new DevExpress.XtraBars.BarButtonItem();
      this.barBtSortAZ = new DevExpress.XtraBars.BarButtonItem();
      this.barBtSortZA = new DevExpress.XtraBars.BarButtonItem();
      this.barBtnPageSetup = new DevExpress.XtraBars.BarButtonItem();
      this.barBtnPrint = new DevExpress.XtraBars.BarButtonItem();
      this.barBtRename = new DevExpress.XtraBars.BarButtonItem();
      this.barBtDelete = new DevExpress.XtraBars.BarButtonItem();
      this.barBtDeleteClose = new DevExpress.XtraBars.BarButtonItem();
      this.barBtCollapse = new DevExpress.XtraBars.BarButtonItem();
      this.barBtExpand = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
      this.barBtVeryHidden = new DevExpress.XtraBars.BarButtonItem();
      this.barBtnCloseWbook = new DevExpress.XtraBars.BarButtonItem();
      this.barBtOpen = new DevExpress.XtraBars.BarButtonItem();
      this.barBtNew = new DevExpress.XtraBars.BarButtonItem();
      this.barBtSave = new DevExpress.XtraBars.BarButtonItem();
      this.barBtRefresh = new DevExpress.XtraBars.BarButtonItem();
      this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
      this.barBtnCopySheet = new DevExpress.XtraBars.BarButtonItem();
      // The popup menus are added to the components container, so Dispose frees them along with
      // the other designer components.
      this.mnuPopup = new DevExpress.XtraBars.PopupMenu(this.components);
      this.mnuOpen = new DevExpress.XtraBars.PopupMenu(this.components);
      this.mnuSave = new DevExpress.XtraBars.PopupMenu(this.components);
      this.mnuNew = new DevExpress.XtraBars.PopupMenu(this.components);


      // 
      // miNewWBook
      // 
      this.miNewWBook.Caption = "New Workbook";
      this.miNewWBook.Id = 21;
      this.miNewWBook.ImageIndex = 9;
      // trLeft_KeyDown and ADXExcelTaskPane1_ADXKeyFilter compare keystrokes against
      // ItemShortcut.Key of this item and of several others. Changing a shortcut here also changes
      // which keys the tree handles directly and which keys it passes through.
      this.miNewWBook.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)))));
      this.miNewWBook.Name = "miNewWBook";
      this.miNewWBook.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miNewWBook_ItemClick);
      // 
      // miWSheet
      // 
      this.miWSheet.Caption = "Worksheet";
      this.miWSheet.Id = 23;
      this.miWSheet.ImageIndex = 10;
      this.miWSheet.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.W)))));
      this.miWSheet.Name = "miWSheet";
      // miSheet_ItemClick switches on Tag.ToString(). The values 200 to 204 on these items select
      // worksheet, chart, Excel 4 macro sheet, international macro sheet and dialog sheet in that
      // order.
      this.miWSheet.Tag = 200;
      this.miWSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSheet_ItemClick);
      // 
      // miChart
      // 
      this.miChart.Caption = "Chart";
      this.miChart.Id = 24;
      this.miChart.ImageIndex = 11;
      this.miChart.Name = "miChart";
      this.miChart.Tag = 201;
      this.miChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSheet_ItemClick);
      // 
      // miMacros
      // 
      this.miMacros.Caption = "Macros MS Excel 4.0";
      this.miMacros.Id = 25;
      this.miMacros.ImageIndex = 12;
      this.miMacros.Name = "miMacros";
      this.miMacros.Tag = 202;
      this.miMacros.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSheet_ItemClick);
      // 
      // miMacrosInt
      // 
      this.miMacrosInt.Caption = "Int. Macros Sheet";
      this.miMacrosInt.Id = 26;
      this.miMacrosInt.ImageIndex = 12;
      this.miMacrosInt.Name = "miMacrosInt";
      this.miMacrosInt.Tag = 203;
      this.miMacrosInt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSheet_ItemClick);
      // 
      // miDialog
      // 
      this.miDialog.Caption = "Dialog Box";
      this.miDialog.Id = 33;
      this.miDialog.ImageIndex = 13;
      this.miDialog.Name = "miDialog";
      this.miDialog.Tag = 204;
      this.miDialog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSheet_ItemClick);
      // 
      // barBtn1
      // 
      this.barBtn1.Caption = "#";
      this.barBtn1.Id = 53;
      this.barBtn1.Name = "barBtn1";
      // 
      // saveAsExecute
      // 
      this.saveAsExecute.Caption = "Save as...";
      this.saveAsExecute.Id = 35;
      this.saveAsExecute.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_save_as")));
      this.saveAsExecute.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_save_as_d")));
      this.saveAsExecute.Name = "saveAsExecute";
      this.saveAsExecute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAsExecute_ItemClick);
      // 
      // barBtSortAZ
      // 
      this.barBtSortAZ.Caption = "Sort A to Z ";
      this.barBtSortAZ.Hint = "Sort sheets in the selected workbook(s) ascending";
      this.barBtSortAZ.Id = 6;
      this.barBtSortAZ.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_sort2")));
      this.barBtSortAZ.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_sort2_d")));
      this.barBtSortAZ.Name = "barBtSortAZ";
      // Sort_Click maps tag "400" to ascending order and "410" to descending order.
      this.barBtSortAZ.Tag = "400";
      this.barBtSortAZ.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Sort_Click);
      // 
      // barBtSortZA
      // 
      this.barBtSortZA.Caption = "Sort Z to A";
      this.barBtSortZA.Hint = "Sort sheets in the selected workbook(s) descending";
      this.barBtSortZA.Id = 7;
      this.barBtSortZA.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_sort1")));
      this.barBtSortZA.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_sort1_d")));
      this.barBtSortZA.Name = "barBtSortZA";
      this.barBtSortZA.Tag = "410";
      this.barBtSortZA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Sort_Click);
      // 
      // barBtnPageSetup
      // 
      this.barBtnPageSetup.Caption = "Page setup";
      this.barBtnPageSetup.Id = 38;
      this.barBtnPageSetup.ImageIndex = 17;
      this.barBtnPageSetup.Name = "barBtnPageSetup";
      this.barBtnPageSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPageSetup_ItemClick);
      // 
      // barBtnPrint
      // 
      this.barBtnPrint.Caption = "Print...";
      this.barBtnPrint.Id = 39;
      this.barBtnPrint.ImageIndex = 16;
      this.barBtnPrint.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)))));
      this.barBtnPrint.Name = "barBtnPrint";
      this.barBtnPrint.ShortcutKeyDisplayString = "Ctrl+P";
      this.barBtnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPrint_ItemClick);
      // 
      // barBtRename
      // 
      this.barBtRename.Caption = "Rename";
      this.barBtRename.Hint = "Rename sheet or Save workbook under a new name";
      this.barBtRename.Id = 4;
      this.barBtRename.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_edit")));
      this.barBtRename.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_edit_d")));
      this.barBtRename.Name = "barBtRename";
      // F2 is one of the six shortcuts that ADXExcelTaskPane1_ADXKeyFilter lets through, but
      // trLeft_KeyDown does not dispatch it.
      this.barBtRename.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F2);
      this.barBtRename.ShortcutKeyDisplayString = "F2";
      this.barBtRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtRename_ItemClick);
      // 
      // barBtDelete
      // 
      this.barBtDelete.Caption = "Delete";
      this.barBtDelete.Hint = "Close workbook(s) or Delete sheet(s)";
      this.barBtDelete.Id = 5;
      this.barBtDelete.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_delete")));
      this.barBtDelete.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_delete_d")));
      // barBtDelete and barBtDeleteClose share the Delete shortcut and tag "500". Both route into
      // the delete/close branch of barBtCommonMnu_ItemClick.
      this.barBtDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Delete)));
      this.barBtDelete.Name = "barBtDelete";
      this.barBtDelete.ShortcutKeyDisplayString = "Del";
      // barBtCommonMnu_ItemClick reads these string tags: "500" closes or deletes, "510" unhides,
      // "520" hides and "530" makes sheets very hidden.
      this.barBtDelete.Tag = "500";
      this.barBtDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtCommonMnu_ItemClick);
      // 
      // barBtDeleteClose
      // 
      this.barBtDeleteClose.Caption = "Close workbook(s) or Delete sheet(s)";
      this.barBtDeleteClose.Hint = "Close workbook(s) or Delete sheet(s)";
      this.barBtDeleteClose.Id = 56;
      this.barBtDeleteClose.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_delete")));
      this.barBtDeleteClose.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_delete_d")));
      this.barBtDeleteClose.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Delete)));
      this.barBtDeleteClose.Name = "barBtDeleteClose";
      this.barBtDeleteClose.ShortcutKeyDisplayString = "Del";
      this.barBtDeleteClose.Tag = "500";
      this.barBtDeleteClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtCommonMnu_ItemClick);
      // 
      // barBtCollapse
      // 
      this.barBtCollapse.Caption = "Collapse all workbooks";
      this.barBtCollapse.Hint = "Collapse all workbooks";
      this.barBtCollapse.Id = 58;
      this.barBtCollapse.Name = "barBtCollapse";
      // The "595" and "596" tags are not read by the handlers; these two buttons call
      // ClickCollapse and ClickExpand directly.
      this.barBtCollapse.Tag = "595";
      this.barBtCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ClickCollapse);
      // 
      // barBtExpand
      // 
      this.barBtExpand.Caption = "Expand all workbooks";
      this.barBtExpand.Hint = "Expand all workbooks";
      this.barBtExpand.Id = 59;
      this.barBtExpand.Name = "barBtExpand";
      this.barBtExpand.Tag = "596";
      this.barBtExpand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ClickExpand);
      // 
      // barButtonItem7
      // 
      this.barButtonItem7.Caption = "Unhide sheet(s)";
      this.barButtonItem7.Id = 42;
      this.barButtonItem7.Name = "barButtonItem7";
      this.barButtonItem7.Tag = "510";
      this.barButtonItem7.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtCommonMnu_ItemClick);
      // 
      // barButtonItem8
      // 
      this.barButtonItem8.Caption = "Hide sheet(s)";
      this.barButtonItem8.Id = 43;
      this.barButtonItem8.Name = "barButtonItem8";
      this.barButtonItem8.Tag = "520";
      this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtCommonMnu_ItemClick);
      // 
      // barBtVeryHidden
      // 
      this.barBtVeryHidden.Caption = "Make sheet(s) \"very hidden\"";
      this.barBtVeryHidden.Id = 55;
      this.barBtVeryHidden.Name = "barBtVeryHidden";
      this.barBtVeryHidden.Tag = "530";
      this.barBtVeryHidden.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtCommonMnu_ItemClick);
      // 
      // barBtnCloseWbook
      // 
      this.barBtnCloseWbook.Caption = "Close workbook(s)";
      this.barBtnCloseWbook.Id = 44;
      this.barBtnCloseWbook.Name = "barBtnCloseWbook";
      this.barBtnCloseWbook.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCloseWbook_ItemClick);
      // 
      // barBtOpen
      // 
      this.barBtOpen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barBtOpen.Caption = "Open";
      this.barBtOpen.DropDownControl = this.mnuOpen;
      this.barBtOpen.Hint = "Open workbook (select from the Recent Documents)";
      this.barBtOpen.Id = 1;
      this.barBtOpen.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_open")));
      this.barBtOpen.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_open_d")));
      this.barBtOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)))));
      this.barBtOpen.Name = "barBtOpen";
      this.barBtOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtOpen_ItemClick);
      // 
      // barSubItem1
      // 
      this.barSubItem1.Caption = "New...";
      this.barSubItem1.Id = 46;
      // The "New..." submenu in the context menu repeats the first six entries of mnuNew. It has
      // no template entries.
      this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.miNewWBook),
            new DevExpress.XtraBars.LinkPersistInfo(this.miWSheet, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.miChart),
            new DevExpress.XtraBars.LinkPersistInfo(this.miMacros),
            new DevExpress.XtraBars.LinkPersistInfo(this.miMacrosInt),
            new DevExpress.XtraBars.LinkPersistInfo(this.miDialog)});
      this.barSubItem1.Name = "barSubItem1";
      // 
      // barBtnNew
      // 
      this.barBtNew.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barBtNew.Caption = "New";
      this.barBtNew.DropDownControl = this.mnuNew;
      this.barBtNew.Hint = "New workbook (worksheet, chart...)";
      this.barBtNew.Id = 0;
      this.barBtNew.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_new")));
      this.barBtNew.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_new_d")));
      this.barBtNew.Name = "barBtNew";
      // The main part of the New button creates a blank workbook through the same handler as the
      // "New Workbook" menu item.
      this.barBtNew.ItemClick += new ItemClickEventHandler(this.miNewWBook_ItemClick);
      // 
      // barBtnSave
      // 
      this.barBtSave.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barBtSave.Caption = "Save";
      this.barBtSave.DropDownControl = this.mnuSave;
      this.barBtSave.Hint = "Save workbook (Save as…)";
      this.barBtSave.Id = 2;
      this.barBtSave.Glyph = ((System.Drawing.Image)(resourcesBar.GetObject("ico_save")));
      this.barBtSave.GlyphDisabled = ((System.Drawing.Image)(resourcesBar.GetObject("ico_save_d")));
      this.barBtSave.Name = "barBtSave";
      this.barBtSave.ItemClick += new ItemClickEventHandler(this.barBtSave_ItemClick);
      // 
      // barBtnRefresh
      // 
      this.barBtRefresh.Caption = "Refresh";
      this.barBtRefresh.Hint = "Refresh";
      this.barBtRefresh.Id = 3;
      this.barBtRefresh.ImageIndex = 3;
      this.barBtRefresh.Name = "barBtRefresh";
      this.barBtRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtRefresh_ItemClick);
      // 
      // barBtnCopySheet
      // 
      this.barBtnCopySheet.Caption = "Copy sheet(s)";
      this.barBtnCopySheet.Id = 57;
      this.barBtnCopySheet.Name = "barBtnCopySheet";
      // Never shown in any bar or menu, and its click handler does nothing.
      this.barBtnCopySheet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barBtnCopySheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCopySheet_ItemClick);
    }

    /// <summary>
    /// Builds the standalone header bar and, when the template exposes a bar manager, attaches the
    /// popup menus, bars, dock controls, image list and items to that manager. If AddinBarManager
    /// is null, the header bar and menus are left without a manager.
    /// </summary>
    internal void InitControls() {
      this.ControlsBarMenu();

      DevExpress.XtraBars.Bar headerBar = new DevExpress.XtraBars.Bar();
      headerBar.Appearance.BackColor = System.Drawing.Color.Transparent;
      headerBar.Appearance.Options.UseBackColor = true;
      headerBar.BarItemHorzIndent = 6;
      headerBar.BarName = "Main menu";
      headerBar.DockCol = 0;
      headerBar.DockRow = 0;
      // Standalone docking puts the bar in headerBarDockControl, not on one of the form's edges.
      headerBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
      headerBar.FloatLocation = new System.Drawing.Point(43, 173);
      // A true second argument starts a new group, which draws a separator before Rename and
      // before Sort A to Z.
      headerBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtNew), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtOpen), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtSave), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtRename, true), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtDelete), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtSortAZ, true), 
        new DevExpress.XtraBars.LinkPersistInfo(this.barBtSortZA)});
      headerBar.OptionsBar.AllowQuickCustomization = false;
      headerBar.OptionsBar.DisableClose = true;
      headerBar.OptionsBar.DisableCustomization = true;
      headerBar.OptionsBar.DrawDragBorder = false;
      headerBar.OptionsBar.RotateWhenVertical = false;
      headerBar.OptionsBar.UseWholeRow = true;
      headerBar.StandaloneBarDockControl = this.headerBarDockControl;
      headerBar.Text = "Main menu";

      BarManager barManager = this.taskPaneTemplate1.AddinBarManager;
      if (barManager != null) {
        // 
        // mnuPopup
        // 
        this.mnuPopup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtSortAZ),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtSortZA),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPageSetup),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPrint),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtRename),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtDeleteClose),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtCollapse, true),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtExpand),
              new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7, true),
              new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtVeryHidden),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtOpen, true),
              new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtnCopySheet, true)});
        // Right-click in trLeft_MouseUp shows this menu. The items are enabled first by
        // EnableItemMemuButton.
        this.mnuPopup.Manager = barManager;
        this.mnuPopup.Name = "mnuPopup";
        // The CloseUp handler restores the node focused before the menu opened, but only when
        // NeedRestoreFocused is true.
        this.mnuPopup.CloseUp += new EventHandler(this.mnuPopup_CloseUp);
        // 
        // mnuSave
        // 
        this.mnuSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
              new DevExpress.XtraBars.LinkPersistInfo(this.saveAsExecute)});
        this.mnuSave.Manager = barManager;
        this.mnuSave.Name = "mnuSave";
        // 
        // mnuOpen
        // 
        this.mnuOpen.Manager = barManager;
        this.mnuOpen.Name = "mnuOpen";
        // 
        // mnuNew
        // 
        this.mnuNew.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
              new DevExpress.XtraBars.LinkPersistInfo(this.miNewWBook),
              new DevExpress.XtraBars.LinkPersistInfo(this.miWSheet, true),
              new DevExpress.XtraBars.LinkPersistInfo(this.miChart),
              new DevExpress.XtraBars.LinkPersistInfo(this.miMacros),
              new DevExpress.XtraBars.LinkPersistInfo(this.miMacrosInt),
              new DevExpress.XtraBars.LinkPersistInfo(this.miDialog),
              new DevExpress.XtraBars.LinkPersistInfo(this.barBtn1, true)});
        // The order of mnuNew links matters. Index 6 is the template placeholder, and
        // EnableItemMemuButton treats links from index 6 on as template entries.
        this.mnuNew.Manager = barManager;
        this.mnuNew.Name = "mnuNew";

        barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            headerBar});
        barManager.DockControls.Add(this.barDockControlTop);
        barManager.DockControls.Add(this.barDockControlBottom);
        barManager.DockControls.Add(this.barDockControlLeft);
        barManager.DockControls.Add(this.barDockControlRight);
        barManager.DockControls.Add(this.headerBarDockControl);
        // Binding the manager to this pane makes it handle the shortcuts and the dock controls
        // registered above.
        barManager.Form = this;
        barManager.Images = this.imageList2;
        // Items must be in the manager's Items collection to belong to it.
        barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtNew,
            this.barBtOpen,
            this.barBtSave,
            this.barBtRefresh,
            this.barBtRename,
            this.barBtDelete,
            this.barBtDeleteClose,
            this.barBtSortAZ,
            this.barBtSortZA,
            this.miNewWBook,
            this.miWSheet,
            this.miChart,
            this.miMacros,
            this.miMacrosInt,
            this.miDialog,
            this.saveAsExecute,
            this.barBtnPageSetup,
            this.barBtnPrint,
            this.barButtonItem7,
            this.barButtonItem8,
            this.barBtVeryHidden,
            this.barBtnCloseWbook,
            this.barSubItem1,
        this.barBtn1});
        barManager.MaxItemId = 56;
      }

    }

    /// <summary>
    /// The Win32 mouse-wheel message (WM_MOUSEWHEEL, 0x020A) is answered with a zero result and not
    /// passed to the base class. Every other message goes through normally.
    /// </summary>
    protected override void WndProc(ref Message m) {
      if (m.Msg == 0x020A) {
        m.Result = IntPtr.Zero;
      } else {
        base.WndProc(ref m);
      }
    }


    #region Внутренние и Служебные методы
    /// <summary>
    /// Returns true when Excel reports at least one open workbook. It returns false if the
    /// Workbooks collection is null. The collection is released whether or not Count throws.
    /// </summary>
    public bool isOpenWBExists() {
      bool ret = false;
      Excel.Workbooks books = ((Excel._Application)this.ExcelAppObj).Workbooks;
      if (books != null) {
        try {
          ret = (books.Count > 0);
        }
        finally {
          adxUtils.ReleaseComObject(books);
        }
      }
      return ret;
    }

    /// <summary>
    /// Returns Excel's current workbook count, or 0 when the collection is null. GetAppContents
    /// calls it in its loop condition, so the count is read again on every pass.
    /// </summary>
    private int WorkBooksCount() {
      int ret = 0;
      Excel.Workbooks books = ((Excel._Application)this.ExcelAppObj).Workbooks;
      if (books != null) {
        try {
          ret = books.Count;
        }
        finally {
          adxUtils.ReleaseComObject(books);
        }
      }
      return ret;
    }

    /// <summary>
    /// Reapplies the skin for the current Office color scheme when the pane loads.
    /// </summary>
    private void ADXExcelTaskPane1_Load(object sender, EventArgs e) {
      AddIn.ChangeSkinStyle(AddinModule.CurrentInstance.OfficeColorScheme);
    }


    #endregion
    #region Процедуры, работа с деревом, формирование дерева
    /// <summary>
    /// Refreshes the tree from Excel and then focuses the node of Excel's active sheet. With Wb
    /// null, it clears the tree and rebuilds every workbook and its sheets. With a workbook given,
    /// it only adds that workbook (plus its sheets and the "Protected" mark) when no root node
    /// already has its name. If no workbook is open, the tree is just cleared.
    /// </summary>
    public void GetAppContents(Excel._Workbook Wb, bool dragDrop) {
      // The wait cursor, ScreenUpdating and the FocusedNodeChanged subscription are all restored
      // in the finally block, even if an Excel call throws.
      this.Cursor = Cursors.WaitCursor;
      try {
        ((Excel._Application)this.ExcelAppObj).ScreenUpdating = false;
        this.trLeft.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(this.trLeft_FocusedNodeChanged);
        // BeginUpdate batches the node changes into one repaint at EndUpdate.
        this.trLeft.BeginUpdate();
        string WorkBookActiveName = string.Empty;
        string activeSheet = string.Empty;
        if (!isOpenWBExists()) {
          this.trLeft.ClearNodes();
        }
        else {
          // The active workbook and sheet names are read before the rebuild, because they are
          // later matched against node text.
          Excel._Workbook selWork = ((Excel._Application)this.ExcelAppObj).ActiveWorkbook;
          if (selWork != null) {
            try {
              WorkBookActiveName = selWork.Name;
            }
            finally {
              adxUtils.ReleaseComObject(selWork);
            }
          }
          // ActiveSheet can be a worksheet, chart or other sheet type, so its Name is read by late
          // binding instead of through a typed interface.
          object selSheet = ((Excel._Application)this.ExcelAppObj).ActiveSheet;
          if (selSheet != null) {
            try {
              activeSheet = (string)selSheet.GetType().InvokeMember("Name",
                System.Reflection.BindingFlags.GetProperty, null, selSheet, null);
            }
            finally {
              adxUtils.ReleaseComObject(selSheet);
            }
          }
          //
          if (Wb == null) {
            this.trLeft.ClearNodes();
            // Excel collections are 1-based, so the index runs from 1 to the count inclusive.
            for (int i = 1; i <= WorkBooksCount(); i++) {
              Excel.Workbook book = ((Excel._Application)this.ExcelAppObj).Workbooks[i] as Excel.Workbook;
              if (book != null)
                try {
                  // Each root node starts with the workbook name in column 0 and empty later
                  // columns. The empty column 2 is what Sort_Click later tests for.
                  TreeListNode thisWbookNode = this.trLeft.AppendNode(
                    new object[] { book.Name, null, null }, null);
                  thisWbookNode.StateImageIndex = 0;
                  // GetWorkBookSheets finds the workbook's node by name, so the node must be
                  // appended before this call.
                  GetWorkBookSheets(book);
                }
                finally {
                  adxUtils.ReleaseComObject(book);
                }
            }
          }
          else {
            // Looks up an existing root node by its value in the "Worksheets tree" field. A
            // workbook already in the tree is left as it is and its sheets are not reloaded.
            TreeListNode nWBook = this.trLeft.FindNodeByFieldValue("Worksheets tree", Wb.Name);
            if (nWBook == null) {
              nWBook = this.trLeft.AppendNode(new object[] { Wb.Name, null, null }, null);
              nWBook.StateImageIndex = 0;
              GetWorkBookSheets(Wb);
              GetWorkBookProperties(Wb);
            }
          }

          // Only a child whose text equals the active sheet name matches, so a node whose text
          // carries a hidden suffix never matches here.
          for (int iBooks = 0; iBooks < this.trLeft.Nodes.Count; iBooks++) {
            TreeListNode workBook = this.trLeft.Nodes[iBooks];
            if (workBook.GetValue(0).ToString() == WorkBookActiveName)
              foreach (TreeListNode Sheet in workBook.Nodes) {
                if (Sheet.GetValue(0).ToString() == activeSheet) {
                  // When mouseLeftClick is false, the selection is reduced to the active sheet's
                  // node. Otherwise the existing selection is kept and only the focus moves.
                  if (!mouseLeftClick) {
                    this.trLeft.Selection.Clear();
                    Sheet.Selected = true;
                  }
                  this.trLeft.SetFocusedNode(Sheet);
                  // Reset after every match, so a true value affects at most one refresh.
                  mouseLeftClick = false;
                  break;
                }
              }
          }

        }
      }
      finally {
        this.trLeft.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.trLeft_FocusedNodeChanged);
        this.trLeft.EndUpdate();
        this.Cursor = Cursors.Default;
        ((Excel._Application)this.ExcelAppObj).ScreenUpdating = true;
      }
    }

    /// <summary>
    /// Rebuilds the child nodes of the root node whose text equals CurBook.Name. Each sheet becomes
    /// a child with an icon for its kind and a Tag plus suffix for hidden or very hidden sheets.
    /// The node is expanded afterwards.
    /// </summary>
    private void GetWorkBookSheets(Excel._Workbook CurBook) {
      for (int i = 0; i < this.trLeft.Nodes.Count; i++) {
        TreeListNode workBook = this.trLeft.Nodes[i];
        if (workBook.GetValue(0).ToString() == CurBook.Name) {
          int CountWorkBook = workBook.Nodes.Count;
          // Existing children are removed first so that a repeated call does not duplicate sheets.
          // Any exception while deleting is swallowed.
          try {
            for (int i1 = 0; i1 <= CountWorkBook - 1; i1++)
              this.trLeft.DeleteNode(workBook.Nodes[i1]);
          }
          catch { }

          Excel.Sheets listWS = CurBook.Sheets;
          if (listWS != null) {
            try {
              // Walks the sheets in Excel's tab order, so children are added in the same order as
              // Excel's tabs.
              for (int curIndex = 1; curIndex <= listWS.Count; curIndex++) {
                object Sheet = listWS.get_Item(curIndex);
                if (Sheet != null) {
                  try {
                    // Sheets holds mixed sheet types, so the name is read by late binding before
                    // the type checks below.
                    string ShN = (string)Sheet.GetType().InvokeMember("Name",
                      System.Reflection.BindingFlags.GetProperty, null, Sheet, null);
                    TreeListNode SheetNode = null;
                    // A sheet that is not a worksheet, chart or dialog sheet gets no node.
                    if (Sheet is Excel._Worksheet) {
                      SheetNode = this.trLeft.AppendNode(new object[] { ShN, null, null }, workBook);
                      // Icon 1 marks a normal worksheet, icon 2 either kind of Excel 4 macro
                      // sheet, and icon 0 any other worksheet type.
                      switch ((Sheet as Excel._Worksheet).Type) {
                        case Excel.XlSheetType.xlWorksheet:
                          SheetNode.StateImageIndex = 1;
                          break;
                        case Excel.XlSheetType.xlExcel4MacroSheet:
                          SheetNode.StateImageIndex = 2;
                          break;
                        case Excel.XlSheetType.xlExcel4IntlMacroSheet:
                          SheetNode.StateImageIndex = 2;
                          break;
                        default:
                          SheetNode.StateImageIndex = 0;
                          break;
                      }

                      // For a hidden sheet, the Tag gets the Hidden marker and the text gets a
                      // suffix, for example "Data" becomes "Data [Hidden]". GetNodeSheetName
                      // removes that suffix again before any Excel lookup.
                      if ((Sheet as Excel._Worksheet).Visible == Excel.XlSheetVisibility.xlSheetHidden) {
                        SheetNode.Tag = this.Hidden;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [Hidden]");
                      }
                      if ((Sheet as Excel._Worksheet).Visible == Excel.XlSheetVisibility.xlSheetVeryHidden) {
                        SheetNode.Tag = this.HiddenVery;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [VeryHidden]");
                      }
                    }
                    // Chart sheets get icon 3 and the same hidden and very hidden handling as
                    // worksheets.
                    if (Sheet is Excel._Chart) {
                      SheetNode = this.trLeft.AppendNode(new object[] { ShN, null, null }, workBook);
                      SheetNode.StateImageIndex = 3;
                      if ((Sheet as Excel._Chart).Visible == Excel.XlSheetVisibility.xlSheetHidden) {
                        SheetNode.Tag = this.Hidden;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [Hidden]");
                      }
                      if ((Sheet as Excel._Chart).Visible == Excel.XlSheetVisibility.xlSheetVeryHidden) {
                        SheetNode.Tag = this.HiddenVery;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [VeryHidden]");
                      }

                    }
                    // Dialog sheets get icon 4 and the same hidden handling.
                    if (Sheet is Excel.DialogSheet) {
                      SheetNode = this.trLeft.AppendNode(new object[] { ShN, null, null }, workBook);
                      SheetNode.StateImageIndex = 4;
                      if ((Sheet as Excel.DialogSheet).Visible == Excel.XlSheetVisibility.xlSheetHidden) {
                        SheetNode.Tag = this.Hidden;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [Hidden]");
                      }
                      if ((Sheet as Excel.DialogSheet).Visible == Excel.XlSheetVisibility.xlSheetVeryHidden) {
                        SheetNode.Tag = this.HiddenVery;
                        SheetNode.SetValue(0, SheetNode.GetValue(0).ToString() + " [VeryHidden]");
                      }

                    }
                  }
                  finally {
                    adxUtils.ReleaseComObject(Sheet);
                  }
                }
              }
            }
            finally {
              adxUtils.ReleaseComObject(listWS);
            }
          }
          workBook.ExpandAll();
        }
      }
    }

    /// <summary>
    /// Focuses the root node of the given workbook, writes "Protected" into column 3 and sets its
    /// Tag to 1. The integer Tag is neither Hidden nor HiddenVery, so hidden checks still treat the
    /// node as visible.
    /// </summary>
    public void GetWorkBookProperties(Excel._Workbook CurBook) {
      this.trLeft.BeginUpdate();
      try {
        TreeListNode curNode = this.trLeft.FindNodeByFieldValue("Worksheets tree", CurBook.Name);
        if (curNode != null) {
          this.trLeft.FocusedNode = curNode;
          curNode.SetValue(3, "Protected");
          curNode.Tag = 1;
        }
      }
      finally {
        this.trLeft.EndUpdate();
      }
    }

    /// <summary>
    /// Runs a full rebuild of the tree.
    /// </summary>
    private void simpleButton1_Click(object sender, EventArgs e) {
      GetAppContents(null, false);
    }

    /// <summary>
    /// Fills the drop-down menus when the pane is shown. mnuOpen gets one entry per recent file.
    /// mnuNew gets one entry per .xlt template found in two folders: the language-specific
    /// Templates folder next to Excel's folder and Excel's TemplatesPath. Each entry keeps its full
    /// path in Description, which CommonOpenItemClick opens.
    /// </summary>
    private void ADXExcelTaskPane1_Shown(object sender, EventArgs e) {
      DevExpress.XtraBars.BarButtonItem btn;
      Excel.RecentFiles rFiles = ((Excel._Application)this.ExcelAppObj).RecentFiles;
      if (rFiles != null) {
        try {

          // RecentFiles is 1-based. Each entry shows the file name and keeps the path in
          // Description and Hint.
          for (int i = 1; i <= rFiles.Count; i++) {
            Excel.RecentFile Rfile = rFiles[i];
            if (Rfile != null) {
              try {
                btn = new DevExpress.XtraBars.BarButtonItem();
                btn.Caption = Rfile.Name;
                btn.Description = Rfile.Path;
                btn.Hint = Rfile.Path;
                btn.ItemClick +=new DevExpress.XtraBars.ItemClickEventHandler(this.CommonOpenItemClick);
                this.mnuOpen.AddItem(btn);
              }
              finally {
                adxUtils.ReleaseComObject(Rfile);
              }
            }
          }
        }
        finally {
          adxUtils.ReleaseComObject(rFiles);
        }
      }
      // While first is true, no template has been found yet. The first template reuses the
      // placeholder link at index 6 of mnuNew, and later ones are appended.
      bool first = true;
      string sep = ((Excel._Application)this.ExcelAppObj).PathSeparator;
      System.IO.DirectoryInfo oLib;
      oLib = new System.IO.DirectoryInfo(((Excel._Application)this.ExcelAppObj).Path);
      oLib = oLib.Parent;
      // Built from the parent of Excel's install folder. For example, if Path is C:\Office\Excel,
      // the parent is C:\Office, and with UI language ID 1033 the folder is
      // C:\Office\Templates\1033\.
      string fPath = oLib.FullName + sep + "Templates" + sep + ((Excel._Application)this.ExcelAppObj).LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) + sep;
      if (System.IO.Directory.Exists(fPath)) {
        System.IO.DirectoryInfo mDir = new System.IO.DirectoryInfo(fPath);
        foreach (System.IO.FileInfo fSubInfo in mDir.GetFiles("*.xlt")) {
          if (first)
            btn = (this.mnuNew.ItemLinks[6].Item as DevExpress.XtraBars.BarButtonItem);
          else
            btn = new DevExpress.XtraBars.BarButtonItem();
          btn.Caption = fSubInfo.Name;
          btn.Description = fSubInfo.FullName;
          btn.Hint = fSubInfo.FullName;
          btn.ImageIndex = 14;
          btn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonOpenItemClick);
          if (!first)
            this.mnuNew.AddItem(btn);
          first = false;
        }
      }
      // The user's templates folder is scanned the same way. first carries over, so the
      // placeholder is reused only once across both folders.
      if (System.IO.Directory.Exists(((Excel._Application)this.ExcelAppObj).TemplatesPath)) {
        System.IO.DirectoryInfo mDir = new System.IO.DirectoryInfo(((Excel._Application)this.ExcelAppObj).TemplatesPath);
        foreach (System.IO.FileInfo fSubInfo in mDir.GetFiles("*.xlt")) {
          if (first)
            btn = (this.mnuNew.ItemLinks[6].Item as DevExpress.XtraBars.BarButtonItem);
          else
            btn = new DevExpress.XtraBars.BarButtonItem();
          btn.Caption = fSubInfo.Name;
          btn.Description = fSubInfo.FullName;
          btn.Hint = fSubInfo.FullName;
          btn.ImageIndex = 14;
          btn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CommonOpenItemClick);
          if (!first)
            this.mnuNew.AddItem(btn);
          first = false;
        }
      }
      // If neither folder had a template, the placeholder link is removed so that no "#" entry
      // stays in the menu.
      if (first)
        this.mnuNew.RemoveLink(this.mnuNew.ItemLinks[6]);
    }

    /// <summary>
    /// Handles both recent-file and template entries: the item's Description is taken as a full
    /// file path and opened with Workbooks.Open.
    /// </summary>
    private void CommonOpenItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      ((Excel._Application)this.ExcelAppObj).ScreenUpdating = false;
      try {
        DevExpress.XtraBars.BarItem btn = (e.Item as DevExpress.XtraBars.BarItem);
        // A missing file gets a message naming the path, and nothing is opened.
        System.IO.FileInfo fInfo = new System.IO.FileInfo(btn.Description);
        if (fInfo.Exists) {
          Excel.Workbooks books = ((Excel._Application)this.ExcelAppObj).Workbooks;
          if (books != null) {
            try {
              try {
                // Open is called by late binding with only the file name, so Excel uses its
                // defaults for every other parameter. An error is shown to the user, and the tree
                // is rebuilt anyway.
                books.GetType().InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null,
                  books, new object[] { btn.Description });
              }
              catch (Exception Err) {
                MessageBox.Show(Err.Message, "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              }
              GetAppContents(null, false);
            }
            finally {
              adxUtils.ReleaseComObject(books);
            }
          }
        }
        else {
          MessageBox.Show(string.Format("\"{0}\" could not be found.\n\rPlease make sure that the file has not been renamed, moved, or deleted.", btn.Description), "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      finally {
        ((Excel._Application)this.ExcelAppObj).ScreenUpdating = true;
      }
    }

    /// <summary>
    /// Each activation rebuilds the tree and then posts a message with WParam 1.
    /// OnPostMessageReceived handles it later and activates the bar manager.
    /// </summary>
    private void ADXExcelTaskPane1_Activated(object sender, EventArgs e) {
      GetAppContents(null, false);
      // The handler is subscribed here and removes itself when it runs, so each activation leads
      // to one deferred handling.
      this.ADXPostMessageReceived += new AddinExpress.XL.ADXPostMessageReceivedEventHandler(OnPostMessageReceived);
      this.ADXPostMessage(new IntPtr(1), IntPtr.Zero);
    }

    /// <summary>
    /// Only a message with WParam 1 triggers the reflection call to the bar manager's Activate. The
    /// handler unsubscribes itself for any message it receives.
    /// </summary>
    public void OnPostMessageReceived(object sender, AddinExpress.XL.ADXPostMessageReceivedEventArgs e) {
      if (e.WParam == new IntPtr(1))
        this.taskPaneTemplate1.addinBarManager.GetType().InvokeMember("Activate",
          System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod
          | System.Reflection.BindingFlags.Instance, null, this.taskPaneTemplate1.addinBarManager, null);
      this.ADXPostMessageReceived -= new AddinExpress.XL.ADXPostMessageReceivedEventHandler(OnPostMessageReceived);
    }

    private void ADXExcelTaskPane1_Deactivate(object sender, EventArgs e) {
    }


    private void ADXExcelTaskPane1_VisibleChanged(object sender, EventArgs e) {

    }

    private void ADXExcelTaskPane1_ADXBeforeTaskPaneShow(object sender, AddinExpress.XL.ADXBeforeTaskPaneShowEventArgs e) {

    }

    /// <summary>
    /// Closes any in-place editor that is open, so a rename in progress does not remain open while
    /// the pane is hidden.
    /// </summary>
    private void ADXExcelTaskPane1_ADXAfterTaskPaneHide(object sender, AddinExpress.XL.ADXAfterTaskPaneHideEventArgs e) {
      this.trLeft.HideEditor();

    }

    /// <summary>
    /// When the pane appears, it hides the Activate button for an activated copy, enables or
    /// disables the main toolbar buttons by whether any workbook is open, activates the pane and
    /// its bar manager, and gives the tree the focus.
    /// </summary>
    private void ADXExcelTaskPane1_ADXAfterTaskPaneShow(object sender, AddinExpress.XL.ADXAfterTaskPaneShowEventArgs e) {
      using (AdxThreadInfo async = new AdxThreadInfo()) {
        if (async.ActivatedVersion) {
          this.taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;
        }
      }
      // Save, Rename, Delete and the two sort buttons need an open workbook. New and Open stay as
      // they are.
      if (!isOpenWBExists()) {
        this.barBtSave.Enabled = false;
        this.barBtRename.Enabled = false;
        this.barBtDelete.Enabled = false;
        this.barBtSortAZ.Enabled = false;
        this.barBtSortZA.Enabled = false;
      }
      else {
        this.barBtSave.Enabled = true;
        this.barBtRename.Enabled = true;
        this.barBtDelete.Enabled = true;
        this.barBtSortAZ.Enabled = true;
        this.barBtSortZA.Enabled = true;
      }
      this.Activate();
      this.taskPaneTemplate1.addinBarManager.GetType().InvokeMember("Activate",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod
            | System.Reflection.BindingFlags.Instance, null, this.taskPaneTemplate1.addinBarManager, null);
      if (!trLeft.Focused)
        trLeft.Focus();

    }

    /// <summary>
    /// When the user closes the pane with its own close button, the add-in's command-bar buttons
    /// are put back to the up state and the first button of the first ribbon group is unpressed.
    /// The registry then records ItemVisible as false.
    /// </summary>
    private void ADXExcelTaskPane1_ADXCloseButtonClick(object sender, AddinExpress.XL.ADXCloseButtonClickEventArgs e) {
      AddIn.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
      AddIn.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
      AddIn.adxRibbon.Controls[0].AsRibbonGroup.Controls[0].AsRibbonButton.Pressed = false;
      Reg = new adxRegistry(AddIn.RegistryKey);
      Reg.ItemVisible = false;
    }


    /// <summary>
    /// Adds a new default workbook through Workbooks.Add with no template. The tree is not rebuilt
    /// here.
    /// </summary>
    private void miNewWBook_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      Excel.Workbook NewWorkbook = null;
      Excel.Workbooks wbooks = ((Excel._Application)this.ExcelAppObj).Workbooks;
      if (wbooks != null) {
        try {
          NewWorkbook = (wbooks.Add(System.Type.Missing) as Excel.Workbook);
        }
        finally {
          if (NewWorkbook != null) {
            adxUtils.ReleaseComObject(NewWorkbook);
          }
          adxUtils.ReleaseComObject(wbooks);
          trLeft.Focus();
        }
      }
    }

    /// <summary>
    /// Adds a sheet of the kind given by the clicked item's tag. With a sheet node focused, the new
    /// sheet goes before that sheet. With a workbook node focused, it goes after that workbook's
    /// last sheet node. Without a focused node, the user is asked to choose a workbook.
    /// </summary>
    private void miSheet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      TreeListNode currentSheet = null;
      TreeListNode curNode = this.trLeft.FocusedNode;
      if (curNode != null) {
        try {
          // Level 0 is a workbook node and level 1 a sheet node. For a workbook, its last child is
          // the reference sheet.
          if (curNode.Level > 0)
            currentSheet = curNode;
          else
            currentSheet = curNode.Nodes.LastNode;
          Excel.Workbooks wbooks = ((Excel._Application)this.ExcelAppObj).Workbooks;
          if (wbooks != null) {
            try {
              // The workbook is found by its node text, and then the reference sheet by the
              // reference node's column 0 text.
              Excel._Workbook activebook = (wbooks.get_Item(currentSheet.ParentNode.GetValue(0).ToString()) as Excel._Workbook);
              if (activebook != null) {
                try {
                  object cursheet = null;
                  Excel.Sheets listWS = activebook.Sheets;
                  if (listWS != null) {
                    try {
                      cursheet = listWS.get_Item(currentSheet.GetValue(0).ToString());
                      // The tag may be an int (menu items) or another object (shortcut calls pass
                      // the same item), so it is compared as a string.
                      switch (e.Item.Tag.ToString()) {
                        case "200":
                          object OldSheetW = null;
                          Excel.Sheets listWS_3 = ((Excel._Application)this.ExcelAppObj).Worksheets;
                          if (listWS_3 != null) {
                            try {
                              // Add is called on the application-level collection, but the Before
                              // or After sheet passed decides the workbook and the position. The
                              // count argument 1 adds a single sheet.
                              if (curNode.Level > 0)
                                OldSheetW = listWS_3.Add(cursheet, System.Type.Missing, 1, Excel.XlSheetType.xlWorksheet);
                              else
                                OldSheetW = listWS_3.Add(System.Type.Missing, cursheet, 1, Excel.XlSheetType.xlWorksheet);
                            }
                            finally {
                              if (OldSheetW != null) {
                                adxUtils.ReleaseComObject(OldSheetW);
                              }
                              adxUtils.ReleaseComObject(listWS_3);
                            }
                          }
                          break;

                        case "201":
                          object OldSheetC = null;
                          Excel.Dialogs listDialogs = null;
                          Excel.Dialog Dialog_ChartWizard = null;
                          // After the chart sheet is added, the built-in Chart Wizard dialog is
                          // shown. Any exception from the dialog is swallowed, so the new chart
                          // sheet stays even if the dialog fails.
                          Excel.Sheets listWS_1 = ((Excel._Application)this.ExcelAppObj).Sheets;
                          if (listWS_1 != null) {
                            try {
                              if (curNode.Level > 0)
                                OldSheetC = listWS_1.Add(cursheet, System.Type.Missing, 1, Excel.XlSheetType.xlChart);
                              else
                                OldSheetC = listWS_1.Add(System.Type.Missing, cursheet, 1, Excel.XlSheetType.xlChart);
                              listDialogs = ((Excel._Application)this.ExcelAppObj).Dialogs;
                              Dialog_ChartWizard = listDialogs[Excel.XlBuiltInDialog.xlDialogChartWizard];
                              try {
                                Dialog_ChartWizard.Show(
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                              }
                              catch { }
                            }
                            finally {
                              if (OldSheetC != null) {
                                adxUtils.ReleaseComObject(OldSheetC);
                              }
                              if (Dialog_ChartWizard != null) {
                                adxUtils.ReleaseComObject(Dialog_ChartWizard);
                              }
                              if (listDialogs != null) {
                                adxUtils.ReleaseComObject(listDialogs);
                              }
                              adxUtils.ReleaseComObject(listWS_1);
                            }
                          }
                          break;

                        case "202":
                          object OldSheetM = null;
                          Excel.Sheets listWS_2 = ((Excel._Application)this.ExcelAppObj).Excel4MacroSheets;
                          if (listWS_2 != null) {
                            try {

                              if (curNode.Level > 0)
                                OldSheetM = listWS_2.Add(cursheet, System.Type.Missing, 1, Excel.XlSheetType.xlExcel4MacroSheet);
                              else
                                OldSheetM = listWS_2.Add(System.Type.Missing, cursheet, 1, Excel.XlSheetType.xlExcel4MacroSheet);
                            }
                            finally {
                              if (OldSheetM != null) {
                                adxUtils.ReleaseComObject(OldSheetM);
                              }
                              adxUtils.ReleaseComObject(listWS_2);
                            }
                          }
                          break;

                        case "203":
                          object OldSheetMi = null;
                          Excel.Sheets listWS_4 = ((Excel._Application)this.ExcelAppObj).Excel4IntlMacroSheets;
                          if (listWS_4 != null) {
                            try {
                              if (curNode.Level > 0)
                                OldSheetMi = listWS_4.Add(cursheet, System.Type.Missing, 1, Excel.XlSheetType.xlExcel4IntlMacroSheet);
                              else
                                OldSheetMi = listWS_4.Add(System.Type.Missing, cursheet, 1, Excel.XlSheetType.xlExcel4IntlMacroSheet);
                            }
                            finally {
                              if (OldSheetMi != null) {
                                adxUtils.ReleaseComObject(OldSheetMi);
                              }
                              adxUtils.ReleaseComObject(listWS_4);
                            }
                          }
                          break;

                        // Dialog sheets are added through Application.Sheets with the
                        // xlDialogSheet type.
                        case "204":
                          object OldSheetD = null;
                          Excel.Sheets listWS_5 = ((Excel._Application)this.ExcelAppObj).Sheets;
                          if (listWS_5 != null) {
                            try {

                              if (curNode.Level > 0)
                                OldSheetD = listWS_5.Add(cursheet, System.Type.Missing, 1, Excel.XlSheetType.xlDialogSheet);
                              else
                                OldSheetD = listWS_5.Add(System.Type.Missing, cursheet, 1, Excel.XlSheetType.xlDialogSheet);
                            }
                            finally {
                              if (OldSheetD != null) {
                                adxUtils.ReleaseComObject(OldSheetD);
                              }
                              adxUtils.ReleaseComObject(listWS_5);
                            }
                          }
                          break;
                      }
                    }
                    finally {
                      if (cursheet != null) {
                        adxUtils.ReleaseComObject(cursheet);
                      }
                      adxUtils.ReleaseComObject(listWS);
                    }
                  }
                }
                finally {
                  adxUtils.ReleaseComObject(activebook);
                }
              }
            }
            finally {
              adxUtils.ReleaseComObject(wbooks);
            }
          }
        }
        finally {
          trLeft.Focus();
        }
      }
      else {
        // The tree gets the focus back in both branches, so keyboard shortcuts keep working.
        MessageBox.Show("Please choose the Workbook in which you want to add a Sheet.",
                  "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
        trLeft.Focus();
      }
    }

    private void ClickExpand(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      this.trLeft.ExpandAll();
    }

    private void ClickCollapse(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      this.trLeft.CollapseAll();
    }

    /// <summary>
    /// Runs the close/delete ("500"), unhide ("510"), hide ("520") and very-hidden ("530") actions
    /// on the selected nodes. A selected workbook node applies the action to the whole workbook or
    /// to all its sheets. A selected sheet node is acted on only when its workbook node is not also
    /// selected, so nothing is handled twice.
    /// </summary>
    private void barBtCommonMnu_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      ((Excel._Application)this.ExcelAppObj).ScreenUpdating = false;
      try {
        // The tree's FocusedNodeChanged and SelectionChanged handlers and the add-in's
        // SheetActivate handler are detached while Excel is changed. The finally block attaches
        // them again in reverse order.
        this.trLeft.BeginUpdate();
        this.dosort = true;
        this.AddIn.adxExcelEvents.SheetActivate -= new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_SheetActivate);
        this.trLeft.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(this.trLeft_FocusedNodeChanged);
        this.trLeft.SelectionChanged -= new System.EventHandler(this.trLeft_SelectionChanged);
        TreeListNode curnode;
        Excel.Workbook currentWorkbook = null;
        Excel.Workbooks listwb = ((Excel._Application)this.ExcelAppObj).Workbooks;
        try {
          DevExpress.XtraTreeList.TreeListMultiSelection selectionItems = this.trLeft.Selection;
          switch (e.Item.Tag.ToString()) {
            case "500":
              // An empty selection does nothing for "500".
              if (selectionItems.Count > 0) {
                object[] nodesSel = new object[0]; int count = 0;
                // Collects the nodes to act on. For example, a selection of Book1, Book1/Sheet2
                // and Book2/Sheet1 gives Book1 and Book2/Sheet1, because closing Book1 already
                // removes Sheet2.
                for (int i = 0; i < selectionItems.Count; i++) {
                  if (selectionItems[i].Level == 0) {
                    Array.Resize(ref nodesSel, count + 1);
                    nodesSel[count] = selectionItems[i];
                    count++;
                  }
                  else {
                    if (!selectionItems[i].ParentNode.Selected) {
                      Array.Resize(ref nodesSel, count + 1);
                      nodesSel[count] = selectionItems[i];
                      count++;
                    }
                  }
                }
                for (int i = 0; i < nodesSel.Length; i++) {
                  curnode = nodesSel[i] as TreeListNode;
                  if (curnode != null) {
                    switch (curnode.Level) {
                      case 0:
                        try {
                          currentWorkbook = listwb.get_Item(curnode.GetValue(0).ToString());
                          if (currentWorkbook != null) {
                            int iWbooksCount = listwb.Count;
                            // Close with every argument missing lets Excel ask about unsaved
                            // changes. If the user cancels, the workbook stays open.
                            currentWorkbook.Close(
                              Type.Missing,  // Save changes
                              Type.Missing,    // File name
                              Type.Missing);  // Route Workbook 
                            // The node is removed only when the workbook count actually dropped,
                            // so a cancelled close leaves the tree unchanged.
                            if (iWbooksCount > listwb.Count)
                              this.trLeft.DeleteNode(curnode);
                          }
                        }
                        catch {
                        }
                        break;
                      case 1:
                        try {
                          currentWorkbook = listwb.get_Item(curnode.ParentNode.GetValue(0).ToString());
                          Excel.Sheets listWS = currentWorkbook.Sheets;
                          object cursheet = null;
                          if (listWS != null) {
                            try {
                              // A workbook with a single sheet is not touched. The message is
                              // shown and the case is left.
                              if (listWS.Count == 1) {
                                MessageBox.Show("A workbook must contain at least one visible worksheet.\n\rTo hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or unhide a sheet that is already hidden.",
                                     "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                              }
                              // The sheet is found by its clean name, because the node text may
                              // carry a hidden suffix.
                              cursheet = listWS.get_Item(GetNodeSheetName(curnode));
                              if (cursheet != null) {
                                int WSCount = listWS.Count;
                                // Delete is late-bound because the sheet may be of any type. Excel
                                // may ask for confirmation, so the node is removed only when the
                                // sheet count dropped.
                                cursheet.GetType().InvokeMember("Delete",
                                  System.Reflection.BindingFlags.InvokeMethod, null, cursheet, null);
                                if (WSCount > listWS.Count)
                                  curnode.ParentNode.Nodes.RemoveAt(this.trLeft.GetNodeIndex(curnode));
                              }
                            }
                            finally {
                              if (cursheet != null) {
                                adxUtils.ReleaseComObject(cursheet);
                              }
                              adxUtils.ReleaseComObject(listWS);
                            }
                          }
                        }
                        catch {
                          // Any failure while deleting, such as Excel refusing to remove the last
                          // visible sheet, ends up in this message, and the loop goes on with the
                          // next node.
                          MessageBox.Show("A workbook must contain at least one visible worksheet.\n\rTo hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or unhide a sheet that is already hidden.",
                                  "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    }
                  }
                  else {
                    MessageBox.Show("You should allocate a workbook which you want to close.",
                        "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  }
                }
                // After the loop, only the focused node stays selected. This check only looks at
                // whether the tree still has root nodes.
                if (this.trLeft.Nodes.Count > 0) {
                  this.trLeft.Selection.Clear();
                  this.trLeft.FocusedNode.Selected = true;
                }
              }
              break;
            case "510":
              // Unhide: setting Visible to true clears both hidden states. The Tag is cleared, and
              // the text is replaced with the name read back from Excel, so the suffix disappears.
              for (int i = 0; i < selectionItems.Count; i++) {
                curnode = selectionItems[i];
                if (curnode != null) {
                  if (curnode.Level == 0) {
                    currentWorkbook = listwb.get_Item(curnode.GetValue(0).ToString());
                    foreach (TreeListNode child in curnode.Nodes) {
                      object cursheet = null;
                      Excel.Sheets listWS = currentWorkbook.Sheets;
                      if (listWS != null) {
                        try {
                          // Only children marked hidden or very hidden are touched. Visible sheets
                          // under a selected workbook are skipped.
                          if ((child.Tag == this.Hidden) || (child.Tag == this.HiddenVery)) {
                            cursheet = listWS.get_Item(GetNodeSheetName(child));
                            cursheet.GetType().InvokeMember("Visible",
                              System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { true });
                            child.Tag = null;
                            child.SetValue(0, cursheet.GetType().InvokeMember("Name",
                              System.Reflection.BindingFlags.GetProperty, null, cursheet, null));

                          }
                        }
                        finally {
                          if (cursheet != null) {
                            adxUtils.ReleaseComObject(cursheet);
                          }
                          adxUtils.ReleaseComObject(listWS);
                        }
                      }
                    }
                  }
                  else {
                    if ((curnode.Tag == this.Hidden) || (curnode.Tag == this.HiddenVery)) {
                      // A hidden sheet under a workbook node that is itself selected has already
                      // been handled in the workbook branch, so it is skipped here.
                      if (curnode.ParentNode.Selected == false) {
                        currentWorkbook = listwb.get_Item(curnode.ParentNode.GetValue(0).ToString());
                        object cursheet = null;
                        Excel.Sheets listWS = currentWorkbook.Sheets;
                        if (listWS != null) {
                          try {
                            cursheet = listWS.get_Item(GetNodeSheetName(curnode));
                            cursheet.GetType().InvokeMember("Visible",
                              System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { true });
                            curnode.Tag = null;
                            curnode.SetValue(0, cursheet.GetType().InvokeMember("Name",
                              System.Reflection.BindingFlags.GetProperty, null, cursheet, null));

                          }
                          finally {
                            if (cursheet != null) {
                              adxUtils.ReleaseComObject(cursheet);
                            }
                            adxUtils.ReleaseComObject(listWS);
                          }
                        }
                      }
                    }
                  }
                }
              }
              break;
            // Hide: Visible is set to false, the Tag becomes Hidden and " [Hidden]" is added.
            // Sheets that are already hidden or very hidden are left alone, so the suffix is never
            // added twice.
            case "520":
              try {
                for (int i = 0; i < selectionItems.Count; i++) {
                  curnode = selectionItems[i];
                  if (curnode != null) {
                    if (curnode.Level == 0) {
                      currentWorkbook = listwb.get_Item(curnode.GetValue(0).ToString());
                      foreach (TreeListNode child in curnode.Nodes) {
                        object cursheet = null;
                        Excel.Sheets listWS = currentWorkbook.Sheets;
                        if (listWS != null) {
                          try {
                            if ((child.Tag != this.Hidden) && (child.Tag != this.HiddenVery)) {
                              cursheet = listWS.get_Item(GetNodeSheetName(child));
                              cursheet.GetType().InvokeMember("Visible",
                                System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { false });
                              child.Tag = this.Hidden;
                              child.SetValue(0, child.GetValue(0).ToString() + " [Hidden]");
                            }
                          }
                          finally {
                            if (cursheet != null) {
                              adxUtils.ReleaseComObject(cursheet);
                            }
                            adxUtils.ReleaseComObject(listWS);
                          }
                        }
                      }
                    }
                    else {
                      if ((curnode.Tag != this.Hidden) && (curnode.Tag != this.HiddenVery)) {
                        currentWorkbook = listwb.get_Item(curnode.ParentNode.GetValue(0).ToString());
                        object cursheet = null;
                        Excel.Sheets listWS = currentWorkbook.Sheets;
                        if (listWS != null) {
                          try {
                            cursheet = listWS.get_Item(GetNodeSheetName(curnode));
                            cursheet.GetType().InvokeMember("Visible",
                              System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { false });
                            curnode.Tag = this.Hidden;
                            curnode.SetValue(0, curnode.GetValue(0).ToString() + " [Hidden]");

                          }
                          finally {
                            if (cursheet != null) {
                              adxUtils.ReleaseComObject(cursheet);
                            }
                            adxUtils.ReleaseComObject(listWS);
                          }
                        }
                      }
                    }
                  }
                  else {
                    MessageBox.Show("You should allocate a sheet which you want to hide.",
                                       "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  }
                }
              }
              catch {
                // The catch is outside the loop. When Excel refuses, for example to hide the last
                // visible sheet, the loop stops there, and sheets already hidden stay hidden.
                MessageBox.Show("A workbook must contain at least one visible worksheet.\n\rTo hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or unhide a sheet that is already hidden.",
                              "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
              break;
            // Very hidden works like hide, but Visible is set to xlSheetVeryHidden and the Tag and
            // suffix use the very hidden forms.
            case "530":
              try {
                for (int i = 0; i < selectionItems.Count; i++) {
                  curnode = selectionItems[i];
                  if (curnode != null) {
                    if (curnode.Level == 0) {
                      currentWorkbook = listwb.get_Item(curnode.GetValue(0).ToString());
                      foreach (TreeListNode child in curnode.Nodes) {
                        object cursheet = null;
                        Excel.Sheets listWS = currentWorkbook.Sheets;
                        if (listWS != null) {
                          try {
                            if ((child.Tag != this.Hidden) && (child.Tag != this.HiddenVery)) {
                              cursheet = listWS.get_Item(GetNodeSheetName(child));
                              cursheet.GetType().InvokeMember("Visible",
                                System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
                              child.Tag = this.HiddenVery;
                              child.SetValue(0, child.GetValue(0).ToString() + " [VeryHidden]");
                            }
                          }
                          finally {
                            if (cursheet != null) {
                              adxUtils.ReleaseComObject(cursheet);
                            }
                            adxUtils.ReleaseComObject(listWS);
                          }
                        }
                      }
                    }
                    else {
                      if ((curnode.Tag != this.Hidden) && (curnode.Tag != this.HiddenVery)) {
                        currentWorkbook = listwb.get_Item(curnode.ParentNode.GetValue(0).ToString());
                        object cursheet = null;
                        Excel.Sheets listWS = currentWorkbook.Sheets;
                        if (listWS != null) {
                          try {
                            cursheet = listWS.get_Item(GetNodeSheetName(curnode));
                            cursheet.GetType().InvokeMember("Visible",
                              System.Reflection.BindingFlags.SetProperty, null, cursheet, new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
                            curnode.Tag = this.HiddenVery;
                            curnode.SetValue(0, curnode.GetValue(0).ToString() + " [VeryHidden]");
                          }
                          finally {
                            if (cursheet != null) {
                              adxUtils.ReleaseComObject(cursheet);
                            }
                            adxUtils.ReleaseComObject(listWS);
                          }
                        }
                      }
                    }
                  }
                  else {
                    MessageBox.Show("You should allocate a sheet which you want to hide.",
                                       "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  }
                }
              }
              catch {
                MessageBox.Show("A workbook must contain at least one visible worksheet.\n\rTo hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or unhide a sheet that is already hidden.",
                              "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
              break;
          }
        }
        finally {
          if (currentWorkbook != null) {
            adxUtils.ReleaseComObject(currentWorkbook);
          }
          adxUtils.ReleaseComObject(listwb);
        }
      }
      finally {
        // The flag and every detached handler are restored before screen updating is turned back
        // on.
        this.dosort = false;
        this.trLeft.SelectionChanged += new System.EventHandler(this.trLeft_SelectionChanged);
        this.trLeft.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.trLeft_FocusedNodeChanged);
        this.AddIn.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_SheetActivate);
        this.trLeft.EndUpdate();
        ((Excel._Application)this.ExcelAppObj).ScreenUpdating = true;
        this.trLeft.Focus();
      }
    }

    /// <summary>
    /// On mouse release, updates the selection and the focused node, shows the context menu on a
    /// right-click, and finally activates the focused node's workbook or sheet in Excel through
    /// FocusedNodeChanged.
    /// </summary>
    private void trLeft_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      TreeList tl = sender as TreeList;
      Point p = tl.PointToClient(Control.MousePosition);
      DevExpress.XtraTreeList.TreeListHitInfo info = tl.CalcHitInfo(p);
      // The context menu opens only for a plain right-click while the tree is in its regular
      // state, for example not while an editor is open.
      if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None
        && tl.State == DevExpress.XtraTreeList.TreeListState.Regular) {
        if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Column) {
          // The focused node is saved so that mnuPopup_CloseUp can restore it when
          // NeedRestoreFocused is set.
          SavedFocused = tl.FocusedNode;
          int saveTop = tl.TopVisibleNodeIndex;
          // Right-clicking a node outside the selection replaces the selection with that node.
          // Right-clicking inside a multi-selection keeps it, so the menu acts on all selected
          // nodes.
          if (tl.Selection.Count < 1 || !info.Node.Selected) {
            tl.Selection.Clear();
            tl.FocusedNode = info.Node;
            info.Node.Selected = true;
          }
          NeedRestoreFocused = false;
          this.EnableItemMemuButton();
          // The menu items are enabled for the current selection before the menu is shown.
          this.mnuPopup.ShowPopup(Control.MousePosition);
        }
      }
      if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control) {
        if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Column
          || info.HitInfoType == HitInfoType.Indent) {
          // Together with trLeft_MouseDown, this makes a Ctrl+click toggle the node. MouseDown
          // records the previous state in NodeSelection and deselects a selected node. For
          // example, a selected node ends up deselected, and an unselected node ends up selected.
          info.Node.Selected = !(NodeSelection);
        }
      }

      // A plain left or middle click leaves only the clicked node selected and focused.
      if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle) {
        if (Control.ModifierKeys == Keys.None) {
          if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Column
            || info.HitInfoType == HitInfoType.Indent) {
            tl.Selection.Clear();
            tl.FocusedNode = info.Node;
            info.Node.Selected = true;
          }
        }
      }
      // Excel follows the tree: the focused node's workbook or sheet is activated after every
      // mouse release.
      FocusedNodeChanged();
      this.trLeft.Focus();
    }

    /// <summary>
    /// Double-click starts renaming. The flag is cleared first so that trLeft_ShowingEditor does
    /// not cancel the editor.
    /// </summary>
    private void trLeft_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
      this.mouseNotDoubleClick = false;
      this.trLeft.ShowEditor();
    }

    /// <summary>
    /// A single click sets the flag, so an editor activation caused by that click is cancelled in
    /// trLeft_ShowingEditor.
    /// </summary>
    private void trLeft_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
      this.mouseNotDoubleClick = true;
    }

    /// <summary>
    /// Adjusts the selection on mouse press, before MouseUp does the rest, and then updates the
    /// enabled menu items.
    /// </summary>
    private void trLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      TreeList tl = sender as TreeList;
      Point p = tl.PointToClient(Control.MousePosition);
      DevExpress.XtraTreeList.TreeListHitInfo info = tl.CalcHitInfo(p);
      if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control) {
        if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Column
          || info.HitInfoType == HitInfoType.Indent) {
          // Records whether the node was selected before this Ctrl+click. trLeft_MouseUp reads it
          // to finish the toggle.
          NodeSelection = info.Node.Selected;
          if (info.Node.Selected) {
            info.Node.Selected = false;
          }
        }
      }
      if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle) {
        if (Control.ModifierKeys == Keys.None) {
          if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Column
            || info.HitInfoType == HitInfoType.Indent) {

            // Pressing on a node that is already selected keeps the whole selection, so a group of
            // nodes can be dragged. Pressing on an unselected node replaces the selection.
            if (!info.Node.Selected) {
              tl.Selection.Clear();
              tl.FocusedNode = info.Node;
              info.Node.Selected = true;
            }
          }
        }
      }
      this.EnableItemMemuButton();
    }

    private void trLeft_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {

    }

    private void barBtnCopySheet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {

    }


    private void trLeft_SelectionChanged(object sender, EventArgs e) {
      this.EnableItemMemuButton();
    }

    /// <summary>
    /// Enables the hide, unhide and new-sheet commands and the single-item commands for the current
    /// selection. hide becomes true when any selected sheet, or any sheet under a selected
    /// workbook, is hidden or very hidden, and it enables Unhide. show becomes true when any of
    /// them is visible, and it enables Hide and Very Hidden.
    /// </summary>
    private void EnableItemMemuButton() {
      DevExpress.XtraTreeList.TreeListMultiSelection itemsSelected = this.trLeft.Selection;
      bool hide = false, show = false, sheetOnly = true;
      // With exactly one node selected, in-place editing and Rename, Print and Save As are
      // allowed. With more than one, they are disabled. With none, these items are left as they
      // were.
      if (itemsSelected.Count == 1) {
        this.trLeft.Columns[0].OptionsColumn.AllowEdit = true;
        if (itemsSelected[0].Level == 0) {
          // For a workbook node, each of its sheets is checked.
          foreach (TreeListNode sheet in itemsSelected[0].Nodes) {
            if ((sheet.Tag == this.Hidden) || (sheet.Tag == this.HiddenVery))
              hide = true;
            else
              show = true;
          }
        }
        else {
          if ((itemsSelected[0].Tag == this.Hidden) || (itemsSelected[0].Tag == this.HiddenVery))
            hide = true;
          else
            show = true;
        }
        this.saveAsExecute.Enabled = true;
        this.barBtRename.Enabled = true;
        this.barBtnPrint.Enabled = true;
      }
      // sheetOnly goes false when the selection spans more than one workbook. A new run is counted
      // each time the parent Id changes between consecutive selected sheets. For example, sheets
      // from A, A, B give m = 2, and sheets from A, B, A give m = 3.
      if (itemsSelected.Count > 1) {
        int countWBParent = 0, m = 0, lastParent = -1;
        this.trLeft.Columns[0].OptionsColumn.AllowEdit = false;
        for (int i = 0; i < itemsSelected.Count; i++) {
          if (itemsSelected[i].Level == 0) {
            countWBParent = countWBParent + 1;
            foreach (TreeListNode sheet in itemsSelected[i].Nodes) {
              if ((sheet.Tag == this.Hidden) || (sheet.Tag == this.HiddenVery))
                hide = true;
              else
                show = true;
            }
          }
          else {
            if ((itemsSelected[i].Tag == this.Hidden) || (itemsSelected[i].Tag == this.HiddenVery))
              hide = true;
            else
              show = true;
            if (lastParent != itemsSelected[i].ParentNode.Id)
              m = m + 1;
            lastParent = itemsSelected[i].ParentNode.Id;
          }
        }
        // Either more than one selected workbook node or sheets from more than one run makes the
        // selection ambiguous for adding a sheet.
        if (countWBParent > 1 || m > 1)
          sheetOnly = false;
        this.barBtRename.Enabled = false;
        this.barBtnPrint.Enabled = false;
        this.saveAsExecute.Enabled = false;
      }
      // These values are applied even when nothing is selected. In that case hide and show are
      // false and sheetOnly is true.
      this.barBtVeryHidden.Enabled = show;
      this.barButtonItem8.Enabled = show;
      this.barButtonItem7.Enabled = hide;
      this.miChart.Enabled = sheetOnly;
      this.miWSheet.Enabled = sheetOnly;
      this.miMacros.Enabled = sheetOnly;
      this.miMacrosInt.Enabled = sheetOnly;
      this.miDialog.Enabled = sheetOnly;
      // Template entries start at link index 6 of mnuNew and follow the same rule as the
      // sheet-type entries.
      for (int i = 6; i < this.mnuNew.ItemLinks.Count; i++) {
        this.mnuNew.ItemLinks[i].Item.Enabled = sheetOnly;
      }
    }

    /// <summary>
    /// Restores the focused node saved in trLeft_MouseUp, but only when NeedRestoreFocused is true.
    /// </summary>
    private void mnuPopup_CloseUp(object sender, EventArgs e) {
      if (this.NeedRestoreFocused) {
        this.trLeft.FocusedNode = SavedFocused;
      }
    }

    /// <summary>
    /// Rewrites Excel's sheet order in every workbook to match the child order of its node in the
    /// tree. Sort_Click calls it after sorting the nodes. The active workbook and sheet are
    /// recorded by name first and activated again at the end.
    /// </summary>
    private void SetPosLikeInTree() {
      object Act_Sheet = null;
      Excel._Workbook Act_Workbook = ((Excel._Application)this.ExcelAppObj).ActiveWorkbook;
      if (Act_Workbook != null) {
        try {
          ((Excel._Application)this.ExcelAppObj).ScreenUpdating = false;
          string ActiveWorkbookName = Act_Workbook.Name;
          Act_Sheet = ((Excel._Application)this.ExcelAppObj).ActiveSheet;
          string ActiveSheetName = (string)Act_Sheet.GetType().InvokeMember("Name",
                System.Reflection.BindingFlags.GetProperty, null, Act_Sheet, null);
          TreeListNode workBook = null;
          TreeListNode sheet = null;
          // Every root node is processed, not only the sorted ones, so unsorted workbooks are
          // rewritten in their current tree order.
          for (int iBooks = 0; iBooks < this.trLeft.Nodes.Count; iBooks++) {
            workBook = this.trLeft.Nodes[iBooks];
            Excel._Workbook WBI = null;
            Excel.Sheets ListSh = null;
            object cursheet = null;
            object ActiveSheet = null;
            Excel.Workbooks listWB = ((Excel._Application)this.ExcelAppObj).Workbooks;
            if (listWB != null) {
              try {
                WBI = (listWB.get_Item(workBook.GetValue(0).ToString()) as Excel._Workbook);
                ListSh = WBI.Sheets;
                // The first tree child is first moved before Excel's first sheet. Each later child
                // is then moved after the one placed before it. For example, a tree order C, A, B
                // gives C first, then A after C, then B after A.
                ActiveSheet = ListSh.get_Item(1);
                cursheet = ListSh.get_Item(GetNodeSheetName(workBook.Nodes[0]));
                // A very hidden sheet is made visible for the Move and set back to very hidden
                // straight away.
                if (workBook.Nodes[0].Tag == this.HiddenVery) {
                  cursheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, cursheet,
                      new object[] { true });
                  cursheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, cursheet,
                      new object[] { ActiveSheet, Type.Missing });
                  cursheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, cursheet,
                      new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
                }
                else {
                  cursheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, cursheet,
                         new object[] { ActiveSheet, Type.Missing });
                }
                // ActiveSheet is reused as the anchor, meaning the sheet placed last, and not as
                // Excel's active sheet.
                ActiveSheet = cursheet;
                for (int iSheets = 0; iSheets < workBook.Nodes.Count; iSheets++) {
                  sheet = workBook.Nodes[iSheets];
                  cursheet = ListSh.get_Item(GetNodeSheetName(sheet));
                  if (sheet.Tag == this.HiddenVery) {
                    cursheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, cursheet,
                        new object[] { true });
                    cursheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, cursheet,
                        new object[] { Type.Missing, ActiveSheet });
                    cursheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, cursheet,
                        new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
                  }
                  else {
                    cursheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, cursheet,
                           new object[] { Type.Missing, ActiveSheet });
                  }
                  ActiveSheet = cursheet;
                }
              }
              finally {
                if (cursheet != null) {
                  adxUtils.ReleaseComObject(cursheet);
                }
                if (ActiveSheet != null) {
                  adxUtils.ReleaseComObject(ActiveSheet);
                }
                if (ListSh != null) {
                  adxUtils.ReleaseComObject(ListSh);
                }
                if (WBI != null) {
                  adxUtils.ReleaseComObject(WBI);
                }
                adxUtils.ReleaseComObject(listWB);
              }
            }
          }
          // The original workbook and sheet are found again by the names saved at the start,
          // because the moves may have changed the active sheet.
          Act_Workbook = ((Excel._Application)this.ExcelAppObj).Workbooks.get_Item(ActiveWorkbookName);
          Act_Sheet = Act_Workbook.Sheets.get_Item(ActiveSheetName);
          Act_Sheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, Act_Sheet, null);
        }
        finally {
          if (Act_Sheet != null) {
            adxUtils.ReleaseComObject(Act_Sheet);
          }
          adxUtils.ReleaseComObject(Act_Workbook);
          ((Excel._Application)this.ExcelAppObj).ScreenUpdating = true;
        }
      }
    }

    /// <summary>
    /// Returns the sheet name as Excel knows it. The " [Hidden]" or " [VeryHidden]" suffix is
    /// removed when the node's Tag marks it hidden or very hidden. For example, "Data [Hidden]" (13
    /// characters) has "[Hidden]" found within its last 8 characters, and removing 9 characters
    /// from index 4 leaves "Data". "Data [VeryHidden]" (17 characters) likewise loses its last 13.
    /// </summary>
    private string GetNodeSheetName(TreeListNode NodeSheet) {
      string sheetname = NodeSheet.GetValue(0).ToString();
      // The Tag decides whether the suffix is stripped. A visible sheet whose real name ends in
      // "[Hidden]" keeps its full name.
      if (NodeSheet.Tag == this.Hidden) {
        int NameLenghted = sheetname.Length;
        if (sheetname.IndexOf("[Hidden]", NameLenghted - 8, 8) >= 0) {
          sheetname = sheetname.Remove(NameLenghted - 9, 9);
        }
      }
      if (NodeSheet.Tag == this.HiddenVery) {
        int NameLenghted = sheetname.Length;
        if (sheetname.IndexOf("[VeryHidden]", NameLenghted - 12, 12) >= 0) {
          sheetname = sheetname.Remove(NameLenghted - 13, 13);
        }
      }
      return sheetname;
    }

    /// <summary>
    /// Set to true while this pane's own tree operations change Excel (delete, hide, drag and drop,
    /// focus sync), and cleared again in their finally blocks.
    /// </summary>
    public bool dosort = false;
    /// <summary>
    /// Sorts the sheets of the selected workbooks by name and then reorders them in Excel. A
    /// temporary column is filled with clean sheet names as the sort key, the tree is sorted on it,
    /// the column is removed, and SetPosLikeInTree copies the new order into Excel. The add-in's
    /// SheetActivate handler is detached during the reorder.
    /// </summary>
    private void Sort_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      DevExpress.XtraTreeList.TreeListMultiSelection selectItems = this.trLeft.Selection;
      if (selectItems.Count > 0) {
        System.Windows.Forms.SortOrder SortBy = System.Windows.Forms.SortOrder.None;
        try {
          // Tag "400" means ascending and "410" descending. Any other tag leaves SortOrder.None.
          if (e.Item.Tag.ToString() == "400") SortBy = System.Windows.Forms.SortOrder.Ascending;
          if (e.Item.Tag.ToString() == "410") SortBy = System.Windows.Forms.SortOrder.Descending;
          this.AddIn.adxExcelEvents.SheetActivate -= new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_SheetActivate);
          // The added column becomes index 2, after the two designer columns, and is what
          // Columns[2] refers to below.
          this.trLeft.Columns.Add();
          for (int i = 0; i < selectItems.Count; i++) {
            TreeListNode selectItem = selectItems[i];
            if (this.Item != null) {
              // A selected sheet fills the sort key for its whole workbook. The GetValue(2) null
              // check skips a workbook that an earlier selected sheet has already filled.
              if (selectItem.Level == 1) {
                if (!selectItem.ParentNode.Selected) {
                  if (selectItem.GetValue(2) == null)
                    FillSortColumn(selectItem.ParentNode);
                }
              }
              else {
                FillSortColumn(selectItem);
              }
            }
          }
          // Sorting is applied through BeginSort and EndSort. For example, Sheet3, Sheet1, Sheet2
          // becomes Sheet1, Sheet2, Sheet3 when ascending.
          this.trLeft.BeginSort();
          this.trLeft.Columns[2].SortOrder = SortBy;
          this.trLeft.EndSort();
          // The sort order is cleared before the column is removed, so the tree keeps the new node
          // order but does not keep sorting.
          this.trLeft.Columns[2].SortOrder = System.Windows.Forms.SortOrder.None;
          this.trLeft.Columns.Remove(this.trLeft.Columns[2]);
          SetPosLikeInTree();
        }
        finally {
          this.AddIn.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_SheetActivate);
          trLeft.Focus();
        }
      }
    }

    /// <summary>
    /// Writes each child's clean name into column 2. A suffix therefore does not affect the order,
    /// and "Data [Hidden]" sorts as "Data".
    /// </summary>
    private void FillSortColumn(TreeListNode selectItem) {
      for (int i = 0; i < selectItem.Nodes.Count; i++) {
        TreeListNode WorkSheet = selectItem.Nodes[i];
        this.trLeft.BeginUpdate();
        WorkSheet.SetValue(2, GetNodeSheetName(WorkSheet));
        this.trLeft.EndUpdate();
      }
    }

    /// <summary>
    /// Shows Excel's built-in Save As dialog when a sheet node is focused, and the Save Workbook
    /// dialog when a workbook node is focused. Both act on Excel's active workbook. The tree is
    /// rebuilt only when the dialog returns true. Any exception is swallowed.
    /// </summary>
    private void saveAsExecute_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      try {

        TreeListNode nodeSelect = this.trLeft.FocusedNode;
        Excel.Dialog wCavasDialog = null;
        Excel.Dialogs wdlgs = ((Excel._Application)this.ExcelAppObj).Dialogs;
        if (wdlgs != null && nodeSelect != null) {
          try {
            if (nodeSelect.Level == 1) {
              wCavasDialog = wdlgs[Excel.XlBuiltInDialog.xlDialogSaveAs];
              if (wCavasDialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing)) {
                GetAppContents(null, false);
              }
            }
            else {
              wCavasDialog = wdlgs[Excel.XlBuiltInDialog.xlDialogSaveWorkbook];
              if (wCavasDialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing)) {
                GetAppContents(null, false);
              }

            }
          }
          finally {
            if (wCavasDialog != null) {
              adxUtils.ReleaseComObject(wCavasDialog);
            }
            adxUtils.ReleaseComObject(wdlgs);
          }
        }
        this.trLeft.Focus();
      }
      catch { }
    }

    /// <summary>
    /// Saves every workbook covered by the selection, as listed by FillMultiSelectArray, and then
    /// rebuilds the tree. The add-in's WorkbookAfterSave handler is detached around each Save and
    /// attached again in finally. Any exception ends the loop silently, so the remaining workbooks
    /// are not saved.
    /// </summary>
    private void barBtSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      try {
        object[] nodesSel = FillMultiSelectArray();
        foreach (object node in nodesSel) {
          TreeListNode nodeBook = node as TreeListNode;
          if (nodeBook != null) {
            Excel._Workbook wBook = null;
            Excel.Workbooks listwb = ((Excel._Application)this.ExcelAppObj).Workbooks;
            if (listwb != null) {
              try {
                this.AddIn.adxExcelEvents.WorkbookAfterSave -= new AddinExpress.MSO.ADXExcelWorkbookAfterSave_EventHandler(this.AddIn.adxExcelEvents_WorkbookAfterSave);
                wBook = (listwb.get_Item(nodeBook.GetValue(0).ToString()) as Excel._Workbook);
                wBook.Save();
              }
              finally {
                this.AddIn.adxExcelEvents.WorkbookAfterSave += new AddinExpress.MSO.ADXExcelWorkbookAfterSave_EventHandler(this.AddIn.adxExcelEvents_WorkbookAfterSave);
                adxUtils.ReleaseComObject(listwb);
                if (wBook != null) {
                  adxUtils.ReleaseComObject(wBook);
                }
              }
            }
          }
        }
        this.trLeft.Focus();
        GetAppContents(null, false);
      }
      catch { }
    }

    /// <summary>
    /// Returns the distinct workbook nodes of the selection: selected workbook nodes, plus the
    /// parent of each selected sheet whose workbook is not selected. A parent is skipped only when
    /// it matches the parent of the selected item just before. For example, Book1/S1, Book1/S2,
    /// Book2/S1 gives Book1 and Book2.
    /// </summary>
    private object[] FillMultiSelectArray() {
      DevExpress.XtraTreeList.TreeListMultiSelection selectItems = this.trLeft.Selection;
      object[] nodesSel = new object[0]; int count = 0;
      for (int i = 0; i < selectItems.Count; i++) {
        if (selectItems[i].Level == 0) {
          Array.Resize(ref nodesSel, count + 1);
          nodesSel[count] = selectItems[i];
          count++;
        }
        else {
          if (!selectItems[i].ParentNode.Selected) {
            if (i != 0) {
              // After a selected workbook node, the sheet's parent is always added, because the
              // previous item has no parent to compare with.
              if (selectItems[i - 1].Level == 0) {
                Array.Resize(ref nodesSel, count + 1);
                nodesSel[count] = selectItems[i].ParentNode;
                count++;
              }
              else {
                if (selectItems[i].ParentNode.Id != selectItems[i - 1].ParentNode.Id) {
                  Array.Resize(ref nodesSel, count + 1);
                  nodesSel[count] = selectItems[i].ParentNode;
                  count++;
                }
              }
            }
            else {
              Array.Resize(ref nodesSel, count + 1);
              nodesSel[count] = selectItems[i].ParentNode;
              count++;
            }
          }
        }
      }
      return nodesSel;
    }

    /// <summary>
    /// Reloads the whole tree from Excel.
    /// </summary>
    private void barBtRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      GetAppContents(null, false);
      this.trLeft.Focus();
    }


    /// <summary>
    /// Shows Excel's built-in Page Setup dialog for the active sheet. Errors are swallowed, and the
    /// tree gets the focus back.
    /// </summary>
    private void barBtnPageSetup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      try {
        Excel.Dialog wCavasDialog = null;
        Excel.Dialogs wdlgs = ((Excel._Application)this.ExcelAppObj).Dialogs;
        if (wdlgs != null) {
          try {
            wCavasDialog = wdlgs[Excel.XlBuiltInDialog.xlDialogPageSetup];
            wCavasDialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
          }
          finally {
            if (wCavasDialog != null) {
              adxUtils.ReleaseComObject(wCavasDialog);
            }
            adxUtils.ReleaseComObject(wdlgs);
            this.trLeft.Focus();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Shows Excel's built-in Print dialog. Ctrl+P reaches it through trLeft_KeyDown.
    /// </summary>
    private void barBtnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      try {
        Excel.Dialog wCavasDialog = null;
        Excel.Dialogs wdlgs = ((Excel._Application)this.ExcelAppObj).Dialogs;
        if (wdlgs != null) {
          try {
            wCavasDialog = wdlgs[Excel.XlBuiltInDialog.xlDialogPrint];
            wCavasDialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
          }
          finally {
            if (wCavasDialog != null) {
              adxUtils.ReleaseComObject(wCavasDialog);
            }
            adxUtils.ReleaseComObject(wdlgs);
            this.trLeft.Focus();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Shows Excel's built-in Open dialog with screen updating off. A true result rebuilds the
    /// tree, and an error while showing it is reported to the user.
    /// </summary>
    private void barBtOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      ((Excel._Application)this.ExcelAppObj).ScreenUpdating = false;
      try {
        Excel.Dialog wCavasDialog = null;
        Excel.Dialogs wdlgs = ((Excel._Application)this.ExcelAppObj).Dialogs;
        if (wdlgs != null) {
          try {
            wCavasDialog = wdlgs[Excel.XlBuiltInDialog.xlDialogOpen];
            try {
              if (wCavasDialog.Show(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing))
                GetAppContents(null, false);
            }
            catch (Exception Err) {
              MessageBox.Show(Err.Message, "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          finally {
            if (wCavasDialog != null) {
              adxUtils.ReleaseComObject(wCavasDialog);
            }
            adxUtils.ReleaseComObject(wdlgs);
          }
        }
      }
      finally {
        ((Excel._Application)this.ExcelAppObj).ScreenUpdating = true;
        trLeft.Focus();
      }
    }

    /// <summary>
    /// Starts in-place renaming of the focused node, but only when a workbook is open. The flag is
    /// cleared so that trLeft_ShowingEditor allows the editor.
    /// </summary>
    private void barBtRename_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      if (isOpenWBExists()) {
        this.mouseNotDoubleClick = false;
        this.trLeft.ShowEditor();
      }
    }

    /// <summary>
    /// When the editor opens, the node, its icon and its clean name are recorded. The editor shows
    /// the name without the hidden suffix, and icon 7 marks the node while it is being edited.
    /// Rename is disabled until trLeft_HiddenEditor enables it again.
    /// </summary>
    private void trLeft_ShownEditor(object sender, EventArgs e) {
      this.newName = string.Empty;
      this.barBtRename.Enabled = false;
      this.editNode = this.trLeft.FocusedNode;
      this.index = this.editNode.StateImageIndex;
      // editName is the name Excel uses. SetNewName compares it with newName and looks the sheet
      // or workbook up by it.
      this.editName = this.GetNodeSheetName(editNode);
      this.trLeft.ActiveEditor.EditValue = editName;
      this.editNode.StateImageIndex = 7;
    }

    /// <summary>
    /// When the editor closes, the rename is applied to Excel through SetNewName and the original
    /// icon is restored.
    /// </summary>
    private void trLeft_HiddenEditor(object sender, EventArgs e) {
      this.SetNewName(editNode);
      this.editNode.StateImageIndex = this.index;
      this.barBtRename.Enabled = true;
    }

    /// <summary>
    /// Keeps newName in step with the text as it is typed.
    /// </summary>
    private void repositoryItemTextEdit1_EditValueChanged(object sender, EventArgs e) {
      this.newName = this.trLeft.EditingValue.ToString();
    }

    /// <summary>
    /// Also records the committed cell value as the new name.
    /// </summary>
    private void trLeft_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e) {
      this.newName = e.Value.ToString();
    }

    /// <summary>
    /// Applies a rename made in the tree. A workbook is renamed by saving it under the new name
    /// with SaveAs. A sheet gets the new name through its Name property. In both cases the node
    /// shows what Excel reports afterwards. An empty, whitespace-only or unchanged name, or a
    /// failed rename, puts the old name back on the node.
    /// </summary>
    private void SetNewName(TreeListNode Item) {
      Excel._Workbook WorkBook = null;
      Excel.Sheets thisSheets = null;
      object thisSheet = null;
      Excel.Workbooks WorkBooks = ((Excel._Application)this.ExcelAppObj).Workbooks;
      if (WorkBooks != null) {
        try {
          // Level 0 is a workbook node and level 1 a sheet node.
          switch (Item.Level) {
            case 0:
              if ((this.editName != this.newName) && (this.newName != null) &&
                (this.newName.Trim() != string.Empty)) {
                WorkBook = WorkBooks.get_Item(this.editName);
                try {
                    if (this.newName == null || this.newName.Trim() == string.Empty) {
                      this.newName = this.editName;
                    }
                    // SaveAs writes the file under the new name, leaves the access mode unchanged
                    // and lets the user resolve any save conflict. A COMException, for example
                    // from cancelling, puts the old name back.
                    WorkBook.SaveAs(this.newName, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                      Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlUserResolution, Type.Missing, Type.Missing, Type.Missing);
                    // The name read back from Excel is shown, which can differ from what was
                    // typed.
                    this.newName = WorkBook.Name;
                    Item.SetValue(0, this.newName);
                }catch (System.Runtime.InteropServices.COMException){
                  Item.SetValue(0, this.editName);
                }
              }
              else {
                Item.SetValue(0, this.editName);
              }
              break;
            case 1:
              if ((this.editName != this.newName) && (this.newName != null) &&
                (this.newName.Trim() != string.Empty)) {
                try {
                  WorkBook = WorkBooks.get_Item(Item.ParentNode.GetValue(0).ToString());
                  // Sheet names are cut to 31 characters, Excel's limit. A 35-character entry
                  // keeps its first 31.
                  if (this.newName.Length > 31)
                    this.newName = this.newName.Remove(31, (this.newName.Length - 31));
                  thisSheets = WorkBook.Sheets;
                  // The sheet is found by its old name. After the Name is set, the name is read
                  // back, because that is the name Excel keeps.
                  thisSheet = thisSheets.get_Item(this.editName);
                  thisSheet.GetType().InvokeMember("Name",
                  System.Reflection.BindingFlags.SetProperty, null, thisSheet, new object[] { this.newName });
                  this.newName = (string)thisSheet.GetType().InvokeMember("Name",
                        System.Reflection.BindingFlags.GetProperty, null, thisSheet, null);
                  SetNameHidden(Item, this.newName);
                }
                catch {
                  // Any failure, such as a name Excel rejects or one already in use, puts the old
                  // name back together with the node's hidden suffix.
                  SetNameHidden(Item, this.editName);
                }
              }
              else {
                SetNameHidden(Item, this.editName);
              }
              break;
          }
        }
        finally {
          if (thisSheet != null) {
            adxUtils.ReleaseComObject(thisSheet);
          }
          if (thisSheets != null) {
            adxUtils.ReleaseComObject(thisSheets);
          }
          if (WorkBook != null) {
            adxUtils.ReleaseComObject(WorkBook);
          }
          adxUtils.ReleaseComObject(WorkBooks);
        }
      }
    }

    /// <summary>
    /// Writes the name to column 0, adding " [Hidden]" or " [VeryHidden]" when the Tag marks the
    /// node. This keeps the text in the form that GetNodeSheetName strips.
    /// </summary>
    private void SetNameHidden(TreeListNode Item, string sheetname) {
      if ((Item.Tag == this.Hidden) || (Item.Tag == this.HiddenVery)) {
        if (Item.Tag == this.Hidden)
          Item.SetValue(0, sheetname + " [Hidden]");
        else
          Item.SetValue(0, sheetname + " [VeryHidden]");
      }
      else {
        Item.SetValue(0, sheetname);
      }
    }

    // move sheet from tree.

    private enum DropTarget {
      AsChild,
      Above,
      Below
    }

    /// <summary>
    /// Node being renamed. trLeft_ShownEditor sets it, and trLeft_HiddenEditor uses it when the
    /// editor closes.
    /// </summary>
    private TreeListNode editNode;
    /// <summary>
    /// Set on every drag-image calculation and read in DoCopyMove at drop time, so it reflects the
    /// last pointer position over a node.
    /// </summary>
    private ADXExcelTaskPane1.DropTarget dropTarget;

    // end drag drop

    private void trLeft_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
      // Runs the drop by moving or copying sheets in Excel, and then rebuilds the tree from Excel,
      // not by moving the tree nodes.
      dosort = true;
      TreeListNode dragNode, targetNode;
      TreeList tl = sender as TreeList;
      Point p = tl.PointToClient(new Point(e.X, e.Y));
      // The drop target is the node under the drop point. With Ctrl held, KeyState bit 8, sheets
      // are copied; otherwise they are moved.
      targetNode = tl.CalcHitInfo(p).Node;
      Excel.Workbooks xlworkbooks = ((Excel._Application)this.ExcelAppObj).Workbooks;
      if (xlworkbooks != null) {
        try {
          this.AddIn.ExcelApp.ScreenUpdating = false;
          DevExpress.XtraTreeList.TreeListMultiSelection selectionItems = tl.Selection;
          for (int i = 0; i < selectionItems.Count; i++) {
            dragNode = selectionItems[i];
            try {
              // A sheet is handled on its own only when its workbook is not selected too. That
              // avoids handling it twice.
              if ((dragNode != null) && (dragNode.Level == 1) && (!dragNode.ParentNode.Selected)) {
                DoCopyMove(e, dragNode, targetNode, xlworkbooks);
              }
              // A selected workbook node moves or copies all of its sheets, one at a time, to the
              // target.
              if ((dragNode != null) && (dragNode.Level == 0)) {
                foreach (TreeListNode sheets in dragNode.Nodes) {
                  if (sheets != null) {
                    DoCopyMove(e, sheets, targetNode, xlworkbooks);
                  }
                }
              }
            }
            catch (Exception Err) {
              // Errors from late-bound Move or Copy arrive wrapped in a TargetInvocationException,
              // so the inner exception's message is shown. The loop then continues with the next
              // selected node.
              MessageBox.Show((Err.InnerException != null ? Err.InnerException : Err).Message, "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          // The effect is reset to None so the tree does not apply the drop to its own nodes. The
          // rebuild in finally shows the result instead.
          e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
        finally {
          // The full rebuild runs even when an operation failed, so the tree always matches Excel
          // after a drop.
          GetAppContents(null, true);
          dosort = false;
          this.AddIn.ExcelApp.ScreenUpdating = true;
          adxUtils.ReleaseComObject(xlworkbooks);
        }
      }

      trLeft.Focus();
    }

    /// <summary>
    /// Moves or copies the sheet of dragNode to the position given by targetNode and dropTarget.
    /// Both workbooks are found by node text and both sheets by their clean names. Above places the
    /// sheet after the target sheet, Below places it before it, and AsChild places it before the
    /// first sheet of the target workbook.
    /// </summary>
    private void DoCopyMove(System.Windows.Forms.DragEventArgs e, TreeListNode dragNode, TreeListNode targetNode, Excel.Workbooks workbooks) {
      Excel.Sheets thisSheets = null;
      Excel.Sheets targetSheets = null;
      object OldSheet = null;
      object refSheet = null;
      object refbSheet = null;
      Excel._Workbook targetWorkbook = null;
      object newActiveSheet = null;
      Excel._Workbook thisWorkbook = workbooks.get_Item(dragNode.ParentNode.GetValue(0).ToString()) as Excel._Workbook;
      if (thisWorkbook != null) {
        try {
          thisSheets = thisWorkbook.Sheets;
          OldSheet = thisSheets.get_Item(GetNodeSheetName(dragNode));
          // A very hidden sheet is made visible before the Copy or Move.
          if (dragNode.Tag == this.HiddenVery) {
            OldSheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OldSheet, new object[] { true });
          }
          // A sheet target gives its parent workbook, and a workbook target gives that workbook
          // itself.
          if (targetNode.Level == 1) {
            targetWorkbook = workbooks.get_Item(targetNode.ParentNode.GetValue(0).ToString()) as Excel._Workbook;
          }
          else {
            targetWorkbook = workbooks.get_Item(targetNode.GetValue(0).ToString()) as Excel._Workbook;
          }
          targetSheets = targetWorkbook.Sheets;
          if (this.dropTarget == ADXExcelTaskPane1.DropTarget.Above) {
            refSheet = targetSheets.get_Item(GetNodeSheetName(targetNode));
            // Bit 8 of KeyState is the Ctrl key, so Ctrl switches from Move to Copy. Passing the
            // reference sheet as the second argument means After.
            if ((e.KeyState & 8) == 8) {
              OldSheet.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { Type.Missing, refSheet });
            }
            else {
              OldSheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { Type.Missing, refSheet });
            }
          }

          // Passing the reference sheet as the first argument means Before.
          if (this.dropTarget == ADXExcelTaskPane1.DropTarget.Below) {
            refbSheet = targetSheets.get_Item(GetNodeSheetName(targetNode));
            if ((e.KeyState & 8) == 8) {
              OldSheet.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { refbSheet, Type.Missing });
            }
            else {
              OldSheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { refbSheet, Type.Missing });
            }
          }

          // A drop on a workbook node inserts before the sheet of that workbook's first child
          // node.
          if (this.dropTarget == ADXExcelTaskPane1.DropTarget.AsChild) {
            refbSheet = targetSheets.get_Item(GetNodeSheetName(targetNode.Nodes[0]));
            if ((e.KeyState & 8) == 8) {
              OldSheet.GetType().InvokeMember("Copy", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { refbSheet, Type.Missing });
            }
            else {
              OldSheet.GetType().InvokeMember("Move", System.Reflection.BindingFlags.InvokeMethod, null, OldSheet,
                new object[] { refbSheet, Type.Missing });
            }
          }

          // After the copy or move, the target workbook's active sheet is set to very hidden. This
          // relies on the moved or copied sheet having become the active one. The source of a copy
          // is set back to very hidden too.
          if (dragNode.Tag == this.HiddenVery) {
            newActiveSheet = targetWorkbook.ActiveSheet;
            newActiveSheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, newActiveSheet,
              new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
            if ((e.KeyState & 8) == 8)
              OldSheet.GetType().InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, OldSheet,
                new object[] { Excel.XlSheetVisibility.xlSheetVeryHidden });
          }
        }
        finally {
          if (newActiveSheet != null) {
            adxUtils.ReleaseComObject(newActiveSheet);
          }
          if (refSheet != null) {
            adxUtils.ReleaseComObject(refSheet);
          }
          if (refbSheet != null) {
            adxUtils.ReleaseComObject(refbSheet);
          }
          if (OldSheet != null) {
            adxUtils.ReleaseComObject(OldSheet);
          }
          if (targetSheets != null) {
            adxUtils.ReleaseComObject(targetSheets);
          }
          if (thisSheets != null) {
            adxUtils.ReleaseComObject(thisSheets);
          }
          if (targetWorkbook != null) {
            adxUtils.ReleaseComObject(targetWorkbook);
          }
          adxUtils.ReleaseComObject(thisWorkbook);
        }
      }
    }

    /// <summary>
    /// Sets the allowed effect while dragging over the tree from GetDragDropEffect, using the
    /// dragged node taken from the drag data.
    /// </summary>
    private void trLeft_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
      e.Effect = DragDropEffects.None;
      TreeListNode FocusedNode = this.trLeft.FocusedNode;
      TreeListNode dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
      e.Effect = GetDragDropEffect(sender as TreeList, dragNode, e.KeyState);
    }

    /// <summary>
    /// Decides the drag image and records in dropTarget where the sheets will land. The image is
    /// index 0 whenever a drop is allowed, and -1 hides it when GetDragDropEffect returns None for
    /// the focused node.
    /// </summary>
    private void trLeft_CalcNodeDragImageIndex(object sender, DevExpress.XtraTreeList.CalcNodeDragImageIndexEventArgs e) {
      int CursorType = -1;
      TreeList tl = sender as TreeList;
      if (this.GetDragDropEffect(tl, tl.FocusedNode, e.DragArgs.KeyState) == DragDropEffects.None) {
        e.ImageIndex = -1;
        return;
      }
      TreeListNode targetNode = e.Node;
      TreeListNode dragNode = e.DragArgs.Data.GetData(typeof(TreeListNode)) as TreeListNode;

      // Any workbook node gives AsChild, meaning the sheets are inserted at the start of that
      // workbook.
      if (targetNode.Level == 0) {
        e.ImageIndex = 0;
        CursorType = 0;
      }
      else {
        Point pt = e.PtClient;
        // The pointer is compared with the middle of the row under it. For a row from Y 40 to 58,
        // the middle is 49: Y 52 gives 1 (Above) and Y 45 gives 2 (Below). At exactly Y 49 neither
        // branch runs, CursorType stays -1, and DoCopyMove matches none of its three cases.
        if (pt.Y > (trLeft.CalcHitInfo(e.PtClient).Bounds.Top + trLeft.CalcHitInfo(e.PtClient).Bounds.Bottom) / 2) {
          e.ImageIndex = 0;
          CursorType = 1;
        }
        if (e.PtClient.Y < (trLeft.CalcHitInfo(e.PtClient).Bounds.Top + trLeft.CalcHitInfo(e.PtClient).Bounds.Bottom) / 2) {
          e.ImageIndex = 0;
          CursorType = 2;
        }
      }
      // The cast relies on the enum order: 0 = AsChild, 1 = Above, 2 = Below. A workbook target
      // gives AsChild; the lower half of a sheet row gives Above (the target is above the dropped
      // sheet, which lands after it), the upper half Below (it lands before it).
      dropTarget = (ADXExcelTaskPane1.DropTarget)CursorType;
    }

    private void trLeft_CustomDrawNodeIndent(object sender, DevExpress.XtraTreeList.CustomDrawNodeIndentEventArgs e) {

    }

    /// <summary>
    /// Draws hidden and very hidden sheet nodes in gray, and light gray when focused, whether or
    /// not they are selected. When the tree does not have the focus, the focused node keeps a fixed
    /// light blue background with black text, or gray text if hidden, so it stays visible.
    /// </summary>
    private void trLeft_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e) {
      if (e.Node.ParentNode != null) {
        if ((e.Node.Tag == this.Hidden) || (e.Node.Tag == this.HiddenVery)) {
          if (e.Node.Selected) {
            if (e.Node.Focused) {
              e.Appearance.ForeColor = Color.LightGray;
            }
            else {
              e.Appearance.ForeColor = Color.Gray;
            }
          }
          else {
            if (e.Node.Focused) {
              e.Appearance.ForeColor = Color.LightGray;
            }
            else {
              e.Appearance.ForeColor = Color.Gray;
            }
          }
        }
      }
      // This block runs after the hidden coloring and overrides it for the focused node when the
      // tree is not focused.
      if (!trLeft.Focused) {
        if (e.Node.Focused) {
          e.Appearance.BackColor = Color.FromArgb(157, 195, 234);
          e.Appearance.ForeColor = Color.Black;
          if ((e.Node.Tag == this.Hidden) || (e.Node.Tag == this.HiddenVery)) {
            e.Appearance.ForeColor = Color.Gray;
          }
        }
      }
    }

    /// <summary>
    /// Returns the drag effect for the node under the mouse. Dropping is not allowed with no
    /// dragged node, with no node under the mouse, onto a selected node, or onto a sheet whose
    /// workbook is selected. Otherwise Ctrl (KeyState bit 8) gives Copy and no Ctrl gives Move,
    /// each with Scroll so the tree can scroll while dragging.
    /// </summary>
    private DragDropEffects GetDragDropEffect(TreeList tl, TreeListNode dragNode, int keyState) {
      TreeListNode targetNode;
      Point p = tl.PointToClient(Control.MousePosition);
      targetNode = tl.CalcHitInfo(p).Node;
      if ((dragNode != null)) {
        if ((targetNode != null) && (!targetNode.Selected)) {
          if (targetNode.Level == 1) {
            // A sheet under a selected workbook would be part of the moved group itself, so it
            // cannot be a target.
            if (targetNode.ParentNode.Selected)
              return DragDropEffects.None;
            if ((keyState & 8) == 8)
              return DragDropEffects.Copy | DragDropEffects.Scroll;
            else
              return DragDropEffects.Move | DragDropEffects.Scroll;
          }
          else {
            if ((keyState & 8) == 8)
              return DragDropEffects.Copy | DragDropEffects.Scroll;
            else
              return DragDropEffects.Move | DragDropEffects.Scroll;
          }
        }
      }
      return DragDropEffects.None;
    }


    #endregion

    #region Обработка нажатия кнопок

    /// <summary>
    /// After Excel leaves cell edit mode, the main buttons are enabled again and the tree's window
    /// is re-enabled through EnableWindow.
    /// </summary>
    private void ADXExcelTaskPane1_ADXAfterCellEdit(object sender, AddinExpress.XL.ADXAfterCellEditEventArgs e) {
      this.barBtNew.Enabled = true;
      this.barBtOpen.Enabled = true;
      this.barBtRename.Enabled = true;
      this.barBtDelete.Enabled = true;
      this.barBtSortAZ.Enabled = true;
      this.barBtSortZA.Enabled = true;
      EnableWindow(this.trLeft.Handle, true);
    }

    /// <summary>
    /// While a cell is being edited in Excel, any tree rename in progress is closed, the main
    /// buttons are disabled, and the tree's window is disabled, so the user cannot change workbooks
    /// in the middle of the edit.
    /// </summary>
    private void ADXExcelTaskPane1_ADXBeforeCellEdit(object sender, AddinExpress.XL.ADXBeforeCellEditEventArgs e) {
      this.trLeft.HideEditor();
      this.barBtNew.Enabled = false;
      this.barBtOpen.Enabled = false;
      this.barBtRename.Enabled = false;
      this.barBtDelete.Enabled = false;
      this.barBtSortAZ.Enabled = false;
      this.barBtSortZA.Enabled = false;
      EnableWindow(this.trLeft.Handle, false);
    }

    private void trLeft_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e) {

    }

    /// <summary>
    /// Makes Excel follow the tree: activates the focused workbook node's workbook, or the focused
    /// sheet node's sheet (found by its clean name). The add-in's WorkbookActivate handler is
    /// detached and dosort is set during the call, and both are restored in finally. If anything
    /// throws, the tree is rebuilt from Excel.
    /// </summary>
    private void FocusedNodeChanged() {
      try {
        if (this.trLeft.FocusedNode != null) {
          try {
            this.dosort = true;
            this.AddIn.adxExcelEvents.WorkbookActivate -= new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_WorkbookActivate);

            TreeListNode selectItem = this.trLeft.FocusedNode;
            Excel._Workbook book = null;
            Excel.Sheets wsheets = null;
            object curSheet = null;
            Excel.Workbooks listwb = ((Excel._Application)this.ExcelAppObj).Workbooks;
            if (listwb != null) {
              try {
                switch (selectItem.Level) {
                  case 0:
                    book = listwb.get_Item(selectItem.GetValue(0).ToString()) as Excel._Workbook;
                    book.Activate();
                    break;
                  case 1:
                    book = listwb.get_Item(selectItem.ParentNode.GetValue(0).ToString()) as Excel._Workbook;
                    wsheets = book.Sheets;
                    // A very hidden sheet cannot be activated by Excel. The resulting exception
                    // reaches the outer catch and causes a rebuild.
                    curSheet = wsheets.get_Item(GetNodeSheetName(selectItem));
                    curSheet.GetType().InvokeMember("Activate",
                    System.Reflection.BindingFlags.InvokeMethod, null, curSheet, null);
                    break;
                }
              }
              finally {
                if (curSheet != null) {
                  adxUtils.ReleaseComObject(curSheet);
                }
                if (wsheets != null) {
                  adxUtils.ReleaseComObject(wsheets);
                }
                if (book != null) {
                  adxUtils.ReleaseComObject(book);
                }
                adxUtils.ReleaseComObject(listwb);
              }
            }
          }
          finally {
            this.dosort = false;
            this.AddIn.adxExcelEvents.WorkbookActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.AddIn.adxExcelEvents_WorkbookActivate);
          }
        }
        this.trLeft.Focus();
      }
      catch
      {
        // A failure, such as a node whose workbook no longer exists, makes the tree reload to
        // match Excel.
        GetAppContents(null, false);
      }
    }

    /// <summary>
    /// Closes the workbook of the focused node, or of its parent when a sheet is focused. Excel may
    /// ask about unsaved changes, and the tree is rebuilt in finally whatever the result. With no
    /// focused node, the user is asked to choose a workbook.
    /// </summary>
    private void barBtnCloseWbook_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      TreeListNode nodeSelect = this.trLeft.FocusedNode;
      if (nodeSelect != null) {
        string thisWorkBook;
        if (nodeSelect.Level == 0) {
          thisWorkBook = nodeSelect.GetValue(0).ToString();
        }
        else {
          thisWorkBook = nodeSelect.ParentNode.GetValue(0).ToString();
        }
        Excel._Workbook wBook = null;
        Excel.Workbooks listwb = ((Excel._Application)this.ExcelAppObj).Workbooks;
        if (listwb != null) {
          try {
            wBook = listwb.get_Item(thisWorkBook) as Excel._Workbook;
            wBook.Close(
              Type.Missing,  // Save changes
              Type.Missing,    // File name
              Type.Missing);  // Route Workbook 
          }
          finally {
            GetAppContents(null, false);
            if (wBook != null) {
              adxUtils.ReleaseComObject(wBook);
            }
            adxUtils.ReleaseComObject(listwb);
          }
        }
      }else
        MessageBox.Show("You should allocate a workbook which you want to close.",
          "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
      trLeft.Focus();
    }

    #endregion



    /// <summary>
    /// Cancels a splitter move that would make the pane narrower than 300 pixels while the pane is
    /// wider than the new size. For example, a width of 350 and a new width of 280 is cancelled,
    /// while a new width of 320 is allowed.
    /// </summary>
    private void ADXExcelTaskPane1_ADXSplitterMove(object sender, AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventArgs e) {
      Size newSize = e.NewRegionSize;
      if (newSize.Width < 300) {
        if (this.Width - e.NewRegionSize.Width > 0) {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Shows the about form. If it returns Abort, the pane is closed and the ribbon and command-bar
    /// buttons are reset to unpressed.
    /// </summary>
    private void taskPaneTemplate1_AdxAboutClick(object sender, EventArgs e) {
      using (AdxThreadInfo async = new AdxThreadInfo()) {
        if (async.ShowAboutForm(false) == DialogResult.Abort) {
          this.Close();
          AddIn.adxRibbonButton1.Pressed = false;
          AddIn.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
          AddIn.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
        }
      }
    }

    /// <summary>
    /// Opens help_cl.chm from the application folder at the "./wbm/howto.html" topic. GetFileName
    /// leaves the literal name unchanged.
    /// </summary>
    private void taskPaneTemplate1_AdxHelpClick(object sender, EventArgs e) {
      AddinExpress.Addins.Common.adxHtmlHelp.ShowHelp(System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("help_cl.chm")), "./wbm/howto.html");
    }

    /// <summary>
    /// Passes the string from GenerateSupportMail to the shell, which opens it with its default
    /// handler.
    /// </summary>
    private void taskPaneTemplate1_AdxSupportClick(object sender, EventArgs e) {
      using (AdxThreadInfo async = new AdxThreadInfo()) {
        System.Diagnostics.Process.Start(async.GenerateSupportMail("Workbook Manager for Microsoft Excel", false));
      }
    }

    /// <summary>
    /// Hides the Activate button when Method2 returns true for this product and help file.
    /// </summary>
    private void taskPaneTemplate1_AdxActivateClick(object sender, EventArgs e) {
      using (AdxThreadInfo async = new AdxThreadInfo()) {
        string sHelpFile = System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("Help.chm"));
        if (async.AppObject.Method2("Workbook Manager for Microsoft Excel", sHelpFile, "Excel")) {
          this.taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;
        }
      }
    }

    /// <summary>
    /// Opens a web page in the default browser through the shell.
    /// </summary>
    private void taskPaneTemplate1_AdxLogoClick(object sender, EventArgs e) {
      System.Diagnostics.Process.Start("http://www.ixnenex.example/excel-addins-collection/index.php");
    }


    /// <summary>
    /// Turns the key event into a single Keys value and compares it with the shortcuts of the bar
    /// items. A match calls the item's handler directly with synthetic click arguments. For
    /// example, Ctrl+N is Keys.N plus Keys.Control, which equals miNewWBook's shortcut.
    /// </summary>
    private void trLeft_KeyDown(object sender, KeyEventArgs e) {
      // Modifier flags are added to the key code so the value can be compared with
      // BarShortcut.Key, which stores them combined.
      int Key = (int)e.KeyCode;
      if (e.Control) Key += (int)Keys.Control;
      if (e.Alt) Key += (int)Keys.Alt;
      if (e.Shift) Key += (int)Keys.Shift;
      // The synthetic arguments carry barBtDelete, so its "500" tag routes into the close/delete
      // branch.
      if (Key == (int)this.barBtDelete.ItemShortcut.Key) {
        DevExpress.XtraBars.ItemClickEventArgs eDelClose = new DevExpress.XtraBars.ItemClickEventArgs(
                          this.barBtDelete, null);
        barBtCommonMnu_ItemClick(null, eDelClose);
      }
      // Ctrl+N creates a workbook and Ctrl+Alt+W adds a worksheet. The miWSheet item carries tag
      // 200 into miSheet_ItemClick.
      if (Key == (int)this.miNewWBook.ItemShortcut.Key) {
        DevExpress.XtraBars.ItemClickEventArgs eNew = new DevExpress.XtraBars.ItemClickEventArgs(
                          this.miNewWBook, null);
        miNewWBook_ItemClick(null, eNew);
      }
      if (Key == (int)this.miWSheet.ItemShortcut.Key) {
        DevExpress.XtraBars.ItemClickEventArgs eNew = new DevExpress.XtraBars.ItemClickEventArgs(
                          this.miWSheet, null);
        miSheet_ItemClick(null, eNew);
      }
      if (Key == (int)this.barBtnPrint.ItemShortcut.Key) {
        DevExpress.XtraBars.ItemClickEventArgs eNew = new DevExpress.XtraBars.ItemClickEventArgs(
                          this.barBtnPrint, null);
        barBtnPrint_ItemClick(null, eNew);
      }
      if (Key == (int)this.barBtOpen.ItemShortcut.Key) {
        DevExpress.XtraBars.ItemClickEventArgs eNew = new DevExpress.XtraBars.ItemClickEventArgs(
                          this.barBtOpen, null);
        barBtOpen_ItemClick(null, eNew);
      }
      if (!trLeft.Focused)
        trLeft.Focus();
    }

    /// <summary>
    /// Navigation keys move the focused node, so Excel is then made to follow the tree through
    /// FocusedNodeChanged. PageUp and PageDown do this only without Ctrl.
    /// </summary>
    private void trLeft_KeyUp(object sender, KeyEventArgs e) {
      switch (e.KeyCode) {
        case Keys.Up:
        case Keys.Down:
        case Keys.Home:
        case Keys.End:
          this.FocusedNodeChanged();
          break;
      }

      if (!e.Control) {
        switch (e.KeyCode) {
          case Keys.PageDown:
          case Keys.PageUp:
            this.FocusedNodeChanged();
            break;
        }
      }
      if (!trLeft.Focused)
        trLeft.Focus();

    }

    /// <summary>
    /// Filters keys while the pane has the focus. The six shortcut keys pass. Combinations with
    /// only Shift return early and keep the default action. Every other key gets Action Disable.
    /// For example, Shift+Down passes, while a plain Down or Ctrl+S is disabled.
    /// </summary>
    private void ADXExcelTaskPane1_ADXKeyFilter(object sender, AddinExpress.XL.ADXKeyFilterEventArgs e) {
      int Key = (int)e.KeyCode;
      if (e.Control) Key += (int)Keys.Control;
      if (e.Alt) Key += (int)Keys.Alt;
      if (e.Shift) Key += (int)Keys.Shift;
      if (
        (Key != (int)this.barBtDelete.ItemShortcut.Key) &&
        (Key != (int)this.miNewWBook.ItemShortcut.Key) &&
        (Key != (int)this.miWSheet.ItemShortcut.Key) &&
        (Key != (int)this.barBtnPrint.ItemShortcut.Key) &&
        (Key != (int)this.barBtOpen.ItemShortcut.Key) &&
        (Key != (int)this.barBtRename.ItemShortcut.Key)
        ) {
        // The early return also skips the refocus at the end of the method.
        if (e.Shift && !e.Alt && !e.Control) {
          return;
        }
        e.Action = AddinExpress.XL.ADXKeyFilterAction.Disable;
      }
      if (!trLeft.Focused)
        trLeft.Focus();

    }

    /// <summary>
    /// Decides whether the in-place editor may open. It is cancelled when exactly one node is
    /// selected and the focused node is not that node, or when the last mouse action was a single
    /// click.
    /// </summary>
    private void trLeft_ShowingEditor(object sender, CancelEventArgs e) {
      if ((this.trLeft.Selection.Count == 1) && !(this.trLeft.FocusedNode.Selected))
        e.Cancel = true;
      if (this.mouseNotDoubleClick)
        e.Cancel = true;
      // The flag is cleared on every attempt, so a click only blocks the editor activation that
      // directly follows it.
      this.mouseNotDoubleClick = false;
    }


    /// <summary>
    /// Created in the constructor and again in the close-button handler from the add-in's registry
    /// key.
    /// </summary>
    private adxRegistry Reg;

    /// <summary>
    /// Tree iteration operation that finds the sheet node with the given sheet name under the
    /// workbook with the given name and focuses it. With aCheckActive set, the check mark moves
    /// from the previously focused node to the found node. Names are compared with the raw node
    /// text, so a hidden sheet matches only if the name passed includes its suffix.
    /// </summary>
    public class SyncActiveSelectionOperation : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation {
      public SyncActiveSelectionOperation(string AWorkBookName, string ASheetName, bool ACheckActive) {
        aWorkBookName = AWorkBookName;
        aSheetName = ASheetName;
        aCheckActive = ACheckActive;
      }

      /// <summary>
      /// Only level-1 nodes whose own text and parent text both match are acted on.
      /// </summary>
      public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node) {
        if ((node.Level == 1) && (node.GetValue(0).ToString() == aSheetName)
          && (node.ParentNode.GetValue(0).ToString() == aWorkBookName)) {
          if (aCheckActive) {
            if (node.TreeList.FocusedNode != null) node.TreeList.FocusedNode.Checked = false;
            node.TreeList.SetFocusedNode(node);
            if (node.TreeList.FocusedNode != null) node.TreeList.FocusedNode.Checked = true;
          }
          else {
            node.TreeList.SetFocusedNode(node);
          }
          // Clearing FindNext makes CanContinueIteration return false, so iteration stops after
          // the first match.
          FindNext = false;
        }
      }

      public override bool CanContinueIteration(DevExpress.XtraTreeList.Nodes.TreeListNode node) {
        return FindNext;
      }

      private bool aCheckActive;
      private System.String aWorkBookName = string.Empty;
      private System.String aSheetName = string.Empty;
      bool FindNext = true;
    }


    /// <summary>
    /// Node focused when the context menu opened, restored on close-up when NeedRestoreFocused is
    /// true.
    /// </summary>
    private TreeListNode SavedFocused;
    private bool NeedRestoreFocused;
    /// <summary>
    /// mouseNotDoubleClick is true after a single click and blocks the editor once in
    /// trLeft_ShowingEditor. When mouseLeftClick is false, GetAppContents replaces the selection
    /// with the active sheet's node.
    /// </summary>
    bool mouseNotDoubleClick = false, mouseLeftClick;
    /// <summary>
    /// Selection state of the node at a Ctrl+click press, which trLeft_MouseUp uses to finish the
    /// toggle.
    /// </summary>
    bool NodeSelection;
    /// <summary>
    /// Marker objects stored in sheet node Tags. Tags are compared to them with ==, which on object
    /// compares references, so a Tag must be set from these fields; a string built elsewhere with
    /// the same text would not match.
    /// </summary>
    Object Hidden = "Hidden";
    Object HiddenVery = "VHidden";
    /// <summary>
    /// Icon index of the node being renamed, saved while the editor shows icon 7.
    /// </summary>
    private int index;
    /// <summary>
    /// editName is the name before editing and newName the typed text. SetNewName compares them
    /// when the editor closes.
    /// </summary>
    string editName = string.Empty, newName = string.Empty;

  }
}
