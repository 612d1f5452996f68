/*
 * Combines several separate Excel add-in modules into one host module. The constructor creates
 * each child module and moves its command bar controls, ribbon groups, task panes and keyboard
 * shortcuts into this module's own component container, toolbar, popup menu and ribbon tab, while
 * handlers on the children's Excel event and task pane manager components are re-attached to this
 * module's equivalents through reflection. Two lookup tables built during that merge map each
 * control tag, task pane class name and shortcut text back to the name of the add-in that supplied
 * it. At initialization the host's application object, version and color scheme are copied into
 * each child's private fields, and later color scheme changes are pushed again. At startup, and
 * whenever the Options dialog is confirmed, a per-add-in on/off map kept in the registry is
 * applied through those tables, and for Excel versions before 2007 the toolbar and menu popup are
 * deleted from Excel's command bars after uninstall.
 */
using System;
using System.Reflection;    
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using AddinExpress.MSO;
using AddinExpress.XL;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

using System.ComponentModel;

namespace _ExcelCollection {
  /// <summary>
  /// COM-visible add-in module that hosts the merged child modules; everything they contribute ends
  /// up sited in its components container.
  /// </summary>
  [System.Runtime.InteropServices.ProgId("_ExcelCollection.AddinModule")]
  [System.Runtime.InteropServices.Guid("3B2CE2C1-0EC1-44EE-B360-666029E902B2")]
  public class AddinModule : AddinExpress.MSO.ADXAddinModule {
    private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonOptions;
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
    /// <summary>
    /// Single shared ribbon tab; child ribbon groups whose Id matches no group already merged are
    /// added here, and the Options group is appended after them.
    /// </summary>
    private AddinExpress.MSO.ADXRibbonTab colRibbonTab;
    private AddinExpress.XL.ADXExcelTaskPanesManager colExcelTaskPanesManager;
    private AddinExpress.MSO.ADXExcelAppEvents colExcelEvents;
    /// <summary>
    /// Custom toolbar for command bar versions of Excel; child toolbar buttons, combo boxes and
    /// drop-down lists are added to it.
    /// </summary>
    private AddinExpress.MSO.ADXCommandBar colCommandBar;
    private AddinExpress.MSO.ADXCommandBarButton adxCmdBarBtn;
    /// <summary>
    /// Container into which the merged child components are sited, alongside this module's own
    /// components.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ImageList imageList32;
    private ImageList imageList16;

    /// <summary>
    /// Targets Excel's built-in Worksheet Menu Bar and carries only the shared popup, so that popup
    /// appears as a top-level menu.
    /// </summary>
    private AddinExpress.MSO.ADXCommandBar colPopup;
    /// <summary>
    /// Shared menu popup that receives the items of every child module's Worksheet Menu Bar popup,
    /// plus the Options item.
    /// </summary>
    private AddinExpress.MSO.ADXCommandBarPopup adxIxneNexPopup;
    private AddinExpress.MSO.ADXCommandBarButton adxCmdBarBtn1;
    /// <summary>
    /// Wrapper over the add-in's registry key holding the per-add-in on/off map; it is null until
    /// AddinStartupComplete creates it.
    /// </summary>
    private adxRegistry adxReg;

    // AddinModules
    List<ADXAddinModule> _modules = new List<ADXAddinModule>();
    // Dictionary to store controlTags
    SortedList<string, string> _ControlIDs = new SortedList<string, string>();
    /// <summary>
    /// Maps task pane class names and also keyboard shortcut texts to add-in names, while
    /// _ControlIDs maps command bar ControlTags and ribbon control Ids the same way. SortedList.Add
    /// throws on a duplicate key, so two children sharing a tag or shortcut end the merge in the
    /// constructor's catch.
    /// </summary>
    SortedList<string, string> _TaskPaneIDs = new SortedList<string, string>();
    
