/*
 * Runs an Excel add-in that shows a workbook manager task pane, offered from a ribbon button, two
 * command bar buttons and a Ctrl+S shortcut. At startup it switches the thread culture to Excel's
 * UI language, applies a skin matching the Office color scheme, and installs a window-procedure
 * hook on the current thread. Excel workbook, sheet, save and protected-view events, plus the
 * hook, keep the pane's tree of workbooks and sheets in sync. The pane is shown only through
 * ShowFindPanel, because automatic pane creation is cancelled. The closing workbook's name is
 * recorded first, and WorkbookClose removes its node later when the hook sees its window go away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using System.IO;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.Skins;
namespace AddinExpress.AddIns.xlWorkbookManager
{
    [
      GuidAttribute("4CCBF8B2-BC25-4668-8C2D-891A32A80C91"),
      ProgId("xlWorkbookManager.AddinModule"),
      ComVisible(false)]
    public class AddinModule : ADXAddinModule
    {
        public ADXCommandBar cmdBar;
        public ADXRibbonTab adxRibbon;
        public ADXExcelAppEvents adxExcelEvents;
        private ADXRibbonGroup adxRibbonGroup1;
        public ADXRibbonButton adxRibbonButton1;
        public ADXCommandBarButton adxCommandBarButton1;
        public ADXCommandBar adxCmdBarPopup;
        private ADXCommandBarPopup adxCommandBarPopup1;
        public ADXCommandBarButton adxCommandBarButton2;
        private ADXExcelTaskPanesManager xlFManager;
        private ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem1;
        private ImageList imageList1;
        private ImageList imageList2;
        private ADXKeyboardShortcut KeyShortcut;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

      public AddinModule()
      {
          // Registers the assembly holding the custom skins before InitializeComponent runs, so
          // the DefaultLookAndFeel component and later SetSkinStyle calls can resolve those skins
          // by name.
          DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
          InitializeComponent();
          // NOTE: "Shared" means persisting per workbook/document
          // "adxRibbonGroup1.Shared" has to be set to "false"
          CurrentInstance = this;
          // Overrides the designer value of true, which is set inside InitializeComponent, so the
          // group is not stored per workbook.
          adxRibbonGroup1.Shared = false;
      }

    #region Add-in Express automatic code
    // Required by Designer
    private System.ComponentModel.IContainer components;
    
    // NOTE: The following procedure is required by Add-in Express
    // Do not modify it or move it to another module
    /// <summary>
    /// Required method for Automation server! Do not modify
    /// the contents of this method with the code editor.
    /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.cmdBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.adxCmdBarPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.xlFManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
            this.adxExcelTaskPanesCollectionItem1 = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
            this.KeyShortcut = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            // 
            // cmdBar
            // 
            this.cmdBar.CommandBarName = "IxneNex.com";
            this.cmdBar.CommandBarTag = "80768703-dc9d-47b7-a80c-90452d4957c8";
            this.cmdBar.Controls.Add(this.adxCommandBarButton1);
            this.cmdBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdBar.UpdateCounter = 23;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = "Workbook manager for Excel";
            this.adxCommandBarButton1.ControlTag = "5daf82a6-11ae-4795-be0b-8a2ab2e9e2e8";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList1;
            this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.adxCommandBarButton1.TooltipText = "Workbook manager for Excel";
            this.adxCommandBarButton1.UpdateCounter = 15;
            this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "WM-16.bmp");
            // 
            // adxRibbon
            // 
            this.adxRibbon.Caption = "Toolkit.example";
            this.adxRibbon.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbon.Id = "IXNENEX.TAB";
            this.adxRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbon.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Workbook Manager";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_870adbea171a499d894be097bcefe97b";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbonGroup1.Shared = true;
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Workbook Manager";
            this.adxRibbonButton1.Id = "adxRibbonButton_a9ae7693b03740a59acc5366069314a2";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList2;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonExcelWorkbook;
            this.adxRibbonButton1.ScreenTip = "Workbook Manager for Microsoft Excel";
            this.adxRibbonButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.adxRibbonButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "WM-32.png");
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.NewWorkbook += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_NewWorkbook);
            this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.WorkbookOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookOpen);
            this.adxExcelEvents.WorkbookActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
            this.adxExcelEvents.WorkbookDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookDeactivate);
            this.adxExcelEvents.WorkbookBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxExcelEvents_WorkbookBeforeClose);
            this.adxExcelEvents.WorkbookNewSheet += new AddinExpress.MSO.ADXExcelWorkbook_EventHandler(this.adxExcelEvents_WorkbookNewSheet);
            this.adxExcelEvents.ProtectedViewWindowActivate += new AddinExpress.MSO.ADXExcelProtectedViewWindowActivate_EventHandler(this.adxExcelEvents_ProtectedViewWindowActivate);
            this.adxExcelEvents.ProtectedViewWindowDeactivate += new AddinExpress.MSO.ADXExcelProtectedViewWindowDeactivate_EventHandler(this.adxExcelEvents_ProtectedViewWindowDeactivate);
            this.adxExcelEvents.WorkbookAfterSave += new AddinExpress.MSO.ADXExcelWorkbookAfterSave_EventHandler(this.adxExcelEvents_WorkbookAfterSave);
            // 
            // adxCmdBarPopup
            // 
            this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
            this.adxCmdBarPopup.CommandBarTag = "24229ccd-67f8-4579-af51-f90ebb2fdd21";
            this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
            this.adxCmdBarPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCmdBarPopup.UpdateCounter = 26;
            // 
            // adxCommandBarPopup1
            // 
            this.adxCommandBarPopup1.Caption = "Toolkit.example";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.adxCommandBarPopup1.UpdateCounter = 9;
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = "Workbook Manager for Excel";
            this.adxCommandBarButton2.ControlTag = "7870af2b-05bd-4105-afa2-3b99f9445f63";
            this.adxCommandBarButton2.Image = 0;
            this.adxCommandBarButton2.ImageList = this.imageList1;
            this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.adxCommandBarButton2.UpdateCounter = 14;
            this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton2_Click);
            // 
            // xlFManager
            // 
            this.xlFManager.Items.Add(this.adxExcelTaskPanesCollectionItem1);
            this.xlFManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlFManager_ADXBeforeTaskPaneInstanceCreate);
            this.xlFManager.SetOwner(this);
            // 
            // adxExcelTaskPanesCollectionItem1
            // 
            this.adxExcelTaskPanesCollectionItem1.AllowedDropPositions = AddinExpress.XL.ADXExcelAllowedDropPositions.adxadpLeft | AddinExpress.XL.ADXExcelAllowedDropPositions.adxadpRight;
            this.adxExcelTaskPanesCollectionItem1.AlwaysShowHeader = true;
            this.adxExcelTaskPanesCollectionItem1.CloseButton = true;
            this.adxExcelTaskPanesCollectionItem1.IsDragDropAllowed = true;
            this.adxExcelTaskPanesCollectionItem1.IsHiddenStateAllowed = false;
            this.adxExcelTaskPanesCollectionItem1.Position = AddinExpress.XL.ADXExcelTaskPanePosition.adxpLeft;
            this.adxExcelTaskPanesCollectionItem1.TaskPaneClassName = "AddinExpress.AddIns.xlWorkbookManager.ADXExcelTaskPane1";
            this.adxExcelTaskPanesCollectionItem1.UseOfficeThemeForBackground = true;
            // 
            // KeyShortcut
            // 
            this.KeyShortcut.ShortcutText = "Ctrl+S";
            this.KeyShortcut.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.KeyShortcut.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.KeyShortcut_Action);
            // 
            // AddinModule
            // 
            this.AddinName = "Workbook Manager for Microsoft Excel";
            this.HandleShortcuts = true;
            this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.adxBootAtFirst;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);

        }
        /// <summary>
    /// Required by the ADX VSTA loader
    /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily, so callers never receive null even if
            // InitializeComponent has not run.
            if(components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
    /// <summary>
    /// Required method for Add-in Express Automation registration.
    /// Do not modify the contents of this method with the code editor.
    /// </summary>
    [ComRegisterFunction()]
    public static void AddinRegister(Type t)
    {
      // Performs the library's COM registration for this module type when the assembly is
      // registered.
      ADXRegister(t);
    }

    /// <summary>
    /// Required method for Add-in Express Automation unregistration
    /// Do not modify the contents of this method with the code editor.
    /// </summary>
    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t)
    {
      // Undoes the registration done by AddinRegister.
      ADXUnregister(t);
    }
    public override void UninstallControls()
    {
      base.UninstallControls();
    }
    
    #endregion

    #region User Code

    #region Fields

    /// <summary>
    /// Set by the constructor, so it points at the most recently created module.
    /// </summary>
    public static AddinModule CurrentInstance;

        /// <summary>
        /// Returns null when the host is not an Excel application object, which is why the event
        /// handlers begin with a null check.
        /// </summary>
        public Excel._Application ExcelApp
        {
            // A plain cast would throw on a non-Excel host; 'as' returns null instead.
            get { return HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }

        /// <summary>
        /// Created in AddinStartupComplete only after the user-control check passes. DoClick and
        /// the protected-view handlers write ItemVisible through it.
        /// </summary>
        adxRegistry Reg;
        /// <summary>
        /// Culture built from Excel's UI language ID during AddinInitialize.
        /// </summary>
        CultureInfo newCulture;
        /// <summary>
        /// Thread culture captured before the switch, so AddinBeginShutdown can restore it.
        /// </summary>
        CultureInfo OldCulture;

        /// <summary>
        /// Hook that forwards each message sent to window procedures on the add-in's thread to
        /// OnHookMessage. It is installed at startup and disposed at shutdown.
        /// </summary>
        WinAPI.CallWndProcHook messageHook;
        /// <summary>
        /// Name of the workbook last deactivated or about to close. WorkbookClose uses it to find
        /// the tree node to remove.
        /// </summary>
        private string NameDeleteWorkbook;
        /// <summary>
        /// Remembers that the pane was visible when a protected-view window took focus, so the pane
        /// can be shown again when that window loses focus.
        /// </summary>
        private bool maintenanceItemVisible;

    #endregion



    public void RegistrySave()
    {
       
    }

      /// <summary>
      /// Shows a stop-icon message box using the thread error text from Consts.
      /// </summary>
      public void ShowThreadExMessage()
      {
          MessageBox.Show(Consts.msgAdxThreadError, "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }

    void RegistryLoad()
    {

      }

    #region Events

        /// <summary>
        /// Runs before startup completes. It saves the current culture, switches the thread to a
        /// culture built from Excel's UI language ID, initializes the shared Excel utilities with
        /// the host, and applies the skin for the current Office color scheme.
        /// </summary>
        void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            OldCulture = Thread.CurrentThread.CurrentCulture;
            newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI));
            Thread.CurrentThread.CurrentCulture = newCulture;
            adxExcelUtils.Initialize(ExcelApp);
            ChangeSkinStyle(OfficeColorScheme);
        }

        void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Excel's UserControl is false when Excel was started by automation rather than by a
            // user. In that case none of the setup below runs: no registry wrapper, no help page
            // and no hook.
            if (!ExcelApp.UserControl) return;
            Reg = new adxRegistry(RegistryKey);
            // For an Excel version the utilities cannot identify, the buttons are reset and a
            // warning is shown once. The method then returns without installing the hook.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evUnknown)
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;

                // letters version not supported
                RegistryKey rk = null;
                try
                {
                    // Opens the key writable because the Started value may be written below. A
                    // failure to open is treated the same as a missing key.
                    rk = Registry.CurrentUser.OpenSubKey(@"Software\Add-in Express\Excel Add-ins Collection", true);
                }
                catch
                {
                    rk = null;
                }
                if (rk != null)
                {
                    // A missing Started value or one equal to 0 counts as not yet shown. After the
                    // warning the value is set to 1, so later starts stay silent.
                    if ((rk.GetValue("Started") == null) || (Convert.ToInt32(rk.GetValue("Started")) == 0))
                    {
                        // Fixed version string inserted into the warning text.
                        string currentAppVersion = "12.2.0";
                        XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to toolkit.example website to check for updates or email to support@toolkit.example."
                                           , currentAppVersion), "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        rk.SetValue("Started", 1, RegistryValueKind.DWord);
                    }
                    // Reset whenever the key exists, whether or not the warning was shown this
                    // time.
                    Reg.FirstStart = false;
                }
                return;
            }
            // Supported version: load settings, run the first-start check, then hook window
            // messages for the current thread.
            RegistryLoad();
            ShowHelpAbout();

            messageHook = new WinAPI.CallWndProcHook();
            // The hook raises OnMessage synchronously for every sent message on this thread, so
            // OnHookMessage must stay cheap.
            messageHook.OnMessage += new WinAPI.MessageHandler(OnHookMessage);
        }

      /// <summary>
      /// Reports whether Excel currently has an active protected-view window.
      /// </summary>
      internal bool IsProtectedView()
      {
          bool result = false;
          try
          {
              // The property is read late-bound by name, so any failure, such as a host without
              // the property, is caught and reported as false.
              object objApp = ExcelApp.GetType().InvokeMember("ActiveProtectedViewWindow",
                                             BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, ExcelApp, null);
              if (objApp != null)
              {
                  result = true;
                  // Only the COM reference obtained here is released; the result is just whether
                  // the reference was non-null.
                  adxUtils.ReleaseComObject(objApp);
              }
          }
          catch
          {
             
          }
          return result;
      }

      /// <summary>
      /// First-start routine using the same Started registry value as the unsupported-version
      /// warning. When the value is missing or 0, it shows the about form only if more than 5 trial
      /// days remain, for example 12 days shows it and 3 days skips it. It then opens the
      /// first-start page of the help file next to the add-in and sets Started to 1.
      /// </summary>
      private void ShowHelpAbout()
      {
          RegistryKey rk = null;
          try
          {
              rk = Registry.CurrentUser.OpenSubKey(@"Software\Add-in Express\Excel Add-ins Collection", true);
          }
          catch
          {
              rk = null;
          }
          if (rk != null)
          {
              if ((rk.GetValue("Started") == null) || (Convert.ToInt32(rk.GetValue("Started")) == 0))
              {
                  using (AdxThreadInfo ti = new AdxThreadInfo())
                  {
                      // The about form appears only when TrialDays is 6 or more.
                      if (ti.TrialDays > 5)
                      {
                          ti.ShowAboutForm(true);
                      }
                      adxHtmlHelp.ShowHelp(Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "/first-start.html");
                      rk.SetValue("Started", 1, RegistryValueKind.DWord);
                  }
              }
              // Cleared whenever the key exists, even if the first-start block was skipped.
              Reg.FirstStart = false;
          }
            
      }

      /// <summary>
      /// The ribbon button and both command bar buttons all route to DoClick.
      /// </summary>
      private void adxRibbonButton1_OnClick(object sender, IRibbonControl control, bool pressed)
      {
          DoClick(true);
      }

      private void adxCommandBarButton1_Click(object sender)
        {
            DoClick(false);
        }

        private void adxCommandBarButton2_Click(object sender)
        {
            DoClick(false);
        }

        /// <summary>
        /// Shared click handling. An unknown Excel version gets the warning and reset buttons. A
        /// protected-view window gets a message and the pane is hidden and marked not visible.
        /// Otherwise the trial check in ActivateTaskPane decides between toggling the pane and
        /// hiding it.
        /// </summary>
        private void DoClick(bool RibbonClick)
        {
            string currentAppVersion;
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evUnknown)
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;

                currentAppVersion = "12.2.0";
                XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to toolkit.example website to check for updates or email to support@toolkit.example."
                                   , currentAppVersion),
                             "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (IsProtectedView())
            {
                XtraMessageBox.Show(Consts.msgProtectViewMode, "Workbook Manager for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Unpresses the ribbon toggle and records the pane as not visible, so the button
                // state matches the hidden pane.
                adxRibbonButton1.Pressed = false;
                Reg.ItemVisible = false;
                // TaskPaneInstance stays null until ShowFindPanel first creates it, so it is
                // checked before Hide.
                if (xlFManager.Items[0].TaskPaneInstance != null) xlFManager.Items[0].TaskPaneInstance.Hide();
                return;
            }
            // The argument is always true here, so the result depends only on the trial state.
            bool Activate = ActivateTaskPane(true);
            if (Activate) ShowFindPanel();
            else if (adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null) adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();

        }

      /// <summary>
      /// Trial gate. It returns true for an activated copy or for more than 5 trial days left. For
      /// 5 or fewer days on an unactivated copy, such as 4, it shows the trial form and returns
      /// true only if that form returns OK. Passing false always returns false.
      /// </summary>
      private bool ActivateTaskPane(bool Activate)
      {
          if (Activate)
          {
              using (AdxThreadInfo ti = new AdxThreadInfo())
              {
                  // Checked after construction, so the final return false is reached only if this
                  // reference is null.
                  if (ti != null)
                  {
                      if (!ti.ActivatedVersion && ti.TrialDays <= 5)
                      {
                          if (ti.ShowTrialForm() == DialogResult.OK)
                          {
                              return true;
                          }
                          return false;
                      }
                      return true;
                  }
                  return false; 
              }
          }
          else
          {
              return false;
          }
      }

      /// <summary>
      /// Toggles the pane. Because xlFManager_ADXBeforeTaskPaneInstanceCreate cancels automatic
      /// creation, the instance is created here on first use by calling the item's non-public
      /// CreateTaskPane through reflection.
      /// </summary>
      private void ShowFindPanel()
      {
          if (xlFManager.Items[0].TaskPaneInstance == null)
          {
              xlFManager.Items[0].GetType().InvokeMember("CreateTaskPane", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, xlFManager.Items[0], null);
          }
          // A pane that is both active and visible is hidden; any other state is shown and given
          // focus. A second click on a focused pane therefore closes it.
          if (xlFManager.Items[0].TaskPaneInstance.Active && xlFManager.Items[0].TaskPaneInstance.Visible)
          {
              xlFManager.Items[0].TaskPaneInstance.Hide();
          }
          else
          {
              xlFManager.Items[0].TaskPaneInstance.Show();
              xlFManager.Items[0].TaskPaneInstance.Activate();
          }
      }

        /// <summary>
        /// Moves the pane's tree focus to the newly activated sheet. It rebuilds the tree, finds
        /// the top-level node whose first column equals the sheet's parent workbook name, then
        /// focuses the child whose first column equals the sheet name.
        /// </summary>
        public void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
            if (f == null) return;
            // Skipped while the pane is sorting, so the rebuild below does not interrupt that
            // work.
            if (f.dosort) return;
            if (!f.Visible) return;
            f.GetAppContents(null, false);
            // The sheet's Parent and Name are read late-bound, so hostObj may be any sheet type
            // that exposes them.
            Excel.Workbook AWorkbook = (Excel.Workbook)hostObj.GetType().InvokeMember("Parent", BindingFlags.GetProperty,
                                  null, hostObj, null);
            if (AWorkbook != null)
            {
               
                try
                {
                    // Scans every top-level node rather than stopping at the first match. If no
                    // child matches, focus is left unchanged.
                    for (int i = 0; i < f.trLeft.Nodes.Count; i++)
                    {
                        if (f.trLeft.Nodes[i].GetValue(0).ToString() == AWorkbook.Name)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode mNode = f.trLeft.Nodes[i];
                            string name = (string)hostObj.GetType().InvokeMember("Name", BindingFlags.GetProperty,
                                                            null, hostObj, null);
                            DevExpress.XtraTreeList.Nodes.TreeListNode FocNode = null;
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode fn in mNode.Nodes)
                            {
                                if (fn.GetValue(0).ToString() == name)
                                {
                                    FocNode = fn;
                                    break;
                                }
                            }
                            if (FocNode != null)
                            {
                                f.trLeft.FocusedNode = FocNode;
                            }
                        }

                    }
                }
                finally
                {
                    // Releases the workbook reference obtained through Parent, even if the tree
                    // search throws.
                    adxUtils.ReleaseComObject(AWorkbook);
                }
            }
        }

        /// <summary>
        /// Called from the hook when a matching window message arrives. It hides the pane when no
        /// workbooks remain, then removes the tree node named by NameDeleteWorkbook.
        /// </summary>
        private void WorkbookClose()
        {
            if (ExcelApp == null) return;
            ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
            if (f == null) return;
            if (!f.Visible) return;
            if (ExcelApp.Workbooks.Count == 0)
            {
                f.Visible = false;
            }
            if (f.trLeft != null)
            {
                // Matches on the "Worksheets tree" field. If the recorded name is not in the tree,
                // nothing is deleted and the buttons are left unchanged.
                DevExpress.XtraTreeList.Nodes.TreeListNode FocNode = f.trLeft.FindNodeByFieldValue("Worksheets tree", NameDeleteWorkbook);
                if (FocNode != null)
                {
                    f.trLeft.DeleteNode(FocNode);
                    // After the delete, the save, rename, delete and sort buttons are enabled only
                    // if the pane still reports an open workbook.
                    if (!f.isOpenWBExists())
                    {
                        f.barBtSave.Enabled = false;
                        f.barBtRename.Enabled = false;
                        f.barBtDelete.Enabled = false;
                        f.barBtSortAZ.Enabled = false;
                        f.barBtSortZA.Enabled = false;
                    }
                    else
                    {
                        f.barBtSave.Enabled = true;
                        f.barBtRename.Enabled = true;
                        f.barBtDelete.Enabled = true;
                        f.barBtSortAZ.Enabled = true;
                        f.barBtSortZA.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Records the closing workbook's name. The node is removed later by WorkbookClose, which
        /// the hook triggers.
        /// </summary>
        private void adxExcelEvents_WorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
            if (ExcelApp == null) return;
            Excel.Workbook ABook = (e.HostObject as Excel.Workbook);
            NameDeleteWorkbook = ABook.Name;
        }

        /// <summary>
        /// Also records the name on deactivation, so WorkbookClose has a name even for closes that
        /// do not raise BeforeClose first.
        /// </summary>
        private void adxExcelEvents_WorkbookDeactivate(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            Excel.Workbook ABook = (hostObj as Excel.Workbook);
            NameDeleteWorkbook = ABook.Name;
        }

        /// <summary>
        /// Reacts only to message id 2 sent to a window whose class name is EXCEL7 and ignores all
        /// others. Returning zero has no effect, because the hook always passes the message on.
        /// </summary>
        private IntPtr OnHookMessage(System.Windows.Forms.Message msg)
        {
            if (msg.Msg == 2)
            {
                if (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")
                {
                    WorkbookClose();
                }
            }
            return IntPtr.Zero;
        }

        private void WorkbookRefresh()
        {
            if (ExcelApp == null) return;
            try
            {
                ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
                if (f == null) return;
                if (!f.Visible) return;
                if (f.trLeft != null)
                {
                    f.GetAppContents(null, false);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Rebuilds the visible pane's tree with the opened workbook passed in. Nothing happens
        /// while the pane is missing or hidden.
        /// </summary>
        private void adxExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            if (xlFManager != null)
            {
                ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
                if (f == null) return;
                if (!f.Visible) return;
                else f.GetAppContents(hostObj as Excel.Workbook, false);
            }
        }

      /// <summary>
      /// New workbooks are handled like opened ones.
      /// </summary>
      private void adxExcelEvents_NewWorkbook(object sender, object hostObj)
      {
          if (ExcelApp == null) return;
          adxExcelEvents_WorkbookOpen(sender, hostObj);
      }

        /// <summary>
        /// Rebuilds the visible pane for the activated workbook, then enables or disables the save,
        /// rename, delete and sort buttons together, depending on whether an open workbook exists.
        /// </summary>
        public void adxExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);

            if (f != null)
            {
                if (f.Visible)
                {
                   f.GetAppContents(hostObj as Excel.Workbook, false);
                   if (!f.isOpenWBExists())
                   {
                       f.barBtSave.Enabled = false;
                       f.barBtRename.Enabled = false;
                       f.barBtDelete.Enabled = false;
                       f.barBtSortAZ.Enabled = false;
                       f.barBtSortZA.Enabled = false;
                   }
                   else
                   {
                       f.barBtSave.Enabled = true;
                       f.barBtRename.Enabled = true;
                       f.barBtDelete.Enabled = true;
                       f.barBtSortAZ.Enabled = true;
                       f.barBtSortZA.Enabled = true;
                   }
                }
            }

        }

        /// <summary>
        /// Reacts only when the new sheet is a worksheet of one of the two Excel 4 macro sheet
        /// types. It rebuilds the tree and focuses the new sheet under its workbook node, using the
        /// same name matching as SheetActivate.
        /// </summary>
        private void adxExcelEvents_WorkbookNewSheet(object sender, object workbook, object sheet)
        {
            if (ExcelApp == null) return;
            if (sheet is Excel.Worksheet)
            {
                if ((sheet as Excel.Worksheet).Type == Excel.XlSheetType.xlExcel4IntlMacroSheet
                    || (sheet as Excel.Worksheet).Type == Excel.XlSheetType.xlExcel4MacroSheet)
                {
                    ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
                    if (f == null) return;
                    if (!f.Visible) return;
                    f.GetAppContents(null, false);
                    if (workbook is Excel.Workbook)
                    {
                        // Looks up the workbook node by name in the "Worksheets tree" field. If no
                        // node is found, focus is left as it was.
                        DevExpress.XtraTreeList.Nodes.TreeListNode mNode = f.trLeft.FindNodeByFieldValue("Worksheets tree", (workbook as Excel.Workbook).Name);
                        if (mNode != null)
                        {
                            string name = (string)sheet.GetType().InvokeMember("Name", BindingFlags.GetProperty,
                                                            null, sheet, null);
                            DevExpress.XtraTreeList.Nodes.TreeListNode FocNode = null;
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode fn in mNode.Nodes)
                            {
                                if (fn.GetValue(0).ToString() == name)
                                {
                                    FocNode = fn;
                                    break;
                                }
                            }
                            if (FocNode != null)
                            {
                                f.trLeft.FocusedNode = FocNode;
                            }
                        }
                    }                   
                }
            }
        }

        /// <summary>
        /// Unsubscribes and disposes the hook before Excel shuts down, then restores the culture
        /// saved in AddinInitialize.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (messageHook != null)
            {
                messageHook.OnMessage -= new WinAPI.MessageHandler(OnHookMessage);
                messageHook.Dispose();
                messageHook = null;
            }
            if (OldCulture != null)
                Thread.CurrentThread.CurrentCulture = OldCulture;
      }

        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Runs for Ctrl+S, which the module handles because HandleShortcuts is on. It saves the
        /// active workbook itself and refreshes a visible pane. Every exception, including a failed
        /// save, is swallowed.
        /// </summary>
        private void KeyShortcut_Action(object sender)
        {
            try
            {
                // ActiveWorkbook is null when no workbook is active, in which case nothing is
                // saved.
                Excel.Workbook Book = ExcelApp.ActiveWorkbook;
                if (Book != null)
                {
                    try
                    {
                        Book.Save();
                        ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
                        if (f != null)
                        {
                            if (f.Visible)
                            {
                                f.GetAppContents(null, false);
                            }
                        }    
                    }
                    finally
                    {
                        // Releases the workbook reference whether or not Save or the refresh
                        // threw.
                        adxUtils.ReleaseComObject(Book);
                    }
                }    

            }
            catch
            {
              
            }
        }

        /// <summary>
        /// Refreshes a visible pane only when Excel reports that the save succeeded. A failed save
        /// leaves the tree unchanged.
        /// </summary>
        public void adxExcelEvents_WorkbookAfterSave(object sender, object workbook, bool success)
        {
            if (ExcelApp == null) return;
            if (workbook != null)
            {
                if (success)                
                {
                    ADXExcelTaskPane1 f = (xlFManager.Items[0].TaskPaneInstance as ADXExcelTaskPane1);
                    if (f != null)
                    {
                        if (f.Visible)
                        {
                            f.GetAppContents(null, false);
                        }
                    }
                }
            }
        }

      /// <summary>
      /// Cancels the manager's automatic pane creation on every request. ShowFindPanel creates the
      /// instance itself, so it appears only when the user asks.
      /// </summary>
      private void xlFManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
      {
          e.Cancel = true;
      }

      private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
      {
          ChangeSkinStyle(theme);
      }

      /// <summary>
      /// Maps the Office color scheme to a skin name and applies it as the default look and feel
      /// for every DevExpress control using it.
      /// </summary>
      public void ChangeSkinStyle(OfficeColorScheme theme)
      {
          UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
      }

        /// <summary>
        /// Hides the pane while a protected-view window is active. If the pane was visible,
        /// maintenanceItemVisible is set so the deactivate handler can restore it.
        /// </summary>
        private void adxExcelEvents_ProtectedViewWindowActivate(object sender, object protectedViewWindow)
        {
            if (ExcelApp == null) return;
            // Returns early when no workbooks are open or the pane was never created, so Hide
            // below is never called on null.
            if (ExcelApp.Workbooks.Count == 0) return;
            if (xlFManager.Items[0].TaskPaneInstance == null) return;
            if (!maintenanceItemVisible)
            {
                if (xlFManager.Items[0].TaskPaneInstance.Visible)
                {
                    maintenanceItemVisible = true;
                }
            }
            adxRibbonButton1.Pressed = false;
            Reg.ItemVisible = false;
            xlFManager.Items[0].TaskPaneInstance.Hide();
        }

        /// <summary>
        /// Shows the pane again and presses the ribbon toggle only if the activate handler recorded
        /// that the pane had been visible.
        /// </summary>
        private void adxExcelEvents_ProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
        {
            if (ExcelApp == null) return;
            if (maintenanceItemVisible)
            {
                adxRibbonButton1.Pressed = true;
                Reg.ItemVisible = true;
                xlFManager.Items[0].TaskPaneInstance.Show();
            }
        }
        #endregion

    /// <summary>
    /// Win32 interop used by the message hook: window class lookup, hook installation and the
    /// callback chain.
    /// </summary>
    internal class WinAPI
    {

        /// <summary>
        /// Hook ids as passed to SetWindowsHookEx. Only WH_CALLWNDPROC is used here.
        /// </summary>
        internal enum HookType : int
        {
            WH_JOURNALRECORD = 0,
            WH_JOURNALPLAYBACK = 1,
            WH_KEYBOARD = 2,
            WH_GETMESSAGE = 3,
            WH_CALLWNDPROC = 4,
            WH_CBT = 5,
            WH_SYSMSGFILTER = 6,
            WH_MOUSE = 7,
            WH_HARDWARE = 8,
            WH_DEBUG = 9,
            WH_SHELL = 10,
            WH_FOREGROUNDIDLE = 11,
            WH_CALLWNDPROCRET = 12,
            WH_KEYBOARD_LL = 13,
            WH_MOUSE_LL = 14
        }
        [DllImport("user32.dll")]
        internal static extern int GetClassName(IntPtr hwnd, [In, Out] StringBuilder lpClassName, int nMaxCount);
        /// <summary>
        /// Reads a window's class name into a 255-character buffer. It returns an empty string when
        /// GetClassName returns 0, meaning it failed or found no name.
        /// </summary>
        internal static string GetWindowClassName(IntPtr handle)
        {
            StringBuilder s = new StringBuilder(255);
            if (GetClassName(handle, s, 255) > 0)
                return s.ToString();
            else
                return string.Empty;
        }
        [DllImport("user32.dll")]
        internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
        internal delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Base hook. It installs a thread hook with a null module handle and calls the next hook
        /// by default. Subclasses override CallbackFunction to inspect messages first.
        /// </summary>
        internal class CustomHook
        {
            protected IntPtr HookHandle = IntPtr.Zero;
            /// <summary>
            /// Keeps the delegate referenced for the object's lifetime. Without this field the
            /// garbage collector could collect a delegate that native code still calls.
            /// </summary>
            protected WinAPI.HookProc CallbackDelegate;
            internal CustomHook(HookType hookType)
            {
                CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
                // Hooks only the calling thread. Here that is the thread that builds
                // CallWndProcHook in AddinStartupComplete.
                HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero, (int)GetCurrentThreadId());
            }
            internal CustomHook(HookType hookType, IntPtr HandleWindowOfThread)
            {
                uint threadID;
                // GetWindowThreadProcessId returns the id of the thread that created the window,
                // and that return value is the thread hooked here.
                int i = (int)GetWindowThreadProcessId(HandleWindowOfThread, out threadID);
                CallbackDelegate = new WinAPI.HookProc(CallbackFunction);
                HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero, i);
            }
            [DllImport("user32.dll")]
            internal static extern bool UnhookWindowsHookEx(IntPtr hhook);
            [DllImport("user32.dll")]
            internal static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);
            [DllImport("user32.dll", SetLastError = true)]
            internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
            [DllImport("kernel32.dll")]
            internal static extern uint GetCurrentThreadId();
            /// <summary>
            /// Removes the hook if one was installed. HookHandle is not cleared, so a second call
            /// would unhook the same handle again.
            /// </summary>
            internal virtual void Dispose()
            {
                if (HookHandle != IntPtr.Zero)
                    UnhookWindowsHookEx(HookHandle);
            }
            protected virtual int CallbackFunction(int code, IntPtr wParam, IntPtr lParam)
            {
                return CallNextHookEx(HookHandle, code, wParam, lParam);
            }
        }
        /// <summary>
        /// Managed layout of the data that lParam points to for this hook type. Field order must
        /// match the native structure for PtrToStructure to read it.
        /// </summary>
        public struct CWPSTRUCT
        {
            public IntPtr lParam;
            public IntPtr wParam;
            public Int32 message;
            public IntPtr hWnd;
        }
        internal delegate System.IntPtr MessageHandler(System.Windows.Forms.Message msg);
        internal class CallWndProcHook : CustomHook
        {

            internal CallWndProcHook()
                : base(HookType.WH_CALLWNDPROC)
            {
            }

            internal event MessageHandler OnMessage;

            /// <summary>
            /// Handles only calls where code is 0: it copies the message data and raises OnMessage
            /// synchronously. Every call, including other codes, is passed on through
            /// CallNextHookEx, so other hooks still see the message.
            /// </summary>
            protected override int CallbackFunction(int code, IntPtr wParam, IntPtr lParam)
            {
                if (code == 0)
                {
                    CWPSTRUCT CW = (CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPSTRUCT));
                    if (OnMessage != null)
                    {
                        OnMessage(System.Windows.Forms.Message.Create(CW.hWnd, CW.message, CW.wParam, CW.lParam));
                    }
                }
                return base.CallbackFunction(code, wParam, lParam);
            }
        }
    }

    #endregion
    }
}
