/*
 * Adds duplicate-removal commands to Excel in three places: a ribbon tab, a popup on the worksheet
 * menu bar and a separate command bar. Every button and keyboard shortcut leads to one of two
 * actions, opening the wizard form or the quick duplicates form, and both forms receive this
 * module. Initialization sets up the Excel utilities, applies a skin matching the Office color
 * scheme and switches the thread culture to Excel's, and finalization restores that culture. Once
 * startup completes, and only if the user controls Excel, it syncs the button states with the open
 * workbooks, removes an old menu control, shows a one-time first-start page and fills in tooltip
 * text that mentions the shortcuts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Excel=Microsoft.Office.Interop.Excel;
using Office=Microsoft.Office.Core;
using System.ComponentModel;
using AddinExpress.MSO;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.XLDupRemover.Forms;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.Skins;

namespace AddinExpress.AddIns.XLDupRemover
{
  [ProgId("XLDupRemover.NET.AddinModule")]
  [Guid("4F8ABD16-E446-43C3-A154-484F507060B4")]
  [ComVisible(false)]
  public class AddinModule : AddinExpress.MSO.ADXAddinModule
  {
      /// <summary>
      /// Holds the four command bar buttons and two ribbon buttons together with the Excel event
      /// source, so their enabled state can be switched as a group.
      /// </summary>
      private ExcelButtonEnabledStateHandler buttonEnabledStateHandler;

      private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
      private AddinExpress.MSO.ADXRibbonTab adxIxnenexRibbonTab;
      private AddinExpress.MSO.ADXCommandBar cmdIxnenexMenu;
      private AddinExpress.MSO.ADXCommandBarPopup cmdIxnenexPopupMenu;
      private AddinExpress.MSO.ADXCommandBar cmdIxnenexBar;
      private AddinExpress.MSO.ADXCommandBarButton DreBarWizardButton;
      private AddinExpress.MSO.ADXCommandBarButton DreBarQuickRemoverButton;
      private AddinExpress.MSO.ADXCommandBarPopup DreMenuPopupMenu;
      private AddinExpress.MSO.ADXCommandBarButton DreMenuWizardButton;
      private AddinExpress.MSO.ADXCommandBarButton DreMenuQuickRemoverButton;
      private AddinExpress.MSO.ADXRibbonGroup DreRibbonGroup;
      private AddinExpress.MSO.ADXRibbonButton DreRibbonWizardButton;
      private AddinExpress.MSO.ADXRibbonButton DreRibbonQuickRemoverButton;
      private AddinExpress.MSO.ADXKeyboardShortcut shcRunDupRemoverWizard;
      private AddinExpress.MSO.ADXKeyboardShortcut shcRunQuickRemover;
      private ImageList imageListRibbonButtons32x32;
      private ImageList imageListCommandbarButtons16x16;
      private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
      private IContainer components;

      /// <summary>
      /// Set by the constructor, so it refers to the most recently constructed module.
      /// </summary>
      public static AddinModule CurrentInstance;

      private ADXCommandBarButton[] commandbarButtons;

      /// <summary>
      /// Stays null until AddinInitialize runs, which is why AddinFinalize checks it before
      /// restoring the culture.
      /// </summary>
      private System.Globalization.CultureInfo oldThreadCulture;

      public AddinModule()
      {
          // Skins from this assembly must be registered before InitializeComponent, which assigns
          // the skin name "Ixnenex_Blue1" to the default look-and-feel.
          DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
          InitializeComponent();
          // This has to run after InitializeComponent, because the event component and the buttons
          // passed here are null until then.
          buttonEnabledStateHandler = new ExcelButtonEnabledStateHandler(adxExcelEvents, new ADXCommandBarButton[] { DreMenuWizardButton, DreBarWizardButton, DreMenuQuickRemoverButton, DreBarQuickRemoverButton }, new IADXRibbonComponent[] {DreRibbonWizardButton, DreRibbonQuickRemoverButton});
          CurrentInstance = this;
      }
      
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
          this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
          this.adxIxnenexRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
          this.DreRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
          this.DreRibbonWizardButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
          this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
          this.DreRibbonQuickRemoverButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
          this.cmdIxnenexMenu = new AddinExpress.MSO.ADXCommandBar(this.components);
          this.cmdIxnenexPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
          this.DreMenuPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
          this.DreMenuWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
          this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
          this.DreMenuQuickRemoverButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
          this.cmdIxnenexBar = new AddinExpress.MSO.ADXCommandBar(this.components);
          this.DreBarWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
          this.DreBarQuickRemoverButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
          this.shcRunDupRemoverWizard = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
          this.shcRunQuickRemover = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
          this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
          // 
          // adxIxnenexRibbonTab
          // 
          this.adxIxnenexRibbonTab.Caption = "IxneNex.com";
          this.adxIxnenexRibbonTab.Controls.Add(this.DreRibbonGroup);
          this.adxIxnenexRibbonTab.Id = "IXNENEX.TAB";
          this.adxIxnenexRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.adxriExcelWorkbook;
          this.adxIxnenexRibbonTab.Shared = true;
          // 
          // DreRibbonGroup
          // 
          this.DreRibbonGroup.Caption = "Removing Duplicates";
          this.DreRibbonGroup.Controls.Add(this.DreRibbonWizardButton);
          this.DreRibbonGroup.Controls.Add(this.DreRibbonQuickRemoverButton);
          this.DreRibbonGroup.Id = "IXNENEX.TAB.GROUPS.REMOVINGDUPLICATES";
          this.DreRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.adxriExcelWorkbook;
          this.DreRibbonGroup.Shared = true;
          // 
          // DreRibbonWizardButton
          // 
          this.DreRibbonWizardButton.Caption = "Advanced Wizard";
          this.DreRibbonWizardButton.Id = "IXNENEX.DRE.RIBBON.ADVANCED_WIZARD";
          this.DreRibbonWizardButton.Image = 1;
          this.DreRibbonWizardButton.ImageList = this.imageListRibbonButtons32x32;
          this.DreRibbonWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreRibbonWizardButton.Ribbons = AddinExpress.MSO.ADXRibbons.adxriExcelWorkbook;
          this.DreRibbonWizardButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxrcxBig;
          this.DreRibbonWizardButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DreRibbonWizardButton_OnClick);
          // 
          // imageListRibbonButtons32x32
          // 
          this.imageListRibbonButtons32x32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons32x32.ImageStream")));
          this.imageListRibbonButtons32x32.TransparentColor = System.Drawing.Color.Transparent;
          this.imageListRibbonButtons32x32.Images.SetKeyName(0, "dre-32.png");
          this.imageListRibbonButtons32x32.Images.SetKeyName(1, "dre-32-wiz.png");
          // 
          // DreRibbonQuickRemoverButton
          // 
          this.DreRibbonQuickRemoverButton.Caption = "Quick Remover";
          this.DreRibbonQuickRemoverButton.Id = "IXNENEX.DRE.RIBBON.QUICK_REMOVER";
          this.DreRibbonQuickRemoverButton.Image = 0;
          this.DreRibbonQuickRemoverButton.ImageList = this.imageListRibbonButtons32x32;
          this.DreRibbonQuickRemoverButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreRibbonQuickRemoverButton.Ribbons = AddinExpress.MSO.ADXRibbons.adxriExcelWorkbook;
          this.DreRibbonQuickRemoverButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxrcxBig;
          this.DreRibbonQuickRemoverButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DreRibbonQuickRemoverButton_OnClick);
          // 
          // cmdIxnenexMenu
          // 
          this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
          this.cmdIxnenexMenu.CommandBarTag = "b6596ecc-af32-42e4-9e33-36b365612041";
          this.cmdIxnenexMenu.Controls.AddRange(new AddinExpress.MSO.ADXCommandBarControl[] {
            this.cmdIxnenexPopupMenu});
          this.cmdIxnenexMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
          this.cmdIxnenexMenu.UpdateCounter = 39;
          // 
          // cmdIxnenexPopupMenu
          // 
          this.cmdIxnenexPopupMenu.AfterID = 30010;
          this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
          this.cmdIxnenexPopupMenu.Controls.AddRange(new AddinExpress.MSO.ADXCommandBarControl[] {
            this.DreMenuPopupMenu});
          this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
          this.cmdIxnenexPopupMenu.UpdateCounter = 5;
          // 
          // DreMenuPopupMenu
          // 
          this.DreMenuPopupMenu.Caption = "Duplicate Remover for Excel";
          this.DreMenuPopupMenu.Controls.AddRange(new AddinExpress.MSO.ADXCommandBarControl[] {
            this.DreMenuWizardButton,
            this.DreMenuQuickRemoverButton});
          this.DreMenuPopupMenu.ControlTag = "G=10/OG=10";
          this.DreMenuPopupMenu.UpdateCounter = 3;
          // 
          // DreMenuWizardButton
          // 
          this.DreMenuWizardButton.Caption = "Advanced Wizard";
          this.DreMenuWizardButton.ControlTag = "G=10/OG=11";
          this.DreMenuWizardButton.Image = 1;
          this.DreMenuWizardButton.ImageList = this.imageListCommandbarButtons16x16;
          this.DreMenuWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreMenuWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
          this.DreMenuWizardButton.UpdateCounter = 23;
          this.DreMenuWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.DreBarWizardButton_Click);
          // 
          // imageListCommandbarButtons16x16
          // 
          this.imageListCommandbarButtons16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCommandbarButtons16x16.ImageStream")));
          this.imageListCommandbarButtons16x16.TransparentColor = System.Drawing.Color.Transparent;
          this.imageListCommandbarButtons16x16.Images.SetKeyName(0, "dre-16.png");
          this.imageListCommandbarButtons16x16.Images.SetKeyName(1, "dre-16-wiz.png");
          // 
          // DreMenuQuickRemoverButton
          // 
          this.DreMenuQuickRemoverButton.Caption = "Quick Search";
          this.DreMenuQuickRemoverButton.ControlTag = "G=10/OG=12";
          this.DreMenuQuickRemoverButton.Image = 0;
          this.DreMenuQuickRemoverButton.ImageList = this.imageListCommandbarButtons16x16;
          this.DreMenuQuickRemoverButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreMenuQuickRemoverButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
          this.DreMenuQuickRemoverButton.UpdateCounter = 23;
          this.DreMenuQuickRemoverButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.DreBarQuickRemoverButton_Click);
          // 
          // cmdIxnenexBar
          // 
          this.cmdIxnenexBar.CommandBarName = "IxneNex.com";
          this.cmdIxnenexBar.CommandBarTag = "2711fd66-0206-467c-8455-d90049687e55";
          this.cmdIxnenexBar.Controls.AddRange(new AddinExpress.MSO.ADXCommandBarControl[] {
            this.DreBarWizardButton,
            this.DreBarQuickRemoverButton});
          this.cmdIxnenexBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
          this.cmdIxnenexBar.UpdateCounter = 32;
          // 
          // DreBarWizardButton
          // 
          this.DreBarWizardButton.BeginGroup = true;
          this.DreBarWizardButton.Caption = "Duplicate Remover\u00A0Wizard";
          this.DreBarWizardButton.ControlTag = "1c1e0eb8-a239-4065-ad9c-61af6c5c89b0";
          this.DreBarWizardButton.Image = 1;
          this.DreBarWizardButton.ImageList = this.imageListCommandbarButtons16x16;
          this.DreBarWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreBarWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
          this.DreBarWizardButton.UpdateCounter = 69;
          this.DreBarWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.DreBarWizardButton_Click);
          // 
          // DreBarQuickRemoverButton
          // 
          this.DreBarQuickRemoverButton.Caption = "Quick Remover";
          this.DreBarQuickRemoverButton.ControlTag = "3c548b9a-3373-441d-98a5-c1564849b9d7";
          this.DreBarQuickRemoverButton.Image = 0;
          this.DreBarQuickRemoverButton.ImageList = this.imageListCommandbarButtons16x16;
          this.DreBarQuickRemoverButton.ImageTransparentColor = System.Drawing.Color.Transparent;
          this.DreBarQuickRemoverButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
          this.DreBarQuickRemoverButton.UpdateCounter = 36;
          this.DreBarQuickRemoverButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.DreBarQuickRemoverButton_Click);
          // 
          // shcRunDupRemoverWizard
          // 
          this.shcRunDupRemoverWizard.Enabled = false;
          this.shcRunDupRemoverWizard.ShortcutText = "Ctrl+Shift+R";
          this.shcRunDupRemoverWizard.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
          this.shcRunDupRemoverWizard.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.DreBarWizardButton_Click);
          // 
          // shcRunQuickRemover
          // 
          this.shcRunQuickRemover.Enabled = false;
          this.shcRunQuickRemover.ShortcutText = "Ctrl+Shift+D";
          this.shcRunQuickRemover.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
          this.shcRunQuickRemover.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.DreBarQuickRemoverButton_Click);
          // 
          // defaultLookAndFeel
          // 
          this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
          // 
          // AddinModule
          // 
          this.AddinName = "Duplicate Remover for Microsoft Excel";
          this.HandleShortcuts = true;
          this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.adxloLoadOnce;
          this.Namespace = "http://schemas.add-in-express.com/excel/customui";
          this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
          this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
          this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
          this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
          this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

      }

      /// <summary>
      /// Creates the container lazily, so callers get a usable container even if
      /// InitializeComponent has not created one.
      /// </summary>
      public override System.ComponentModel.IContainer GetContainer()
      {
          if (components == null)
              components = new System.ComponentModel.Container();
          return components;
      }

      /// <summary>
      /// Both COM registration hooks hand the type to the base module's register and unregister
      /// helpers.
      /// </summary>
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

      #region My Code
      /// <summary>
      /// The `as` cast yields null if the host is not an Excel _Application.
      /// </summary>
      public Excel._Application ExcelApp
      {
          get { return HostApplication as Excel._Application; }
      }

      private void RunWizard()
      {
          Forms.xdrWizard.Execute(this);
      }

      private void RunQuickDuplicates()
      {
          Forms.frmQuickDuplicates.Execute(this);
      }

      private void DreBarWizardButton_Click(object sender)
      {
          RunWizard();
      }

      private void DreBarQuickRemoverButton_Click(object sender)
      {
          RunQuickDuplicates();
      }
      
      private void DreRibbonWizardButton_OnClick(object sender, IRibbonControl control, bool pressed)
      {
          RunWizard();
      }

      private void DreRibbonQuickRemoverButton_OnClick(object sender, IRibbonControl control, bool pressed)
      {
          RunQuickDuplicates();
      }


      /// <summary>
      /// adxExcelUtils.Initialize must run first, because the culture read below comes from
      /// adxExcelUtils.Application.
      /// </summary>
      private void AddinModule_AddinInitialize(object sender, EventArgs e)
      {
          adxExcelUtils.Initialize(ExcelApp);
          ChangeSkinStyle(OfficeColorScheme);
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
          // UserControl is false when Excel was started programmatically; in that case none of the
          // UI setup below runs.
          if (!ExcelApp.UserControl)
              return;
                          
          // Buttons start enabled only when at least one workbook is open, so with zero workbooks
          // they start disabled.
          buttonEnabledStateHandler.EnableButtons(ExcelApp.Workbooks.Count >= 1);
          RemoveUnusedButtons();

          ShowHelpAbout();

          // Both branches write the same tooltip and ScreenTip text, and append " (Ctrl+Shift+R)"
          // or " (Ctrl+Shift+D)" only when shortcuts are handled.
          if (HandleShortcuts)
          {
              DreMenuWizardButton.ShortcutText = shcRunDupRemoverWizard.ShortcutText;
              DreBarWizardButton.TooltipText = "Advanced search in a single table, compare two tables" + " (" + shcRunDupRemoverWizard.ShortcutText + ")";
              DreRibbonWizardButton.ScreenTip  = "Advanced search in a single table, compare two tables" + " (" + shcRunDupRemoverWizard.ShortcutText + ")";
              DreMenuQuickRemoverButton.ShortcutText = shcRunQuickRemover.ShortcutText;
              DreBarQuickRemoverButton.TooltipText = "Quick search for Duplicates in a single table" + " (" + shcRunQuickRemover.ShortcutText + ")";
              DreRibbonQuickRemoverButton.ScreenTip = "Quick search for Duplicates in a single table" + " (" + shcRunQuickRemover.ShortcutText + ")";
              
              // On Excel 2007 and later the shortcut components are enabled and the menu shortcut
              // text is cleared; on earlier versions the components stay disabled as set in
              // InitializeComponent, and the menu items only show the shortcut text.
              if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007)
              {
                  DreMenuWizardButton.ShortcutText = String.Empty;
                  shcRunDupRemoverWizard.Enabled = true;
                  DreMenuQuickRemoverButton.ShortcutText = String.Empty;
                  shcRunQuickRemover.Enabled = true;
              }
          }
          else
          {
              DreMenuWizardButton.ShortcutText = String.Empty;
              DreBarWizardButton.TooltipText = "Advanced search in a single table, compare two tables";
              DreRibbonWizardButton.ScreenTip  = "Advanced search in a single table, compare two tables";
              shcRunDupRemoverWizard.Enabled = false;
              DreMenuQuickRemoverButton.ShortcutText = String.Empty;
              DreBarQuickRemoverButton.TooltipText = "Quick search for Duplicates in a single table";
              DreRibbonQuickRemoverButton.ScreenTip = "Quick search for Duplicates in a single table";
              shcRunQuickRemover.Enabled = false;
          }
      }

      /// <summary>
      /// Uses the "Started" registry value as a first-run flag: a missing value or 0 sets it to 1
      /// and shows the pages once, so later starts do nothing.
      /// </summary>
      private void ShowHelpAbout()
      {
          RegistryKey key = null;

          try
          {
              // CreateSubKey opens the key or creates it; any failure leaves key null and skips
              // the first-start pages silently.
              key = Registry.CurrentUser.CreateSubKey(@"Software\Add-in Express\Excel Add-ins Collection");
          }
          catch
          {
              key = null;
          }

          if (key == null)
              return;

          if (key.GetValue("Started") == null || Convert.ToInt32(key.GetValue("Started")) == 0)
          {
              key.SetValue("Started", 1, RegistryValueKind.DWord);

              using (AdxThreadInfo threadInfo = new AdxThreadInfo())
              {
                  // The about form appears only when more than five trial days are reported, for
                  // example 6 but not 5, while the help page below opens on every first start.
                  if (threadInfo.TrialDays > 5)
                      threadInfo.ShowAboutForm(true);
              }

              adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "/first-start.html");
          }
      }

      /// <summary>
      /// Looks up the popup with control ID 30007 on the worksheet menu bar and deletes its
      /// "Duplicate Remover" entry, but only when the entry's tag matches the expected one.
      /// </summary>
      private void RemoveUnusedButtons()
      {
          Office.CommandBar commandBar = null;
          Office.CommandBarPopup me = null;
          Office.CommandBarControl control = null;

          try
          {
              commandBar = ExcelApp.CommandBars["Worksheet Menu Bar"];

              if (commandBar == null)
                  return;

              // If the popup is not found, me is null and the next line throws; the empty catch
              // swallows this and every other failure in the block.
              me = commandBar.FindControl(Type.Missing, 30007, Type.Missing, Type.Missing, false) as Office.CommandBarPopup;
              control = (Office.CommandBarControl) me.Controls["Duplicate Remover"];
              if (control != null && control.Tag == "{22CDF9D2-356E-407F-853E-65C8782CE76A}")
                  control.Delete(false);
          }
          catch
          {
          }
          finally
          {
              // Releases the COM references in reverse order of acquisition whether or not the
              // lookup succeeded.
              adxUtils.ReleaseComObject(control);
              adxUtils.ReleaseComObject(me);
              adxUtils.ReleaseComObject(commandBar);
          }
      }

        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            ChangeSkinStyle(theme);
        }
        
        /// <summary>
        /// Maps the Office color scheme to a skin name and sets it as the default style, both at
        /// initialization and whenever the scheme changes.
        /// </summary>
        private void ChangeSkinStyle(OfficeColorScheme theme)
        {
            UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
        }
        #endregion
    }
}
