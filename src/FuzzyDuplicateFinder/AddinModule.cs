/*
 * Connects the fuzzy duplicate finder to Excel by putting one Ribbon button and two command-bar
 * buttons in the host, all of which open or close a single floating task pane. The add-in events
 * run the setup and teardown. Initialize loads settings, switches the thread culture and installs
 * a window hook. Startup complete shows the first-run invitation and reopens the pane if it was
 * left open. Begin shutdown saves state and removes the hook. The hook watches for windows of
 * class EXCEL7 being created or destroyed and reports this to OnAddinSendMessage as a private
 * message, which disables the buttons when no sheet is left active and enables them again
 * otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

using Microsoft.Win32;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using AddinExpress.MSO;
using AddinExpress.XL;

using DevExpress.XtraEditors;

using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;

using WinAPI = AddinExpress.AddIns.Common.WinAPI.WinAPI;


namespace AddinExpress.FuzzyDuplicateFinder
{
	// ADX ADXAddinModule
	[ProgId("xlFuzzyDuplicateFinder.AddinModule")]
	[ComVisible(false)]
  [Guid("E1589C19-D040-4BD5-9280-4BAE0F64AF41")]
	public class AddinModule : AddinExpress.MSO.ADXAddinModule
	{
    #region Const
    /// <summary>
    /// WM_USER + 1 is the private message that OnHookMessage sends and OnAddinSendMessage handles;
    /// the other two are the standard Win32 window create and destroy codes that the hook watches
    /// for.
    /// </summary>
    private const int WM_USER = 0x0400;
    private const int WM_DESTROY = 0x0002;
    private const int WM_CREATE = 0x0001;
    #endregion

    #region ADX
    private AddinExpress.XL.ADXExcelTaskPanesManager adxExcelTaskPanesManager;
    private AddinExpress.XL.ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem1;
    private AddinExpress.MSO.ADXRibbonTab adxRibbonTab;
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup;
    private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
    private System.Windows.Forms.ImageList imageList1;
    private AddinExpress.MSO.ADXCommandBar adxCommandBar;
    private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
    private System.Windows.Forms.ImageList imageList2;

    private System.ComponentModel.IContainer components;
    private AddinExpress.MSO.ADXCommandBar adxCmdBarPopup;
    private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    private ADXCommandBarButton adxCommandBarButton2;
    #endregion

    #region Members
    /// <summary>
    /// Thread culture while the add-in runs, taken from Excel's install language; oldCulture keeps
    /// the previous culture so OnAddinBeginShutdown can restore it.
    /// </summary>
    internal CultureInfo newCulture;
    internal CultureInfo oldCulture;
    /// <summary>
    /// Set true when ShowFinder toggles the pane and false when HideFinder hides it.
    /// </summary>
    internal bool enableFinder;
    private AddinSettings addinSettings;
    /// <summary>
    /// Created in OnAddinInitialize and unhooked and disposed in OnAddinBeginShutdown.
    /// </summary>
    private WinAPI.CallWndProcHook messageHook;
    /// <summary>
    /// Makes InitializeUserObjetcs do its work only on the first call.
    /// </summary>
    private bool userObjectsInitialized;
    /// <summary>
    /// Set by the constructor so other code can reach the running module without a reference being
    /// passed.
    /// </summary>
    public static AddinModule CurrentInstance;
    #endregion

    #region Construction
    public AddinModule() 
		{
      // The skin assembly is registered before InitializeComponent, which assigns a skin name to
      // the look-and-feel component.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
			
			InitializeComponent();
			
			// instance
			CurrentInstance = this;
			
			// Runs after InitializeComponent, so it overrides the Shared = true that the designer
			// code sets on this group.
			adxRibbonGroup.Shared = false;
		}
    #endregion

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.adxExcelTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
      this.adxExcelTaskPanesCollectionItem1 = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
      this.adxRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.adxRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.adxCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.adxCmdBarPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      // 
      // adxExcelTaskPanesManager
      // 
      this.adxExcelTaskPanesManager.Items.Add(this.adxExcelTaskPanesCollectionItem1);
      this.adxExcelTaskPanesManager.SetOwner(this);
      this.adxExcelTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.OnBeforeTaskPaneInstanceCreate);
      // 
      // adxExcelTaskPanesCollectionItem1
      // 
      this.adxExcelTaskPanesCollectionItem1.AllowedDropPositions = ((AddinExpress.XL.ADXExcelAllowedDropPositions)(AddinExpress.XL.ADXExcelAllowedDropPositions.DropLeft | AddinExpress.XL.ADXExcelAllowedDropPositions.DropRight));
      this.adxExcelTaskPanesCollectionItem1.AlwaysShowHeader = true;
      this.adxExcelTaskPanesCollectionItem1.CloseButton = true;
      this.adxExcelTaskPanesCollectionItem1.IsDragDropAllowed = true;
      this.adxExcelTaskPanesCollectionItem1.IsHiddenStateAllowed = false;
      this.adxExcelTaskPanesCollectionItem1.Position = AddinExpress.XL.ADXExcelTaskPanePosition.Floating;
      this.adxExcelTaskPanesCollectionItem1.RegionBorder = AddinExpress.XL.ADXRegionBorderStyle.None;
      this.adxExcelTaskPanesCollectionItem1.RestoreFromMinimizedState = true;
      this.adxExcelTaskPanesCollectionItem1.TaskPaneClassName = "AddinExpress.FuzzyDuplicateFinder.xlFinderTaskPane";
      this.adxExcelTaskPanesCollectionItem1.UseOfficeThemeForBackground = true;
      // 
      // adxRibbonTab
      // 
      this.adxRibbonTab.Caption = "Vendor.example";
      this.adxRibbonTab.Controls.Add(this.adxRibbonGroup);
      this.adxRibbonTab.Id = "IXNENEX.TAB";
      this.adxRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcel;
      this.adxRibbonTab.Shared = true;
      // 
      // adxRibbonGroup
      // 
      this.adxRibbonGroup.Caption = "Removing Duplicates";
      this.adxRibbonGroup.Controls.Add(this.adxRibbonButton1);
      this.adxRibbonGroup.Id = "IXNENEX.TAB.GROUPS.REMOVINGDUPLICATES";
      this.adxRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcel;
      this.adxRibbonGroup.Shared = true;
      // 
      // adxRibbonButton1
      // 
      this.adxRibbonButton1.Caption = "Fuzzy Duplicate Finder";
      this.adxRibbonButton1.Id = "adxRibbonButton_cdcd00b7d6c941a9b81e8cb6bbca8e98";
      this.adxRibbonButton1.Image = 0;
      this.adxRibbonButton1.ImageList = this.imageList1;
      this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonButton1.Pressed = true;
      this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcel;
      this.adxRibbonButton1.ScreenTip = "Fuzzy Duplicate Finder for Microsoft Excel";
      this.adxRibbonButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.ADXRibbonXControlSizeLarge;
      this.adxRibbonButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "btnTab32.ico");
      // 
      // adxCommandBar
      // 
      this.adxCommandBar.CommandBarName = "Vendor.example";
      this.adxCommandBar.CommandBarTag = "c7ed18e6-a401-49ac-a207-9b677f7e1b02";
      this.adxCommandBar.Controls.Add(this.adxCommandBarButton1);
      this.adxCommandBar.Description = "Fuzzy Duplicate Finder for Excel";
      this.adxCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ADXOHA_Excel;
      this.adxCommandBar.UpdateCounter = 15;
      // 
      // adxCommandBarButton1
      // 
      this.adxCommandBarButton1.Caption = "adxCommandBarButton1";
      this.adxCommandBarButton1.ControlTag = "0a4e9e16-5150-49b9-b54a-24752e22a9bc";
      this.adxCommandBarButton1.Image = 0;
      this.adxCommandBarButton1.ImageList = this.imageList2;
      this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.ADXMsoButtonIcon;
      this.adxCommandBarButton1.TooltipText = "Fuzzy Duplicate Finder for Excel";
      this.adxCommandBarButton1.UpdateCounter = 15;
      this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList2.Images.SetKeyName(0, "btnTab16.ico");
      // 
      // adxCmdBarPopup
      // 
      this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
      this.adxCmdBarPopup.CommandBarTag = "3ac78770-5e0c-42dc-a032-afac30f2480e";
      this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
      this.adxCmdBarPopup.Description = "Fuzzy Duplicate Finder for Excel";
      this.adxCmdBarPopup.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarPopup;
      this.adxCmdBarPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ADXOHA_Excel;
      this.adxCmdBarPopup.UpdateCounter = 40;
      // 
      // adxCommandBarPopup1
      // 
      this.adxCommandBarPopup1.AfterID = 30010;
      this.adxCommandBarPopup1.Caption = "Vendor.example";
      this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
      this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.adxCommandBarPopup1.UpdateCounter = 7;
      // 
      // adxCommandBarButton2
      // 
      this.adxCommandBarButton2.Caption = "Fuzzy Duplicate Finder for Excel";
      this.adxCommandBarButton2.ControlTag = "9c3ee7fb-7312-41fa-a464-fe732187b4b6";
      this.adxCommandBarButton2.Image = 0;
      this.adxCommandBarButton2.ImageList = this.imageList2;
      this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.ADXMsoButtonAutomatic;
      this.adxCommandBarButton2.TooltipText = "Fuzzy Duplicate Finder for Excel";
      this.adxCommandBarButton2.UpdateCounter = 33;
      this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnCommandBarButtonClick);
      // 
      // defaultLookAndFeel1
      // 
      this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      // 
      // AddinModule
      // 
      this.AddinName = "Fuzzy Duplicate Finder for Microsoft Excel";
      this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.ADXLoadBehaviour_ShedLock;
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ADXOHA_Excel;
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinInitialize);
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinStartupComplete);
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinFinalize);
      this.OnSendMessage += new AddinExpress.MSO.ADXSendMessage_EventHandler(this.OnAddinSendMessage);
      this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.OnAddinBeginShutdown);

    }
    #endregion

    #region ADX generated code
    public override System.ComponentModel.IContainer GetContainer() 
		{
			// Creates the container on first use if InitializeComponent has not run yet.
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

    /// <summary>
    /// COM registration and unregistration hand off entirely to the base module's static helpers.
    /// </summary>
    [ComRegisterFunction()]
    public static void AddinRegister(Type t) 
		{
			AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
		}

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t) 
		{
			AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
		}

    public override void UninstallControls() 
		{
			base.UninstallControls();
		}

    #endregion

    #region Implementation

	  public Excel._Application ExcelApp
	  {
			get { return this.HostApplication as Excel._Application; }
	  }

	  private xlFinderTaskPane FinderTaskPane
	  {
		  // Null until ShowFinder creates the pane, because OnBeforeTaskPaneInstanceCreate cancels
		  // automatic creation.
		  get { return this.adxExcelTaskPanesManager.Items[0].TaskPaneInstance as xlFinderTaskPane; }
	  }

    internal AddinSettings Settings
    {
      get { return this.addinSettings; }
    }

    internal adxExcelUtils ExcelUtils
    {
      get { return adxExcelUtils.Application; }
    }

    public void ChangeSkinStyle(OfficeColorScheme theme)
    {
      DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
    }

    internal bool IsOpenWBExists()
    {
      // The null check runs first, so Workbooks is never read when the host is not Excel.
      return this.ExcelApp != null && this.ExcelApp.Workbooks.Count > 0;
    }

    internal void DoFirstStart()
    {
      // The thread info is disposed once initialization and the invitation are done.
      using (AdxThreadInfo info = new AdxThreadInfo())
      {
        InitializeUserObjetcs(info);

        //show invitation
        ShowInvitation(info);

      }
    }
    internal void ShowInvitation(AdxThreadInfo info)
    {
      // If the key cannot be opened, regKey is null and nothing below runs, so firstStart stays
      // set.
      RegistryKey regKey = null;
      try
      {
        //compatibility with Excel 2007
        regKey = Registry.CurrentUser.OpenSubKey(@"Software\" + Consts.ProtKey, true);
      }
      catch
      {
        regKey = null;
      }

      if (regKey != null && info != null)
      {
        // A "Started" value that is missing or 0 means the about form and the first-start help
        // page are shown, then the value is set to 1 so they appear only once.
        if (regKey.GetValue("Started") == null || Convert.ToInt32(regKey.GetValue("Started")) == 0)
        {
          info.ShowAboutForm(this, true);
          adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(Consts.CollectionHelpFile)), @"/first-start.html");
          regKey.SetValue("Started", 1, RegistryValueKind.DWord);
        }

        this.Settings.firstStart = false;
      }
    }
    internal void InitializeUserObjetcs(AdxThreadInfo info)
    {
      if (!this.userObjectsInitialized)
      {
        this.userObjectsInitialized = true;
        // OnAddinInitialize normally initializes the utilities already, so this only covers the
        // case where it has not.
        if (adxExcelUtils.Application == null)
          adxExcelUtils.Initialize(this.ExcelApp);
        // Builds the support mail request. The subject holds the product version with a suffix
        // chosen by registration state and the Excel version. The body adds 64-bit status, "MUI
        // Pack " when the UI language differs from the install language, Excel's culture, the OS
        // version and the user's default locale.
        Consts.MailToSupport = string.Format(Consts.SupporEmailRequestURI,
              Consts.SupportMailAddress,
              Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                Consts.ProductName,
                Utils.GetAppVersion() + Consts.RegSuffixes[info.RegisteredVersion] + Consts.CollectionTag,
                adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    Consts.ProductName,
                    Utils.GetAppVersion() + Consts.RegSuffixes[info.RegisteredVersion] + Consts.CollectionTag,
                    adxExcelUtils.Application.ProductName,
                    WinAPI.Is64bit() ? " 64-bit" : System.String.Empty,
                    adxExcelUtils.Application.ProductVersion,
                    adxExcelUtils.Application.ProductServicePack,
                    this.ExcelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) !=
                    this.ExcelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) ?
                    "MUI Pack " : string.Empty, // MUI 
                    adxExcelUtils.Application.excelCulture.EnglishName,
                    System.Environment.OSVersion.VersionString,
                    CultureInfo.GetCultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));
      }
    }
    internal bool IsProtectedView()
    {
      bool result = false;
      try
      {
        // The property is read late-bound through reflection, so no interop member for it is
        // needed; any exception, such as the property being absent, leaves the result false.
        object obj = this.ExcelApp.GetType().InvokeMember("ActiveProtectedViewWindow", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, this.ExcelApp, null);
        if (obj != null)
        {
          result = true;
          adxUtils.ReleaseComObject(obj);
        }
      }
      catch
      {
        //just to be safe
      }
      return result;
    
    }

    internal bool ShowFinder(AdxThreadInfo info)
    {
      bool result = false;

      DialogResult formReturnValue = DialogResult.None;

      this.InitializeUserObjetcs(info);

      // This COM reference is released at the end of the block below, which runs only when the
      // sheet is not null.
      object obj = this.ExcelApp.ActiveSheet;
      if (this.IsProtectedView())
      {
        XtraMessageBox.Show(Consts.msgProtectViewMode, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }

      // Nothing happens unless the thread info has an application object and a sheet is active.
      if (info.AppObject != null && obj != null)
      {
        if (info.RegisteredVersion)
        {
          formReturnValue = DialogResult.OK;
        }
        else
        {
          // Unregistered copies with TrialDays below Consts.trialPeriodFired let the trial form's
          // result decide; otherwise the code goes on as if OK had been chosen.
          if (info.TrialDays < Consts.trialPeriodFired)
            formReturnValue = info.ShowTrialForm(this);
          else
            formReturnValue = DialogResult.OK;
        }

        // The pane is created once, here, by calling the collection item's non-public
        // CreateTaskPane through reflection, and its controls get the thread info right away.
        if (formReturnValue == DialogResult.OK && this.FinderTaskPane == null)
        {
          AddinExpress.XL.ADXExcelTaskPanesCollectionItem taskPaneItem = this.adxExcelTaskPanesManager.Items[0];

          typeof(ADXExcelTaskPanesCollectionItem).InvokeMember("CreateTaskPane", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, taskPaneItem, null);

          if (this.FinderTaskPane != null)
          {
            this.FinderTaskPane.InitControls(info);
          }
        }

        if (this.FinderTaskPane != null)
        {
          if (formReturnValue == DialogResult.OK)
          {
            result = true;

            this.Settings.btnFinderPressed = true;

            this.enableFinder = true;
            // Redraw of the active window is locked while the pane toggles; the finally block
            // passes IntPtr.Zero to unlock it even if Show or Hide throws.
            WinAPI.APILockWindowUpdate(WinAPI.GetActiveWindow());
            try
            {
              // A click toggles the pane: an active and visible pane is hidden; in every other
              // case it is shown and activated.
              if (this.FinderTaskPane.Active && this.FinderTaskPane.Visible)
              {
                this.FinderTaskPane.Hide();
              }
              else
              {
                this.FinderTaskPane.Show();
                this.FinderTaskPane.Activate();
              }
            }
            finally
            {
              WinAPI.APILockWindowUpdate(IntPtr.Zero);
            }
            // The stored pressed state follows actual visibility, which is what shutdown saves.
            this.Settings.btnFinderPressed = this.FinderTaskPane.Visible;
          }
        }

        adxUtils.ReleaseComObject(obj);
      }
      return result;
    }

    internal bool ShowFinder()
    {
      bool result = false;
      using (AdxThreadInfo info = new AdxThreadInfo())
      {
        result = this.ShowFinder(info);
      }
      return result;
    }


    /// <summary>
    /// When alreadyHides is true the pane is already gone, so only the pressed flag is cleared and
    /// enableFinder is left as it was.
    /// </summary>
    internal void HideFinder(bool alreadyHides)
    {
      if (!alreadyHides)
      {
        this.Settings.btnFinderPressed = false;
        if (this.FinderTaskPane != null)
        {
          this.FinderTaskPane.Hide();
          this.Settings.btnFinderPressed = this.FinderTaskPane.Visible;
        }

        this.enableFinder = false;
      }
      else
      {
        this.Settings.btnFinderPressed = false;
      }
    }

    internal void EnableButtons(bool enabled)
    {
      if (enabled)
      {
        this.adxRibbonButton1.Enabled = true;
        this.adxCommandBarButton1.Enabled = true;
        this.adxCommandBarButton2.Enabled = true;
      }
      else
      {
        this.adxRibbonButton1.Enabled = false;
        this.adxCommandBarButton1.Enabled = false;
        this.adxCommandBarButton2.Enabled = false;
      }
    }

    #endregion


    #region Events
    // ADX Event handlers
    private void OnAddinInitialize(object sender, EventArgs e) 
		{
			// Settings live under the add-in's own registry key and are saved when disposed at
			// shutdown.
			this.addinSettings = new AddinSettings(this.RegistryKey);

      this.oldCulture = Thread.CurrentThread.CurrentCulture;
      // The culture is built from Excel's install language ID and replaces the thread culture
      // until shutdown.
      this.newCulture = new CultureInfo(this.ExcelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall));
      Thread.CurrentThread.CurrentCulture = this.newCulture;

      this.messageHook = new WinAPI.CallWndProcHook();
      this.messageHook.OnMessage += new WinAPI.MessageHandler(this.OnHookMessage);

	    adxExcelUtils.Initialize(this.ExcelApp);
      // Matches the DevExpress skin to the current Office color scheme.
      this.ChangeSkinStyle(this.OfficeColorScheme);
		}

    private void OnAddinFinalize(object sender, EventArgs e) 
		{
      // Turns back on any buttons that OnAddinSendMessage disabled.
      this.EnableButtons(true);
		}

    private void OnAddinStartupComplete(object sender, EventArgs e) 
		{
      // Runs only when a user, not automation, controls Excel.
      if (this.ExcelApp.UserControl)
      {

        // For an undefined Excel version the buttons are reset to unpressed, and the
        // unsupported-version message is shown only while "Started" is missing or 0.
        if (adxExcelUtils.Application.appVersion == ExcelVersion.Undefined)
        {
          this.adxRibbonButton1.Pressed = false;
          this.adxCommandBarButton1.State = ADXMsoButtonState.ADXMsoButtonStateUp;
          this.adxCommandBarButton2.State = ADXMsoButtonState.ADXMsoButtonStateUp;

          RegistryKey regKey = null;
          try
          {
            //compatibility with Excel 2007
            regKey = Registry.CurrentUser.OpenSubKey(@"Software\" + Consts.ProtKey, true);
          }
          catch
          {
            regKey = null;
          }

          if (regKey != null)
          {
            if (regKey.GetValue("Started") == null || Convert.ToInt32(regKey.GetValue("Started")) == 0)
            {
              string strVer = "12.2.0";
              XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", strVer), Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              regKey.SetValue("Started", 1, RegistryValueKind.DWord);
            }

            this.Settings.firstStart = false;
          }
        }
        else
        {
          if (this.Settings.firstStart)
          {
            this.DoFirstStart();
          }

          // Reopens the pane if it was visible at the last shutdown; otherwise only the pressed
          // flag is cleared.
          if (this.Settings.btnFinderPressed)
          {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
              if (info.AppObject != null)
                this.ShowFinder(info);
            }
          }
          else
          {
            this.HideFinder(true);
          }
        }
      }
    }
		private void OnAddinBeginShutdown(object sender, EventArgs e)
    {
      // Visibility must be captured before Dispose below, because Dispose saves the settings.
      if (this.FinderTaskPane != null)
      {
        this.addinSettings.btnFinderPressed = this.FinderTaskPane.Visible;
      }

      if (this.oldCulture != null)
      {
        Thread.CurrentThread.CurrentCulture = this.oldCulture;
      }

      if (this.addinSettings != null)
      {
        this.addinSettings.Dispose();
      }

      if (this.messageHook != null)
      {
        // The handler is detached before the hook is disposed, and the field is nulled so a second
        // shutdown call skips this block.
        this.messageHook.OnMessage -= new WinAPI.MessageHandler(this.OnHookMessage);
        this.messageHook.Dispose();
        this.messageHook = null;
      }

      // ProgressForm.FreeResource is called last, after settings, culture and the hook are dealt
      // with.
      ProgressForm.FreeResource();
    }

    private void OnRibbonButtonClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) 
		{
      // The Ribbon button is unpressed before the message so it does not stay down when the
      // version is unsupported.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Undefined)
      {
        this.adxRibbonButton1.Pressed = false;
        string strVer = "12.2.0";
        XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", strVer), Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        this.ShowFinder();
      }
    }
    /// <summary>
    /// Both command-bar buttons share this handler, so both are reset together.
    /// </summary>
    private void OnCommandBarButtonClick(object sender)
    {
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Undefined)
      {
        this.adxCommandBarButton1.State = ADXMsoButtonState.ADXMsoButtonStateUp;
        this.adxCommandBarButton2.State = ADXMsoButtonState.ADXMsoButtonStateUp;
        string strVer = "12.2.0";
        XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", strVer), Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        this.ShowFinder();
      }
		}
    #endregion

    #region Taskpane init event
    private void OnBeforeTaskPaneInstanceCreate(object sender, AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventArgs e) 
		{
			//created in ShowFinder()
      e.Cancel = true;
    }
    #endregion

    #region Send message from taskpane
    private void OnAddinSendMessage(object sender, AddinExpress.MSO.ADXSendMessageEventArgs e) 
		{
      // LParam 240 comes from OnHookMessage when an EXCEL7 window is destroyed, and 15 when one is
      // created.
      if (e.Message == (WM_USER + 1)) //finder taskpane
      {
        if (e.LParam == (IntPtr)240)
        {
          object obj = this.ExcelApp.ActiveSheet;
          // With no active sheet left, the pane is hidden and all buttons are disabled until a
          // window is created again; otherwise the sheet reference is only released.
          if (obj == null)
          {
            this.HideFinder(false);
            this.EnableButtons(false);
          }
          else
          {
            adxUtils.ReleaseComObject(obj);
          }
        }
        else if (e.LParam == (IntPtr)15)
        {
          this.EnableButtons(true);
        }
      }
    }
    #endregion

    #region Window Hook Message
    /// <summary>
    /// Only messages for windows of class EXCEL7 are forwarded; zero is returned for every message.
    /// </summary>
    private IntPtr OnHookMessage(System.Windows.Forms.Message msg)
    {
        if (msg.Msg == WM_DESTROY)
        {
          if (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")
            this.SendMessage(WM_USER + 1, IntPtr.Zero, (IntPtr)240);
        }
        else if (msg.Msg == WM_CREATE)
        {
          if (WinAPI.GetWindowClassName(msg.HWnd) == "EXCEL7")
            this.SendMessage(WM_USER + 1, IntPtr.Zero, (IntPtr)15);
        }

      return System.IntPtr.Zero;
    }
    #endregion
  }
}
