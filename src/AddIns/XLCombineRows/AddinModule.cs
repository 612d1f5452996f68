/*
 * Hosts the Excel COM add-in. The constructor registers the custom skin assembly, builds the
 * designer components and wires one handler that enables or disables the two command-bar wizard
 * buttons and the ribbon wizard button together. Ribbon and command-bar clicks all lead to
 * RunWizard, which passes this module to crwWizard.Execute. AddinInitialize prepares
 * adxExcelUtils, applies the skin for the current Office color scheme and switches the thread
 * culture to Excel's. AddinFinalize re-enables the buttons and restores the saved culture. On
 * startup under user control, the buttons follow the workbook count and a first-start page may
 * open; after controls are uninstalled, empty toolbars and menus are removed in Excel versions
 * below 12.
 */
using System;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AddinExpress.MSO;
using AddinExpress.XL;

using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;

using AddinExpress.AddIns.XLCombineRows.Forms;

using System.Threading;
using System.Globalization;

using Microsoft.Win32;
using AddinExpress.Addins.Common.Localization;

using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
namespace AddinExpress.AddIns.XLCombineRows {

    /// <summary>
    ///   ADX Excel COM Add-in - main class
    /// </summary>
    [ProgId("XLCombineRows.AddinModule"),
    Guid("D8FC311C-F4DC-4500-912B-1B5A35032AC7"),
    ComVisible(false)]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        #region designer's part
        /// <summary>
        /// Receives the Excel events component, both command-bar buttons and the ribbon button, so
        /// their enabled state is switched as one group. It is assigned in the constructor after
        /// InitializeComponent.
        /// </summary>
        private AddinExpress.Addins.Common.XL.ExcelButtonEnabledStateHandler buttonEnabledStateHandler;
        private AddinExpress.MSO.ADXCommandBar cmdIxnenexMenu;
        private AddinExpress.MSO.ADXCommandBar cmdIxnenexBar;
        private AddinExpress.MSO.ADXRibbonTab adxIxnenexRibbonTab;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private System.Windows.Forms.ImageList imageListCommandbarButtons16x16;
        private System.Windows.Forms.ImageList imageListRibbonButtons32x32;
        private AddinExpress.MSO.ADXRibbonGroup CrwRibbonGroup;
        private AddinExpress.MSO.ADXRibbonButton CrwRibbonWizardButton;
        private AddinExpress.MSO.ADXCommandBarPopup cmdIxnenexPopupMenu;
        private AddinExpress.MSO.ADXCommandBarButton CrwMenuWizardButton;
        private AddinExpress.MSO.ADXCommandBarButton CrwBarWizardButton;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The skin assembly is registered before InitializeComponent, because the designer code
        /// assigns the "Ixnenex_Blue1" skin name.
        /// </summary>
        public AddinModule()
        {
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

            // Visual styles are switched on before InitializeComponent creates any Windows Forms
            // components, such as the image lists.
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();

            // This must follow InitializeComponent, because until then adxExcelEvents and the
            // three buttons are still null and the handler would receive nulls.
            buttonEnabledStateHandler = new AddinExpress.Addins.Common.XL.ExcelButtonEnabledStateHandler(
                this.adxExcelEvents,
                new AddinExpress.MSO.ADXCommandBarButton[]
                    {
                        this.CrwMenuWizardButton,
                        this.CrwBarWizardButton
                    },
                new AddinExpress.MSO.IADXRibbonComponent[]
                    {
                        this.CrwRibbonWizardButton
                    }
                );
            // This is a public static field, so each new module overwrites it and it refers to the
            // most recently constructed instance.
            CurrentInstance = this;
        }

