using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

using AddinExpress.MSO;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

using AddinExpress.AddIns.XLMergeTables.Forms;

namespace AddinExpress.AddIns.XLMergeTables {
  // ATTENTION! DO NOT DELETE OR MOVE THIS ADD-IN MODULE CLASS!!!
  [ProgId("XLMergeTables.NET.AddinModule"),
   Guid("F6EA651F-4B96-4E7D-988E-FDF108776107"),
   ComVisible(false)]
  public class AddinModule : ADXAddinModule {
    private ExcelButtonEnabledStateHandler buttonEnabledStateHandler;

    public static AddinModule CurrentInstance;
    private CultureInfo oldThreadCulture;

    public AddinModule() {
        DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
        InitializeComponent();

        buttonEnabledStateHandler = new ExcelButtonEnabledStateHandler(this.adxExcelEvents, new ADXCommandBarButton[] { 
            this.MtwMenuWizardButton,
            this.MtwBarWizardButton }, 
            new IADXRibbonComponent[] { 
            this.MtwRibbonWizardButton});
        CurrentInstance = this;
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
      this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
      this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
      this.adxIxnenexRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.MtwRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.MtwRibbonWizardButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.cmdIxnenexMenu = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.cmdIxnenexPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.MtwMenuWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.cmdIxnenexBar = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.MtwBarWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.shcRunMergeTablesWizard = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
      this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      // 
      // imageListCommandbarButtons16x16
      // 
      this.imageListCommandbarButtons16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCommandbarButtons16x16.ImageStream")));
      this.imageListCommandbarButtons16x16.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListCommandbarButtons16x16.Images.SetKeyName(0, "MTW-16.bmp");
      // 
      // imageListRibbonButtons32x32
      // 
      this.imageListRibbonButtons32x32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons32x32.ImageStream")));
      this.imageListRibbonButtons32x32.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListRibbonButtons32x32.Images.SetKeyName(0, "MTW-32.ico");
      // 
      // adxIxnenexRibbonTab
      // 
      this.adxIxnenexRibbonTab.Caption = "IxneNex.com";
      this.adxIxnenexRibbonTab.Controls.Add(this.MtwRibbonGroup);
      this.adxIxnenexRibbonTab.Id = "IXNENEX.TAB";
      this.adxIxnenexRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.adxIxnenexRibbonTab.Shared = true;
      // 
      // MtwRibbonGroup
      // 
      this.MtwRibbonGroup.Caption = "Merging Data";
      this.MtwRibbonGroup.Controls.Add(this.MtwRibbonWizardButton);
      this.MtwRibbonGroup.Id = "IXNENEX.TAB.GROUPS.MERGINGDATA";
      this.MtwRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.MtwRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.MtwRibbonGroup.Shared = true;
      // 
      // MtwRibbonWizardButton
      // 
      this.MtwRibbonWizardButton.Caption = "Merge Tables Wizard";
      this.MtwRibbonWizardButton.Id = "IXNENEX.MTW.RIBBON.ADVANCED_WIZARD";
      this.MtwRibbonWizardButton.Image = 0;
      this.MtwRibbonWizardButton.ImageList = this.imageListRibbonButtons32x32;
      this.MtwRibbonWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.MtwRibbonWizardButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
      this.MtwRibbonWizardButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
      this.MtwRibbonWizardButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.MtwRibbonWizardButton_OnClick);
      // 
      // cmdIxnenexMenu
      // 
      this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
      this.cmdIxnenexMenu.CommandBarTag = "b6596ecc-af32-42e4-9e33-36b365612041";
      this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
      this.cmdIxnenexMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.cmdIxnenexMenu.UpdateCounter = 46;
      // 
      // cmdIxnenexPopupMenu
      // 
      this.cmdIxnenexPopupMenu.AfterID = ((short)(30010));
      this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
      this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.cmdIxnenexPopupMenu.Controls.Add(this.MtwMenuWizardButton);
      this.cmdIxnenexPopupMenu.UpdateCounter = 7;
      // 
      // MtwMenuWizardButton
      // 
      this.MtwMenuWizardButton.Caption = "Merge Tables Wizard";
      this.MtwMenuWizardButton.ControlTag = "G=20/OG=20";
      this.MtwMenuWizardButton.Image = 0;
      this.MtwMenuWizardButton.ImageList = this.imageListCommandbarButtons16x16;
      this.MtwMenuWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.MtwMenuWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
      this.MtwMenuWizardButton.UpdateCounter = 14;
      this.MtwMenuWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.MtwBarWizardButton_Click);
      // 
      // cmdIxnenexBar
      // 
      this.cmdIxnenexBar.CommandBarName = "IxneNex.com";
      this.cmdIxnenexBar.CommandBarTag = "2711fd66-0206-467c-8455-d90049687e55";
      this.cmdIxnenexBar.Controls.Add(this.MtwBarWizardButton);
      this.cmdIxnenexBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.cmdIxnenexBar.UpdateCounter = 41;
      // 
      // MtwBarWizardButton
      // 
      this.MtwBarWizardButton.BeginGroup = true;
      this.MtwBarWizardButton.Caption = "Merge Tables Wizard";
      this.MtwBarWizardButton.ControlTag = "bc587073-3eb6-4ec1-bc5d-cf4432707c6e";
      this.MtwBarWizardButton.Image = 0;
      this.MtwBarWizardButton.ImageList = this.imageListCommandbarButtons16x16;
      this.MtwBarWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.MtwBarWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
      this.MtwBarWizardButton.UpdateCounter = 91;
      this.MtwBarWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.MtwBarWizardButton_Click);
      // 
      // shcRunMergeTablesWizard
      // 
      this.shcRunMergeTablesWizard.Enabled = false;
      this.shcRunMergeTablesWizard.ShortcutText = "Ctrl+Shift+M";
      this.shcRunMergeTablesWizard.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.shcRunMergeTablesWizard.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.MtwBarWizardButton_Click);
      // 
      // AddinModule
      // 
      this.AddinName = "Merge Tables Wizard for Microsoft Excel";
      this.HandleShortcuts = true;
      this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.lbLoadConnectedFirstTime;
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
      this.AfterUninstallControls += new AddinExpress.MSO.ADXUninstallControls_EventHandler(this.AddinModule_AfterUninstallControls);
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
      this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      
      this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
    }

    public override IContainer GetContainer() {
      if (this.components == null)
        this.components = new System.ComponentModel.Container();
      return this.components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(Type t) {
      ADXAddinModule.ADXRegister(t);
    }
    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t) {
      ADXAddinModule.ADXUnregister(t);
    }

    private ADXExcelAppEvents adxExcelEvents;
    private ImageList imageListCommandbarButtons16x16;
    private ImageList imageListRibbonButtons32x32;    
    private ADXRibbonTab adxIxnenexRibbonTab;        
    private ADXRibbonGroup MtwRibbonGroup;
    private ADXRibbonButton MtwRibbonWizardButton;    
    private ADXCommandBar cmdIxnenexMenu;
    private ADXCommandBarPopup cmdIxnenexPopupMenu;
    private ADXCommandBar cmdIxnenexBar;
    private ADXCommandBarButton MtwBarWizardButton;
    private ADXKeyboardShortcut shcRunMergeTablesWizard;
    private ADXCommandBarButton MtwMenuWizardButton;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
    private IContainer components;

    public override void UninstallControls() {
      base.UninstallControls();
    }

    public Excel._Application ExcelApp {
      get {
        return this.HostApplication as Excel._Application;
      }
    }

    private void RunWizard()
    {
        mtwWizard.Execute(this);
    }

    private void AddinModule_AddinInitialize(object sender, EventArgs e)
    {
        adxExcelUtils.Initialize(ExcelApp);
        ChangeSkinStyle(this.OfficeColorScheme);
        oldThreadCulture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
    }

    private void AddinModule_AddinFinalize(object sender, EventArgs e)
    {
        buttonEnabledStateHandler.EnableButtons(true);
        if (oldThreadCulture != null)
            Thread.CurrentThread.CurrentCulture = oldThreadCulture;
    }

    private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
    {
        if (!ExcelApp.UserControl)
            return;

        buttonEnabledStateHandler.EnableButtons(ExcelApp.Workbooks.Count >= 1);
        RemoveUnusedButtons();
        ShowHelpAbout();

        if (this.HandleShortcuts)
        {
            string tipText = string.Format("{0} ({1})", "Merge Tables Wizard for Microsoft Excel", shcRunMergeTablesWizard.ShortcutText);
            MtwMenuWizardButton.ShortcutText = shcRunMergeTablesWizard.ShortcutText;
            MtwBarWizardButton.TooltipText = tipText;
            MtwRibbonWizardButton.ScreenTip = tipText;
            if ((int)adxExcelUtils.Application.appVersion >= 12)
            {
                MtwMenuWizardButton.ShortcutText = string.Empty;
                shcRunMergeTablesWizard.Enabled = true;
            }
        }
        else
        {
            MtwMenuWizardButton.ShortcutText = string.Empty;
            MtwBarWizardButton.TooltipText = "Merge Tables Wizard for Microsoft Excel";
            MtwRibbonWizardButton.ScreenTip = "Merge Tables Wizard for Microsoft Excel";
            shcRunMergeTablesWizard.Enabled = false;
        }
    }

    private void ShowHelpAbout()
    {
        RegistryKey key;
        try
        {
            key = Registry.CurrentUser.CreateSubKey("Software\\Add-in Express\\Excel Add-ins Collection");
        }
        catch
        {
            key = null;
        }
        if (key == null)
            return;

        object started = key.GetValue("Started");
        if (started == null || Convert.ToInt32(started) == 0)
        {
            key.SetValue("Started", 1, RegistryValueKind.DWord);
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                if (threadInfo.TrialDays > 5)
                    threadInfo.ShowAboutForm(true);
            }
            adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "/first-start.html");
        }
    }

    private void RemoveUnusedButtons()
    {
        CommandBar menuBar = null;
        CommandBarPopup toolsPopup = null;
        CommandBarControl oldButton = null;
        try
        {
            try
            {
                menuBar = ExcelApp.CommandBars["Worksheet Menu Bar"];
                if (menuBar != null)
                {
                    toolsPopup = menuBar.FindControl(Type.Missing, 30007, Type.Missing, Type.Missing, false) as CommandBarPopup;
                    oldButton = toolsPopup.Controls["Merge Tables Wizard"];
                    if (oldButton != null && oldButton.Tag == "{59C5F781-212D-4FCA-9068-6AE9E9920CA4}")
                        oldButton.Delete(false);
                }
            }
            catch
            {
            }
        }
        finally
        {
            adxUtils.ReleaseComObject(oldButton);
            adxUtils.ReleaseComObject(toolsPopup);
            adxUtils.ReleaseComObject(menuBar);
        }
    }

    private void MtwRibbonWizardButton_OnClick(object sender, IRibbonControl control, bool pressed)
    {
        RunWizard();
    }

    private void MtwBarWizardButton_Click(object sender)
    {
        RunWizard();
    }

    private void AddinModule_AfterUninstallControls(object sender, ADXOfficeHostApp hostApp, object hostAppObj)
    {
        adxExcelUtils.Initialize(ExcelApp);
        RemoveIxnenexCommandbars(cmdIxnenexBar, cmdIxnenexMenu, cmdIxnenexPopupMenu);
    }

    private static void RemoveIxnenexCommandbars(ADXCommandBar IxnenexCommandbar, ADXCommandBar IxnenexMenuCommandbar, ADXCommandBarPopup IxnenexPopupMenu)
    {
        if ((int)adxExcelUtils.Application.appVersion >= 12)
            return;

        CommandBar toolbar = null;
        try
        {
            try
            {
                toolbar = adxExcelUtils.Application.excelApp.CommandBars[IxnenexCommandbar.CommandBarName];
                if (toolbar != null && toolbar.Controls.Count == 0)
                    toolbar.Delete();
            }
            catch
            {
            }
        }
        finally
        {
            adxUtils.ReleaseComObject(toolbar);
            toolbar = null;
        }

        CommandBar menuBar = null;
        CommandBarPopup popup = null;
        try
        {
            try
            {
                menuBar = adxExcelUtils.Application.excelApp.CommandBars[IxnenexMenuCommandbar.CommandBarName];
                popup = (CommandBarPopup)menuBar.FindControl(Type.Missing, Type.Missing, IxnenexPopupMenu.ControlTag, false, false);
                if (popup != null && popup.Controls.Count == 0)
                    popup.Delete(false);
            }
            catch
            {
            }
        }
        finally
        {
            adxUtils.ReleaseComObject(popup);
            popup = null;
            adxUtils.ReleaseComObject(menuBar);
            menuBar = null;
        }
    }

    private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
    {
        ChangeSkinStyle(theme);
    }

    private void ChangeSkinStyle(OfficeColorScheme theme)
    {
        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
    }
  }
}
