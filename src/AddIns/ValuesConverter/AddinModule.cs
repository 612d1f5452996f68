/*
 * Adds an Excel unit converter to the ribbon, to the classic command bars and to a docked task
 * pane of type ValuesConverterCombo. AddinStartupComplete has to run first: it sets up
 * adxExcelUtils, ActiveTaskPane, Reg and RootCollection, and then fills the measurement, From and
 * To combo boxes. Every other handler reads that state. The ribbon and command-bar combos share
 * the same DimensionClasses data. Each change to a combo is stored through Reg or through the
 * owning XML collection. The Excel sheet and window events keep the pane's address and current
 * value in step with the selection, and they enable the controls only while a worksheet is active.
 * The Convert buttons run DoProcessConvert under ProgressForm, which rewrites each selected cell's
 * Value2 with the converted value.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using AddinExpress.XL;
using AddinExpress.MSO;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Templates;

namespace AddinExpress.AddIns.ValuesConverter
{
	/// <summary>
	///  Add_in_Express Excel add-in module
	/// </summary>
	public partial class AddinModule : AddinExpress.MSO.ADXAddinModule
	{
        /// <summary>
        /// Null when the host is not Excel's _Application, for example while the module is being
        /// registered; every event handler checks this first and returns early.
        /// </summary>
        public Excel._Application ExcelApp
        {
            get
            {
                return HostApplication as Excel._Application;
            }
        }

        /// <summary>
        /// Returns false whenever Activate is false. Otherwise it returns true unless the copy is
        /// not activated and has five or fewer trial days left. In that case the trial form
        /// decides: with 3 days left and no activation, the form is shown and only DialogResult.OK
        /// gives true.
        /// </summary>
        private bool ActivateTaskPane(bool Activate)
        {
            if (Activate == true)
            {
                using (AdxThreadInfo ti = new AdxThreadInfo())
                {
                    if (ti == null)
                        return false;
                    else
                        if (ti.ActivatedVersion == false && ti.TrialDays <= 5)
                        {
                            if (ti.ShowTrialForm() == DialogResult.OK)
                                return true;
                            else
                                return false;
                        }
                        else
                            return true;
                }
            }
            return false;
        } 

        /// <summary>
        /// Keeps the ribbon toggle button and both command-bar buttons showing the same pressed or
        /// released look, since all three open the same pane.
        /// </summary>
        internal void ChangeButtonsState(bool APressed)
        {
            if (APressed == true)
            {
                adxRibbonButton1.Pressed = true;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonDown;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonDown;
            }
            else
            {
                adxRibbonButton1.Pressed = false;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
            }
        }

        /// <summary>
        /// Passes the new selection to the open pane: its address, the Value2 of its top-left cell,
        /// and then a recalculation. Any COM or cast failure is swallowed so that a selection
        /// change never raises an error in Excel.
        /// </summary>
        private void adxExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            if (ExcelApp == null)
                return;
            object ActiveCell = (range as Excel.Range).Cells[1, 1];
            if (ActiveTaskPane.TaskPaneInstance != null)
                if (ActiveTaskPane.TaskPaneInstance is ValuesConverterCombo)
                    try
                    {
                        // The arguments give an absolute row and column, use the user's A1 or R1C1
                        // style, and include the workbook and sheet as an external reference.
                        if (range is Excel.Range)
                            (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).UsedRangeAddress = (range as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
                        (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo)._CurrentValue = ActiveCell.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, ActiveCell, null);
                        (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).RecalculateValues();
                    }
                    catch { }
        }

        /// <summary>
        /// Chart sheets and other non-worksheets disable the controls. For a worksheet, the
        /// selection is read from ExcelApp.Selection because hostObj is the sheet, not a range.
        /// </summary>
        private void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (ExcelApp == null)
                return;
            EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
            if (hostObj is Excel._Worksheet)
            {
                if (ActiveTaskPane.TaskPaneInstance != null)
                    if (ActiveTaskPane.TaskPaneInstance is ValuesConverterCombo)
                        try
                        {
                            Excel.Range SelRange = ExcelApp.Selection as Excel.Range;
                            if (SelRange != null)
                                (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).UsedRangeAddress = SelRange.get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
                            (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo)._CurrentValue = ExcelApp.ActiveCell.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, ExcelApp.ActiveCell, null);
                            (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).RecalculateValues();
                        }
                        catch { }
            }
        }

        /// <summary>
        /// hostObj is the sheet being left, so the check uses whatever sheet is now active instead.
        /// </summary>
        private void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            if (ExcelApp == null)
                return;
            EnableButtons(adxWorksheetUtils.IsWorksheet(ExcelApp.ActiveSheet));
        }

        /// <summary>
        /// Switches the add-in thread's culture to Office's UI language, so number parsing and
        /// sorting such as the ActionNames sort follow Office rather than Windows. The old culture
        /// is kept for restoring at shutdown, and any failure leaves the thread culture unchanged.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            try
            {
                OldCulture = Thread.CurrentThread.CurrentCulture;
                newCulture = new CultureInfo(ExcelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI));
                Thread.CurrentThread.CurrentCulture = newCulture;
                ChangeSkinStyle(OfficeColorScheme);
            }
            catch { }
        }

        /// <summary>
        /// Puts every control back to enabled on unload, so no button is left greyed out by an
        /// earlier EnableButtons(false).
        /// </summary>
        private void AddinModule_AddinFinalize(object sender, EventArgs e)
        {
            EnableButtons(true);
        }

        /// <summary>
        /// Maps the Office colour scheme to a DevExpress skin name so the pane's controls match
        /// Excel's theme.
        /// </summary>
        private void ChangeSkinStyle(OfficeColorScheme theme)
        {
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
        }

        /// <summary>
        /// Only restores the culture if AddinInitialize managed to save it.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (OldCulture != null)
                Thread.CurrentThread.CurrentCulture = OldCulture;
        }



        /// <summary>
        /// On an Excel version that adxExcelUtils does not recognise (evNone), the pressed state is
        /// reset and a warning is shown instead of the pane. Otherwise the license check decides
        /// whether the pane toggles or is hidden.
        /// </summary>
        private void adxRibbonButton1_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evNone)
            {
                adxRibbonButton1.Pressed = false;
                adxRibbonButtonConvert.Pressed = false;
                string s = string.Format("12.2.0");
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to unitconverter.example website to check for updates or email to support@unitconverter.example.", s), "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            bool b = false;
            b = ActivateTaskPane(true);
            if (b)
                ShowPanel();
            else
                if (ActiveTaskPane.TaskPaneInstance != null)
                    ActiveTaskPane.TaskPaneInstance.Hide();
        }

        /// <summary>
        /// Runs only when the per-user registry key can be opened for writing. If "Started" is
        /// missing or 0, the about form and the first-start help page are shown once, and then
        /// Started is set to 1 so later starts skip them.
        /// </summary>
        private void ShowHelpAbout()
        {
            RegistryKey regkey = null;
            try
            {
                regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
            }
            catch
            {
                regkey = null;
            }
            if (regkey != null)
            {
                if (regkey.GetValue("Started") == null || Convert.ToInt32(regkey.GetValue("Started")) == 0)
                {
                    using (AdxThreadInfo ti = new AdxThreadInfo())
                    {
                        ti.ShowAboutForm(true);
                        // The help file is looked for next to the add-in assembly; GetFileName
                        // keeps only a bare file name.
                        adxHtmlHelp.ShowHelp(
                            System.IO.Path.Combine(
                            adxUtils.GetAppDirectory(),
                            System.IO.Path.GetFileName("help_cl.chm")),
                            "/first-start.html");
                        regkey.SetValue("Started", 1, RegistryValueKind.DWord);
                    }
                }
                // Cleared whenever the key exists, even if the first-start screens were already
                // shown on an earlier run.
                Reg.FirstStart = false;
            }
        }

        /// <summary>
        /// Toggles the pane: hides it if it is both active and visible, otherwise shows and focuses
        /// it. Either way the pane is then given the active cell's value and the selection's
        /// address.
        /// </summary>
        private void ShowPanel()
        {
            // xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate cancels the manager's own
            // instance creation, so the pane is made here by calling the non-public CreateTaskPane
            // through reflection.
            if (ActiveTaskPane.TaskPaneInstance == null)
                typeof(ADXExcelTaskPanesCollectionItem).InvokeMember("CreateTaskPane", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, ActiveTaskPane, null);
            if ((ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).Active && (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).Visible)
                (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).Hide();
            else
            {
                ActiveTaskPane.TaskPaneInstance.Show();
                ActiveTaskPane.TaskPaneInstance.Activate();
            }
            if (ActiveTaskPane.TaskPaneInstance != null)
            {
                object ActiveCell = ExcelApp.ActiveCell;
                if (ActiveCell != null)
                    if (ActiveTaskPane.TaskPaneInstance is ValuesConverterCombo)
                    {
                        (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo)._CurrentValue = ActiveCell.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, ActiveCell, null);
                        (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).RecalculateValues();
                        object SelRange = ExcelApp.Selection;
                        if (SelRange != null)
                            if (SelRange is Excel.Range)
                                (ActiveTaskPane.TaskPaneInstance as ValuesConverterCombo).UsedRangeAddress = (SelRange as Excel.Range).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, true);
                    }
            }
        }

        /// <summary>
        /// Does nothing when Excel was started without the user in control (UserControl is false).
        /// In that case ActiveTaskPane, Reg and RootCollection all stay null.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (ExcelApp.UserControl == false)
                return;
            // Must come before the appVersion checks here and in every click handler, which read
            // adxExcelUtils.Application.
            adxExcelUtils.Initialize(ExcelApp);
            ActiveTaskPane = adxExcelTaskPanesCollectionItem3;

            // Reg must exist before ShowHelpAbout, BuildRibbonConverter and the PanelVisible check
            // below, which all read or write it.
            Reg = new adxRegistry(RegistryKey);

            // On an unrecognised version, the unsupported-version warning appears only on the
            // first start. It uses the same "Started" flag as ShowHelpAbout, so it appears once
            // per user.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evNone)
            {
                adxRibbonButton1.Pressed = false;
                adxRibbonButtonConvert.Pressed = false;
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;

                RegistryKey regkey = null;
                try
                {
                    regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Add-in Express\\Excel Add-ins Collection", true);
                }
                catch
                {
                    regkey = null;
                }

                if (regkey != null)
                {
                    if (regkey.GetValue("Started") == null || Convert.ToInt32(regkey.GetValue("Started")) == 0)
                    {
                        string s = string.Format("12.2.0");
                        DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to unitconverter.example website to check for updates or email to support@unitconverter.example.", s), "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        regkey.SetValue("Started", 1, RegistryValueKind.DWord);
                    }
                    Reg.FirstStart = false;
                }
            }
            else
            {
                ShowHelpAbout();
                // RootCollection has to be built before BuildRibbonConverter, which fills the
                // combo boxes from it.
                RootCollection = new DimensionClasses();
                BuildRibbonConverter();
                // Reopens the pane if Reg records it as visible, and then applies the same license
                // check as ActivateTaskPane. The pane is shut again, and all three buttons
                // released, if the trial form is not accepted.
                if (CurrentInstance.Reg.PanelVisible == true)
                {
                    ShowPanel();
                    if (ActiveTaskPane.TaskPaneInstance != null)
                        using (AdxThreadInfo ti = new AdxThreadInfo())
                        {
                            if (ti == null)
                            {
                                ActiveTaskPane.TaskPaneInstance.Hide();
                                adxRibbonButton1.Pressed = false;
                                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                            }
                            else
                                if (ti.RegisteredVersion == false && ti.ActivatedVersion == false && ti.TrialDays <= 5 && ActiveTaskPane.TaskPaneInstance.Visible)
                                    if (ti.ShowTrialForm() != DialogResult.OK)
                                    {
                                        ActiveTaskPane.TaskPaneInstance.Hide();
                                        adxRibbonButton1.Pressed = false;
                                        adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                                        adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                                    } 
                        }
                }
            }
        }

        /// <summary>
        /// Cancels every instance the task-pane manager would create by itself; ShowPanel is the
        /// only place an instance is made.
        /// </summary>
        private void xlTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Wired to both adxCommandBarButton1 and adxCommandBarButton2, which is why both states
        /// are reset on an unsupported version.
        /// </summary>
        private void adxCommandBarButton1_Click(object sender)
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evNone)
            {
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                string s = string.Format("12.2.0");
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to unitconverter.example website to check for updates or email to support@unitconverter.example.", s), "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            bool b = false;
            b = ActivateTaskPane(true);
            if (b)
                ShowPanel();
            else
                if (ActiveTaskPane.TaskPaneInstance != null)
                    ActiveTaskPane.TaskPaneInstance.Hide();
        }

        /// <summary>
        /// Disabling also releases the toggle buttons and hides the pane so it is not left open
        /// over a chart sheet or an empty window. Controls[0] of the tab's first group and of
        /// adxCommandBar1 are adxRibbonButton1 and adxCommandBarButton1, in the order the designer
        /// adds them.
        /// </summary>
        private void EnableButtons(bool AEnabled)
        {
            if (AEnabled == false)
            {
                adxRibbonTab.Controls[0].AsRibbonGroup.Controls[0].AsRibbonButton.Pressed = false;
                adxCommandBar1.Controls[0].AsButton.State = ADXMsoButtonState.adxMsoButtonUp;
                if (ActiveTaskPane.TaskPaneInstance != null)
                    ActiveTaskPane.TaskPaneInstance.Hide();
            }
            adxRibbonButton1.Enabled = AEnabled;
            adxRibbonButtonConvert.Enabled = AEnabled;
            adxRibbonComboBoxMeasurement.Enabled = AEnabled;
            adxRibbonComboBoxFrom.Enabled = AEnabled;
            adxRibbonComboBoxTo.Enabled = AEnabled;
            adxCommandBarButton1.Enabled = AEnabled;
            adxCommandBarButton2.Enabled = AEnabled;
        }

        /// <summary>
        /// Re-evaluates the controls from the newly active sheet, since switching windows can move
        /// between a worksheet and a chart.
        /// </summary>
        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null)
                return;
            EnableButtons(adxWorksheetUtils.IsWorksheet(ExcelApp.ActiveSheet));
        }

        /// <summary>
        /// When no more than one workbook is open as a window loses focus, the controls are
        /// disabled. The Workbooks COM object is released in finally so that Excel is not kept
        /// alive by a dangling reference.
        /// </summary>
        private void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            if (ExcelApp == null)
                return;
            Excel.Workbooks workbooks = ExcelApp.Workbooks;
            if (workbooks != null)
            {
                try
                {
                    if (workbooks.Count <= 1)
                        EnableButtons(false);
                }
                finally
                {
                    adxUtils.ReleaseComObject(workbooks);
                }
            }
        }

        /// <summary>
        /// Collects the _Type names of every visible unit group inside every visible dimension and
        /// sorts them with the current culture. The same list fills both measurement combos, and
        /// the last saved choice is restored. If nothing was saved, the first sorted name is used;
        /// for example, "Area" comes before "Length".
        /// </summary>
        internal void BuildRibbonConverter()
        {
            List<string> ActionNames = new List<string>();
            for (int i = 0; i < RootCollection.Count; i++)
            {
                if (RootCollection[i].DimXml.Visible)
                    for (int j = 0; j < RootCollection[i].DimXml.Collection.Count; j++)
                        if (RootCollection[i].DimXml.Collection[j].Visible)
                            ActionNames.Add(RootCollection[i].DimXml.Collection[j]._Type);
            }
            ActionNames.Sort();
            adxRibbonComboBoxMeasurement.Items.Clear();
            adxCommandBarComboBoxMeashurement.Items.Clear();
            for (int i = 0; i < ActionNames.Count; i++)
            {
                ADXRibbonItem item = new ADXRibbonItem();
                item.Caption = ActionNames[i];
                adxRibbonComboBoxMeasurement.Items.Add(item);
                adxCommandBarComboBoxMeashurement.Items.Add(ActionNames[i]);
            }
            string MeasurementText = Reg.ActiveMeasurement;
            if (MeasurementText == "")
                MeasurementText = ActionNames[0];
            adxRibbonComboBoxMeasurement.Text = MeasurementText;
            adxCommandBarComboBoxMeashurement.Text = MeasurementText;
            // CommonMeasurementChange already builds the From and To lists and stores the choice.
            // The following BuildTree repeats that build using the ribbon combo's text.
            CommonMeasurementChange(MeasurementText);
            BuildTree(adxRibbonComboBoxMeasurement.Text);
        }

        /// <summary>
        /// Fills the From and To combos of both UIs with the same captions, walking the units from
        /// last to first. A unit with a _System gets it appended between the class delimiters. The
        /// stored _ConvertFromUnit and _ConvertToUnit are restored only if that name still resolves
        /// to a unit; otherwise the ribbon combo is cleared.
        /// </summary>
        private void BuildTree(string ADimensionName)
        {
            DimensionUnits Current = RootCollection.GetUnitsByName(ADimensionName);
            ADXRibbonItem item = null;
            if (Current == null)
                return;
            adxRibbonComboBoxFrom.Items.Clear();
            adxCommandBarComboBoxFrom.Items.Clear();
            for (int i = Current.Count - 1; i >= 0; i--)
            {
                item = new ADXRibbonItem();
                if (Current[i]._System != "")
                    item.Caption = Current[i]._Name + Consts.classDelimiterStart + Current[i]._System + Consts.classDelimiterEnd;
                else
                    item.Caption = Current[i]._Name;
                adxRibbonComboBoxFrom.Items.Add(item);
                adxCommandBarComboBoxFrom.Items.Add(item.Caption);
            }
            adxRibbonComboBoxTo.Items.Clear();
            adxCommandBarComboBoxTo.Items.Clear();
            for (int i = Current.Count - 1; i >= 0; i--)
            {
                item = new ADXRibbonItem();
                if (Current[i]._System != "")
                    item.Caption = Current[i]._Name + Consts.classDelimiterStart + Current[i]._System + Consts.classDelimiterEnd;
                else
                    item.Caption = Current[i]._Name;
                adxRibbonComboBoxTo.Items.Add(item);
                adxCommandBarComboBoxTo.Items.Add(item.Caption);
            }
            DimensionUnit ConvertFrom = Current.GetUnitByName(Current._ConvertFromUnit);
            if (ConvertFrom != null)
            {
                adxRibbonComboBoxFrom.Text = Current._ConvertFromUnit;
                adxCommandBarComboBoxFrom.Text = Current._ConvertFromUnit;
            }
            else
                adxRibbonComboBoxFrom.Text = "";
            DimensionUnit ConvertTo = Current.GetUnitByName(Current._ConvertToUnit);
            if (ConvertTo != null)
            {
                adxRibbonComboBoxTo.Text = Current._ConvertToUnit;
                adxCommandBarComboBoxTo.Text = Current._ConvertToUnit;
            }
            else
                adxRibbonComboBoxTo.Text = "";
        }

        /// <summary>
        /// Shared by the ribbon and command-bar measurement combos. It persists the choice so that
        /// BuildRibbonConverter restores it on the next start.
        /// </summary>
        private void CommonMeasurementChange(string MeasurementText)
        {
            BuildTree(MeasurementText);
            Reg.ActiveMeasurement = MeasurementText;
        }

        private void adxRibbonComboBoxMeasurement_OnChange(object sender, IRibbonControl Control, string text)
        {
            CommonMeasurementChange(text);
        }

        private void adxCommandBarComboBoxMeashurement_Change(object sender)
        {
            CommonMeasurementChange(adxCommandBarComboBoxMeashurement.Text);
        }


        /// <summary>
        /// Stores the From unit on the chosen dimension and saves its XML owner straight away, so
        /// each selection change is written out. An unknown dimension name is ignored.
        /// </summary>
        private void ComboBoxFromChange(string MeasurementText, string text)
        {
            DimensionUnits Current = RootCollection.GetUnitsByName(MeasurementText);
            if (Current != null)
            {
                Current._ConvertFromUnit = text;
                Current._XmlOwner.SaveCollection();
            }
        }

        private void adxCommandBarComboBoxFrom_Change(object sender)
        {
            ComboBoxFromChange(adxCommandBarComboBoxMeashurement.Text, adxCommandBarComboBoxFrom.Text);
        }

        private void adxRibbonComboBoxFrom_OnChange(object sender, IRibbonControl Control, string text)
        {
            ComboBoxFromChange(adxRibbonComboBoxMeasurement.Text, text);
        }

        /// <summary>
        /// Mirrors ComboBoxFromChange for the target unit and saves immediately in the same way.
        /// </summary>
        private void ComboBoxToChange(string MeasurementText, string text)
        {
            DimensionUnits Current = RootCollection.GetUnitsByName(MeasurementText);
            if (Current != null)
            {
                Current._ConvertToUnit = text;
                Current._XmlOwner.SaveCollection();
            }
        }

        private void adxCommandBarComboBoxTo_Change(object sender)
        {
            ComboBoxToChange(adxCommandBarComboBoxMeashurement.Text, adxCommandBarComboBoxTo.Text);
        }

        private void adxRibbonComboBoxTo_OnChange(object sender, IRibbonControl Control, string text)
        {
            ComboBoxToChange(adxRibbonComboBoxMeasurement.Text, text);
        }

        /// <summary>
        /// Returns ANewValue unchanged when either unit is blank, or when the dimension or the
        /// target unit cannot be found. Otherwise the target unit converts from the unit named by
        /// FromText.
        /// </summary>
        public object RecalculateValue(object ANewValue, string MeasurementText, string FromText, string ToText)
        {
            if (FromText == "" || ToText == "")
                return ANewValue;
            DimensionUnits Current = RootCollection.GetUnitsByName(MeasurementText);
            if (Current != null)
            {
                DimensionUnit Current1 = Current.GetUnitByName(ToText);
                if (Current1 != null)
                    return Current1.ConvertFrom(ANewValue, FromText);
            }
            return ANewValue;
        }

        /// <summary>
        /// Converts the cells of every area in place, going through each area column by column and
        /// row by row from 1. For A1:B3 that order is A1, A2, A3, B1, B2, B3. Cancellation is
        /// checked at every level so the progress dialog can stop the work between cells.
        /// </summary>
        private void ConvertRange(Excel.Range ARange, ProgressValueArgs ex)
        {
            try
            {
                // Setting Interactive throws while a cell is in edit mode, so switching it off and
                // straight back on serves as a test before any cell is touched.
                ExcelApp.Interactive = false;
                ExcelApp.Interactive = true;
            }
            catch
            {
                MessageBox.Show("A cell is being edited in Excel. Please finish editing and run Measurement Units Converter for Excel.");
                return;
            }
            // A Boolean true in DataObj selects the ribbon combos; anything else selects the
            // command-bar combos.
            bool Custom = false;
            if (ex.DataObj is Boolean)
                Custom = Convert.ToBoolean(ex.DataObj);
            using (AdxThreadInfo ti = new AdxThreadInfo())
            {
                if (ti != null)
                    if (ti.RegisteredVersion == true && ti.ActivatedVersion == true || ti.TrialDays > 0)
                    {
                        int nArea = adxRangeUtils.RangeAreasCount(ARange);
                        for (int i = 1; i <= nArea; i++)
                        {
                            if (ex.Cancel)
                                break;
                            Excel.Range ThisArea = ARange.Areas[i];
                            int nCol = adxRangeUtils.ColumnsCount(ThisArea);
                            int nRow = adxRangeUtils.RowsCount(ThisArea);
                            for (int mCol = 1; mCol <= nCol; mCol++)
                            {
                                if (ex.Cancel)
                                    break;
                                for (int mRow = 1; mRow <= nRow; mRow++)
                                {
                                    if (ex.Cancel)
                                        break;
                                    object Cell = ThisArea.Cells[mRow, mCol];
                                    object Item;
                                    try
                                    {
                                        Item = Cell.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, Cell, new object[] { });
                                    }
                                    catch
                                    {
                                        adxUtils.ReleaseComObject(Cell);
                                        // A cell whose Value2 cannot be read ends this column's
                                        // row loop; the next column still runs.
                                        break;
                                    }
                                    // A value that RecalculateValue cannot convert, or a missing
                                    // unit choice, comes back unchanged and is not written back, so
                                    // a formula in that cell stays.
                                    object ret = Item;
                                    if (Custom == false)
                                        ret = RecalculateValue(Item, adxCommandBarComboBoxMeashurement.Text, adxCommandBarComboBoxFrom.Text, adxCommandBarComboBoxTo.Text);
                                    else
                                        ret = RecalculateValue(Item, adxRibbonComboBoxMeasurement.Text, adxRibbonComboBoxFrom.Text, adxRibbonComboBoxTo.Text);
                                    if (!Equals(ret, Item))
                                        Cell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, Cell, new object[] { ret });
                                    // Each cell's COM reference is released inside the loop, so
                                    // large ranges do not pile up unreleased references.
                                    adxUtils.ReleaseComObject(Cell);
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Runs on ProgressForm's worker. It converts the range that adxRangeUtils.GetUsedDataRange
        /// returns for the selection, not the raw selection, and anything that is not a range is
        /// skipped.
        /// </summary>
        private void DoProcessConvert (ProgressValueArgs ex)
        {
            if (ExcelApp.Selection is Excel.Range)            
            {
                ConvertRange(adxRangeUtils.GetUsedDataRange(ExcelApp.Selection as Excel.Range), ex);
            }
        }

        private void adxCommandBarButtonConvert_Click(object sender)
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evNone)
            {
                adxCommandBarButton1.State = ADXMsoButtonState.adxMsoButtonUp;
                adxCommandBarButton2.State = ADXMsoButtonState.adxMsoButtonUp;
                string s = string.Format("12.2.0");
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to unitconverter.example website to check for updates or email to support@unitconverter.example.", s), "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            if (ExcelApp.Selection is Excel.Range)            
            {
                // The second argument is true only for more than 5000 cells; for example, A1:J600
                // is 6000 cells. The command-bar path passes false as the third argument, while
                // the ribbon path passes true.
                ProgressForm.DialogExecuteThread(new ProgressMethod(DoProcessConvert), (adxRangeUtils.CellsCount(ExcelApp.Selection as Excel.Range) > 5000), false);
            }
        }

        /// <summary>
        /// Before converting, runs the same license prompt as opening the pane, then converts using
        /// the ribbon combos' units.
        /// </summary>
        private void adxRibbonButtonConvert_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.evNone)
            {
                adxRibbonButton1.Pressed = false;
                adxRibbonButtonConvert.Pressed = false;
                string s = string.Format("12.2.0");
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to unitconverter.example website to check for updates or email to support@unitconverter.example.", s), "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            if (ExcelApp.Selection is Excel.Range)            
            {
                ActivateTaskPane(true);
                ProgressForm.DialogExecuteThread(new ProgressMethod(DoProcessConvert), (adxRangeUtils.CellsCount(ExcelApp.Selection as Excel.Range) > 5000), true);
            }
        }

        private void adxCommandBarComboBox3_Change(object sender)
        {

        }

        /// <summary>
        /// Keeps the DevExpress skin in step when the user changes Office's colour scheme while
        /// Excel is running.
        /// </summary>
        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            ChangeSkinStyle(theme);
        }

    }
}