        /// <summary>
        /// The menu popup button and the toolbar button share the CrwBarWizardButton_Click handler,
        /// and the ribbon button uses CrwRibbonWizardButton_OnClick, so every entry point reaches
        /// RunWizard. The toolbar's CommandBarName and the popup's ControlTag set here are the keys
        /// RemoveIxnenexCommandbars later uses to find them again.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.cmdIxnenexMenu = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cmdIxnenexPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.CrwMenuWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
            this.cmdIxnenexBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.CrwBarWizardButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxIxnenexRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.CrwRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.CrwRibbonWizardButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            // 
            // cmdIxnenexMenu
            // 
            this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
            this.cmdIxnenexMenu.CommandBarTag = "5bc4a222-876a-421f-a2a6-7b99db993ede";
            this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
            this.cmdIxnenexMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexMenu.UpdateCounter = 9;
            // 
            // cmdIxnenexPopupMenu
            // 
            this.cmdIxnenexPopupMenu.AfterID = 30010;
            this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
            this.cmdIxnenexPopupMenu.Controls.Add(this.CrwMenuWizardButton);
            this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.cmdIxnenexPopupMenu.UpdateCounter = 4;
            // 
            // CrwMenuWizardButton
            // 
            this.CrwMenuWizardButton.Caption = "Combine Rows Wizard";
            this.CrwMenuWizardButton.ControlTag = "G=20/OG=25";
            this.CrwMenuWizardButton.Image = 0;
            this.CrwMenuWizardButton.ImageList = this.imageListCommandbarButtons16x16;
            this.CrwMenuWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.CrwMenuWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.CrwMenuWizardButton.UpdateCounter = 14;
            this.CrwMenuWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CrwBarWizardButton_Click);
            // 
            // imageListCommandbarButtons16x16
            // 
            this.imageListCommandbarButtons16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCommandbarButtons16x16.ImageStream")));
            this.imageListCommandbarButtons16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCommandbarButtons16x16.Images.SetKeyName(0, "CombineRows16x16_8bit.bmp");
            // 
            // cmdIxnenexBar
            // 
            this.cmdIxnenexBar.CommandBarName = "IxneNex.com";
            this.cmdIxnenexBar.CommandBarTag = "c71b762b-4fe3-4ea4-a407-cdb4290df3d6";
            this.cmdIxnenexBar.Controls.Add(this.CrwBarWizardButton);
            this.cmdIxnenexBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexBar.UpdateCounter = 18;
            // 
            // CrwBarWizardButton
            // 
            this.CrwBarWizardButton.Caption = "Combine Rows Wizard";
            this.CrwBarWizardButton.ControlTag = "IXNENEX.ADDINS.COMMANDBAR.CRW.WizardButton";
            this.CrwBarWizardButton.Image = 0;
            this.CrwBarWizardButton.ImageList = this.imageListCommandbarButtons16x16;
            this.CrwBarWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.CrwBarWizardButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.CrwBarWizardButton.UpdateCounter = 17;
            this.CrwBarWizardButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CrwBarWizardButton_Click);
            // 
            // adxIxnenexRibbonTab
            // 
            this.adxIxnenexRibbonTab.Caption = "IxneNex.com";
            this.adxIxnenexRibbonTab.Controls.Add(this.CrwRibbonGroup);
            this.adxIxnenexRibbonTab.Id = "IXNENEX.TAB";
            this.adxIxnenexRibbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)((AddinExpress.MSO.ADXRibbons.adxrbCustomUI | AddinExpress.MSO.ADXRibbons.adxrbWorkbook)));
            this.adxIxnenexRibbonTab.Shared = true;
            // 
            // CrwRibbonGroup
            // 
            this.CrwRibbonGroup.Caption = "Merging Data";
            this.CrwRibbonGroup.Controls.Add(this.CrwRibbonWizardButton);
            this.CrwRibbonGroup.Id = "IXNENEX.TAB.GROUPS.MERGINGDATA";
            this.CrwRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CrwRibbonGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)((AddinExpress.MSO.ADXRibbons.adxrbCustomUI | AddinExpress.MSO.ADXRibbons.adxrbWorkbook)));
            this.CrwRibbonGroup.Shared = true;
            // 
            // CrwRibbonWizardButton
            // 
            this.CrwRibbonWizardButton.Caption = "Combine Rows Wizard";
            this.CrwRibbonWizardButton.Id = "IXNENEX.ADDINS.CRW.RIBBON.ADVANCED_WIZARD";
            this.CrwRibbonWizardButton.Image = 0;
            this.CrwRibbonWizardButton.ImageList = this.imageListRibbonButtons32x32;
            this.CrwRibbonWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CrwRibbonWizardButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)((AddinExpress.MSO.ADXRibbons.adxrbCustomUI | AddinExpress.MSO.ADXRibbons.adxrbWorkbook)));
            this.CrwRibbonWizardButton.ScreenTip = "Combine Rows Wizard for Microsoft Excel";
            this.CrwRibbonWizardButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxLarge;
            this.CrwRibbonWizardButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.CrwRibbonWizardButton_OnClick);
            // 
            // imageListRibbonButtons32x32
            // 
            this.imageListRibbonButtons32x32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons32x32.ImageStream")));
            this.imageListRibbonButtons32x32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRibbonButtons32x32.Images.SetKeyName(0, "CombineRows32x32.png");
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            // 
            // AddinModule
            // 
            this.AddinName = "Combine Rows Wizard for Microsoft Excel";
            this.HandleShortcuts = true;
            this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.ContinuousCheckingStayConnect_16;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AfterUninstallControls += new AddinExpress.MSO.ADXUninstallControls_EventHandler(this.AddinModule_AfterUninstallControls);
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

        }
        #endregion

        /// <summary>
        ///   Required by ADX designer
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily if it is requested before InitializeComponent has
            // filled it, so callers never receive null.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Runs during COM registration of this type, and the work is delegated to the Add-in
        /// Express base class; AddinUnregister mirrors it for unregistration.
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

        #region "accessors"

        /// <summary>
        /// The as cast yields null when the host object is not an Excel application, so every
        /// caller that dereferences ExcelApp assumes an Excel host.
        /// </summary>
        public Excel._Application ExcelApp
        {
            get { return (this.HostApplication as Excel._Application); }
        }

        #endregion

        #region "main functionality"

        /// <summary>
        ///  Determines main action of our addin
        /// </summary>
        private void RunWizard()
        {
            crwWizard.Execute(this);
        }
        #endregion
        public static AddinModule CurrentInstance;

        /// <summary>
        /// Holds the culture that AddinInitialize replaced. It stays null if initialization never
        /// ran, and AddinFinalize checks for that before restoring.
        /// </summary>
        private System.Globalization.CultureInfo oldThreadCulture;
        // AddinInitialize and AddinFinalize handlers
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // adxExcelUtils is given the host first because the culture lines below read
            // adxExcelUtils.Application.
            adxExcelUtils.Initialize(this.ExcelApp);
            ChangeSkinStyle(OfficeColorScheme);
            oldThreadCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
        }
        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
            // Buttons are switched back to enabled before the culture is restored, whatever the
            // workbook count was.
            buttonEnabledStateHandler.EnableButtons(true);
            if (oldThreadCulture != null)
                Thread.CurrentThread.CurrentCulture = oldThreadCulture;
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // UserControl is false when Excel was started by automation rather than by the user;
            // in that case neither the button state is set nor the first-start page shown.
            if (!ExcelApp.UserControl)
            {
                return;
            }
            // For example, a Count of 0 gives EnableButtons(false), and a Count of 1 or more gives
            // EnableButtons(true).
            buttonEnabledStateHandler.EnableButtons(ExcelApp.Workbooks.Count >= 1);

            ShowHelpAbout();
        }

        private void ShowHelpAbout()
        {
            RegistryKey ProtKey = null;

            try
            {
                // CreateSubKey opens the key under the current-user hive or creates it. If this
                // throws, ProtKey stays null and the whole first-start block is skipped.
                ProtKey = Registry.CurrentUser.CreateSubKey("Software\\" + Consts.ProtKey);
            }
            catch
            {
                ProtKey = null;
            }

            if (ProtKey != null) {
            // A missing value or 0 means first start. The flag is written as 1 before anything is
            // shown, so later starts skip this block even if the form or the help fails.
            if ( (ProtKey.GetValue("Started") == null) || (Convert.ToInt32(ProtKey.GetValue("Started")) == 0) )
            {
                ProtKey.SetValue("Started", 1, RegistryValueKind.DWord);

                using (AdxThreadInfo inf = new AdxThreadInfo())
                {
                    // For example, TrialDays of 6 shows the about form, while 5 or less skips it;
                    // the help page below opens either way.
                    if (inf.TrialDays > Consts.TRIAL_NAGSCREEN_DAYS_PASSED)
                        inf.ShowAboutForm(true);
                }

                // Show start page help
                adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "/first-start.html");
            }
            }
        }

        #region "event handlers"

        private void CrwRibbonWizardButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            RunWizard();
        }

        private void CrwBarWizardButton_Click(object sender)
        {
            RunWizard();
        }

        /// <summary>
        ///   Occurs after COM-addin was disonnected
        /// </summary>
        private void AddinModule_AfterUninstallControls(object sender, ADXOfficeHostApp hostApp, object hostAppObj)
        {
            // Re-initialized with the host because RemoveIxnenexCommandbars reads the Excel
            // version and application object through adxExcelUtils.
            adxExcelUtils.Initialize(this.ExcelApp);
            RemoveIxnenexCommandbars(cmdIxnenexBar, cmdIxnenexMenu, cmdIxnenexPopupMenu);
        }

        /// <summary>
        /// Only acts in Excel versions below 12. The toolbar is found by its CommandBarName and the
        /// popup by its ControlTag inside the menu bar, and each is deleted only when it has no
        /// controls left, so a bar or menu still holding other controls is kept. Any COM error is
        /// swallowed, and each COM reference is released in finally whether or not deletion
        /// succeeded.
        /// </summary>
        private static void RemoveIxnenexCommandbars(ADXCommandBar IxnenexCommandbar, ADXCommandBar IxnenexMenuCommandbar, ADXCommandBarPopup IxnenexPopupMenu)
        {
            if ((int)AddinExpress.Addins.Common.XL.adxExcelUtils.Application.appVersion >= 12)
                return; // exit if Office 2007+

            Office.CommandBar cmdbarIxnenexCommandbar = null;

            try
            {
                cmdbarIxnenexCommandbar = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.CommandBars[IxnenexCommandbar.CommandBarName];
                if (cmdbarIxnenexCommandbar != null && cmdbarIxnenexCommandbar.Controls.Count == 0)
                    cmdbarIxnenexCommandbar.Delete();
            }
            catch { }
            finally
            {
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(cmdbarIxnenexCommandbar);
                cmdbarIxnenexCommandbar = null;
            }

            Office.CommandBar cmdbarIxnenexMenuCommandbar = null;
            Office.CommandBarPopup cmdbarIxnenexPopupMenu = null;
            try
            {
                cmdbarIxnenexMenuCommandbar = AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.CommandBars[IxnenexMenuCommandbar.CommandBarName];
                // FindControl's arguments are type, id, tag, visible and recursive. Only the tag
                // is given, and recursive is false, so only top-level controls of the menu bar are
                // searched.
                cmdbarIxnenexPopupMenu = (Office.CommandBarPopup)cmdbarIxnenexMenuCommandbar.FindControl(Type.Missing, Type.Missing, IxnenexPopupMenu.ControlTag, false, false);
                if (cmdbarIxnenexPopupMenu != null && cmdbarIxnenexPopupMenu.Controls.Count == 0)
                    cmdbarIxnenexPopupMenu.Delete(false);
            }
            catch { }
            finally
            {
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(cmdbarIxnenexPopupMenu);
                cmdbarIxnenexPopupMenu = null;
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(cmdbarIxnenexMenuCommandbar);
                cmdbarIxnenexMenuCommandbar = null;
            }
        }

        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            ChangeSkinStyle(theme);
        }

        /// <summary>
        /// Maps the Office color scheme to a skin name through adxSkinUtils and applies it to the
        /// default DevExpress look-and-feel. It is called at initialization and on every scheme
        /// change.
        /// </summary>
        private void ChangeSkinStyle(OfficeColorScheme theme)
        {
            UserLookAndFeel.Default.SetSkinStyle(AddinExpress.Addins.Common.adxSkinUtils.GetSkinName(theme));
        }

        #endregion

    }
}