    public AddinModule()
        {
            // Registers the skin assembly with the DevExpress skin manager before any child module
            // or dialog is created.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            Application.EnableVisualStyles();
            
            // Must run before the merge below, which adds into components, colCommandBar,
            // adxIxneNexPopup, colRibbonTab and colExcelTaskPanesManager, all created there.
            InitializeComponent();
            this.AfterUninstallControls += new AddinExpress.MSO.ADXUninstallControls_EventHandler(AddinModule_AfterUninstallControls);
            
            // In any process other than Excel no child module is created, so _modules stays empty
            // and every later loop over it does nothing.
            if (System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLower() != "excel")
                return;
            
            // Load Modules (Add-ins)
            _modules.Add(new AddinExpress.AddIns.xlWorkbookManager.AddinModule());
            // The order of this list is the merge order: it decides which child's group claims a
            // shared ribbon group Id first and the order of items on the toolbar and popup.
            _modules.Add(new AddinExpress.AddIns.FindAndReplace.AddinModule());
            _modules.Add(new AddinExpress.AddIns.XLMergeTables.AddinModule());
            _modules.Add(new AddinExpress.AddIns.XLDupRemover.AddinModule());
            _modules.Add(new AddinExpress.AddIns.XLCombineRows.AddinModule());
            _modules.Add(new AddinExpress.AddIns.xlRandomFill.AddinModule());
            _modules.Add(new AddinExpress.AddIns.xlRandomSortNet.AddinModule());
            _modules.Add(new AddinExpress.AddIns.xlMergeCellsWizard.AddinModule());
            _modules.Add(new AddinExpress.FuzzyDuplicateFinder.AddinModule());
            _modules.Add(new AddinExpress.AddIns.xlDataManager.AddinModule());
            _modules.Add(new AddinExpress.AddIns.XLSplitNames.AddinModule());
            _modules.Add(new AddinExpress.AddIns.ValuesConverter.AddinModule());            

            // Any exception in the merge is swallowed by the catch at the end, which also skips
            // InitializeOptionsButton, so the Options controls are then never created.
            try 
            {
              for (int i = 0; i < _modules.Count; i++)
              {
                // First pass handles only command bars; task panes, shortcuts, ribbon components
                // and event components are handled in the second pass below.
                IContainer container = _modules[i].GetContainer();
                // Move commandbars
                for (int j = 0; j < container.Components.Count; j++)
                {
                  if (container.Components[j] is ADXCommandBar)
                  {
                    ADXCommandBar cmdbar = container.Components[j] as ADXCommandBar;

                    // Look for old and new types of menu bars
                    if (cmdbar.CommandBarName == "Worksheet Menu Bar")
                    {
                        // A child's menu is taken from the first control of its Worksheet Menu Bar
                        // command bar; a bar whose first control is not a popup is skipped.
                        ADXCommandBarPopup menu = (cmdbar.Controls[0]).AsPopup;
                        if (menu == null)
                            continue;

                        // Fill ID dictionary
                        for (int k = 0; k < menu.Controls.Count; k++)
                        {
                            // Each menu item's ControlTag is mapped to the child's add-in name so
                            // ProcessAddinsControls can later find which add-in owns the item.
                            _ControlIDs.Add(menu.Controls[k].ControlTag, _modules[i].AddinName);
                        }

                        // The module's menu items become children of the shared IxneNex.com popup
                        // and are sited in this module's container.
                        MoveCommandBarControls(menu.Controls, adxIxneNexPopup.Controls, components);
                        continue;
                    }
                    else
                    {
                        //Fill ID dictionary
                        for (int k = 0; k < cmdbar.Controls.Count; k++)
                        {
                          // Only buttons, combo boxes and drop-down lists are put on the shared
                          // toolbar, yet every control's tag is recorded and the control is sited
                          // in components.
                          if (cmdbar.Controls[k] is ADXCommandBarButton)
                          {
                            this.colCommandBar.Controls.Add(cmdbar.Controls[k].AsButton);
                          }

                          if (cmdbar.Controls[k] is ADXCommandBarComboBox)
                          {
                            this.colCommandBar.Controls.Add(cmdbar.Controls[k].AsComboBox);
                          }

                          if (cmdbar.Controls[k] is ADXCommandBarDropDownList)
                          {
                            this.colCommandBar.Controls.Add(cmdbar.Controls[k].AsDropDownList);
                          }

                          _ControlIDs.Add(cmdbar.Controls[k].ControlTag, _modules[i].AddinName);
                          // Siting the control in components takes it out of the child's
                          // container, because a System.ComponentModel.Container removes a
                          // component from the container it was previously sited in.
                          components.Add(cmdbar.Controls[k]);
                        }
                    }                  
                  }// if (container.Components[j] is ADXCommandBar)
                }// for (int j = 0; j < container.Components.Count; j++)  
              }

              // Move components
              for (int i = 0; i < _modules.Count; i++)
              {
                IContainer container = _modules[i].GetContainer();
                // Iterates backward because each components.Add below removes the item from this
                // child's container and shrinks it; counting down keeps the remaining indices
                // valid.
                for (int j = container.Components.Count - 1; j >= 0; j--)
                {
                  // Task pane manager one
                  if (container.Components[j] is ADXExcelTaskPanesCollectionItem)
                  {
                    this.colExcelTaskPanesManager.Items.Add(container.Components[j] as ADXExcelTaskPanesCollectionItem);

                    // The task pane class name becomes the key ProcessAddinsControls uses to find
                    // the owning add-in of each pane item.
                    _TaskPaneIDs.Add((container.Components[j] as ADXExcelTaskPanesCollectionItem).TaskPaneClassName, _modules[i].AddinName);
                    components.Add(container.Components[j]);                                        
                  }// Keyboard shortcut
                  else if (container.Components[j] is ADXKeyboardShortcut)
                  {
                    string ShortcutText = (container.Components[j] as ADXKeyboardShortcut).ShortcutText;
                    // For one specific add-in name, two fixed shortcut texts are recorded instead
                    // of the component's own ShortcutText.
                    if (_modules[i].AddinName == "Advanced Find and Replace for Microsoft Excel")
                    {
                      _TaskPaneIDs.Add("Ctrl+F", _modules[i].AddinName);
                      _TaskPaneIDs.Add("Ctrl+Alt+F", _modules[i].AddinName);
                    }
                    else
                    {
                      // Shortcuts share the table with task panes; ProcessAddinsControls looks up
                      // ADXKeyboardShortcut.ShortcutText here, so the recorded key must equal that
                      // text.
                      _TaskPaneIDs.Add(ShortcutText, _modules[i].AddinName);
                    }
                    
                    components.Add(container.Components[j]);                                        
                  }// Ribbon element
                  else if (container.Components[j] is IADXRibbonComponent)
                  {
                    // Skip tab controls
                    if (container.Components[j] is ADXRibbonTab)
                      continue;

                    // Merge groups in one tab
                    if (container.Components[j] is ADXRibbonGroup)
                    {
                      // Child tabs were skipped above; only their groups are carried over, either
                      // into colRibbonTab or into an already merged group with the same Id.
                      ADXRibbonGroup AddRibbonGroup = container.Components[j] as ADXRibbonGroup;

                      // Fill ID dictionary                      
                      for (int k = AddRibbonGroup.Controls.Count - 1; k >= 0; k--)
                      {
                        // Only ribbon buttons and combo boxes are recorded; any other control kind
                        // keeps an empty tag, is left out of _ControlIDs and is never hidden by
                        // ProcessAddinsControls.
                        string ControlTag = string.Empty;                        
                        if (AddRibbonGroup.Controls[k] is ADXRibbonButton)
                        {
                          ControlTag = AddRibbonGroup.Controls[k].AsRibbonButton.Id;
                        }

                        if (AddRibbonGroup.Controls[k] is ADXRibbonComboBox)
                        {
                          ControlTag = AddRibbonGroup.Controls[k].AsRibbonComboBox.Id;
                        }
                        
                        if (ControlTag != string.Empty)
                          _ControlIDs.Add(ControlTag, _modules[i].AddinName);
                      }
                      
                      // Search for target group
                      bool groupfound = false;                      
                      // Looks for a group with the same Id already sited in this module, which is
                      // the case when an earlier child contributed a group with that Id.
                      for (int k = 0; k < components.Components.Count; k++)
                      {
                        if (components.Components[k] is ADXRibbonGroup)
                        {
                          object Component = components.Components[k] as ADXRibbonGroup;
                          if ((Component as ADXRibbonGroup).Id == AddRibbonGroup.Id)
                          {
                            groupfound = true;
                            // Actually do the move
                            ADXRibbonGroup TargetGroup = Component as ADXRibbonGroup;
                            // Merge case: the child's controls join the existing group and are
                            // sited here, while the child's group object itself is not added to
                            // this module.
                            for (int l = 0; l < AddRibbonGroup.Controls.Count; l++)
                            {
                              TargetGroup.Controls.Add(AddRibbonGroup.Controls[l]);
                              components.Add(AddRibbonGroup.Controls[l]);                              
                            }
                            break;
                          }
                        }
                      }             

                      if (groupfound)                      
                        continue;

                      // No group found so move whole group
                      AddRibbonGroup.Shared = false;
                      // No matching group: the whole group, made non-shared, becomes a new group
                      // on the shared tab, then falls through to be sited in components, which
                      // makes it findable for later children using the same Id.
                      this.colRibbonTab.Controls.Add(container.Components[j] as ADXRibbonGroup);
                    }
                    
                    // Group is not found so move whole control
                    components.Add(container.Components[j]);                    
                  }
                  else if (container.Components[j] is ADXExcelAppEvents)
                  {
                    // Child Excel event and task pane manager components are not moved; the
                    // handlers the child attached to them are added to colExcelEvents and
                    // colExcelTaskPanesManager, so they fire when this module's components raise
                    // the same events.
                    BindEvents(container.Components[j], this.colExcelEvents);
                  }
                  else if (container.Components[j] is ADXExcelTaskPanesManager)
                  {
                    BindEvents(container.Components[j], this.colExcelTaskPanesManager);
                  }
                }             

                // Process Addin module events
                BindEvents(_modules[i], this);
              }
            
              // Built after the merge, so the Tools group comes after all merged groups on the tab
              // and the Options items follow the moved toolbar and popup controls.
              this.InitializeOptionsButton();
            }
            catch (Exception) { }
        }

