using System.Windows.Forms;
using AddinExpress.AddIns.Templates;

namespace AddinExpress.AddIns.ValuesConverter
{
	partial class ConverterPane
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases all resources used by the ConverterPane.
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

		#region Windows Form Designer generated code

		private void AssignBarManager()
		{ 
			taskPaneTemplate1.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																							   this.bar3});
			taskPaneTemplate1.addinBarManager.DockControls.Add(this.standaloneBarDockControl1);
			taskPaneTemplate1.addinBarManager.Form = this;
			taskPaneTemplate1.addinBarManager.MaxItemId = 0;
		}

		private void InitializeComponent()
		{
			this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate(this.components);
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.bar3 = new DevExpress.XtraBars.Bar();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.mainTab = new DevExpress.XtraTab.XtraTabControl();
			((System.ComponentModel.ISupportInitialize)(this.taskPaneTemplate1.addinBarManager)).BeginInit();
			this.taskPaneTemplate1.SuspendLayout();
			this.SuspendLayout();
			// 
			// taskPaneTemplate1
			// 
			this.taskPaneTemplate1.AdxBlinkGlyph = null;
			this.taskPaneTemplate1.AdxCaptionFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.taskPaneTemplate1.AdxShowCaption = false;
			this.taskPaneTemplate1.AdxOptionsClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxOptionsClick);
			this.taskPaneTemplate1.AdxSupportClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxSupportClick);
			this.taskPaneTemplate1.AdxLogoClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxLogoClick);
			this.taskPaneTemplate1.AdxHelpClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxHelpClick);
			this.taskPaneTemplate1.AdxActivateClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxActivateClick);
			this.taskPaneTemplate1.AdxAboutClick += new AddIns.Templates.TaskPaneTemplate.ClickEventHandler(taskPaneTemplate1_AdxAboutClick);
			// 
			// standaloneBarDockControl1
			// 
			this.standaloneBarDockControl1.CausesValidation = false;
			this.standaloneBarDockControl1.Location = new System.Drawing.Point(11, 417);
			this.standaloneBarDockControl1.Manager = this.taskPaneTemplate1.addinBarManager;
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			this.standaloneBarDockControl1.Size = new System.Drawing.Size(297, 148);
			this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
			// 
			// bar3
			// 
			this.bar3.BarName = "My toolbar";
			this.bar3.DockCol = 0;
			this.bar3.DockRow = 0;
			this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar3.StandaloneBarDockControl = this.standaloneBarDockControl1;
			this.bar3.Text = "My toolbar";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Location = new System.Drawing.Point(11, 0);
			this.barDockControlTop.Manager = this.taskPaneTemplate1.addinBarManager;
			this.barDockControlTop.Size = new System.Drawing.Size(594, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(11, 565);
			this.barDockControlBottom.Manager = this.taskPaneTemplate1.addinBarManager;
			this.barDockControlBottom.Size = new System.Drawing.Size(594, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(11, 0);
			this.barDockControlLeft.Manager = this.taskPaneTemplate1.addinBarManager;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 565);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(605, 0);
			this.barDockControlRight.Manager = this.taskPaneTemplate1.addinBarManager;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 565);
			// 
			// mainTab
			// 
			this.mainTab.Location = new System.Drawing.Point(11, 0);
			this.mainTab.Name = "mainTab";
			this.mainTab.Size = new System.Drawing.Size(594, 417);
			this.mainTab.TabIndex = 31;
			this.mainTab.TabPageWidth = -2;
			this.mainTab.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.mainTab_SelectedPageChanging);
			this.mainTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.mainTab_SelectedPageChanged);
			// 
			// ConverterPane
			// 
			this.AdxAutoSizeWidthPixels = 330;
			this.Activated += new System.EventHandler(this.ConverterPane_Activated);
			this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEvent(this.ConverterPane_ADXSplitterMove);
			this.Controls.Add(this.mainTab);
			this.Controls.Add(this.standaloneBarDockControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			((System.ComponentModel.ISupportInitialize)(this.taskPaneTemplate1.addinBarManager)).EndInit();
			this.taskPaneTemplate1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private AddinExpress.AddIns.Templates.TaskPaneTemplate taskPaneTemplate1;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraTab.XtraTabControl mainTab;
	}
}
