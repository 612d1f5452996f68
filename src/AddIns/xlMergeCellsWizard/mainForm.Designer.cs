using AddinExpress.AddIns.Templates;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.Addins.Common.XL; 
using AddinExpress.Addins.Common; 
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.XL;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
namespace AddinExpress.AddIns.xlMergeCellsWizard
{
    public class mainForm : Form
    {
        private IContainer components = null;

        private System.Windows.Forms.HelpProvider helpProvider1;		
        private AddinExpress.AddIns.Templates.DialogTemplate dialogTemplate1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.GroupControl gbAdvanced;
        private DevExpress.XtraEditors.CheckEdit chBackUpWorksheet;
        private DevExpress.XtraEditors.CheckEdit chWrapText;
        private DevExpress.XtraEditors.CheckEdit chIgnoreEmptyCells;
        private DevExpress.XtraEditors.CheckEdit chMerge;
        private DevExpress.XtraEditors.CheckEdit chClear;
        private DevExpress.XtraEditors.GroupControl gbSeparator;
        private DevExpress.XtraEditors.ComboBoxEdit cbSeparator;
        private DevExpress.XtraEditors.CheckEdit rbOtherSep;
        private DevExpress.XtraEditors.CheckEdit rbSemicolonSep;
        private DevExpress.XtraEditors.CheckEdit rbCommaSep;
        private DevExpress.XtraEditors.CheckEdit rbSpaceSep;
        private DevExpress.XtraEditors.CheckEdit rbLineBreakSep;
        private DevExpress.XtraEditors.LabelControl lblMethod;
        private DevExpress.XtraEditors.ComboBoxEdit cbMethod;
        private DevExpress.XtraEditors.LabelControl lbl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbDirection;

	    protected override void Dispose(bool disposing)
	    {
		    if (disposing && (this.components != null))
		    {
			    this.components.Dispose();
		    }
		    base.Dispose(disposing);
	    }


