/*
 * Task pane for an Excel add-in that cleans text in a chosen worksheet range. Four groups of check
 * boxes each build an array of DataManagerOperation objects, and the matching Run button hands
 * that array to the shared DataManager through DoRun, which suspends Excel's screen updating,
 * events, interactivity and recalculation while it runs. The target address lives in
 * edSecondRange, filled from the add-in's used range or from Excel's range-picking InputBox opened
 * under the edit. Every option handler calls SaveSettings, which stays idle until LoadSettings has
 * started and while it is running. Run buttons are switched by UpdateControls,
 * DisableIfNoCheckBoxex, the licence check in ValidatePane and the cell-edit events, which save
 * and restore their states.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Templates;
using AddinExpress.Addins.Common.Windows;
using System.Drawing;
using AddinExpress.Addins.Common.XL;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using System.IO;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.xlDataManager {
  public partial class DataManagerPane : AddinExpress.XL.ADXExcelTaskPane {
    private System.ComponentModel.IContainer components;
    private AddinExpress.AddIns.Templates.TaskPaneTemplate taskPaneTemplate1;
    /// <summary>
    /// Holds the target range address, without a sheet prefix when set through UsedRangeAddress;
    /// each Run click passes its text to DataManager.CheckConditionBeforeRun.
    /// </summary>
    public DevExpress.XtraEditors.ButtonEdit edSecondRange;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.LabelControl laActionMessage;
    private DevExpress.XtraNavBar.NavBarControl navBarControl1;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
    private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.CheckEdit chRemoveNbsp;
    private DevExpress.XtraEditors.CheckEdit chTrimSpacesBetween;
    private DevExpress.XtraEditors.CheckEdit chTrimTrailingLeadingSpaces;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
    private DevExpress.XtraEditors.PanelControl panelControl3;
    private DevExpress.XtraEditors.LabelControl laChangeCase;
    private DevExpress.XtraEditors.ComboBoxEdit cbCase;
    private DevExpress.XtraEditors.CheckEdit chChangeCaseUpper;
    private DevExpress.XtraEditors.LabelControl laRun1;
    private DevExpress.XtraEditors.SimpleButton btnRun1;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.SimpleButton btnRun2;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.CheckEdit chTextToNumber;
    private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
    private DevExpress.XtraEditors.PanelControl panelControl2;
    private DevExpress.XtraEditors.CheckEdit chRemoveCustomCharacters;
    private DevExpress.XtraEditors.CheckEdit chRemoveLetterCharacters;
    private DevExpress.XtraEditors.CheckEdit chRemoveDigitalCharacters;
    private DevExpress.XtraEditors.CheckEdit chRemoveNonPrintingCharacters;
    private DevExpress.XtraEditors.SimpleButton btnRun3;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
    private DevExpress.XtraEditors.ComboBoxEdit cbCustomCharacters;
    private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
    private DevExpress.XtraEditors.PanelControl panelControl4;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.CheckEdit chChCapitalizeEachCell;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.CheckEdit chChangeCaseProper;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.CheckEdit chChangeCaseLower;
    private DevExpress.XtraEditors.CheckEdit chRemoveSymbolCharacters;
    private DevExpress.XtraEditors.LabelControl labelControl13;
    private DevExpress.XtraEditors.LabelControl labelControl12;
    private DevExpress.XtraEditors.LabelControl labelControl11;
    private DevExpress.XtraEditors.LabelControl labelControl10;
    private DevExpress.XtraEditors.LabelControl labelControl9;
    private DevExpress.XtraEditors.LabelControl labelControl16;
    private DevExpress.XtraEditors.ComboBoxEdit cbCharSet;
    private DevExpress.XtraEditors.ComboBoxEdit cbChar1;
    private DevExpress.XtraEditors.ComboBoxEdit cbChar2;
    private DevExpress.XtraEditors.SimpleButton btnRun4;
    private DevExpress.XtraEditors.LabelControl labelControl15;
    private DevExpress.XtraEditors.CheckEdit chCarriageReturnToSymbol;
    private DevExpress.XtraEditors.LabelControl labelControl14;
    private DevExpress.XtraEditors.CheckEdit chCharSetToSymbol;
    private DevExpress.XtraEditors.LabelControl labelControl17;

    /// <summary>
    /// Minimum pane width in pixels, used by SetWidth and the splitter check; SetWidth resets it to
    /// 355 on every call, so any other value lasts only until the next resize.
    /// </summary>
    static int CalcWidth = 355;
    /// <summary>
    /// Total of CountProcessed() over the operations of the last run; written by the
    /// ProcessBtnRun*_Click methods and read by the matching click handler to build its message.
    /// </summary>
    int CountProcessed;
    /// <summary>
    /// Set by UpdateControls to whether a cell edit was in progress; when true, the after-edit
    /// handler reruns UpdateControls(0) because the button states it restores were saved before
    /// that call.
    /// </summary>
    bool NeedUpdateControlsAfeterCellEdit;

    /// <summary>
    /// True only while LoadSettings is assigning control values; SaveSettings skips while it is
    /// set, so the change events raised by loading do not write half-loaded state back.
    /// </summary>
    internal bool isLoadSettings;
    /// <summary>
    /// Becomes true at the start of the first LoadSettings call; until then SaveSettings does
    /// nothing, which covers events fired during InitializeComponent and the constructor.
    /// </summary>
    internal bool WasLoadSettings;
    /// <summary>
    /// Backing field for IsCellEditing, set only by the Excel cell-edit events.
    /// </summary>
    private bool isCellEditing;

    /// <summary>
    /// Run button Enabled states captured by DisableWhenCellEdit and put back by
    /// RestoreEnableAfterCellEdit.
    /// </summary>
    bool SavedbtnRun1Enabled;
    bool SavedbtnRun2Enabled;
    bool SavedbtnRun3Enabled;
    bool SavedbtnRun4Enabled;

    /// <summary>
    /// Win32 EnableWindow; EnableControl uses it on native handles so the whole pane is blocked
    /// while Excel's modal InputBox is open.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);


    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Address last assigned through UsedRangeAddress, with any sheet prefix removed.
    /// </summary>
    string fUsedRangeAddress = string.Empty;
    public DataManagerPane()
      : base() {
      // Registered first so its skins are available to the controls created by
      // InitializeComponent.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

      this.InitializeComponent();
      // Buttons are enabled first and ValidatePane runs last, so an unactivated copy with no trial
      // days left ends with every Run button and check box disabled.
      UpdateControls(0);
      using (AdxThreadInfo thr = new AdxThreadInfo()) {
        ValidatePane(thr);
      }
    }
    /// <summary>
    /// Excel application taken from the add-in module; the as-cast gives null if the object is not
    /// an Excel _Application.
    /// </summary>
    public Excel._Application ExcelApp {
      get { return this.AddIn.ExcelApp as Microsoft.Office.Interop.Excel._Application; }
    }

    public AddinModule AddIn {
      // The pane reaches its add-in through the static CurrentInstance, so that instance must
      // exist before any handler here runs.
      get { return (AddinModule.CurrentInstance as AddinModule); }
    }

    /// <summary>
    /// Opens the range picker under the edit, selects the chosen range in Excel and writes its
    /// local address back to the edit. The flags pass false for the external-address argument and
    /// ask for auto-expansion when the edit is empty. Any exception, including the protected-sheet
    /// one thrown by ShowRangeSelectDialog, is swallowed here, and the edit text is then left
    /// unchanged because it is assigned only after success.
    /// </summary>
    private void edSecondRange_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
      ButtonEdit edit = sender as ButtonEdit;
      string AddressLocal = edit.Text;
      string Title = string.Empty;
      Excel.XlReferenceStyle refStyle = this.ExcelApp.ReferenceStyle;
      Title = "Select Range";
      bool allowMultipleAreas = false;
      bool SelectCurrentRegion = true;
      Excel.Range rRule = null;
      try {
        if (ShowRangeSelectDialog(ref AddressLocal, edit, Title, allowMultipleAreas, SelectCurrentRegion)) {
          try {
            rRule = adxRangeUtils.RangeByAddressLocal(AddressLocal);
            rRule.Select();
          }
          finally {
            // Release the COM range whether or not Select succeeded, so Excel is not left holding
            // the reference.
            if (rRule != null) adxUtils.ReleaseComObject(rRule);
          }
          edit.Text = AddressLocal;
        }
      }
      catch {
      }
    }

    /// <summary>
    /// Shows Excel's InputBox in range mode under AUnderControl and returns true with ARangeAddress
    /// updated, or false when the user cancels, which InputBox reports as the Boolean False.
    /// AExternalAddress chooses whether the returned address carries workbook and sheet. Any other
    /// return type throws. The pane is disabled for the whole modal call and focus goes back
    /// afterwards to the window that had it before.
    /// </summary>
    internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText,
 bool AExternalAddress, bool ASelectCurrentRegion) {
      bool retBool = true;
      Excel.XlReferenceStyle refStyle = this.ExcelApp.ReferenceStyle;

      // With an empty address and ASelectCurrentRegion set, the dialog is seeded with the current
      // selection grown by AutoExpandRange; any failure here is rethrown as the protected-sheet
      // exception.
      if (ASelectCurrentRegion && ARangeAddress == string.Empty) {
        try {
          ARangeAddress = AutoExpandRange(this.ExcelApp.Selection as Excel.Range).get_AddressLocal(ReferenceStyle: refStyle, External: false);
        }
        catch {
          throw new Exception("You can not use the Cell Cleaner for Microsoft Excel on a protected sheet! \n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.");
        }
      }

      this.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
      adxWindows.RECT rectApp;
      rectApp = new adxWindows.RECT();

      // Dialog X and Y come from the control position, Excel's desktop window and the screen DPI.
      CalcPosition(AUnderControl, ref rectApp);

      // Remember the focused window before disabling the pane so the finally block can refocus it.
      IntPtr oldWindow = adxWindows.GetFocus();
      EnableControl(this, false);
      object retValue = null;
      try {
        retValue = this.AddIn.ExcelApp.InputBox(
         AMessageText,
         "Cell Cleaner for Microsoft Excel",
         ARangeAddress,
         rectApp.Left,   // X position
         rectApp.Top,   // Y position
         System.Type.Missing,
         System.Type.Missing,
         8);  // Range selection
      }
      finally {
        // Re-enabling in finally keeps the pane from staying disabled if InputBox throws.
        EnableControl(this, true);
        this.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
        adxWindows.SetFocus(oldWindow);
      }

      if (retValue is Excel.Range) {
        Excel.Range tempRange = retValue as Excel.Range;
        if (tempRange != null) {
          try {
            // A returned range with no cells gives an empty address but still counts as a
            // selection, so true is returned.
            if (tempRange.Cells.Count == 0) {
              ARangeAddress = "";
            }
            else {
              ARangeAddress = tempRange.get_AddressLocal(Type.Missing, Type.Missing, refStyle, AExternalAddress, Type.Missing);
            }
          }
          finally {
            if (tempRange != null) adxUtils.ReleaseComObject(tempRange);
          }
        }
      }
      else if (retValue is bool && !(bool)retValue) {
        retBool = false;
      }
      else {
        // In range mode InputBox yields a Range or False; anything else aborts with an exception
        // instead of returning true with an old address.
        throw new Exception("Application.InputBox has returned value of unexpected type.");
      }
      return retBool;
    }
    /// <summary>
    /// Grows a selection into the data block it belongs to. Inside a table (ListObject) it returns
    /// the table's data body, or the selection's first cell when the table has no rows; the
    /// ListObject, ListRows and Count members are read by late-bound reflection calls. Outside a
    /// table it expands the range and trims it to the used data, falling back to the original range
    /// when that yields null.
    /// </summary>
    public Excel.Range AutoExpandRange(Excel.Range ARange) {
      Excel.Range retRange = null;
      if (adxRangeUtils.HasListObject(ARange)) {
        var listObject = ARange.GetType().InvokeMember("ListObject", BindingFlags.GetProperty,
          null, ARange, null);
        object listRows = listObject.GetType().InvokeMember("ListRows", BindingFlags.GetProperty, null, listObject, null);
        var count = (int)listRows.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, listRows, null);
        if (count > 0) {
          retRange = listObject.GetType().InvokeMember("DataBodyRange", BindingFlags.GetProperty, null, listObject, null) as Excel.Range;
        }
        else {
          retRange = ARange.Cells[1, 1] as Excel.Range;
        }
      }
      else {
        retRange = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange));
        if (retRange == null) {
          retRange = ARange;
        }
      }
      return retRange;
    }

    /// <summary>
    /// Fills R.Left and R.Top with InputBox coordinates. R starts as the window rectangle of the
    /// XLDESK child found under the pane handle, when there is one, and the offsets are divided by
    /// the whole-number pixels-per-point ratio. LOGPIXELS / 72 is integer division: 96 DPI gives 1
    /// and 144 DPI gives 2, so at 144 DPI an offset of 300 pixels becomes 150. Top adds the control
    /// height plus 5 so the dialog opens just below the control.
    /// </summary>
    internal void CalcPosition(System.Windows.Forms.Control Ctrl, ref adxWindows.RECT R) {
      R.Left = 0;
      R.Right = 0;
      float ScaleDY = 0;
      float ScaleDX = 0;
      IntPtr hWndDeskTop = adxWindows.FindWindowEx(this.Handle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
      if (hWndDeskTop != IntPtr.Zero) {
        adxWindows.GetWindowRect(hWndDeskTop, ref R);
      }

      // Screen device context for the DPI queries, released in finally.
      IntPtr hdc = adxWindows.GetDC(IntPtr.Zero);
      try {
        ScaleDY = adxWindows.GetDeviceCaps(hdc, adxWindows.DeviceCap.LOGPIXELSY) / 72;
        ScaleDX = adxWindows.GetDeviceCaps(hdc, adxWindows.DeviceCap.LOGPIXELSX) / 72;
      }
      finally {
        adxWindows.ReleaseDC(IntPtr.Zero, hdc);
      }
      R.Left = ((Ctrl.ClientRectangle.X - R.Left) / (int)ScaleDX);
      R.Top = ((Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) / (int)ScaleDY);
    }

    /// <summary>
    /// Recursively enables or disables the native window of the control and of every descendant.
    /// Controls without a created handle are skipped, but their children are still visited.
    /// </summary>
    internal void EnableControl(Control control, bool enabled) {
      if (control.IsHandleCreated)
        EnableWindow(control.Handle, enabled);

      if (control.Controls.Count > 0) {
        foreach (Control child in control.Controls)
          EnableControl(child, enabled);
      }
    }

    /// <summary>
    /// Counts the checked space options. It sizes the array in ProcessBtnRun1_Click and must test
    /// the same conditions, or that array gets null slots or runs out of room.
    /// </summary>
    int Group1OperationsCount {
      get {

        int opcount = 0;
        if (chTrimTrailingLeadingSpaces.Checked) opcount++;
        if (chTrimSpacesBetween.Checked) opcount++;
        if (chRemoveNbsp.Checked) {
          opcount++;
        }
        return opcount;
      }
    }

    /// <summary>
    /// Counts the checked case options; sizes ProcessBtnRun2_Click's array, so its conditions must
    /// match that method's.
    /// </summary>
    int Group2OperationsCount {
      get {

        int opcount = 0;
        if (chChangeCaseUpper.Checked) opcount++;
        if (chChangeCaseLower.Checked) opcount++;
        if (chChangeCaseProper.Checked) opcount++;
        if (chChCapitalizeEachCell.Checked) opcount++;
        return opcount;
      }
    }

    /// <summary>
    /// Custom-character removal counts only when its text is non-empty, as in ProcessBtnRun3_Click.
    /// Example: non-printing and custom checked with an empty custom box gives 1.
    /// </summary>
    int Group3OperationsCount {
      get {

        int opcount = 0;
        if (chRemoveNonPrintingCharacters.Checked) opcount++;
        if (chRemoveDigitalCharacters.Checked) opcount++;
        if (chRemoveLetterCharacters.Checked) opcount++;
        if (chRemoveSymbolCharacters.Checked) opcount++;
        if (chRemoveCustomCharacters.Checked && cbCustomCharacters.Text.Length > 0) opcount++;
        return opcount;
      }
    }

    /// <summary>
    /// Character-set replacement counts only when both cbCharSet and cbChar1 have text;
    /// carriage-return replacement counts whatever cbChar2 holds, matching ProcessBtnRun4_Click.
    /// </summary>
    int Group4OperationsCount {
      get {

        int opcount = 0;
        if (chTextToNumber.Checked) opcount++;
        if (chCharSetToSymbol.Checked && cbCharSet.Text.Length > 0 && cbChar1.Text.Length > 0) opcount++;
        if (chCarriageReturnToSymbol.Checked) opcount++;
        return opcount;
      }
    }



    /// <summary>
    /// Checks the range in edSecondRange, runs ProcessBtnRun1_Click through ProgressForm with the
    /// second argument true only when DataManager.CellsCount exceeds 500, then reports the
    /// CountProcessed it left, writing "No" instead of 0.
    /// </summary>
    private void btnRun1_Click(object sender, EventArgs e) {

      // Nothing runs and no message appears when CheckConditionBeforeRun returns false for the
      // edit text.
      if (this.DataManager.CheckConditionBeforeRun(edSecondRange.Text)) {
        ProgressForm.DialogExecuteThread(this.ProcessBtnRun1_Click, this.DataManager.CellsCount > 500, null);

        if (CountProcessed > 0)
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} values were trimmed.", CountProcessed), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} values were trimmed.", "No"), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

    }

    /// <summary>
    /// Builds TrimTrailingLeadingSpaces, RemoveIterativeSpaces and RemoveNbsp in that fixed order
    /// for the checked boxes, runs them together through DoRun, then sums their counts. Example:
    /// ends-trim and nbsp checked give the two-slot array [TrimTrailingLeadingSpaces, RemoveNbsp].
    /// </summary>
    private void ProcessBtnRun1_Click(ProgressValueArgs e) {
      DataManagerOperation[] fOperations;
      fOperations = new DataManagerOperation[Group1OperationsCount];
      int i = 0;
      if (chTrimTrailingLeadingSpaces.Checked) {
        fOperations[i] = new TrimTrailingLeadingSpaces(this.DataManager);
        i++;
      }
      if (chTrimSpacesBetween.Checked) {
        fOperations[i] = new RemoveIterativeSpaces(this.DataManager);
        i++;
      }
      if (chRemoveNbsp.Checked) {
        fOperations[i] = new RemoveNbsp(this.DataManager);
        i++;
      }
      DoRun(fOperations, e);

      // Reset before summing so the previous run's total is not carried over.
      CountProcessed = 0;
      for (int j = 0; j < fOperations.Length; j++)
        CountProcessed += fOperations[j].CountProcessed();
    }

    /// <summary>
    /// Same flow as btnRun1_Click for the case operations; the message reports cells processed.
    /// </summary>
    private void btnRun2_Click(object sender, EventArgs e) {

      if (this.DataManager.CheckConditionBeforeRun(edSecondRange.Text)) {
        ProgressForm.DialogExecuteThread(this.ProcessBtnRun2_Click, this.DataManager.CellsCount > 500, null);

        if (CountProcessed > 0)
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} cells were processed.", CountProcessed), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} cells were processed.", "No"), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

    }

    /// <summary>
    /// Each checked case option adds a ChangeCase with its CaseType in the order Upper, Lower,
    /// WordCapital, CellCapital; several may be checked, and DataManager receives them all in one
    /// array.
    /// </summary>
    private void ProcessBtnRun2_Click(ProgressValueArgs e) {
      DataManagerOperation[] fOperations;
      fOperations = new DataManagerOperation[Group2OperationsCount];
      int i = 0;
      if (chChangeCaseUpper.Checked) {
        fOperations[i] = new ChangeCase(this.DataManager, ChangeCase.CaseType.Upper);
        i++;
      }
      if (chChangeCaseLower.Checked) {
        fOperations[i] = new ChangeCase(this.DataManager, ChangeCase.CaseType.Lower);
        i++;
      }
      if (chChangeCaseProper.Checked) {
        fOperations[i] = new ChangeCase(this.DataManager, ChangeCase.CaseType.WordCapital);
        i++;
      }
      if (chChCapitalizeEachCell.Checked) {
        fOperations[i] = new ChangeCase(this.DataManager, ChangeCase.CaseType.CellCapital);
        i++;
      }
      DoRun(fOperations, e);

      CountProcessed = 0;
      for (int j = 0; j < fOperations.Length; j++)
        CountProcessed += fOperations[j].CountProcessed();
    }

    /// <summary>
    /// Before running, custom text not yet in the drop-down list is pushed to its front as a recent
    /// entry. When the list already holds more than 10 items the last is dropped first, so from 10
    /// items a new entry gives 11 and each later new entry keeps it at 11.
    /// </summary>
    private void btnRun3_Click(object sender, EventArgs e) {

      if (this.DataManager.CheckConditionBeforeRun(edSecondRange.Text)) {
        if (chRemoveCustomCharacters.Checked && this.cbCustomCharacters.Properties.Items.IndexOf(cbCustomCharacters.Text) == -1) {
          if (this.cbCustomCharacters.Properties.Items.Count > 10) {
            this.cbCustomCharacters.Properties.Items.RemoveAt(
              this.cbCustomCharacters.Properties.Items.Count - 1);
          }

          this.cbCustomCharacters.Properties.Items.Insert(0, this.cbCustomCharacters.Text);
        }
        // The list is changed before the run; it is stored on the next SaveSettings call, such as
        // when the pane hides.
        ProgressForm.DialogExecuteThread(this.ProcessBtnRun3_Click, this.DataManager.CellsCount > 500, null);

        if (CountProcessed > 0)
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} values were removed.", CountProcessed), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} values were removed.", "No"), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

    }

    /// <summary>
    /// Operation order is non-printing, digits, letters, symbols, then custom characters, with the
    /// custom one given the combo text as typed.
    /// </summary>
    private void ProcessBtnRun3_Click(ProgressValueArgs e) {
      DataManagerOperation[] fOperations;
      fOperations = new DataManagerOperation[Group3OperationsCount];
      int i = 0;
      if (chRemoveNonPrintingCharacters.Checked) {
        fOperations[i] = new RemoveNonPrintingCharacters(this.DataManager);
        i++;
      }
      if (chRemoveDigitalCharacters.Checked) {
        fOperations[i] = new RemoveDigitalCharacters(this.DataManager);
        i++;
      }
      if (chRemoveLetterCharacters.Checked) {
        fOperations[i] = new RemoveLetterCharacters(this.DataManager);
        i++;
      }
      if (chRemoveSymbolCharacters.Checked) {
        fOperations[i] = new RemoveSymbolCharacters(this.DataManager);
        i++;
      }
      if (chRemoveCustomCharacters.Checked && cbCustomCharacters.Text.Length > 0) {
        fOperations[i] = new RemoveCustomCharacters(this.DataManager, cbCustomCharacters.Text);
        i++;
      }
      DoRun(fOperations, e);

      CountProcessed = 0;
      for (int j = 0; j < fOperations.Length; j++)
        CountProcessed += fOperations[j].CountProcessed();
    }

    /// <summary>
    /// Applies the recent-entry rule of btnRun3_Click to cbCharSet and cbChar1 when character-set
    /// replacement is checked, and to cbChar2 when carriage-return replacement is checked, then
    /// runs ProcessBtnRun4_Click and reports the count.
    /// </summary>
    private void btnRun4_Click(object sender, EventArgs e) {

      if (this.DataManager.CheckConditionBeforeRun(edSecondRange.Text)) {
        if (chCharSetToSymbol.Checked) {
          if (this.cbCharSet.Properties.Items.IndexOf(cbCharSet.Text) == -1) {
            if (this.cbCharSet.Properties.Items.Count > 10) {
              this.cbCharSet.Properties.Items.RemoveAt(
                this.cbCharSet.Properties.Items.Count - 1);
            }
            this.cbCharSet.Properties.Items.Insert(0, this.cbCharSet.Text);
          }
          if (this.cbChar1.Properties.Items.IndexOf(cbChar1.Text) == -1) {
            if (this.cbChar1.Properties.Items.Count > 10) {
              this.cbChar1.Properties.Items.RemoveAt(
                this.cbChar1.Properties.Items.Count - 1);
            }
            this.cbChar1.Properties.Items.Insert(0, this.cbChar1.Text);
          }
        }
        if (chCarriageReturnToSymbol.Checked && this.cbChar2.Properties.Items.IndexOf(cbChar2.Text) == -1) {
          if (this.cbChar2.Properties.Items.Count > 10) {
            this.cbChar2.Properties.Items.RemoveAt(
              this.cbChar2.Properties.Items.Count - 1);
          }
          this.cbChar2.Properties.Items.Insert(0, this.cbChar2.Text);
        }

        ProgressForm.DialogExecuteThread(this.ProcessBtnRun4_Click, this.DataManager.CellsCount > 500, null);

        if (CountProcessed > 0)
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} cells were processed.", CountProcessed), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0} cells were processed.", "No"), "Cell Cleaner for Excel",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

    }

    /// <summary>
    /// Builds up to three operations: TextToNumber with the decimal separator of AddIn.newCulture,
    /// CharSetToSymbol with the set from cbCharSet and the replacement from cbChar1, and
    /// CarriageReturnToSymbol with cbChar2's text, which may be empty.
    /// </summary>
    private void ProcessBtnRun4_Click(ProgressValueArgs e) {

      DataManagerOperation[] fOperations;
      fOperations = new DataManagerOperation[Group4OperationsCount];
      int i = 0;
      if (chTextToNumber.Checked) {
        fOperations[i] = new TextToNumber(this.DataManager, AddIn.newCulture.NumberFormat.NumberDecimalSeparator);
        i++;
      }
      if (chCharSetToSymbol.Checked && cbCharSet.Text.Length > 0 && cbChar1.Text.Length > 0) {
        fOperations[i] = new CharSetToSymbol(this.DataManager, cbCharSet.Text, cbChar1.Text);
        i++;
      }
      if (chCarriageReturnToSymbol.Checked) {
        fOperations[i] = new CarriageReturnToSymbol(this.DataManager, cbChar2.Text);
        i++;
      }
      DoRun(fOperations, e);

      CountProcessed = 0;
      for (int j = 0; j < fOperations.Length; j++)
        CountProcessed += fOperations[j].CountProcessed();
    }


    /// <summary>
    /// Runs one group's operations in a single DataManager.ProcessData call while Excel shows wait
    /// cursors and has screen updating, user interaction and events off and calculation manual. The
    /// finally block restores calculation, screen updating, cursor and events to their saved values
    /// even if processing throws. Interactive is not restored from oldInteractive; it is switched
    /// back on whenever Excel reports it off.
    /// </summary>
    private void DoRun(DataManagerOperation[] Operations, ProgressValueArgs e) {
      laActionMessage.Text = "To stop processing, click 'Stop'.";
      Cursor.Current = Cursors.WaitCursor;
      this.ExcelApp.Cursor = Excel.XlMousePointer.xlWait;
      bool oldScreenUpdating = this.ExcelApp.ScreenUpdating;
      this.ExcelApp.ScreenUpdating = false;
      bool oldInteractive = this.ExcelApp.Interactive;
      this.ExcelApp.Interactive = false;
      bool oldEnableEvents = this.ExcelApp.EnableEvents;
      this.ExcelApp.EnableEvents = false;
      Excel.XlCalculation oldCalculation = this.ExcelApp.Calculation;
      // Manual calculation keeps formulas from recalculating on each cell write during the run.
      this.ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
      try {
        this.DataManager.ProcessData(e, Operations);
      }
      finally {
        Cursor.Current = Cursors.Default;
        laActionMessage.Text = "To start processing, click 'Run'.";
        this.ExcelApp.Calculation = oldCalculation;
        this.ExcelApp.ScreenUpdating = oldScreenUpdating;
        this.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
        this.ExcelApp.EnableEvents = oldEnableEvents;
        if (!this.ExcelApp.Interactive) this.ExcelApp.Interactive = true;
      }
    }

    /// <summary>
    /// Shared processing engine held by the add-in module; the Run handlers and DoRun all use this
    /// same instance.
    /// </summary>
    internal DataManager DataManager {
      get { return AddIn.DataManager; }
    }

    /// <summary>
    /// Applies the Office colour scheme skin, fills cbCase's fixed choices, hides the options
    /// button and loads saved settings last; the change events that loading raises then find
    /// isLoadSettings set and save nothing.
    /// </summary>
    private void DataManagerPane_Load(object sender, EventArgs e) {
      this.AddIn.ChangeSkinStyle(AddinModule.CurrentInstance.OfficeColorScheme);
      cbCase.Properties.Items.Clear();
      cbCase.Properties.Items.AddRange(
        new string[] { "UPPERCASE", "lowercase", "Capitalize each cell", "Capitalize Each Word", "tOGGLE cASE" });
      this.taskPaneTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
      this.LoadSettings();
    }

    /// <summary>
    /// Setting stores the address with everything up to the first '!' removed and mirrors it into
    /// edSecondRange. Example: "Sheet1!$A$1:$C$10" becomes "$A$1:$C$10". A '!' at index 0 stays,
    /// because only pos &gt; 0 strips.
    /// </summary>
    internal string UsedRangeAddress {
      get {
        return fUsedRangeAddress;
      }
      set {
        fUsedRangeAddress = value;
        int pos = fUsedRangeAddress.IndexOf('!');
        if (pos > 0) {
          fUsedRangeAddress = fUsedRangeAddress.Remove(0, pos + 1);
        }
        edSecondRange.Text = fUsedRangeAddress;
      }
    }

    /// <summary>
    /// Blocks shrinking the pane below CalcWidth divided by AutoScaleFactor. Example: at a factor
    /// of 1.5 the limit is 355 / 1.5 ≈ 236.7, so dragging a 355-wide pane to 200 is cancelled.
    /// Widening is never cancelled, since Width minus the new width is then not positive.
    /// </summary>
    private void DataManagerPane_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e) {
      Size newSize = e.NewRegionSize;
      if (newSize.Width < CalcWidth / this.AutoScaleFactor.Width) {
        if (this.Width - (e.NewRegionSize.Width) > 0)
          e.Cancel = true;
      }
    }



    private void taskPaneTemplate1_AdxAboutClick(object sender, EventArgs e) {
      using (AdxThreadInfo thr = new AdxThreadInfo()) {
        thr.ShowAboutForm(false);
      }
    }

    /// <summary>
    /// Opens the help file from the add-in's application directory at the how-to topic;
    /// Path.GetFileName keeps only the name part of the literal.
    /// </summary>
    private void taskPaneTemplate1_AdxHelpClick(object sender, EventArgs e) {
      adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")), "./cleaner/howto.html");
    }

    /// <summary>
    /// Starts the string returned by GenerateSupportMail as a process, so the system's handler for
    /// it opens.
    /// </summary>
    private void taskPaneTemplate1_AdxSupportClick(object sender, EventArgs e) {
      using (AdxThreadInfo thr = new AdxThreadInfo()) {
        System.Diagnostics.Process.Start(thr.GenerateSupportMail("Cell Cleaner for Microsoft Excel", false));
      }
    }

    /// <summary>
    /// Runs the activation routine through AppObject.Method2 with the help file path, then
    /// refreshes buttons and licence state so a successful activation takes effect without
    /// reopening the pane.
    /// </summary>
    private void taskPaneTemplate1_AdxActivateClick(object sender, EventArgs e) {
      using (AdxThreadInfo thr = new AdxThreadInfo()) {
        string filename = Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help.chm"));
        thr.AppObject.Method2("Cell Cleaner for Microsoft Excel", filename, "Excel");
        UpdateControls(0);
        ValidatePane(thr);
      }
    }

    private void SetWidth() {
      SetWidth(false);
    }

    /// <summary>
    /// Forces the pane to CalcWidth. When it is already that wide and ResetWidth is true, it steps
    /// one pixel wider and back so a resize still happens; the Activated handler relies on this.
    /// </summary>
    private void SetWidth(bool ResetWidth) {
      CalcWidth = 355;
      if (this.Width == CalcWidth) {
        if (ResetWidth) {
          this.Width = CalcWidth + 1;
          this.Width = CalcWidth;
        }
      } else {
        this.Width = CalcWidth;
      }
    }

    /// <summary>
    /// Applies licence state: the activate button is hidden only when the copy is both registered
    /// and activated; an activated copy gets the add-in's used range in the edit; an unactivated
    /// copy with no trial days left has all four Run buttons and every option check box disabled.
    /// It enables nothing, so callers run UpdateControls before it.
    /// </summary>
    private void ValidatePane(AdxThreadInfo thr) {
      if (thr.RegisteredVersion && thr.ActivatedVersion) {
        taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
      } else {
        taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
      }
      if (thr.ActivatedVersion) {
        UsedRangeAddress = AddIn.UsedRangeAddress;
      }
      if (!thr.ActivatedVersion && thr.TrialDays <= 0) {
        btnRun1.Enabled = false;
        btnRun2.Enabled = false;
        btnRun3.Enabled = false;
        btnRun4.Enabled = false;
        this.chRemoveNbsp.Enabled = false;
        this.chChangeCaseUpper.Enabled = false;
        this.chChangeCaseLower.Enabled = false;
        this.chChangeCaseProper.Enabled = false;
        this.chChCapitalizeEachCell.Enabled = false;
        this.chTextToNumber.Enabled = false;
        this.chCharSetToSymbol.Enabled = false;
        this.chCarriageReturnToSymbol.Enabled = false;
        this.chTrimSpacesBetween.Enabled = false;
        this.chTrimTrailingLeadingSpaces.Enabled = false;
        this.chRemoveNonPrintingCharacters.Enabled = false;
        this.chRemoveDigitalCharacters.Enabled = false;
        this.chRemoveLetterCharacters.Enabled = false;
        this.chRemoveSymbolCharacters.Enabled = false;
        this.chRemoveCustomCharacters.Enabled = false;
      }
    }

    /// <summary>
    /// Refreshes enablement after an option change. value picks whose Run button is turned on, 0
    /// meaning all four and 1 to 4 one group, and that button stays off while a cell is edited;
    /// DisableIfNoCheckBoxex then switches off any group with nothing runnable. Example: ticking
    /// chRemoveNbsp calls UpdateControls(1), enabling btnRun1 and leaving buttons 2 to 4 as they
    /// were unless their groups are empty.
    /// </summary>
    private void UpdateControls(int value) {
      // Each text box is usable only while its check box is on.
      cbCustomCharacters.Enabled = chRemoveCustomCharacters.Checked;

      cbCharSet.Enabled = chCharSetToSymbol.Checked;
      cbChar1.Enabled = chCharSetToSymbol.Checked;
      cbChar2.Enabled = chCarriageReturnToSymbol.Checked;
      // Record whether this call happened during a cell edit so the after-edit handler redoes it.
      NeedUpdateControlsAfeterCellEdit = this.IsCellEditing;
      SetWidth();

      switch (value) {
        case 0:
          this.btnRun1.Enabled = !this.IsCellEditing;
          this.btnRun2.Enabled = !this.IsCellEditing;
          this.btnRun3.Enabled = !this.IsCellEditing;
          this.btnRun4.Enabled = !this.IsCellEditing;
          break;
        case 1:         // Remove spaces
          this.btnRun1.Enabled = !this.IsCellEditing;
          break;
        case 2:         // Case
          this.btnRun2.Enabled = !this.IsCellEditing;
          break;
        case 3:         // Delete chars
          this.btnRun3.Enabled = !this.IsCellEditing;
          break;
        case 4:         // Convert chars
          this.btnRun4.Enabled = !this.IsCellEditing;
          break;
      }

      DisableIfNoCheckBoxex();
    }

    /// <summary>
    /// Turns off each group's Run button when that group would build an empty operation array; the
    /// tests match Group1 to Group4OperationsCount being zero. Example: only
    /// chRemoveCustomCharacters checked with empty text disables btnRun3. It never enables a
    /// button.
    /// </summary>
    private void DisableIfNoCheckBoxex() {
      if (chTrimTrailingLeadingSpaces.Checked == false && chTrimSpacesBetween.Checked == false &&
          chRemoveNbsp.Checked == false) {
        btnRun1.Enabled = false;
      }
      if (chChangeCaseUpper.Checked == false && chChangeCaseLower.Checked == false &&
         chChangeCaseProper.Checked == false && chChCapitalizeEachCell.Checked == false) {
        btnRun2.Enabled = false;
      }
      if (chRemoveNonPrintingCharacters.Checked == false && chRemoveDigitalCharacters.Checked == false &&
         chRemoveLetterCharacters.Checked == false && chRemoveSymbolCharacters.Checked == false &&
          ( chRemoveCustomCharacters.Checked == false || this.cbCustomCharacters.Text.Length==0)) {
        btnRun3.Enabled = false;
      }
      if (chTextToNumber.Checked == false && (chCharSetToSymbol.Checked == false ||
                                   cbCharSet.Text.Length == 0 || cbChar1.Text.Length == 0) &&
            chCarriageReturnToSymbol.Checked == false) {
        btnRun4.Enabled = false;
      }
    }

    /// <summary>
    /// Every option handler follows this pattern: save settings tagged with the handler's name for
    /// the log, then UpdateControls with the number of the option's group.
    /// </summary>
    private void chTrimTrailingLeadingSpaces_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chTrimTrailingLeadingSpaces_CheckedChanged");
      UpdateControls(1);
    }

    /// <summary>
    /// Copies each check box, cbCase's text, the item lists of cbCharSet, cbChar1, cbChar2 and
    /// cbCustomCharacters, and the four groups' expanded states into an adxRegistry built on the
    /// add-in's RegistryKey. Copying happens only after LoadSettings has started and not while it
    /// runs; the source name is logged either way.
    /// </summary>
    internal void SaveSettings(string source) {
      Log.AddMessage("SaveSettings " + source);
      adxRegistry setting = new adxRegistry(this.AddIn.RegistryKey);
      if (WasLoadSettings && !isLoadSettings) {
        Log.AddMessage("SaveSettings2");

        setting.cbCase = cbCase.Text;
        setting.chChangeCaseUpper = chChangeCaseUpper.Checked;
        setting.chChangeCaseLower = chChangeCaseLower.Checked;
        setting.chChangeCaseProper = chChangeCaseProper.Checked;
        setting.chChCapitalizeEachCell = chChCapitalizeEachCell.Checked;
        setting.chRemoveNbsp = chRemoveNbsp.Checked;
        setting.chTextToNumber = chTextToNumber.Checked;
        setting.chCharSetToSymbol = chCharSetToSymbol.Checked;

        // Array.Resize per item grows the array one slot at a time in list order; with no items
        // the array stays empty rather than null.
        string[] strCharSet = new string[0];
        for (int i = 0; i <= cbCharSet.Properties.Items.Count - 1; i++) {
          Array.Resize(ref strCharSet, i + 1);
          strCharSet[i] = cbCharSet.Properties.Items[i].ToString();
        }
        setting.cbCharSet = strCharSet;

        string[] strChar1 = new string[0];
        for (int i = 0; i <= cbChar1.Properties.Items.Count - 1; i++) {
          Array.Resize(ref strChar1, i + 1);
          strChar1[i] = cbChar1.Properties.Items[i].ToString();
        }
        setting.cbChar1 = strChar1;

        setting.chCarriageReturnToSymbol = chCarriageReturnToSymbol.Checked;

        string[] strChar2 = new string[0];
        for (int i = 0; i <= cbChar2.Properties.Items.Count - 1; i++) {
          Array.Resize(ref strChar2, i + 1);
          strChar2[i] = cbChar2.Properties.Items[i].ToString();
        }
        setting.cbChar2 = strChar2;

        setting.chTrimSpacesBetween = chTrimSpacesBetween.Checked;
        setting.chTrimTrailingLeadingSpaces = chTrimTrailingLeadingSpaces.Checked;
        setting.chRemoveNonPrintingCharacters = chRemoveNonPrintingCharacters.Checked;
        setting.chRemoveDigitalCharacters = chRemoveDigitalCharacters.Checked;
        setting.chRemoveLetterCharacters = chRemoveLetterCharacters.Checked;
        setting.chRemoveSymbolCharacters = chRemoveSymbolCharacters.Checked;
        setting.chRemoveCustomCharacters = chRemoveCustomCharacters.Checked;

        string[] strCustChars = new string[0];
        for (int i = 0; i <= cbCustomCharacters.Properties.Items.Count - 1; i++) {
          Array.Resize(ref strCustChars, i + 1);
          strCustChars[i] = cbCustomCharacters.Properties.Items[i].ToString();
        }
        setting.cbCustomCharacters = strCustChars;

        setting.navBarGroup1Expanded = navBarGroup1.Expanded;
        setting.navBarGroup2Expanded = navBarGroup2.Expanded;
        setting.navBarGroup3Expanded = navBarGroup3.Expanded;
        setting.navBarGroup4Expanded = navBarGroup4.Expanded;

      } else {
        Log.AddMessage(String.Format("Break saving: WasLoadSettings={0}, isLoadSettings={1}", WasLoadSettings, isLoadSettings));
      }
    }

    /// <summary>
    /// Reads saved options back into the controls. WasLoadSettings is set before the try so later
    /// saves are allowed; isLoadSettings stays true until the finally block, so the change events
    /// fired by each assignment save nothing. Saved item lists are appended with AddRange without
    /// clearing, and null lists are skipped.
    /// </summary>
    internal void LoadSettings() {
      adxRegistry setting = new adxRegistry(this.AddIn.RegistryKey);
      Log.AddMessage("LoadSettings");
      WasLoadSettings = true;
      try {
        isLoadSettings = true;
        cbCase.Text = setting.cbCase;
        chChangeCaseUpper.Checked = setting.chChangeCaseUpper;
        chChangeCaseLower.Checked = setting.chChangeCaseLower;
        chChangeCaseProper.Checked = setting.chChangeCaseProper;
        chChCapitalizeEachCell.Checked = setting.chChCapitalizeEachCell;
        chRemoveNbsp.Checked = setting.chRemoveNbsp;
        chTextToNumber.Checked = setting.chTextToNumber;
        chCharSetToSymbol.Checked = setting.chCharSetToSymbol;

        if (setting.cbCharSet != null)
          this.cbCharSet.Properties.Items.AddRange(setting.cbCharSet);

        if (setting.cbChar1 != null)
          this.cbChar1.Properties.Items.AddRange(setting.cbChar1);

        chCarriageReturnToSymbol.Checked = setting.chCarriageReturnToSymbol;

        if (setting.cbChar2 != null)
          this.cbChar2.Properties.Items.AddRange(setting.cbChar2);


        chTrimSpacesBetween.Checked = setting.chTrimSpacesBetween;
        chTrimTrailingLeadingSpaces.Checked = setting.chTrimTrailingLeadingSpaces;
        chRemoveNonPrintingCharacters.Checked = setting.chRemoveNonPrintingCharacters;
        chRemoveDigitalCharacters.Checked = setting.chRemoveDigitalCharacters;
        chRemoveLetterCharacters.Checked = setting.chRemoveLetterCharacters;
        chRemoveSymbolCharacters.Checked = setting.chRemoveSymbolCharacters;
        chRemoveCustomCharacters.Checked = setting.chRemoveCustomCharacters;

        if (setting.cbCustomCharacters != null)
          this.cbCustomCharacters.Properties.Items.AddRange(setting.cbCustomCharacters);


        navBarGroup1.Expanded = setting.navBarGroup1Expanded;
        navBarGroup2.Expanded = setting.navBarGroup2Expanded;
        navBarGroup3.Expanded = setting.navBarGroup3Expanded;
        navBarGroup4.Expanded = setting.navBarGroup4Expanded;

      } finally {
        isLoadSettings = false;
      }
    }

    private void chTrimSpacesBetween_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chTrimSpacesBetween_CheckedChanged");
      UpdateControls(1);
    }

    private void chRemoveNbsp_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveNbsp_CheckedChanged");
      UpdateControls(1);
    }

    private void chTextToNumber_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chTextToNumber_CheckedChanged");
      UpdateControls(4);
    }

    private void chCharSetToSymbol_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chCharSetToSymbol_CheckedChanged");
      UpdateControls(4);
    }

    private void chCarriageReturnToSymbol_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chCarriageReturnToSymbol_CheckedChanged");
      UpdateControls(4);
    }

    private void chChangeCaseUpper_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chChangeCaseUpper_CheckedChanged");
      UpdateControls(2);
    }

    private void chChangeCaseLower_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chChangeCaseLower_CheckedChanged");
      UpdateControls(2);
    }

    private void chChangeCaseProper_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chChangeCaseProper_CheckedChanged");
      UpdateControls(2);
    }

    private void chChCapitalizeEachCell_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chChCapitalizeEachCell_CheckedChanged");
      UpdateControls(2);
    }

    private void cbCase_TextChanged(object sender, EventArgs e) {
      SaveSettings("cbCase_TextChanged");
      UpdateControls(2);
    }

    private void chRemoveNonPrintingCharacters_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveNonPrintingCharacters_CheckedChanged");
      UpdateControls(3);
    }

    private void chRemoveDigitalCharacters_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveDigitalCharacters_CheckedChanged");
      UpdateControls(3);
    }

    private void chRemoveLetterCharacters_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveLetterCharacters_CheckedChanged");
      UpdateControls(3);
    }

    private void chRemoveSymbolCharacters_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveSymbolCharacters_CheckedChanged");
      UpdateControls(3);
    }

    private void chRemoveCustomCharacters_CheckedChanged(object sender, EventArgs e) {
      SaveSettings("chRemoveCustomCharacters_CheckedChanged");
      UpdateControls(3);
    }

    private void txtCustomCharacters_EditValueChanged(object sender, EventArgs e) {
      SaveSettings("txtCustomCharacters_EditValueChanged");
      UpdateControls(3);
    }

    private void cbCustomCharacters_TextChanged(object sender, EventArgs e) {
      SaveSettings("cbCustomCharacters_TextChanged");
      UpdateControls(3);
    }

    private void cbCharSet_TextChanged(object sender, EventArgs e) {
      SaveSettings("cbCharSet_TextChanged");
      UpdateControls(4);
    }

    private void cbChar1_TextChanged(object sender, EventArgs e) {
      SaveSettings("cbChar1_TextChanged");
      UpdateControls(4);
    }

    private void cbChar2_TextChanged(object sender, EventArgs e) {
      SaveSettings("cbChar2_TextChanged");
      UpdateControls(4);
    }

    /// <summary>
    /// Group expand and collapse changes are only saved; they do not touch the Run buttons.
    /// </summary>
    private void navBarGroup1_ItemChanged(object sender, EventArgs e) {
      SaveSettings("navBarGroup1_ItemChanged");
    }

    private void navBarGroup2_ItemChanged(object sender, EventArgs e) {
      SaveSettings("navBarGroup2_ItemChanged");
    }

    private void navBarGroup3_ItemChanged(object sender, EventArgs e) {
      SaveSettings("navBarGroup3_ItemChanged");
    }

    private void navBarGroup4_ItemChanged(object sender, EventArgs e) {
      SaveSettings("navBarGroup4_ItemChanged");
    }

    private void DataManagerPane_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e) {
    }
    /// <summary>
    /// UpdateControls keeps Run buttons off while this is true.
    /// </summary>
    internal bool IsCellEditing {
      get { return isCellEditing; }
      set { isCellEditing = value; }
    }


    /// <summary>
    /// Saves the Run buttons' states and turns them all off; the edit handlers pair it with
    /// RestoreEnableAfterCellEdit.
    /// </summary>
    private void DisableWhenCellEdit() {
      SavedbtnRun1Enabled = btnRun1.Enabled;
      SavedbtnRun2Enabled = btnRun2.Enabled;
      SavedbtnRun3Enabled = btnRun3.Enabled;
      SavedbtnRun4Enabled = btnRun4.Enabled;
      btnRun1.Enabled = false;
      btnRun2.Enabled = false;
      btnRun3.Enabled = false;
      btnRun4.Enabled = false;
    }

    private void RestoreEnableAfterCellEdit() {
      btnRun1.Enabled = SavedbtnRun1Enabled;
      btnRun2.Enabled = SavedbtnRun2Enabled;
      btnRun3.Enabled = SavedbtnRun3Enabled;
      btnRun4.Enabled = SavedbtnRun4Enabled;
    }


    /// <summary>
    /// Excel is in cell edit mode, so runs stay blocked until ADXAfterCellEdit.
    /// </summary>
    private void DataManagerPane_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e) {
      IsCellEditing = true;
      DisableWhenCellEdit();
    }

    /// <summary>
    /// Restore the pre-edit states, then redo UpdateControls(0) if it was called during the edit,
    /// since the restored states would then be out of date.
    /// </summary>
    private void DataManagerPane_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e) {
      IsCellEditing = false;
      RestoreEnableAfterCellEdit();
      if (NeedUpdateControlsAfeterCellEdit) UpdateControls(0);
    }

    private void DataManagerPane_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e) {
      this.AddIn.ButtonsUp();
    }

    /// <summary>
    /// On each show: hide the activate button for activated copies, subscribe to skin style
    /// changes, set the label colour for the current skin and have the add-in refresh its used
    /// range.
    /// </summary>
    private void DataManagerPane_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e) {
      using (AdxThreadInfo thr = new AdxThreadInfo()) {
        if (thr.ActivatedVersion) {
          taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
        }
      }

      this.taskPaneTemplate1.LookAndFeel.StyleChanged += new System.EventHandler(this.LookAndFeel_StyleChanged);
      ApplyDefaultSkinStyle();
      this.AddIn.UpdateUsedRange();

    }

    /// <summary>
    /// Reassert the width whenever the pane is activated, resizing even when the width already
    /// matches.
    /// </summary>
    private void DataManagerPane_Activated(object sender, EventArgs e) {
      SetWidth(true);
    }

    private void DataManagerPane_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e) {

    }

    /// <summary>
    /// Sets labelControl17's text colour from the default skin name: black for the gray skin, white
    /// for the black skin and for any other.
    /// </summary>
    private void ApplyDefaultSkinStyle() {

      switch (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName) {
        case "Ixnenex_Black1":
          labelControl17.ForeColor = Color.White;
          break;
        case "Ixnenex_Gray1":
          labelControl17.ForeColor = Color.Black;
          break;
        default:
          labelControl17.ForeColor = Color.White;
          break;
      }
    }

    private void LookAndFeel_StyleChanged(object sender, EventArgs e) {
      ApplyDefaultSkinStyle();
    }

    private void panelControl3_DoubleClick(object sender, EventArgs e) {

    }

    /// <summary>
    /// Saving on hide also stores combo lists changed by Run clicks.
    /// </summary>
    private void DataManagerPane_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e) {
      SaveSettings("DataManagerPane_ADXAfterTaskPaneHide");
    }

    /// <summary>
    /// Enter on a focused Run button runs the same click handler; the handlers never read e, so
    /// null is passed.
    /// </summary>
    private void btnRun1_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        btnRun1_Click(sender, null);
      }
    }

    private void btnRun2_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        btnRun2_Click(sender, null);
      }
    }

    private void btnRun3_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        btnRun3_Click(sender, null);
      }
    }

    private void btnRun4_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        btnRun4_Click(sender, null);
      }
    }

    /// <summary>
    /// A left click on a group's caption toggles that group; clicks on the group's own button are
    /// left out of this toggle.
    /// </summary>
    private void navBarControl1_MouseClick(object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        var navBarControl = sender as DevExpress.XtraNavBar.NavBarControl;
        var hitInfo = navBarControl.CalcHitInfo(new Point(e.X, e.Y));
        if (hitInfo.InGroupCaption && !hitInfo.InGroupButton) {
          hitInfo.Group.Expanded = !hitInfo.Group.Expanded;
        }
      }
    }

    /// <summary>
    /// Cancels any edit that would leave more than one character, so cbChar2 holds at most one
    /// replacement character.
    /// </summary>
    private void cbChar2_Properties_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
      if ((e.NewValue).ToString().Length > 1) {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Same single-character limit for cbChar1, the replacement used by CharSetToSymbol.
    /// </summary>
    private void cbChar1_Properties_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
      if ((e.NewValue).ToString().Length > 1) {
        e.Cancel = true;
      }
    }
  }
}
