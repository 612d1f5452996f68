using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.xlDataManager {
  partial class DataManagerPane {
    #region Windows Form Designer generated code

    /// <summary>
    /// The range box sits in the template's header; the four option groups (spaces, case,
    /// characters to remove, conversions) are groups of the nav bar, each with its own Run button.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate(this.components);
      this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit();
      this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
      this.laActionMessage = new DevExpress.XtraEditors.LabelControl();
      this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
      this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
      this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
      this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
      this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
      this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
      this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
      this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
      this.chTrimTrailingLeadingSpaces = new DevExpress.XtraEditors.CheckEdit();
      this.chTrimSpacesBetween = new DevExpress.XtraEditors.CheckEdit();
      this.chRemoveNbsp = new DevExpress.XtraEditors.CheckEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.btnRun1 = new DevExpress.XtraEditors.SimpleButton();
      this.laChangeCase = new DevExpress.XtraEditors.LabelControl();
      this.cbCase = new DevExpress.XtraEditors.ComboBoxEdit();
      this.chChangeCaseUpper = new DevExpress.XtraEditors.CheckEdit();
      this.chChangeCaseLower = new DevExpress.XtraEditors.CheckEdit();
      this.chChangeCaseProper = new DevExpress.XtraEditors.CheckEdit();
      this.chChCapitalizeEachCell = new DevExpress.XtraEditors.CheckEdit();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
      this.btnRun2 = new DevExpress.XtraEditors.SimpleButton();
      this.chRemoveNonPrintingCharacters = new DevExpress.XtraEditors.CheckEdit();
      this.chRemoveDigitalCharacters = new DevExpress.XtraEditors.CheckEdit();
      this.chRemoveLetterCharacters = new DevExpress.XtraEditors.CheckEdit();
      this.chRemoveSymbolCharacters = new DevExpress.XtraEditors.CheckEdit();
      this.chRemoveCustomCharacters = new DevExpress.XtraEditors.CheckEdit();
      this.cbCustomCharacters = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
      this.btnRun3 = new DevExpress.XtraEditors.SimpleButton();
      this.chTextToNumber = new DevExpress.XtraEditors.CheckEdit();
      this.chCharSetToSymbol = new DevExpress.XtraEditors.CheckEdit();
      this.chCarriageReturnToSymbol = new DevExpress.XtraEditors.CheckEdit();
      this.cbCharSet = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbChar1 = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbChar2 = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
      this.btnRun4 = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
      this.taskPaneTemplate1.SuspendLayout();
      this.SuspendLayout();
      // 
      // taskPaneTemplate1
      // 
      this.taskPaneTemplate1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.taskPaneTemplate1.Size = new System.Drawing.Size(355, 640);
      this.taskPaneTemplate1.HeaderPanel.Size = new System.Drawing.Size(355, 34);
      this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.edSecondRange);
      this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.labelControl17);
      this.taskPaneTemplate1.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.taskPaneTemplate1.InnerPanel.Controls.Add(this.navBarControl1);
      this.taskPaneTemplate1.InnerPanel.Controls.Add(this.laActionMessage);
      this.taskPaneTemplate1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      this.taskPaneTemplate1.Name = "taskPaneTemplate1";
      this.taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
      this.taskPaneTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
      this.taskPaneTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxAboutClick);
      this.taskPaneTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxHelpClick);
      this.taskPaneTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxSupportClick);
      this.taskPaneTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxActivateClick);
      // 
      // labelControl17
      // 
      this.labelControl17.Location = new System.Drawing.Point(6, 10);
      this.labelControl17.Name = "labelControl17";
      this.labelControl17.Text = "Range:";
      // 
      // edSecondRange
      // 
      this.edSecondRange.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      this.edSecondRange.Location = new System.Drawing.Point(56, 6);
      this.edSecondRange.Name = "edSecondRange";
      this.edSecondRange.Size = new System.Drawing.Size(290, 22);
      this.edSecondRange.TabIndex = 0;
      this.edSecondRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSecondRange_ButtonClick);
      // 
      // laActionMessage
      // 
      this.laActionMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.laActionMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.laActionMessage.Name = "laActionMessage";
      this.laActionMessage.Size = new System.Drawing.Size(355, 20);
      this.laActionMessage.Text = "To start processing, click 'Run'.";
      // 
      // navBarControl1
      // 
      this.navBarControl1.ActiveGroup = this.navBarGroup1;
      this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
      this.navBarControl1.Controls.Add(this.navBarGroupControlContainer2);
      this.navBarControl1.Controls.Add(this.navBarGroupControlContainer3);
      this.navBarControl1.Controls.Add(this.navBarGroupControlContainer4);
      this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.navBarControl1.ExplorerBarGroupInterval = 6;
      this.navBarControl1.ExplorerBarGroupOuterIndent = 6;
      this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup2,
            this.navBarGroup3,
            this.navBarGroup4});
      this.navBarControl1.LookAndFeel.SkinName = "Ixnenex_Blue1";
      this.navBarControl1.Name = "navBarControl1";
      this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.ExplorerBar;
      this.navBarControl1.TabIndex = 1;
      this.navBarControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.navBarControl1_MouseClick);
      // 
      // navBarGroup1
      // 
      this.navBarGroup1.Caption = "Remove spaces";
      this.navBarGroup1.ControlContainer = this.navBarGroupControlContainer1;
      this.navBarGroup1.Expanded = true;
      this.navBarGroup1.GroupClientHeight = 112;
      this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.navBarGroup1.Name = "navBarGroup1";
      this.navBarGroup1.ItemChanged += new System.EventHandler(this.navBarGroup1_ItemChanged);
      // 
      // navBarGroup2
      // 
      this.navBarGroup2.Caption = "Change case";
      this.navBarGroup2.ControlContainer = this.navBarGroupControlContainer2;
      this.navBarGroup2.GroupClientHeight = 134;
      this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.navBarGroup2.Name = "navBarGroup2";
      this.navBarGroup2.ItemChanged += new System.EventHandler(this.navBarGroup2_ItemChanged);
      // 
      // navBarGroup3
      // 
      this.navBarGroup3.Caption = "Remove characters";
      this.navBarGroup3.ControlContainer = this.navBarGroupControlContainer3;
      this.navBarGroup3.GroupClientHeight = 166;
      this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.navBarGroup3.Name = "navBarGroup3";
      this.navBarGroup3.ItemChanged += new System.EventHandler(this.navBarGroup3_ItemChanged);
      // 
      // navBarGroup4
      // 
      this.navBarGroup4.Caption = "Convert";
      this.navBarGroup4.ControlContainer = this.navBarGroupControlContainer4;
      this.navBarGroup4.GroupClientHeight = 134;
      this.navBarGroup4.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.navBarGroup4.Name = "navBarGroup4";
      this.navBarGroup4.ItemChanged += new System.EventHandler(this.navBarGroup4_ItemChanged);
      // 
      // navBarGroupControlContainer1..4: each holds its group's panel
      // 
      this.navBarGroupControlContainer1.Size = new System.Drawing.Size(323, 112);
      this.navBarGroupControlContainer1.Controls.Add(this.panelControl1);
      this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
      this.navBarGroupControlContainer2.Size = new System.Drawing.Size(323, 134);
      this.navBarGroupControlContainer2.Controls.Add(this.panelControl3);
      this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
      this.navBarGroupControlContainer3.Size = new System.Drawing.Size(323, 166);
      this.navBarGroupControlContainer3.Controls.Add(this.panelControl2);
      this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
      this.navBarGroupControlContainer4.Size = new System.Drawing.Size(323, 134);
      this.navBarGroupControlContainer4.Controls.Add(this.panelControl4);
      this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
      // 
      // panelControl1 (Remove spaces)
      // 
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Size = new System.Drawing.Size(323, 112);
      this.panelControl1.Controls.Add(this.chTrimTrailingLeadingSpaces);
      this.panelControl1.Controls.Add(this.labelControl2);
      this.panelControl1.Controls.Add(this.chTrimSpacesBetween);
      this.panelControl1.Controls.Add(this.labelControl1);
      this.panelControl1.Controls.Add(this.chRemoveNbsp);
      this.panelControl1.Controls.Add(this.labelControl6);
      this.panelControl1.Controls.Add(this.btnRun1);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Name = "panelControl1";
      this.chTrimTrailingLeadingSpaces.Checked = true;
      this.chTrimTrailingLeadingSpaces.Location = new System.Drawing.Point(8, 8);
      this.chTrimTrailingLeadingSpaces.Name = "chTrimTrailingLeadingSpaces";
      this.chTrimTrailingLeadingSpaces.Properties.Caption = "Trim leading and trailing spaces";
      this.chTrimTrailingLeadingSpaces.Size = new System.Drawing.Size(210, 19);
      this.chTrimTrailingLeadingSpaces.CheckedChanged += new System.EventHandler(this.chTrimTrailingLeadingSpaces_CheckedChanged);
      this.labelControl2.Location = new System.Drawing.Point(222, 11);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Text = "\" a \" -> \"a\"";
      this.chTrimSpacesBetween.Location = new System.Drawing.Point(8, 30);
      this.chTrimSpacesBetween.Name = "chTrimSpacesBetween";
      this.chTrimSpacesBetween.Properties.Caption = "Collapse runs of spaces";
      this.chTrimSpacesBetween.Size = new System.Drawing.Size(210, 19);
      this.chTrimSpacesBetween.CheckedChanged += new System.EventHandler(this.chTrimSpacesBetween_CheckedChanged);
      this.labelControl1.Location = new System.Drawing.Point(222, 33);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Text = "\"a   b\" -> \"a b\"";
      this.chRemoveNbsp.Location = new System.Drawing.Point(8, 52);
      this.chRemoveNbsp.Name = "chRemoveNbsp";
      this.chRemoveNbsp.Properties.Caption = "Remove \"&&nbsp;\"";
      this.chRemoveNbsp.Size = new System.Drawing.Size(210, 19);
      this.chRemoveNbsp.CheckedChanged += new System.EventHandler(this.chRemoveNbsp_CheckedChanged);
      this.labelControl6.Location = new System.Drawing.Point(222, 55);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Text = "\"a&&nbsp;b\" -> \"ab\"";
      this.btnRun1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnRun1.Location = new System.Drawing.Point(240, 80);
      this.btnRun1.Name = "btnRun1";
      this.btnRun1.Size = new System.Drawing.Size(70, 24);
      this.btnRun1.Text = "Run";
      this.btnRun1.Click += new System.EventHandler(this.btnRun1_Click);
      this.btnRun1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnRun1_KeyPress);
      // 
      // panelControl3 (Change case); the case list (cbCase) is kept but not shown
      // 
      this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl3.Size = new System.Drawing.Size(323, 134);
      this.panelControl3.Controls.Add(this.laChangeCase);
      this.panelControl3.Controls.Add(this.cbCase);
      this.panelControl3.Controls.Add(this.chChangeCaseUpper);
      this.panelControl3.Controls.Add(this.labelControl7);
      this.panelControl3.Controls.Add(this.chChangeCaseLower);
      this.panelControl3.Controls.Add(this.labelControl4);
      this.panelControl3.Controls.Add(this.chChangeCaseProper);
      this.panelControl3.Controls.Add(this.labelControl5);
      this.panelControl3.Controls.Add(this.chChCapitalizeEachCell);
      this.panelControl3.Controls.Add(this.labelControl8);
      this.panelControl3.Controls.Add(this.btnRun2);
      this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl3.Name = "panelControl3";
      this.panelControl3.DoubleClick += new System.EventHandler(this.panelControl3_DoubleClick);
      this.laChangeCase.Name = "laChangeCase";
      this.laChangeCase.Text = "Case:";
      this.laChangeCase.Visible = false;
      this.cbCase.Name = "cbCase";
      this.cbCase.Visible = false;
      this.cbCase.TextChanged += new System.EventHandler(this.cbCase_TextChanged);
      this.chChangeCaseUpper.Checked = true;
      this.chChangeCaseUpper.Location = new System.Drawing.Point(8, 8);
      this.chChangeCaseUpper.Name = "chChangeCaseUpper";
      this.chChangeCaseUpper.Properties.Caption = "UPPERCASE";
      this.chChangeCaseUpper.Size = new System.Drawing.Size(210, 19);
      this.chChangeCaseUpper.CheckedChanged += new System.EventHandler(this.chChangeCaseUpper_CheckedChanged);
      this.labelControl7.Location = new System.Drawing.Point(222, 11);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Text = "\"ab\" -> \"AB\"";
      this.chChangeCaseLower.Location = new System.Drawing.Point(8, 30);
      this.chChangeCaseLower.Name = "chChangeCaseLower";
      this.chChangeCaseLower.Properties.Caption = "lowercase";
      this.chChangeCaseLower.Size = new System.Drawing.Size(210, 19);
      this.chChangeCaseLower.CheckedChanged += new System.EventHandler(this.chChangeCaseLower_CheckedChanged);
      this.labelControl4.Location = new System.Drawing.Point(222, 33);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Text = "\"AB\" -> \"ab\"";
      this.chChangeCaseProper.Location = new System.Drawing.Point(8, 52);
      this.chChangeCaseProper.Name = "chChangeCaseProper";
      this.chChangeCaseProper.Properties.Caption = "Capitalize Each Word";
      this.chChangeCaseProper.Size = new System.Drawing.Size(210, 19);
      this.chChangeCaseProper.CheckedChanged += new System.EventHandler(this.chChangeCaseProper_CheckedChanged);
      this.labelControl5.Location = new System.Drawing.Point(222, 55);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Text = "\"a b\" -> \"A B\"";
      this.chChCapitalizeEachCell.Location = new System.Drawing.Point(8, 74);
      this.chChCapitalizeEachCell.Name = "chChCapitalizeEachCell";
      this.chChCapitalizeEachCell.Properties.Caption = "Capitalize each cell";
      this.chChCapitalizeEachCell.Size = new System.Drawing.Size(210, 19);
      this.chChCapitalizeEachCell.CheckedChanged += new System.EventHandler(this.chChCapitalizeEachCell_CheckedChanged);
      this.labelControl8.Location = new System.Drawing.Point(222, 77);
      this.labelControl8.Name = "labelControl8";
      this.labelControl8.Text = "\"a b\" -> \"A b\"";
      this.btnRun2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnRun2.Location = new System.Drawing.Point(240, 102);
      this.btnRun2.Name = "btnRun2";
      this.btnRun2.Size = new System.Drawing.Size(70, 24);
      this.btnRun2.Text = "Run";
      this.btnRun2.Click += new System.EventHandler(this.btnRun2_Click);
      this.btnRun2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnRun2_KeyPress);
      // 
      // panelControl2 (Remove characters)
      // 
      this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl2.Size = new System.Drawing.Size(323, 166);
      this.panelControl2.Controls.Add(this.chRemoveNonPrintingCharacters);
      this.panelControl2.Controls.Add(this.labelControl9);
      this.panelControl2.Controls.Add(this.chRemoveDigitalCharacters);
      this.panelControl2.Controls.Add(this.labelControl10);
      this.panelControl2.Controls.Add(this.chRemoveLetterCharacters);
      this.panelControl2.Controls.Add(this.labelControl11);
      this.panelControl2.Controls.Add(this.chRemoveSymbolCharacters);
      this.panelControl2.Controls.Add(this.labelControl12);
      this.panelControl2.Controls.Add(this.chRemoveCustomCharacters);
      this.panelControl2.Controls.Add(this.cbCustomCharacters);
      this.panelControl2.Controls.Add(this.labelControl13);
      this.panelControl2.Controls.Add(this.btnRun3);
      this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl2.Name = "panelControl2";
      this.chRemoveNonPrintingCharacters.Checked = true;
      this.chRemoveNonPrintingCharacters.Location = new System.Drawing.Point(8, 8);
      this.chRemoveNonPrintingCharacters.Name = "chRemoveNonPrintingCharacters";
      this.chRemoveNonPrintingCharacters.Properties.Caption = "Non-printing characters";
      this.chRemoveNonPrintingCharacters.Size = new System.Drawing.Size(210, 19);
      this.chRemoveNonPrintingCharacters.CheckedChanged += new System.EventHandler(this.chRemoveNonPrintingCharacters_CheckedChanged);
      this.labelControl9.Location = new System.Drawing.Point(222, 11);
      this.labelControl9.Name = "labelControl9";
      this.labelControl9.Text = "line breaks, tabs";
      this.chRemoveDigitalCharacters.Location = new System.Drawing.Point(8, 30);
      this.chRemoveDigitalCharacters.Name = "chRemoveDigitalCharacters";
      this.chRemoveDigitalCharacters.Properties.Caption = "Digits";
      this.chRemoveDigitalCharacters.Size = new System.Drawing.Size(210, 19);
      this.chRemoveDigitalCharacters.CheckedChanged += new System.EventHandler(this.chRemoveDigitalCharacters_CheckedChanged);
      this.labelControl10.Location = new System.Drawing.Point(222, 33);
      this.labelControl10.Name = "labelControl10";
      this.labelControl10.Text = "\"a1b2\" -> \"ab\"";
      this.chRemoveLetterCharacters.Location = new System.Drawing.Point(8, 52);
      this.chRemoveLetterCharacters.Name = "chRemoveLetterCharacters";
      this.chRemoveLetterCharacters.Properties.Caption = "Letters";
      this.chRemoveLetterCharacters.Size = new System.Drawing.Size(210, 19);
      this.chRemoveLetterCharacters.CheckedChanged += new System.EventHandler(this.chRemoveLetterCharacters_CheckedChanged);
      this.labelControl11.Location = new System.Drawing.Point(222, 55);
      this.labelControl11.Name = "labelControl11";
      this.labelControl11.Text = "\"a1b2\" -> \"12\"";
      this.chRemoveSymbolCharacters.Location = new System.Drawing.Point(8, 74);
      this.chRemoveSymbolCharacters.Name = "chRemoveSymbolCharacters";
      this.chRemoveSymbolCharacters.Properties.Caption = "Punctuation and symbols";
      this.chRemoveSymbolCharacters.Size = new System.Drawing.Size(210, 19);
      this.chRemoveSymbolCharacters.CheckedChanged += new System.EventHandler(this.chRemoveSymbolCharacters_CheckedChanged);
      this.labelControl12.Location = new System.Drawing.Point(222, 77);
      this.labelControl12.Name = "labelControl12";
      this.labelControl12.Text = "\"a,b$\" -> \"ab\"";
      this.chRemoveCustomCharacters.Location = new System.Drawing.Point(8, 96);
      this.chRemoveCustomCharacters.Name = "chRemoveCustomCharacters";
      this.chRemoveCustomCharacters.Properties.Caption = "These characters:";
      this.chRemoveCustomCharacters.Size = new System.Drawing.Size(130, 19);
      this.chRemoveCustomCharacters.CheckedChanged += new System.EventHandler(this.chRemoveCustomCharacters_CheckedChanged);
      this.cbCustomCharacters.Location = new System.Drawing.Point(140, 95);
      this.cbCustomCharacters.Name = "cbCustomCharacters";
      this.cbCustomCharacters.Size = new System.Drawing.Size(170, 20);
      this.cbCustomCharacters.TextChanged += new System.EventHandler(this.cbCustomCharacters_TextChanged);
      this.labelControl13.Location = new System.Drawing.Point(26, 118);
      this.labelControl13.Name = "labelControl13";
      this.labelControl13.Text = "each character typed is removed";
      this.btnRun3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnRun3.Location = new System.Drawing.Point(240, 134);
      this.btnRun3.Name = "btnRun3";
      this.btnRun3.Size = new System.Drawing.Size(70, 24);
      this.btnRun3.Text = "Run";
      this.btnRun3.Click += new System.EventHandler(this.btnRun3_Click);
      this.btnRun3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnRun3_KeyPress);
      // 
      // panelControl4 (Convert); cbChar1 and cbChar2 take one character
      // 
      this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl4.Size = new System.Drawing.Size(323, 134);
      this.panelControl4.Controls.Add(this.chTextToNumber);
      this.panelControl4.Controls.Add(this.labelControl3);
      this.panelControl4.Controls.Add(this.chCharSetToSymbol);
      this.panelControl4.Controls.Add(this.cbCharSet);
      this.panelControl4.Controls.Add(this.labelControl16);
      this.panelControl4.Controls.Add(this.cbChar1);
      this.panelControl4.Controls.Add(this.labelControl14);
      this.panelControl4.Controls.Add(this.chCarriageReturnToSymbol);
      this.panelControl4.Controls.Add(this.labelControl15);
      this.panelControl4.Controls.Add(this.cbChar2);
      this.panelControl4.Controls.Add(this.btnRun4);
      this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl4.Name = "panelControl4";
      this.chTextToNumber.Checked = true;
      this.chTextToNumber.Location = new System.Drawing.Point(8, 8);
      this.chTextToNumber.Name = "chTextToNumber";
      this.chTextToNumber.Properties.Caption = "Text to numbers";
      this.chTextToNumber.Size = new System.Drawing.Size(210, 19);
      this.chTextToNumber.CheckedChanged += new System.EventHandler(this.chTextToNumber_CheckedChanged);
      this.labelControl3.Location = new System.Drawing.Point(222, 11);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Text = "\"'1 234\" -> 1234";
      this.chCharSetToSymbol.Location = new System.Drawing.Point(8, 30);
      this.chCharSetToSymbol.Name = "chCharSetToSymbol";
      this.chCharSetToSymbol.Properties.Caption = "Replace";
      this.chCharSetToSymbol.Size = new System.Drawing.Size(130, 19);
      this.chCharSetToSymbol.CheckedChanged += new System.EventHandler(this.chCharSetToSymbol_CheckedChanged);
      this.cbCharSet.Location = new System.Drawing.Point(140, 29);
      this.cbCharSet.Name = "cbCharSet";
      this.cbCharSet.Size = new System.Drawing.Size(100, 20);
      this.cbCharSet.TextChanged += new System.EventHandler(this.cbCharSet_TextChanged);
      this.labelControl16.Location = new System.Drawing.Point(246, 32);
      this.labelControl16.Name = "labelControl16";
      this.labelControl16.Text = "with";
      this.cbChar1.Location = new System.Drawing.Point(272, 29);
      this.cbChar1.Name = "cbChar1";
      this.cbChar1.Size = new System.Drawing.Size(38, 20);
      this.cbChar1.Properties.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cbChar1_Properties_EditValueChanging);
      this.cbChar1.TextChanged += new System.EventHandler(this.cbChar1_TextChanged);
      this.labelControl14.Location = new System.Drawing.Point(26, 52);
      this.labelControl14.Name = "labelControl14";
      this.labelControl14.Text = "each character of the set by the symbol";
      this.chCarriageReturnToSymbol.Location = new System.Drawing.Point(8, 70);
      this.chCarriageReturnToSymbol.Name = "chCarriageReturnToSymbol";
      this.chCarriageReturnToSymbol.Properties.Caption = "Replace line breaks";
      this.chCarriageReturnToSymbol.Size = new System.Drawing.Size(232, 19);
      this.chCarriageReturnToSymbol.CheckedChanged += new System.EventHandler(this.chCarriageReturnToSymbol_CheckedChanged);
      this.labelControl15.Location = new System.Drawing.Point(246, 73);
      this.labelControl15.Name = "labelControl15";
      this.labelControl15.Text = "with";
      this.cbChar2.Location = new System.Drawing.Point(272, 69);
      this.cbChar2.Name = "cbChar2";
      this.cbChar2.Size = new System.Drawing.Size(38, 20);
      this.cbChar2.Properties.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cbChar2_Properties_EditValueChanging);
      this.cbChar2.TextChanged += new System.EventHandler(this.cbChar2_TextChanged);
      this.btnRun4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnRun4.Location = new System.Drawing.Point(240, 102);
      this.btnRun4.Name = "btnRun4";
      this.btnRun4.Size = new System.Drawing.Size(70, 24);
      this.btnRun4.Text = "Run";
      this.btnRun4.Click += new System.EventHandler(this.btnRun4_Click);
      this.btnRun4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnRun4_KeyPress);
      // 
      // DataManagerPane
      // 
      this.ClientSize = new System.Drawing.Size(355, 640);
      this.Controls.Add(this.taskPaneTemplate1);
      this.Name = "DataManagerPane";
      this.Text = "Cell Cleaner for Microsoft Excel";
      this.Activated += new System.EventHandler(this.DataManagerPane_Activated);
      this.Load += new System.EventHandler(this.DataManagerPane_Load);
      this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.DataManagerPane_ADXSplitterMove);
      this.ADXPostMessageReceived += new AddinExpress.XL.ADXPostMessageReceivedEventHandler(this.DataManagerPane_ADXPostMessageReceived);
      this.ADXBeforeCellEdit += new AddinExpress.XL.ADXBeforeCellEditEventHandler(this.DataManagerPane_ADXBeforeCellEdit);
      this.ADXAfterCellEdit += new AddinExpress.XL.ADXAfterCellEditEventHandler(this.DataManagerPane_ADXAfterCellEdit);
      this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.DataManagerPane_ADXCloseButtonClick);
      this.ADXBeforeTaskPaneShow += new AddinExpress.XL.ADXBeforeTaskPaneShowEventHandler(this.DataManagerPane_ADXBeforeTaskPaneShow);
      this.ADXAfterTaskPaneShow += new AddinExpress.XL.ADXAfterTaskPaneShowEventHandler(this.DataManagerPane_ADXAfterTaskPaneShow);
      this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.DataManagerPane_ADXAfterTaskPaneHide);
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
      this.taskPaneTemplate1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
