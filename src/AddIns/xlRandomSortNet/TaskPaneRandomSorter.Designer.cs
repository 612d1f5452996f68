using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;

namespace AddinExpress.AddIns.xlRandomSortNet {
    // Designer part of the pane: the range box in the template's header, a Mix group and a Select group.
    public partial class TaskPaneRandomSorter {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate(this.components);
            this.Header = this.taskPaneTemplate1.HeaderPanel;
            this.Panel = this.taskPaneTemplate1.InnerPanel;
            this.edSecondRange = new ButtonEdit();
            this.navBarControl1 = new NavBarControl();
            this.navBarGroup1 = new NavBarGroup();
            this.navBarGroup2 = new NavBarGroup();
            this.navBarGroupControlContainer1 = new NavBarGroupControlContainer();
            this.navBarGroupControlContainer2 = new NavBarGroupControlContainer();
            this.panelControl1 = new PanelControl();
            this.panelControl2 = new PanelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblInfo = new LabelControl();
            this.chEditSort1 = new CheckEdit();
            this.chEditSort2 = new CheckEdit();
            this.chEditSort3 = new CheckEdit();
            this.chEditSort4 = new CheckEdit();
            this.chEditSort5 = new CheckEdit();
            this.checkEdit1 = new CheckEdit();
            this.spinEdit1 = new SpinEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.btnMix = new SimpleButton();
            this.lblInfoSelect = new LabelControl();
            this.groupControl4 = new GroupControl();
            this.chSelRows = new CheckEdit();
            this.chSelColumns = new CheckEdit();
            this.chSelSells = new CheckEdit();
            this.chPercentage = new CheckEdit();
            this.edRandPercent = new SpinEdit();
            this.labelControl5 = new LabelControl();
            this.chNumberOfRows = new CheckEdit();
            this.edRandRows = new SpinEdit();
            this.labelControl6 = new LabelControl();
            this.checkEdit2 = new CheckEdit();
            this.spinEdit2 = new SpinEdit();
            this.labelControl7 = new LabelControl();
            this.chSelExport = new CheckEdit();
            this.labelControl9 = new LabelControl();
            this.btnSelect = new SimpleButton();
            this.SuspendLayout();
            // 
            // taskPaneTemplate1
            // 
            this.taskPaneTemplate1.Dock = DockStyle.Fill;
            this.taskPaneTemplate1.Name = "taskPaneTemplate1";
            this.taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.taskPaneTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
            this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.edSecondRange);
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.navBarControl1);
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.panel3);
            this.taskPaneTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxAboutClick);
            this.taskPaneTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxHelpClick);
            this.taskPaneTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxSupportClick);
            this.taskPaneTemplate1.AdxLogoClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxLogoClick);
            this.taskPaneTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxActivateClick);
            // 
            // edSecondRange
            // 
            this.edSecondRange.Location = new Point(5, 6);
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.edSecondRange.Size = new Size(338, 22);
            this.edSecondRange.ButtonClick += new ButtonPressedEventHandler(this.edSecondRange_ButtonClick);
            // 
            // panel3
            // 
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Height = 4;
            this.panel3.Name = "panel3";
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer2);
            this.navBarControl1.Dock = DockStyle.Fill;
            this.navBarControl1.Groups.AddRange(new NavBarGroup[] { this.navBarGroup1, this.navBarGroup2 });
            this.navBarControl1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.PaintStyleKind = NavBarViewKind.ExplorerBar;
            this.navBarControl1.MouseClick += new MouseEventHandler(this.navBarControl1_MouseClick);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Mix";
            this.navBarGroup1.ControlContainer = this.navBarGroupControlContainer1;
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupClientHeight = 236;
            this.navBarGroup1.GroupStyle = NavBarGroupStyle.ControlContainer;
            this.navBarGroup1.Name = "navBarGroup1";
            this.navBarGroup1.ItemChanged += new System.EventHandler(this.navBarGroup1_ItemChanged);
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "Select";
            this.navBarGroup2.ControlContainer = this.navBarGroupControlContainer2;
            this.navBarGroup2.GroupClientHeight = 250;
            this.navBarGroup2.GroupStyle = NavBarGroupStyle.ControlContainer;
            this.navBarGroup2.Name = "navBarGroup2";
            this.navBarGroup2.ItemChanged += new System.EventHandler(this.navBarGroup2_ItemChanged);
            // 
            // navBarGroupControlContainer1, panelControl1 (Mix)
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.panelControl1);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Controls.AddRange(new Control[] { this.lblInfo, this.chEditSort1, this.chEditSort2, this.chEditSort3,
                this.chEditSort4, this.chEditSort5, this.checkEdit1, this.spinEdit1, this.labelControl1, this.panel1 });
            this.lblInfo.Location = new Point(10, 8);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Text = "Randomly mix in the selected range:";
            Radio(this.chEditSort1, "chEditSort1", "Values in each row", 0, 28, this.CheckedChangedSort);
            Radio(this.chEditSort2, "chEditSort2", "Values in each column", 0, 50, this.CheckedChangedSort);
            Radio(this.chEditSort3, "chEditSort3", "Whole rows", 0, 72, this.CheckedChangedSort);
            Radio(this.chEditSort4, "chEditSort4", "Whole columns", 0, 94, this.CheckedChangedSort);
            Radio(this.chEditSort5, "chEditSort5", "All cells", 0, 116, this.CheckedChangedSort);
            HeaderRows(this.checkEdit1, "checkEdit1", this.spinEdit1, "spinEdit1", this.labelControl1, "labelControl1", 144, this.checkEdit1_CheckedChanged);
            this.panel1.Controls.AddRange(new Control[] { this.labelControl2, this.labelControl3, this.labelControl4, this.btnMix });
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 64;
            this.panel1.Name = "panel1";
            this.labelControl2.Location = new Point(10, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = "1. Select a range.";
            this.labelControl3.Location = new Point(10, 22);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Text = "2. Choose what to mix.";
            this.labelControl4.Location = new Point(10, 40);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Text = "3. Click Mix.";
            Button(this.btnMix, "Mix", 90);
            // 
            // navBarGroupControlContainer2, panelControl2 (Select)
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.panelControl2);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Dock = DockStyle.Fill;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Controls.AddRange(new Control[] { this.lblInfoSelect, this.groupControl4, this.chPercentage, this.edRandPercent,
                this.labelControl5, this.chNumberOfRows, this.edRandRows, this.labelControl6, this.checkEdit2, this.spinEdit2,
                this.labelControl7, this.chSelExport, this.panel2 });
            this.lblInfoSelect.Location = new Point(10, 8);
            this.lblInfoSelect.Name = "lblInfoSelect";
            this.lblInfoSelect.Text = "Randomly select in the selected range:";
            this.groupControl4.Controls.AddRange(new Control[] { this.chSelRows, this.chSelColumns, this.chSelSells });
            this.groupControl4.Location = new Point(10, 26);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new Size(300, 50);
            this.groupControl4.Text = "Select";
            Radio(this.chSelRows, "chSelRows", "Rows", 2, 24, this.CheckedChangedSelect);
            Radio(this.chSelColumns, "chSelColumns", "Columns", 2, 24, this.CheckedChangedSelect);
            Radio(this.chSelSells, "chSelSells", "Cells", 2, 24, this.CheckedChangedSelect);
            this.chSelColumns.Left = 105;
            this.chSelSells.Left = 205;
            this.chSelRows.CheckedChanged += new System.EventHandler(this.chSelRows_CheckedChanged);
            this.chSelColumns.CheckedChanged += new System.EventHandler(this.chSelColumns_CheckedChanged);
            this.chSelSells.CheckedChanged += new System.EventHandler(this.chSelSells_CheckedChanged);
            Radio(this.chPercentage, "chPercentage", "Percentage:", 1, 84, this.CheckedChangedSelect);
            Radio(this.chNumberOfRows, "chNumberOfRows", "Number:", 1, 108, this.CheckedChangedSelect);
            Spin(this.edRandPercent, "edRandPercent", 130, 83, 100m, true);
            this.edRandPercent.EditValueChanging += new ChangingEventHandler(this.edRandPercent_EditValueChanging);
            Spin(this.edRandRows, "edRandRows", 130, 107, 1048576m, false);
            this.edRandRows.EditValueChanging += new ChangingEventHandler(this.edRandRows_EditValueChanging);
            this.labelControl5.Location = new Point(206, 86);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Text = "%";
            this.labelControl6.Location = new Point(206, 110);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Text = "item(s)";
            HeaderRows(this.checkEdit2, "checkEdit2", this.spinEdit2, "spinEdit2", this.labelControl7, "labelControl7", 134, this.checkEdit2_CheckedChanged);
            this.chSelExport.Location = new Point(15, 160);
            this.chSelExport.Name = "chSelExport";
            this.chSelExport.Properties.Caption = "Copy the picked rows or columns to a new sheet";
            this.chSelExport.Size = new Size(295, 19);
            this.panel2.Controls.AddRange(new Control[] { this.labelControl9, this.btnSelect });
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Height = 64;
            this.panel2.Name = "panel2";
            this.labelControl9.Location = new Point(10, 4);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Text = "The picks are selected on the sheet.";
            Button(this.btnSelect, "Select", 100);
            // 
            // TaskPaneRandomSorter
            // 
            this.ClientSize = new Size(350, 600);
            this.Controls.Add(this.taskPaneTemplate1);
            this.Name = "TaskPaneRandomSorter";
            this.Text = "Random Sorter for Microsoft Excel";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Activated += new System.EventHandler(this.OnActivated);
            this.ADXAfterTaskPaneShow += new AddinExpress.XL.ADXAfterTaskPaneShowEventHandler(this.OnAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.OnAfterTaskPaneHide);
            this.ADXBeforeCellEdit += new AddinExpress.XL.ADXBeforeCellEditEventHandler(this.OnBeforeCellEdit);
            this.ADXAfterCellEdit += new AddinExpress.XL.ADXAfterCellEditEventHandler(this.OnAfterCellEdit);
            this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.OnCloseButtonClick);
            this.ResumeLayout(false);

            // The range box and the buttons follow Excel: the sheet, book and selection events refresh them.
            var app = (Microsoft.Office.Interop.Excel.Application)AddIn.ExcelApp;
            app.SheetActivate += this.OnExcelSheetActivate;
            app.SheetDeactivate += this.OnExcelSheetDeactivate;
            app.WorkbookActivate += this.OnExcelWorkbookActivate;
            app.SheetSelectionChange += this.OnExcelSheetSelectionChange;
        }

        private static void Radio(CheckEdit check, string name, string caption, int group, int top, System.EventHandler changed) {
            check.Location = new Point(15, top);
            check.Name = name;
            check.Properties.Caption = caption;
            check.Properties.CheckStyle = CheckStyles.Radio;
            check.Properties.RadioGroupIndex = group;
            check.Size = new Size(new[] { 200, 110, 90 }[group], 19);
            check.CheckedChanged += changed;
        }

        private static void Spin(SpinEdit spin, string name, int left, int top, decimal max, bool isFloat) {
            spin.Location = new Point(left, top);
            spin.Name = name;
            spin.Properties.IsFloatValue = isFloat;
            spin.Properties.MaxValue = max;
            spin.Size = new Size(70, 20);
        }

        // "Skip the first [n] header row(s)": a check, its spin edit and the label after it.
        private void HeaderRows(CheckEdit check, string checkName, SpinEdit spin, string spinName, LabelControl label, string labelName, int top, System.EventHandler changed) {
            check.Location = new Point(15, top);
            check.Name = checkName;
            check.Properties.Caption = "Skip the first";
            check.Size = new Size(100, 19);
            check.CheckedChanged += changed;
            Spin(spin, spinName, 130, top - 1, 1048575m, false);
            spin.EditValueChanging += new ChangingEventHandler(this.OnSpinEditValueChanging);
            label.Location = new Point(206, top + 2);
            label.Name = labelName;
            label.Text = "header row(s)";
        }

        private void Button(SimpleButton button, string text, int tag) {
            button.Location = new Point(243, 30);
            button.Name = "btn" + text;
            button.Size = new Size(68, 24);
            button.Tag = tag;
            button.Text = text;
            button.Click += new System.EventHandler(this.btnMix_Click);
        }
    }
}
