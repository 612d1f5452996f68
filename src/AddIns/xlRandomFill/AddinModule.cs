/*
 * Builds an Excel add-in that offers a random-fill task pane from a Ribbon button and two command
 * bar buttons. All three buttons lead through the same path: an unsupported Excel version gets a
 * warning, a licence check may show a trial form, and then ShowPanel creates, shows or hides the
 * pane. Excel sheet, window and selection events keep the buttons enabled only while a worksheet
 * is active, and they push the selected range address into the pane. The thread culture is
 * switched to Excel's UI language at initialization and restored at shutdown. Office colour scheme
 * changes are mirrored in the DevExpress skin.
 */
namespace AddinExpress.AddIns.xlRandomFill
{
  using System;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using System.Reflection;
  using System.Drawing;
  using System.IO;
  using System.Threading;
  using Office = Microsoft.Office.Core;
  using Excel = Microsoft.Office.Interop.Excel;
  using Microsoft.Win32;
  using DevExpress.XtraEditors;
  using DevExpress.XtraTreeList.Nodes;
  using DevExpress.XtraTreeList.StyleFormatConditions;
  using DevExpress.XtraTreeList;
  using DevExpress.LookAndFeel;
  using DevExpress.Skins;
  using DevExpress.UserSkins;
  using AddinExpress.XL;
  using AddinExpress.MSO;
  using AddinExpress.Addins.Common.XL;
  using AddinExpress.Addins.Common;
  using AddinExpress.Extensions;

  /// <summary>
  ///  Add-in Express Add-in Module
  /// </summary>
  [ GuidAttribute("CA8AA574-88C3-4600-8C59-018EB3FF97AE"),
  ProgId("xlRandomFill2011.AddinModule"),
  ComVisible(false)]
  public class AddinModule : ADXAddinModule
  {
    /// <summary>
    /// Registers the skin assembly first so that the skin name set in InitializeComponent can be
    /// resolved. CurrentInstance is set after the components exist, and the group's Shared flag is
    /// forced to false, overriding the designer's true.
    /// </summary>
    public AddinModule()
    {
      // The custom skin assembly is registered before InitializeComponent, so defaultLookAndFeel1
      // can resolve "Ixnenex_Blue1" when it is set there.
      SkinManager.Default.RegisterAssembly(typeof(IxnenexSP).Assembly);
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      InitializeComponent();

      CurrentInstance = this;

      this.adxRibbonGroup1.Shared = false;
    }

    #region Add-in Express automatic code

    //Required by Add-in Express - do not modify
    //the methods within this region

