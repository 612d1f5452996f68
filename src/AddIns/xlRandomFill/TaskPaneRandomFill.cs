/*
 * Provides an Excel task pane that fills a chosen range with random integers, reals, dates,
 * booleans, strings or items from Excel custom lists, and manages those custom lists. Each
 * Generate button sends its Tag code to btnInteger_Click, which checks the range in edSecondRange
 * and hands FillRange to a progress dialog. For each area of the range, FillRange calls
 * GenerateValues to refill the shared FValues list, takes values from it into an object array, and
 * writes that array to the area in one assignment. Custom lists are read from Excel into the tree
 * trCList. Adding a list, deleting one and creating worksheets named after list items all go
 * through Excel's application object, and the tree is then reloaded. Settings persist through
 * adxRegistry: RegistryLoad runs in the constructor and RegistrySave runs whenever the pane is
 * hidden.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Evaluator;
using System.Xml.Schema;

using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.Common.WinAPI;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;


using AddinExpress.XL;
using AddinExpress.AddIns.Constants;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Templates.Forms;

using CenterSpace.Free;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.Utils;


namespace AddinExpress.AddIns.xlRandomFill
{
	/// <summary>
	/// A task pane whose controls sit in six collapsible nav bar groups. Its public editors and
	/// check boxes are the generation settings that FillRange and the Generate methods read at fill
	/// time.
	/// </summary>
	public class TaskPaneRandomFill : AddinExpress.XL.ADXExcelTaskPane
	{
		/// <summary>
		/// Container for designer components; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private AddinExpress.AddIns.Templates.TaskPaneTemplate taskPaneTemplate1;
		/// <summary>
		/// Address of the target range in the current reference style. btnInteger_Click and
		/// FillRange parse it, the picker button writes it, and DoAddToCustomList reads it after
		/// the picker returns.
		/// </summary>
		public DevExpress.XtraEditors.ButtonEdit edSecondRange;
		private DevExpress.XtraNavBar.NavBarControl navBarControl1;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupInteger;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer IntegerContainer;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		public DevExpress.XtraEditors.CheckEdit chbUniqueValuesInt;
		/// <summary>
		/// Each Generate button carries a kind code in its Tag: Integer 10, Real 20, Date 30,
		/// Boolean 50, Custom list 60, Strings 80. All six share btnInteger_Click, which passes the
		/// Tag on to FillRange.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton btnInteger;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		/// <summary>
		/// Integer bounds may be entered in either order; GenerateInteger and the non-unique path
		/// in FillRange put them in order before drawing.
		/// </summary>
		public DevExpress.XtraEditors.SpinEdit edToInt;
		public DevExpress.XtraEditors.SpinEdit edFromInt;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer RealContainer;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraEditors.SimpleButton btnReal;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		public DevExpress.XtraEditors.SpinEdit edToReal;
		public DevExpress.XtraEditors.SpinEdit edFromReal;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer DateContainer;
		private DevExpress.XtraEditors.PanelControl panelControl5;
		public DevExpress.XtraEditors.CheckEdit chbWorkday;
		public DevExpress.XtraEditors.CheckEdit chbWeekend;
		public DevExpress.XtraEditors.DateEdit edToDate;
		public DevExpress.XtraEditors.DateEdit edFromDate;
		private DevExpress.XtraEditors.SimpleButton btnDate;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer BooleanContainer;
		private DevExpress.XtraEditors.PanelControl panelControl6;
		/// <summary>
		/// Boolean output style: index 0 writes the text "true"/"false", and any other index writes
		/// "yes"/"no".
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
		private DevExpress.XtraEditors.SimpleButton btnBoolean;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer CustomContainer;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer ContainerStrings;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		/// <summary>
		/// Mask for string generation. Each '?' is replaced by one random character and every other
		/// character is copied unchanged. Its items are a history kept by StoreStringComboItems.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit edMask;
		private DevExpress.XtraEditors.CheckEdit rbMask;
		private DevExpress.XtraEditors.CheckEdit rbLength;
		private DevExpress.XtraEditors.SpinEdit edLength;
		/// <summary>
		/// Characters added to the pool when chbCustom is checked; its drop-down is a history, like
		/// edMask.
		/// </summary>
		private DevExpress.XtraEditors.ComboBoxEdit edCustomCharSet;
		private DevExpress.XtraEditors.CheckEdit chbAZ;
		private DevExpress.XtraEditors.CheckEdit chbSymbol;
		private DevExpress.XtraEditors.CheckEdit chbDigits;
		private DevExpress.XtraEditors.CheckEdit chbSpace;
		private DevExpress.XtraEditors.CheckEdit chbHexadecimal;
		private DevExpress.XtraEditors.CheckEdit chbCustom;
		private DevExpress.XtraEditors.CheckEdit chbAZ_Shift;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupReal;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupDate;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupBoolean;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupCustom;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroupStrings;
		public DevExpress.XtraEditors.CheckEdit chbUniqueValuesReal;
		public DevExpress.XtraEditors.CheckEdit chbUniqueValuesDate;
		private DevExpress.XtraEditors.SimpleButton btnString;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		/// <summary>
		/// Holds one root node per Excel custom list, in Excel's order, with one child per list
		/// item. A root's position therefore maps to the list index that GetParentItem computes.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList trCList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraEditors.PanelControl panelControl8;
		private DevExpress.XtraEditors.SimpleButton btnCustomList;
		private DevExpress.XtraEditors.CheckEdit chbUniqueValuesCustomList;
		private DevExpress.XtraEditors.PanelControl panelControl7;
		private DevExpress.XtraEditors.SimpleButton btnCreateWSheets;
		private DevExpress.XtraEditors.SimpleButton btnDeleteCustomList;
		private DevExpress.XtraEditors.SimpleButton btnNewList;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		public DevExpress.XtraEditors.CheckEdit chbUniqueValuesBool;
		/// <summary>
		/// The context menu items share their click handlers with the three buttons above the tree.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem miNewCList;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripMenuItem miCreateWSheets;
		private AddinModule FAddin;
		/// <summary>
		/// Shared working list of generated values, kept as strings. The Generate methods clear and
		/// refill it for one area. FillRange then takes values from it, removing each one when
		/// unique values are requested.
		/// </summary>
		private System.Collections.Generic.List<string> FValues;
		/// <summary>
		/// Backing field of Stop; FillRange resets it to false at the start of every fill.
		/// </summary>
		private bool FStop;
		/// <summary>
		/// Switches the range picker's prompt into custom-list mode. DoAddToCustomList reads it
		/// back to decide whether to go on.
		/// </summary>
		private bool rangeCustomList;

		/// <summary>
		/// Win32 EnableWindow, used by EnableControl to enable or disable the native window of each
		/// control directly.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "EnableWindow")]
		internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);



		/// <summary>
		/// Releases the designer component container, then lets the base task pane dispose its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
				if(disposing && components != null)
				{
						components.Dispose();
				}
				base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the content of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPaneRandomFill));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate();
            this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroupReal = new DevExpress.XtraNavBar.NavBarGroup();
            this.RealContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.chbUniqueValuesReal = new DevExpress.XtraEditors.CheckEdit();
            this.btnReal = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.edToReal = new DevExpress.XtraEditors.SpinEdit();
            this.edFromReal = new DevExpress.XtraEditors.SpinEdit();
            this.IntegerContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.chbUniqueValuesInt = new DevExpress.XtraEditors.CheckEdit();
            this.btnInteger = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.edToInt = new DevExpress.XtraEditors.SpinEdit();
            this.edFromInt = new DevExpress.XtraEditors.SpinEdit();
            this.DateContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.chbUniqueValuesDate = new DevExpress.XtraEditors.CheckEdit();
            this.chbWorkday = new DevExpress.XtraEditors.CheckEdit();
            this.chbWeekend = new DevExpress.XtraEditors.CheckEdit();
            this.edToDate = new DevExpress.XtraEditors.DateEdit();
            this.edFromDate = new DevExpress.XtraEditors.DateEdit();
            this.btnDate = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.BooleanContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.chbUniqueValuesBool = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnBoolean = new DevExpress.XtraEditors.SimpleButton();
            this.CustomContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.trCList = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.miNewCList = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miCreateWSheets = new System.Windows.Forms.ToolStripMenuItem();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.btnCustomList = new DevExpress.XtraEditors.SimpleButton();
            this.chbUniqueValuesCustomList = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.btnCreateWSheets = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteCustomList = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewList = new DevExpress.XtraEditors.SimpleButton();
            this.ContainerStrings = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnString = new DevExpress.XtraEditors.SimpleButton();
            this.edMask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rbMask = new DevExpress.XtraEditors.CheckEdit();
            this.rbLength = new DevExpress.XtraEditors.CheckEdit();
            this.edLength = new DevExpress.XtraEditors.SpinEdit();
            this.edCustomCharSet = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chbAZ = new DevExpress.XtraEditors.CheckEdit();
            this.chbSymbol = new DevExpress.XtraEditors.CheckEdit();
            this.chbDigits = new DevExpress.XtraEditors.CheckEdit();
            this.chbSpace = new DevExpress.XtraEditors.CheckEdit();
            this.chbHexadecimal = new DevExpress.XtraEditors.CheckEdit();
            this.chbCustom = new DevExpress.XtraEditors.CheckEdit();
            this.chbAZ_Shift = new DevExpress.XtraEditors.CheckEdit();
            this.navBarGroupInteger = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupDate = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupBoolean = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupCustom = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupStrings = new DevExpress.XtraNavBar.NavBarGroup();
            this.taskPaneTemplate1.HeaderPanel.SuspendLayout();
            this.taskPaneTemplate1.InnerPanel.SuspendLayout();
            this.taskPaneTemplate1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.RealContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesReal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToReal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromReal.Properties)).BeginInit();
            this.IntegerContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesInt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToInt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromInt.Properties)).BeginInit();
            this.DateContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbWorkday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbWeekend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).BeginInit();
            this.BooleanContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesBool.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            this.CustomContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trCList)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesCustomList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            this.ContainerStrings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edMask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbMask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCustomCharSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbAZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbDigits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbHexadecimal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCustom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbAZ_Shift.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // taskPaneTemplate1
            // 
            this.taskPaneTemplate1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.taskPaneTemplate1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.taskPaneTemplate1.HeaderPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskPaneTemplate1.Header.BackgroundImage")));
            this.taskPaneTemplate1.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.edSecondRange);
            this.taskPaneTemplate1.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskPaneTemplate1.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.taskPaneTemplate1.HeaderPanel.Name = "Header";
            this.taskPaneTemplate1.HeaderPanel.Size = new System.Drawing.Size(350, 34);
            this.taskPaneTemplate1.HeaderPanel.TabIndex = 7;
            // 
            // 
            // 
            this.taskPaneTemplate1.InnerPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.taskPaneTemplate1.InnerPanel.Appearance.BackColor2 = System.Drawing.Color.White;
            this.taskPaneTemplate1.InnerPanel.Appearance.BorderColor = System.Drawing.Color.White;
            this.taskPaneTemplate1.InnerPanel.Appearance.Options.UseBackColor = true;
            this.taskPaneTemplate1.InnerPanel.Appearance.Options.UseBorderColor = true;
            this.taskPaneTemplate1.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.navBarControl1);
            this.taskPaneTemplate1.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskPaneTemplate1.InnerPanel.Location = new System.Drawing.Point(6, 34);
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.UseWindowsXPTheme = true;
            this.taskPaneTemplate1.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskPaneTemplate1.InnerPanel.Name = "Panel";
            this.taskPaneTemplate1.InnerPanel.Size = new System.Drawing.Size(338, 571);
            this.taskPaneTemplate1.InnerPanel.TabIndex = 11;
            this.taskPaneTemplate1.Location = new System.Drawing.Point(0, 0);
            this.taskPaneTemplate1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.taskPaneTemplate1.MinimumSize = new System.Drawing.Size(125, 125);
            this.taskPaneTemplate1.Name = "taskPaneTemplate1";
            this.taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.taskPaneTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
            this.taskPaneTemplate1.Size = new System.Drawing.Size(350, 637);
            this.taskPaneTemplate1.TabIndex = 0;
            this.taskPaneTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxAboutClick);
            this.taskPaneTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxHelpClick);
            this.taskPaneTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxSupportClick);
            this.taskPaneTemplate1.AdxLogoClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxLogoClick);
            this.taskPaneTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxActivateClick);
            //
            // edSecondRange
            //
            this.edSecondRange.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.edSecondRange.Location = new System.Drawing.Point(5, 6);
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSecondRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null)});
            this.edSecondRange.Size = new System.Drawing.Size(340, 22);
            this.edSecondRange.TabIndex = 0;
            this.edSecondRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSecondRange_ButtonClick);
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroupReal;
            this.navBarControl1.Appearance.Background.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.navBarControl1.Appearance.Background.Options.UseBackColor = true;
            this.navBarControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.navBarControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Controls.Add(this.IntegerContainer);
            this.navBarControl1.Controls.Add(this.RealContainer);
            this.navBarControl1.Controls.Add(this.DateContainer);
            this.navBarControl1.Controls.Add(this.BooleanContainer);
            this.navBarControl1.Controls.Add(this.CustomContainer);
            this.navBarControl1.Controls.Add(this.ContainerStrings);
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.ExplorerBarGroupInterval = 6;
            this.navBarControl1.ExplorerBarGroupOuterIndent = 6;
            this.navBarControl1.ForeColor = System.Drawing.Color.Black;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupInteger,
            this.navBarGroupReal,
            this.navBarGroupDate,
            this.navBarGroupBoolean,
            this.navBarGroupCustom,
            this.navBarGroupStrings});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 284;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.ExplorerBar;
            this.navBarControl1.Size = new System.Drawing.Size(338, 571);
            navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollButtons;
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            //
            // navBarControl1.MouseClick
            //
            this.navBarControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.navBarControl1_MouseClick);
            // 
            // navBarGroupReal
            // 
            this.navBarGroupReal.Caption = "Real";
            this.navBarGroupReal.ControlContainer = this.RealContainer;
            this.navBarGroupReal.GroupClientHeight = 74;
            this.navBarGroupReal.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupReal.Name = "navBarGroupReal";
            // 
            // RealContainer
            // 
            this.RealContainer.Controls.Add(this.panelControl4);
            this.RealContainer.Name = "RealContainer";
            this.RealContainer.Size = new System.Drawing.Size(324, 73);
            this.RealContainer.TabIndex = 1;
            // 
            // panelControl4
            // 
            this.panelControl4.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl4.Appearance.Options.UseBackColor = true;
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.chbUniqueValuesReal);
            this.panelControl4.Controls.Add(this.btnReal);
            this.panelControl4.Controls.Add(this.labelControl3);
            this.panelControl4.Controls.Add(this.labelControl4);
            this.panelControl4.Controls.Add(this.edToReal);
            this.panelControl4.Controls.Add(this.edFromReal);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.LookAndFeel.SkinName = "iMaginary";
            this.panelControl4.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(324, 73);
            this.panelControl4.TabIndex = 2;
            // 
            // chbUniqueValuesReal
            // 
            this.chbUniqueValuesReal.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chbUniqueValuesReal.AutoSizeInLayoutControl = true;
            this.chbUniqueValuesReal.Location = new System.Drawing.Point(15, 46);
            this.chbUniqueValuesReal.Name = "chbUniqueValuesReal";
            this.chbUniqueValuesReal.Properties.Caption = "Unique values";
            this.chbUniqueValuesReal.Size = new System.Drawing.Size(110, 18);
            this.chbUniqueValuesReal.TabIndex = 2;
            // 
            // btnReal
            // 
            this.btnReal.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnReal.Location = new System.Drawing.Point(243, 40);
            this.btnReal.Name = "btnReal";
            this.btnReal.Size = new System.Drawing.Size(68, 24);
            this.btnReal.TabIndex = 3;
            this.btnReal.Tag = "20";
            this.btnReal.Text = "Generate";
            this.btnReal.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelControl3.Location = new System.Drawing.Point(184, 14);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(14, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "to:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(17, 14);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(28, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "From:";
            // 
            // edToReal
            // 
            this.edToReal.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.edToReal.EditValue = new decimal(new int[] {
            999999999,
            0,
            0,
            65536});
            this.edToReal.Location = new System.Drawing.Point(206, 11);
            this.edToReal.Name = "edToReal";
            this.edToReal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edToReal.Properties.Mask.EditMask = "f5";
            this.edToReal.Properties.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            65536});
            this.edToReal.Properties.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
            this.edToReal.Size = new System.Drawing.Size(105, 20);
            this.edToReal.TabIndex = 1;
            this.edToReal.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edToReal_EditValueChanging);
            // 
            // edFromReal
            // 
            this.edFromReal.EditValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
            this.edFromReal.Location = new System.Drawing.Point(54, 11);
            this.edFromReal.Name = "edFromReal";
            this.edFromReal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edFromReal.Properties.Mask.EditMask = "f5";
            this.edFromReal.Properties.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            65536});
            this.edFromReal.Properties.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
            this.edFromReal.Size = new System.Drawing.Size(105, 20);
            this.edFromReal.TabIndex = 0;
            this.edFromReal.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edFromReal_EditValueChanging);
            // 
            // IntegerContainer
            // 
            this.IntegerContainer.Controls.Add(this.panelControl1);
            this.IntegerContainer.Name = "IntegerContainer";
            this.IntegerContainer.Size = new System.Drawing.Size(324, 73);
            this.IntegerContainer.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.chbUniqueValuesInt);
            this.panelControl1.Controls.Add(this.btnInteger);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.edToInt);
            this.panelControl1.Controls.Add(this.edFromInt);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.LookAndFeel.SkinName = "iMaginary";
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(324, 73);
            this.panelControl1.TabIndex = 1;
            // 
            // chbUniqueValuesInt
            // 
            this.chbUniqueValuesInt.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chbUniqueValuesInt.Location = new System.Drawing.Point(15, 46);
            this.chbUniqueValuesInt.Name = "chbUniqueValuesInt";
            this.chbUniqueValuesInt.Properties.Caption = "Unique values";
            this.chbUniqueValuesInt.Size = new System.Drawing.Size(110, 18);
            this.chbUniqueValuesInt.TabIndex = 2;
            // 
            // btnInteger
            // 
            this.btnInteger.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnInteger.Location = new System.Drawing.Point(243, 40);
            this.btnInteger.Name = "btnInteger";
            this.btnInteger.Size = new System.Drawing.Size(68, 24);
            this.btnInteger.TabIndex = 3;
            this.btnInteger.Tag = "10";
            this.btnInteger.Text = "Generate";
            this.btnInteger.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(184, 14);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(14, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "to:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(28, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "From:";
            // 
            // edToInt
            // 
            this.edToInt.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.edToInt.EditValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.edToInt.Location = new System.Drawing.Point(206, 11);
            this.edToInt.Name = "edToInt";
            this.edToInt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edToInt.Properties.IsFloatValue = false;
            this.edToInt.Properties.Mask.EditMask = "d";
            this.edToInt.Properties.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.edToInt.Properties.MinValue = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.edToInt.Size = new System.Drawing.Size(105, 20);
            this.edToInt.TabIndex = 1;
            this.edToInt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edToInt_EditValueChanging);
            // 
            // edFromInt
            // 
            this.edFromInt.EditValue = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.edFromInt.Location = new System.Drawing.Point(54, 11);
            this.edFromInt.Name = "edFromInt";
            this.edFromInt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edFromInt.Properties.IsFloatValue = false;
            this.edFromInt.Properties.Mask.EditMask = "d";
            this.edFromInt.Properties.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.edFromInt.Properties.MinValue = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.edFromInt.Size = new System.Drawing.Size(105, 20);
            this.edFromInt.TabIndex = 0;
            this.edFromInt.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edFromInt_EditValueChanging);
            // 
            // DateContainer
            // 
            this.DateContainer.Controls.Add(this.panelControl5);
            this.DateContainer.Name = "DateContainer";
            this.DateContainer.Size = new System.Drawing.Size(324, 94);
            this.DateContainer.TabIndex = 2;
            // 
            // panelControl5
            // 
            this.panelControl5.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl5.Appearance.Options.UseBackColor = true;
            this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl5.Controls.Add(this.chbUniqueValuesDate);
            this.panelControl5.Controls.Add(this.chbWorkday);
            this.panelControl5.Controls.Add(this.chbWeekend);
            this.panelControl5.Controls.Add(this.edToDate);
            this.panelControl5.Controls.Add(this.edFromDate);
            this.panelControl5.Controls.Add(this.btnDate);
            this.panelControl5.Controls.Add(this.labelControl5);
            this.panelControl5.Controls.Add(this.labelControl6);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl5.Location = new System.Drawing.Point(0, 0);
            this.panelControl5.LookAndFeel.SkinName = "iMaginary";
            this.panelControl5.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(324, 94);
            this.panelControl5.TabIndex = 3;
            // 
            // chbUniqueValuesDate
            // 
            this.chbUniqueValuesDate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chbUniqueValuesDate.AutoSizeInLayoutControl = true;
            this.chbUniqueValuesDate.Location = new System.Drawing.Point(15, 67);
            this.chbUniqueValuesDate.Name = "chbUniqueValuesDate";
            this.chbUniqueValuesDate.Properties.Caption = "Unique values";
            this.chbUniqueValuesDate.Size = new System.Drawing.Size(110, 18);
            this.chbUniqueValuesDate.TabIndex = 4;
            // 
            // chbWorkday
            // 
            this.chbWorkday.EditValue = true;
            this.chbWorkday.Location = new System.Drawing.Point(132, 37);
            this.chbWorkday.Name = "chbWorkday";
            this.chbWorkday.Properties.Caption = "Workday";
            this.chbWorkday.Size = new System.Drawing.Size(75, 18);
            this.chbWorkday.TabIndex = 3;
            this.chbWorkday.CheckedChanged += new System.EventHandler(chbWorkday_CheckedChanged);
            // 
            // chbWeekend
            // 
            this.chbWeekend.EditValue = true;
            this.chbWeekend.Location = new System.Drawing.Point(51, 37);
            this.chbWeekend.Name = "chbWeekend";
            this.chbWeekend.Properties.Caption = "Weekend";
            this.chbWeekend.Size = new System.Drawing.Size(75, 18);
            this.chbWeekend.TabIndex = 2;
            this.chbWeekend.CheckedChanged += new System.EventHandler(chbWeekend_CheckedChanged);
            // 
            // edToDate
            // 
            this.edToDate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.edToDate.EditValue = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.edToDate.Location = new System.Drawing.Point(206, 11);
            this.edToDate.Name = "edToDate";
            this.edToDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edToDate.Properties.MaxValue = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.edToDate.Properties.MinValue = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.edToDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edToDate.Size = new System.Drawing.Size(105, 20);
            this.edToDate.TabIndex = 1;
            this.edToDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edToDate_EditValueChanging);
            // 
            // edFromDate
            // 
            this.edFromDate.EditValue = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.edFromDate.Location = new System.Drawing.Point(54, 11);
            this.edFromDate.Name = "edFromDate";
            this.edFromDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edFromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edFromDate.Properties.MaxValue = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.edFromDate.Properties.MinValue = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.edFromDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edFromDate.Size = new System.Drawing.Size(105, 20);
            this.edFromDate.TabIndex = 0;
            this.edFromDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edFromDate_EditValueChanging);
            // 
            // btnDate
            // 
            this.btnDate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnDate.Location = new System.Drawing.Point(243, 61);
            this.btnDate.Name = "btnDate";
            this.btnDate.Size = new System.Drawing.Size(68, 24);
            this.btnDate.TabIndex = 5;
            this.btnDate.Tag = "30";
            this.btnDate.Text = "Generate";
            this.btnDate.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelControl5.Location = new System.Drawing.Point(181, 14);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(14, 13);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "to:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(17, 14);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(28, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "From:";
            // 
            // BooleanContainer
            // 
            this.BooleanContainer.Controls.Add(this.panelControl6);
            this.BooleanContainer.Name = "BooleanContainer";
            this.BooleanContainer.Size = new System.Drawing.Size(324, 73);
            this.BooleanContainer.TabIndex = 3;
            // 
            // panelControl6
            // 
            this.panelControl6.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl6.Appearance.Options.UseBackColor = true;
            this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl6.Controls.Add(this.labelControl7);
            this.panelControl6.Controls.Add(this.chbUniqueValuesBool);
            this.panelControl6.Controls.Add(this.comboBoxEdit1);
            this.panelControl6.Controls.Add(this.btnBoolean);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl6.Location = new System.Drawing.Point(0, 0);
            this.panelControl6.LookAndFeel.SkinName = "iMaginary";
            this.panelControl6.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(324, 73);
            this.panelControl6.TabIndex = 4;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(17, 14);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(30, 13);
            this.labelControl7.TabIndex = 8;
            this.labelControl7.Text = "Value:";
            // 
            // chbUniqueValuesBool
            // 
            this.chbUniqueValuesBool.AutoSizeInLayoutControl = true;
            this.chbUniqueValuesBool.Location = new System.Drawing.Point(15, 45);
            this.chbUniqueValuesBool.Name = "chbUniqueValuesBool";
            this.chbUniqueValuesBool.Properties.Caption = "Unique values";
            this.chbUniqueValuesBool.Size = new System.Drawing.Size(110, 18);
            this.chbUniqueValuesBool.TabIndex = 1;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "true/false";
            this.comboBoxEdit1.Location = new System.Drawing.Point(54, 11);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "true/false",
            "yes/no"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(105, 20);
            this.comboBoxEdit1.TabIndex = 0;
            // 
            // btnBoolean
            // 
            this.btnBoolean.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnBoolean.Location = new System.Drawing.Point(243, 40);
            this.btnBoolean.Name = "btnBoolean";
            this.btnBoolean.Size = new System.Drawing.Size(68, 24);
            this.btnBoolean.TabIndex = 2;
            this.btnBoolean.Tag = "50";
            this.btnBoolean.Text = "Generate";
            this.btnBoolean.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // CustomContainer
            // 
            this.CustomContainer.Controls.Add(this.panelControl2);
            this.CustomContainer.Name = "CustomContainer";
            this.CustomContainer.Size = new System.Drawing.Size(324, 229);
            this.CustomContainer.TabIndex = 4;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.trCList);
            this.panelControl2.Controls.Add(this.panelControl8);
            this.panelControl2.Controls.Add(this.panelControl7);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(324, 229);
            this.panelControl2.TabIndex = 5;
            // 
            // trCList
            // 
            this.trCList.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trCList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.trCList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.trCList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.trCList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trCList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.trCList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.trCList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.trCList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trCList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.trCList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.trCList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.trCList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.trCList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.trCList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.trCList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.trCList.ContextMenuStrip = this.contextMenuStrip1;
            this.trCList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trCList.Location = new System.Drawing.Point(0, 44);
            this.trCList.Name = "trCList";
            this.trCList.OptionsBehavior.Editable = false;
            this.trCList.OptionsBehavior.ImmediateEditor = false;
            this.trCList.OptionsSelection.InvertSelection = true;
            this.trCList.OptionsSelection.MultiSelect = true;
            this.trCList.OptionsSelection.UseIndicatorForSelection = true;
            this.trCList.OptionsView.ShowColumns = false;
            this.trCList.OptionsView.ShowIndicator = false;
            this.trCList.Size = new System.Drawing.Size(324, 141);
            this.trCList.TabIndex = 0;
            this.trCList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.trCList_FocusedNodeChanged);
            this.trCList.MouseClick += new MouseEventHandler(this.trCList_MouseClick);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewCList,
            this.miDelete,
            this.miCreateWSheets});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(156, 70);
            // 
            // miNewCList
            // 
            this.miNewCList.Name = "miNewCList";
            this.miNewCList.Size = new System.Drawing.Size(155, 22);
            this.miNewCList.Text = "New list";
            this.miNewCList.Click += new System.EventHandler(this.btnAddToCustomList_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
            | System.Windows.Forms.Keys.Back)
            | System.Windows.Forms.Keys.Space)
            | System.Windows.Forms.Keys.Shift));
            this.miDelete.Size = new System.Drawing.Size(155, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.btnDeleteCustomList_Click);
            // 
            // miCreateWSheets
            // 
            this.miCreateWSheets.Name = "miCreateWSheets";
            this.miCreateWSheets.Size = new System.Drawing.Size(155, 22);
            this.miCreateWSheets.Text = "Create Worksheet(s)";
            this.miCreateWSheets.Click += new System.EventHandler(this.miCreateWSheetsClick);
            // 
            // panelControl8
            // 
            this.panelControl8.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl8.Appearance.Options.UseBackColor = true;
            this.panelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl8.Controls.Add(this.btnCustomList);
            this.panelControl8.Controls.Add(this.chbUniqueValuesCustomList);
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl8.Location = new System.Drawing.Point(0, 185);
            this.panelControl8.LookAndFeel.SkinName = "iMaginary";
            this.panelControl8.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(324, 44);
            this.panelControl8.TabIndex = 7;
            // 
            // btnCustomList
            // 
            this.btnCustomList.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCustomList.Location = new System.Drawing.Point(243, 11);
            this.btnCustomList.Name = "btnCustomList";
            this.btnCustomList.Size = new System.Drawing.Size(68, 24);
            this.btnCustomList.TabIndex = 1;
            this.btnCustomList.Tag = "60";
            this.btnCustomList.Text = "Generate";
            this.btnCustomList.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // chbUniqueValuesCustomList
            // 
            this.chbUniqueValuesCustomList.AutoSizeInLayoutControl = true;
            this.chbUniqueValuesCustomList.Location = new System.Drawing.Point(15, 17);
            this.chbUniqueValuesCustomList.Name = "chbUniqueValuesCustomList";
            this.chbUniqueValuesCustomList.Properties.Caption = "Unique values";
            this.chbUniqueValuesCustomList.Size = new System.Drawing.Size(95, 18);
            this.chbUniqueValuesCustomList.TabIndex = 0;
            // 
            // panelControl7
            // 
            this.panelControl7.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl7.Appearance.BorderColor = System.Drawing.Color.SteelBlue;
            this.panelControl7.Appearance.Options.UseBackColor = true;
            this.panelControl7.Appearance.Options.UseBorderColor = true;
            this.panelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl7.Controls.Add(this.btnCreateWSheets);
            this.panelControl7.Controls.Add(this.btnDeleteCustomList);
            this.panelControl7.Controls.Add(this.btnNewList);
            this.panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl7.Location = new System.Drawing.Point(0, 0);
            this.panelControl7.LookAndFeel.SkinName = "iMaginary";
            this.panelControl7.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(324, 44);
            this.panelControl7.TabIndex = 6;
            // 
            // btnCreateWSheets
            // 
            this.btnCreateWSheets.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCreateWSheets.Location = new System.Drawing.Point(192, 11);
            this.btnCreateWSheets.Name = "btnCreateWSheets";
            this.btnCreateWSheets.Size = new System.Drawing.Size(119, 24);
            this.btnCreateWSheets.TabIndex = 2;
            this.btnCreateWSheets.Text = "Create worksheets";
            this.btnCreateWSheets.Click += new System.EventHandler(this.miCreateWSheetsClick);
            // 
            // btnDeleteCustomList
            // 
            this.btnDeleteCustomList.Location = new System.Drawing.Point(85, 11);
            this.btnDeleteCustomList.Name = "btnDeleteCustomList";
            this.btnDeleteCustomList.Size = new System.Drawing.Size(68, 24);
            this.btnDeleteCustomList.TabIndex = 1;
            this.btnDeleteCustomList.Text = "Delete";
            this.btnDeleteCustomList.Click += new System.EventHandler(this.btnDeleteCustomList_Click);
            // 
            // btnNewList
            // 
            this.btnNewList.Location = new System.Drawing.Point(11, 11);
            this.btnNewList.Name = "btnNewList";
            this.btnNewList.Size = new System.Drawing.Size(68, 24);
            this.btnNewList.TabIndex = 0;
            this.btnNewList.Text = "New list";
            this.btnNewList.Click += new System.EventHandler(this.btnAddToCustomList_Click);
            // 
            // ContainerStrings
            // 
            this.ContainerStrings.Controls.Add(this.groupControl1);
            this.ContainerStrings.Name = "ContainerStrings";
            this.ContainerStrings.Size = new System.Drawing.Size(324, 183);
            this.ContainerStrings.TabIndex = 5;
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.btnString);
            this.groupControl1.Controls.Add(this.edMask);
            this.groupControl1.Controls.Add(this.rbMask);
            this.groupControl1.Controls.Add(this.rbLength);
            this.groupControl1.Controls.Add(this.edLength);
            this.groupControl1.Controls.Add(this.edCustomCharSet);
            this.groupControl1.Controls.Add(this.chbAZ);
            this.groupControl1.Controls.Add(this.chbSymbol);
            this.groupControl1.Controls.Add(this.chbDigits);
            this.groupControl1.Controls.Add(this.chbSpace);
            this.groupControl1.Controls.Add(this.chbHexadecimal);
            this.groupControl1.Controls.Add(this.chbCustom);
            this.groupControl1.Controls.Add(this.chbAZ_Shift);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.LookAndFeel.SkinName = "iMaginary";
            this.groupControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(324, 183);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "  Character set:";
            // 
            // btnString
            // 
            this.btnString.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnString.Location = new System.Drawing.Point(243, 152);
            this.btnString.Name = "btnString";
            this.btnString.Size = new System.Drawing.Size(68, 24);
            this.btnString.TabIndex = 0;
            this.btnString.Tag = "80";
            this.btnString.Text = "Generate";
            this.btnString.Click += new System.EventHandler(this.btnInteger_Click);
            // 
            // edMask
            // 
            this.edMask.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.edMask.Location = new System.Drawing.Point(122, 126);
            this.edMask.Name = "edMask";
            this.edMask.Properties.AutoComplete = false;
            this.edMask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edMask.Properties.Items.AddRange(new object[] {
            "????-????-????-????",
            "(????)-????-??????",
            "{????????-????-????-????-????????????}"});
            this.edMask.Size = new System.Drawing.Size(189, 20);
            this.edMask.TabIndex = 12;
            this.edMask.SelectedIndexChanged += new System.EventHandler(this.edMask_SelectedIndexChanged);
            // 
            // rbMask
            // 
            this.rbMask.Location = new System.Drawing.Point(15, 126);
            this.rbMask.Name = "rbMask";
            this.rbMask.Properties.Caption = "By mask:";
            this.rbMask.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbMask.Properties.RadioGroupIndex = 1;
            this.rbMask.Size = new System.Drawing.Size(75, 18);
            this.rbMask.TabIndex = 11;
            this.rbMask.TabStop = false;
            this.rbMask.CheckedChanged += new System.EventHandler(this.CheckedChangedStrings);
            // 
            // rbLength
            // 
            this.rbLength.EditValue = true;
            this.rbLength.Location = new System.Drawing.Point(15, 100);
            this.rbLength.Name = "rbLength";
            this.rbLength.Properties.Caption = "String length:";
            this.rbLength.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbLength.Properties.RadioGroupIndex = 1;
            this.rbLength.Size = new System.Drawing.Size(92, 18);
            this.rbLength.TabIndex = 9;
            this.rbLength.CheckedChanged += new System.EventHandler(this.CheckedChangedStrings);
            // 
            // edLength
            // 
            this.edLength.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.edLength.Location = new System.Drawing.Point(122, 99);
            this.edLength.Name = "edLength";
            this.edLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edLength.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edLength.Properties.Mask.EditMask = "d";
            this.edLength.Properties.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.edLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edLength.Size = new System.Drawing.Size(56, 20);
            this.edLength.TabIndex = 10;
            this.edLength.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edLength_EditValueChanging);
            // 
            // edCustomCharSet
            // 
            this.edCustomCharSet.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.edCustomCharSet.Location = new System.Drawing.Point(122, 63);
            this.edCustomCharSet.Name = "edCustomCharSet";
            this.edCustomCharSet.Properties.AutoComplete = false;
            this.edCustomCharSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edCustomCharSet.Size = new System.Drawing.Size(189, 20);
            this.edCustomCharSet.TabIndex = 8;
            this.edCustomCharSet.EditValueChanged += new System.EventHandler(this.edCustomCharSet_EditValueChanged);
            // 
            // chbAZ
            // 
            this.chbAZ.EditValue = true;
            this.chbAZ.Location = new System.Drawing.Point(120, 14);
            this.chbAZ.Name = "chbAZ";
            this.chbAZ.Properties.Caption = "a - z";
            this.chbAZ.Size = new System.Drawing.Size(75, 18);
            this.chbAZ.TabIndex = 2;
            this.chbAZ.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbSymbol
            // 
            this.chbSymbol.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.chbSymbol.Location = new System.Drawing.Point(215, 14);
            this.chbSymbol.Name = "chbSymbol";
            this.chbSymbol.Properties.Caption = "!@#$%^*_...";
            this.chbSymbol.Size = new System.Drawing.Size(96, 18);
            this.chbSymbol.TabIndex = 3;
            this.chbSymbol.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbDigits
            // 
            this.chbDigits.Location = new System.Drawing.Point(15, 39);
            this.chbDigits.Name = "chbDigits";
            this.chbDigits.Properties.Caption = "0 -9";
            this.chbDigits.Size = new System.Drawing.Size(75, 18);
            this.chbDigits.TabIndex = 4;
            this.chbDigits.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbSpace
            // 
            this.chbSpace.Location = new System.Drawing.Point(120, 39);
            this.chbSpace.Name = "chbSpace";
            this.chbSpace.Properties.Caption = "Space";
            this.chbSpace.Size = new System.Drawing.Size(75, 18);
            this.chbSpace.TabIndex = 5;
            this.chbSpace.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbHexadecimal
            // 
            this.chbHexadecimal.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.chbHexadecimal.Location = new System.Drawing.Point(215, 39);
            this.chbHexadecimal.Name = "chbHexadecimal";
            this.chbHexadecimal.Properties.Caption = "Hexadecimal";
            this.chbHexadecimal.Size = new System.Drawing.Size(96, 18);
            this.chbHexadecimal.TabIndex = 6;
            this.chbHexadecimal.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbCustom
            // 
            this.chbCustom.Location = new System.Drawing.Point(15, 64);
            this.chbCustom.Name = "chbCustom";
            this.chbCustom.Properties.Caption = "Custom:";
            this.chbCustom.Size = new System.Drawing.Size(75, 18);
            this.chbCustom.TabIndex = 7;
            this.chbCustom.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // chbAZ_Shift
            // 
            this.chbAZ_Shift.EditValue = true;
            this.chbAZ_Shift.Location = new System.Drawing.Point(15, 14);
            this.chbAZ_Shift.Name = "chbAZ_Shift";
            this.chbAZ_Shift.Properties.Caption = "A - Z";
            this.chbAZ_Shift.Size = new System.Drawing.Size(75, 18);
            this.chbAZ_Shift.TabIndex = 1;
            this.chbAZ_Shift.CheckedChanged += new System.EventHandler(CheckedChangedStrings);
            // 
            // navBarGroupInteger
            // 
            this.navBarGroupInteger.Caption = "Integer";
            this.navBarGroupInteger.ControlContainer = this.IntegerContainer;
            this.navBarGroupInteger.Expanded = true;
            this.navBarGroupInteger.GroupClientHeight = 74;
            this.navBarGroupInteger.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupInteger.Name = "navBarGroupInteger";
            // 
            // navBarGroupDate
            // 
            this.navBarGroupDate.Caption = "Date";
            this.navBarGroupDate.ControlContainer = this.DateContainer;
            this.navBarGroupDate.GroupClientHeight = 95;
            this.navBarGroupDate.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupDate.Name = "navBarGroupDate";
            // 
            // navBarGroupBoolean
            // 
            this.navBarGroupBoolean.Caption = "Boolean";
            this.navBarGroupBoolean.ControlContainer = this.BooleanContainer;
            this.navBarGroupBoolean.GroupClientHeight = 74;
            this.navBarGroupBoolean.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupBoolean.Name = "navBarGroupBoolean";
            // 
            // navBarGroupCustom
            // 
            this.navBarGroupCustom.Caption = "Custom list";
            this.navBarGroupCustom.ControlContainer = this.CustomContainer;
            this.navBarGroupCustom.GroupClientHeight = 230;
            this.navBarGroupCustom.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupCustom.Name = "navBarGroupCustom";
            // 
            // navBarGroupStrings
            // 
            this.navBarGroupStrings.Caption = "Strings";
            this.navBarGroupStrings.ControlContainer = this.ContainerStrings;
            this.navBarGroupStrings.Expanded = true;
            this.navBarGroupStrings.GroupClientHeight = 184;
            this.navBarGroupStrings.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupStrings.Name = "navBarGroupStrings";
            // 
            // TaskPaneRandomFill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(350, 637);
            this.Controls.Add(this.taskPaneTemplate1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TaskPaneRandomFill";
            this.Text = "Random Generator for Microsoft Excel";
            this.ADXAfterTaskPaneShow += new AddinExpress.XL.ADXAfterTaskPaneShowEventHandler(this.TaskPane_ADXAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.TaskPane_ADXAfterTaskPaneHide);
            this.ADXBeforeCellEdit += new AddinExpress.XL.ADXBeforeCellEditEventHandler(this.TaskPane_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new AddinExpress.XL.ADXAfterCellEditEventHandler(this.TaskPane_ADXAfterCellEdit);
            this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.TaskPane_ADXCloseButtonClick);
            this.Load += new System.EventHandler(this.TaskPane_Load);
            this.taskPaneTemplate1.HeaderPanel.ResumeLayout(false);
            this.taskPaneTemplate1.InnerPanel.ResumeLayout(false);
            this.taskPaneTemplate1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.RealContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesReal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToReal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromReal.Properties)).EndInit();
            this.IntegerContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesInt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToInt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromInt.Properties)).EndInit();
            this.DateContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.panelControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbWorkday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbWeekend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).EndInit();
            this.BooleanContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.panelControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesBool.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            this.CustomContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trCList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chbUniqueValuesCustomList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            this.ContainerStrings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edMask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbMask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCustomCharSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbAZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSymbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbDigits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbHexadecimal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCustom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbAZ_Shift.Properties)).EndInit();
            this.ResumeLayout(false);

    }
		#endregion





		/// <summary>
		/// Range address without its sheet prefix, as stored by the UsedRangeAddress setter.
		/// </summary>
		private string fUsedRangeAddress = string.Empty;
		/// <summary>
		/// The order of these steps matters. The skin assembly is registered before
		/// InitializeComponent, which assigns skin names to the controls. ValuesList must exist
		/// before anything generates values. RegistryLoad sets the check boxes before
		/// ControlsInitialize derives the editors' enabled states from them. The custom-list tree
		/// is loaded last, from Excel.
		/// </summary>
		public TaskPaneRandomFill()
		{
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);



			InitializeComponent();


			ValuesList = new System.Collections.Generic.List<string>();

			RegistryLoad();
			ControlsInitialize();

			// The activate button is hidden when the product already reports an activated version.
			using (AdxThreadInfo AData = new AdxThreadInfo())
			{
				if (AData.ActivatedVersion) 
				{
					taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;
				}
			}

			GetCustomListContent();		
            		
		}

		private void TaskPane_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Shows the about form. An Abort result closes the pane and returns the ribbon button and
		/// both command bar buttons to their unpressed state, so they match the closed pane.
		/// </summary>
		private void taskPaneTemplate1_AdxAboutClick(object sender, EventArgs e)
		{

			using (AdxThreadInfo AData = new AdxThreadInfo())
			{
				if (AData.ShowAboutForm(false) == DialogResult.Abort) 
				{
					this.Close();
					AddIn.adxRibbonButtonRFill.Pressed = false;
					AddIn.adxCommandBarButton1.State = MSO.ADXMsoButtonState.adxMsoButtonUp;				
					AddIn.adxCommandBarButton2.State = MSO.ADXMsoButtonState.adxMsoButtonUp;
          
				}
			}
		}

		/// <summary>
		/// Hides the activate button once Method2 reports success; a false result leaves it visible
		/// for another attempt.
		/// </summary>
		private void taskPaneTemplate1_AdxActivateClick(object sender, EventArgs e)
		{
			using (AdxThreadInfo AData = new AdxThreadInfo())
			{
				if(AData.AppObject.Method2("Random Generator for Microsoft Excel", Consts.HelpFilename, "Excel"))
				{
					taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;
				}
			}
		}

		/// <summary>
		/// Opens the how-to topic of the compiled help file that sits in the add-in's application
		/// directory.
		/// </summary>
		private void taskPaneTemplate1_AdxHelpClick(object sender, EventArgs e)
		{
			adxHtmlHelp.ShowHelp(System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("help_cl.chm")), "./rnd/howto.html");
		}

		/// <summary>
		/// Opens the vendor web page through the shell's default handler.
		/// </summary>
		private void taskPaneTemplate1_AdxLogoClick(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.addin-vendor.example/excel-addins-collection/index.php");
		}

		/// <summary>
		/// Hands the string returned by GenerateSupportMail to the shell through Process.Start.
		/// </summary>
		private void taskPaneTemplate1_AdxSupportClick(object sender, EventArgs e)
		{
			using (AdxThreadInfo AData = new AdxThreadInfo())
			{
				Process.Start(AData.GenerateSupportMail("Random Generator for Microsoft Excel", false));
			}
		}



		/// <summary>
		/// The getter reads AddinModule.CurrentInstance on every access; the setter only stores
		/// FAddin.
		/// </summary>
		public AddinModule AddIn
		{
			get { return AddinModule.CurrentInstance;}
			set { FAddin = value; }
		}
		/// <summary>
		/// Exposes FValues. The constructor creates the list once, and every generator reuses that
		/// same instance.
		/// </summary>
		public System.Collections.Generic.List<string> ValuesList
		{
			get { return FValues; }
			set { FValues = value; }
		}
		public bool Stop
		{
			get { return FStop; }
			set { FStop = value; }
		}


		/// <summary>
		/// Applies the enabled states driven by the check boxes once at start-up; later changes go
		/// through CheckedChangedStrings.
		/// </summary>
		private void ControlsInitialize()
		{            
			CheckedStrings();
		}



		/// <summary>
		/// Writes every setting to the add-in's registry key, including each nav bar group's
		/// expanded state and both combo histories. It runs each time the pane is hidden.
		/// </summary>
		private void RegistrySave()
		{
			adxRegistry MyReg = new adxRegistry(AddIn.RegistryKey);

			MyReg.toFloat = edToReal.Value;
			MyReg.fromFloat = edFromReal.Value;
			// The integer editors' bounds match the int range, so Convert.ToInt32 can hold the
			// decimal value.
			MyReg.toInt = Convert.ToInt32(edToInt.Value);
			MyReg.fromInt = Convert.ToInt32(edFromInt.Value);
			MyReg.toDate = edToDate.DateTime;
			MyReg.fromDate = edFromDate.DateTime;
			MyReg.isWeekend = chbWeekend.Checked;
			MyReg.isWorkday = chbWorkday.Checked;
			MyReg.isUniqueValuesSimple = chbUniqueValuesInt.Checked;
			MyReg.isUniqueValuesCustom = chbUniqueValuesCustomList.Checked;
			MyReg.chbAZ = chbAZ.Checked;
			MyReg.chbAZ_Shift = chbAZ_Shift.Checked;
			MyReg.isUniqueValuesInteger = chbUniqueValuesInt.Checked;
			MyReg.isUniqueValuesReal = chbUniqueValuesReal.Checked;
			MyReg.isUniqueValuesDate = chbUniqueValuesDate.Checked;
			MyReg.isUniqueValuesBool = chbUniqueValuesBool.Checked;
			MyReg.rbLength = rbLength.Checked;
			MyReg.rbMask = rbMask.Checked;
			MyReg.edLengthValue = Convert.ToInt32(edLength.Value);
			MyReg.edMaskValue = edMask.Text;

			MyReg.IntegerContainer = navBarGroupInteger.Expanded;
			MyReg.RealContainer = navBarGroupReal.Expanded;
			MyReg.DateContainer = navBarGroupDate.Expanded;
			MyReg.BooleanContainer = navBarGroupBoolean.Expanded;
			MyReg.CustomListContainer = navBarGroupCustom.Expanded;
			MyReg.StringsContainer = navBarGroupStrings.Expanded;

			// Each combo's items are copied into a string array that grows by one slot per item.
			// The result has exactly Items.Count strings, or is empty when there are none.
			string[] EdMask_List = new string[0];
			for (int i = 0; i <= edMask.Properties.Items.Count - 1; i++)
			{
				Array.Resize(ref EdMask_List, i + 1);
				EdMask_List[i] = edMask.Properties.Items[i].ToString();
			}
			MyReg.edMaskList = EdMask_List;

			string[] EdCustomCharSet_List = new string[0];
			for (int i = 0; i <= edCustomCharSet.Properties.Items.Count - 1; i++)
			{
				Array.Resize(ref EdCustomCharSet_List, i + 1);
				EdCustomCharSet_List[i] = edCustomCharSet.Properties.Items[i].ToString();
			}
			MyReg.edCustomCharSetList = EdCustomCharSet_List;

			MyReg.edCustomCharSetValue = edCustomCharSet.Text;

			MyReg.chbCustom = chbCustom.Checked;
			MyReg.chbHexadecimal = chbHexadecimal.Checked;
			MyReg.chbDigits = chbDigits.Checked;
			MyReg.chbSpace = chbSpace.Checked;
			MyReg.chbSymbol = chbSymbol.Checked;
			MyReg.comboBoxEdit1Index = comboBoxEdit1.SelectedIndex;
		}
		/// <summary>
		/// A saved mask list replaces the designer's default items (it holds them already); saved
		/// character sets are added to the drop-down.
		/// </summary>
		private void RegistryLoad()
		{
			adxRegistry MyReg = new adxRegistry(AddIn.RegistryKey);

			edFromInt.Value = MyReg.fromInt;
			edToInt.Value = MyReg.toInt;
			edToReal.Value = MyReg.toFloat;
			edFromReal.Value = MyReg.fromFloat;
			edFromDate.DateTime = MyReg.fromDate;
			edToDate.DateTime = MyReg.toDate;
			// Setting the weekend box first can fire chbWeekend_CheckedChanged, which checks the
			// workday box; the next line then applies the saved workday value.
			chbWeekend.Checked = MyReg.isWeekend;
			chbWorkday.Checked = MyReg.isWorkday;
			chbUniqueValuesInt.Checked = MyReg.isUniqueValuesInteger;
			chbUniqueValuesCustomList.Checked = MyReg.isUniqueValuesCustom;
			chbUniqueValuesReal.Checked = MyReg.isUniqueValuesReal;
			chbUniqueValuesDate.Checked = MyReg.isUniqueValuesDate;
			chbUniqueValuesBool.Checked = MyReg.isUniqueValuesBool;
			navBarGroupInteger.Expanded = MyReg.IntegerContainer;
			navBarGroupReal.Expanded = MyReg.RealContainer;
			navBarGroupDate.Expanded = MyReg.DateContainer;
			navBarGroupBoolean.Expanded = MyReg.BooleanContainer;
			navBarGroupCustom.Expanded = MyReg.CustomListContainer;
			navBarGroupStrings.Expanded = MyReg.StringsContainer;




			chbAZ.Checked = MyReg.chbAZ;
			chbAZ_Shift.Checked = MyReg.chbAZ_Shift;
			// rbLength and rbMask share radio group 1, so when both saved values are true, the
			// later assignment decides which mode ends up checked.
			rbLength.Checked = MyReg.rbLength;
			rbMask.Checked = MyReg.rbMask;
			edLength.Value = MyReg.edLengthValue;
			edMask.Text = MyReg.edMaskValue;
			if (MyReg.edMaskList != null)
			{
				edMask.Properties.Items.Clear();
				edMask.Properties.Items.AddRange(MyReg.edMaskList);
			}
			if (MyReg.edCustomCharSetList != null)
			{
				edCustomCharSet.Properties.Items.AddRange(MyReg.edCustomCharSetList);
			}			edCustomCharSet.Text = MyReg.edCustomCharSetValue;
			chbCustom.Checked = MyReg.chbCustom;
			chbHexadecimal.Checked = MyReg.chbHexadecimal;
			chbDigits.Checked = MyReg.chbDigits;
			chbSpace.Checked = MyReg.chbSpace;
			chbSymbol.Checked = MyReg.chbSymbol;
			comboBoxEdit1.SelectedIndex = MyReg.comboBoxEdit1Index;
		}

		/// <summary>
		/// For a range inside an Excel table (ListObject), returns the table's data body, or only
		/// ARange's first cell when the table has no rows. ListObject, ListRows, Count and
		/// DataBodyRange are read through late-bound reflection calls rather than typed interop
		/// members.
		/// </summary>
		public Excel.Range AutoExpandRange(Excel.Range ARange)
		{
			Excel.Range Result = null;

			if (adxRangeUtils.HasListObject(ARange))
			{
				object s_listobject = ARange.GetType().InvokeMember("ListObject",
				System.Reflection.BindingFlags.GetProperty, null, ARange, null);
				object s_listrows = s_listobject.GetType().InvokeMember("ListRows",
				System.Reflection.BindingFlags.GetProperty, null, s_listobject, null);
				int s_rowscount = (int) s_listrows.GetType().InvokeMember("Count",
				System.Reflection.BindingFlags.GetProperty, null, s_listrows, null);
				if (s_rowscount > 0)
				{
					Result = s_listobject.GetType().InvokeMember("DataBodyRange",
					System.Reflection.BindingFlags.GetProperty, null, s_listobject, null) as Excel.Range;
				}
				else
				{
					Result = ARange.Cells[1, 1] as Excel.Range;
				}
			}
			else
			{

				Result = AddinExpress.Addins.Common.XL.adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange));
				if (Result != null) Result = ARange;
			}
			return Result;
		}

		/// <summary>
		/// Computes where Excel's InputBox should appear relative to Ctrl, in points. It measures
		/// against the XLDESK child window when one is found and divides pixel offsets by pixels
		/// per point. Because GetDeviceCaps returns an int and 72 is an int, that divisor is 1 at
		/// 96 DPI and 2 at 144 DPI.
		/// </summary>
		internal void CalcPosition(Control Ctrl, ref WinAPI.RECT R)
		{
			R.Left = 0;
			R.Right = 0;
			float VDpiX = 0;
			float VDpiY = 0;
			IntPtr VWndParent = WinAPI.FindWindowEx(this.Handle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
			if (VWndParent != IntPtr.Zero)
			{
				WinAPI.GetWindowRect(VWndParent, ref R);
			}
			// The screen device context is released in finally, so it is returned even if
			// GetDeviceCaps throws.
			IntPtr AHDC = WinAPI.GetDC(IntPtr.Zero);
			try
			{
				VDpiX = WinAPI.GetDeviceCaps(AHDC, WinAPI.DeviceCap.LOGPIXELSX) / 72;
				VDpiY = WinAPI.GetDeviceCaps(AHDC, WinAPI.DeviceCap.LOGPIXELSY) / 72;
			}
			finally
			{
				WinAPI.ReleaseDC(IntPtr.Zero, AHDC);
			}

			R.Left = (Ctrl.ClientRectangle.X - R.Left) / (int) VDpiX;
			R.Top = (Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) / (int) VDpiY;
		}

		/// <summary>
		/// Opens Excel's InputBox with Type 8, which returns a Range object, or False on cancel,
		/// and writes the chosen address back into ARangeAddress. It returns false only on cancel
		/// and throws for any other return type. The pane is disabled while the dialog is open, and
		/// focus and Excel's cursor are restored afterwards.
		/// </summary>
		internal bool ShowRangeSelectDialog(ref string ARangeAddress, System.Windows.Forms.Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)
		{
			bool Result = true;
			Excel.XlReferenceStyle VReferenceStyle = AddIn.ExcelApp.ReferenceStyle;
			// With an empty address and ASelectCurrentRegion set, the prompt is prefilled from the
			// current selection after AutoExpandRange. Any failure there is rethrown as a plain
			// Exception for the caller to handle.
			if (ASelectCurrentRegion && (ARangeAddress == string.Empty))
			{
				try
				{
					ARangeAddress = AutoExpandRange(AddIn.ExcelApp.Selection as Excel.Range).get_AddressLocal(null, null, VReferenceStyle, false, null);
				}
				catch
				{
					throw new Exception("");
				}
			}
			// Excel's default cursor is shown during the pick; the finally block sets the
			// northwest arrow again.
			AddIn.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
			WinAPI.RECT AUnderControlR;
			AUnderControlR = new WinAPI.RECT();
			CalcPosition(AUnderControl, ref AUnderControlR);

			IntPtr VCurrentActiveElem = WinAPI.GetFocus();
			// Disabling the pane stops the user from starting another action while the modal
			// InputBox is open. The finally block re-enables it even if InputBox throws.
			this.Enabled = false;
			object FCell = null;
			try
			{
				FCell = AddIn.ExcelApp.InputBox(AMessageText, "Random Generator for Microsoft Excel", ARangeAddress, AUnderControlR.Left, AUnderControlR.Top, Type.Missing, Type.Missing, 8);
			}
			finally
			{
				this.Enabled = true;
				AddIn.ExcelApp.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
				WinAPI.SetFocus(VCurrentActiveElem);
			}
			if (FCell is Excel.Range)
			{
				Excel.Range FRange = FCell as Excel.Range;
				if (FRange != null)
				{
					try
					{
						// An empty selection gives an empty address rather than an error.
						if (FRange.Cells.Count == 0)
						{
							ARangeAddress = "";
						}
						else
						{
							ARangeAddress = FRange.get_AddressLocal(Type.Missing, Type.Missing, VReferenceStyle, AExternalAddress, Type.Missing);
						}
					}
					finally
					{
						if (FRange != null)
						{
							// The range object from InputBox is released here; only the address
							// string leaves this method.
							adxUtils.ReleaseComObject(FRange);
						}
					}
				}
			}
			else if (FCell is bool && !(bool) FCell)
			{
				Result = false;
			}
			else
			{
				throw new Exception("Application.InputBox has returned value of unexpected type.");
			}
			return Result;
		}

		/// <summary>
		/// The handler reads only sender, so DoAddToCustomList can call it directly with null event
		/// arguments.
		/// </summary>
		private void edSecondRange_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			ButtonEdit edSecondRaneAddress = sender as ButtonEdit;
			string tmp1 = edSecondRaneAddress.Text;
			string dialogMessageText = string.Empty;
			Excel.XlReferenceStyle VReferenceStyle = AddIn.ExcelApp.ReferenceStyle;
			// rangeCustomList, set by DoAddToCustomList, switches the prompt text. It is cleared
			// only after a successful selection, which tells that caller the dialog was not cancelled.
			if(rangeCustomList == true)
			{
				dialogMessageText = "Select the cells you want to add to the new custom list, maximum 400 cells. \r\n Besides cells in text format, you can add cells containing numbers and dates.";
			}
			else
			{
				dialogMessageText = "Select Range";
			}
			
			bool VExternalAddress = false;
			bool VSelectCurrentRegion = true;

			Excel.Range VRange = null;
			// Any exception from the dialog or from resolving the address is swallowed, so a
			// failed pick shows no message.
			try
			{
				// On success, the range's sheet is activated and the range is selected so the user
				// sees it. The textbox ends up holding the address the dialog returned.
				if (ShowRangeSelectDialog(ref tmp1, edSecondRaneAddress, dialogMessageText, VExternalAddress, VSelectCurrentRegion))
				{
					try
					{
						VRange = adxRangeUtils.RangeByAddress(tmp1);
						Excel.Worksheet ws = VRange.Worksheet;
						if (ws != null)
						{
							try
							{
								ws.Activate();
							}
							finally
							{
								adxUtils.ReleaseComObject(ws);
							}
						}
						VRange.Select();	
						edSecondRaneAddress.Text = VRange.get_AddressLocal(null, null, VReferenceStyle, VExternalAddress, null);
					}
					finally
					{
						if (VRange != null)
						{
							adxUtils.ReleaseComObject(VRange);
						}
						rangeCustomList = false;
					}
					edSecondRaneAddress.Text = tmp1;
				}
			}
			catch 
			{
			} 
		}

		/// <summary>
		/// Setting the value strips a sheet prefix up to and including the first '!' and copies the
		/// rest into edSecondRange; for example, "Sheet1!$A$1:$B$5" becomes "$A$1:$B$5". A '!' at
		/// position 0 is kept, because the test requires an index above 0.
		/// </summary>
		internal string UsedRangeAddress
		{
			get
			{
				return fUsedRangeAddress;
			}
			set
			{
				fUsedRangeAddress = value;
				if (fUsedRangeAddress.IndexOf('!') > 0)
				{
					fUsedRangeAddress = fUsedRangeAddress.Remove(0, fUsedRangeAddress.IndexOf('!') + 1);
				}
				edSecondRange.Text = fUsedRangeAddress;
			}
		}

		/// <summary>
		/// Click handler shared by every Generate button, which checks the range in edSecondRange
		/// before any fill. The address must parse in the current reference style, the range may
		/// hold at most 100,000,000 cells and no filtered rows, and more than 10,000 cells needs
		/// the user's OK. Any exception during these checks shows the invalid-range warning. Only
		/// after that does ProgressForm run FillRange, with the button's Tag as its data object.
		/// </summary>
		private void btnInteger_Click(object sender, EventArgs e)
		{
			try
			{
				Excel.Range InRange = null;
				try
				{
					if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
					{
						InRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
					}
					else
					{
						InRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
					}
					if (adxRangeUtils.CellsCount(InRange) > 100000000)
					{
						MessageBox.Show("The selected range exceeds 100 million cells.\n\rPlease select a smaller range and run the add-in again.", "Random Fill for Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Returning inside the try still releases InRange through the finally
						// below.
						return;
					}					
					// GetFilterRange returns a range when filtered rows are present; that range
					// serves only this test and is released at once.
					Excel.Range FR = AddinExpress.Addins.Common.XL.adxRangeUtils.GetFilterRange(InRange, true, true);
					if (FR != null)
					{
						try
						{
							MessageBox.Show("The selected range contains filtered rows.\n\rPlease select a different range.", "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						finally
						{
							adxUtils.ReleaseComObject(FR);
						}
					}
					if ((adxRangeUtils.CellsCount(InRange) > 10000) && (MessageBox.Show("You selected more than 10 000 cells. It may take a few minutes to fill them with random values. Do you want to proceed?", "Random Fill for Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel))
					{
						return;
					}
				}
				finally
				{
					if (InRange != null)
					{
						adxUtils.ReleaseComObject(InRange);
					}
				}
			}
			catch
			{
				MessageBox.Show("Please select the valid range.", "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ProgressForm.DialogExecuteThread(this.FillRange, true, (sender as Control).Tag);
		}

		private void mainForm_Load(object sender, EventArgs e)
		{
			Excel.Range r = null;
			try
			{
				r = AddIn.ExcelApp.Selection as Excel.Range;
				edSecondRange.Text = r.get_AddressLocal(Type.Missing, Type.Missing, AddIn.ExcelApp.ReferenceStyle, false, Type.Missing);
			}
			finally
			{
				if (r != null)
				{
					adxUtils.ReleaseComObject(r);
				}
			}
		}

		/// <summary>
		/// Fills FValues with distinct integers between the two bounds, which may come in either
		/// order. When the span is at most twice the requested count, every value in the span is
		/// listed in ascending order; otherwise distinct random values are drawn until there are
		/// ValuesCount. For 1 to 5 and 4 cells the span 4 is at most 8, so FValues becomes 1 to 5.
		/// For 1 to 100 and 4 cells, four random distinct values are drawn.
		/// </summary>
		private void GenerateInteger(int MinValue, int MaxValue, int ValuesCount, ProgressValueArgs e)
		{
			MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);
			long Val = MinValue;
			FValues.Clear();

			int FromN = MinValue;
			int ToN = MaxValue;
			if (MinValue > MaxValue)
			{
				FromN = MaxValue;
				ToN = MinValue;
			}
			// The span is computed as a long, because int.MinValue to int.MaxValue would overflow
			// int. The cell limit in btnInteger_Click keeps ValuesCount * 2 at most 200,000,000,
			// which fits in int.
			if (Convert.ToInt64(ToN) - Convert.ToInt64(FromN) <= (ValuesCount * 2))
			{
				// Val is a long, so the loop still ends when ToN is int.MaxValue.
				for (Val = FromN; Val <= ToN; Val++)
				{
					FValues.Add(Val.ToString());
					if (e.Cancel)
					{
						break;
					}
				}
			}
			else
			{
				while (FValues.Count < ValuesCount)
				{
					Val = MyRND.Next(FromN, ToN);
					// Uniqueness is checked by a linear search of the string list, so each draw
					// costs time in proportion to the number of values already found.
					if (FValues.IndexOf(Val.ToString()) == -1)
					{
						FValues.Add(Val.ToString());
						if (e.Cancel)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws AValuesCount distinct doubles as MinValue + u * (MaxValue - MinValue), comparing
		/// them by their string form. For 2 to 4 and u = 0.25 the value is 2.5. Equal bounds
		/// produce one value and stop, since every draw would give the same result.
		/// </summary>
		private void GenerateFloat(double MinValue, double MaxValue, int AValuesCount, ProgressValueArgs e)
		{
			MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);
			
			double value;
			FValues.Clear();
			while (FValues.Count < AValuesCount)
			{
				value = MinValue + MyRND.NextDouble() * (MaxValue - MinValue);
				if (FValues.IndexOf(value.ToString()) < 0)
				{
					FValues.Add(value.ToString());
				}
				if ((MaxValue - MinValue) == 0)
				{
					break;
				}
				if (e.Cancel)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Accepts Saturday and Sunday when CheckedWeekend is set, and Monday to Friday when
		/// CheckedWorkday is set; every other combination returns false.
		/// </summary>
		private bool CheckDayOfWeek(DateTime Value, bool CheckedWeekend,bool CheckedWorkday)
		{
			bool Result = false;
			switch (Value.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					if (CheckedWeekend)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Monday:
					if (CheckedWorkday)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Tuesday:
					if (CheckedWorkday)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Thursday:
					if (CheckedWorkday)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Wednesday:
					if (CheckedWorkday)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Friday:
					if (CheckedWorkday)
					{
						Result = true;
					}
					break;

				case DayOfWeek.Saturday:
					if (CheckedWeekend)
					{
						Result = true;
					}
					break;
			}
			return Result;
		}

		/// <summary>
		/// Collects distinct dates between the bounds, in either order, keeping only days that
		/// CheckDayOfWeek accepts. It then moves them into FValues in random order as short date
		/// strings in the current culture. When the span in days is at most twice AValuesCount,
		/// every day is walked: for the 1st to the 10th of a month and 5 cells the span is 9, so
		/// all 10 days are checked. Wider spans draw random days through rndRangeDate until
		/// AValuesCount are found.
		/// </summary>
		private void GenerateDate(DateTime MinValue, DateTime MaxValue, int AValuesCount, ProgressValueArgs e)
		{
			MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);
			
			FValues.Clear();
			System.Collections.Generic.List<string> FDates = new System.Collections.Generic.List<string>();
			DateTime FromN = MinValue;
			DateTime ToN = MaxValue;
			if (MinValue > MaxValue)
			{
				FromN = MaxValue;
				ToN = MinValue;
			}
			int r = ToN.Subtract(FromN).Days;
			DateTime FDate = FromN;
			
			if (r <= (AValuesCount * 2))
			{
				// This overwrites the progress maximum that FillRange set from the cell count.
				e.MaxValue = r * 2;
				for (int i = 0; i <= r; i++)
				{
					if (CheckDayOfWeek(FDate, chbWeekend.Checked, chbWorkday.Checked))
					{
						FDates.Add(FDate.ToShortDateString());
					}
					FDate = FDate.AddDays(1);
					if (e.Cancel)
					{
						break;
					}
				}
			}
			else
			{
				e.MaxValue = AValuesCount * 2;

				while (FDates.Count < AValuesCount)
				{
					// rndRangeDate works on OLE Automation dates. The fraction it adds is lost
					// when the date becomes a short date string, so two draws on the same day
					// count as one.
					FDate = DateTime.FromOADate(rndRangeDate(FromN.ToOADate(), ToN.ToOADate()));
					if (CheckDayOfWeek(FDate, chbWeekend.Checked, chbWorkday.Checked) && (FDates.IndexOf(FDate.ToShortDateString()) == -1))
					{
						FDates.Add(FDate.ToShortDateString());
					}
					if (e.Cancel)
					{
						break;
					}
				}
			}

			// The collected dates are moved out one at a time from random indexes, which shuffles
			// them into FValues.
			while (FDates.Count > 0)
			{
				int Index = MyRND.Next(FDates.Count - 1);
				FValues.Add(FDates[Index]);
				FDates.RemoveAt(Index);
				if (e.Cancel)
				{
					break;
				}
			}
		}

		/// <summary>
		/// This returns an OLE Automation date between the bounds. A whole day is chosen with Next,
		/// a random fraction is added, and the draw repeats until the result lies inside the
		/// bounds, the whole last day included. The bounds can be given in either order.
		/// </summary>
		private double rndRangeDate(double AFrom, double ATo)
		{
			double Result = AFrom;
			MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);

			if (AFrom == ATo)
			{
				return AFrom;
			}
			if (AFrom > ATo)
			{
				Result = MyRND.Next(Convert.ToInt32(Math.Truncate(AFrom)) - Convert.ToInt32(Math.Truncate(ATo)) + 1) + Convert.ToInt32(Math.Truncate(ATo)) + MyRND.NextDoublePositive();
				while ((Result < ATo) || (Result >= Math.Truncate(AFrom) + 1))
				{
					Result = MyRND.Next(Convert.ToInt32(Math.Truncate(AFrom)) - Convert.ToInt32(Math.Truncate(ATo)) + 1) + Convert.ToInt32(Math.Truncate(ATo)) + MyRND.NextDoublePositive();
				}
			}
			else
			{
				// Example: for 45000.25 to 45002.75, Next receives 3, the whole-day count, and the
				// loop redraws any result below 45000.25 or at 45003 and above.
				Result = MyRND.Next(Convert.ToInt32(Math.Truncate(ATo)) - Convert.ToInt32(Math.Truncate(AFrom)) + 1) + Convert.ToInt32(Math.Truncate(AFrom)) + MyRND.NextDoublePositive();
				while ((Result >= Math.Truncate(ATo) + 1) || (Result < AFrom))
				{
					Result = MyRND.Next(Convert.ToInt32(Math.Truncate(ATo)) - Convert.ToInt32(Math.Truncate(AFrom)) + 1) + Convert.ToInt32(Math.Truncate(AFrom)) + MyRND.NextDoublePositive();
				}
			}
			return Result;
		}

		private void GenerateString(char MinValue, char MaxValue, int AValuesCount, int AStrLength)
		{

			MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);
			FValues.Clear();

			System.Collections.Generic.List<string> FData = new System.Collections.Generic.List<string>();
			int chrPos;
			int chrCount;
			string chrStr = string.Empty;
			if ((MaxValue - MinValue) > AValuesCount)
			{
				chrCount = AValuesCount;
			}
			else
			{
				chrCount = MaxValue - MinValue;

			}
			while (FData.Count < chrCount)
			{
				chrStr = "";
				if ((MinValue != 0) && (MaxValue != 0))
				{

					for (int k = 1; k <= AStrLength; k++)
					{
						if (MinValue < MaxValue)
						{
							chrPos = MyRND.Next(MinValue, MaxValue + 1);
						}
						else
						{
							chrPos = MyRND.Next(MaxValue, MinValue + 1);
						}
						chrStr += Convert.ToChar(chrPos);
					}
					if (FData.IndexOf(chrStr) < 0)
					{
						FData.Add(chrStr);
					}
				}
			}
			while (FData.Count > 0)
			{
				int Index = MyRND.Next(FData.Count);
				FValues.Add(FData[Index]);
				FData.RemoveAt(Index);
			}
		}

		/// <summary>
		/// Rebuilds trCList from Excel's custom lists, which are numbered from 1. Each list becomes
		/// a root node whose children hold its items and whose text joins them with ", ", so a list
		/// of "Mon" and "Tue" gives the root text "Mon, Tue". BeginUpdate, with EndUpdate in
		/// finally, stops the tree redrawing for every node and always resumes drawing.
		/// </summary>
		private void GetCustomListContent()
		{
			trCList.BeginUpdate();
			try
			{
				trCList.ClearNodes();
				for (int i = 1; i <= AddIn.ExcelApp.CustomListCount; i++)
				{
					AddIn.ExcelApp.GetCustomListContents(i);
					Array arrayVal = AddIn.ExcelApp.GetCustomListContents(i) as Array;
					string nodeText = string.Empty;
					if (arrayVal != null) 
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode parentForRootNodes = trCList.AppendNode(null, null);

						foreach (object cellVal in arrayVal)
						{
							DevExpress.XtraTreeList.Nodes.TreeListNode pNode = trCList.AppendNode(cellVal.ToString(), parentForRootNodes);
							pNode.SetValue(0, cellVal.ToString());
							if (nodeText == string.Empty)
							{
								nodeText = cellVal.ToString();
							}
							else
							{
								nodeText = nodeText + ", " + cellVal.ToString();
							}
						}
						parentForRootNodes.SetValue(0, nodeText);						
					}
				}
			}
			finally
			{
				trCList.EndUpdate();
			}
		}

		/// <summary>
		/// Fills ValuesList from the tree. A selected root contributes all its items; an unselected
		/// root contributes only its selected items. With the root "A, B, C" unselected and only
		/// child B selected, the list is just B.
		/// </summary>
		private void GenerateCustomList()
		{
			ValuesList.Clear();
			for (int i = 0; i <= trCList.Nodes.Count - 1; i++)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode node = trCList.Nodes[i];
				if (node.Selected)
				{
					for (int n = 0; n <= node.Nodes.Count - 1; n++)
					{
						ValuesList.Add(node.Nodes[n].GetValue(0).ToString());
					}
				}
				else
				{
					for (int n = 0; n <= node.Nodes.Count - 1; n++)
					{
						if (node.Nodes[n].Selected)
						{
							ValuesList.Add(node.Nodes[n].GetValue(0).ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// Puts the current mask and custom character set at the top of their drop-down histories
		/// when they are new. The last item is dropped only when more than 10 are present, so each
		/// history holds at most 11 items.
		/// </summary>
		private void StoreStringComboItems()
		{
			if (edMask.Properties.Items.IndexOf(edMask.Text) == -1)
			{
				if (edMask.Properties.Items.Count > 10)
				{
					edMask.Properties.Items.RemoveAt(edMask.Properties.Items.Count - 1);
				}
				edMask.Properties.Items.Insert(0, edMask.Text);
			}

			if (edCustomCharSet.Properties.Items.IndexOf(edCustomCharSet.Text) == -1)
			{
				if (edCustomCharSet.Properties.Items.Count > 10)
				{
					edCustomCharSet.Properties.Items.RemoveAt(edCustomCharSet.Properties.Items.Count - 1);
				}
				edCustomCharSet.Properties.Items.Insert(0, edCustomCharSet.Text);
			}
		}

		/// <summary>
		/// Joins the checked character sets, in a fixed order, into the pool that FillRange draws
		/// from. Sets are not merged, so overlaps raise the weight of shared characters. With only
		/// 0-9 and hexadecimal checked, each digit appears twice among 26 characters, while A to F
		/// appear once.
		/// </summary>
		private string GenerateBaseString()
		{
			string Result = string.Empty;
			if (chbAZ.Checked)
			{
				Result += "qwertyuiopasdfghjklzxcvbnm";
			}
			if (chbAZ_Shift.Checked)
			{
				Result += "QWERTYUIOPASDFGHJKLZXCVBNM";
			}
			if (chbSymbol.Checked)
			{
				Result += "~`!@#$%^&*()_-+|\\{[}]:;\"<,>.?/=";
			}
			if (chbSpace.Checked)
			{
				Result += " ";
			}
			if (chbDigits.Checked)
			{
				Result += "0123456789";
			}
			if (chbCustom.Checked)
			{
				Result += edCustomCharSet.Text;
			}
			if (chbHexadecimal.Checked)
			{
				Result += "1234567890ABCDEF";
			}
			return Result;

		}

		/// <summary>
		/// Replaces FValues with the displayed text of every cell in ARange, area by area and row
		/// by row. Each cell's COM object is released as soon as it has been read.
		/// </summary>
		private void FillFromExcelRange(Excel.Range ARange)
		{
			FValues.Clear();
			Excel.Range ACell = null;
			Excel.Range AR = null;
			Excel.Areas TheAreas = ARange.Areas;
			if (TheAreas != null)
			{
				try
				{
					for (int i = 1; i <= TheAreas.Count; i++)
					{
						ACell = TheAreas[i];
						if (ACell != null)
						{
							try
							{
								for (int j = 1; j <= adxRangeUtils.RowsCount(ACell); j++)
								{
									for (int k = 1; k <= adxRangeUtils.ColumnsCount(ACell); k++)
									{
										AR = ACell[j, k] as Excel.Range;
										if (AR != null)
										{
											try
											{
												FValues.Add(AR.Text.ToString());
											}
											finally
											{
												adxUtils.ReleaseComObject(AR);
											}
										}
									}
								}
							}
							finally
							{
								adxUtils.ReleaseComObject(ACell);
							}
						}
					}
				}
				finally
				{
					adxUtils.ReleaseComObject(TheAreas);
				}
			}
		}

		/// <summary>
		/// Builds a range from cell1 and cell2 on the worksheet of AICurrentRange; the worksheet
		/// reference is released in finally even after the return.
		/// </summary>
		private Excel.Range GetRange(object cell1, object cell2, Excel.Range AICurrentRange)
		{
			Excel.Range Result = null;
			Excel._Worksheet WSheet = AICurrentRange.Worksheet;
			if (WSheet != null)
			{
				try
				{
					Result = WSheet.get_Range(cell1, cell2);
					return Result;
				}
				finally
				{
					adxUtils.ReleaseComObject(WSheet);
				}
			}
			return Result;
		}

		/// <summary>
		/// Returns the absolute address of that range in A1 or R1C1 style, whichever Excel
		/// currently uses, or an empty string when no range could be built.
		/// </summary>
		private string GetAddress(object cell1, object cell2, Excel.Range AICurrentRange)
		{
			string Result = string.Empty;
			Excel.Range R = GetRange(cell1, cell2, AICurrentRange);
			if (R != null)
			{
				try
				{
					if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
					{
						Result = R.get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
					}
					else
					{
						Result = R.get_Address(true, true, Excel.XlReferenceStyle.xlR1C1, Type.Missing, Type.Missing);
					}
				}
				finally
				{
					adxUtils.ReleaseComObject(R);
				}
			}
			return Result;
		}

		/// <summary>
		/// Performs the fill for the kind code in e.DataObj. It disables the Generate buttons and
		/// screen updating and resolves the target range. For each area it calls GenerateValues,
		/// fills an object array row by row and writes it with one Value assignment. Cancelling
		/// through e stops at the next cell, but the inner finally still writes the array, so slots
		/// not yet filled are written as empty. Any exception ends in one warning about protected
		/// cells, after the outer finally has restored screen updating and the buttons.
		/// </summary>
		public void FillRange(ProgressValueArgs e)
		{
			try
			{
				btnInteger.Enabled = false;
				btnReal.Enabled = false;
				btnDate.Enabled = false;
				btnBoolean.Enabled = false;
				btnCustomList.Enabled = false;
				btnString.Enabled = false;
				int TagValue = Convert.ToInt32(e.DataObj);
				// One generator, seeded from the clock, serves every cell of this fill.
				MersenneTwister MyRND = new MersenneTwister((int) DateTime.Now.Ticks);
				Stop = false;
				int t = 0;
				int BoolIndex = 0;
				bool AllowStop;
				AllowStop = true;
				AddIn.ExcelApp.ScreenUpdating = false;
				System.Collections.Generic.List<string> FTestedValues = new System.Collections.Generic.List<string>();
				Excel.Range InRange = null;
				Excel.Range InRangeArea = null;
				Excel.Range OutRange = null;
				Excel.Range AR = null;
				Excel.Range ReturnRange = null;
				try
				{
					//Checking license execution
					using (AdxThreadInfo AData = new AdxThreadInfo()) 
					{
						// The target range is resolved only when the thread info reports an
						// application object and either an activated version or remaining trial
						// days. Method5 receives the R1C1 address of OutRange, and its result is
						// read back as an A1 address for InRange.
						if (AData.AppObject != null) 
						{
							if (AData.ActivatedVersion | AData.TrialDays > 0) 
							{
								if (AddIn.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1) 
								{
									OutRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
								}
								else 
								{
									OutRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
								}
								object tmp = AData.AppObject.Method5(AddinExpress.Addins.Common.XL.adxRangeUtils.AddressR1C1(OutRange, true, true, true, Type.Missing));
								InRange = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(tmp.ToString());
							}
							else 
							{
								MessageBox.Show("trial expired.");
							}
						}
					}
					// Selecting the range leaves the filled cells as the user's selection when the
					// fill ends.
					InRange.Select();

					e.Text = "Filling the range...";
					// Progress runs over every cell of the range; GenerateDate may reset this
					// maximum for its own phase.
					e.MaxValue = Convert.ToInt32(adxRangeUtils.CellsCount(InRange));
					for (int i = 1; i <= adxRangeUtils.RangeAreasCount(InRange); i++)
					{
						InRangeArea = InRange.Areas[i];
						GenerateValues(TagValue, Convert.ToInt32(adxRangeUtils.CellsCount(InRangeArea)), e);
						// t starts at the list length for this area, and the backward walk below
						// decrements it from there.
						t = ValuesList.Count;
						// The array has the area's shape, so the single Value assignment in
						// finally writes every cell of the area at once.
						object[,] obj = new object[adxRangeUtils.RowsCount(InRangeArea), adxRangeUtils.ColumnsCount(InRangeArea)];
						try
						{
							switch (TagValue) // 10 - Integer; 20 - Real; 30 - Date; 40 - Time; 50 - Boolean; 60 - Special; 70 - Values; 80 - Strings; 90 - Formula; 100 - Clear
							{
								case 10: //Integer
								case 20: //Real
								case 30: //Date
								case 50: //Boolean
								case 60: //CustomList
								case 80: //Strings		
									
									for (int j = 1; j <= adxRangeUtils.RowsCount(InRangeArea); j++)
									{
										for (int k = 1; k <= adxRangeUtils.ColumnsCount(InRangeArea); k++)
										{											
											if (e.Cancel)
											{
												return;
											}
											e.UpdatePosition();


											switch (TagValue)
											{
												case 10://Integer
													// With unique values, cells take values from
													// FValues. While the list length still equals the
													// area's cell count, the index walks back from the
													// end; once a removal shortens the list, a random
													// index is used, and when the list runs out the
													// remaining cells stay empty. Without unique values
													// FValues is not used, and each cell gets a fresh
													// draw between the ordered bounds.
													if (chbUniqueValuesInt.Checked)
													{
														if (ValuesList.Count > 0)
														{
															if (ValuesList.Count == adxRangeUtils.CellsCount(InRangeArea))
															{
																t--;
															}
															else
															{
																t = MyRND.Next(0, ValuesList.Count - 1);
															}

															obj[j - 1, k - 1] = ValuesList[t];
															ValuesList.RemoveAt(t);

														}
													}
													else
													{
														if (edFromInt.Value < edToInt.Value)
														{
															t = MyRND.Next(Decimal.ToInt32(edFromInt.Value), Decimal.ToInt32(edToInt.Value));
														}
														else
														{
															t = MyRND.Next(Decimal.ToInt32(edToInt.Value), Decimal.ToInt32(edFromInt.Value));
														}
														obj[j - 1, k - 1] = t;
													}
													break;

												case 20:// Real
													// Example for a 3-cell area with three values: the
													// first cell takes index 2. Without unique values
													// nothing is removed, so the length stays 3 and the
													// next cells take indexes 1 and 0, using each value
													// once in reverse order. With unique values, index 2
													// is removed and later cells use random indexes.
													if (ValuesList.Count > 0)
													{
														if (ValuesList.Count == adxRangeUtils.CellsCount(InRangeArea))
														{
															t--;
														}
														else
														{
															t = MyRND.Next(0, ValuesList.Count - 1);
														}

														obj[j - 1, k - 1] = ValuesList[t];
														if (chbUniqueValuesReal.Checked)
														{
															ValuesList.RemoveAt(t);

														}
													}
													break;

												case 30:// Date 
													// Same selection as the real case, drawing from the
													// shuffled date strings; unique values remove each
													// date once it is used.
													if (ValuesList.Count > 0)
													{
														if (ValuesList.Count == adxRangeUtils.CellsCount(InRangeArea))
														{
															t--;
														}
														else
														{
															t = MyRND.Next(0, ValuesList.Count - 1);
														}

														obj[j - 1, k - 1] = ValuesList[t];
														if (chbUniqueValuesDate.Checked)
														{
															ValuesList.RemoveAt(t);

														}
													}
													break;
												case 50: //Boolean

													// Only two distinct values exist. The first cell
													// gets a random value, the second gets the opposite
													// one, recorded through AllowStop, and later cells
													// are left empty. BoolIndex is not reset between
													// areas, so this covers the first two cells of the
													// whole fill.
													if (chbUniqueValuesBool.Checked)
													{
														if (BoolIndex == 0)
														{
															// Next(0, 3) gives 0 to 3, the cases read below.
															t = MyRND.Next(0, 3);
															switch (t)
															{
																case 1:
																case 3:
																	AllowStop = false;
																	if (comboBoxEdit1.SelectedIndex == 0)
																	{
																		obj[j - 1, k - 1] = "false";
																	}
																	else
																	{
																		obj[j - 1, k - 1] = "no";
																	}
																	break;

																case 0:
																case 2:
																	AllowStop = true;
																	if (comboBoxEdit1.SelectedIndex == 0)
																	{
																		obj[j - 1, k - 1] = "true";
																	}
																	else
																	{
																		obj[j - 1, k - 1] = "yes";
																	}
																	break;
															}
														}
														if (BoolIndex == 1)
														{
															if (AllowStop == true)
															{
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "false";
																}
																else
																{
																	obj[j - 1, k - 1] = "no";
																}
															}
															else
															{
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "true";
																}
																else
																{
																	obj[j - 1, k - 1] = "yes";
																}
															}
														}
														BoolIndex = BoolIndex + 1;
													}
													else
													{
														// 0 and 2 map to true or yes, and 1 and 3 map to
														// false or no.
														t = MyRND.Next(0, 3);
														switch (t)
														{
															case 0:
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "true";
																}
																else
																{
																	obj[j - 1, k - 1] = "yes";
																}
																break;

															case 1:
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "false";
																}
																else
																{
																	obj[j - 1, k - 1] = "no";
																}
																break;

															case 2:
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "true";
																}
																else
																{
																	obj[j - 1, k - 1] = "yes";
																}
																break;

															case 3:
																if (comboBoxEdit1.SelectedIndex == 0)
																{
																	obj[j - 1, k - 1] = "false";
																}
																else
																{
																	obj[j - 1, k - 1] = "no";
																}
																break;
														}
													}
													break;

												case 60://CustomList
													// Picks a random item. Unique values remove it, so
													// once the list is empty the remaining cells stay
													// empty.
													if (ValuesList.Count > 0)
													{
														t = MyRND.Next(0, ValuesList.Count - 1);
														obj[j - 1, k - 1] = ValuesList[t];
														if (chbUniqueValuesCustomList.Checked)
														{
															ValuesList.RemoveAt(t);
														}
													}
													break;

												case 80: //Strings										
													
													string FullStr = "";
													// The character pool is rebuilt from the check boxes
													// for every cell; an empty pool shows a message and
													// ends the fill.
													string BaseStr = GenerateBaseString();
													if (BaseStr.Length == 0)
													{
														MessageBox.Show("Please select a character set.", "Random Fill for Excel");
														return;

													}
													// Each '?' is replaced left to right by a random
													// pool character, so the mask "??-?" takes three
													// draws and could give "kx-Q".
													if (rbMask.Checked)
													{
														FullStr = edMask.Text;
														t = MyRND.Next(0, BaseStr.Length - 1);
														while (FullStr.IndexOf("?") >= 0)
														{
															int Position = FullStr.IndexOf("?");
															FullStr = FullStr.Remove(Position, 1);
															FullStr = FullStr.Insert(Position, BaseStr[t].ToString());
															t = MyRND.Next(0, BaseStr.Length - 1);
														}
													}
													else
													{
														// Characters are appended until the length reaches
														// edLength. A first character '=' is written after
														// an apostrophe so that Excel keeps it as text, and
														// the apostrophe counts toward the length.
														do
														{
															t = MyRND.Next(0, BaseStr.Length - 1);
															if (FullStr.Length == 0)
															{
																if (BaseStr[t].ToString() == "=")
																{
																	FullStr += "'" + BaseStr[t].ToString();
																}
																else
																{
																	FullStr += BaseStr[t].ToString();
																}
															}
															else
															{
																FullStr += BaseStr[t].ToString();
															}
														} while (FullStr.Length < edLength.Value);
													}
													obj[j - 1, k - 1] = FullStr;
													
													break;
											}
										}
									}

									break;
							}
						}
						finally
						{
							// Writes the array even when the loop above returned early. Strings
							// first get the text number format "@", so Excel stores them without
							// converting them.
							switch (TagValue)
							{
								case 10: //Integer
								case 20: //Real
								case 30: //Date
								case 50: //Boolean
								case 60: //CustomList
								case 90: //Formula
									InRangeArea.Value = obj;
									break;

								case 80: //Strings
									InRangeArea.NumberFormat = "@";
									InRangeArea.Value = obj;
									break;

								case 100: //Clear
									if (ReturnRange != null)
									{
										ReturnRange.Select();
									}
									break;
							}
						}
					}
				}

				finally
				{                    
					AddIn.ExcelApp.ScreenUpdating = true;
					btnInteger.Enabled = true;
					btnReal.Enabled = true;
					btnDate.Enabled = true;
					btnBoolean.Enabled = true;
					btnCustomList.Enabled = true;
					btnString.Enabled = true;

					if (InRange != null)
					{
						adxUtils.ReleaseComObject(InRange);
					}
					if (OutRange != null)
					{
						adxUtils.ReleaseComObject(OutRange);
					}
					if (InRangeArea != null)
					{
						adxUtils.ReleaseComObject(InRangeArea);
					}
					if (AR != null)
					{
						adxUtils.ReleaseComObject(AR);
					}
					if (ReturnRange != null)
					{
						adxUtils.ReleaseComObject(ReturnRange);
					}
				}
			}
			catch
			{
				MessageBox.Show("Some cells haven't been filled.\nPlease make sure the cells are not protected.", "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clears FValues and refills it for the given kind and count, reading the bounds from the
		/// editors. Boolean (50) builds no list, since FillRange draws those values per cell.
		/// Strings (80) only updates the mask and character-set histories.
		/// </summary>
		public void GenerateValues(int ATag, int ValuesCount, ProgressValueArgs e)
		{
			FValues.Clear();
			switch (ATag) // 10 - Integer; 20 - Real; 30 - Date; 40 - Time; 50 - Boolean; 60 - Special; 70 - Values; 80 - Strings; 90 - Formula; 100 - Clear
			{
				case 10: //Integer
					GenerateInteger(Decimal.ToInt32(edFromInt.Value), Decimal.ToInt32(edToInt.Value), ValuesCount, e);
					break;

				case 20: // Real
					GenerateFloat(Decimal.ToDouble(edFromReal.Value), Decimal.ToDouble(edToReal.Value), ValuesCount, e);
					break;

				case 30: // Date
					GenerateDate(edFromDate.DateTime, edToDate.DateTime, ValuesCount, e);
					break;

				case 60: // CustomList
					GenerateCustomList();
					break;

				case 80: //Strings
					GenerateBaseString();
					StoreStringComboItems();
					break;

				case 100: //Clear
					break;
			}
		}





		private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			if (e.Page.Name == "xtraTabPage2")
			{
				GetCustomListContent();
			}
		}

		/// <summary>
		/// Also the handler of the New list context menu item.
		/// </summary>
		private void btnAddToCustomList_Click(object sender, EventArgs e)
		{
			DoAddToCustomList();
		}

		/// <summary>
		/// Lets the user pick cells, adds their non-blank contents to Excel as a new custom list,
		/// then reloads the tree. Cells are read area by area and row by row; dates become short
		/// date strings and other values their ToString text. A COMException from AddCustomList,
		/// raised for data Excel refuses, shows a message; other errors are ignored.
		/// </summary>
		private void DoAddToCustomList()
		{
			Excel.Range InRange = null;
			Excel.Range OutRange = null;
			Excel.Range OutRange1 = null;
			try
			{
				rangeCustomList = true;
				edSecondRange_ButtonClick(edSecondRange, null);
				// If rangeCustomList is still true, the picker did not complete a selection, so
				// nothing is added.
				if (rangeCustomList) { rangeCustomList = false; return; }
				int i = 0;
				OutRange = adxRangeUtils.RangeByAddress(edSecondRange.Text);
				OutRange1 = OutRange.Cells;
				string[] FData = new string[0];
				Excel.Areas an = OutRange.Areas;
				try
				{
					for (int a = 1; a <= an.Count; a++)
					{
						if (InRange != null)
						{
							adxUtils.ReleaseComObject(InRange);
						}
						InRange = an[a];
						Excel.Range InRange2 = InRange.Rows;
						try
						{
							for (int j = 1; j <= InRange2.Count; j++)
							{
								Excel.Range InRange3 = InRange.Columns;
								try
								{
									for (int k = 1; k <= InRange3.Count; k++)
									{
										// Cells whose trimmed display text is empty are skipped.
										if ((InRange.Cells[j, k] as Excel.Range).Text.ToString().Trim() != string.Empty)
										{
											Array.Resize(ref FData, i + 1);
											if ((InRange.Cells[j, k] as Excel.Range).Value is System.DateTime)
											{
												System.DateTime a1 = (System.DateTime)(InRange.Cells[j, k] as Excel.Range).Value;
												FData.SetValue(a1.ToShortDateString(), i);
											}
											else
											{
												FData.SetValue((InRange.Cells[j, k] as Excel.Range).Value.ToString(), i);
											}
											i++;
										}
									}
								}
								finally
								{
									if (InRange3 != null)
									{
										adxUtils.ReleaseComObject(InRange3);
									}
								}
							}
						}
						finally
						{
							if (InRange2 != null)
							{
								adxUtils.ReleaseComObject(InRange2);
							}
						}
					}
				}
				finally
				{
					if (an != null)
					{
						adxUtils.ReleaseComObject(an);
					}
				}
				try
				{
					AddIn.ExcelApp.AddCustomList(FData);
				}
				catch (System.Runtime.InteropServices.COMException)
				{
					MessageBox.Show("The selected range cannot be added to the custom list\r\n because it contains wrong data type or character limit is exceeded.", "Random Fill for Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch
				{
				}
				GetCustomListContent();
			}

			finally
			{
				if (OutRange != null)
				{
					adxUtils.ReleaseComObject(OutRange);
				}
				if (InRange != null)
				{
					adxUtils.ReleaseComObject(InRange);
				}
				if (OutRange1 != null)
				{
					adxUtils.ReleaseComObject(OutRange1);
				}
			}
		}

		/// <summary>
		/// Converts a root node Id into Excel's 1-based custom list index by counting the roots
		/// that have children, up to and including that node. The third root gives 3; an Id not
		/// found among the roots returns the total count.
		/// </summary>
		private int GetParentItem(int ItemFocus)
		{
			int Result = 0;
			for (int i = 0; i <= trCList.Nodes.Count - 1; i++)
			{
				if (trCList.Nodes[i].HasChildren)
				{
					Result++;
				}
				if (trCList.Nodes[i].Id == ItemFocus)
				{
					return Result;
				}
			}
			return Result;
		}

		private void btnDeleteCustomList_Click(object sender, EventArgs e)
		{
			DoDeleteCustomList();
		}

		/// <summary>
		/// Deletes the focused list from Excel. When a child item is focused, the whole list is
		/// deleted and, unless that item was its only one, the remaining items are added back as a
		/// new list without the selected ones. GetCustomListContent then reloads the tree, so its
		/// order and numbering match Excel again.
		/// </summary>
		private void DoDeleteCustomList()
		{
			int AIndex = 0; ;
			DevExpress.XtraTreeList.Nodes.TreeListNode ItemParent = trCList.FocusedNode;
			if (ItemParent.Level == 0)
			{
				AIndex = GetParentItem(ItemParent.Id);
				AddIn.ExcelApp.DeleteCustomList(AIndex);
				trCList.DeleteSelectedNodes();
			}
			else
			{
				AIndex = GetParentItem(ItemParent.ParentNode.Id);
				AddIn.ExcelApp.DeleteCustomList(AIndex);
				if (ItemParent.ParentNode.Nodes.Count == 1)
				{
					trCList.DeleteNode(ItemParent.ParentNode);
				}
				else
				{
					trCList.DeleteSelectedNodes();
					object[] FData = new object[trCList.FocusedNode.ParentNode.Nodes.Count];
					for (int i = 0; i <= trCList.FocusedNode.ParentNode.Nodes.Count - 1; i++)
					{
						FData[i] = trCList.FocusedNode.ParentNode.Nodes[i].GetValue(0).ToString();
					}
					AddIn.ExcelApp.AddCustomList(FData);
				}
			}
			GetCustomListContent();
		}

		/// <summary>
		/// Returns RName when no worksheet has that name; otherwise returns the first free
		/// RName(n), counting from StartNum. A failed get_Item lookup is what signals a free name.
		/// With "Sales" and "Sales(1)" taken and StartNum 1, it returns "Sales(2)".
		/// </summary>
		private string NewSheetName(Excel._Workbook RWb, string RName, int StartNum)
		{
			Excel.Sheets sheetsList = null;
			try
			{
				string newSheetName = RName;
				object obj = null;
				try
				{
					sheetsList = RWb.Worksheets;
					obj = sheetsList.get_Item(newSheetName);
				}
				catch
				{
				}
				if (obj != null)
				{
					while (true)
					{
						try
						{
							newSheetName = RName + "(" + StartNum.ToString() + ")";
							obj = sheetsList.get_Item(newSheetName);
							StartNum++;
						}
						catch
						{
							break;
						}
					}
				}
				return newSheetName;
			}

			finally
			{
				if (sheetsList != null)
				{
					adxUtils.ReleaseComObject(sheetsList);
				}		
			}
		}

		private void miCreateWSheetsClick(object sender, EventArgs e)
		{
			DoCreateWSheets();
		}

		private void DoCreateWSheets()
		{
			// All chosen items are validated before any sheet is created, so an invalid name never
			// leaves a partly created set of sheets. The check covers the 31-character limit and :
			// / \ ? * [ ].
			bool Warn = false;
			DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
			for (int i = 0; i <= trCList.Nodes.Count - 1; i++)
			{
				Node = trCList.Nodes[i];
				if (Node.Selected)
				{
					for (int j = 0; j <= trCList.Nodes[i].Nodes.Count - 1; j++)
					{
						Node = trCList.Nodes[i].Nodes[j];
						string FItem = Node.GetValue(0).ToString();
						if (FItem.Length > 31)
						{
							Warn = true;
							break;
						}
						if ((FItem.Contains(":")) || (FItem.Contains("/")) || (FItem.Contains("\\")) || (FItem.Contains("?")) || (FItem.Contains("*")) || (FItem.Contains("[")) || (FItem.Contains("]")))
						{
							Warn = true;
							break;
						}
					}
				}
				else
				{
					for (int j = 0; j <= trCList.Nodes[i].Nodes.Count - 1; j++)
					{
						Node = trCList.Nodes[i].Nodes[j];
						if (Node.Selected)
						{
							string FItem = Node.GetValue(0).ToString();
							if (FItem.Length > 31)
							{
								Warn = true;
								break;
							}
							if ((FItem.Contains(":")) || (FItem.Contains("/")) || (FItem.Contains("\\")) || (FItem.Contains("?")) || (FItem.Contains("*")) || (FItem.Contains("[")) || (FItem.Contains("]")))
							{
								Warn = true;
								break;
							}
						}
					}
				}
			}
			if (Warn == false)
			{
				// The workbook, the active sheet and the Worksheets collection are each released
				// in nested finally blocks.
				Excel._Workbook WB = AddIn.ExcelApp.ActiveWorkbook;
				if (WB != null)
				{
					try
					{
						Excel._Worksheet AS = AddIn.ExcelApp.ActiveSheet as Excel._Worksheet;
						if (AS != null)
						{
							try
							{
								Excel.Sheets AWSheets = WB.Worksheets;
								if (AWSheets != null)
								{
									try
									{
										for (int i = 0; i <= trCList.Nodes.Count - 1; i++)
										{
											Node = trCList.Nodes[i];
											if (Node.Selected)
											{
												for (int j = 0; j <= trCList.Nodes[i].Nodes.Count - 1; j++)
												{
													Node = trCList.Nodes[i].Nodes[j];
													// Each new sheet is inserted directly after the
													// active sheet, so sheets created later end up
													// nearer to it: items A, B, C appear as C, B, A.
													Excel._Worksheet AWS = AWSheets.Add(Type.Missing, AS, 1, Excel.XlSheetType.xlWorksheet) as Excel._Worksheet;
													if (AWS != null)
													{
														try
														{
															AWS.Name = NewSheetName(WB, Node.GetValue(0).ToString(), 1);
														}
														finally
														{
															adxUtils.ReleaseComObject(AWS);
														}
													}
												}
											}
											else
											{
												for (int j = 0; j <= trCList.Nodes[i].Nodes.Count - 1; j++)
												{
													Node = trCList.Nodes[i].Nodes[j];
													if (Node.Selected)
													{
														Excel._Worksheet AWS = AWSheets.Add(Type.Missing, AS, 1, Excel.XlSheetType.xlWorksheet) as Excel._Worksheet;
														if (AWS != null)
														{
															try
															{
																AWS.Name = NewSheetName(WB, Node.GetValue(0).ToString(), 1);
															}
															finally
															{
																adxUtils.ReleaseComObject(AWS);
															}
														}
													}
												}
											}
										}
									}
									finally
									{
										adxUtils.ReleaseComObject(AWSheets);
									}
								}
							}
							finally
							{
								adxUtils.ReleaseComObject(AS);
							}
						}
					}
					finally
					{
						adxUtils.ReleaseComObject(WB);
					}
				}
			}
			else
			{
				MessageBox.Show("One or more items of the custom list cannot be used as worksheet names. \r\n Please, make sure that each item of the custom list: \r\n\r\n - Does not exceed 31 characters. \r\n - Does not contain any of the following characters:  :  \\  /  ?  *  [  or  ]", "Random Fill for Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Enables the create and delete actions for the focused node, then disables deletion when
		/// its list is among the first four Excel lists (GetParentItem below 5). With no focused
		/// node, both menu items are disabled.
		/// </summary>
		private void trCList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode currentItem = trCList.FocusedNode;
			if (currentItem != null)
			{
				miCreateWSheets.Enabled = true;
				miDelete.Enabled = true;
				btnDeleteCustomList.Enabled = true;
				if (currentItem.Level == 0)
				{
					if (GetParentItem(currentItem.Id) < 5)
					{
						miDelete.Enabled = false;
						btnDeleteCustomList.Enabled = false;
					}
				}
				else
				{
					if (GetParentItem(currentItem.ParentNode.Id) < 5)
					{
						miDelete.Enabled = false;
						btnDeleteCustomList.Enabled = false;
					}
				}
			}
			else
			{
				miCreateWSheets.Enabled = false;
				miDelete.Enabled = false;
			}
		}

		private void trCList_MouseUp(object sender, MouseEventArgs e)
		{


		}

		private void edCustomCharSet_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void rbMask_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void edMask_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private object[,] GetRangeArray(Excel.Range aRange)
		{
			object[,] FObject = new object[adxRangeUtils.RowsCount(aRange), adxRangeUtils.ColumnsCount(aRange)];
			FObject = aRange.Value as object[,];
			return FObject;
		}





		private void btnHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, "help.chm");
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void mainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			RegistrySave();
		}

		private void mainForm_Leave(object sender, EventArgs e)
		{

		}

        

		private void chPercentage_Click(object sender, EventArgs e)
		{



		}

		private void chNumberOfRows_Click(object sender, EventArgs e)
		{
   
		}

		private void mainForm_Shown(object sender, EventArgs e)
		{
			var FData = new adxRegistry(AddIn.RegistryKey);

		}

		/// <summary>
		/// Enables the Strings Generate button only when at least one set is chosen. Custom counts
		/// only when its text is non-empty, matching the non-empty pool that FillRange needs.
		/// </summary>
		private void GenerateStringEnabled()
		{
			btnString.Enabled = chbAZ.Checked || chbAZ_Shift.Checked || (chbCustom.Checked && (edCustomCharSet.Text.Length > 0)) || chbDigits.Checked || chbSpace.Checked || chbSymbol.Checked || chbHexadecimal.Checked;
		}

		/// <summary>
		/// Shared handler of the seven character-set boxes and both mode radio buttons.
		/// </summary>
		private void CheckedChangedStrings(object sender, EventArgs e)
		{
			CheckedStrings();
			GenerateStringEnabled();
		}

		/// <summary>
		/// The custom text box is enabled only when Custom is checked, and the length or mask
		/// editor is enabled to match the selected radio button.
		/// </summary>
		private void CheckedStrings()
		{
			if (chbCustom.Checked == true)
			{
				edCustomCharSet.Enabled = true;
			}
			else
			{
				edCustomCharSet.Enabled = false;
			}
			if (rbLength.Checked == true)
			{
				edMask.Enabled = false;
				edLength.Enabled = true;
			}
			if (rbMask.Checked == true)
			{
				edMask.Enabled = true;
				edLength.Enabled = false;
			}
		}

		private void edLength_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{	
			
		}
		/// <summary>
		/// Clamps typed values beyond the int range to the nearest int bound and cancels any change
		/// outside the editor's MinValue and MaxValue, which InitializeComponent sets to the int
		/// range. Typing 3,000,000,000 writes int.MaxValue into the editor and cancels the typed
		/// change.
		/// </summary>
		private void edFromInt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDecimal(e.NewValue) > int.MaxValue)
			{
				edFromInt.Value = Convert.ToDecimal(int.MaxValue);
			}
			if (Convert.ToDecimal(e.NewValue) < int.MinValue)
			{
				edFromInt.Value = Convert.ToDecimal(int.MinValue);
			}
			if (Convert.ToDecimal(e.NewValue) > edFromInt.Properties.MaxValue || Convert.ToDecimal(e.NewValue) < edFromInt.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same rules as edFromInt_EditValueChanging, applied to the upper integer bound.
		/// </summary>
		private void edToInt_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDecimal(e.NewValue) > int.MaxValue)
			{
				edToInt.Value = Convert.ToDecimal(int.MaxValue);
			}
			if (Convert.ToDecimal(e.NewValue) < int.MinValue)
			{
				edToInt.Value = Convert.ToDecimal(int.MinValue);
			}
			if (Convert.ToDecimal(e.NewValue) > edToInt.Properties.MaxValue || Convert.ToDecimal(e.NewValue) < edToInt.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Writes the nearest of the editor's own bounds into the editor and cancels the change
		/// that was out of range.
		/// </summary>
		private void edFromReal_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDecimal(e.NewValue) > edFromReal.Properties.MaxValue)
			{
				edFromReal.Value = edFromReal.Properties.MaxValue;
			}
			if (Convert.ToDecimal(e.NewValue) < edFromReal.Properties.MinValue)
			{
				edFromReal.Value = edFromReal.Properties.MinValue;
			}
			if (Convert.ToDecimal(e.NewValue) > edFromReal.Properties.MaxValue || Convert.ToDecimal(e.NewValue) < edFromReal.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same rules as edFromReal_EditValueChanging, applied to the upper real bound.
		/// </summary>
		private void edToReal_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDecimal(e.NewValue) > edToReal.Properties.MaxValue)
			{
				edToReal.Value = edToReal.Properties.MaxValue;
			}
			if (Convert.ToDecimal(e.NewValue) < edToReal.Properties.MinValue)
			{
				edToReal.Value = edToReal.Properties.MinValue;
			}
			if (Convert.ToDecimal(e.NewValue) > edToReal.Properties.MaxValue || Convert.ToDecimal(e.NewValue) < edToReal.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Cancels any date outside the editor's MinValue and MaxValue.
		/// </summary>
		private void edFromDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDateTime(e.NewValue) > edFromDate.Properties.MaxValue || Convert.ToDateTime(e.NewValue) < edFromDate.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		private void edToDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (Convert.ToDateTime(e.NewValue) > edToDate.Properties.MaxValue || Convert.ToDateTime(e.NewValue) < edToDate.Properties.MinValue)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The weekend and workday handlers keep at least one box checked: clearing one checks the
		/// other, so CheckDayOfWeek always has some day it can accept.
		/// </summary>
		private void chbWeekend_CheckedChanged(object sender, EventArgs e)
		{
			if (chbWeekend.Checked == false)
			{
				chbWorkday.Checked = true;
			}
		}

		/// <summary>
		/// Mirror of chbWeekend_CheckedChanged.
		/// </summary>
		private void chbWorkday_CheckedChanged(object sender, EventArgs e)
		{
			if (chbWorkday.Checked == false)
			{
				chbWeekend.Checked = true;
			}
		}

        void TaskPane_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
        }

        private void panelControl7_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Saves all settings each time the pane is hidden.
        /// </summary>
        void TaskPane_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            
            RegistrySave();
        }

        /// <summary>
        /// While Excel is in cell edit mode, the pane and all its child windows are disabled;
        /// ADXAfterCellEdit enables them again.
        /// </summary>
        void TaskPane_ADXBeforeCellEdit(object sender, ADXBeforeCellEditEventArgs e)
        {

            EnableControl(this, false);
        }

        void TaskPane_ADXAfterCellEdit(object sender, ADXAfterCellEditEventArgs e)
        {

            EnableControl(this, true);
        }

        /// <summary>
        /// Recursively calls EnableWindow on the created handle of control and of every child,
        /// acting on the native windows directly. The listed buttons are also set through their
        /// Enabled property at each level of the recursion.
        /// </summary>
        internal void EnableControl(Control control, bool enabled)
        {
            btnBoolean.Enabled = enabled;
            btnInteger.Enabled = enabled;
            btnReal.Enabled = enabled;
            btnDate.Enabled = enabled;
            btnCreateWSheets.Enabled = enabled;
            btnCustomList.Enabled = enabled;
            btnDeleteCustomList.Enabled = enabled;
            btnString.Enabled = enabled;
            btnNewList.Enabled = enabled;
            if (control.IsHandleCreated)
            {
                EnableWindow(control.Handle, enabled);
            }
            if (control.Controls.Count > 0)
            {
                foreach (Control childControl in control.Controls)
                {
                    EnableControl(childControl, enabled);
                }
            }
        }

        /// <summary>
        /// Calls ChangeButtonsState(false) on the add-in module when the pane's close button is
        /// used.
        /// </summary>
        void TaskPane_ADXCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            AddinModule.CurrentInstance.ChangeButtonsState(false);
        }

        private void edCustomCharSet_EditValueChanged(object sender, EventArgs e)
        {
            GenerateStringEnabled();
        }

        /// <summary>
        /// Gives the tree keyboard focus on any click.
        /// </summary>
        private void trCList_MouseClick(object sender, MouseEventArgs e)
        {
            trCList.Focus();
        }

        /// <summary>
        /// Swallows WM_MOUSEWHEEL (0x020A) sent to the pane window itself: the message gets a zero
        /// result and never reaches the base procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEWHEEL = 0x020A;
            if (m.Msg == WM_MOUSEWHEEL)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);

            
        }

        public DevExpress.Utils.AppearanceObject serializableAppearanceObject1
        {
            get;
            set;
        }

        /// <summary>
        /// A left click on a group caption, outside its expand button, toggles that group; clicks
        /// on the button are left to the nav bar's own handling.
        /// </summary>
        private void navBarControl1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                NavBarControl navBar = (NavBarControl)sender;
                NavBarHitInfo info = navBar.CalcHitInfo(new Point(e.X, e.Y));
                if (info.InGroupCaption && !info.InGroupButton)
                {
                    info.Group.Expanded = !info.Group.Expanded;
                }
            }
        }
	}
}
