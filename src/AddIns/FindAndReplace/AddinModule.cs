using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using DevExpress.LookAndFeel;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// The Find and Replace add-in: a ribbon button, two command-bar buttons and a keyboard
    /// shortcut show and hide the pane; Excel's workbook and sheet events keep its "search in"
    /// tree up to date.
    /// </summary>
    [GuidAttribute("5B0D6A43-2C57-4F0B-9E0E-7C1A8F6D2B91"), ProgId("FindAndReplace.AddinModule"), ComVisible(false)]
    public class AddinModule : ADXAddinModule
    {
        private IContainer components;
        private ADXRibbonTab adxRibbon;
        private ADXRibbonGroup adxRibbonGroup1;
        private ADXRibbonButton adxRibbonButton1;
        private ADXCommandBar cmdBar;
        private ADXCommandBarButton adxCommandBarButton1;
        private ADXCommandBar adxCmdBarPopup;
        private ADXCommandBarPopup adxCommandBarPopup1;
        private ADXCommandBarButton adxCommandBarButton2;
        private ADXExcelAppEvents adxExcelEvents;
        private ADXExcelTaskPanesManager xlFManager;
        private ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem1;
        private ADXKeyboardShortcut KeyShortcut;

        /// <summary>
        /// Set in the constructor; FindPanel reads RegistryKey through it, so the module must exist
        /// before any pane.
        /// </summary>
        public static AddinModule CurrentInstance;
        private adxRegistry Reg;

        public AddinModule()
        {
            InitializeComponent();
            CurrentInstance = this;
            // InitializeComponent leaves the group shared; it must not persist per workbook.
            adxRibbonGroup1.Shared = false;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.adxRibbon = new ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new ADXRibbonButton(this.components);
            this.cmdBar = new ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new ADXCommandBarButton(this.components);
            this.adxCmdBarPopup = new ADXCommandBar(this.components);
            this.adxCommandBarPopup1 = new ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new ADXCommandBarButton(this.components);
            this.adxExcelEvents = new ADXExcelAppEvents(this.components);
            this.xlFManager = new ADXExcelTaskPanesManager(this.components);
            this.adxExcelTaskPanesCollectionItem1 = new ADXExcelTaskPanesCollectionItem(this.components);
            this.KeyShortcut = new ADXKeyboardShortcut(this.components);
            // 
            // adxRibbon
            // 
            this.adxRibbon.Caption = "Toolkit.example";
            this.adxRibbon.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbon.Id = "IXNENEX.TAB";
            this.adxRibbon.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbon.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Find and Replace";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Id = "IXNENEX.FAR.RIBBON.GROUP";
            this.adxRibbonGroup1.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbonGroup1.Shared = true;
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Find and Replace";
            this.adxRibbonButton1.Id = "IXNENEX.FAR.RIBBON.FIND_AND_REPLACE";
            this.adxRibbonButton1.Ribbons = ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbonButton1.ScreenTip = Consts.ProductName;
            this.adxRibbonButton1.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.adxRibbonButton1.OnClick += new ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // cmdBar
            // 
            this.cmdBar.CommandBarName = "IxneNex.com";
            this.cmdBar.CommandBarTag = "IXNENEX.FAR.COMMANDBAR";
            this.cmdBar.Controls.Add(this.adxCommandBarButton1);
            this.cmdBar.SupportedApps = ADXOfficeHostApp.ohaExcel;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = Consts.ProductNameShort;
            this.adxCommandBarButton1.ControlTag = "IXNENEX.FAR.COMMANDBAR.BUTTON";
            this.adxCommandBarButton1.Style = ADXMsoButtonStyle.adxMsoButtonCaption;
            this.adxCommandBarButton1.Click += new ADXClick_EventHandler(this.adxCommandBarButton_Click);
            // 
            // adxCmdBarPopup
            // 
            this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
            this.adxCmdBarPopup.CommandBarTag = "IXNENEX.FAR.MENUBAR";
            this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
            this.adxCmdBarPopup.SupportedApps = ADXOfficeHostApp.ohaExcel;
            // 
            // adxCommandBarPopup1
            // 
            this.adxCommandBarPopup1.Caption = "Toolkit.example";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = Consts.ProductNameShort;
            this.adxCommandBarButton2.ControlTag = "IXNENEX.FAR.MENU.BUTTON";
            this.adxCommandBarButton2.Style = ADXMsoButtonStyle.adxMsoButtonCaption;
            this.adxCommandBarButton2.Click += new ADXClick_EventHandler(this.adxCommandBarButton_Click);
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.SheetActivate += new ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.WorkbookActivate += new ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
            this.adxExcelEvents.WorkbookOpen += new ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.NewWorkbook += new ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.WorkbookNewSheet += new ADXExcelWorkbook_EventHandler(this.adxExcelEvents_WorkbookNewSheet);
            // 
            // xlFManager
            // 
            this.xlFManager.Items.Add(this.adxExcelTaskPanesCollectionItem1);
            this.xlFManager.ADXBeforeTaskPaneInstanceCreate += new ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlFManager_ADXBeforeTaskPaneInstanceCreate);
            this.xlFManager.SetOwner(this);
            // 
            // adxExcelTaskPanesCollectionItem1
            // 
            this.adxExcelTaskPanesCollectionItem1.AllowedDropPositions = ADXExcelAllowedDropPositions.adxadpLeft | ADXExcelAllowedDropPositions.adxadpRight;
            this.adxExcelTaskPanesCollectionItem1.AlwaysShowHeader = true;
            this.adxExcelTaskPanesCollectionItem1.CloseButton = true;
            this.adxExcelTaskPanesCollectionItem1.Position = ADXExcelTaskPanePosition.Right;
            this.adxExcelTaskPanesCollectionItem1.TaskPaneClassName = "AddinExpress.AddIns.FindAndReplace.FindTaskPane";
            this.adxExcelTaskPanesCollectionItem1.UseOfficeThemeForBackground = true;
            // 
            // KeyShortcut: the root module registers "Ctrl+F" and "Ctrl+Alt+F" for this add-in
            // 
            this.KeyShortcut.ShortcutText = "Ctrl+F";
            this.KeyShortcut.SupportedApps = ADXOfficeHostApp.ohaExcel;
            this.KeyShortcut.Action += new ADXAction_EventHandler(this.KeyShortcut_Action);
            // 
            // AddinModule
            // 
            this.AddinName = Consts.ProductName;
            this.HandleShortcuts = true;
            this.SupportedApps = ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.OfficeColorSchemeChanged += new OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
        }

        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        public Excel._Application ExcelApp
        {
            get { return HostApplication as Excel._Application; }
        }

        private FindTaskPane VisiblePane
        {
            get
            {
                FindTaskPane pane = adxExcelTaskPanesCollectionItem1.TaskPaneInstance as FindTaskPane;
                // Null when no pane was made or it is hidden; the Excel event handlers then do
                // nothing.
                return (pane != null && pane.Visible) ? pane : null;
            }
        }

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            adxExcelUtils.Initialize(ExcelApp);
            ChangeSkinStyle(OfficeColorScheme);
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // When another program started Excel the registry is not read: Reg stays null and the
            // shortcut stays Ctrl+F.
            if (!ExcelApp.UserControl) return;
            Reg = new adxRegistry(RegistryKey);
            // With the shortcut option off, Ctrl+F stays Excel's own Find.
            if (Reg.chUseShortCut == 0)
                KeyShortcut.ShortcutText = "Ctrl+Alt+F";
        }

        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            ChangeSkinStyle(theme);
        }

        public void ChangeSkinStyle(OfficeColorScheme theme)
        {
            UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
        }

        internal void ChangeButtonsState(bool APressed)
        {
            // The ribbon button and both command-bar buttons always show the same state.
            ADXMsoButtonState state = APressed ? ADXMsoButtonState.adxMsoButtonDown : ADXMsoButtonState.adxMsoButtonUp;
            adxRibbonButton1.Pressed = APressed;
            adxCommandBarButton1.State = state;
            adxCommandBarButton2.State = state;
        }

        private void adxRibbonButton1_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            DoClick();
        }

        private void adxCommandBarButton_Click(object sender)
        {
            DoClick();
        }

        private void KeyShortcut_Action(object sender)
        {
            DoClick();
        }

        /// <summary>
        /// Shows or hides the pane once the licence helper lets it open; otherwise the pane is
        /// hidden and the buttons go up.
        /// </summary>
        private void DoClick()
        {
            if (ActivateTaskPane())
                ShowFindPanel();
            else
            {
                // No instance exists until the pane is first shown, so there may be nothing to
                // hide.
                if (adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
                    adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
                ChangeButtonsState(false);
            }
        }

        /// <summary>
        /// A copy that is not activated and has five trial days or fewer left opens the pane only
        /// when the trial form is passed with OK.
        /// </summary>
        private bool ActivateTaskPane()
        {
            using (AdxThreadInfo ti = new AdxThreadInfo())
            {
                // Six or more trial days open the pane directly; at five or fewer, or when the
                // helper could not be created (0 days), the form decides.
                if (!ti.ActivatedVersion && ti.TrialDays <= 5)
                    return ti.ShowTrialForm() == DialogResult.OK;
                return true;
            }
        }

        /// <summary>
        /// Toggles the pane: an active, visible pane is hidden; otherwise it is created when
        /// needed, shown, and its "search in" tree is filled.
        /// </summary>
        private void ShowFindPanel()
        {
            ADXExcelTaskPanesCollectionItem item = xlFManager.Items[0];
            // Automatic creation is cancelled in xlFManager_ADXBeforeTaskPaneInstanceCreate, so
            // the non-public CreateTaskPane is called by name; a renamed method fails only at run
            // time.
            if (item.TaskPaneInstance == null)
                item.GetType().InvokeMember("CreateTaskPane", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, item, null);
            FindTaskPane pane = (FindTaskPane)item.TaskPaneInstance;
            // A visible pane without focus is activated and refreshed rather than hidden.
            if (pane.Active && pane.Visible)
                pane.Hide();
            else
            {
                pane.Show();
                pane.Activate();
                // The tree is filled before the active sheet is selected in it.
                pane.UpdateExcelContent();
                SyncActiveSheet(pane);
            }
            ChangeButtonsState(pane.Visible);
        }

        private void SyncActiveSheet(FindTaskPane pane)
        {
            Excel._Workbook book = ExcelApp.ActiveWorkbook;
            // A chart sheet is not a worksheet: the cast yields null and nothing is selected.
            Excel._Worksheet sheet = ExcelApp.ActiveSheet as Excel._Worksheet;
            if (book != null && sheet != null)
                pane.SyncTreeSelection(book.Name, sheet.Name);
        }

        private void xlFManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
            // The pane is created on demand by ShowFindPanel, after the licence check.
            e.Cancel = true;
        }

        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            FindTaskPane pane = VisiblePane;
            Excel._Worksheet sheet = hostObj as Excel._Worksheet;
            if (pane != null && sheet != null)
                pane.SyncTreeSelection(((Excel._Workbook)sheet.Parent).Name, sheet.Name);
        }

        private void adxExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            FindTaskPane pane = VisiblePane;
            if (pane == null) return;
            pane.UpdateExcelContent();
            SyncActiveSheet(pane);
        }

        private void adxExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            FindTaskPane pane = VisiblePane;
            if (pane != null)
                pane.UpdateExcelContent();
        }

        private void adxExcelEvents_WorkbookNewSheet(object sender, object workbook, object sheet)
        {
            // A new sheet rebuilds the tree as an opened workbook does.
            adxExcelEvents_WorkbookOpen(sender, workbook);
        }
    }
}
