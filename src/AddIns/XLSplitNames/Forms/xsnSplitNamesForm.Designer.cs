namespace AddinExpress.AddIns.XLSplitNames.Forms
{
    partial class xsnSplitNamesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xsnSplitNamesForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.dialogTemplate = new AddinExpress.AddIns.Templates.DialogTemplate();
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblSelectSourceRange = new DevExpress.XtraEditors.LabelControl();
            this.edSourceRange = new DevExpress.XtraEditors.ButtonEdit();
            this.gbInsertNameParts = new DevExpress.XtraEditors.GroupControl();
            this.OptionsCheckboxLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cbInsertFirstName = new DevExpress.XtraEditors.CheckEdit();
            this.cbInsertSuffix = new DevExpress.XtraEditors.CheckEdit();
            this.cbInsertMiddleName = new DevExpress.XtraEditors.CheckEdit();
            this.cbInsertPrefix = new DevExpress.XtraEditors.CheckEdit();
            this.cbInsertLastName = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelectResultRange = new DevExpress.XtraEditors.LabelControl();
            this.edResultRange = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).BeginInit();
            this.dialogTemplate.InnerPanel.SuspendLayout();
            this.dialogTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbInsertNameParts)).BeginInit();
            this.gbInsertNameParts.SuspendLayout();
            this.OptionsCheckboxLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertFirstName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertSuffix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertMiddleName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertLastName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResultRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTemplate
            // 
            this.dialogTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.EnableOkButton = true;
            // 
            // dialogTemplate.Panel
            // 
            this.dialogTemplate.InnerPanel.Controls.Add(this.pbSearch);
            this.dialogTemplate.InnerPanel.Controls.Add(this.lblSelectSourceRange);
            this.dialogTemplate.InnerPanel.Controls.Add(this.edSourceRange);
            this.dialogTemplate.InnerPanel.Controls.Add(this.gbInsertNameParts);
            this.dialogTemplate.InnerPanel.Controls.Add(this.lblSelectResultRange);
            this.dialogTemplate.InnerPanel.Controls.Add(this.edResultRange);
            this.dialogTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate.InnerPanel.Name = "Panel";
            this.dialogTemplate.InnerPanel.Size = new System.Drawing.Size(268, 289);
            this.dialogTemplate.InnerPanel.TabIndex = 14;
            this.dialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate.MinimumSize = new System.Drawing.Size(280, 250);
            this.dialogTemplate.Name = "dialogTemplate";
            this.dialogTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.dialogTemplate.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
            this.dialogTemplate.ShowSupportButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.dialogTemplate.Size = new System.Drawing.Size(280, 327);
            this.dialogTemplate.TabIndex = 13;
            this.dialogTemplate.TextOkButton = "Run";
            this.dialogTemplate.AdxSupportClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxSupportClick);
            this.dialogTemplate.AdxLogoClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxLogoClick);
            this.dialogTemplate.AdxActivateClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxActivateClick);
            this.dialogTemplate.AdxOkClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxOkClick);
            this.dialogTemplate.AdxAboutClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxAboutClick);
            this.dialogTemplate.AdxHelpClick += new AddinExpress.AddIns.Templates.DialogTemplate.ClickEventHandler(this.dialogTemplate_AdxHelpClick);
            // 
            // pbSearch
            // 
            this.pbSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbSearch.Location = new System.Drawing.Point(2, 269);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pbSearch.Properties.Appearance.Options.UseBackColor = true;
            this.pbSearch.Size = new System.Drawing.Size(264, 18);
            this.pbSearch.TabIndex = 13;
            // 
            // lblSelectSourceRange
            // 
            this.lblSelectSourceRange.Location = new System.Drawing.Point(10, 8);
            this.lblSelectSourceRange.Name = "lblSelectSourceRange";
            this.lblSelectSourceRange.Size = new System.Drawing.Size(104, 13);
            this.lblSelectSourceRange.TabIndex = 1;
            this.lblSelectSourceRange.Text = "Select source column:";
            // 
            // edSourceRange
            // 
            this.edSourceRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edSourceRange.Location = new System.Drawing.Point(10, 27);
            this.edSourceRange.Name = "edSourceRange";
            this.edSourceRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSourceRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "Press F4 to display a simple dialog box that will help you select the range needed.", null, null)});
            this.edSourceRange.Size = new System.Drawing.Size(248, 22);
            this.edSourceRange.TabIndex = 0;
            this.edSourceRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSourceRange_ButtonClick);
            // 
            // gbInsertNameParts
            // 
            this.gbInsertNameParts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInsertNameParts.Controls.Add(this.OptionsCheckboxLayoutPanel);
            this.gbInsertNameParts.Location = new System.Drawing.Point(10, 56);
            this.gbInsertNameParts.Name = "gbInsertNameParts";
            this.gbInsertNameParts.Size = new System.Drawing.Size(248, 155);
            this.gbInsertNameParts.TabIndex = 1;
            this.gbInsertNameParts.Text = "Add columns";
            // 
            // OptionsCheckboxLayoutPanel
            // 
            this.OptionsCheckboxLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OptionsCheckboxLayoutPanel.ColumnCount = 1;
            this.OptionsCheckboxLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.OptionsCheckboxLayoutPanel.Controls.Add(this.cbInsertFirstName, 0, 0);
            this.OptionsCheckboxLayoutPanel.Controls.Add(this.cbInsertSuffix, 0, 4);
            this.OptionsCheckboxLayoutPanel.Controls.Add(this.cbInsertMiddleName, 0, 1);
            this.OptionsCheckboxLayoutPanel.Controls.Add(this.cbInsertPrefix, 0, 3);
            this.OptionsCheckboxLayoutPanel.Controls.Add(this.cbInsertLastName, 0, 2);
            this.OptionsCheckboxLayoutPanel.Location = new System.Drawing.Point(15, 25);
            this.OptionsCheckboxLayoutPanel.Name = "OptionsCheckboxLayoutPanel";
            this.OptionsCheckboxLayoutPanel.RowCount = 5;
            this.OptionsCheckboxLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.OptionsCheckboxLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.OptionsCheckboxLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.OptionsCheckboxLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.OptionsCheckboxLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.OptionsCheckboxLayoutPanel.Size = new System.Drawing.Size(218, 125);
            this.OptionsCheckboxLayoutPanel.TabIndex = 5;
            // 
            // cbInsertFirstName
            // 
            this.cbInsertFirstName.AutoSizeInLayoutControl = true;
            this.cbInsertFirstName.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbInsertFirstName.Location = new System.Drawing.Point(3, 3);
            this.cbInsertFirstName.Name = "cbInsertFirstName";
            this.cbInsertFirstName.Properties.AutoHeight = false;
            this.cbInsertFirstName.Properties.AutoWidth = true;
            this.cbInsertFirstName.Properties.Caption = "First name";
            this.cbInsertFirstName.Size = new System.Drawing.Size(70, 19);
            this.cbInsertFirstName.TabIndex = 0;
            // 
            // cbInsertSuffix
            // 
            this.cbInsertSuffix.AutoSizeInLayoutControl = true;
            this.cbInsertSuffix.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbInsertSuffix.Location = new System.Drawing.Point(3, 103);
            this.cbInsertSuffix.Name = "cbInsertSuffix";
            this.cbInsertSuffix.Properties.AutoHeight = false;
            this.cbInsertSuffix.Properties.AutoWidth = true;
            this.cbInsertSuffix.Properties.Caption = "Name suffix / post-nominal letters";
            this.cbInsertSuffix.Size = new System.Drawing.Size(182, 19);
            this.cbInsertSuffix.TabIndex = 4;
            // 
            // cbInsertMiddleName
            // 
            this.cbInsertMiddleName.AutoSizeInLayoutControl = true;
            this.cbInsertMiddleName.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbInsertMiddleName.Location = new System.Drawing.Point(3, 28);
            this.cbInsertMiddleName.Name = "cbInsertMiddleName";
            this.cbInsertMiddleName.Properties.AutoHeight = false;
            this.cbInsertMiddleName.Properties.AutoWidth = true;
            this.cbInsertMiddleName.Properties.Caption = "Middle name";
            this.cbInsertMiddleName.Size = new System.Drawing.Size(79, 19);
            this.cbInsertMiddleName.TabIndex = 1;
            // 
            // cbInsertPrefix
            // 
            this.cbInsertPrefix.AutoSizeInLayoutControl = true;
            this.cbInsertPrefix.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbInsertPrefix.Location = new System.Drawing.Point(3, 78);
            this.cbInsertPrefix.Name = "cbInsertPrefix";
            this.cbInsertPrefix.Properties.AutoHeight = false;
            this.cbInsertPrefix.Properties.AutoWidth = true;
            this.cbInsertPrefix.Properties.Caption = "Salutation / title";
            this.cbInsertPrefix.Size = new System.Drawing.Size(96, 19);
            this.cbInsertPrefix.TabIndex = 3;
            // 
            // cbInsertLastName
            // 
            this.cbInsertLastName.AutoSizeInLayoutControl = true;
            this.cbInsertLastName.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbInsertLastName.Location = new System.Drawing.Point(3, 53);
            this.cbInsertLastName.Name = "cbInsertLastName";
            this.cbInsertLastName.Properties.AutoHeight = false;
            this.cbInsertLastName.Properties.AutoWidth = true;
            this.cbInsertLastName.Properties.Caption = "Last name";
            this.cbInsertLastName.Size = new System.Drawing.Size(69, 19);
            this.cbInsertLastName.TabIndex = 2;
            // 
            // lblSelectResultRange
            // 
            this.lblSelectResultRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelectResultRange.Location = new System.Drawing.Point(10, 219);
            this.lblSelectResultRange.Name = "lblSelectResultRange";
            this.lblSelectResultRange.Size = new System.Drawing.Size(153, 13);
            this.lblSelectResultRange.TabIndex = 2;
            this.lblSelectResultRange.Text = "Select destination (top left cell):";
            // 
            // edResultRange
            // 
            this.edResultRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edResultRange.Location = new System.Drawing.Point(10, 238);
            this.edResultRange.Name = "edResultRange";
            this.edResultRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edResultRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject2, "Press F4 to display a simple dialog box that will help you select the range needed.", null, null)});
            this.edResultRange.Size = new System.Drawing.Size(248, 22);
            this.edResultRange.TabIndex = 2;
            this.edResultRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSourceRange_ButtonClick);
            // 
            // xsnSplitNamesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(280, 327);
            this.Controls.Add(this.dialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xsnSplitNamesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Split Names for Microsoft Excel";
            ((System.ComponentModel.ISupportInitialize)(this.dialogTemplate.InnerPanel)).EndInit();
            this.dialogTemplate.InnerPanel.ResumeLayout(false);
            this.dialogTemplate.InnerPanel.PerformLayout();
            this.dialogTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSourceRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbInsertNameParts)).EndInit();
            this.gbInsertNameParts.ResumeLayout(false);
            this.OptionsCheckboxLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertFirstName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertSuffix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertMiddleName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertPrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInsertLastName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResultRange.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AddinExpress.AddIns.Templates.DialogTemplate dialogTemplate;
        private DevExpress.XtraEditors.ButtonEdit edResultRange;
        private DevExpress.XtraEditors.ButtonEdit edSourceRange;
        private DevExpress.XtraEditors.LabelControl lblSelectResultRange;
        private DevExpress.XtraEditors.LabelControl lblSelectSourceRange;
        private DevExpress.XtraEditors.GroupControl gbInsertNameParts;
        private DevExpress.XtraEditors.CheckEdit cbInsertSuffix;
        private DevExpress.XtraEditors.CheckEdit cbInsertPrefix;
        private DevExpress.XtraEditors.CheckEdit cbInsertLastName;
        private DevExpress.XtraEditors.CheckEdit cbInsertMiddleName;
        private DevExpress.XtraEditors.CheckEdit cbInsertFirstName;
        private DevExpress.XtraEditors.ProgressBarControl pbSearch;
        private System.Windows.Forms.TableLayoutPanel OptionsCheckboxLayoutPanel;
    }
}