    /// <summary>
    /// Runs after the base class uninstalls controls and deletes the toolbar and the shared popup
    /// from Excel's command bars on versions that use them.
    /// </summary>
    private void AddinModule_AfterUninstallControls(object sender, AddinExpress.MSO.ADXOfficeHostApp hostApp, object hostAppObj)
    {
      // adxExcelUtils must be initialized before RemoveIxnenexCommandbars, which reads
      // adxExcelUtils.Application.
      adxExcelUtils.Initialize(this.ExcelApp);
      RemoveIxnenexCommandbars(this.colCommandBar, this.colPopup, this.adxIxneNexPopup);

    }


    private void RemoveUnusedButtons()
    {
      Office.CommandBar IxnenexMenuCommandbar = null;
      Office.CommandBarPopup IxnenexPopupMenu = null;
      Office.CommandBarControl XXXX = null;

      try
      {
        IxnenexMenuCommandbar = ((Office._CommandBars)this.ExcelApp.CommandBars)["Worksheet Menu Bar"];
        
      }
      catch { }
      finally
    {
        adxUtils.ReleaseComObject(XXXX);
        XXXX = null;

        adxUtils.ReleaseComObject(IxnenexPopupMenu);
        IxnenexPopupMenu = null;

        adxUtils.ReleaseComObject(IxnenexMenuCommandbar);
        IxnenexMenuCommandbar = null;
      }
    }



