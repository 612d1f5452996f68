using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.XLDupRemover.Actions;
using AddinExpress.AddIns.XLDupRemover.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using DuplicateRemover.Engine;

namespace AddinExpress.AddIns.XLDupRemover.Forms {
    /// <summary>
    /// The quick remover: finds the duplicates (all columns are the key, first occurrences kept) in
    /// the table around the active cell and deletes, colours, selects or marks them, as set in the
    /// quick-remove options.
    /// </summary>
    internal class frmQuickDuplicates : XtraForm {
        internal readonly AppOptions Options = new AppOptions();
        internal readonly ActionProcess ActionProcess;
        private readonly RadioButtonsEnum<ProcessAction, CheckEdit> ProcessAction_RadioButtons = new RadioButtonsEnum<ProcessAction, CheckEdit>();
        private CheckEdit cbHasHeader, cbIgnoreExtraSpaces, cbIgnoreEmptyValues;
        private SimpleButton btnOK, btnCancel;
        private ProgressBarControl pbSearch;

        /// <summary>
        /// RunDialog gets a factory for the form and a way to read its ActionProcess back; the
        /// licence-info argument is not used by this form.
        /// </summary>
        public static bool Execute(AddinModule addinModule) {
            return xdrWizard.RunDialog(addinModule, delegate(AdxThreadInfo thr) { return new frmQuickDuplicates(); }, delegate(Form form) { return ((frmQuickDuplicates)form).ActionProcess; });
        }

        /// <summary>
        /// The options are set to a single-range duplicate search before ActionProcess is built
        /// from them. The expanded range is validated before it is stored as the base range, and
        /// then selected so the sheet shows the table that will be processed.
        /// </summary>
        internal frmQuickDuplicates() {
            Options.SearchSingleRange = true;
            Options.FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
            ActionProcess = new ActionProcess(Options);
            Excel.Range range = xdrWizard.AutoExpandRange(adxExcelUtils.Application.Selection as Excel.Range);
            ActionProcess.ValidateSourceRange(range);
            ActionProcess.SourceSSR.SetBaseRange(range);
            range.Select();
            // This must run before the lines below, which use pbSearch and the check boxes that it
            // creates.
            InitializeComponent(range.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle));
            ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
            ProcessAction_RadioButtons.Value = Options.QuickRemove_ProcessAction;
            cbHasHeader.Checked = ActionProcess.SourceSSR.HasHeaderRow;
            cbIgnoreExtraSpaces.Checked = Options.IgnoreExtraSpaces;
            cbIgnoreEmptyValues.Checked = Options.IgnoreEmptyValues;
        }

        /// <summary>
        /// An ARadioGroup of 0 gives a plain checkbox; any positive value gives a radio button in
        /// that group. Controls are added in call order.
        /// </summary>
        private CheckEdit Check(int y, string ACaption, int ARadioGroup) {
            CheckEdit checkEdit = new CheckEdit();
            checkEdit.SetBounds(12, y, 330, 22);
            checkEdit.Properties.Caption = ACaption;
            if (ARadioGroup > 0) {
                checkEdit.Properties.CheckStyle = CheckStyles.Radio;
                checkEdit.Properties.RadioGroupIndex = ARadioGroup;
            }
            Controls.Add(checkEdit);
            return checkEdit;
        }

        private void InitializeComponent(string ATableAddress) {
            SuspendLayout();
            ClientSize = new System.Drawing.Size(360, 290);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Quick Remover - " + Consts.ProductName;
            LabelControl lblTable = new LabelControl();
            lblTable.SetBounds(12, 12, 330, 20);
            lblTable.Text = "Remove duplicates from " + ATableAddress + ":";
            Controls.Add(lblTable);
            ProcessAction_RadioButtons.Add(ProcessAction.daDelete, Check(38, "Delete duplicate rows", 1));
            ProcessAction_RadioButtons.Add(ProcessAction.daColor, Check(60, "Color duplicate rows", 1));
            ProcessAction_RadioButtons.Add(ProcessAction.daSelect, Check(82, "Select duplicate rows", 1));
            ProcessAction_RadioButtons.Add(ProcessAction.daAddStatusColumn, Check(104, "Add a status column", 1));
            cbHasHeader = Check(136, "My table has headers", 0);
            cbIgnoreExtraSpaces = Check(158, "Ignore extra spaces", 0);
            cbIgnoreEmptyValues = Check(180, "Skip empty cells", 0);
            pbSearch = new ProgressBarControl();
            pbSearch.SetBounds(12, 212, 330, 18);
            Controls.Add(pbSearch);
            btnOK = new SimpleButton();
            btnOK.SetBounds(176, 248, 80, 26);
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            btnCancel = new SimpleButton();
            btnCancel.SetBounds(262, 248, 80, 26);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ResumeLayout(false);
        }

        /// <summary>
        /// Keeps the choices as the quick-remove options and runs the search with every column of
        /// the table as a key column.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            Options.QuickRemove_ProcessAction = ProcessAction_RadioButtons.Value;
            Options.IgnoreExtraSpaces = cbIgnoreExtraSpaces.Checked;
            Options.IgnoreEmptyValues = cbIgnoreEmptyValues.Checked;
            Options.Save_QuickRemove_Options();
            Options.ProcessAction = Options.QuickRemove_ProcessAction;
            xlRange source = ActionProcess.SourceSSR;
            if (source.HasHeaderRow != cbHasHeader.Checked)
                source.HasHeaderRow = cbHasHeader.Checked;
            // Every column of the table becomes a key column, so rows match only when all their
            // cells match.
            source.RangeColumns.KeyColumns.Clear();
            source.RangeColumns.KeyColumns.AddRange(source.RangeColumns);
            // OK is disabled for the run so it cannot be pressed twice. Setting DialogResult
            // closes the modal form, both on success and after a warning.
            btnOK.Enabled = false;
            try {
                ActionProcess.Run();
                DialogResult = DialogResult.OK;
            }
            catch (EAdxExcelAddinWarning ex) {
                MessageBoxHtml.Show(ex.Message, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            }
        }
    }
}
