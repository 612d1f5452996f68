using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.FuzzyDuplicateFinder
{
    partial class xlFinderTaskPane
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The range box sits in the template's header; the inner panel holds the search options
        /// at the top (panelSearch), the result tree (added by the constructor) and the Match case
        /// box with the Apply, Undo, Export and New Search buttons at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xlTaskPaneTemplate = new AddinExpress.AddIns.Templates.TaskPaneTemplate(this.components);
            this.lbUsedRange = new DevExpress.XtraEditors.LabelControl();
            this.ebUsedRange = new DevExpress.XtraEditors.ButtonEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelSearch = new DevExpress.XtraEditors.PanelControl();
            this.lbMaxNumberDiff = new DevExpress.XtraEditors.LabelControl();
            this.spMaxNumberDiff = new DevExpress.XtraEditors.SpinEdit();
            this.lbMinLength = new DevExpress.XtraEditors.LabelControl();
            this.spMinLength = new DevExpress.XtraEditors.SpinEdit();
            this.checkSplitCell = new DevExpress.XtraEditors.CheckEdit();
            this.lbDelimiters = new DevExpress.XtraEditors.LabelControl();
            this.cbDelimiters = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnSearchTypos = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.checkMatchCase = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnApplyChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnUndoChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewSearch = new DevExpress.XtraEditors.DropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.spMaxNumberDiff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spMinLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ebUsedRange)).BeginInit();
            this.xlTaskPaneTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // xlTaskPaneTemplate
            // 
            this.xlTaskPaneTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xlTaskPaneTemplate.Size = new System.Drawing.Size(300, 600);
            this.xlTaskPaneTemplate.HeaderPanel.Size = new System.Drawing.Size(300, 34);
            this.xlTaskPaneTemplate.HeaderPanel.Controls.Add(this.ebUsedRange);
            this.xlTaskPaneTemplate.HeaderPanel.Controls.Add(this.lbUsedRange);
            this.xlTaskPaneTemplate.InnerPanel.Controls.Add(this.panelControl2);
            this.xlTaskPaneTemplate.InnerPanel.Controls.Add(this.panelControl1);
            this.xlTaskPaneTemplate.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.xlTaskPaneTemplate.Name = "xlTaskPaneTemplate";
            this.xlTaskPaneTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.xlTaskPaneTemplate.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // lbUsedRange
            // 
            this.lbUsedRange.Location = new System.Drawing.Point(6, 10);
            this.lbUsedRange.Name = "lbUsedRange";
            this.lbUsedRange.Size = new System.Drawing.Size(37, 13);
            this.lbUsedRange.Text = "Range:";
            // 
            // ebUsedRange
            // 
            this.ebUsedRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ebUsedRange.Location = new System.Drawing.Point(50, 6);
            this.ebUsedRange.Name = "ebUsedRange";
            this.ebUsedRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ebUsedRange.Size = new System.Drawing.Size(244, 20);
            this.ebUsedRange.TabIndex = 0;
            this.ebUsedRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnUsedRangeEditButtonClick);
            this.ebUsedRange.EditValueChanged += new System.EventHandler(this.OnUsedRangeEditValueChanged);
            // 
            // panelControl1 (search options)
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.panelSearch);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(300, 118);
            // 
            // panelSearch
            // 
            this.panelSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSearch.Controls.Add(this.lbMaxNumberDiff);
            this.panelSearch.Controls.Add(this.spMaxNumberDiff);
            this.panelSearch.Controls.Add(this.lbMinLength);
            this.panelSearch.Controls.Add(this.spMinLength);
            this.panelSearch.Controls.Add(this.checkSplitCell);
            this.panelSearch.Controls.Add(this.lbDelimiters);
            this.panelSearch.Controls.Add(this.cbDelimiters);
            this.panelSearch.Controls.Add(this.btnSearchTypos);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(296, 118);
            // 
            // lbMaxNumberDiff
            // 
            this.lbMaxNumberDiff.Location = new System.Drawing.Point(8, 10);
            this.lbMaxNumberDiff.Name = "lbMaxNumberDiff";
            this.lbMaxNumberDiff.Size = new System.Drawing.Size(190, 13);
            this.lbMaxNumberDiff.Text = "Maximum number of different characters:";
            // 
            // spMaxNumberDiff
            // 
            this.spMaxNumberDiff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.spMaxNumberDiff.Location = new System.Drawing.Point(234, 6);
            this.spMaxNumberDiff.Name = "spMaxNumberDiff";
            this.spMaxNumberDiff.Properties.IsFloatValue = false;
            this.spMaxNumberDiff.Properties.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
            this.spMaxNumberDiff.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spMaxNumberDiff.Size = new System.Drawing.Size(54, 20);
            this.spMaxNumberDiff.TabIndex = 1;
            this.spMaxNumberDiff.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnMaxNumberSpinKeyDown);
            // 
            // lbMinLength
            // 
            this.lbMinLength.Location = new System.Drawing.Point(8, 36);
            this.lbMinLength.Name = "lbMinLength";
            this.lbMinLength.Size = new System.Drawing.Size(190, 13);
            this.lbMinLength.Text = "Minimum number of characters in a word:";
            // 
            // spMinLength
            // 
            this.spMinLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.spMinLength.Location = new System.Drawing.Point(234, 32);
            this.spMinLength.Name = "spMinLength";
            this.spMinLength.Properties.IsFloatValue = false;
            this.spMinLength.Properties.MaxValue = new decimal(new int[] { 255, 0, 0, 0 });
            this.spMinLength.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spMinLength.Size = new System.Drawing.Size(54, 20);
            this.spMinLength.TabIndex = 2;
            this.spMinLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnMaxNumberSpinKeyDown);
            // 
            // checkSplitCell
            // 
            this.checkSplitCell.Location = new System.Drawing.Point(6, 58);
            this.checkSplitCell.Name = "checkSplitCell";
            this.checkSplitCell.Properties.Caption = "Split cell content";
            this.checkSplitCell.Size = new System.Drawing.Size(120, 19);
            this.checkSplitCell.TabIndex = 3;
            this.checkSplitCell.CheckedChanged += new System.EventHandler(this.OnSplitCellCheckedChanged);
            // 
            // lbDelimiters
            // 
            this.lbDelimiters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDelimiters.Location = new System.Drawing.Point(170, 62);
            this.lbDelimiters.Name = "lbDelimiters";
            this.lbDelimiters.Size = new System.Drawing.Size(54, 13);
            this.lbDelimiters.Text = "Delimiters:";
            // 
            // cbDelimiters
            // 
            this.cbDelimiters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDelimiters.Location = new System.Drawing.Point(234, 58);
            this.cbDelimiters.Name = "cbDelimiters";
            this.cbDelimiters.Size = new System.Drawing.Size(54, 20);
            this.cbDelimiters.TabIndex = 4;
            // 
            // btnSearchTypos
            // 
            this.btnSearchTypos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchTypos.Location = new System.Drawing.Point(168, 88);
            this.btnSearchTypos.Name = "btnSearchTypos";
            this.btnSearchTypos.Size = new System.Drawing.Size(120, 24);
            this.btnSearchTypos.TabIndex = 5;
            this.btnSearchTypos.Text = "Search for typos";
            this.btnSearchTypos.Click += new System.EventHandler(this.OnAnyButtonClick);
            // 
            // panelControl2 (match case and the result buttons)
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Controls.Add(this.checkMatchCase);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(300, 62);
            // 
            // checkMatchCase
            // 
            this.checkMatchCase.Location = new System.Drawing.Point(6, 4);
            this.checkMatchCase.Name = "checkMatchCase";
            this.checkMatchCase.Properties.Caption = "Match case";
            this.checkMatchCase.Size = new System.Drawing.Size(120, 19);
            this.checkMatchCase.TabIndex = 6;
            // 
            // panelControl3 (Apply, Undo, Export, New Search)
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.btnApplyChanges);
            this.panelControl3.Controls.Add(this.btnUndoChanges);
            this.panelControl3.Controls.Add(this.btnExportAll);
            this.panelControl3.Controls.Add(this.btnNewSearch);
            this.panelControl3.Location = new System.Drawing.Point(0, 28);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(296, 30);
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Location = new System.Drawing.Point(6, 3);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(54, 24);
            this.btnApplyChanges.TabIndex = 7;
            this.btnApplyChanges.Text = "Apply";
            this.btnApplyChanges.Click += new System.EventHandler(this.OnAnyButtonClick);
            // 
            // btnUndoChanges
            // 
            this.btnUndoChanges.Location = new System.Drawing.Point(64, 3);
            this.btnUndoChanges.Name = "btnUndoChanges";
            this.btnUndoChanges.Size = new System.Drawing.Size(54, 24);
            this.btnUndoChanges.TabIndex = 8;
            this.btnUndoChanges.Text = "Undo";
            this.btnUndoChanges.Click += new System.EventHandler(this.OnAnyButtonClick);
            // 
            // btnExportAll
            // 
            this.btnExportAll.Location = new System.Drawing.Point(122, 3);
            this.btnExportAll.Name = "btnExportAll";
            this.btnExportAll.Size = new System.Drawing.Size(64, 24);
            this.btnExportAll.TabIndex = 9;
            this.btnExportAll.Text = "Export";
            this.btnExportAll.Click += new System.EventHandler(this.OnAnyButtonClick);
            // 
            // btnNewSearch
            // 
            this.btnNewSearch.Location = new System.Drawing.Point(190, 3);
            this.btnNewSearch.Name = "btnNewSearch";
            this.btnNewSearch.ShowArrowButton = false;
            this.btnNewSearch.Size = new System.Drawing.Size(98, 24);
            this.btnNewSearch.TabIndex = 10;
            this.btnNewSearch.Text = "New Search";
            this.btnNewSearch.Click += new System.EventHandler(this.OnAnyButtonClick);
            // 
            // xlFinderTaskPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 600);
            this.Controls.Add(this.xlTaskPaneTemplate);
            this.Name = "xlFinderTaskPane";
            this.Text = "Fuzzy Duplicate Finder for Excel";
            this.ADXBeforeTaskPaneShow += new AddinExpress.XL.ADXBeforeTaskPaneShowEventHandler(this.OnBeforeTaskPaneShow);
            this.Activated += new System.EventHandler(this.OnTaskPaneActivated);
            this.ADXPostMessageReceived += new AddinExpress.XL.ADXPostMessageReceivedEventHandler(this.OnTaskPanePostMessage);
            this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.OnTaskPaneCloseButtonClick);
            this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.OnTaskPaneSplitterMove);
            this.ADXBeforeCellEdit += new AddinExpress.XL.ADXBeforeCellEditEventHandler(this.OnExcelBeforeCellEdit);
            this.ADXAfterCellEdit += new AddinExpress.XL.ADXAfterCellEditEventHandler(this.OnExcelAfterCellEdit);
            ((System.ComponentModel.ISupportInitialize)(this.spMaxNumberDiff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spMinLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ebUsedRange)).EndInit();
            this.xlTaskPaneTemplate.ResumeLayout(false);
            this.ResumeLayout(false);

            // The range box follows Excel: the sheet, book and selection events refresh it.
            Excel.Application app = this.ExcelApp;
            app.SheetActivate += new Excel.AppEvents_SheetActivateEventHandler(this.OnExcelSheetActivate);
            app.SheetDeactivate += new Excel.AppEvents_SheetDeactivateEventHandler(this.OnExcelSheetDeactivate);
            app.WorkbookActivate += new Excel.AppEvents_WorkbookActivateEventHandler(this.OnExcelWorkbookActivate);
            app.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(this.OnExcelWorkbookOpen);
            app.SheetSelectionChange += new Excel.AppEvents_SheetSelectionChangeEventHandler(this.OnExcelSheetSelectionChange);
        }

        #endregion
    }
}