    // Remove CommanBars
    private static void RemoveIxnenexCommandbars(ADXCommandBar IxnenexCommandbar, ADXCommandBar IxnenexMenuCommandbar, ADXCommandBarPopup IxnenexPopupMenu)
    {
      // Excel 2007 and later use the ribbon, so no command bar cleanup is attempted there.
      if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007)
        return;

      Office.CommandBar IxnenexCmdbar = null;
      try
      {
        // The toolbar is found by name in Excel's CommandBars; a failed lookup lands in the empty
        // catch, and the finally releases the COM reference either way.
        IxnenexCmdbar = ((Office._CommandBars)adxExcelUtils.Application.excelApp.CommandBars)[IxnenexCommandbar.CommandBarName];
        if (IxnenexCmdbar != null)
          IxnenexCmdbar.Delete();
      }
      catch { }
      finally
      {
        adxUtils.ReleaseComObject(IxnenexCmdbar);
        IxnenexCmdbar = null;
      }

      Office.CommandBar IxnenexMenuCmbr = null;
      Office.CommandBarPopup IxnenexPopupMenusss = null;
      // A separate try block, so a failure while deleting the toolbar does not stop the popup from
      // being removed from Worksheet Menu Bar.
      try
      {
        IxnenexMenuCmbr = ((Office._CommandBars)adxExcelUtils.Application.excelApp.CommandBars)[IxnenexMenuCommandbar.CommandBarName];
        // FindControl searches only the top level of the menu bar, hidden controls included, for a
        // control whose Tag equals the popup's ControlTag.
        IxnenexPopupMenusss = IxnenexMenuCmbr.FindControl(Type.Missing, Type.Missing, IxnenexPopupMenu.ControlTag, false, false) as Office.CommandBarPopup;
        if (IxnenexPopupMenusss != null)
          IxnenexPopupMenusss.Delete(false);
      }
      catch { }
      finally
      {
        adxUtils.ReleaseComObject(IxnenexPopupMenusss);
        IxnenexPopupMenusss = null;
        adxUtils.ReleaseComObject(IxnenexMenuCmbr);
        IxnenexMenuCmbr = null;
      }
    }


    // Move controls from one commandbar to another one
    private void MoveCommandBarControls(ADXCommandBarPopupControlCollection sourceControls, ADXCommandBarPopupControlCollection destinationControls, IContainer destinationContainer)
    {
      // Appends every source control to the destination collection, then walks the whole
      // destination collection backward, siting each control and each child of any nested popup in
      // destinationContainer.
      for (int i = 0; i < sourceControls.Count; i++)
      {
        destinationControls.Add(sourceControls[i]);
      }

      for (int i = destinationControls.Count - 1; i >= 0; i--)
      {
        // Iterete over popup buttons
        if (destinationControls[i] is ADXCommandBarPopup)
        {
          for (int j = (destinationControls[i] as ADXCommandBarPopup).Controls.Count - 1; j >= 0; j--)
          {
            destinationContainer.Add((destinationControls[i] as ADXCommandBarPopup).Controls[j]);
          } 
        }

        destinationContainer.Add(destinationControls[i]);
      }
    }


