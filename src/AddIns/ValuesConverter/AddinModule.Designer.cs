namespace AddinExpress.AddIns.ValuesConverter
{
    [System.Runtime.InteropServices.ProgId("xlValuesConverter.AddinModule")]
    [System.Runtime.InteropServices.Guid("7EBA9608-5BB5-4ED6-A005-4855FA33F936")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        private System.Globalization.CultureInfo newCulture;
        private System.Globalization.CultureInfo OldCulture;
        private AddinExpress.MSO.ADXCommandBar adxCommandBar1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTab;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
        private AddinExpress.XL.ADXExcelTaskPanesManager xlTaskPanesManager;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private AddinExpress.MSO.ADXMainMenu adxMainMenu1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
        private System.Windows.Forms.ImageList imageList32;
        private System.Windows.Forms.ImageList imageList16;
        private AddinExpress.XL.ADXExcelTaskPanesCollectionItem ActiveTaskPane;
        private AddinExpress.MSO.ADXRibbonComboBox adxRibbonComboBoxMeasurement;
        private AddinExpress.MSO.ADXRibbonComboBox adxRibbonComboBoxFrom;
        private AddinExpress.MSO.ADXRibbonComboBox adxRibbonComboBoxTo;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonConvert;
        private AddinExpress.XL.ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem3;
        private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
        private AddinExpress.MSO.ADXCommandBar adxCmBarConverter;
        private AddinExpress.MSO.ADXCommandBarComboBox adxCommandBarComboBoxMeashurement;
        private AddinExpress.MSO.ADXCommandBarComboBox adxCommandBarComboBoxFrom;
        private AddinExpress.MSO.ADXCommandBarComboBox adxCommandBarComboBoxTo;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonConvert;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.ComponentModel.IContainer components;
        public adxRegistry Reg;
        public static AddinModule CurrentInstance;
        internal DimensionClasses RootCollection;
        
        public AddinModule()
            : base()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            this.InitializeComponent();
            CurrentInstance = this;
            this.adxRibbonGroup1.Shared = false;
        }

        private void InitializeComponent()
        {
            this.components = (new System.ComponentModel.Container());
            System.ComponentModel.ComponentResourceManager resources = (new System.ComponentModel.ComponentResourceManager(typeof(AddinModule)));
            this.adxCommandBar1 = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList32 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonComboBoxMeasurement = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonComboBoxFrom = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonComboBoxTo = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
            this.adxRibbonButtonConvert = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.xlTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
            this.adxExcelTaskPanesCollectionItem3 = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.adxMainMenu1 = new AddinExpress.MSO.ADXMainMenu(this.components);
            this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxCmBarConverter = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxCommandBarComboBoxMeashurement = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarComboBoxFrom = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarComboBoxTo = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
            this.adxCommandBarButtonConvert = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            // 
            // adxCommandBar1
            // 
            this.adxCommandBar1.CommandBarName = "IxneNex.com";
            this.adxCommandBar1.CommandBarTag = "0143ccc8-4319-477c-98bf-a4c2439aa6fc";
            this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
            this.adxCommandBar1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCommandBar1.UpdateCounter = 9;
            // 
            // adxCommandBarButton1
            // 
            this.adxCommandBarButton1.Caption = "Measurement Units Converter for Microsoft Excel";
            this.adxCommandBarButton1.ControlTag = "13c362ff-6371-4993-a7bf-aa506b105db8";
            this.adxCommandBarButton1.Image = 0;
            this.adxCommandBarButton1.ImageList = this.imageList16;
            this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.adxCommandBarButton1.UpdateCounter = 9;
            this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "Converter-16.bmp");
            this.imageList16.Images.SetKeyName(1, "Converter-2-16.bmp");
            // 
            // adxRibbonTab
            // 
            this.adxRibbonTab.Caption = "IxneNex.com";
            this.adxRibbonTab.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab.Id = "IXNENEX.TAB";
            this.adxRibbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.msrExcelWorkbook));
            this.adxRibbonTab.Shared = true;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Data Management";
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxMeasurement);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxFrom);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonComboBoxTo);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonConvert);
            this.adxRibbonGroup1.Id = "IXNENEX.TAB.GROUPS.DATAMANAGEMENT";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.msrExcelWorkbook));
            this.adxRibbonGroup1.Shared = true;
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Units Converter";
            this.adxRibbonButton1.Id = "adxRibbonButton_147c1d6650114f38a34535ae139ad4f0";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList32;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButton1.ScreenTip = "Measurement Units Converter for Microsoft Excel";
            this.adxRibbonButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlLarge;
            this.adxRibbonButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
            // 
            // imageList32
            // 
            this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
            this.imageList32.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList32.Images.SetKeyName(0, "Converter-32.png");
            this.imageList32.Images.SetKeyName(1, "Converter-2-32.png");
            // 
            // adxRibbonComboBoxMeasurement
            // 
            this.adxRibbonComboBoxMeasurement.Caption = "Unit:  ";
            this.adxRibbonComboBoxMeasurement.Id = "adxRibbonComboBox_ee9194ec099448cf8e83bd5cd25cf3d9";
            this.adxRibbonComboBoxMeasurement.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxMeasurement.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonComboBoxMeasurement.ScreenTip = "Unit";
            this.adxRibbonComboBoxMeasurement.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxMeasurement.SuperTip = "Choose the measurement unit from the drop-down list. ";
            this.adxRibbonComboBoxMeasurement.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxMeasurement_OnChange);
            // 
            // adxRibbonComboBoxFrom
            // 
            this.adxRibbonComboBoxFrom.Caption = "From:";
            this.adxRibbonComboBoxFrom.Id = "adxRibbonComboBox_7648b2c2e9a24ef48bcdd8875e01d172";
            this.adxRibbonComboBoxFrom.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxFrom.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonComboBoxFrom.ScreenTip = "From";
            this.adxRibbonComboBoxFrom.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxFrom.SuperTip = "Select the unit to convert from in the drop-down list.";
            this.adxRibbonComboBoxFrom.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxFrom_OnChange);
            // 
            // adxRibbonComboBoxTo
            // 
            this.adxRibbonComboBoxTo.Caption = "To:     ";
            this.adxRibbonComboBoxTo.Id = "adxRibbonComboBox_d926db5e3dd24c7e968af2e872522c18";
            this.adxRibbonComboBoxTo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonComboBoxTo.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonComboBoxTo.ScreenTip = "To";
            this.adxRibbonComboBoxTo.SizeString = "wwwwwwwwwwwww";
            this.adxRibbonComboBoxTo.SuperTip = "Choose the unit to convert values into.";
            this.adxRibbonComboBoxTo.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxRibbonComboBoxTo_OnChange);
            // 
            // adxRibbonButtonConvert
            // 
            this.adxRibbonButtonConvert.Caption = "Convert range";
            this.adxRibbonButtonConvert.Id = "adxRibbonButton_06a6e885e22b45c69860dd2cd45c726b";
            this.adxRibbonButtonConvert.Image = 1;
            this.adxRibbonButtonConvert.ImageList = this.imageList32;
            this.adxRibbonButtonConvert.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonConvert.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxRibbonButtonConvert.ScreenTip = "Convert range";
            this.adxRibbonButtonConvert.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlLarge;
            this.adxRibbonButtonConvert.SuperTip = "Click on the Convert range button to replace the selected values with the converte" +
                "d ones.";
            this.adxRibbonButtonConvert.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonConvert_OnClick);
            // 
            // xlTaskPanesManager
            // 
            this.xlTaskPanesManager.Items.Add(this.adxExcelTaskPanesCollectionItem3);
            this.xlTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate);
            this.xlTaskPanesManager.SetOwner(this);
            // 
            // adxExcelTaskPanesCollectionItem3
            // 
            this.adxExcelTaskPanesCollectionItem3.AllowedDropPositions = ((AddinExpress.XL.ADXExcelAllowedDropPositions)((AddinExpress.XL.ADXExcelAllowedDropPositions.adxExcelAllowedDropOnLeft | AddinExpress.XL.ADXExcelAllowedDropPositions.adxExcelAllowedDropOnRight)));
            this.adxExcelTaskPanesCollectionItem3.AlwaysShowHeader = true;
            this.adxExcelTaskPanesCollectionItem3.CloseButton = true;
            this.adxExcelTaskPanesCollectionItem3.IsDragDropAllowed = true;
            this.adxExcelTaskPanesCollectionItem3.IsHiddenStateAllowed = false;
            this.adxExcelTaskPanesCollectionItem3.Position = AddinExpress.XL.ADXExcelTaskPanePosition.adxExcelTaskPaneRight;
            this.adxExcelTaskPanesCollectionItem3.TaskPaneClassName = "AddinExpress.AddIns.ValuesConverter.ValuesConverterCombo";
            this.adxExcelTaskPanesCollectionItem3.UseOfficeThemeForBackground = true;
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetSelectionChange);
            this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
            this.adxExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
            this.adxExcelEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
            this.adxExcelEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
            // 
            // adxMainMenu1
            // 
            this.adxMainMenu1.CommandBarName = "Worksheet Menu Bar";
            this.adxMainMenu1.CommandBarTag = "f045cf53-898c-457a-967c-986dfd53f5ae";
            this.adxMainMenu1.Controls.Add(this.adxCommandBarPopup1);
            this.adxMainMenu1.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxMainMenu1.UpdateCounter = 7;
            // 
            // adxCommandBarPopup1
            // 
            this.adxCommandBarPopup1.Caption = "IxneNex.com";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
            this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.adxCommandBarPopup1.UpdateCounter = 2;
            // 
            // adxCommandBarButton2
            // 
            this.adxCommandBarButton2.Caption = "Values Converter for Microsoft Excel";
            this.adxCommandBarButton2.ControlTag = "e309e950-3d2b-40bb-8dc3-a16466654b38";
            this.adxCommandBarButton2.Image = 0;
            this.adxCommandBarButton2.ImageList = this.imageList16;
            this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButton2.UpdateCounter = 13;
            this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
            // 
            // adxCmBarConverter
            // 
            this.adxCmBarConverter.CommandBarName = "Quick Converter";
            this.adxCmBarConverter.CommandBarTag = "b8a091fb-a4a7-4625-9015-d55534fb0e97";
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxMeashurement);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxFrom);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarComboBoxTo);
            this.adxCmBarConverter.Controls.Add(this.adxCommandBarButtonConvert);
            this.adxCmBarConverter.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxCmBarConverter.UpdateCounter = 9;
            // 
            // adxCommandBarComboBoxMeashurement
            // 
            this.adxCommandBarComboBoxMeashurement.Caption = "Unit:";
            this.adxCommandBarComboBoxMeashurement.ControlTag = "85da1a68-92fd-4a8c-b0cc-46872cb49242";
            this.adxCommandBarComboBoxMeashurement.Style = AddinExpress.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxMeashurement.UpdateCounter = 8;
            this.adxCommandBarComboBoxMeashurement.Width = 150;
            this.adxCommandBarComboBoxMeashurement.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxMeashurement_Change);
            // 
            // adxCommandBarComboBoxFrom
            // 
            this.adxCommandBarComboBoxFrom.Caption = "From:";
            this.adxCommandBarComboBoxFrom.ControlTag = "3347285d-04cf-4524-867e-68fd2c2fa40e";
            this.adxCommandBarComboBoxFrom.Style = AddinExpress.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxFrom.UpdateCounter = 12;
            this.adxCommandBarComboBoxFrom.Width = 150;
            this.adxCommandBarComboBoxFrom.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxFrom_Change);
            // 
            // adxCommandBarComboBoxTo
            // 
            this.adxCommandBarComboBoxTo.Caption = "To:";
            this.adxCommandBarComboBoxTo.ControlTag = "7c2dd7a7-8fc4-4777-b46f-0b282d83f323";
            this.adxCommandBarComboBoxTo.Style = AddinExpress.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.adxCommandBarComboBoxTo.UpdateCounter = 12;
            this.adxCommandBarComboBoxTo.Width = 150;
            this.adxCommandBarComboBoxTo.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarComboBoxTo_Change);
            // 
            // adxCommandBarButtonConvert
            // 
            this.adxCommandBarButtonConvert.Caption = "Convert range";
            this.adxCommandBarButtonConvert.ControlTag = "23e576b3-5748-46db-bc68-580043076767";
            this.adxCommandBarButtonConvert.Image = 1;
            this.adxCommandBarButtonConvert.ImageList = this.imageList16;
            this.adxCommandBarButtonConvert.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.adxCommandBarButtonConvert.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonConvert.UpdateCounter = 10;
            this.adxCommandBarButtonConvert.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonConvert_Click);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            // 
            // AddinModule
            // 
            this.AddinName = "Measurement Units Converter for Microsoft Excel";
            this.LoadBehavior = AddinExpress.MSO.ADXLoadBehavior.lbConnectFirstTime;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);

        }
        
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
                this.components = new System.ComponentModel.Container();
            return this.components;
        }

        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }
        
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
    }
}
