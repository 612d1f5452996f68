/*
 * Excel add-in module that adds a ribbon button and two command-bar buttons, all of which open the
 * merge-cells dialog through StartForm. On initialization it switches the thread culture to
 * Excel's UI language, initializes adxExcelUtils and applies a skin that matches the Office color
 * scheme; the old culture is restored when shutdown begins. Sheet and window events enable the
 * ribbon button only while a worksheet is active. Startup complete shows either an
 * unsupported-version notice or the first-start about and help screens, each at most once, guarded
 * by a "Started" registry value.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace AddinExpress.AddIns.xlMergeCellsWizard
{
	/// <summary>
	///   ADX Excel 2010 Add-in class
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.GuidAttribute("BF9DDDDB-4A44-41F7-94C7-4DB032B73B9F")]
    [System.Runtime.InteropServices.ProgId("xlMergeCellsWizard.AddinModule")]

    public class AddinModule : AddinExpress.MSO.ADXAddinModule
	{
		/// <summary>
		/// Set in the constructor, so it always refers to the most recently constructed module.
		/// </summary>
		public static AddinModule CurrentInstance;
        private System.ComponentModel.IContainer components;
        #region Add-in Express automatic code
        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer() 
		{
			// Created lazily here; InitializeComponent also assigns this field directly.
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		[System.Runtime.InteropServices.ComRegisterFunctionAttribute]
		public static void AddinRegister(Type t) 
		{
			AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
		}
        
		[System.Runtime.InteropServices.ComUnregisterFunctionAttribute]
		public static void AddinUnregister(Type t) 
		{
			AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
		}

		public override void UninstallControls()
		{
			base.UninstallControls();
		}
		#endregion End of Add-in Express automatic code

        #region My 

        /// <summary>
        /// Returns null when the host cannot be cast to an Excel application, which is why the
        /// event handlers return early in that case.
        /// </summary>
        public Excel._Application ExcelApp 
        {
            get 
            {
                return HostApplication as Excel._Application;
            }
        }

        System.Globalization.CultureInfo newCulture;
        System.Globalization.CultureInfo OldCulture;
        /// <summary>
        /// Assigned only in AddinModule_AddinStartupComplete, and only when Excel is under user
        /// control; ShowHelpAbout depends on it having been set.
        /// </summary>
        adxRegistry Reg;
        private AddinExpress.MSO.ADXCommandBar adxCommandBar1;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTab1;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
        private ImageList imageList1;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private AddinExpress.MSO.ADXCommandBar adxCmdBarPopup;
        private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
        private ImageList imageList2;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

        /// <summary>
        /// On Excel versions that adxExcelUtils classifies as older, it releases the button states,
        /// shows the notice and stops. This requires adxExcelUtils.Initialize to have run in
        /// AddinInitialize.
        /// </summary>
        private void StartForm()
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.VERSION_OLDER)
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                string version = "12.2.0";
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", version),
                    "Merge Cells Wizard for Microsoft Excel",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DialogResult dr = DialogResult.Cancel;
            // The using block disposes the licensing wrapper before the main form opens.
            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                // The trial form is skipped when the version is activated or when TrialDays is
                // greater than 5. For example, a non-activated copy with TrialDays 3 shows the
                // trial form, and the dialog opens only if that form returns OK.
                if (thr.ActivatedVersion || thr.TrialDays > 5)
                    dr = DialogResult.OK;
                else
                    dr = thr.ShowTrialForm();
            }

            if (dr == DialogResult.OK)
            {
                mainForm frm = new mainForm();
                // Opened modally, so this call returns only after the dialog is closed.
                frm.ShowDialog();
            }
        }

        public AddinModule()
		{
            // The custom skin assembly is registered before any components are created;
            // AddinInitialize registers it again.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

            InitializeComponent();

            CurrentInstance = this;
            // Runs after InitializeComponent and overrides the Shared = true value set there,
            // while the tab stays shared.
            adxRibbonGroup1.Shared = false;
		}

        /// <summary>
        /// Both command-bar buttons are wired to the same Click handler, and the ribbon button
        /// routes to the same StartForm call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxCommandBar1 = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonTab1 = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.adxCmdBarPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            // 
            // adxCommandBar1
            // 
            this.adxCommandBar1.CommandBarName = "IxneNex.com";
            this.adxCommandBar1.CommandBarTag = "96095b5f-b9de-4bc5-8554-3fb303db47c3";
            this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
            this.adxCommandBar1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCommandBar1.UpdateCounter = 13;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = "Merge Cells Wizard";
            this.adxCommandBarButton1.ControlTag = "7d86a9ea-1b00-4b2b-8230-4ce396c54c9e";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList2;
            this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.adxCommandBarButton1.UpdateCounter = 8;
            this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Merge cells wizard_32x32.bmp");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Merge cells wizard_32x32.bmp");
            // 
            // adxRibbonTab1
            // 
            this.adxRibbonTab1.Caption = "IxneNex.com";
            this.adxRibbonTab1.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab1.Id = "IXNENEX.TAB";
            this.adxRibbonTab1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonTab1.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Merging Data";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Id = "IXNENEX.TAB.GROUPS.MERGINGDATA";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonGroup1.Shared = true;
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Merge Cells Wizard";
            this.adxRibbonButton1.Id = "adxRibbonButton_2b44dfd341a34f808e0a89e6854f776a";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList1;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButton1.ScreenTip = "Merge Cells Wizard for Microsoft Excel";
            this.adxRibbonButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.xcsLarge;
            this.adxRibbonButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton2_OnClick);
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
            this.adxExcelEvents.WindowResize += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowResize);
            this.adxExcelEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
            this.adxExcelEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
            // 
            // adxCmdBarPopup
            // 
            this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
            this.adxCmdBarPopup.CommandBarTag = "5363feee-bd86-4122-9b57-6582e0739ae6";
            this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
            this.adxCmdBarPopup.Position = AddinExpress.MSO.ADXMsoBarPosition.adxMsoBarPopup;
            this.adxCmdBarPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCmdBarPopup.UpdateCounter = 25;
            // 
            // adxCommandBarPopup1
            // 
            this.adxCommandBarPopup1.Caption = "IxneNex.com";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.adxCommandBarPopup1.UpdateCounter = 11;
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = "Merge Cells Wizard";
            this.adxCommandBarButton2.ControlTag = "f05635f7-44c1-4a32-b3a8-8f88acced7df";
            this.adxCommandBarButton2.Image = 0;
            this.adxCommandBarButton2.ImageList = this.imageList2;
            this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.adxCommandBarButton2.UpdateCounter = 11;
            this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "Merge Cells Wizard for Microsoft Excel";
            this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.lbLoadFirstTime;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);

        }

        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The pressed state is ignored; every click simply opens the form.
        /// </summary>
        private void adxRibbonButton2_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            StartForm();
        }
        
        private void adxCommandBarButton1_Click(object sender)
        {
            StartForm();
        }

        /// <summary>
        /// Affects only the ribbon button; any exception thrown while setting Enabled is swallowed.
        /// </summary>
        private void EnableButtons(bool AEnabled)
        {
            try
            {
                adxRibbonButton1.Enabled = AEnabled;
            }
            catch { }
        }

        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null) return;
            EnableButtons(adxWorksheetUtils.IsWorksheet(ExcelApp.ActiveSheet));
        }

        /// <summary>
        /// Disables the button when one or fewer workbooks remain open. The Workbooks COM reference
        /// is released in the finally block even if reading Count fails.
        /// </summary>
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null) return;
            Excel.Workbooks wbs = ExcelApp.Workbooks;
            if (wbs != null)
            {
                try
                {
                    if (wbs.Count <= 1)
                        EnableButtons(false);
                }
                finally
                {
                    adxUtils.ReleaseComObject(wbs);
                }
            }
        }

        /// <summary>
        /// Checks the sheet that is now active, not the deactivated hostObj, and releases that
        /// reference afterwards.
        /// </summary>
        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            object sht = null;
            try
            {
                sht = ExcelApp.ActiveSheet;
                EnableButtons(adxWorksheetUtils.IsWorksheet(sht));
            }
            finally
            {
                if (sht != null)
                    adxUtils.ReleaseComObject(sht);
            }
        }

        /// <summary>
        /// hostObj is the newly activated sheet, so it is tested directly.
        /// </summary>
        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (ExcelApp == null) return;
            EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
        }

        internal static void ShowThreadExMessage()
        {
            MessageBox.Show(Consts.msgAdxThreadError, "Merge Cells Wizard for Microsoft Excel",
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

		/// <summary>
		/// Saves the current culture so it can be restored in AddinBeginShutdown. The CultureInfo
		/// constructor throws if Excel's UI language ID is not a known culture.
		/// adxExcelUtils.Initialize must run here before StartForm or startup complete use
		/// adxExcelUtils.Application.
		/// </summary>
		private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
            adxExcelUtils.Initialize(ExcelApp);

            ChangeSkinStyle(OfficeColorScheme);
		}

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // When Excel is not under user control, no first-start UI runs and Reg stays null.
            if (!ExcelApp.UserControl) return;

            Reg = new adxRegistry(RegistryKey);
            // The unsupported notice is shown only while the "Started" value is missing or 0, then
            // set to 1, so it appears once per user. If the key cannot be opened, no notice is
            // shown and FirstStart is left unchanged.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.VERSION_OLDER)
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                RegistryKey rk = null; 
                try
                {
                    // The key is opened writable so the flag can be stored; any exception is
                    // treated as if the key were missing.
                    rk = Registry.CurrentUser.OpenSubKey(@"Software\Add-in Express\Excel Add-ins Collection", true);
                }
                catch { rk = null; }
                if (rk != null)
                {
                    if (rk.GetValue("Started") == null || Convert.ToInt32(rk.GetValue("Started")) == 0)
                    {
                        string version = "12.2.0";
                        DevExpress.XtraEditors.XtraMessageBox.Show(
                            string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", version),
                            "Merge Cells Wizard for Microsoft Excel",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        rk.SetValue("Started", 1, RegistryValueKind.DWord);
                    }
                    Reg.FirstStart = false;
                }
                return;
            }
            ShowHelpAbout();
        }

        /// <summary>
        /// Uses the same "Started" flag as the unsupported-version path. It shows the about form in
        /// first-start mode and the first-start help page, then sets the flag to 1. FirstStart is
        /// cleared whenever the key opens, even if nothing was shown.
        /// </summary>
        private void ShowHelpAbout()
        {
            RegistryKey rk = null;
            try
            {
                rk = Registry.CurrentUser.OpenSubKey(@"Software\Add-in Express\Excel Add-ins Collection", true);
            }
            catch { rk = null; }
            if (rk != null)
            {
                if (rk.GetValue("Started") == null || Convert.ToInt32(rk.GetValue("Started")) == 0)
                {
                    using (AdxThreadInfo thr = new AdxThreadInfo())
                    {
                        thr.ShowAboutForm( true);
                        adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "/first-start.html");
                        rk.SetValue("Started", 1, RegistryValueKind.DWord);
                    }
                }
                Reg.FirstStart = false;
            }
        }

		/// <summary>
		/// OldCulture is null if AddinInitialize failed before saving it, in which case the culture
		/// is left unchanged.
		/// </summary>
		private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
		{
			if (OldCulture != null)
				System.Threading.Thread.CurrentThread.CurrentCulture = OldCulture;
		}

        private void AddinModule_OfficeColorSchemeChanged(object sender, AddinExpress.MSO.OfficeColorScheme theme)
        {
            ChangeSkinStyle(theme);
        }

        /// <summary>
        /// Maps the Office color scheme to a DevExpress skin name and applies it as the default for
        /// all forms.
        /// </summary>
        public void ChangeSkinStyle(AddinExpress.MSO.OfficeColorScheme theme)
        {
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
        }

        private void adxExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
        }
    }
        #endregion End My
}