    /// <summary>
    /// Method used to bind events from source object to destination.
    /// </summary>
    private void BindEvents(object source, object destination)
    {
      // For each public event of source, the backing delegate is read from a private instance
      // field of the same name, looked up on the source type and then on its direct base type
      // only; called with a child module and this, it forwards module-level handlers too.
      System.Reflection.EventInfo[] ei = source.GetType().GetEvents();
      if (ei == null)
        return;

      for (int i = 0; i < ei.Length; i++)
      {
        EventInfo info = ei[i];
        FieldInfo f = source.GetType().GetField(info.Name,
        BindingFlags.NonPublic | BindingFlags.Instance);
        if (f == null)
          f = source.GetType().BaseType.GetField(info.Name, 
            BindingFlags.NonPublic | BindingFlags.Instance);

        if (f != null)
        {
          // A null delegate means no handler is attached, so that event is skipped.
          System.Delegate dlg = f.GetValue(source) as System.Delegate;
          if (dlg != null)
          {
            // The destination must also declare such a private field on its type or direct base
            // type; the delegate, with its whole invocation list, is then added through the
            // destination's public event.
            FieldInfo g = destination.GetType().GetField(info.Name, 
              BindingFlags.NonPublic | BindingFlags.Instance);
            if (g == null)
              g = destination.GetType().BaseType.GetField(info.Name, 
                BindingFlags.NonPublic | BindingFlags.Instance);

            if (g != null)
            {
              EventInfo x = destination.GetType().GetEvent(info.Name);
              if (x != null)
                x.AddEventHandler(destination, dlg);
            }
          }
        }
      }
    }

