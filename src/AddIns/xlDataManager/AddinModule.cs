/*
 * Runs inside Excel and drives one task pane from a ribbon button, a toolbar button and a
 * main-menu button. The pane can only be created while a button click has set ShowPaneByButton.
 * Each click first checks the Excel version and, through AdxThreadInfo, the activation and trial
 * state, and only then toggles the pane. Sheet, workbook and window events enable or disable the
 * buttons depending on whether the active sheet is a worksheet, and pass the selection address to
 * the pane. Startup switches the thread culture to Excel's UI language, which shutdown restores,
 * and a per-user registry value makes first-run help appear once.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using AddinExpress.MSO;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.xlDataManager {
  [ProgId("xlDataManager.AddinModule")]
  [ComVisible(false)]
  [Guid("A72BBCFF-5753-46B0-84D1-A8FF5387E688")]
  public class AddinModule : ADXAddinModule {
    internal CultureInfo newCulture;
    /// <summary>
    /// Culture captured in AddinInitialize; AddinBeginShutdown puts it back.
    /// </summary>
    private CultureInfo OldCulture;
    internal adxRegistry Reg;
    private AddinExpress.MSO.ADXRibbonTab ribtabIxneNexCom;
    private AddinExpress.MSO.ADXRibbonGroup ribgrDataManager;
    private AddinExpress.MSO.ADXRibbonButton ribbtnDataManager;
    private AddinExpress.XL.ADXExcelTaskPanesManager xlTaskPanesManager;
    private AddinExpress.XL.ADXExcelTaskPanesCollectionItem xlDataManagerItem;
    private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
    private System.Windows.Forms.ImageList imageList16;
    private AddinExpress.MSO.ADXCommandBar adxCommandBar1;
    private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
    private AddinExpress.MSO.ADXMainMenu adxMainMenu1;
    private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup2;
    private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
    private System.Windows.Forms.ImageList imageList32;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    #region Add-in Express automatic code

    // Required by Add-in Express - do not modify
    // the methods within this region

    public override IContainer GetContainer() {
      if (components == null)
        components = new Container();
      return components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(Type t) {
      ADXAddinModule.ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t) {
      ADXAddinModule.ADXUnregister(t);
    }

    public override void UninstallControls() {
      base.UninstallControls();
    }

    #endregion

    public AddinModule()
      : base() {
      // The skin assembly is registered before InitializeComponent, which assigns a skin name to
      // the default look and feel.
      Application.EnableVisualStyles();
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
      InitializeComponent();

      // NOTE: The current instance of the Add-in Express add-in must be
      //       created as the very last step in the AddinModule class constructor
      CurrentInstance = this;
    }
    /// <summary>
    /// Null if the host is not an Excel application object, which is why the event handlers return
    /// early on null.
    /// </summary>
    public Excel._Application ExcelApp {
      get {
        return HostApplication as Excel._Application;
      }
    }
    #region ADX GENERATED - OPTIONAL TO MODIFY

    // NOTE: The following procedure is required by Add-in Express

    #region INITIALIZATION
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.ribtabIxneNexCom = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.ribgrDataManager = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.ribbtnDataManager = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.imageList32 = new System.Windows.Forms.ImageList(this.components);
      this.imageList16 = new System.Windows.Forms.ImageList(this.components);
      this.xlTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
      this.xlDataManagerItem = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
      this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
      this.adxCommandBar1 = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.adxMainMenu1 = new AddinExpress.MSO.ADXMainMenu(this.components);
      this.adxCommandBarPopup2 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      // 
      // ribtabIxneNexCom
      // 
      this.ribtabIxneNexCom.Caption = "IxneNex.com";
      this.ribtabIxneNexCom.Controls.Add(this.ribgrDataManager);
      this.ribtabIxneNexCom.Id = "IXNENEX.TAB";
      this.ribtabIxneNexCom.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.ribtabIxneNexCom.Shared = true;
      // 
      // ribgrDataManager
      // 
      this.ribgrDataManager.Caption = "Data Management";
      this.ribgrDataManager.Controls.Add(this.ribbtnDataManager);
      this.ribgrDataManager.Id = "IXNENEX.TAB.GROUPS.DATAMANAGEMENT";
      this.ribgrDataManager.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.ribgrDataManager.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.ribgrDataManager.Shared = true;
      // 
      // ribbtnDataManager
      // 
      this.ribbtnDataManager.Caption = "Cell Cleaner";
      this.ribbtnDataManager.Id = "adxRibbonButton_a24d62270ce74d3182fbb077930340c8";
      this.ribbtnDataManager.Image = 0;
      this.ribbtnDataManager.ImageList = this.imageList32;
      this.ribbtnDataManager.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.ribbtnDataManager.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.ribbtnDataManager.ScreenTip = "Cell Cleaner for Microsoft Excel ";
      this.ribbtnDataManager.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
      this.ribbtnDataManager.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ribbtnTrimSpaces_OnClick);
      // 
      // imageList32
      // 
      this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
      this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList32.Images.SetKeyName(0, "DM-32.ico");
      // 
      // imageList16
      // 
      this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
      this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList16.Images.SetKeyName(0, "DM-16.bmp");
      this.imageList16.Images.SetKeyName(1, "EDM.ico");
      // 
      // xlTaskPanesManager
      // 
      this.xlTaskPanesManager.Items.Add(this.xlDataManagerItem);
      this.xlTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate);
      this.xlTaskPanesManager.SetOwner(this);
      // 
      // xlDataManagerItem
      // 
      this.xlDataManagerItem.AllowedDropPositions = ((AddinExpress.XL.ADXExcelAllowedDropPositions)((AddinExpress.XL.ADXExcelAllowedDropPositions.Left | AddinExpress.XL.ADXExcelAllowedDropPositions.Right)));
      this.xlDataManagerItem.AlwaysShowHeader = true;
      this.xlDataManagerItem.CloseButton = true;
      this.xlDataManagerItem.IsDragDropAllowed = true;
      this.xlDataManagerItem.IsHiddenStateAllowed = false;
      this.xlDataManagerItem.Position = AddinExpress.XL.ADXExcelTaskPanePosition.Right;
      this.xlDataManagerItem.RegionBorder = AddinExpress.XL.ADXRegionBorderStyle.None;
      this.xlDataManagerItem.RestoreFromMinimizedState = true;
      this.xlDataManagerItem.Splitter = AddinExpress.XL.ADXExcelSplitter.None;
      this.xlDataManagerItem.TaskPaneClassName = "AddinExpress.AddIns.xlDataManager.DataManagerPane";
      this.xlDataManagerItem.UseOfficeThemeForBackground = true;
      // 
      // adxExcelEvents
      // 
      this.adxExcelEvents.NewWorkbook += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_NewWorkbook);
      this.adxExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetSelectionChange);
      this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
      this.adxExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
      this.adxExcelEvents.WorkbookActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
      this.adxExcelEvents.WindowResize += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowResize);
      this.adxExcelEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
      this.adxExcelEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
      // 
      // adxCommandBar1
      // 
      this.adxCommandBar1.CommandBarName = "IxneNex.com";
      this.adxCommandBar1.CommandBarTag = "fb197581-0eaa-457c-a4d7-acefe7211fac";
      this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
      this.adxCommandBar1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxCommandBar1.UpdateCounter = 22;
      // 
      // adxCommandBarButton1
      // 
      this.adxCommandBarButton1.Caption = "Cell Cleaner for Microsoft Excel";
      this.adxCommandBarButton1.ControlTag = "29c1cad8-a177-4f83-97c1-649eb67300be";
      this.adxCommandBarButton1.Image = 0;
      this.adxCommandBarButton1.ImageList = this.imageList16;
      this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.adxCommandBarButton1.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olUnknownItem;
      this.adxCommandBarButton1.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olUnknown;
      this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
      this.adxCommandBarButton1.TooltipText = "Cell Cleaner for Microsoft Excel";
      this.adxCommandBarButton1.UpdateCounter = 70;
      this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // adxMainMenu1
      // 
      this.adxMainMenu1.CommandBarName = "Worksheet Menu Bar";
      this.adxMainMenu1.CommandBarTag = "3511c672-67e0-4464-988e-5fd99a539e04";
      this.adxMainMenu1.Controls.Add(this.adxCommandBarPopup2);
      this.adxMainMenu1.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxMainMenu1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxMainMenu1.UpdateCounter = 18;
      // 
      // adxCommandBarPopup2
      // 
      this.adxCommandBarPopup2.AfterID = 30010;
      this.adxCommandBarPopup2.Caption = "IxneNex.com";
      this.adxCommandBarPopup2.Controls.Add(this.adxCommandBarButton2);
      this.adxCommandBarPopup2.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.adxCommandBarPopup2.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olUnknownItem;
      this.adxCommandBarPopup2.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olUnknown;
      this.adxCommandBarPopup2.UpdateCounter = 6;
      // 
      // adxCommandBarButton2
      // 
      this.adxCommandBarButton2.Caption = "Cell Cleaner for Microsoft Excel";
      this.adxCommandBarButton2.ControlTag = "ab3cd574-e83f-46e4-a547-8e8baa5461ef";
      this.adxCommandBarButton2.Image = 0;
      this.adxCommandBarButton2.ImageList = this.imageList16;
      this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.adxCommandBarButton2.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olUnknownItem;
      this.adxCommandBarButton2.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olUnknown;
      this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
      this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
      this.adxCommandBarButton2.TooltipText = "Cell Cleaner for Microsoft Excel";
      this.adxCommandBarButton2.UpdateCounter = 30;
      this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // defaultLookAndFeel1
      // 
      this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      // 
      // AddinModule
      // 
      this.AddinName = "Cell Cleaner for Microsoft Excel";
      this.Description = "Cell Cleaner for Microsoft Excel";
      this.HandleShortcuts = true;
      this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.lbLoadAtNextStartupOnly;
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
      this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
      this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
    }
    #endregion

    #endregion

    /// <summary>
    /// Assigned at the end of the constructor; AddinStartupComplete reads RegistryKey through it.
    /// </summary>
    public static AddinModule CurrentInstance;

    private IContainer components;
    /// <summary>
    /// Created only in AddinStartupComplete, after the UserControl and version checks pass, so it
    /// stays null otherwise.
    /// </summary>
    private DataManager dataManager;
    internal DataManager DataManager {
      get { return dataManager; }
    }
    private void ShowPanel() {
      // Items[0] is xlDataManagerItem, the only item added. When no pane instance exists yet, the
      // nonpublic CreateTaskPane is invoked by reflection. This runs inside a click handler while
      // ShowPaneByButton is true, so the before-create handler lets the creation through.
      if ((xlTaskPanesManager.Items[0].TaskPaneInstance) == null) {
        AddinExpress.XL.ADXExcelTaskPanesCollectionItem p = xlTaskPanesManager.Items[0];
        p.GetType().InvokeMember("CreateTaskPane", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, p, null);
      }
      // Acts as a toggle: a pane that is both active and visible is hidden. A hidden or merely
      // inactive pane is shown and activated, so clicking while focus is elsewhere brings the pane
      // forward instead of closing it.
      if (((AddinExpress.Extensions.ADXForm)xlTaskPanesManager.Items[0].TaskPaneInstance).Active && ((AddinExpress.Extensions.ADXForm)xlTaskPanesManager.Items[0].TaskPaneInstance).Visible) {
        ((AddinExpress.Extensions.ADXForm)xlTaskPanesManager.Items[0].TaskPaneInstance).Hide();
      }
      else {
        ((AddinExpress.Extensions.ADXForm)xlTaskPanesManager.Items[0].TaskPaneInstance).Show();
        ((AddinExpress.Extensions.ADXForm)xlTaskPanesManager.Items[0].TaskPaneInstance).Activate();
      }
    }

    /// <summary>
    /// Returns false when Activate is false or no workbook is open. Otherwise an activated copy, or
    /// one with more than 5 trial days, returns true at once. With 3 days left on an unactivated
    /// copy, the trial form is shown, and only OK returns true. A false result makes the click
    /// handlers hide the pane.
    /// </summary>
    private bool ActivateTaskPane(bool Activate) {
      if (Activate && ExcelApp.Workbooks.Count > 0) {
        using (AdxThreadInfo ti = new AdxThreadInfo()) {
          if (ti != null) {
            if (!(ti.ActivatedVersion == true) && ti.TrialDays <= 5) {
              if (ti.ShowTrialForm() == DialogResult.OK) {
                return true;
              }
              else {
                return false;
              }
            }
            return true;
          }
          else { return false; }
        }
      }
      else { return false; }
    }
    private void AddinModule_AddinInitialize(object sender, EventArgs e) {
      OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
      // The UI language ID is an LCID, so 1033, for example, gives en-US; formatting on this
      // thread then follows Excel's UI language.
      newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI));
      System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
      adxExcelUtils.Initialize(ExcelApp);
      // Applies the skin for the current Office color scheme; later scheme changes arrive through
      // AddinModule_OfficeColorSchemeChanged.
      ChangeSkinStyle(OfficeColorScheme);
    }

    private void AddinModule_AddinFinalize(object sender, EventArgs e) {
      EnableButtons(true);
    }

    /// <summary>
    /// The null check covers a shutdown that arrives before AddinInitialize has captured a culture.
    /// </summary>
    private void AddinModule_AddinBeginShutdown(object sender, EventArgs e) {
      if (OldCulture != null)
        System.Threading.Thread.CurrentThread.CurrentCulture = OldCulture;
    }

    private void AddinModule_AddinStartupComplete(object sender, EventArgs e) {
      // UserControl is false when Excel was started by automation rather than by a user; no
      // DataManager, first-run help or button state is set up then.
      if (!ExcelApp.UserControl)
        return;
      Reg = new adxRegistry(CurrentInstance.RegistryKey);
      // On an unrecognised Excel version, all three buttons are released and the method returns
      // before DataManager is created.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.exUnknown) {
        ribbtnDataManager.Pressed = false;
        adxCommandBarButton1.State = ADXMsoButtonState.msoButtonUp;
        adxCommandBarButton2.State = ADXMsoButtonState.msoButtonUp;
        RegistryKey dmCollectionKey = null;
        try {
          dmCollectionKey = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
        }
        catch {
          dmCollectionKey = null;
        }
        if (dmCollectionKey != null) {
          // The warning appears only while "Started" is missing or 0; writing 1 afterwards
          // silences it on later starts. ShowHelpAbout reads the same value.
          if (dmCollectionKey.GetValue("Started") == null || Convert.ToInt32(dmCollectionKey.GetValue("Started")) == 0) {
            string strVersion = "12.2.0";
            XtraMessageBox.Show(String.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
              "\n\r" + "\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.", strVersion), "Cell Cleaner for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            dmCollectionKey.SetValue("Started", 1, RegistryValueKind.DWord);
          };
          Reg.FirstStart = false;
        };
        return;
      };
      dataManager = new DataManager(ExcelApp);
      ShowHelpAbout();
      // Restores the pressed look from the PanelVisible registry value; the pane itself is not
      // shown here.
      ChangeButtonsState(Reg.PanelVisible);
    }
    /// <summary>
    /// Keeps the ribbon button and both command bar buttons in the same pressed or released state.
    /// </summary>
    internal void ChangeButtonsState(bool APressed) {
      if (APressed) {
        ribbtnDataManager.Pressed = true;
        adxCommandBarButton1.State = ADXMsoButtonState.msoButtonDown;
        adxCommandBarButton2.State = ADXMsoButtonState.msoButtonDown;
      }
      else {
        ribbtnDataManager.Pressed = false;
        adxCommandBarButton1.State = ADXMsoButtonState.msoButtonUp;
        adxCommandBarButton2.State = ADXMsoButtonState.msoButtonUp;
      }
    }
    /// <summary>
    /// A missing "Started" value under the per-user key counts as a first start. If the key cannot
    /// be opened, nothing is shown and Reg.FirstStart is left unchanged.
    /// </summary>
    private void ShowHelpAbout() {
      RegistryKey dmCollectionKey = null;
      try {
        dmCollectionKey = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
      }
      catch {
        dmCollectionKey = null;
      }
      if (dmCollectionKey != null) {
      if (dmCollectionKey.GetValue("Started") == null) {
          //Show About
          using (AdxThreadInfo ti = new AdxThreadInfo()) {
            // Shows the about form, then the first-start page of the help file next to the add-in;
            // setting "Started" to 1 stops both from appearing again.
            ti.ShowAboutForm(true);
            adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "/first-start.html");
            //Collection started
            dmCollectionKey.SetValue("Started", 1, RegistryValueKind.DWord);
          }
        };
        Reg.FirstStart = false;
      };
    }
    private void adxExcelEvents_SheetSelectionChange(object sender, object sheet, object range) {
      if (ExcelApp == null)
        return;
      Microsoft.Office.Interop.Excel.XlReferenceStyle fReferenceStyle = ExcelApp.ReferenceStyle;
      // The external address includes workbook and sheet, in Excel's current A1 or R1C1 style; the
      // UsedRangeAddress setter strips the prefix.
      UsedRangeAddress = (range as Microsoft.Office.Interop.Excel.Range).get_AddressLocal(true, true, fReferenceStyle, true, null);
    }
    private string fUsedRangeAddress = string.Empty;
    /// <summary>
    /// The setter cuts everything up to the first '!', so "[Book1]Sheet1!$A$1:$B$3" becomes
    /// "$A$1:$B$3". A string with no '!' is kept as is. The result is pushed to the pane only if a
    /// pane instance exists.
    /// </summary>
    internal string UsedRangeAddress {
      get { return fUsedRangeAddress; }
      set {
        fUsedRangeAddress = value;
        int n = fUsedRangeAddress.IndexOf('!');
        if (n > 0)  fUsedRangeAddress = fUsedRangeAddress.Remove(0, n + 1);

        if (xlDataManagerItem.TaskPaneInstance != null) {
          (xlDataManagerItem.TaskPaneInstance as DataManagerPane).UsedRangeAddress = fUsedRangeAddress;
        };
      }
    }
    /// <summary>
    /// Reads the current selection in Excel's own reference style. If the selection is not a Range,
    /// such as a shape, it is left unchanged. External is omitted here, so the address carries no
    /// sheet prefix.
    /// </summary>
    internal void UpdateUsedRange() {
      Excel.Range r1 = null;
      Excel.Range r = ExcelApp.Selection as Excel.Range;
      if (r != null) {
        try {
          r1 = r;
          if (ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlR1C1)
            UsedRangeAddress = r1.get_AddressLocal(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlR1C1, Missing.Value, Missing.Value);
          else
            UsedRangeAddress = r1.get_AddressLocal(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
        }
        finally {
          adxUtils.ReleaseComObject(r);
          if (r1 != null)
            adxUtils.ReleaseComObject(r1);
        }
      }
    }
    private void adxExcelEvents_SheetActivate(object sender, object hostObj) {
      if (ExcelApp == null)
        return;
      // A non-worksheet sheet, such as a chart sheet, disables the buttons, and
      // EnableButtons(false) also hides the pane.
      EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
      UpdateUsedRange();
    }

    private void adxExcelEvents_WorkbookActivate(object sender, object hostObj) {
      if (ExcelApp == null)
        return;
      UpdateUsedRange();
    }
    /// <summary>
    /// True only for the duration of a button click handler; any pane creation outside that window
    /// is cancelled in xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate.
    /// </summary>
    private bool ShowPaneByButton;
    private void xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, XL.ADXBeforeTaskPaneInstanceCreateEventArgs e) {
      if (!ShowPaneByButton) {
        e.Cancel = true;
      }
    }
    /// <summary>
    /// Handles the ribbon button. An unknown Excel version releases the button and warns. Otherwise
    /// ShowPaneByButton is set so ShowPanel may create the pane, and it is reset in finally so an
    /// exception cannot leave creation unblocked.
    /// </summary>
    private void ribbtnTrimSpaces_OnClick(object sender, IRibbonControl control, bool pressed) {
      if (adxExcelUtils.Application.appVersion == ExcelVersion.exUnknown) {
        ribbtnDataManager.Pressed = false;
        string strVersion = "12.2.0";
        XtraMessageBox.Show(String.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
          "\n\r" + "\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.", strVersion), "Cell Cleaner for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      };
      ShowPaneByButton = true;
      try {
        bool ActivatedModule = ActivateTaskPane(true);
        if (ActivatedModule) {
          ShowPanel();
        }
        else {
          // When activation is refused, any existing pane is hidden rather than toggled.
          if (xlDataManagerItem.TaskPaneInstance != null) {
            ((AddinExpress.Extensions.ADXForm)xlDataManagerItem.TaskPaneInstance).Hide();
          }
        }
      }
      finally {
        ShowPaneByButton = false;
      }
    }

    /// <summary>
    /// Both command bar buttons are wired to this handler; it follows the same version check and
    /// flag sequence as the ribbon handler.
    /// </summary>
    private void adxCommandBarButton1_Click(object sender) {
      if (adxExcelUtils.Application.appVersion == ExcelVersion.exUnknown) {
        adxCommandBarButton1.State = ADXMsoButtonState.msoButtonUp;
        adxCommandBarButton2.State = ADXMsoButtonState.msoButtonUp;
        string strVersion = "12.2.0";
        XtraMessageBox.Show(String.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
          "\n\r" + "\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.", strVersion), "Cell Cleaner for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      };
      ShowPaneByButton = true;
      try {
        bool ActivatedModule = false;
        ActivatedModule = ActivateTaskPane(true);
        if (ActivatedModule) {
          ShowPanel();
        }
        else {
          if (xlDataManagerItem.TaskPaneInstance != null) {
            ((AddinExpress.Extensions.ADXForm)xlDataManagerItem.TaskPaneInstance).Hide();
          }
        }
      }
      finally {
        ShowPaneByButton = false;
      }
    }
    internal void ButtonsUp() {
      ribbtnDataManager.Pressed = false;
      adxCommandBarButton1.State = ADXMsoButtonState.msoButtonUp;
      adxCommandBarButton2.State = ADXMsoButtonState.msoButtonUp;
    }
    private void AddinModule_OfficeColorSchemeChanged(object sender, AddinExpress.MSO.OfficeColorScheme theme) {
      ChangeSkinStyle(theme);
    }
    /// <summary>
    /// Maps the Office color scheme to a skin name and sets it on the default look and feel, which
    /// the DevExpress controls in the pane follow.
    /// </summary>
    public void ChangeSkinStyle(OfficeColorScheme theme) {
      UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
    }
    private void adxExcelEvents_NewWorkbook(object sender, object hostObj) {
    }
    private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window) {
      if (ExcelApp == null)
        return;
      // Checks whatever sheet is active in Excel after the window switch.
      EnableButtons(adxWorksheetUtils.IsWorksheet(ExcelApp.ActiveSheet));
    }
    private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window) {
      if (ExcelApp == null)
        return;
      Excel.Workbooks wbks = ExcelApp.Workbooks;
      if (wbks != null)
        try {
          // With one workbook or none left, the buttons are disabled and the pane hidden; with
          // more, the following WindowActivate sets the state again.
          if (wbks.Count <= 1)
            EnableButtons(false);
        }
        finally {
          adxUtils.ReleaseComObject(wbks);
        }
    }
    private void adxExcelEvents_WindowResize(object sender, object hostObj, object window) {
      if (ExcelApp == null)
        return;
      object sheet = null;
      try {
        // WindowState is read by late binding with Excel's culture; a minimized window disables
        // the buttons even when it shows a worksheet.
        Excel.XlWindowState st = (Excel.XlWindowState)window.GetType().InvokeMember("WindowState", System.Reflection.BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture);
        sheet = (window as Excel.Window).ActiveSheet;
        EnableButtons((st != Excel.XlWindowState.xlMinimized) && adxWorksheetUtils.IsWorksheet(sheet));
      }
      finally {
        adxUtils.ReleaseComObject(sheet);
      }
    }
    /// <summary>
    /// Disabling also releases the ribbon button and the toolbar button and hides the pane.
    /// Enabling only re-enables the buttons and neither presses them nor shows the pane.
    /// </summary>
    private void EnableButtons(bool AEnabled) {
      if (!AEnabled) {
        ribbtnDataManager.Pressed = false;
        adxCommandBarButton1.State = ADXMsoButtonState.msoButtonUp;
        if (xlDataManagerItem.TaskPaneInstance != null) {
          ((AddinExpress.Extensions.ADXForm)xlDataManagerItem.TaskPaneInstance).Hide();
        }
      }
      ribbtnDataManager.Enabled = AEnabled;
      if (adxCommandBarButton1 != null) {
        adxCommandBarButton1.Enabled = AEnabled;
      }
      if (adxCommandBarButton2 != null) {
        adxCommandBarButton2.Enabled = AEnabled;
      }
    }
    private void adxExcelEvents_SheetDeactivate(object sender, object hostObj) {
      if (ExcelApp == null)
        return;
      object sheet = null;
      try {
        // Uses the sheet that is active after the switch, not the one being deactivated.
        sheet = ExcelApp.ActiveSheet;
        EnableButtons(adxWorksheetUtils.IsWorksheet(sheet));
      }
      finally {
        adxUtils.ReleaseComObject(sheet);
      }
    }
  }
}