    public override System.ComponentModel.IContainer GetContainer()
    {
      // Creates the container lazily, so designer components always have an owner even if this
      // runs before InitializeComponent.
      if (components == null)
        components = new System.ComponentModel.Container();
      return components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(Type t)
    {
      // Runs during COM registration of the assembly and hands the work to Add-in Express.
      ADXAddinModule.ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t)
    {
      ADXAddinModule.ADXUnregister(t);
    }

    /// <summary>
    /// Both command bar buttons are wired to adxCommandBarButton1_Click, and the Ribbon button is
    /// wired to adxRibbonButton1_OnClick. The order in which controls are added here matters,
    /// because EnableButtons reaches them by index 0.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.xlTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
      this.adxExcelTaskPanesCollectionItem1 = new AddinExpress.XL.ADXExcelTaskPanesCollectionItem(this.components);
      this.adxRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.adxRibbonButtonRFill = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.adxCommandBar1 = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
      this.adxCmdBarPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.adxCommandBarButton2 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      // 
      // xlTaskPanesManager
      // 
      this.xlTaskPanesManager.Items.Add(this.adxExcelTaskPanesCollectionItem1);
      this.xlTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventHandler(this.xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate);
      this.xlTaskPanesManager.SetOwner(this);
      // 
      // adxExcelTaskPanesCollectionItem1
      // 
      this.adxExcelTaskPanesCollectionItem1.AllowedDropPositions = AddinExpress.XL.ADXExcelAllowedDropPositions.adxdpLeft | AddinExpress.XL.ADXExcelAllowedDropPositions.adxdpRight;
      this.adxExcelTaskPanesCollectionItem1.AlwaysShowHeader = true;
      this.adxExcelTaskPanesCollectionItem1.CloseButton = true;
      this.adxExcelTaskPanesCollectionItem1.IsDragDropAllowed = true;
      this.adxExcelTaskPanesCollectionItem1.IsHiddenStateAllowed = false;
      this.adxExcelTaskPanesCollectionItem1.Position = AddinExpress.XL.ADXExcelTaskPanePosition.adxtpLeft;
      this.adxExcelTaskPanesCollectionItem1.Splitter = AddinExpress.XL.ADXExcelSplitter.adxsNone;
      this.adxExcelTaskPanesCollectionItem1.TaskPaneClassName = "AddinExpress.AddIns.xlRandomFill.TaskPaneRandomFill";
      this.adxExcelTaskPanesCollectionItem1.UseOfficeThemeForBackground = true;
      // 
      // adxRibbon
      // 
      this.adxRibbon.Caption = "IxneNex.example";
      this.adxRibbon.Controls.Add(this.adxRibbonGroup1);
      this.adxRibbon.Id = "IXNENEX.TAB";
      this.adxRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcelWorkbook;
      this.adxRibbon.Shared = true;
      // 
      // adxRibbonGroup1
      // 
      this.adxRibbonGroup1.Caption = "Data Management";
      this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonRFill);
      this.adxRibbonGroup1.Id = "IXNENEX.TAB.GROUPS.DATAMANAGEMENT";
      this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcelWorkbook;
      this.adxRibbonGroup1.Shared = true;
      // 
      // adxRibbonButtonRFill
      // 
      this.adxRibbonButtonRFill.Caption = "Random generator";
      this.adxRibbonButtonRFill.Id = "adxRibbonButton_e3e721d7aa2d4693b2a6752b604143bb";
      this.adxRibbonButtonRFill.Image = 0;
      this.adxRibbonButtonRFill.ImageList = this.imageList2;
      this.adxRibbonButtonRFill.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonButtonRFill.Ribbons = AddinExpress.MSO.ADXRibbons.adxrExcelWorkbook;
      this.adxRibbonButtonRFill.ScreenTip = "Random Generator for Microsoft Excel";
      this.adxRibbonButtonRFill.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxrcLarge;
      this.adxRibbonButtonRFill.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick);
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
      this.imageList2.Images.SetKeyName(0, "RG-32.ico");
      // 
      // adxCommandBar1
      // 
      this.adxCommandBar1.CommandBarName = "Ixnenex.com";
      this.adxCommandBar1.CommandBarTag = "78ad9f88-15ac-4c9a-9799-6120d9d81630";
      this.adxCommandBar1.Controls.Add(this.adxCommandBarButton1);
      this.adxCommandBar1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxCommandBar1.UpdateCounter = 18;
      // 
      // adxCommandBarButton1
      // 
      this.adxCommandBarButton1.Caption = "Random generator";
      this.adxCommandBarButton1.ControlTag = "9845e984-a40f-44b6-b421-ce9e2a085868";
      this.adxCommandBarButton1.Image = 0;
      this.adxCommandBarButton1.ImageList = this.imageList1;
      this.adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.adxCommandBarButton1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
      this.adxCommandBarButton1.UpdateCounter = 18;
      this.adxCommandBarButton1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "RG-16.bmp");
      // 
      // adxExcelEvents
      // 
      this.adxExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetSelectionChange);
      this.adxExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetActivate);
      this.adxExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetDeactivate);
      this.adxExcelEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
      this.adxExcelEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowDeactivate);
      // 
      // adxCmdBarPopup
      // 
      this.adxCmdBarPopup.CommandBarName = "Worksheet Menu Bar";
      this.adxCmdBarPopup.CommandBarTag = "3ac78770-5e0c-42dc-a032-afac30f2480e";
      this.adxCmdBarPopup.Controls.Add(this.adxCommandBarPopup1);
      this.adxCmdBarPopup.Position = AddinExpress.MSO.ADXMsoBarPosition.adxMsoBarPopup;
      this.adxCmdBarPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.adxCmdBarPopup.UpdateCounter = 29;
      // 
      // adxCommandBarPopup1
      // 
      this.adxCommandBarPopup1.Caption = "IxneNex.example";
      this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButton2);
      this.adxCommandBarPopup1.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.adxCommandBarPopup1.UpdateCounter = 7;
      // 
      // adxCommandBarButton2
      // 
      this.adxCommandBarButton2.Caption = "Random Generator for Excel";
      this.adxCommandBarButton2.ControlTag = "ec8a504f-5081-459e-960d-09e39379c703";
      this.adxCommandBarButton2.Image = 0;
      this.adxCommandBarButton2.ImageList = this.imageList1;
      this.adxCommandBarButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.adxCommandBarButton2.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
      this.adxCommandBarButton2.UpdateCounter = 24;
      this.adxCommandBarButton2.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton1_Click);
      // 
      // defaultLookAndFeel1
      // 
      this.defaultLookAndFeel1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      // 
      // AddinModule
      // 
      this.AddinName = "Random Generator for Microsoft Excel";
      this.HandleShortcuts = true;
      this.LoadBehavior = ((AddinExpress.MSO.ADXLoadBehavior)(16));
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
      this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
      this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
      this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
    }

    public override void UninstallControls()
    {
      base.UninstallControls();
    }
    #endregion
    #region add-in express variables

    // Add-in Express Excel Task Panes Manager
    private AddinExpress.XL.ADXExcelTaskPanesManager xlTaskPanesManager;
    // Add-in Express Excel Task Pane Collection Item
    private AddinExpress.XL.ADXExcelTaskPanesCollectionItem adxExcelTaskPanesCollectionItem1;
    // Add-in Express Ribbon Tab
    private AddinExpress.MSO.ADXRibbonTab adxRibbon;
    // Add-in Express Ribbon Group
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
    // Add-in Express Ribbon Button
    public AddinExpress.MSO.ADXRibbonButton adxRibbonButtonRFill;
    // Add-in Express Command Bar
    private AddinExpress.MSO.ADXCommandBar adxCommandBar1;
    // Add-in Express Command Bar Button
    public AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton1;
    // Add-in Express Excel Application Events
    private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
    // Add-in Express Command Bar
    private AddinExpress.MSO.ADXCommandBar adxCmdBarPopup;
    // Add-in Express Command Bar Popup
    private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
    // Add-in Express Command Bar Button
    public AddinExpress.MSO.ADXCommandBarButton adxCommandBarButton2;
    // Imagelist component
    private System.Windows.Forms.ImageList imageList2;
    // Imagelist component
    private System.Windows.Forms.ImageList imageList1;
    // DevExpress DefaultLookAndFeel component
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

    #endregion

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Created in AddinModule_AddinStartupComplete, so it is null until then, and it stays null
    /// when Excel was not started by the user.
    /// </summary>
    public adxRegistry Reg;

    /// <summary>
    /// Static handle to the single module, set in the constructor and used in
    /// AddinModule_AddinStartupComplete to reach Reg.
    /// </summary>
    public static AddinModule CurrentInstance;

    // save Excel culture in use before Ad-In changes it
    System.Globalization.CultureInfo newCulture = null;
    /// <summary>
    /// The culture the thread had before initialization, restored in
    /// AddinModule_AddinBeginShutdown; newCulture holds the Excel UI culture applied in its place.
    /// </summary>
    System.Globalization.CultureInfo OldCulture = null;

    public Excel._Application ExcelApp
    {
      get
      {
        // The as-cast yields null for a non-Excel host, which is why the event handlers test
        // ExcelApp for null first.
        return this.HostApplication as Excel._Application;
      }
    }

    private void AddinModule_AddinInitialize(System.Object sender, System.EventArgs e)
    {
      // Captured before the switch so shutdown can put it back.
      OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

      //get Excel UI language to support resources localization
      newCulture = new System.Globalization.CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));

      //set Excel UI language to the CurrentThread culture
      System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;

      // Excel helpers are initialized before any handler reads
      // adxExcelUtils.Application.appVersion.
      adxExcelUtils.Initialize(this.ExcelApp);

      // Applies the skin for the current Office colour scheme at load; later changes arrive
      // through AddinModule_OfficeColorSchemeChanged.
      ChangeSkinStyle(OfficeColorScheme);

    }

    private void AddinModule_AddinFinalize(System.Object sender, System.EventArgs e)
    {
      EnableButtons(true);
    }

    private void AddinModule_AddinBeginShutdown(System.Object sender, System.EventArgs e)
    {
      // The null check covers a shutdown that happens without initialization having run.
      if (OldCulture != null) System.Threading.Thread.CurrentThread.CurrentCulture = OldCulture;
    }

    private void adxExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
    {
      if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
      {
        // Non-range selections such as shapes are ignored. The address is absolute and external in
        // Excel's current reference style and local language, so A1:B3 on Sheet1 of Book1 becomes
        // something like [Book1]Sheet1!$A$1:$B$3.
        if (range is Excel.Range)
        {
          (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance as TaskPaneRandomFill).UsedRangeAddress = (range as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
        }
      }

    }

    /// <summary>
    /// Returns false when Activate is false. Otherwise it returns true unless the copy is
    /// unactivated with five or fewer trial days left and the trial form is closed with anything
    /// but OK. For example, with TrialDays 3 and the form cancelled, the result is false and the
    /// callers hide the pane.
    /// </summary>
    private bool ActivateTaskPane(bool Activate)
    {
      if (Activate)
      {
        using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
        {
          if (ThreadInfo != null)
          {
            if (!ThreadInfo.ActivatedVersion && ThreadInfo.TrialDays <= 5 && ThreadInfo.ShowTrialForm() != DialogResult.OK)
            {
              return false;
            }
            else
            {
              return true;
            }
          }
          else
          {
            return false;
          }
        }
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Keeps the Ribbon toggle and both command bar buttons showing the same pressed or released
    /// state.
    /// </summary>
    internal void ChangeButtonsState(bool APressed)
    {
      if (APressed)
      {
        this.adxRibbonButtonRFill.Pressed = true;

        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonDown;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonDown;
      }
      else
      {
        this.adxRibbonButtonRFill.Pressed = false;
        
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
      }

    }

    /// <summary>
    /// Disabling also releases the Ribbon toggle and the first command bar button and hides the
    /// pane. Enabling only restores Enabled and leaves the pressed state as it was.
    /// </summary>
    private void EnableButtons(bool AEnabled)
    {
      if (!AEnabled)
      {
        // Index 0 of the tab is adxRibbonGroup1, and index 0 of that group is
        // adxRibbonButtonRFill, as added in InitializeComponent.
        this.adxRibbon.Controls[0].AsRibbonGroup.Controls[0].AsRibbonButton.Pressed = false;
        
        // AsButton is null when the control is not a button, hence the check before each use.
        if (this.adxCommandBar1.Controls[0].AsButton != null)
          this.adxCommandBar1.Controls[0].AsButton.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;


        if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
        {
          this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
        }
      }
      this.adxRibbon.Controls[0].AsRibbonGroup.Controls[0].AsRibbonButton.Enabled = AEnabled;

      if (this.adxCommandBar1.Controls[0].AsButton != null)
        this.adxCommandBar1.Controls[0].AsButton.Enabled = AEnabled;

      this.adxCommandBarButton2.Enabled = AEnabled;

    }

    private void ShowHelpAbout()
    {
      RegistryKey rk = null;
      try
      {
        rk = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
      }
      catch
      {
        rk = null;
      }

      if (rk != null)
      {
        // A missing or zero Started value marks the first run. The About form and the first-start
        // help page are shown once, and Started is then set to 1 so they do not appear again.
        if (rk.GetValue("Started") == null || Convert.ToInt32(rk.GetValue("Started")) == 0)
        {
          using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
          {
            ThreadInfo.ShowAboutForm(true);
            adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "/first-start.html");
            rk.SetValue("Started", 1, RegistryValueKind.DWord);
          }
        }
        // Runs only when the registry key could be opened.
        Reg.FirstStart = false;
      }
    }

    private void ShowPanel()
    {
      // The first call builds the pane itself, because automatic instance creation is cancelled in
      // xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate.
      if (this.xlTaskPanesManager.Items[0].TaskPaneInstance == null)
      {
        AddinExpress.XL.ADXExcelTaskPanesCollectionItem SelectedItem = this.xlTaskPanesManager.Items[0];

        //CreateTaskPane is protected, we need to use a reflection
        SelectedItem.GetType().InvokeMember("CreateTaskPane", BindingFlags.NonPublic |
        BindingFlags.Instance | BindingFlags.InvokeMethod, null, SelectedItem, null);

        // After creation the pane is shown and focused, then given the current selection address
        // so it starts with the range the user already picked.
        SelectedItem.TaskPaneInstance.Show();
        SelectedItem.TaskPaneInstance.Activate();
        object excelSel = ExcelApp.Selection;
        if (excelSel != null)
        {
          if (excelSel is Excel.Range)
          {
            (this.xlTaskPanesManager.Items[0].TaskPaneInstance as TaskPaneRandomFill).UsedRangeAddress = (excelSel as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);

          }
        }

      }
      else
      {
        // Acts as a toggle: a pane that is both active and visible is hidden, and any other state
        // shows it, activates it and refreshes the range address.
        if (this.xlTaskPanesManager.Items[0].TaskPaneInstance.Active && this.xlTaskPanesManager.Items[0].TaskPaneInstance.Visible)
          this.xlTaskPanesManager.Items[0].TaskPaneInstance.Hide();
        else
        {
          this.xlTaskPanesManager.Items[0].TaskPaneInstance.Show();
          this.xlTaskPanesManager.Items[0].TaskPaneInstance.Activate();
          object excelSel = ExcelApp.Selection;
          if (excelSel != null)
          {
            if (excelSel is Excel.Range)
            {
              (this.xlTaskPanesManager.Items[0].TaskPaneInstance as TaskPaneRandomFill).UsedRangeAddress = (excelSel as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
            }
          }
        }
      }
    }

    private void AddinModule_AddinStartupComplete(System.Object sender, System.EventArgs e)
    {
      // UserControl is false when Excel was started through automation, and then no UI setup or
      // first-run prompts take place.
      if (!ExcelApp.UserControl) return;
      
      Reg = new adxRegistry(AddinModule.CurrentInstance.RegistryKey);

      // On an unsupported Excel version, all buttons are released and the warning is shown only on
      // the first run, using the same Started flag as ShowHelpAbout.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Invalid)
      {

        this.adxRibbonButtonRFill.Pressed = false;
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;

        RegistryKey rk = null;
        try
        {
          rk = Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
        }
        catch
        {
          rk = null;
        }

        if (rk != null)
        {
          if (rk.GetValue("Started") == null || Convert.ToInt32(rk.GetValue("Started")) == 0)
          {
            string mess = "12.2.0";
            DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                           "\n\r" + "\n\rPlease go to ixnenex.example website to check for updates or email to support@ixnenex.example.", mess),
                           "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            rk.SetValue("Started", 1, RegistryValueKind.DWord);
          }
          Reg.FirstStart = false;
        }
        return;
      }

      // Restores the button state saved in the registry before the pane itself is reopened below.
      ChangeButtonsState(Reg.PanelVisible);


      ShowHelpAbout();

      // Reopens the pane if it was visible last session. This trial check also passes registered
      // copies, unlike ActivateTaskPane; if the trial form is declined, the pane is hidden and all
      // three buttons are released.
      if (AddinModule.CurrentInstance.Reg.PanelVisible)
      {
        ShowPanel();
        if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
        {
          using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
          {
            if (ThreadInfo != null)
            {
              if ((!ThreadInfo.RegisteredVersion && !ThreadInfo.ActivatedVersion && ThreadInfo.TrialDays <= 5) && (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Visible) && (ThreadInfo.ShowTrialForm() != DialogResult.OK))
              {
                this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
                this.adxRibbonButtonRFill.Pressed = false;
                this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
                this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
              }
            
            }
            else
            {
              this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
              this.adxRibbonButtonRFill.Pressed = false;
              this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
              this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
            }
          }
        }

      }
    }


    private void xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, AddinExpress.XL.ADXBeforeTaskPaneInstanceCreateEventArgs e)
    {
      // Cancels every automatic instance creation by the manager; ShowPanel calls CreateTaskPane
      // directly instead.
      e.Cancel = true;
    }

    private void adxRibbonButton1_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
    {
      string mess;

      // The version check comes first, so an unsupported Excel never reaches the licence check or
      // the pane.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Invalid)
      {
        this.adxRibbonButtonRFill.Pressed = false;
        mess = "12.2.0";
        DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                       "\n\r" + "\n\rPlease go to ixnenex.example website to check for updates or email to support@ixnenex.example.", mess),
                       "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // A refused licence check hides any existing pane instead of toggling it.
      bool ActiveRes = ActivateTaskPane(true);
      if (ActiveRes)
        ShowPanel();
      else
      {
        if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
          this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
      }
    }

    /// <summary>
    /// Handles both command bar buttons, and it follows the same version, licence and toggle path
    /// as the Ribbon handler.
    /// </summary>
    private void adxCommandBarButton1_Click(object sender)
    {
      if (adxExcelUtils.Application.appVersion == ExcelVersion.Invalid)
      {
        this.adxCommandBarButton1.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;
        this.adxCommandBarButton2.State = AddinExpress.MSO.ADXMsoButtonState.adxMsoButtonUp;

        string mess = "12.2.0";
        DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
                       "\n\r" + "\n\rPlease go to ixnenex.example website to check for updates or email to support@ixnenex.example.", mess),
                       "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      bool ActiveRes = false;
      ActiveRes = ActivateTaskPane(true);

      if (ActiveRes)
        ShowPanel();
      else
      {
        if (this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance != null)
          this.adxExcelTaskPanesCollectionItem1.TaskPaneInstance.Hide();
      }
    }

    private void adxExcelEvents_SheetActivate(object sender, object hostObj)
    {
      if (this.ExcelApp == null) return;

      // Buttons work only on worksheets; chart sheets disable them and hide the pane. On return to
      // a worksheet, the pane receives the new sheet's selection address.
      EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));

      if (this.xlTaskPanesManager.Items[0].TaskPaneInstance != null)
      {
        object excelSel = ExcelApp.Selection;
        if (excelSel != null)
        {
          if (excelSel is Excel.Range)
          {
            (this.xlTaskPanesManager.Items[0].TaskPaneInstance as TaskPaneRandomFill).UsedRangeAddress = (excelSel as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
          }
        }
      }
    }

    private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
    {
      if (this.ExcelApp == null) return;
      // Tests the sheet that is now active rather than hostObj, which is the sheet being left.
      EnableButtons(adxWorksheetUtils.IsWorksheet(this.ExcelApp.ActiveSheet));
    }

    private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
    {
      if (this.ExcelApp == null) return;
      EnableButtons(adxWorksheetUtils.IsWorksheet(this.ExcelApp.ActiveSheet));
    }

    private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
    {
      if (this.ExcelApp == null) return;

      // Disables the buttons when the last workbook window is deactivating, that is when one or no
      // workbooks remain open.
      Excel.Workbooks wbks = this.ExcelApp.Workbooks;

      if (wbks != null)
      {
        try
        {
          if (wbks.Count <= 1)
            EnableButtons(false);
        }
        finally
        {
          // Runs in finally so the Workbooks COM reference is released even if reading Count
          // throws.
          adxUtils.ReleaseComObject(wbks);
        }
      }
    }

    private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
    {
      ChangeSkinStyle(theme);
    }

    public void ChangeSkinStyle(OfficeColorScheme theme)
    {
      // Maps the Office colour scheme to a DevExpress skin name and applies it to every DevExpress
      // control that uses the default look and feel.
      UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
    }


  }
}