    #region AddinExpress stuff
    /// <summary>
    /// Creates the shared tab, toolbar, popup, image lists, task pane manager and event component
    /// that the constructor's merge fills, and wires this module's own events.
    /// </summary>
    private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.colRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.imageList32 = new System.Windows.Forms.ImageList(this.components);
            this.colExcelTaskPanesManager = new AddinExpress.XL.ADXExcelTaskPanesManager(this.components);
            this.colExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.colCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.colPopup = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.adxIxneNexPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);

            ////
            //// colRibbonTab
            ////
            this.colRibbonTab.Caption = "IxneNex.com";
            this.colRibbonTab.Id = "IXNENEX.TAB";
            this.colRibbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)(524288));
            this.colRibbonTab.Shared = true;

            ////
            //// imageList32
            ////
            this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
            this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList32.Images.SetKeyName(0, "gear-32.png");

            ////
            //// colExcelTaskPanesManager
            ////
            this.colExcelTaskPanesManager.SetOwner(this);

            ////
            //// colCommandBar
            ////
            this.colCommandBar.CommandBarName = "IxneNex.com";
            this.colCommandBar.CommandBarTag = "bdb776c6-dfe6-432a-b9fd-360f2014cb00";
            this.colCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.colCommandBar.UpdateCounter = 10;

            ////
            //// imageList16
            ////
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "gear-16.bmp");
            
            ////
            //// colPopup
            ////
            this.colPopup.CommandBarName = "Worksheet Menu Bar";
            this.colPopup.CommandBarTag = "6698d24e-d76c-4ea2-8def-d872ccad4c37";
            this.colPopup.Controls.Add(this.adxIxneNexPopup);
            this.colPopup.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.colPopup.UpdateCounter = 10;
                ////
                //// adxIxneNexPopup
                ////
                this.adxIxneNexPopup.Caption = "IxneNex.com";
                this.adxIxneNexPopup.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
                this.adxIxneNexPopup.UpdateCounter = 3;

            ////
            //// ADXAddinModule properties
            ////
            this.AddinName = "IxneNex.com Add-ins Collection for Microsoft Excel";
            this.HandleShortcuts = true;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;

            ////
            //// ADXAddinModule events
            ////
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.OnRibbonBeforeLoad += new AddinExpress.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
              this.OfficeColorSchemeChanged += new AddinExpress.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
            }
    
    /// <summary>
    /// Lazily creates the container; the constructor calls this on each child to reach the
    /// components it moves, and ProcessAddinsControls calls it to reach everything merged here.
    /// </summary>
    public override System.ComponentModel.IContainer GetContainer()
            {
                if (this.components == null)
                {
                    this.components = new System.ComponentModel.Container();
                }
                return this.components;
            }
            
      /// <summary>
      /// Register a COM class as a control (formerly LOB extension) for Office 12.
      /// </summary>
      [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
      public static void AddinRegister(Type t)
      {
        // Runs during COM registration of the assembly because of the ComRegisterFunction
        // attribute and passes the type to the library's registration.
        ADXAddinModule.ADXRegister(t);
      }

      /// <summary>
      /// Unregister a COM class as a control (formerly LOB extension) for Office 12.
      /// </summary>
      [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
      public static void AddinUnregister(Type t)
      {
        ADXAddinModule.ADXUnregister(t);
      }
      
      // This method is called when the add-in is unloaded from Excel.
      public override void UninstallControls()
            {
              base.UninstallControls();
            }

      // This property returns an instance of the module.
      public static AddinModule CurrentInstance
      {
        get 
        {
          // The as cast yields null when the current module instance is not this class.
          return AddinExpress.MSO.ADXAddinModule.CurrentInstance as _ExcelCollection.AddinModule;
        }
      }
      // Use the ExcelApp property to get access to the running Excel application
      public Excel._Application ExcelApp
      {
        get 
        {
          // Null when the host application is not an Excel application object.
          return this.HostApplication as Excel._Application;
        }
      }
      
      /// <summary>
      /// Builds the Options entry points: a large ribbon button in a Tools group appended to the
      /// shared tab, an icon-only toolbar button and a captioned popup item, all leading to
      /// OptionsButtonClick.
      /// </summary>
      private void InitializeOptionsButton()
      {
        this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
        //
        // adxRibbonButtonOptions
        //
        this.adxRibbonButtonOptions = new AddinExpress.MSO.ADXRibbonButton(this.components);
        this.adxRibbonButtonOptions.Caption = "Options";
        this.adxRibbonButtonOptions.Id = "adxRibbonButton_7005c960dc5f425d8170a09ae7d99fac";
        this.adxRibbonButtonOptions.Image = 0;
        this.adxRibbonButtonOptions.ImageList = this.imageList32;
        this.adxRibbonButtonOptions.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonButtonOptions.Ribbons = ((AddinExpress.MSO.ADXRibbons)(524288));
        this.adxRibbonButtonOptions.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
        this.adxRibbonButtonOptions.ScreenTip = "Options";
        this.adxRibbonButtonOptions.SuperTip = "Use the Options button to turn the add-ins on or off";
        this.adxRibbonButtonOptions.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonOptions_OnClick);

        //
        // adxRibbonGroup1
        //
        this.adxRibbonGroup1.Caption = "Tools";
        this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonOptions);
        this.adxRibbonGroup1.Id = "adxRibbonGroup_bdfb9d35ceda49de9f538168a303c153";
        this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.adxRibbonGroup1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(524288));

        //
        // colRibbonTab
        //
        this.colRibbonTab.Controls.Add(this.adxRibbonGroup1);

        //
        // adxCmdBarBtn
        //
        this.adxCmdBarBtn = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.adxCmdBarBtn.Caption = "Options";
        // ProcessAddinsControls skips this tag, and the popup item's tag below, so the Options
        // items are never hidden by the on/off map.
        this.adxCmdBarBtn.ControlTag = "IXNENEX.ADDINS.COLLECTION.OPTIONS-BUTTON";
        this.adxCmdBarBtn.Image = 0;
        this.adxCmdBarBtn.ImageList = this.imageList16;
        this.adxCmdBarBtn.ImageTransparentColor = System.Drawing.Color.Fuchsia;
        this.adxCmdBarBtn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
        this.adxCmdBarBtn.UpdateCounter = 11;
        this.adxCmdBarBtn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCmdBarBtn_Click);
        this.colCommandBar.Controls.Add(this.adxCmdBarBtn);

        ////
        //// adxCmdBarBtn1
        ////
        this.adxCmdBarBtn1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.adxCmdBarBtn1.Caption = "Options";
        this.adxCmdBarBtn1.ControlTag = "IXNENEX.ADDINS.COLLECTION.OPTIONS-BUTTON1";
        this.adxCmdBarBtn1.Image = 0;
        this.adxCmdBarBtn1.ImageList = this.imageList16;
        this.adxCmdBarBtn1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
        this.adxCmdBarBtn1.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
        this.adxCmdBarBtn1.UpdateCounter = 11;
        this.adxCmdBarBtn1.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCmdBarBtn_Click);
        this.adxIxneNexPopup.Controls.Add(this.adxCmdBarBtn1);

      }

      private void AddinModule_AddinInitialize(object sender, System.EventArgs e)
      {
        // Set HostApplication, HostVersion and HostType for all modules
        for (int i = 0; i < _modules.Count; i++)
        {
          // Copies host state into each child through private fields found by name on the child
          // type or its direct base type; a field found on neither is left unset without error.
          FieldInfo hostAppInfo = (_modules[i]).GetType().GetField("applicationObject", BindingFlags.Instance | BindingFlags.NonPublic);          
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("applicationObject", BindingFlags.Instance | BindingFlags.NonPublic);          
          if (hostAppInfo != null)
            hostAppInfo.SetValue(_modules[i], HostApplication);

          hostAppInfo = _modules[i].GetType().GetField("hostVersion", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("hostVersion", BindingFlags.Instance | BindingFlags.NonPublic);          
          if (hostAppInfo != null)
            hostAppInfo.SetValue(_modules[i], HostVersion);

          hostAppInfo = _modules[i].GetType().GetField("applicationType", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("applicationType", BindingFlags.Instance | BindingFlags.NonPublic);          
          if (hostAppInfo != null)
            hostAppInfo.SetValue(_modules[i], HostType);

          hostAppInfo = _modules[i].GetType().GetField("nativeWindow", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("nativeWindow", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo != null)
          {
            // The window value is read from this module through the FieldInfo found on the child's
            // type and then written into the child.
            FieldInfo hostAppInfocopy = _modules[i].GetType().GetField("nativeWindow", BindingFlags.Instance | BindingFlags.NonPublic);
            if (hostAppInfocopy == null)
              hostAppInfocopy = _modules[i].GetType().BaseType.GetField("nativeWindow", BindingFlags.Instance | BindingFlags.NonPublic);
            if (hostAppInfocopy != null)
              hostAppInfo.SetValue(_modules[i], hostAppInfocopy.GetValue(this));
          }

          // The scheme copied here is refreshed by AddinModule_OfficeColorSchemeChanged whenever
          // Office reports a new one.
          hostAppInfo = _modules[i].GetType().GetField("msoColorScheme", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("msoColorScheme", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo != null)
            hostAppInfo.SetValue(_modules[i], OfficeColorScheme);
        }
      }

      private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
      {
        for (int i = 0; i < _modules.Count; i++)
        {
          // Pushes the new scheme into each child's private field so the children use the same
          // scheme as the host.
          FieldInfo hostAppInfo = _modules[i].GetType().GetField("msoColorScheme", BindingFlags.Instance | BindingFlags.NonPublic);
          if (hostAppInfo == null)
            hostAppInfo = _modules[i].GetType().BaseType.GetField("msoColorScheme", BindingFlags.Instance | BindingFlags.NonPublic);
          
          if (hostAppInfo != null)
            hostAppInfo.SetValue(_modules[i], theme);
        }
      }

      /// <summary>
      /// Task panes and keyboard shortcuts default to enabled, and ribbon and command bar
      /// controls default to visible, when their add-in is absent from addinsSettings.
      /// </summary>
      private void ProcessAddinsControls(Dictionary<string, bool> addinsSettings)
      {
        // This local components is this module's own container, which after the merge holds the
        // children's pane items and shortcuts.
        IContainer components = GetContainer();
        for (int j = components.Components.Count - 1; j >= 0; j--)
        {
          // Disable task panes
          if (components.Components[j] is ADXExcelTaskPanesCollectionItem)
          {
            ADXExcelTaskPanesCollectionItem item = components.Components[j] as ADXExcelTaskPanesCollectionItem;
            // The indexer throws KeyNotFoundException when the pane class name was not recorded
            // during the merge; the same holds for shortcut texts below.
            string paneAddin = _TaskPaneIDs[item.TaskPaneClassName];
            // An add-in missing from addinsSettings stays enabled; with settings {A: false}, panes
            // of A are disabled and panes of any unlisted add-in are enabled.
            item.Enabled = !addinsSettings.ContainsKey(paneAddin) || addinsSettings[paneAddin];
          }

          // Disable keyboard shortcuts
          if (components.Components[j] is ADXKeyboardShortcut)
          {
            ADXKeyboardShortcut control = (components.Components[j] as ADXKeyboardShortcut);
            string shortcutAddin = _TaskPaneIDs[control.ShortcutText];
            control.Enabled = !addinsSettings.ContainsKey(shortcutAddin) || addinsSettings[shortcutAddin];
          }
        }

        // Hide ribbon buttons
        object rbControl;
        foreach (KeyValuePair<string, string> Pair in this._ControlIDs)
        {
          // Ribbon controls are located by the Id recorded during the merge; a key resolving to
          // neither a button nor a combo box is left alone.
          rbControl = this.FindRibbonControl(Pair.Key);

          // Hide/show button
          if (rbControl is ADXRibbonButton)
          {
            if (addinsSettings.ContainsKey(Pair.Value))
              (rbControl as ADXRibbonButton).Visible = addinsSettings[Pair.Value];
            else
              (rbControl as ADXRibbonButton).Visible = true;

            // A hidden button is also set to not pressed.
            if (!(rbControl as ADXRibbonButton).Visible)
              (rbControl as ADXRibbonButton).Pressed = false;
          }

          // Hide/show combobox
          if (rbControl is ADXRibbonComboBox)
          {
            if (addinsSettings.ContainsKey(Pair.Value))
              (rbControl as ADXRibbonComboBox).Visible = addinsSettings[Pair.Value];
            else
              (rbControl as ADXRibbonComboBox).Visible = true;
          }
        }

        // Hide command bar controlls
        for (int i = 0; i < this.colCommandBar.Controls.Count; i++)
        {
          // Skip options button
          if (this.colCommandBar.Controls[i] == null || this.colCommandBar.Controls[i].ControlTag == "IXNENEX.ADDINS.COLLECTION.OPTIONS-BUTTON")
            continue;

          // Every toolbar control other than the Options button must have its tag in _ControlIDs,
          // or the indexer throws; unlisted add-ins stay visible.
          string AddinName = this._ControlIDs[this.colCommandBar.Controls[i].ControlTag];
          if (addinsSettings.ContainsKey(AddinName))
            this.colCommandBar.Controls[i].Visible = addinsSettings[AddinName];
          else
            this.colCommandBar.Controls[i].Visible = true;
        }
        
        // Hide popup bar controlls
        for (int i = 0; i < this.adxIxneNexPopup.Controls.Count; i++)
        {
          // Skip options button
          if (this.adxIxneNexPopup.Controls[i] == null || this.adxIxneNexPopup.Controls[i].ControlTag == "IXNENEX.ADDINS.COLLECTION.OPTIONS-BUTTON1")
            continue;

          // Same rule for the popup items: their tags were recorded when MoveCommandBarControls
          // moved them in.
          string AddinName = this._ControlIDs[this.adxIxneNexPopup.Controls[i].ControlTag];
          if (addinsSettings.ContainsKey(AddinName))
            this.adxIxneNexPopup.Controls[i].Visible = addinsSettings[AddinName];
          else
            this.adxIxneNexPopup.Controls[i].Visible = true;
        }

        // Hide empty ribbon groups
        for (int i = 0; i < this.colRibbonTab.Controls.Count; i++)
        {
          if (colRibbonTab.Controls[i] is ADXRibbonGroup)
          {
            // EmptyGroup becomes true as soon as a visible ribbon button is found, and the group
            // is shown only then; a group with only combo boxes or only hidden buttons is hidden.
            bool EmptyGroup = false;
            // Look for a visible button
            AddinExpress.MSO.ADXRibbonGroup group = this.colRibbonTab.Controls[i].AsRibbonGroup;
            for(int j = 0; j < group.Controls.Count; j++)
            {
              if ((group.Controls[j] is ADXRibbonButton) && (group.Controls[j] as ADXRibbonButton).Visible)
              {
                EmptyGroup = true;
                break;
              }
            }
            group.Visible = EmptyGroup;
          }
        }
      }

      private void OptionsButtonClick()
      {
        // The dialog starts from the stored map; on OK the new map is applied to the controls
        // first and then written back through adxReg.
        OptionsDialog options = new OptionsDialog(this.adxReg.AddinsActivity);
        // Hide controls according new dictionary
        if (options.ShowDialog() == DialogResult.OK)
        {
          this.ProcessAddinsControls(options.ListAddins);
          this.adxReg.AddinsActivity = options.ListAddins;
        }
      }

      private void adxRibbonButtonOptions_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
      {
        OptionsButtonClick();
      }

      private void adxCmdBarBtn_Click(object sender)
      {
        OptionsButtonClick();
      }

      private void AddinModule_AddinStartupComplete(object sender, System.EventArgs e)
      {
        // Lets try to use own registry insted of AddinExpress way
        this.adxReg = new adxRegistry(this.RegistryKey);
        
        // Default registry values
        Dictionary<string, bool> DefaultAddinsSettings = new Dictionary<string, bool>();
        // With no stored map, every child is recorded as active and ProcessAddinsControls is not
        // called; otherwise the stored map is applied once at startup.
        if (adxReg.AddinsActivity == null)
        {          
          for (int i = 0; i < _modules.Count; i++)
          {
            // Keys are the children's AddinName values, the same names that _ControlIDs and
            // _TaskPaneIDs map to.
            DefaultAddinsSettings.Add(_modules[i].AddinName, true);
          }
          adxReg.AddinsActivity = DefaultAddinsSettings;          
        }
        else
        {          
          this.ProcessAddinsControls(adxReg.AddinsActivity);
        }
      }

      private void AddinModule_OnRibbonBeforeLoad(object sender, AddinExpress.MSO.ADXRibbonBeforeLoadEventArgs e)
      {
      }
      #endregion    
  }
}
