using System.Windows.Forms;

namespace AddinExpress.AddIns.ValuesConverter
{
	partial class OptionsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases all resources used by the OptionsForm.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_MOUSEWHEEL = 0x020A;
			if (m.Msg == WM_MOUSEWHEEL) m.Result = System.IntPtr.Zero;
			else base.WndProc(ref m);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
			this.optionsTemplate1 = new AddinExpress.AddIns.Templates.OptionsTemplate();
			this.trOptions = new DevExpress.XtraTreeList.TreeList();
			this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colPrecision = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.colVisible = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnCheckAll = new DevExpress.XtraEditors.SimpleButton();
			this.btnUncheckAll = new DevExpress.XtraEditors.SimpleButton();
			this.optionsTemplate1.InnerPanel.SuspendLayout();
			this.optionsTemplate1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// optionsTemplate1
			// 
			this.optionsTemplate1.ButtomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.optionsTemplate1.ButtomPanel.BackColor = System.Drawing.Color.Transparent;
			this.optionsTemplate1.ButtomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.optionsTemplate1.ButtomPanel.Location = new System.Drawing.Point(0, 0);
			this.optionsTemplate1.ButtomPanel.MinimumSize = new System.Drawing.Size(10, 0);
			this.optionsTemplate1.ButtomPanel.Name = "BPanel";
			this.optionsTemplate1.ButtomPanel.Size = new System.Drawing.Size(184, 32);
			this.optionsTemplate1.ButtomPanel.TabIndex = 6;
			this.optionsTemplate1.ButtomPanel.TabStop = true;
			this.optionsTemplate1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// optionsTemplate1.InnerPanel
			// 
			this.optionsTemplate1.InnerPanel.Appearance.BackColor = System.Drawing.Color.White;
			this.optionsTemplate1.InnerPanel.Appearance.Options.UseBackColor = true;
			this.optionsTemplate1.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.optionsTemplate1.InnerPanel.Controls.Add(this.trOptions);
			this.optionsTemplate1.InnerPanel.Controls.Add(this.panelControl1);
			this.optionsTemplate1.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.optionsTemplate1.InnerPanel.Location = new System.Drawing.Point(6, 6);
			this.optionsTemplate1.InnerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.optionsTemplate1.InnerPanel.LookAndFeel.UseWindowsXPTheme = true;
			this.optionsTemplate1.InnerPanel.Name = "Panel";
			this.optionsTemplate1.InnerPanel.Padding = new System.Windows.Forms.Padding(6);
			this.optionsTemplate1.InnerPanel.Size = new System.Drawing.Size(312, 423);
			this.optionsTemplate1.InnerPanel.TabIndex = 14;
			this.optionsTemplate1.Location = new System.Drawing.Point(0, 0);
			this.optionsTemplate1.MinimumSize = new System.Drawing.Size(250, 250);
			this.optionsTemplate1.Name = "optionsTemplate1";
			this.optionsTemplate1.Size = new System.Drawing.Size(324, 461);
			this.optionsTemplate1.TabIndex = 0;
			this.optionsTemplate1.AdxOkClick += new AddinExpress.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate1_AdxOkClick);
			this.optionsTemplate1.AdxCancelClick += new AddinExpress.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate1_AdxCancelClick);
			// 
			// trOptions
			// 
			this.trOptions.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trOptions.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
			this.trOptions.Appearance.FocusedCell.Options.UseBackColor = true;
			this.trOptions.Appearance.FocusedCell.Options.UseForeColor = true;
			this.trOptions.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trOptions.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.trOptions.Appearance.FocusedRow.Options.UseBackColor = true;
			this.trOptions.Appearance.FocusedRow.Options.UseForeColor = true;
			this.trOptions.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
			this.trOptions.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.trOptions.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
			this.trOptions.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.trOptions.Appearance.SelectedRow.Options.UseBackColor = true;
			this.trOptions.Appearance.SelectedRow.Options.UseForeColor = true;
			this.trOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.trOptions.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colPrecision,
            this.colVisible});
			this.trOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trOptions.Location = new System.Drawing.Point(6, 37);
			this.trOptions.Name = "trOptions";
			this.trOptions.OptionsView.ShowIndicator = false;
			this.trOptions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemSpinEdit1});
			this.trOptions.Size = new System.Drawing.Size(300, 380);
			this.trOptions.TabIndex = 3;
			this.trOptions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trOptions_MouseClick);
			// 
			// colName
			// 
			this.colName.Caption = "Name";
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.OptionsColumn.AllowEdit = false;
			this.colName.OptionsColumn.AllowMove = false;
			this.colName.OptionsColumn.ReadOnly = true;
			this.colName.Visible = true;
			this.colName.VisibleIndex = 0;
			this.colName.Width = 246;
			// 
			// colPrecision
			// 
			this.colPrecision.AppearanceCell.Options.UseTextOptions = true;
			this.colPrecision.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colPrecision.Caption = "Precision";
			this.colPrecision.ColumnEdit = this.repositoryItemSpinEdit1;
			this.colPrecision.FieldName = "Precision";
			this.colPrecision.Name = "colPrecision";
			this.colPrecision.OptionsColumn.AllowMove = false;
			this.colPrecision.OptionsColumn.AllowSort = false;
			this.colPrecision.OptionsColumn.FixedWidth = true;
			this.colPrecision.Width = 52;
			// 
			// repositoryItemSpinEdit1
			// 
			this.repositoryItemSpinEdit1.AutoHeight = false;
			this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit1.IsFloatValue = false;
			this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
			this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
			this.repositoryItemSpinEdit1.ValueChanged += new System.EventHandler(this.repositoryItemSpinEdit1_ValueChanged
);
			// 
			// colVisible
			// 
			this.colVisible.Caption = "Visible";
			this.colVisible.ColumnEdit = this.repositoryItemCheckEdit1;
			this.colVisible.FieldName = "Visible";
			this.colVisible.Name = "colVisible";
			this.colVisible.OptionsColumn.AllowMove = false;
			this.colVisible.OptionsColumn.AllowSort = false;
			this.colVisible.OptionsColumn.FixedWidth = true;
			this.colVisible.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
			this.colVisible.Visible = true;
			this.colVisible.VisibleIndex = 1;
			this.colVisible.Width = 69;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.repositoryItemCheckEdit1.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEdit1_CheckedChanged);
			// 
			// panelControl1
			// 
			this.panelControl1.Appearance.BackColor = System.Drawing.Color.White;
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.btnCheckAll);
			this.panelControl1.Controls.Add(this.btnUncheckAll);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(6, 6);
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(300, 31);
			this.panelControl1.TabIndex = 4;
			// 
			// btnCheckAll
			// 
			this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCheckAll.Location = new System.Drawing.Point(143, 0);
			this.btnCheckAll.Name = "btnCheckAll";
			this.btnCheckAll.Size = new System.Drawing.Size(75, 23);
			this.btnCheckAll.TabIndex = 1;
			this.btnCheckAll.Text = "Check all";
			this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
			// 
			// btnUncheckAll
			// 
			this.btnUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUncheckAll.Location = new System.Drawing.Point(225, 0);
			this.btnUncheckAll.Name = "btnUncheckAll";
			this.btnUncheckAll.Size = new System.Drawing.Size(75, 23);
			this.btnUncheckAll.TabIndex = 0;
			this.btnUncheckAll.Text = "Uncheck all";
			this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
			// 
			// OptionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(324, 461);
			this.Controls.Add(this.optionsTemplate1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Ixnenex_Blue1";
			this.MinimumSize = new System.Drawing.Size(330, 350);
			this.Name = "OptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.optionsTemplate1.InnerPanel.ResumeLayout(false);
			this.optionsTemplate1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion


		private AddinExpress.AddIns.Templates.OptionsTemplate optionsTemplate1;
		private DevExpress.XtraTreeList.TreeList trOptions;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colPrecision;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colVisible;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnCheckAll;
		private DevExpress.XtraEditors.SimpleButton btnUncheckAll;
	}
}
