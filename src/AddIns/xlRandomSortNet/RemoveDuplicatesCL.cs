/*
 * Hosts a Random Sorter add-in in Excel. It adds a ribbon button and two command-bar buttons that
 * toggle a floating task pane, keeps those buttons enabled only while a worksheet window is
 * usable, and puts the pane behind a licence check. At initialization it sets the thread culture
 * to Excel's UI language and installs a window hook. The hook turns the creation and destruction
 * of EXCEL7 windows into a registered message, which comes back through OnAddinSendMessage and
 * enables or disables the buttons. AdxThreadInfo wraps a licensing COM object; it is created for
 * each use inside a using block and shows the about and trial dialogs.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using AddinExpress.XL;
using AddinExpress.MSO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.AddIns.Templates;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;

namespace AddinExpress.AddIns.xlRandomSortNet {
  /// <summary>
  ///   ADX Add-in Module class 
  /// </summary>
  [ProgId("xlRandomSortNet.AddinModule")]
  [Guid("8707ECB5-5485-459F-AAB4-A1C5D9BFFE72")]
  [ComVisible(false)]
  public class AddinModule : ADXAddinModule {

    /// <summary>
    /// Assigned in the constructor. AddinStartupComplete reads RegistryKey through it, so it must
    /// be set before startup completes.
    /// </summary>
    public static AddinModule CurrentInstance;

    public AddinModule()
      : base() {
      // The skin assembly must be registered before InitializeComponent, which assigns the
      // "Ixnenex_Blue1" skin name.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(IxnenexSP).Assembly);

      InitializeComponent();
      CurrentInstance = this;

      // InitializeComponent sets Shared to true, so this line runs afterwards to override that
      // value.
      this.adxRibbonGroup1.Shared = false;
    }

    /// <summary>
    /// Builds every ribbon, command-bar, task-pane and event component. The ribbon button's click
    /// goes to DoClick(true). Both command-bar buttons share adxCommandBarButton1_Click, which
    /// calls DoClick(false).
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.adxRibbonTab1 = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.adxRibbonButtonRSorter = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.xlFManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
      this.adxExcelTaskPanesCollectionItem1 = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
      this.cmdBar = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.adxCmdBarPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
      this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      // 
      // adxRibbonTab1
      // 
      this.adxRibbonTab1.Caption = "IxneNex.com";
      this.adxRibbonTab1.Controls.Add(this.adxRibbonGroup1);
      this.adxRibbonTab1.Id = "IXNENEX.TAB";
      this.adxRibbonTab1.Ribbons = AddinExpress.MSO.ADXRibbons.msoRibbonExcelWorkbook;
      this.adxRibbonTab1.Shared = true;
      // 
      // adxRibbonGroup1
      // 
      this.adxRibbonGroup1.Caption = "Data Management";
      this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonRSorter);
      this.adxRibbonGroup1.Id = "IXNENEX.TAB.GROUPS.DATAMANAGEMENT";
      this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msoRibbonExcelWorkbook;
      this.adxRibbonGroup1.Shared = true;
      // 
      // adxRibbonButtonRSorter
      // 
      this.adxRibbonButtonRSorter.Caption = "Random Sorter";
      this.adxRibbonButtonRSorter.Id = "adxRibbonButton_b0c333bc14b84cf0af1e8732dab46005";
      this.adxRibbonButtonRSorter.Image = 0;
      this.adxRibbonButtonRSorter.ImageList = this.imageList1;
      this.adxRibbonButtonRSorter.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonButtonRSorter.Ribbons = AddinExpress.MSO.ADXRibbons.msoRibbonExcelWorkbook;
      this.adxRibbonButtonRSorter.ScreenTip = "Random Sorter for Microsoft Excel";
      this.adxRibbonButtonRSorter.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
      this.adxRibbonButtonRSorter.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "RS-32.ico");
      // 
      // xlFManager
      // 
      this.xlFManager.Items.Add(this.adxExcelTaskPanesCollectionItem1);
      this.xlFManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlFManager_ADXBeforeTaskPaneInstanceCreate);
      this.xlFManager.SetOwner(this);
      // 
      // adxExcelTaskPanesCollectionItem1
      // 
      this.adxExcelTaskPanesCollectionItem1.AllowedDropPositions = ((AddinExpress.XL.ADXExcelAllowedDropPositions)((((AddinExpress.XL.ADXExcelAllowedDropPositions.tdpTop | AddinExpress.XL.ADXExcelAllowedDropPositions.tdpRight)
                  | AddinExpress.XL.ADXExcelAllowedDropPositions.tdpBottom)
                  | AddinExpress.XL.ADXExcelAllowedDropPositions.tdpFloating)));
      this.adxExcelTaskPanesCollectionItem1.AlwaysShowHeader = true;
      this.adxExcelTaskPanesCollectionItem1.CloseButton = true;
      this.adxExcelTaskPanesCollectionItem1.IsDragDropAllowed = true;
      this.adxExcelTaskPanesCollectionItem1.IsHiddenStateAllowed = false;
      this.adxExcelTaskPanesCollectionItem1.Position = AddinExpress.XL.ADXExcelTaskPanePosition.tdpFloating;
      this.adxExcelTaskPanesCollectionItem1.Splitter = AddinExpress.XL.ADXExcelSplitter.tdsSplitterBar;
      this.adxExcelTaskPanesCollectionItem1.TaskPaneClassName = "AddinExpress.AddIns.xlRandomSortNet.TaskPaneRandomSorter";
      this.adxExcelTaskPanesCollectionItem1.UseOfficeThemeForBackground = true;
      // 
      // cmdBar
      // 
      this.cmdBar.CommandBarName = "IxneNex.com";
      this.cmdBar.CommandBarTag = "611ceea1-9ddf-4fbb-a3b1-3608f79f3540";
      this.cmdBar.Controls.Add(this.adxCommandBarButton1);
      this.cmdBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.cmdBar.UpdateCounter = 9;
      // 
      // adxCommandBarButton1
      // 
      this.adxCommandBarButton1.Caption = "Random sorter for Excel";
      this.adxCommandBarButton1.ControlTag = "ad3e917d-7a9b-4174-9c6c-5f43d9cd9315";
      this.adxCommandBarButton1.Image = 0;
      this.adxCommandBarButton1.ImageList = this.imageList2;
      this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonAutomatic;
      this.adxCommandBarButton1.TooltipText = "Random sorter for Excel";
      this.adxCommandBarButton1.UpdateCounter = 12;
      this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList2.Images.SetKeyName(0, "RS-16.bmp");
      // 
      // adxCmdBarPopup
      // 
      this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
      this.adxCmdBarPopup.CommandBarTag = "dbad8829-931b-4723-87b0-37a224d4bc4b";
      this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
      this.adxCmdBarPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxCmdBarPopup.UpdateCounter = 10;
      // 
      // adxCommandBarPopup1
      // 
      this.adxCommandBarPopup1.Caption = "IxneNex.com";
      this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
      this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.adxCommandBarPopup1.UpdateCounter = 4;
      // 
      // adxCommandBarButton2
      // 
      this.adxCommandBarButton2.Caption = "Random Sorter for Excel";
      this.adxCommandBarButton2.ControlTag = "8e1d1059-b896-4d86-a453-c603b1c91fe7";
      this.adxCommandBarButton2.Image = 0;
      this.adxCommandBarButton2.ImageList = this.imageList2;
      this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonAutomatic;
      this.adxCommandBarButton2.UpdateCounter = 10;
      this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // adxExcelEvents
      // 
      this.adxExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
      this.adxExcelEvents.WindowResize += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowResize);
      // 
      // defaultLookAndFeel1
      // 
      this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      // 
      // AddinModule
      // 
      this.AddinName = "Random Sorter for Microsoft Excel";
      this.HandleShortcuts = true;
      this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.lbLoadFirstTime;
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
      this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
      this.OnSendMessage += new AddinExpress.MSO.ADXSendMessage_EventHandler(this.OnAddinSendMessage);
      this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);

    }
    /// <summary>
    /// Creates the container lazily, so callers get a non-null container even before
    /// InitializeComponent has run.
    /// </summary>
    public override System.ComponentModel.IContainer GetContainer() {
      if (components == null)
        components = new System.ComponentModel.Container();
      return components;
    }
    /// <summary>
    /// COM registration and unregistration both delegate to the base module's static helpers.
    /// </summary>
    [ComRegisterFunction()]
    public static void AddinRegister(System.Type t) {
      ADXAddinModule.ADXRegister(t);
    }
    [ComUnregisterFunction()]
    public static void AddinUnregister(System.Type t) {
      ADXAddinModule.ADXUnregister(t);
    }
    #region ADX Designer generated code
    public override void UninstallControls() {
      
      base.UninstallControls();
    }
    #endregion

    #region Add-in Express Excel's Manager
    private const int WM_USER = 1024;
    private const int WM_DESTROY = 0x2;
    private const int WM_CREATE  = 0x1;
    /// <summary>
    /// The message is registered by name, so the hook callback and OnAddinSendMessage use the same
    /// id. LParam then tells which window event happened: 240 on destroy, 15 on create.
    /// </summary>
    private uint userMsg = WinAPI.RegisterWindowMessage("WM_RandomSortCommand");

    /// <summary>
    /// Created in AddinStartupComplete only when a user started Excel. Both startup branches set
    /// FirstStart to false through it, and PanelVisible restores the button state.
    /// </summary>
    private adxRegistry Reg;
    public CultureInfo newCulture;
    /// <summary>
    /// Captured in AddinInitialize and restored in AddinBeginShutdown. The null check there covers
    /// a shutdown that runs without initialization.
    /// </summary>
    private CultureInfo OldCulture = null;
    /// <summary>
    /// Lives from AddinInitialize to AddinBeginShutdown, where it is unsubscribed and disposed.
    /// </summary>
    private WinAPI.CallWndProcHook messageHook;
    public AddinExpress.MSO.ADXRibbonTab adxRibbonTab1;
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
    public AddinExpress.MSO.ADXRibbonButton adxRibbonButtonRSorter;
    private AddinExpress.XL.ADXExcelTaskPanesManager xlFManager;
    private AddinExpress.XL.ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem1;
    public AddinExpress.MSO.ADXCommandBar cmdBar;
    public AddinExpress.MSO.ADXCommandBar adxCmdBarPopup;
    public AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
    public AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
    private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
    private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
    #endregion

    private ImageList imageList1;
    private ImageList imageList2;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Disabling also releases the pressed state and hides the pane if one exists, so a hidden pane
    /// never pairs with a pressed button. Enabling only turns the buttons back on and leaves the
    /// pane and pressed state alone.
    /// </summary>
    public void EnableButtons(bool AEnabled) {
      if (!AEnabled) {
        this.adxRibbonButtonRSorter.Pressed = false;
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
        if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null) {
          ((AddinExpress.Extensions.ADXForm)this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance).Hide();
        }
      }
      this.adxRibbonButtonRSorter.Enabled = AEnabled;
      if (this.adxCommandBarButton1 != null)
        this.adxCommandBarButton1.Enabled = AEnabled;
      if (this.adxCommandBarButton2 != null)
        this.adxCommandBarButton2.Enabled = AEnabled;
    }

    /// <summary>
    /// Yields null when the host object is not an Excel _Application. The application event
    /// handlers check for that before use.
    /// </summary>
    public Microsoft.Office.Interop.Excel._Application ExcelApp {
      get { return this.HostApplication as Microsoft.Office.Interop.Excel._Application; }
    }

    #region AddinModule event handlers

    /// <summary>
    /// Order matters here. The culture is switched before adxExcelUtils.Initialize runs. The skin
    /// is applied from the current Office color scheme before form skinning is enabled.
    /// </summary>
    private void AddinModule_AddinInitialize(object sender, EventArgs e) {
      OldCulture = Thread.CurrentThread.CurrentCulture;
      // The UI language id is an LCID; for example, 1033 gives the en-US culture for the add-in
      // thread.
      newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
      System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
      messageHook = new WinAPI.CallWndProcHook();
      messageHook.OnMessage += new WinAPI.MessageHandler(OnHookMessage);

      adxExcelUtils.Initialize(ExcelApp);

      ChangeSkinStyle(this.OfficeColorScheme);
      DevExpress.Skins.SkinManager.EnableFormSkins();
    }

    /// <summary>
    /// Re-enables all buttons when the add-in unloads, so none is left disabled.
    /// </summary>
    private void AddinModule_AddinFinalize(object sender, EventArgs e) {
      EnableButtons(true);
    }

    private void AddinModule_AddinStartupComplete(object sender, System.EventArgs e) {
      // When Excel was started by automation rather than by a user, the method stops here. Reg
      // then stays unset and no dialog is shown.
      if (!ExcelApp.UserControl)
        return;

      Reg = new adxRegistry(CurrentInstance.RegistryKey);

      // For an unrecognized Excel version, all buttons are forced up. The unsupported-version
      // message appears only while the Started value is missing or 0; after that, Started is set
      // to 1 so later starts stay silent.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.unknown) {
        this.adxRibbonButtonRSorter.Pressed = false;
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
        RegistryKey registry_key = null;
        try {
          registry_key = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
        } catch {
          registry_key = null;
        }
        if (registry_key != null) {
          if (registry_key.GetValue("Started") == null || Convert.ToInt32(registry_key.GetValue("Started")) == 0) {
            string exv = "12.2.0";
            XtraMessageBox.Show(String.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", exv), "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            registry_key.SetValue("Started", 1, RegistryValueKind.DWord);
          }
          Reg.FirstStart = false;
        }
      }
      else {
        // For a supported version, the buttons' pressed state is restored from the saved panel
        // visibility, then the first-start about and help is offered.
        ChangeButtonsState(Reg.PanelVisible);
        ShowHelpAbout();

      }

    }

    /// <summary>
    /// Restores the culture saved at initialization and tears down the hook. messageHook is set to
    /// null so a second call does nothing.
    /// </summary>
    private void AddinModule_AddinBeginShutdown(object sender, EventArgs e) {
      if (OldCulture != null)
        Thread.CurrentThread.CurrentCulture = OldCulture;

      if (messageHook != null) {
        messageHook.OnMessage -= new WinAPI.MessageHandler(OnHookMessage);
        messageHook.Dispose();
        messageHook = null;
      }
    }

    private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme) {
      ChangeSkinStyle(theme);
    }

    #endregion

    #region Find-n-Replace-related event handlers

    /// <summary>
    /// Cancels the manager's own pane creation. The pane is made only on demand through
    /// ShowFindPanel.
    /// </summary>
    private void xlFManager_ADXBeforeTaskPaneInstanceCreate(object sender, AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventArgs args) {
      args.Cancel = true;
    }

    private void adxRibbonButton1_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
      DoClick(true);
    }

    private void adxCommandBarButton1_Click(object sender) {
      DoClick(false);
    }

    /// <summary>
    /// An unrecognized Excel version blocks the pane on every click, not only at startup, and shows
    /// the same message each time.
    /// </summary>
    private void DoClick(bool RibbonClick) {
      #region Version check
      if (adxExcelUtils.Application.appVersion == ExcelVersion.unknown) {
        this.adxRibbonButtonRSorter.Pressed = false;
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
        string exv = "12.2.0";
        XtraMessageBox.Show(String.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", exv), "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      #endregion

      // The pane is shown only when a workbook is open and the licence check passes; otherwise any
      // existing pane is hidden.
      if (ActivateTaskPane(true))
        ShowFindPanel();
      else {
        if (adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null) {
          ((AddinExpress.Extensions.ADXForm)adxExcelTaskPanesCollectionItem1.TaskPaneInstance).Hide();
        }
      }
    }

    /// <summary>
    /// Returns false when Activate is false or no workbook is open. If the product is not activated
    /// and TrialDays is 5 or less, the trial form decides: only OK returns true. For example,
    /// TrialDays 3 shows the form, while TrialDays 10 returns true at once. If the COM object
    /// failed to load, TrialDays is 0 and ActivatedVersion is false, so the trial form is shown.
    /// </summary>
    private bool ActivateTaskPane(bool Activate) {
      if (Activate && ExcelApp.Workbooks.Count > 0) {
        using (AdxThreadInfo appObject = new AdxThreadInfo()) {
          if (appObject != null) {
            if (!appObject.ActivatedVersion && appObject.TrialDays <= 5) {
              if (appObject.ShowTrialForm() == DialogResult.OK) {
                return true;
              }
              else
                return false;
            }
            else {
              return true;
            }
          }
          else
            return false;
        }
      }
      else
        return false;
    }

    private void ShowFindPanel() {
      if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance == null) {
        // Calls the non-public CreateTaskPane on the first manager item through reflection. This
        // is needed because automatic creation is cancelled in
        // xlFManager_ADXBeforeTaskPaneInstanceCreate.
        this.xlFManager.Items[0].GetType().InvokeMember("CreateTaskPane", 
          System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
          null, this.xlFManager.Items[0], null);
      }
      // Acts as a toggle. A pane that is both active and visible is hidden; a pane that is hidden,
      // or visible but unfocused, is shown and activated.
      if (((AddinExpress.Extensions.ADXForm)xlFManager.Items[0].TaskPaneInstance).Active && 
        ((AddinExpress.Extensions.ADXForm)xlFManager.Items[0].TaskPaneInstance).Visible) {
        ((AddinExpress.Extensions.ADXForm)xlFManager.Items[0].TaskPaneInstance).Hide();
        return;
      }
      ((AddinExpress.Extensions.ADXForm)xlFManager.Items[0].TaskPaneInstance).Show();
      ((AddinExpress.Extensions.ADXForm)xlFManager.Items[0].TaskPaneInstance).Activate();
    }
    #endregion

   #region Info

    /// <summary>
    /// Maps the Office color scheme to a skin name. It runs at initialization and again whenever
    /// Office reports a scheme change.
    /// </summary>
    public void ChangeSkinStyle(OfficeColorScheme theme) {
      DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(AddinExpress.Addins.Common.adxSkinUtils.GetSkinName(theme));
    }

    /// <summary>
    /// On a first start, meaning Started is missing or 0, this shows the about form and opens the
    /// first-start help topic. It then sets Started to 1 so neither appears again. FirstStart is
    /// cleared whenever the key opens, even when nothing is shown.
    /// </summary>
    private void ShowHelpAbout() {
      // if first start, show about dialog
      RegistryKey registry_key = null;
      // If the key cannot be opened for writing, the exception is swallowed and everything except
      // the method's exit is skipped.
      try {
        registry_key = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
      } catch {
        registry_key = null;
      }
      if (registry_key != null) {
        if (registry_key.GetValue("Started") == null || Convert.ToInt32(registry_key.GetValue("Started")) == 0) {
          using (AdxThreadInfo advanced = new AdxThreadInfo()) {
            advanced.ShowAboutForm(true);
            // The help file is looked up in the add-in's application directory.
            adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), String.Format("/first-start.html"));
            registry_key.SetValue("Started", 1, RegistryValueKind.DWord);
          }
        }
        Reg.FirstStart = false;
      }


    }
    #endregion

    #region Application events handlers
    /// <summary>
    /// When a sheet is deactivated, the buttons are enabled only if the newly active sheet is a
    /// worksheet.
    /// </summary>
    private void adxExcelEvents_SheetDeactivate(object sender, object hostObj) {
      if (ExcelApp == null)
        return;
      EnableButtons(adxWorksheetUtils.IsWorksheet(ExcelApp.ActiveSheet));
    }

    private void adxExcelEvents_WindowResize(object sender, object hostObj, object window) {
      if (ExcelApp == null)
        return;
    
      object excelWorksheet = null;
      try {
        // WindowState is read through late binding with Excel's culture. The buttons are enabled
        // only for a non-minimized window whose active sheet is a worksheet.
        Excel.XlWindowState WindowState = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState",
          BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
        excelWorksheet = (window as Excel.Window).ActiveSheet;
        EnableButtons((WindowState != Excel.XlWindowState.xlMinimized) && adxWorksheetUtils.IsWorksheet(excelWorksheet));
      } finally {
        // Releases the sheet's COM reference even when the state read or the cast throws; a null
        // sheet is passed when nothing was obtained.
        adxUtils.ReleaseComObject(excelWorksheet);
      }
    }
    #endregion

    /// <summary>
    /// Sets the ribbon button and both command-bar buttons together, so they all show the same
    /// pressed or up state.
    /// </summary>
    internal void ChangeButtonsState(bool APressed) {
      if (APressed) {
        adxRibbonButtonRSorter.Pressed = true;
        adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
        adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
      } else {
          adxRibbonButtonRSorter.Pressed = false;
          adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
          adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
      }
    }

    private void OnAddinSendMessage(object sender, ADXSendMessageEventArgs e) {
      // Only the registered message is handled. For LParam 240, sent after a window is destroyed,
      // the buttons are disabled when no active sheet remains; when a sheet does remain, its COM
      // reference is only released. LParam 15, sent after a window is created, re-enables the
      // buttons.
      if ((e.Message == unchecked((long)userMsg))) {
        if (e.LParam == new System.IntPtr(0xf0) ) {
          object activeSheet = ExcelApp.ActiveSheet;
          if (activeSheet != null) {
            adxUtils.ReleaseComObject(activeSheet);
          } else {
            this.EnableButtons(false);
          }
          return;
        }
        if (e.LParam == new System.IntPtr(15)) {
          this.EnableButtons(true);
        }
      }
    }

    private System.IntPtr OnHookMessage(System.Windows.Forms.Message msg)     {
      // Messages 0x2 (WM_DESTROY) and 0x1 (WM_CREATE) for windows with class name EXCEL7 are
      // relayed as the registered message, which OnAddinSendMessage later handles. Only the
      // destroy path catches exceptions, showing their text in a message box. The hook always
      // returns zero.
      if ((msg.Msg == 0x2) && (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")) {
        try {
          this.SendMessage((int)this.userMsg, System.IntPtr.Zero, new IntPtr(240));
        }
        catch (System.Exception exc) {
          System.Windows.Forms.MessageBox.Show(exc.Message);
        }
      }
      else if ((msg.Msg == 1) && (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")) {
        this.SendMessage((int)this.userMsg, IntPtr.Zero, new IntPtr(15));
      }
      return IntPtr.Zero;
    }

  } // end of AddinModule class

  /// <summary>
  /// Wraps one licensing COM object for the length of a using block. If creation fails, the
  /// constructor shows an error and the properties fall back to false or 0. Dispose calls Method3
  /// and then releases the COM reference.
  /// </summary>
  class AdxThreadInfo : IDisposable {
    private AdxColThread.ColThreadClass appObject = null;
    
    internal AdxColThread.ColThreadClass AppObject {
      get { return appObject; }
    }

    internal bool ActivatedVersion {
      // ActivatedVersion and RegisteredVersion read Property4 and Property3 of the wrapped object;
      // both are false when it is missing.
      get { return (this.appObject != null) && this.appObject.Property4; }
    }

    internal bool RegisteredVersion {
      get { return (this.appObject != null) && this.appObject.Property3; }
    }

    internal int TrialDays {
      get { return (appObject != null) ? appObject.Property7 : 0; }
    }

    internal AdxThreadInfo() {
      try {
        appObject = new AdxColThread.ColThreadClass();
      } catch {
        MessageBox.Show(Consts.msgAdxThreadError, "Random Sorter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        appObject = null;
      }
      // Method1 runs right after construction, passing the collection's registry path; it is
      // skipped when construction failed.
      if (appObject != null)
        appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
    }
    void IDisposable.Dispose() {
      if (appObject != null) {
        appObject.Method3();
        adxUtils.ReleaseComObject(appObject);
      }
    }

    internal string GenerateSupportMail(string ProductFullName, bool firstStartCl) {
      string result = string.Empty;
      Assembly thisAss = Assembly.GetExecutingAssembly();
      string fVersion = thisAss.GetName().Version.ToString();
      bool activated = this.ActivatedVersion;
      // Builds a mailto URI. The subject holds the product name, the assembly version plus
      // RegSuffixes[activated] plus 'C', and Excel's product version. The body adds Excel's name,
      // bitness, version, service pack, Excel's culture, the OS version and the user's default
      // locale. "MUI Pack " is included only when the install language differs from the UI
      // language. Subject and body are escaped separately.
      result = String.Format("mailto:{0}?subject={1}&body={2}",
  "support@vendor.example",
  Uri.EscapeUriString(String.Format("{0} version {1}/{2}", ProductFullName,
  fVersion + xlRandomSortNet.Consts.RegSuffixes[activated] + 'C', adxExcelUtils.Application.ProductVersion)),
  Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
  ProductFullName,
  fVersion + xlRandomSortNet.Consts.RegSuffixes[activated] + 'C',
  adxExcelUtils.Application.ProductName,
  adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
  adxExcelUtils.Application.ProductVersion,
  adxExcelUtils.Application.ProductServicePack,
  adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) !=
  adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
  adxExcelUtils.Application.excelCulture.EnglishName,
  Environment.OSVersion.VersionString,
  new CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName
  ))
  );
      return result;
    }

    internal DialogResult ShowAboutForm(bool firstStartCl) {
      // The literal is non-empty, so the first branch applies and firstStartCl chooses between the
      // collection-wide name and the per-product name. The registrator title always uses the
      // collection-wide name.
      string productFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
        (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" :
        "Random Sorter for Microsoft Excel (IxneNex.com Add-ins Collection)") :
        "IxneNex.com Random Sorter for Microsoft Excel";
      Assembly thisAss = Assembly.GetExecutingAssembly();
      string fVersion = thisAss.GetName().Version.ToString();
      RegistratorInfo registratorInfo = new RegistratorInfo("IxneNex.com Add-ins Collection".Length > 0
        ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Random Sorter for Microsoft Excel",
        GenerateSupportMail((productFullName), firstStartCl), "http://www.vendor.example/excel-addins-collection/index.php",
        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
        fVersion, Consts.HelpFilename, appObject);

      // ShowDialog blocks until the form closes, and the dialog result is passed back to the
      // caller.
      AddinExpress.AddIns.Templates.aboutForm theForm = new AddinExpress.AddIns.Templates.aboutForm(registratorInfo);
      DialogResult result = theForm.ShowDialog();
      theForm = null;
      return result;
    }
    internal DialogResult ShowAboutForm(Control centerInControl) {
      string productFullName = "IxneNex.com Add-ins Collection".Length > 0
        ? "Random Sorter for Microsoft Excel (IxneNex.com Add-ins Collection)"
        : "Random Sorter for Microsoft Excel";
      Assembly thisAss = Assembly.GetExecutingAssembly();
      string fVersion = thisAss.GetName().Version.ToString();
      RegistratorInfo info = new RegistratorInfo(productFullName,
        GenerateSupportMail((productFullName), false), "http://www.vendor.example/excel-addins-collection/index.php",
        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
        fVersion, Consts.HelpFilename, appObject);

      aboutForm theForm = new aboutForm(info);
      DialogResult result = theForm.ShowDialog();
      theForm = null;
      return result;
    }

    /// <summary>
    /// Passes the same product names and links as the about form, but with a fixed brace-enclosed
    /// string where the about form passes the assembly version. ActivateTaskPane treats only an OK
    /// result as permission to open the pane.
    /// </summary>
    internal DialogResult ShowTrialForm() {
      string productFullName = "IxneNex.com Add-ins Collection".Length > 0
        ? "Random Sorter for Microsoft Excel (IxneNex.com Add-ins Collection)"
        : "IxneNex.com Random Sorter for Microsoft Excel";
      RegistratorInfo info = new RegistratorInfo("IxneNex.com Add-ins Collection".Length > 0
        ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Random Sorter for Microsoft Excel",
        GenerateSupportMail((productFullName), false), "http://www.vendor.example/excel-addins-collection/index.php",
        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
        "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", Consts.HelpFilename, appObject);
      trialForm theForm = new trialForm(info);
      DialogResult res = theForm.ShowDialog();
      theForm = null;
      return res;
    }
  }
} // end of namespace