	    private void InitializeComponent()
        {
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.dialogTemplate1 = new AddinExpress.AddIns.Templates.DialogTemplate();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gbSeparator = new DevExpress.XtraEditors.GroupControl();
            this.cbSeparator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rbOtherSep = new DevExpress.XtraEditors.CheckEdit();
            this.rbSemicolonSep = new DevExpress.XtraEditors.CheckEdit();
            this.rbCommaSep = new DevExpress.XtraEditors.CheckEdit();
            this.rbSpaceSep = new DevExpress.XtraEditors.CheckEdit();
            this.rbLineBreakSep = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblMethod = new DevExpress.XtraEditors.LabelControl();
            this.cbMethod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gbAdvanced = new DevExpress.XtraEditors.GroupControl();
            this.chBackUpWorksheet = new DevExpress.XtraEditors.CheckEdit();
            this.chWrapText = new DevExpress.XtraEditors.CheckEdit();
            this.chIgnoreEmptyCells = new DevExpress.XtraEditors.CheckEdit();
            this.chMerge = new DevExpress.XtraEditors.CheckEdit();
            this.chClear = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.lbl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbDirection = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).SuspendLayout();
            ((System.Windows.Forms.Control)this.dialogTemplate1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.panelControl2).BeginInit();
            ((System.Windows.Forms.Control)this.panelControl2).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gbSeparator).BeginInit();
            ((System.Windows.Forms.Control)this.gbSeparator).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.cbSeparator.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rbOtherSep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rbSemicolonSep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rbCommaSep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rbSpaceSep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rbLineBreakSep.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.panelControl1).BeginInit();
            ((System.Windows.Forms.Control)this.panelControl1).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.cbMethod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gbAdvanced).BeginInit();
            ((System.Windows.Forms.Control)this.gbAdvanced).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.chBackUpWorksheet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chWrapText.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chIgnoreEmptyCells.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chMerge.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chClear.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.panelControl3).BeginInit();
            ((System.Windows.Forms.Control)this.panelControl3).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.cbDirection.Properties).BeginInit();
            base.SuspendLayout();
            ((System.Windows.Forms.Control)this.dialogTemplate1).Dock = DockStyle.Fill;
            this.dialogTemplate1.EnableOkButton = true;
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Controls.Add(this.panelControl2);
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Dock = DockStyle.Fill;
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Location = new Point(6, 6);
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Margin = new Padding(4);
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Name = "Panel";
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).Size = new Size(330, 338);
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).TabIndex = 14;
            ((System.Windows.Forms.Control)this.dialogTemplate1).Location = new Point(0, 0);
            ((System.Windows.Forms.Control)this.dialogTemplate1).Margin = new Padding(4);
            ((System.Windows.Forms.Control)this.dialogTemplate1).MinimumSize = new Size(250, 250);
            ((System.Windows.Forms.Control)this.dialogTemplate1).Name = "dialogTemplate1";
            this.dialogTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.dialogTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
            this.dialogTemplate1.ShowSupportButton = DevExpress.XtraBars.BarItemVisibility.Always;
            ((System.Windows.Forms.Control)this.dialogTemplate1).Size = new Size(342, 376);
            ((System.Windows.Forms.Control)this.dialogTemplate1).TabIndex = 2;
            this.dialogTemplate1.TextOkButton = "Ok";
            this.dialogTemplate1.AdxOkClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.btnOk_Click);
            this.dialogTemplate1.AdxCancelClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.btnCancel_Click);
            this.dialogTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate1_AdxAboutClick);
            this.dialogTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate1_AdxHelpClick);
            this.dialogTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate1_AdxSupportClick);
            this.dialogTemplate1.AdxLogoClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate1_AdxLogoClick);
            this.dialogTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate1_AdxActivateClick);
            this.panelControl2.Appearance.BackColor = Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ((System.Windows.Forms.Control)this.panelControl2).Controls.Add(this.gbSeparator);
            ((System.Windows.Forms.Control)this.panelControl2).Controls.Add(this.panelControl1);
            ((System.Windows.Forms.Control)this.panelControl2).Controls.Add(this.gbAdvanced);
            ((System.Windows.Forms.Control)this.panelControl2).Controls.Add(this.panelControl3);
            ((System.Windows.Forms.Control)this.panelControl2).Dock = DockStyle.Fill;
            ((System.Windows.Forms.Control)this.panelControl2).Location = new Point(2, 2);
            this.panelControl2.LookAndFeel.SkinName = "iMaginary";
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            ((System.Windows.Forms.Control)this.panelControl2).Name = "panelControl2";
            ((System.Windows.Forms.Control)this.panelControl2).Padding = new Padding(6);
            ((System.Windows.Forms.Control)this.panelControl2).Size = new Size(326, 334);
            ((System.Windows.Forms.Control)this.panelControl2).TabIndex = 2;
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.cbSeparator);
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.rbOtherSep);
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.rbSemicolonSep);
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.rbCommaSep);
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.rbSpaceSep);
            ((System.Windows.Forms.Control)this.gbSeparator).Controls.Add(this.rbLineBreakSep);
            ((System.Windows.Forms.Control)this.gbSeparator).Dock = DockStyle.Bottom;
            ((System.Windows.Forms.Control)this.gbSeparator).Location = new Point(6, 41);
            this.gbSeparator.LookAndFeel.SkinName = "iMaginary";
            ((System.Windows.Forms.Control)this.gbSeparator).Name = "gbSeparator";
            ((System.Windows.Forms.Control)this.gbSeparator).Size = new Size(314, 104);
            ((System.Windows.Forms.Control)this.gbSeparator).TabIndex = 1;
            ((System.Windows.Forms.Control)this.gbSeparator).Text = "groupControl1";
            ((System.Windows.Forms.Control)this.cbSeparator).Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ((System.Windows.Forms.Control)this.cbSeparator).Location = new Point(152, 0x49);
            ((System.Windows.Forms.Control)this.cbSeparator).Name = "cbSeparator";
            this.cbSeparator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            ((System.Windows.Forms.Control)this.cbSeparator).Size = new Size(155, 20);
            ((System.Windows.Forms.Control)this.cbSeparator).TabIndex = 5;
            ((System.Windows.Forms.Control)this.cbSeparator).KeyDown += new KeyEventHandler(this.cbSeparator_KeyDown);
            ((System.Windows.Forms.Control)this.rbOtherSep).Location = new Point(8, 0x49);
            ((System.Windows.Forms.Control)this.rbOtherSep).Name = "rbOtherSep";
            this.rbOtherSep.Properties.Caption = "checkEdit5";
            this.rbOtherSep.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbOtherSep.Properties.RadioGroupIndex = 2;
            ((System.Windows.Forms.Control)this.rbOtherSep).Size = new Size(0x59, 0x13);
            ((System.Windows.Forms.Control)this.rbOtherSep).TabIndex = 4;
            this.rbOtherSep.TabStop = false;
            this.rbOtherSep.CheckedChanged += new EventHandler(this.rbOtherSep_CheckedChanged);
            ((System.Windows.Forms.Control)this.rbSemicolonSep).Location = new Point(0x70, 0x30);
            ((System.Windows.Forms.Control)this.rbSemicolonSep).Name = "rbSemicolonSep";
            this.rbSemicolonSep.Properties.Caption = "checkEdit4";
            this.rbSemicolonSep.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSemicolonSep.Properties.RadioGroupIndex = 2;
            ((System.Windows.Forms.Control)this.rbSemicolonSep).Size = new Size(0x4b, 0x13);
            ((System.Windows.Forms.Control)this.rbSemicolonSep).TabIndex = 3;
            this.rbSemicolonSep.TabStop = false;
            ((System.Windows.Forms.Control)this.rbCommaSep).Location = new Point(8, 0x30);
            ((System.Windows.Forms.Control)this.rbCommaSep).Name = "rbCommaSep";
            this.rbCommaSep.Properties.Caption = "checkEdit3";
            this.rbCommaSep.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbCommaSep.Properties.RadioGroupIndex = 2;
            ((System.Windows.Forms.Control)this.rbCommaSep).Size = new Size(0x59, 0x13);
            ((System.Windows.Forms.Control)this.rbCommaSep).TabIndex = 2;
            this.rbCommaSep.TabStop = false;
            ((System.Windows.Forms.Control)this.rbSpaceSep).Location = new Point(0x70, 0x17);
            ((System.Windows.Forms.Control)this.rbSpaceSep).Name = "rbSpaceSep";
            this.rbSpaceSep.Properties.Caption = "checkEdit2";
            this.rbSpaceSep.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSpaceSep.Properties.RadioGroupIndex = 2;
            ((System.Windows.Forms.Control)this.rbSpaceSep).Size = new Size(0x4b, 0x13);
            ((System.Windows.Forms.Control)this.rbSpaceSep).TabIndex = 1;
            this.rbSpaceSep.TabStop = false;
            this.rbLineBreakSep.EditValue = true;
            ((System.Windows.Forms.Control)this.rbLineBreakSep).Location = new Point(8, 0x17);
            ((System.Windows.Forms.Control)this.rbLineBreakSep).Name = "rbLineBreakSep";
            this.rbLineBreakSep.Properties.Caption = "checkEdit1";
            this.rbLineBreakSep.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbLineBreakSep.Properties.RadioGroupIndex = 2;
            ((System.Windows.Forms.Control)this.rbLineBreakSep).Size = new Size(0x59, 0x13);
            ((System.Windows.Forms.Control)this.rbLineBreakSep).TabIndex = 0;
            this.panelControl1.Appearance.BackColor = Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ((System.Windows.Forms.Control)this.panelControl1).Controls.Add(this.lblMethod);
            ((System.Windows.Forms.Control)this.panelControl1).Controls.Add(this.cbMethod);
            ((System.Windows.Forms.Control)this.panelControl1).Dock = DockStyle.Bottom;
            ((System.Windows.Forms.Control)this.panelControl1).Location = new Point(6, 0x91);
            ((System.Windows.Forms.Control)this.panelControl1).Name = "panelControl1";
            ((System.Windows.Forms.Control)this.panelControl1).Size = new Size(314, 0x24);
            ((System.Windows.Forms.Control)this.panelControl1).TabIndex = 6;
            ((System.Windows.Forms.Control)this.lblMethod).Location = new Point(10, 11);
            ((System.Windows.Forms.Control)this.lblMethod).Name = "lblMethod";
            ((System.Windows.Forms.Control)this.lblMethod).Size = new Size(0x2e, 13);
            ((System.Windows.Forms.Control)this.lblMethod).TabIndex = 7;
            ((System.Windows.Forms.Control)this.lblMethod).Text = "lblMethod";
            ((System.Windows.Forms.Control)this.cbMethod).Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ((System.Windows.Forms.Control)this.cbMethod).Location = new Point(0x97, 8);
            ((System.Windows.Forms.Control)this.cbMethod).Name = "cbMethod";
            this.cbMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cbMethod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            ((System.Windows.Forms.Control)this.cbMethod).Size = new Size(0xa3, 20);
            ((System.Windows.Forms.Control)this.cbMethod).TabIndex = 6;
            this.gbAdvanced.Appearance.BackColor = Color.FromArgb(0xea, 0xef, 0xf3);
            this.gbAdvanced.Appearance.Options.UseBackColor = true;
            ((System.Windows.Forms.Control)this.gbAdvanced).Controls.Add(this.chBackUpWorksheet);
            ((System.Windows.Forms.Control)this.gbAdvanced).Controls.Add(this.chWrapText);
            ((System.Windows.Forms.Control)this.gbAdvanced).Controls.Add(this.chIgnoreEmptyCells);
            ((System.Windows.Forms.Control)this.gbAdvanced).Controls.Add(this.chMerge);
            ((System.Windows.Forms.Control)this.gbAdvanced).Controls.Add(this.chClear);
            ((System.Windows.Forms.Control)this.gbAdvanced).Dock = DockStyle.Bottom;
            ((System.Windows.Forms.Control)this.gbAdvanced).Location = new Point(6, 0xb5);
            this.gbAdvanced.LookAndFeel.SkinName = "iMaginary";
            ((System.Windows.Forms.Control)this.gbAdvanced).Name = "gbAdvanced";
            ((System.Windows.Forms.Control)this.gbAdvanced).Size = new Size(314, 0x93);
            ((System.Windows.Forms.Control)this.gbAdvanced).TabIndex = 3;
            ((System.Windows.Forms.Control)this.gbAdvanced).Text = "groupControl2";
            ((System.Windows.Forms.Control)this.chBackUpWorksheet).Location = new Point(10, 0x79);
            ((System.Windows.Forms.Control)this.chBackUpWorksheet).Name = "chBackUpWorksheet";
            this.chBackUpWorksheet.Properties.Caption = "checkEdit10";
            ((System.Windows.Forms.Control)this.chBackUpWorksheet).Size = new Size(0xfb, 0x13);
            ((System.Windows.Forms.Control)this.chBackUpWorksheet).TabIndex = 4;
            ((System.Windows.Forms.Control)this.chWrapText).Location = new Point(10, 0x60);
            ((System.Windows.Forms.Control)this.chWrapText).Name = "chWrapText";
            this.chWrapText.Properties.Caption = "checkEdit9";
            ((System.Windows.Forms.Control)this.chWrapText).Size = new Size(0xfb, 0x13);
            ((System.Windows.Forms.Control)this.chWrapText).TabIndex = 3;
            ((System.Windows.Forms.Control)this.chIgnoreEmptyCells).Location = new Point(10, 0x48);
            ((System.Windows.Forms.Control)this.chIgnoreEmptyCells).Name = "chIgnoreEmptyCells";
            this.chIgnoreEmptyCells.Properties.Caption = "checkEdit8";
            ((System.Windows.Forms.Control)this.chIgnoreEmptyCells).Size = new Size(0xfb, 0x13);
            ((System.Windows.Forms.Control)this.chIgnoreEmptyCells).TabIndex = 2;
            ((System.Windows.Forms.Control)this.chMerge).Location = new Point(10, 0x2f);
            ((System.Windows.Forms.Control)this.chMerge).Name = "chMerge";
            this.chMerge.Properties.Caption = "checkEdit7";
            ((System.Windows.Forms.Control)this.chMerge).Size = new Size(0xfb, 0x13);
            ((System.Windows.Forms.Control)this.chMerge).TabIndex = 1;
            this.chMerge.CheckedChanged += new EventHandler(this.chMerge_CheckedChanged);
            ((System.Windows.Forms.Control)this.chClear).Location = new Point(10, 0x16);
            ((System.Windows.Forms.Control)this.chClear).Name = "chClear";
            this.chClear.Properties.Caption = "checkEdit6";
            ((System.Windows.Forms.Control)this.chClear).Size = new Size(0xfb, 0x13);
            ((System.Windows.Forms.Control)this.chClear).TabIndex = 0;
            this.panelControl3.Appearance.BackColor = Color.Transparent;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ((System.Windows.Forms.Control)this.panelControl3).Controls.Add(this.lbl1);
            ((System.Windows.Forms.Control)this.panelControl3).Controls.Add(this.cbDirection);
            ((System.Windows.Forms.Control)this.panelControl3).Dock = DockStyle.Top;
            ((System.Windows.Forms.Control)this.panelControl3).Location = new Point(6, 6);
            ((System.Windows.Forms.Control)this.panelControl3).Name = "panelControl3";
            ((System.Windows.Forms.Control)this.panelControl3).Size = new Size(314, 0x24);
            ((System.Windows.Forms.Control)this.panelControl3).TabIndex = 7;
            ((System.Windows.Forms.Control)this.lbl1).Location = new Point(10, 9);
            ((System.Windows.Forms.Control)this.lbl1).Name = "lbl1";
            ((System.Windows.Forms.Control)this.lbl1).Size = new Size(0x3f, 13);
            ((System.Windows.Forms.Control)this.lbl1).TabIndex = 6;
            ((System.Windows.Forms.Control)this.lbl1).Text = "labelControl1";
            ((System.Windows.Forms.Control)this.cbDirection).Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ((System.Windows.Forms.Control)this.cbDirection).Location = new Point(0x97, 6);
            ((System.Windows.Forms.Control)this.cbDirection).Name = "cbDirection";
            this.cbDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cbDirection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            ((System.Windows.Forms.Control)this.cbDirection).Size = new Size(0xa3, 20);
            ((System.Windows.Forms.Control)this.cbDirection).TabIndex = 5;
            this.cbDirection.SelectedIndexChanged += new EventHandler(this.cbDirection_SelectedIndexChanged);
            this.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x156, 0x178);
            base.Controls.Add(this.dialogTemplate1);
            this.BackColor = SystemColors.Control;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "mainForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "mainForm";
            base.FormClosing += new FormClosingEventHandler(this.mainForm_FormClosing);
            base.Load += new EventHandler(this.mainForm_Load);
            base.KeyDown += new KeyEventHandler(this.mainForm_KeyDown);
            ((System.Windows.Forms.Control)this.dialogTemplate1.InnerPanel).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.dialogTemplate1).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.panelControl2).EndInit();
            ((System.Windows.Forms.Control)this.panelControl2).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gbSeparator).EndInit();
            ((System.Windows.Forms.Control)this.gbSeparator).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.cbSeparator.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rbOtherSep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rbSemicolonSep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rbCommaSep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rbSpaceSep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rbLineBreakSep.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.panelControl1).EndInit();
            ((System.Windows.Forms.Control)this.panelControl1).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.panelControl1).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.cbMethod.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gbAdvanced).EndInit();
            ((System.Windows.Forms.Control)this.gbAdvanced).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.chBackUpWorksheet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chWrapText.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chIgnoreEmptyCells.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chMerge.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chClear.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.panelControl3).EndInit();
            ((System.Windows.Forms.Control)this.panelControl3).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.panelControl3).PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.cbDirection.Properties).EndInit();
            base.ResumeLayout(false);
        }

        private bool FStop;
        public bool Stop
        {
            get { return FStop; }
            set { FStop = value; }
        }
        AddinModule FAddin;
        public AddinModule AddIn
        {
            get
            {
                return AddinModule.CurrentInstance;
            }
            set
            {
                FAddin = value;
            }
        }
        
    
        public mainForm()
        {            
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            InitializeComponent();

            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                if (info.ActivatedVersion)
                {
                    dialogTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
            RegistryLoad();
            ConrtolsInitialize();
            this.CancelButton = dialogTemplate1.btnCancel;            
            AutoScaleMode = AutoScaleMode.Dpi;
            AddIn.ChangeSkinStyle(AddIn.OfficeColorScheme);

        }

        #region helpful methods

        private void ConrtolsInitialize()
        {
            this.Text = "Merge Cells Wizard";
            lbl1.Text = "Merge selected cells";
            lblMethod.Text = "Place the results to";

            gbAdvanced.Text = "Options";
            chClear.Text = "Clear the contents of selected cells";
            chMerge.Text = "Merge all areas in the selection";
            chWrapText.Text = "Wrap text";
            chBackUpWorksheet.Text = "Create a backup copy of the worksheet";
            chIgnoreEmptyCells.Text = "Skip empty cells";

            gbSeparator.Text = "Separate values with";
            rbLineBreakSep.Text = "Line break";
            rbCommaSep.Text = "Comma";
            rbSpaceSep.Text = "Space";
            rbOtherSep.Text = "Other:";
            rbSemicolonSep.Text = "Semicolon";

            if (AddIn.ExcelApp.Workbooks.Count < 1)
            {
                dialogTemplate1.EnableOkButton = false;
            }            
            cbDirection.Properties.Items.Clear();
            cbDirection.Properties.Items.Add("row by row");
            cbDirection.Properties.Items.Add("column by column");
            cbDirection.Properties.Items.Add("in one cell");
            cbDirection.SelectedIndex = 0;
            cbDirection_SelectedIndexChanged(cbDirection, null);
            cbSeparator.Enabled = rbOtherSep.Checked;
            this.dialogTemplate1.TextOkButton = "Merge";
            RegistryLoad();
        }

        private adxRegistry Reg; 
	    private void RegistrySave()
	    {
            Reg.rbLineBreakSep = rbLineBreakSep.Checked;
            Reg.rbCommaSep = rbCommaSep.Checked;
            Reg.rbSpaceSep = rbSpaceSep.Checked;
            Reg.rbSemicolonSep = rbSemicolonSep.Checked;
            Reg.rbOtherSep = rbOtherSep.Checked;
            string[] list = new string[0];
            for (int i = 0; i <= cbSeparator.Properties.Items.Count - 1; i++)
            {
                Array.Resize(ref list, i + 1);
                list[i] = cbSeparator.Properties.Items[i].ToString();
            }
            Reg.cbSeparatorList = list;
            Reg.cbSeparatorValue = cbSeparator.Text;
            Reg.cbMethodValue = cbMethod.Text;
            Reg.cbDirectionValue = cbDirection.Text;
            Reg.chClear = chClear.Checked;
            Reg.chMerge = chMerge.Checked;
            Reg.chWrapText = chWrapText.Checked;
            Reg.chBackUpWorksheet = chBackUpWorksheet.Checked;
            Reg.chIgnoreEmptyCells = chIgnoreEmptyCells.Checked;
            Reg.mainFormLocationX = this.Location.X;
            Reg.mainFormLocationY = this.Location.Y;
	    }

	    private void RegistryLoad()
	    {
            Reg = new adxRegistry(AddinModule.CurrentInstance.RegistryKey);
            rbLineBreakSep.Checked = Reg.rbLineBreakSep;
            rbCommaSep.Checked = Reg.rbCommaSep;
            rbSpaceSep.Checked = Reg.rbSpaceSep;
            rbSemicolonSep.Checked = Reg.rbSemicolonSep;
            rbOtherSep.Checked = Reg.rbOtherSep;
            cbSeparator.Properties.Items.Clear();
            if (Reg.cbSeparatorList != null)
            {
                cbSeparator.Properties.Items.AddRange(Reg.cbSeparatorList);
            }
            cbSeparator.Text = Reg.cbSeparatorValue;
            cbDirection_SelectedIndexChanged(cbDirection, null);
            cbDirection.Text = Reg.cbDirectionValue;
            cbMethod.SelectedIndex = Math.Max(0, cbMethod.Properties.Items.IndexOf(Reg.cbMethodValue));
            
            chClear.Checked = Reg.chClear;
            chMerge.Checked = Reg.chMerge;
            chWrapText.Checked = Reg.chWrapText;
            chBackUpWorksheet.Checked = Reg.chBackUpWorksheet;
            chIgnoreEmptyCells.Checked = Reg.chIgnoreEmptyCells;
	    }

        private void mainForm_Load(object sender, EventArgs e)
        {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                dialogTemplate1.EnableOkButton &= info.ActivatedVersion || info.TrialDays > 0;
            }
        }
        
        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help.chm");
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                info.ShowAboutForm(false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (AddIn.ExcelApp.Selection is Excel.Range)
            {
                long cellsCount = adxRangeUtils.CellsCount(AddIn.ExcelApp.Selection as Excel.Range);
                Excel.Range rng = AddIn.ExcelApp.Selection as Excel.Range;
                if (rng != null)
                {
                    try
                    {
                        Excel.Range fRange = adxRangeUtils.GetFilterRange(rng, true, true);
                        if (fRange != null)
                        {
                            try
                            {
                                MessageBox.Show("The selected range contains filtered rows.\n\rPlease select a different range.", "Merge Cells Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            finally
                            {
                                adxUtils.ReleaseComObject(fRange);
                            }
                        }
                        object prot = AddIn.ExcelApp.ActiveSheet;
                        if (prot != null)
                        {
                            try
                            {
                                if ((bool)prot.GetType().InvokeMember("ProtectContents", BindingFlags.GetProperty, null, prot, null) && rng.Locked != null && !false.Equals(rng.Locked))
                                {
                                    MessageBox.Show("The selected range contains protected cells.\n\rPlease unprotect the cells or select a different range.", "Merge Cells Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            finally
                            {
                                adxUtils.ReleaseComObject(prot);
                            }
                        }
                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(rng);
                    }
                }
                if ((cellsCount >= 10000) && (MessageBox.Show("You have selected more than 10 000 cells. The merge may take a few minutes. Do you want to proceed?", "Merge Cells Wizard", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK))
                {
                    return;
                }
                ProgressForm.DialogExecuteThread(new ProgressMethod(this.MergeCells), (cellsCount > 1000), null);
            }        
        
        }

        private void checkEdit10_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cbDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            Excel.Range rng = AddIn.ExcelApp.Selection as Excel.Range;
            switch (cbDirection.SelectedIndex)
            {
                case 0:
                    cbMethod.Properties.Items.Clear();
                    this.cbMethod.Properties.Items.Add("left cell");
                    this.cbMethod.Properties.Items.Add("right cell");
                    break;
                case 1:
                    cbMethod.Properties.Items.Clear();
                    this.cbMethod.Properties.Items.Add("top cell");
                    this.cbMethod.Properties.Items.Add("bottom cell");
                    break;
                case 2:
                    cbMethod.Properties.Items.Clear();
                    if (adxRangeUtils.RangeAreasCount(rng) > 1)
                    {
                        this.cbMethod.Properties.Items.Add("the first selected cell");
                        this.cbMethod.Properties.Items.Add("the last selected cell");
                    }
                    else
                    {
                        this.cbMethod.Properties.Items.Add("top-left corner");
                        this.cbMethod.Properties.Items.Add("top-right corner");
                        this.cbMethod.Properties.Items.Add("bottom-left corner");
                        this.cbMethod.Properties.Items.Add("bottom-right corner");
                    }
                    break;
                default:
                    break;
            }
            switch (cbDirection.SelectedIndex)
            {
                case 0:
                    cbMethod.Properties.Items.Clear();
                    this.cbMethod.Properties.Items.Add("left cell");
                    this.cbMethod.Properties.Items.Add("right cell");
                    break;
                case 1:
                    cbMethod.Properties.Items.Clear();
                    this.cbMethod.Properties.Items.Add("top cell");
                    this.cbMethod.Properties.Items.Add("bottom cell");
                    break;
                case 2:
                    cbMethod.Properties.Items.Clear();
                    if (adxRangeUtils.RangeAreasCount(rng) > 1)
                    {
                        this.cbMethod.Properties.Items.Add("the first selected cell");
                        this.cbMethod.Properties.Items.Add("the last selected cell");
                    }
                    else
                    {
                        this.cbMethod.Properties.Items.Add("top-left corner");
                        this.cbMethod.Properties.Items.Add("top-right corner");
                        this.cbMethod.Properties.Items.Add("bottom-left corner");
                        this.cbMethod.Properties.Items.Add("bottom-right corner");
                    }
                    break;
                default:
                    break;
            }

            cbMethod.SelectedIndex = 0;
        }

        private void BackupWorksheet(Excel._Worksheet IBkWrkSheet)
        {
            IBkWrkSheet.Copy(Type.Missing, IBkWrkSheet);
            IBkWrkSheet.Activate();
        }

        private string GetSeparator()
        {
            char Separator = '\n'/*10*/;
            if (this.rbLineBreakSep.Checked)
            {
                return Separator.ToString();
            }
            else if (this.rbCommaSep.Checked)
            {
                return ",";
            }
            else if (this.rbSpaceSep.Checked)
            {
                return " ";
            }
            else if (this.rbSemicolonSep.Checked)
            {
                return ";";
            }
            else
            {
                string result = this.cbSeparator.Text;
                int pos = result.IndexOf("[ALT+ENTER]");
                while (pos >= 0)
                {
                    result = result.Remove(pos, "[ALT+ENTER]".Length);
                    result = result.Insert(pos, Separator.ToString());
                    pos = result.IndexOf("[ALT+ENTER]");
                }
                return result;
            }
        }

        internal void MergeCells(ProgressValueArgs e)
        {
            Microsoft.Office.Interop.Excel.Range locCells = null;
            object varDest = null;
            Excel.Range curArea = null;
            Excel._Worksheet actSheet = AddIn.ExcelApp.ActiveSheet as Excel._Worksheet;
            if (!(AddIn.ExcelApp.Selection is Excel.Range))
            {
                MessageBox.Show("The selected range contains data (images, charts, etc.) that can not be merged.", "Merge Cells Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Excel.Range Selection = AddIn.ExcelApp.Selection as Excel.Range;
            Excel.Range rgn = null;
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                if (info.ActivatedVersion | (info.TrialDays > 0))
                {
                    rgn = Selection;
                }
                else
                {
                    MessageBox.Show("trial expired.");
                    return;
                }
            }
            Excel.Range firstArea = rgn.Areas[1];
            Excel.Range lastArea = rgn.Areas[adxRangeUtils.RangeAreasCount(rgn)];
            if (chBackUpWorksheet.Checked)
            {
                BackupWorksheet(actSheet);
            }
            string wResult = "";
            AddIn.ExcelApp.ScreenUpdating = false;
            try
            {
                string vSep = GetSeparator();
                for (int i = 1; i <= adxRangeUtils.RangeAreasCount(rgn); i++)
                {
                    if (curArea != null)
                    {
                        adxUtils.ReleaseComObject(curArea);
                    }
                    curArea = rgn.Areas[i];
                    if (chIgnoreEmptyCells.Checked)
                    {
                        locCells = adxRangeUtils.ExpandRange(curArea);
                    }
                    else
                    {
                        locCells = curArea;
                    }
                    switch (cbDirection.SelectedIndex)
                    {
                        case 0:
                            for (int row = 1; row <= adxRangeUtils.RowsCount(locCells); row++)
                            {
                                for (int column = 1; column <= adxRangeUtils.ColumnsCount(locCells); column++)
                                {
                                    if (e.Cancel)
                                    {
                                        break;
                                    }
                                    Excel.Range rngCell = locCells.Cells[row, column] as Excel.Range;
                                    if (!Convert.ToBoolean(rngCell.MergeCells) || rngCell.Text.ToString() != "")
                                    {
                                        if (!chIgnoreEmptyCells.Checked || rngCell.Text.ToString() != "")
                                        {
                                            if (wResult == "")
                                            {
                                                wResult = rngCell.Text.ToString();
                                            }
                                            else
                                            {
                                                wResult = wResult + vSep + rngCell.Text.ToString();
                                            }
                                        }
                                        if (chClear.Checked)
                                        {
                                            if (!Convert.ToBoolean(rngCell.MergeCells))
                                            {
                                                rngCell.ClearContents();
                                            }
                                            else
                                            {
                                                rngCell.MergeArea.ClearContents();
                                            }
                                        }
                                    }
                                }
                                if (e.Cancel)
                                {
                                    break;
                                }
                                if (chMerge.Checked)
                                {
                                    actSheet.get_Range(locCells.Cells[row, 1], locCells.Cells[row, adxRangeUtils.ColumnsCount(locCells)]).Merge(Type.Missing);
                                    varDest = locCells[row, 1];
                                }
                                else
                                {
                                    switch (cbMethod.SelectedIndex)
                                    {
                                        case 0:
                                            varDest = curArea[row, 1];
                                            break;

                                        case 1:
                                            varDest = curArea[row, adxRangeUtils.ColumnsCount(curArea)];
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                try
                                {
                                    (varDest as Excel.Range).Value2 = wResult;
                                    wResult = "";
                                }
                                catch
                                {
                                    (varDest as Excel.Range).Value2 = "`" + wResult;
                                    wResult = "";
                                }
                                if (chWrapText.Checked)
                                {
                                    (varDest as Excel.Range).WrapText = true;
                                }
                            }
                            break;

                        case 1:
                            for (int column = 1; column <= adxRangeUtils.ColumnsCount(locCells); column++)
                            {
                                for (int row = 1; row <= adxRangeUtils.RowsCount(locCells); row++)
                                {
                                    if (e.Cancel)
                                    {
                                        break;
                                    }
                                    Excel.Range rngCell = locCells.Cells[row, column] as Excel.Range;
                                    if (!Convert.ToBoolean(rngCell.MergeCells) || rngCell.Text.ToString() != "")
                                    {
                                        if (!chIgnoreEmptyCells.Checked || rngCell.Text.ToString() != "")
                                        {
                                            if (wResult == "")
                                            {
                                                wResult = rngCell.Text.ToString();
                                            }
                                            else
                                            {
                                                wResult = wResult + vSep + rngCell.Text.ToString();
                                            }
                                        }
                                        if (chClear.Checked)
                                        {
                                            if (!Convert.ToBoolean(rngCell.MergeCells))
                                            {
                                                rngCell.ClearContents();
                                            }
                                            else
                                            {
                                                rngCell.MergeArea.ClearContents();
                                            }

                                        }
                                    }
                                }
                                if (e.Cancel)
                                {
                                    break;
                                }
                                if (chMerge.Checked)
                                {
                                    actSheet.get_Range(curArea.Cells[1, column], curArea.Cells[adxRangeUtils.RowsCount(curArea), column]).Merge(Type.Missing);
                                    varDest = curArea[1, column];
                                }
                                else
                                {
                                    switch (cbMethod.SelectedIndex)
                                    {
                                        case 0:
                                            varDest = curArea[1, column];
                                            break;
                                        case 1:
                                            varDest = curArea[adxRangeUtils.RowsCount(curArea), column];
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                try
                                {
                                    (varDest as Excel.Range).Value2 = wResult;
                                    wResult = "";
                                }
                                catch
                                {
                                    (varDest as Excel.Range).Value2 = "`" + wResult;
                                    wResult = "";
                                }
                                if (chWrapText.Checked)
                                {
                                    (varDest as Excel.Range).WrapText = true;
                                }
                            }
                            break;
                        case 2:
                            for (int row = 1; row <= adxRangeUtils.RowsCount(locCells); row++)
                            {
                                for (int column = 1; column <= adxRangeUtils.ColumnsCount(locCells); column++)
                                {
                                    if (e.Cancel)
                                    {
                                        break;
                                    }
                                    Excel.Range rngCell = locCells.Cells[row, column] as Excel.Range;
                                    if (!Convert.ToBoolean(rngCell.MergeCells) || rngCell.Text.ToString() != "")
                                    {
                                        if (!chIgnoreEmptyCells.Checked || rngCell.Text.ToString() != "")
                                        {
                                            if (wResult == "")
                                            {
                                                wResult = rngCell.Text.ToString();
                                            }
                                            else
                                            {
                                                wResult = wResult + vSep + rngCell.Text.ToString();
                                            }
                                            if (chClear.Checked)
                                            {
                                                if (!Convert.ToBoolean(rngCell.MergeCells))
                                                {
                                                    rngCell.ClearContents();
                                                }
                                                else
                                                {
                                                    rngCell.MergeArea.ClearContents();
                                                }

                                            }
                                        }
                                    }
                                }
                                if (e.Cancel)
                                {
                                    break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    if (chMerge.Checked && cbDirection.SelectedIndex == 2)
                    {
                        actSheet.get_Range(curArea.Cells[1, 1], curArea.Cells[curArea.Rows.Count, curArea.Columns.Count]).Merge(Type.Missing);
                    }
                }
                if (cbDirection.SelectedIndex == 2)
                {
                    if (adxRangeUtils.RangeAreasCount(rgn) > 1)
                    {
                        if (this.chMerge.Checked)
                        {
                            switch (cbMethod.SelectedIndex)
                            {
                                case 0:
                                    varDest = firstArea.Cells[1, 1];
                                    break;
                                case 1:
                                    varDest = lastArea.Cells[1, 1];
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (cbMethod.SelectedIndex)
                            {
                                case 0:
                                    varDest = firstArea.Cells[1, 1];
                                    break;
                                case 1:
                                    varDest = lastArea.Cells[adxRangeUtils.RowsCount(lastArea), adxRangeUtils.ColumnsCount(lastArea)];
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (chMerge.Checked)
                        {
                            actSheet.get_Range(locCells.Cells[1, 1], locCells.Cells[adxRangeUtils.RowsCount(locCells), adxRangeUtils.ColumnsCount(locCells)]).Merge(Type.Missing);
                            varDest = locCells[1, 1];
                        }
                        else
                        {
                            switch (cbMethod.SelectedIndex)
                            {
                                case 0:
                                    varDest = rgn[1, 1];
                                    break;
                                case 1:
                                    varDest = rgn[1, adxRangeUtils.ColumnsCount(rgn)];
                                    break;
                                case 2:
                                    varDest = rgn[adxRangeUtils.RowsCount(rgn), 1];
                                    break;
                                case 3:
                                    varDest = rgn[adxRangeUtils.RowsCount(rgn), adxRangeUtils.ColumnsCount(rgn)];
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    try
                    {
                        (varDest as Excel.Range).Value2 = wResult;
                        wResult = "";
                    }
                    catch
                    {
                        (varDest as Excel.Range).Value2 = "`" + wResult;
                        wResult = "";
                    }
                    if (chWrapText.Checked)
                    {
                        (varDest as Excel.Range).WrapText = true;
                    }
                }
                bool combExist = false;
                for (int i = 0; i < cbSeparator.Properties.Items.Count; i++)
                {

                    if (cbSeparator.Properties.Items[i].ToString() == cbSeparator.Text)
                    {
                        combExist = true;
                    }
                }
                if (!combExist && cbSeparator.Text != String.Empty)
                {
                    cbSeparator.Properties.Items.Insert(0, cbSeparator.Text);
                }
            }
            finally
            {
                if (actSheet != null)
                {
                    adxUtils.ReleaseComObject(actSheet);
                }
                if (rgn != null)
                {
                    adxUtils.ReleaseComObject(rgn);
                }
                if (Selection != null)
                {
                    adxUtils.ReleaseComObject(Selection);
                }
                if (locCells != null)
                {
                    adxUtils.ReleaseComObject(locCells);
                }
                if (firstArea != null)
                {
                    adxUtils.ReleaseComObject(firstArea);
                }
                if (curArea != null)
                {
                    adxUtils.ReleaseComObject(curArea);
                }
                AddIn.ExcelApp.ScreenUpdating = true;
                Close();
            }
        }

        private void rbOtherSep_CheckedChanged(object sender, EventArgs e)
        {
            cbSeparator.Enabled = rbOtherSep.Checked;
        }

        private void chMerge_CheckedChanged(object sender, EventArgs e)
        {
            if (chMerge.Checked)
            {
                chClear.Checked = true;
                chClear.Enabled = false;
                return;
            }
            chClear.Enabled = true;
        }
        #endregion

        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            RegistrySave();
        }

        private void mainForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void cbSeparator_KeyDown(object sender, KeyEventArgs e)
        {
            string curText = this.cbSeparator.Text;
            int selStart = this.cbSeparator.SelectionStart;
            if (e.Alt && e.KeyCode == Keys.Enter)
            {
                this.cbSeparator.Text = curText.Insert(selStart, "[ALT+ENTER]");
                this.cbSeparator.SelectionStart = selStart;
            }
        }

        private void dialogTemplate1_AdxAboutClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo ti = new AdxThreadInfo())
            {
                if (ti.ShowAboutForm(false) == DialogResult.Abort)
                {
                    this.Close();
                }
            }
        }

        private void dialogTemplate1_AdxActivateClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo ti = new AdxThreadInfo())
            {
                string helpFilePath = Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help.chm"));
                if (ti.AppObject.Method2("Merge Cells Wizard for Microsoft Excel", helpFilePath, "Excel"))
                {
                    dialogTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private void dialogTemplate1_AdxHelpClick(object sender, EventArgs e)
        {
            adxHtmlHelp.ShowHelp(Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help_cl.chm")),"./mcw/howto-row.html");      
        }

        private void dialogTemplate1_AdxLogoClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.addins-vendor.example/excel-addins-collection/index.php");
        }

        private void dialogTemplate1_AdxSupportClick(object sender, EventArgs e)
        {
            using (AdxThreadInfo ti = new AdxThreadInfo())
            {
                System.Diagnostics.Process.Start(ti.GenerateSupportMail("Merge Cells Wizard for Microsoft Excel"));
            }
        }
    }
}
