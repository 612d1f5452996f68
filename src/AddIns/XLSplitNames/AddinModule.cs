/*
 * Hosts the Excel add-in that opens the split names form from a toolbar button, a Worksheet Menu
 * Bar popup item and a large ribbon button, all routed to RunWizard. The constructor builds the
 * controls and hands the buttons to an enabled-state handler built on Excel application events. It
 * then publishes the instance through CurrentInstance. AddinInitialize sets up the Excel helpers,
 * applies a DevExpress skin that matches the Office color scheme and switches the thread culture
 * to Excel's; AddinFinalize puts the saved culture back. AddinStartupComplete enables the buttons
 * when a workbook is open and shows first-run help once per user.
 */
namespace AddinExpress.AddIns.XLSplitNames
{
    using Excel = Microsoft.Office.Interop.Excel;

    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Globalization;
    using System.Threading;
    using AddinExpress.MSO;
    using AddinExpress.XL;
    using AddinExpress.Addins.Common;
    using AddinExpress.Addins.Common.XL;
    using AddinExpress.AddIns.XLSplitNames.Forms;

    /// <summary>
    ///   Add-in Express Add-in Module
    /// </summary>
    [System.Runtime.InteropServices.ProgId("XLSplitNamesNET.AddinModule")]
    [System.Runtime.InteropServices.Guid("14465ACF-A981-42D8-B02F-471DAFFEEADD")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Turns the two command bar buttons and the ribbon button on or off, and is built from
        /// adxExcelEvents.
        /// </summary>
        private ExcelButtonEnabledStateHandler buttonEnabledStateHandler;
        private AddinExpress.MSO.ADXCommandBar cmdIxnenexBar;
        private AddinExpress.MSO.ADXCommandBar cmdIxnenexMenu;
        private AddinExpress.MSO.ADXRibbonTab adxIxnenexRibbonTab;
        private AddinExpress.MSO.ADXRibbonGroup SneRibbonGroup;
        private AddinExpress.MSO.ADXCommandBarButton SneBarButton;
        private AddinExpress.MSO.ADXCommandBarPopup cmdIxnenexPopupMenu;
        private AddinExpress.MSO.ADXCommandBarButton SneMenuButton;
        private AddinExpress.MSO.ADXRibbonButton SneRibbonButton;
        private System.Windows.Forms.ImageList imageListCommandbarButtons16x16;
        private System.Windows.Forms.ImageList imageListRibbonButtons32x32;
        private ADXExcelAppEvents adxExcelEvents;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private System.ComponentModel.IContainer components;
        public static AddinModule CurrentInstance;
        /// <summary>
        /// Thread culture captured in AddinInitialize. It stays null if that handler never ran,
        /// which is why AddinFinalize checks it before restoring.
        /// </summary>
        private CultureInfo oldThreadCulture;

        public AddinModule()
        {
            //
            // Required for telling apart common skins from custom ones
            //

            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because the buttons and adxExcelEvents passed here
            // are only created there.
            this.buttonEnabledStateHandler = new ExcelButtonEnabledStateHandler(this.adxExcelEvents, 
                new ADXCommandBarControl[] { this.SneMenuButton, this.SneBarButton },
                new IADXRibbonComponent[] {this.SneRibbonButton });

            // Set last, once every control and the handler exist; a module constructed later
            // replaces it.
            CurrentInstance = this;
        }

        /// <summary>
        /// Designer-style wiring. The toolbar button and the menu button both use
        /// SneMenuButton_Click. Each button shows image 0 of its list: the 16x16 list for command
        /// bars and the 32x32 list for the ribbon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.cmdIxnenexBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.SneBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
            this.cmdIxnenexMenu = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cmdIxnenexPopupMenu = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.SneMenuButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxIxnenexRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.SneRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.SneRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            // 
            // cmdIxnenexBar
            // 
            this.cmdIxnenexBar.CommandBarName = "IxneNex.com";
            this.cmdIxnenexBar.CommandBarTag = "451a9517-25ad-4a34-951c-573b939e202f";
            this.cmdIxnenexBar.Controls.Add(this.SneBarButton);
            this.cmdIxnenexBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexBar.UpdateCounter = 11;
            // 
            // SneBarButton
            // 
            this.SneBarButton.BeginGroup = true;
            this.SneBarButton.Caption = "Split Names";
            this.SneBarButton.ControlTag = "IXNENEX.ADDINS.SNE.MENU.SPLIT_NAMES-BUTTON";
            this.SneBarButton.Image = 0;
            this.SneBarButton.ImageList = this.imageListCommandbarButtons16x16;
            this.SneBarButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.SneBarButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.SneBarButton.TooltipText = "Split Names for Excel";
            this.SneBarButton.UpdateCounter = 33;
            this.SneBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.SneMenuButton_Click);
            // 
            // imageListCommandbarButtons16x16
            // 
            this.imageListCommandbarButtons16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCommandbarButtons16x16.ImageStream")));
            this.imageListCommandbarButtons16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCommandbarButtons16x16.Images.SetKeyName(0, "split_names_icon_16-5-new.bmp");
            // 
            // cmdIxnenexMenu
            // 
            this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
            this.cmdIxnenexMenu.CommandBarTag = "22efd57b-e332-437a-a505-5172f7b4f972";
            this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
            this.cmdIxnenexMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexMenu.UpdateCounter = 11;
            // 
            // cmdIxnenexPopupMenu
            // 
            this.cmdIxnenexPopupMenu.AfterID = 30010;
            this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
            this.cmdIxnenexPopupMenu.Controls.Add(this.SneMenuButton);
            this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.cmdIxnenexPopupMenu.UpdateCounter = 4;
            // 
            // SneMenuButton
            // 
            this.SneMenuButton.Caption = "Split Names for Excel";
            this.SneMenuButton.ControlTag = "G=25/OG=10";
            this.SneMenuButton.Image = 0;
            this.SneMenuButton.ImageList = this.imageListCommandbarButtons16x16;
            this.SneMenuButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.SneMenuButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.SneMenuButton.UpdateCounter = 13;
            this.SneMenuButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.SneMenuButton_Click);
            // 
            // adxIxnenexRibbonTab
            // 
            this.adxIxnenexRibbonTab.Caption = "IxneNex.com";
            this.adxIxnenexRibbonTab.Controls.Add(this.SneRibbonGroup);
            this.adxIxnenexRibbonTab.Id = "IXNENEX.TAB";
            this.adxIxnenexRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.ribExcel;
            this.adxIxnenexRibbonTab.Shared = true;
            // 
            // SneRibbonGroup
            // 
            this.SneRibbonGroup.Caption = "Data Management";
            this.SneRibbonGroup.Controls.Add(this.SneRibbonButton);
            this.SneRibbonGroup.Id = "IXNENEX.TAB.GROUPS.DATAMANAGEMENT";
            this.SneRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SneRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.ribExcel;
            this.SneRibbonGroup.Shared = true;
            // 
            // SneRibbonButton
            // 
            this.SneRibbonButton.Caption = "Split Names";
            this.SneRibbonButton.Id = "IXNENEX.ADDINS.SNE.RIBBON.SPLIT_NAMES-BUTTON";
            this.SneRibbonButton.Image = 0;
            this.SneRibbonButton.ImageList = this.imageListRibbonButtons32x32;
            this.SneRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SneRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.ribExcel;
            this.SneRibbonButton.ScreenTip = "Split Names for Excel";
            this.SneRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.avLarge;
            this.SneRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.SneRibbonButton_OnClick);
            // 
            // imageListRibbonButtons32x32
            // 
            this.imageListRibbonButtons32x32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons32x32.ImageStream")));
            this.imageListRibbonButtons32x32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRibbonButtons32x32.Images.SetKeyName(0, "split_names_icon_32-5.ico");
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            // 
            // AddinModule
            // 
            this.AddinName = "Split Names for Microsoft Excel";
            this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.alLoadWithHostApp_LoadAtStartup_NotAppl;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

        }

        public override IContainer GetContainer()
        {
            // Creates the container on demand, so callers get a non-null container even before
            // InitializeComponent has run.
            if (components == null)
                components = new Container();
            return components;
        }

        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void AddinRegister(Type t)
        {
            // Runs during COM registration of the assembly and leaves the registration work to the
            // base module.
            ADXAddinModule.ADXRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        #region Predefined code

        //=== DO NOT REMOVE OR MODIFY THIS CODE! ========
        
        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion Predefined code

        public Excel._Application ExcelApp
        {
            // The as-cast yields null when the host is not an Excel application object.
            get { return HostApplication as Excel._Application; }
        }

        private void RunWizard()
        {
            xsnSplitNamesForm.Execute(this);
        }

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // Runs before the culture switch below, which reads Excel's culture through
            // adxExcelUtils.
            adxExcelUtils.Initialize(this.ExcelApp);
            // Applies the skin for the current color scheme; later changes arrive through
            // AddinModule_OfficeColorSchemeChanged.
            this.ChangeSkinStyle(this.OfficeColorScheme);
            // Saved so that AddinFinalize can restore the culture that was active before the
            // switch.
            this.oldThreadCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
        }

        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
            // Leaves all three buttons enabled on unload, then restores the culture only if
            // initialize saved one.
            this.buttonEnabledStateHandler.EnableButtons(true);
            if (this.oldThreadCulture != null)
                Thread.CurrentThread.CurrentCulture = this.oldThreadCulture;
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // When Excel was not started by the user, for example under automation, this handler
            // sets neither the button state nor first-run help.
            if (!this.ExcelApp.UserControl) return;
            // The buttons start enabled only when at least one workbook is open; Excel opened with
            // zero workbooks passes false.
            this.buttonEnabledStateHandler.EnableButtons(this.ExcelApp.Workbooks.Count >= 1);
            this.ShowHelpAbout();
        }

        private void ShowHelpAbout()
        {
            Microsoft.Win32.RegistryKey regKey = null;
            try
            {
                // CreateSubKey opens the key or creates it. Any failure leaves regKey null and
                // skips first-run help entirely.
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Add-in Express\Excel Add-ins Collection");
            }
            catch
            {
                regKey = null;
            }

            if (regKey != null)
            {
                // A first run means the Started value is missing or zero. It is set to 1 before
                // anything is shown, so later startups skip this block.
                if (regKey.GetValue("Started") == null || Convert.ToInt32(regKey.GetValue("Started")) == 0)
                {
                    regKey.SetValue("Started", 1, Microsoft.Win32.RegistryValueKind.DWord);

                    using (AdxThreadInfo threadInfo = new AdxThreadInfo())
                    {
                        // The about form opens only above 5 trial days: 6 shows it, 5 does not.
                        if (threadInfo.TrialDays > 5)
                            threadInfo.ShowAboutForm(true);
                    }

                    // Help opens on every first run, whether or not the about form was shown.
                    adxHtmlHelp.ShowHelp(Consts.ProductCollectionHelpFilePath, "/first-start.html");
                }
            }
        }

        /// <summary>
        /// Shared by the toolbar button and the menu button.
        /// </summary>
        private void SneMenuButton_Click(object sender)
        {
            RunWizard();
        }

        private void SneRibbonButton_OnClick(
            object sender,
            AddinExpress.MSO.IRibbonControl control,
            bool pressed)
        {
            // Ribbon clicks take the same path as command bar clicks.
            RunWizard();
        }

        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            this.ChangeSkinStyle(theme);
        }

        private void ChangeSkinStyle(OfficeColorScheme theme)
        {
            // Maps the Office color scheme to a skin name and sets it as the default DevExpress
            // skin style.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
        }
    }
}
