/*
 * Lays out the wizard dialog: seven tab pages with hidden headers, a footer with navigation
 * buttons and a toolbar, and a side panel of step names.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Evaluator;
using Excel = Microsoft.Office.Interop.Excel;
using AddIns.Templates;
using AddinExpress.MSO;
using AddinExpress.XL;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;

namespace AddinExpress.AddIns.XLMergeTables.Forms
{
	internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm
	{
        /// <summary>
        /// Properties are set between BeginInit/SuspendLayout and EndInit/ResumeLayout, so layout
        /// runs once after every setting is applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mtwWizard));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject( );
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject( );
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject( );
            this.sheetsTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.pcMain = new DevExpress.XtraTab.XtraTabControl( );
            this.tsWelcome = new DevExpress.XtraTab.XtraTabPage( );
            this.WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.lblVersion = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl( );
            this.lblCopyright = new DevExpress.XtraEditors.LabelControl( );
            this.lblSupportPage = new System.Windows.Forms.LinkLabel( );
            this.lblHomePage = new System.Windows.Forms.LinkLabel( );
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl( );
            this.pnlTrialInfo = new DevExpress.XtraEditors.PanelControl( );
            this.lblClickNextButton = new DevExpress.XtraEditors.LabelControl( );
            this.lblTrialInfo = new DevExpress.XtraEditors.LabelControl( );
            this.btnEnterCode = new DevExpress.XtraEditors.SimpleButton( );
            this.btnBuyNow = new DevExpress.XtraEditors.SimpleButton( );
            this.pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl( );
            this.lblRegInfo4 = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl( );
            this.lblRegInfo2 = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl( );
            this.WelcomeTitlePanel = new System.Windows.Forms.Panel( );
            this.WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.WelcomeTitleImage = new System.Windows.Forms.PictureBox( );
            this.tsSelectFirstRange = new DevExpress.XtraTab.XtraTabPage( );
            this.SelectFirstRangeMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.AutoSelectTableTipPanel = new DevExpress.XtraEditors.PanelControl( );
            this.AutoSelectTableTipLabel = new DevExpress.XtraEditors.LabelControl( );
            this.AutoSelectTableTipImage = new System.Windows.Forms.PictureBox( );
            this.edFirstRange = new DevExpress.XtraEditors.ButtonEdit( );
            this.lblSelectDataRange = new DevExpress.XtraEditors.LabelControl( );
            this.ProcessFilteredOnlyPanel = new DevExpress.XtraEditors.GroupControl( );
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl( );
            this.SelectFirstRangeTitlePanel = new System.Windows.Forms.Panel( );
            this.SelectFirstRangeTitleImage = new System.Windows.Forms.PictureBox( );
            this.SelectFirstRangeTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.tsSelectSecondRange = new DevExpress.XtraTab.XtraTabPage( );
            this.SelectSecondRangeMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.trSecondRange = new DevExpress.XtraTreeList.TreeList( );
            this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList( this.components );
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl( );
            this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit( );
            this.SelectSecondRangeTitlePanel = new System.Windows.Forms.Panel( );
            this.SelectSecondRangeTitleImage = new System.Windows.Forms.PictureBox( );
            this.SelectSecondRangeTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.tsKeyColumns = new DevExpress.XtraTab.XtraTabPage( );
            this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.cbSecondRangeHasHeader = new DevExpress.XtraEditors.CheckEdit( );
            this.cbIgnoreExtraSpaces = new DevExpress.XtraEditors.CheckEdit( );
            this.cbFirstRangeHasHeader = new DevExpress.XtraEditors.CheckEdit( );
            this.lblRange1SelectedColumnsCount = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl( );
            this.lblRange1TotalColumnsCount = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl( );
            this.btnUnselectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton( );
            this.KeyColumnsTablePanel = new DevExpress.XtraEditors.PanelControl( );
            this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList( );
            this.colCheckboxColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit( );
            this.colFirstRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.colFirstRangeRowContentCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.colSecondRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.secondRangeColumnsComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox( );
            this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel( );
            this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox( );
            this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.tsDisplayColumns = new DevExpress.XtraTab.XtraTabPage( );
            this.DisplayColumnsMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.DisplayColumnsTablePanel = new DevExpress.XtraEditors.PanelControl( );
            this.tblDisplayColumnsRange2 = new DevExpress.XtraTreeList.TreeList( );
            this.colActionChecked = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit( );
            this.colActionLookupColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.colActionActionType = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.ActionTypeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox( );
            this.colActionMasterColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn( );
            this.firstRangeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox( );
            this.DisabledRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox( );
            this.cmbShowRowsByType = new DevExpress.XtraEditors.ComboBoxEdit( );
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl( );
            this.lblRange2AddedColumnsCount = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl( );
            this.lblRange2UpdatedColumnsCount = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl( );
            this.lblRange2TotalColumnsCount = new DevExpress.XtraEditors.LabelControl( );
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl( );
            this.btnClearAllRange2 = new DevExpress.XtraEditors.SimpleButton( );
            this.btnSelectAllRange2 = new DevExpress.XtraEditors.SimpleButton( );
            this.DisplayColumnsTitlePanel = new System.Windows.Forms.Panel( );
            this.DisplayColumnsTitleImage = new System.Windows.Forms.PictureBox( );
            this.DisplayColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.tsResultOptions = new DevExpress.XtraTab.XtraTabPage( );
            this.ResultOptionsMainPanel = new DevExpress.XtraEditors.PanelControl( );
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl( );
            this.lblInsertUpdateStatusColumnRemark = new DevExpress.XtraEditors.LabelControl( );
            this.lblOptionsOther = new DevExpress.XtraEditors.LabelControl( );
            this.lblOptionsNONMatchingRows = new DevExpress.XtraEditors.LabelControl( );
            this.lblOptionsMatchingRows = new DevExpress.XtraEditors.LabelControl( );
            this.cbInsertUpdateStatusColumn = new DevExpress.XtraEditors.CheckEdit( );
            this.cbAddNewRows = new DevExpress.XtraEditors.CheckEdit( );
            this.cbClearColorOfNonUpdatedCells = new DevExpress.XtraEditors.CheckEdit( );
            this.cbUpdateWithNonEmptyValues = new DevExpress.XtraEditors.CheckEdit( );
            this.cbUpdateOnlyEmptyMasterTableValues = new DevExpress.XtraEditors.CheckEdit( );
            this.cmbUpdatedValuesColor = new DevExpress.XtraEditors.ComboBoxEdit( );
            this.cbChangeUpdatedValuesColor = new DevExpress.XtraEditors.CheckEdit( );
            this.ResultOptionsTitlePanel = new System.Windows.Forms.Panel( );
            this.ResultOptionsTitleImage = new System.Windows.Forms.PictureBox( );
            this.ResultOptionsTitleLabel = new DevExpress.XtraEditors.LabelControl( );
            this.tsFinish = new DevExpress.XtraTab.XtraTabPage( );
            this.pnlFinish = new DevExpress.XtraEditors.PanelControl( );
            this.pnlActionProgress = new DevExpress.XtraEditors.PanelControl( );
            this.lblRowsCount = new DevExpress.XtraEditors.LabelControl( );
            this.lblRowsCountLabel = new DevExpress.XtraEditors.LabelControl( );
            this.pbSearch = new DevExpress.XtraEditors.ProgressBarControl( );
            this.gbCurrentSettings = new DevExpress.XtraEditors.GroupControl( );
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl( );
            this.lblSingleRangeKeyColumns = new DevExpress.XtraEditors.LabelControl( );
            this.lblFinishMessage = new DevExpress.XtraEditors.LabelControl( );
            this.lblFinishHeader = new DevExpress.XtraEditors.LabelControl( );
            this.pnlCommand = new DevExpress.XtraEditors.PanelControl( );
            this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl( );
            this.btnBack = new DevExpress.XtraEditors.SimpleButton( );
            this.btnStop = new DevExpress.XtraEditors.SimpleButton( );
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton( );
            this.btnNext = new DevExpress.XtraEditors.SimpleButton( );
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton( );
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl( );
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl( );
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl( );
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl( );
            this.addinBarManager = new DevExpress.XtraBars.BarManager( this.components );
            this.bar1 = new DevExpress.XtraBars.Bar( );
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem( );
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem( );
            this.btnSupport = new DevExpress.XtraBars.BarButtonItem( );
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem( );
            this.btnReg = new DevExpress.XtraBars.BarButtonItem( );
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem( );
            this.AddinNameLabel = new DevExpress.XtraEditors.LabelControl( );
            this.StepNamesPanel = new DevExpress.XtraEditors.PanelControl( );
            this.FinishStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.ResultOptionsStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.DisplayColumnsStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.KeyColumnsStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.SelectSecondRangeStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.SelectFirstRangeStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.WelcomeStepLabel = new DevExpress.XtraEditors.LabelControl( );
            this.CurrentStepIndicatorImagePanel = new DevExpress.XtraEditors.PanelControl( );
            this.CurrentStepIndicatorImage = new System.Windows.Forms.PictureBox( );
            this.FacebookLikeUsBanner = new AddinExpress.AddIns.Templates.bnrFacebook( );
            ( (System.ComponentModel.ISupportInitialize)( this.pcMain ) ).BeginInit( );
            this.pcMain.SuspendLayout( );
            this.tsWelcome.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.WelcomeMainPanel ) ).BeginInit( );
            this.WelcomeMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlTrialInfo ) ).BeginInit( );
            this.pnlTrialInfo.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlRegistrationInfo ) ).BeginInit( );
            this.pnlRegistrationInfo.SuspendLayout( );
            this.WelcomeTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.WelcomeTitleImage ) ).BeginInit( );
            this.tsSelectFirstRange.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectFirstRangeMainPanel ) ).BeginInit( );
            this.SelectFirstRangeMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.AutoSelectTableTipPanel ) ).BeginInit( );
            this.AutoSelectTableTipPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.AutoSelectTableTipImage ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.edFirstRange.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.ProcessFilteredOnlyPanel ) ).BeginInit( );
            this.ProcessFilteredOnlyPanel.SuspendLayout( );
            this.SelectFirstRangeTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectFirstRangeTitleImage ) ).BeginInit( );
            this.tsSelectSecondRange.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectSecondRangeMainPanel ) ).BeginInit( );
            this.SelectSecondRangeMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.trSecondRange ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.edSecondRange.Properties ) ).BeginInit( );
            this.SelectSecondRangeTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectSecondRangeTitleImage ) ).BeginInit( );
            this.tsKeyColumns.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsMainPanel ) ).BeginInit( );
            this.KeyColumnsMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbSecondRangeHasHeader.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbIgnoreExtraSpaces.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbFirstRangeHasHeader.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsTablePanel ) ).BeginInit( );
            this.KeyColumnsTablePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.tblKeyColumns ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemCheckEdit2 ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.secondRangeColumnsComboBox ) ).BeginInit( );
            this.KeyColumnsTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsTitleImage ) ).BeginInit( );
            this.tsDisplayColumns.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsMainPanel ) ).BeginInit( );
            this.DisplayColumnsMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsTablePanel ) ).BeginInit( );
            this.DisplayColumnsTablePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.tblDisplayColumnsRange2 ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemCheckEdit1 ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.ActionTypeRepositoryItemComboBox ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.firstRangeRepositoryItemComboBox ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisabledRepositoryItemComboBox ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cmbShowRowsByType.Properties ) ).BeginInit( );
            this.DisplayColumnsTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsTitleImage ) ).BeginInit( );
            this.tsResultOptions.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.ResultOptionsMainPanel ) ).BeginInit( );
            this.ResultOptionsMainPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbInsertUpdateStatusColumn.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbAddNewRows.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbClearColorOfNonUpdatedCells.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbUpdateWithNonEmptyValues.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbUpdateOnlyEmptyMasterTableValues.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cmbUpdatedValuesColor.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbChangeUpdatedValuesColor.Properties ) ).BeginInit( );
            this.ResultOptionsTitlePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.ResultOptionsTitleImage ) ).BeginInit( );
            this.tsFinish.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlFinish ) ).BeginInit( );
            this.pnlFinish.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlActionProgress ) ).BeginInit( );
            this.pnlActionProgress.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pbSearch.Properties ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.gbCurrentSettings ) ).BeginInit( );
            this.gbCurrentSettings.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlCommand ) ).BeginInit( );
            this.pnlCommand.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.addinBarManager ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.StepNamesPanel ) ).BeginInit( );
            this.StepNamesPanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.CurrentStepIndicatorImagePanel ) ).BeginInit( );
            this.CurrentStepIndicatorImagePanel.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.CurrentStepIndicatorImage ) ).BeginInit( );
            this.SuspendLayout( );
            // 
            // sheetsTreeColumn
            // 
            this.sheetsTreeColumn.Caption = "Select worksheet";
            this.sheetsTreeColumn.FieldName = "treeListColumn2";
            this.sheetsTreeColumn.MinWidth = 55;
            this.sheetsTreeColumn.Name = "sheetsTreeColumn";
            this.sheetsTreeColumn.OptionsColumn.AllowMove = false;
            this.sheetsTreeColumn.OptionsColumn.AllowSort = false;
            this.sheetsTreeColumn.OptionsColumn.ReadOnly = true;
            this.sheetsTreeColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.sheetsTreeColumn.Visible = true;
            this.sheetsTreeColumn.VisibleIndex = 0;
            this.sheetsTreeColumn.Width = 93;
            // 
            // pcMain
            // 
            this.pcMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.pcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMain.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Vertical;
            this.pcMain.Location = new System.Drawing.Point( 160, 9 );
            this.pcMain.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pcMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Name = "pcMain";
            this.pcMain.SelectedTabPage = this.tsWelcome;
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Size = new System.Drawing.Size( 427, 367 );
            this.pcMain.TabIndex = 0;
            this.pcMain.TabPages.AddRange( new DevExpress.XtraTab.XtraTabPage[] {
            this.tsWelcome,
            this.tsSelectFirstRange,
            this.tsSelectSecondRange,
            this.tsKeyColumns,
            this.tsDisplayColumns,
            this.tsResultOptions,
            this.tsFinish} );
            this.pcMain.Selected += new DevExpress.XtraTab.TabPageEventHandler( this.pcMain_Selected );
            this.pcMain.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler( this.pcMain_SelectedPageChanging );
            this.pcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler( this.pcMain_SelectedPageChanged );
            // 
            // tsWelcome
            // 
            this.tsWelcome.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
            this.tsWelcome.Appearance.PageClient.Options.UseBackColor = true;
            this.tsWelcome.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsWelcome.Controls.Add( this.WelcomeMainPanel );
            this.tsWelcome.Controls.Add( this.WelcomeTitlePanel );
            this.tsWelcome.Name = "tsWelcome";
            this.tsWelcome.Size = new System.Drawing.Size( 427, 367 );
            this.tsWelcome.Text = "Welcome";
            // 
            // WelcomeMainPanel
            // 
            this.WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.WelcomeMainPanel.Controls.Add( this.lblVersion );
            this.WelcomeMainPanel.Controls.Add( this.labelControl21 );
            this.WelcomeMainPanel.Controls.Add( this.labelControl20 );
            this.WelcomeMainPanel.Controls.Add( this.labelControl19 );
            this.WelcomeMainPanel.Controls.Add( this.lblCopyright );
            this.WelcomeMainPanel.Controls.Add( this.lblSupportPage );
            this.WelcomeMainPanel.Controls.Add( this.lblHomePage );
            this.WelcomeMainPanel.Controls.Add( this.labelControl17 );
            this.WelcomeMainPanel.Controls.Add( this.pnlTrialInfo );
            this.WelcomeMainPanel.Controls.Add( this.pnlRegistrationInfo );
            this.WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelcomeMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.WelcomeMainPanel.Name = "WelcomeMainPanel";
            this.WelcomeMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.WelcomeMainPanel.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point( 80, 281 );
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size( 16, 13 );
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "3.0";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point( 16, 246 );
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size( 55, 13 );
            this.labelControl21.TabIndex = 7;
            this.labelControl21.Text = "Homepage:";
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point( 16, 281 );
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size( 39, 13 );
            this.labelControl20.TabIndex = 6;
            this.labelControl20.Text = "Version:";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point( 16, 263 );
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size( 42, 13 );
            this.labelControl19.TabIndex = 5;
            this.labelControl19.Text = "Support:";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point( 16, 229 );
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size( 210, 13 );
            this.lblCopyright.TabIndex = 4;
            this.lblCopyright.Text = "Copyright © 2002 - {0} Contoso Software Ltd.";
            // 
            // lblSupportPage
            // 
            this.lblSupportPage.AutoSize = true;
            this.lblSupportPage.BackColor = System.Drawing.Color.Transparent;
            this.lblSupportPage.Location = new System.Drawing.Point( 77, 263 );
            this.lblSupportPage.Name = "lblSupportPage";
            this.lblSupportPage.Size = new System.Drawing.Size( 172, 13 );
            this.lblSupportPage.TabIndex = 3;
            this.lblSupportPage.TabStop = true;
            this.lblSupportPage.Text = "http://www.mergetools.example/support/";
            this.lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lblHomePage_LinkClicked );
            // 
            // lblHomePage
            // 
            this.lblHomePage.AutoSize = true;
            this.lblHomePage.BackColor = System.Drawing.Color.Transparent;
            this.lblHomePage.Location = new System.Drawing.Point( 77, 246 );
            this.lblHomePage.Name = "lblHomePage";
            this.lblHomePage.Size = new System.Drawing.Size( 127, 13 );
            this.lblHomePage.TabIndex = 2;
            this.lblHomePage.TabStop = true;
            this.lblHomePage.Text = "http://www.mergetools.example";
            this.lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lblHomePage_LinkClicked );
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl17.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl17.Location = new System.Drawing.Point( 16, 9 );
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size( 295, 94 );
            this.labelControl17.TabIndex = 1;
            this.labelControl17.Text = resources.GetString( "labelControl17.Text" );
            // 
            // pnlTrialInfo
            // 
            this.pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTrialInfo.Controls.Add( this.lblClickNextButton );
            this.pnlTrialInfo.Controls.Add( this.lblTrialInfo );
            this.pnlTrialInfo.Controls.Add( this.btnEnterCode );
            this.pnlTrialInfo.Controls.Add( this.btnBuyNow );
            this.pnlTrialInfo.Location = new System.Drawing.Point( 0, 114 );
            this.pnlTrialInfo.Name = "pnlTrialInfo";
            this.pnlTrialInfo.Size = new System.Drawing.Size( 319, 90 );
            this.pnlTrialInfo.TabIndex = 10;
            this.pnlTrialInfo.Visible = false;
            // 
            // lblClickNextButton
            // 
            this.lblClickNextButton.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblClickNextButton.Appearance.Options.UseFont = true;
            this.lblClickNextButton.Location = new System.Drawing.Point( 16, 38 );
            this.lblClickNextButton.Name = "lblClickNextButton";
            this.lblClickNextButton.Size = new System.Drawing.Size( 193, 13 );
            this.lblClickNextButton.TabIndex = 3;
            this.lblClickNextButton.Text = "Click on the \"Next\" button to start";
            // 
            // lblTrialInfo
            // 
            this.lblTrialInfo.Appearance.Font = new System.Drawing.Font( "Tahoma", 10F );
            this.lblTrialInfo.Appearance.Options.UseFont = true;
            this.lblTrialInfo.Appearance.Options.UseTextOptions = true;
            this.lblTrialInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTrialInfo.Location = new System.Drawing.Point( 16, 17 );
            this.lblTrialInfo.Name = "lblTrialInfo";
            this.lblTrialInfo.Size = new System.Drawing.Size( 228, 16 );
            this.lblTrialInfo.TabIndex = 2;
            this.lblTrialInfo.Text = "Fully Functional trial version: X days left";
            // 
            // btnEnterCode
            // 
            this.btnEnterCode.Location = new System.Drawing.Point( 165, 62 );
            this.btnEnterCode.Name = "btnEnterCode";
            this.btnEnterCode.Size = new System.Drawing.Size( 120, 25 );
            this.btnEnterCode.TabIndex = 1;
            this.btnEnterCode.Text = "Acti&vate the add-in...";
            this.btnEnterCode.Click += new System.EventHandler( this.btnEnterCode_Click );
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.Location = new System.Drawing.Point( 16, 62 );
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size( 120, 25 );
            this.btnBuyNow.TabIndex = 0;
            this.btnBuyNow.Text = "&Buy now";
            this.btnBuyNow.Click += new System.EventHandler( this.btnBuyNow_Click );
            // 
            // pnlRegistrationInfo
            // 
            this.pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlRegistrationInfo.Controls.Add( this.lblRegInfo4 );
            this.pnlRegistrationInfo.Controls.Add( this.labelControl36 );
            this.pnlRegistrationInfo.Controls.Add( this.lblRegInfo2 );
            this.pnlRegistrationInfo.Controls.Add( this.labelControl33 );
            this.pnlRegistrationInfo.Location = new System.Drawing.Point( 0, 114 );
            this.pnlRegistrationInfo.Name = "pnlRegistrationInfo";
            this.pnlRegistrationInfo.Size = new System.Drawing.Size( 319, 90 );
            this.pnlRegistrationInfo.TabIndex = 9;
            this.pnlRegistrationInfo.Visible = false;
            // 
            // lblRegInfo4
            // 
            this.lblRegInfo4.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblRegInfo4.Appearance.Options.UseFont = true;
            this.lblRegInfo4.Appearance.Options.UseTextOptions = true;
            this.lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo4.Location = new System.Drawing.Point( 16, 66 );
            this.lblRegInfo4.Name = "lblRegInfo4";
            this.lblRegInfo4.Size = new System.Drawing.Size( 91, 13 );
            this.lblRegInfo4.TabIndex = 3;
            this.lblRegInfo4.Text = "0000000000000";
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point( 16, 50 );
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size( 50, 13 );
            this.labelControl36.TabIndex = 2;
            this.labelControl36.Text = "License #:";
            // 
            // lblRegInfo2
            // 
            this.lblRegInfo2.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblRegInfo2.Appearance.Options.UseFont = true;
            this.lblRegInfo2.Appearance.Options.UseTextOptions = true;
            this.lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRegInfo2.Location = new System.Drawing.Point( 16, 26 );
            this.lblRegInfo2.Name = "lblRegInfo2";
            this.lblRegInfo2.Size = new System.Drawing.Size( 84, 13 );
            this.lblRegInfo2.TabIndex = 1;
            this.lblRegInfo2.Text = "UNREGISTERED";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point( 16, 10 );
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size( 127, 13 );
            this.labelControl33.TabIndex = 0;
            this.labelControl33.Text = "This product is licensed to:";
            // 
            // WelcomeTitlePanel
            // 
            this.WelcomeTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.WelcomeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WelcomeTitlePanel.Controls.Add( this.WelcomeTitleLabel );
            this.WelcomeTitlePanel.Controls.Add( this.WelcomeTitleImage );
            this.WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.WelcomeTitlePanel.Name = "WelcomeTitlePanel";
            this.WelcomeTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.WelcomeTitlePanel.TabIndex = 7;
            // 
            // WelcomeTitleLabel
            // 
            this.WelcomeTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.WelcomeTitleLabel.Appearance.Options.UseBackColor = true;
            this.WelcomeTitleLabel.Appearance.Options.UseFont = true;
            this.WelcomeTitleLabel.Appearance.Options.UseTextOptions = true;
            this.WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.WelcomeTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.WelcomeTitleLabel.Name = "WelcomeTitleLabel";
            this.WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.WelcomeTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.WelcomeTitleLabel.TabIndex = 1;
            this.WelcomeTitleLabel.Text = "Merge Tables Wizard for Excel";
            // 
            // WelcomeTitleImage
            // 
            this.WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.WelcomeTitleImage.Image = ( (System.Drawing.Image)( resources.GetObject( "WelcomeTitleImage.Image" ) ) );
            this.WelcomeTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.WelcomeTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.WelcomeTitleImage.Name = "WelcomeTitleImage";
            this.WelcomeTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.WelcomeTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.WelcomeTitleImage.TabIndex = 4;
            this.WelcomeTitleImage.TabStop = false;
            // 
            // tsSelectFirstRange
            // 
            this.tsSelectFirstRange.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsSelectFirstRange.Controls.Add( this.SelectFirstRangeMainPanel );
            this.tsSelectFirstRange.Controls.Add( this.SelectFirstRangeTitlePanel );
            this.tsSelectFirstRange.Name = "tsSelectFirstRange";
            this.tsSelectFirstRange.Size = new System.Drawing.Size( 427, 367 );
            this.tsSelectFirstRange.Text = "Step 1 of 5";
            // 
            // SelectFirstRangeMainPanel
            // 
            this.SelectFirstRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectFirstRangeMainPanel.Controls.Add( this.AutoSelectTableTipPanel );
            this.SelectFirstRangeMainPanel.Controls.Add( this.edFirstRange );
            this.SelectFirstRangeMainPanel.Controls.Add( this.lblSelectDataRange );
            this.SelectFirstRangeMainPanel.Controls.Add( this.ProcessFilteredOnlyPanel );
            this.SelectFirstRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectFirstRangeMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.SelectFirstRangeMainPanel.Name = "SelectFirstRangeMainPanel";
            this.SelectFirstRangeMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.SelectFirstRangeMainPanel.TabIndex = 7;
            // 
            // AutoSelectTableTipPanel
            // 
            this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add( this.AutoSelectTableTipLabel );
            this.AutoSelectTableTipPanel.Controls.Add( this.AutoSelectTableTipImage );
            this.AutoSelectTableTipPanel.Location = new System.Drawing.Point( 78, 116 );
            this.AutoSelectTableTipPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new System.Drawing.Size( 270, 52 );
            this.AutoSelectTableTipPanel.TabIndex = 6;
            this.AutoSelectTableTipPanel.Visible = false;
            // 
            // AutoSelectTableTipLabel
            // 
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.Options.UseTextOptions = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.AutoSelectTableTipLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new System.Drawing.Point( 16, 0 );
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new System.Windows.Forms.Padding( 5, 0, 0, 0 );
            this.AutoSelectTableTipLabel.Size = new System.Drawing.Size( 254, 52 );
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Merge Tables Wizard, just select a cell " +
                "within your main table,\r\nand the whole table will be selected automatically.";
            // 
            // AutoSelectTableTipImage
            // 
            this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.AutoSelectTableTipImage.Image = global::AddIns.Templates.Properties.Resources.tip;
            this.AutoSelectTableTipImage.Location = new System.Drawing.Point( 0, 0 );
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new System.Drawing.Size( 16, 52 );
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            // 
            // edFirstRange
            // 
            this.edFirstRange.EditValue = "";
            this.edFirstRange.Location = new System.Drawing.Point( 78, 68 );
            this.edFirstRange.Name = "edFirstRange";
            this.edFirstRange.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::AddIns.Templates.Properties.Resources.range_select, new DevExpress.Utils.KeyShortcut( System.Windows.Forms.Keys.F4 ), serializableAppearanceObject1, "Press F4 to display a simple dialog box that will help you select the range needed.", null, null )} );
            this.edFirstRange.Size = new System.Drawing.Size( 270, 22 );
            this.edFirstRange.TabIndex = 2;
            this.edFirstRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.RangeInputbox_ButtonClick );
            // 
            // lblSelectDataRange
            // 
            this.lblSelectDataRange.Location = new System.Drawing.Point( 78, 48 );
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new System.Drawing.Size( 178, 13 );
            this.lblSelectDataRange.TabIndex = 2;
            this.lblSelectDataRange.Text = "Select the Master Table (First Table):";
            // 
            // ProcessFilteredOnlyPanel
            // 
            this.ProcessFilteredOnlyPanel.Controls.Add( this.labelControl1 );
            this.ProcessFilteredOnlyPanel.Location = new System.Drawing.Point( 78, 116 );
            this.ProcessFilteredOnlyPanel.Name = "ProcessFilteredOnlyPanel";
            this.ProcessFilteredOnlyPanel.Size = new System.Drawing.Size( 270, 84 );
            this.ProcessFilteredOnlyPanel.TabIndex = 4;
            this.ProcessFilteredOnlyPanel.Text = "Only filtered rows will be processed";
            this.ProcessFilteredOnlyPanel.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point( 4, 23 );
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Padding = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
            this.labelControl1.Size = new System.Drawing.Size( 260, 55 );
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Only visible filtered rows of your Master Table will be processed. If you want to" +
                " have all rows processed, please close this wizard, clear the filter in your tab" +
                "le and try again.";
            // 
            // SelectFirstRangeTitlePanel
            // 
            this.SelectFirstRangeTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.SelectFirstRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectFirstRangeTitlePanel.Controls.Add( this.SelectFirstRangeTitleImage );
            this.SelectFirstRangeTitlePanel.Controls.Add( this.SelectFirstRangeTitleLabel );
            this.SelectFirstRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectFirstRangeTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.SelectFirstRangeTitlePanel.Name = "SelectFirstRangeTitlePanel";
            this.SelectFirstRangeTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.SelectFirstRangeTitlePanel.TabIndex = 6;
            // 
            // SelectFirstRangeTitleImage
            // 
            this.SelectFirstRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectFirstRangeTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.SelectFirstRangeTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.SelectFirstRangeTitleImage.Name = "SelectFirstRangeTitleImage";
            this.SelectFirstRangeTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.SelectFirstRangeTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.SelectFirstRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectFirstRangeTitleImage.TabIndex = 4;
            this.SelectFirstRangeTitleImage.TabStop = false;
            // 
            // SelectFirstRangeTitleLabel
            // 
            this.SelectFirstRangeTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.SelectFirstRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.SelectFirstRangeTitleLabel.Appearance.Options.UseBackColor = true;
            this.SelectFirstRangeTitleLabel.Appearance.Options.UseFont = true;
            this.SelectFirstRangeTitleLabel.Appearance.Options.UseTextOptions = true;
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectFirstRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectFirstRangeTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.SelectFirstRangeTitleLabel.Name = "SelectFirstRangeTitleLabel";
            this.SelectFirstRangeTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.SelectFirstRangeTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.SelectFirstRangeTitleLabel.TabIndex = 1;
            this.SelectFirstRangeTitleLabel.Text = "Select the Master Table (first table, or main table)";
            // 
            // tsSelectSecondRange
            // 
            this.tsSelectSecondRange.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsSelectSecondRange.Controls.Add( this.SelectSecondRangeMainPanel );
            this.tsSelectSecondRange.Controls.Add( this.SelectSecondRangeTitlePanel );
            this.tsSelectSecondRange.Name = "tsSelectSecondRange";
            this.tsSelectSecondRange.Size = new System.Drawing.Size( 427, 367 );
            this.tsSelectSecondRange.Text = "Step 2 of 5";
            // 
            // SelectSecondRangeMainPanel
            // 
            this.SelectSecondRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectSecondRangeMainPanel.Controls.Add( this.trSecondRange );
            this.SelectSecondRangeMainPanel.Controls.Add( this.labelControl24 );
            this.SelectSecondRangeMainPanel.Controls.Add( this.edSecondRange );
            this.SelectSecondRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectSecondRangeMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.SelectSecondRangeMainPanel.Name = "SelectSecondRangeMainPanel";
            this.SelectSecondRangeMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.SelectSecondRangeMainPanel.TabIndex = 8;
            // 
            // trSecondRange
            // 
            this.trSecondRange.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.trSecondRange.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.trSecondRange.Appearance.FocusedCell.Options.UseBackColor = true;
            this.trSecondRange.Appearance.FocusedCell.Options.UseForeColor = true;
            this.trSecondRange.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.trSecondRange.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.trSecondRange.Appearance.FocusedRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.FocusedRow.Options.UseForeColor = true;
            this.trSecondRange.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.trSecondRange.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 157 ) ) ) ), ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 234 ) ) ) ) );
            this.trSecondRange.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.trSecondRange.Appearance.SelectedRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.SelectedRow.Options.UseForeColor = true;
            this.trSecondRange.Columns.AddRange( new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.sheetsTreeColumn} );
            this.trSecondRange.Location = new System.Drawing.Point( 78, 68 );
            this.trSecondRange.Name = "trSecondRange";
            this.trSecondRange.BeginUnboundLoad( );
            this.trSecondRange.AppendNode( new object[] {
            "WorkBook1"}, -1 );
            this.trSecondRange.AppendNode( new object[] {
            "Sheet1"}, 0 );
            this.trSecondRange.AppendNode( new object[] {
            "Sheet2"}, 0 );
            this.trSecondRange.AppendNode( new object[] {
            "WorkBook2"}, -1 );
            this.trSecondRange.AppendNode( new object[] {
            "Sheet1"}, 3 );
            this.trSecondRange.AppendNode( new object[] {
            "Sheet2"}, 3 );
            this.trSecondRange.EndUnboundLoad( );
            this.trSecondRange.OptionsBehavior.Editable = false;
            this.trSecondRange.OptionsBehavior.ImmediateEditor = false;
            this.trSecondRange.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.trSecondRange.OptionsView.ShowColumns = false;
            this.trSecondRange.OptionsView.ShowHorzLines = false;
            this.trSecondRange.OptionsView.ShowIndicator = false;
            this.trSecondRange.OptionsView.ShowVertLines = false;
            this.trSecondRange.SelectImageList = this.imlWorksheetsTree16x16;
            this.trSecondRange.Size = new System.Drawing.Size( 270, 160 );
            this.trSecondRange.TabIndex = 0;
            this.trSecondRange.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler( this.trSecondRange_NodeCellStyle );
            this.trSecondRange.MouseClick += new System.Windows.Forms.MouseEventHandler( this.tblKeyColumns_MouseClick );
            // 
            // imlWorksheetsTree16x16
            // 
            this.imlWorksheetsTree16x16.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imlWorksheetsTree16x16.ImageStream" ) ) );
            this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlWorksheetsTree16x16.Images.SetKeyName( 0, "Icon1.ico" );
            this.imlWorksheetsTree16x16.Images.SetKeyName( 1, "Icon2.ico" );
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point( 78, 48 );
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size( 193, 13 );
            this.labelControl24.TabIndex = 4;
            this.labelControl24.Text = "Select the Lookup Table (Second Table):";
            // 
            // edSecondRange
            // 
            this.edSecondRange.EditValue = "";
            this.edSecondRange.Location = new System.Drawing.Point( 78, 236 );
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 11, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::AddIns.Templates.Properties.Resources.range_select, new DevExpress.Utils.KeyShortcut( System.Windows.Forms.Keys.F4 ), serializableAppearanceObject2, "Press F4 to display a simple dialog box that will help you select the range ne" +
                    "eded.", null, null )} );
            this.edSecondRange.Size = new System.Drawing.Size( 270, 22 );
            this.edSecondRange.TabIndex = 1;
            this.edSecondRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.RangeInputbox_ButtonClick );
            // 
            // SelectSecondRangeTitlePanel
            // 
            this.SelectSecondRangeTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.SelectSecondRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectSecondRangeTitlePanel.Controls.Add( this.SelectSecondRangeTitleImage );
            this.SelectSecondRangeTitlePanel.Controls.Add( this.SelectSecondRangeTitleLabel );
            this.SelectSecondRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectSecondRangeTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.SelectSecondRangeTitlePanel.Name = "SelectSecondRangeTitlePanel";
            this.SelectSecondRangeTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.SelectSecondRangeTitlePanel.TabIndex = 7;
            // 
            // SelectSecondRangeTitleImage
            // 
            this.SelectSecondRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectSecondRangeTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.SelectSecondRangeTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.SelectSecondRangeTitleImage.Name = "SelectSecondRangeTitleImage";
            this.SelectSecondRangeTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.SelectSecondRangeTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.SelectSecondRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectSecondRangeTitleImage.TabIndex = 3;
            this.SelectSecondRangeTitleImage.TabStop = false;
            // 
            // SelectSecondRangeTitleLabel
            // 
            this.SelectSecondRangeTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.SelectSecondRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.SelectSecondRangeTitleLabel.Appearance.Options.UseBackColor = true;
            this.SelectSecondRangeTitleLabel.Appearance.Options.UseFont = true;
            this.SelectSecondRangeTitleLabel.Appearance.Options.UseTextOptions = true;
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectSecondRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectSecondRangeTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.SelectSecondRangeTitleLabel.Name = "SelectSecondRangeTitleLabel";
            this.SelectSecondRangeTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.SelectSecondRangeTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.SelectSecondRangeTitleLabel.TabIndex = 1;
            this.SelectSecondRangeTitleLabel.Text = "Select the Lookup Table (Second Table)";
            // 
            // tsKeyColumns
            // 
            this.tsKeyColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsKeyColumns.Controls.Add( this.KeyColumnsMainPanel );
            this.tsKeyColumns.Controls.Add( this.KeyColumnsTitlePanel );
            this.tsKeyColumns.Name = "tsKeyColumns";
            this.tsKeyColumns.Size = new System.Drawing.Size( 427, 367 );
            this.tsKeyColumns.Text = "Step 3 of 5";
            // 
            // KeyColumnsMainPanel
            // 
            this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsMainPanel.Controls.Add( this.cbSecondRangeHasHeader );
            this.KeyColumnsMainPanel.Controls.Add( this.cbIgnoreExtraSpaces );
            this.KeyColumnsMainPanel.Controls.Add( this.cbFirstRangeHasHeader );
            this.KeyColumnsMainPanel.Controls.Add( this.lblRange1SelectedColumnsCount );
            this.KeyColumnsMainPanel.Controls.Add( this.labelControl29 );
            this.KeyColumnsMainPanel.Controls.Add( this.lblRange1TotalColumnsCount );
            this.KeyColumnsMainPanel.Controls.Add( this.labelControl30 );
            this.KeyColumnsMainPanel.Controls.Add( this.btnUnselectAllKeyColumns );
            this.KeyColumnsMainPanel.Controls.Add( this.KeyColumnsTablePanel );
            this.KeyColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KeyColumnsMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
            this.KeyColumnsMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.KeyColumnsMainPanel.TabIndex = 42;
            // 
            // cbSecondRangeHasHeader
            // 
            this.cbSecondRangeHasHeader.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.cbSecondRangeHasHeader.Location = new System.Drawing.Point( 269, 30 );
            this.cbSecondRangeHasHeader.Name = "cbSecondRangeHasHeader";
            this.cbSecondRangeHasHeader.Properties.AutoWidth = true;
            this.cbSecondRangeHasHeader.Properties.Caption = "Lookup Table has headers";
            this.cbSecondRangeHasHeader.Size = new System.Drawing.Size( 145, 18 );
            this.cbSecondRangeHasHeader.TabIndex = 2;
            this.cbSecondRangeHasHeader.CheckedChanged += new System.EventHandler( this.cbRangeHasHeader_CheckedChanged );
            // 
            // cbIgnoreExtraSpaces
            // 
            this.cbIgnoreExtraSpaces.Location = new System.Drawing.Point( 13, 6 );
            this.cbIgnoreExtraSpaces.Name = "cbIgnoreExtraSpaces";
            this.cbIgnoreExtraSpaces.Properties.AutoWidth = true;
            this.cbIgnoreExtraSpaces.Properties.Caption = "Ignore extra spaces in matching columns";
            this.cbIgnoreExtraSpaces.Size = new System.Drawing.Size( 215, 18 );
            this.cbIgnoreExtraSpaces.TabIndex = 0;
            this.cbIgnoreExtraSpaces.CheckedChanged += new System.EventHandler( this.IgnoreExtraSpaces_CheckedChanged );
            // 
            // cbFirstRangeHasHeader
            // 
            this.cbFirstRangeHasHeader.Location = new System.Drawing.Point( 13, 30 );
            this.cbFirstRangeHasHeader.Name = "cbFirstRangeHasHeader";
            this.cbFirstRangeHasHeader.Properties.AutoWidth = true;
            this.cbFirstRangeHasHeader.Properties.Caption = "Master Table has headers";
            this.cbFirstRangeHasHeader.Size = new System.Drawing.Size( 144, 18 );
            this.cbFirstRangeHasHeader.TabIndex = 1;
            this.cbFirstRangeHasHeader.CheckedChanged += new System.EventHandler( this.cbRangeHasHeader_CheckedChanged );
            // 
            // lblRange1SelectedColumnsCount
            // 
            this.lblRange1SelectedColumnsCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.lblRange1SelectedColumnsCount.Appearance.Options.UseTextOptions = true;
            this.lblRange1SelectedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange1SelectedColumnsCount.Location = new System.Drawing.Point( 393, 279 );
            this.lblRange1SelectedColumnsCount.MinimumSize = new System.Drawing.Size( 19, 0 );
            this.lblRange1SelectedColumnsCount.Name = "lblRange1SelectedColumnsCount";
            this.lblRange1SelectedColumnsCount.Size = new System.Drawing.Size( 19, 13 );
            this.lblRange1SelectedColumnsCount.TabIndex = 40;
            this.lblRange1SelectedColumnsCount.Text = "0";
            // 
            // labelControl29
            // 
            this.labelControl29.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelControl29.Location = new System.Drawing.Point( 343, 279 );
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size( 45, 13 );
            this.labelControl29.TabIndex = 39;
            this.labelControl29.Text = "Selected:";
            // 
            // lblRange1TotalColumnsCount
            // 
            this.lblRange1TotalColumnsCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.lblRange1TotalColumnsCount.Appearance.Options.UseTextOptions = true;
            this.lblRange1TotalColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange1TotalColumnsCount.Location = new System.Drawing.Point( 309, 279 );
            this.lblRange1TotalColumnsCount.MinimumSize = new System.Drawing.Size( 19, 0 );
            this.lblRange1TotalColumnsCount.Name = "lblRange1TotalColumnsCount";
            this.lblRange1TotalColumnsCount.Size = new System.Drawing.Size( 19, 13 );
            this.lblRange1TotalColumnsCount.TabIndex = 38;
            this.lblRange1TotalColumnsCount.Text = "0";
            // 
            // labelControl30
            // 
            this.labelControl30.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelControl30.Location = new System.Drawing.Point( 280, 279 );
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size( 28, 13 );
            this.labelControl30.TabIndex = 37;
            this.labelControl30.Text = "Total:";
            // 
            // btnUnselectAllKeyColumns
            // 
            this.btnUnselectAllKeyColumns.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Left ) );
            this.btnUnselectAllKeyColumns.Location = new System.Drawing.Point( 13, 273 );
            this.btnUnselectAllKeyColumns.Name = "btnUnselectAllKeyColumns";
            this.btnUnselectAllKeyColumns.Size = new System.Drawing.Size( 75, 25 );
            this.btnUnselectAllKeyColumns.TabIndex = 4;
            this.btnUnselectAllKeyColumns.Text = "&Unselect All";
            this.btnUnselectAllKeyColumns.Click += new System.EventHandler( this.btnSelectAllColumns_Click );
            // 
            // KeyColumnsTablePanel
            // 
            this.KeyColumnsTablePanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.KeyColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.KeyColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.KeyColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.KeyColumnsTablePanel.Controls.Add( this.tblKeyColumns );
            this.KeyColumnsTablePanel.Location = new System.Drawing.Point( 13, 53 );
            this.KeyColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.KeyColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.KeyColumnsTablePanel.Name = "KeyColumnsTablePanel";
            this.KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding( 2 );
            this.KeyColumnsTablePanel.Size = new System.Drawing.Size( 400, 214 );
            this.KeyColumnsTablePanel.TabIndex = 3;
            // 
            // tblKeyColumns
            // 
            this.tblKeyColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblKeyColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblKeyColumns.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblKeyColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblKeyColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblKeyColumns.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblKeyColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblKeyColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 157 ) ) ) ), ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 234 ) ) ) ) );
            this.tblKeyColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblKeyColumns.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblKeyColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblKeyColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblKeyColumns.Columns.AddRange( new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCheckboxColumnCTR,
            this.colFirstRangeColumnCTR,
            this.colFirstRangeRowContentCTR,
            this.colSecondRangeColumnCTR} );
            this.tblKeyColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblKeyColumns.Location = new System.Drawing.Point( 2, 2 );
            this.tblKeyColumns.Name = "tblKeyColumns";
            this.tblKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
            this.tblKeyColumns.OptionsMenu.EnableColumnMenu = false;
            this.tblKeyColumns.OptionsMenu.EnableFooterMenu = false;
            this.tblKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblKeyColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.tblKeyColumns.OptionsView.ShowButtons = false;
            this.tblKeyColumns.OptionsView.ShowFocusedFrame = false;
            this.tblKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.tblKeyColumns.OptionsView.ShowIndicator = false;
            this.tblKeyColumns.OptionsView.ShowRoot = false;
            this.tblKeyColumns.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2,
            this.secondRangeColumnsComboBox} );
            this.tblKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblKeyColumns.Size = new System.Drawing.Size( 396, 210 );
            this.tblKeyColumns.TabIndex = 0;
            this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler( this.tblKeyColumns_CustomDrawNodeCell );
            this.tblKeyColumns.MouseClick += new System.Windows.Forms.MouseEventHandler( this.tblKeyColumns_MouseClick );
            this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler( this.tblDisplayColumnsRange2_CellValueChanging );
            // 
            // colCheckboxColumnCTR
            // 
            this.colCheckboxColumnCTR.AllowIncrementalSearch = false;
            this.colCheckboxColumnCTR.ColumnEdit = this.repositoryItemCheckEdit2;
            this.colCheckboxColumnCTR.Name = "colCheckboxColumnCTR";
            this.colCheckboxColumnCTR.OptionsColumn.AllowMove = false;
            this.colCheckboxColumnCTR.OptionsColumn.AllowSize = false;
            this.colCheckboxColumnCTR.OptionsColumn.AllowSort = false;
            this.colCheckboxColumnCTR.OptionsColumn.FixedWidth = true;
            this.colCheckboxColumnCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colCheckboxColumnCTR.Visible = true;
            this.colCheckboxColumnCTR.VisibleIndex = 0;
            this.colCheckboxColumnCTR.Width = 20;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // colFirstRangeColumnCTR
            // 
            this.colFirstRangeColumnCTR.Caption = "Master Table columns";
            this.colFirstRangeColumnCTR.FieldName = "Master Table columns";
            this.colFirstRangeColumnCTR.MinWidth = 90;
            this.colFirstRangeColumnCTR.Name = "colFirstRangeColumnCTR";
            this.colFirstRangeColumnCTR.OptionsColumn.AllowFocus = false;
            this.colFirstRangeColumnCTR.OptionsColumn.AllowMove = false;
            this.colFirstRangeColumnCTR.OptionsColumn.AllowSort = false;
            this.colFirstRangeColumnCTR.OptionsColumn.ReadOnly = true;
            this.colFirstRangeColumnCTR.Visible = true;
            this.colFirstRangeColumnCTR.VisibleIndex = 1;
            this.colFirstRangeColumnCTR.Width = 130;
            // 
            // colFirstRangeRowContentCTR
            // 
            this.colFirstRangeRowContentCTR.Caption = "1st row content";
            this.colFirstRangeRowContentCTR.FieldName = "1st row content";
            this.colFirstRangeRowContentCTR.MinWidth = 90;
            this.colFirstRangeRowContentCTR.Name = "colFirstRangeRowContentCTR";
            this.colFirstRangeRowContentCTR.OptionsColumn.AllowFocus = false;
            this.colFirstRangeRowContentCTR.OptionsColumn.AllowMove = false;
            this.colFirstRangeRowContentCTR.OptionsColumn.AllowSort = false;
            this.colFirstRangeRowContentCTR.OptionsColumn.ReadOnly = true;
            this.colFirstRangeRowContentCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colFirstRangeRowContentCTR.Visible = true;
            this.colFirstRangeRowContentCTR.VisibleIndex = 2;
            this.colFirstRangeRowContentCTR.Width = 110;
            // 
            // colSecondRangeColumnCTR
            // 
            this.colSecondRangeColumnCTR.Caption = "Lookup Table columns";
            this.colSecondRangeColumnCTR.ColumnEdit = this.secondRangeColumnsComboBox;
            this.colSecondRangeColumnCTR.FieldName = "Lookup Table columns";
            this.colSecondRangeColumnCTR.MinWidth = 90;
            this.colSecondRangeColumnCTR.Name = "colSecondRangeColumnCTR";
            this.colSecondRangeColumnCTR.OptionsColumn.AllowMove = false;
            this.colSecondRangeColumnCTR.OptionsColumn.AllowSort = false;
            this.colSecondRangeColumnCTR.Visible = true;
            this.colSecondRangeColumnCTR.VisibleIndex = 3;
            this.colSecondRangeColumnCTR.Width = 140;
            // 
            // secondRangeColumnsComboBox
            // 
            this.secondRangeColumnsComboBox.AutoHeight = false;
            this.secondRangeColumnsComboBox.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.secondRangeColumnsComboBox.ImmediatePopup = true;
            this.secondRangeColumnsComboBox.Items.AddRange( new object[] {
            "Test 1",
            "Test 2",
            "Test 3",
            "Test 4"} );
            this.secondRangeColumnsComboBox.Name = "secondRangeColumnsComboBox";
            this.secondRangeColumnsComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.secondRangeColumnsComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler( this.secondRangeColumnsComboBox_DrawItem );
            this.secondRangeColumnsComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler( this.secondRangeColumnsComboBox_CloseUp );
            // 
            // KeyColumnsTitlePanel
            // 
            this.KeyColumnsTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.KeyColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.KeyColumnsTitlePanel.Controls.Add( this.KeyColumnsTitleImage );
            this.KeyColumnsTitlePanel.Controls.Add( this.KeyColumnsTitleLabel );
            this.KeyColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
            this.KeyColumnsTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.KeyColumnsTitlePanel.TabIndex = 41;
            // 
            // KeyColumnsTitleImage
            // 
            this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.KeyColumnsTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
            this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.KeyColumnsTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.KeyColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.KeyColumnsTitleImage.TabIndex = 5;
            this.KeyColumnsTitleImage.TabStop = false;
            // 
            // KeyColumnsTitleLabel
            // 
            this.KeyColumnsTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.KeyColumnsTitleLabel.Appearance.Options.UseBackColor = true;
            this.KeyColumnsTitleLabel.Appearance.Options.UseFont = true;
            this.KeyColumnsTitleLabel.Appearance.Options.UseTextOptions = true;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.KeyColumnsTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
            this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.KeyColumnsTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.KeyColumnsTitleLabel.TabIndex = 1;
            this.KeyColumnsTitleLabel.Text = "Select matching columns (columns with common index fields)";
            // 
            // tsDisplayColumns
            // 
            this.tsDisplayColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsDisplayColumns.Controls.Add( this.DisplayColumnsMainPanel );
            this.tsDisplayColumns.Controls.Add( this.DisplayColumnsTitlePanel );
            this.tsDisplayColumns.Name = "tsDisplayColumns";
            this.tsDisplayColumns.Size = new System.Drawing.Size( 427, 367 );
            this.tsDisplayColumns.Text = "Step 4 of 5";
            // 
            // DisplayColumnsMainPanel
            // 
            this.DisplayColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsMainPanel.Controls.Add( this.DisplayColumnsTablePanel );
            this.DisplayColumnsMainPanel.Controls.Add( this.cmbShowRowsByType );
            this.DisplayColumnsMainPanel.Controls.Add( this.labelControl6 );
            this.DisplayColumnsMainPanel.Controls.Add( this.lblRange2AddedColumnsCount );
            this.DisplayColumnsMainPanel.Controls.Add( this.labelControl5 );
            this.DisplayColumnsMainPanel.Controls.Add( this.lblRange2UpdatedColumnsCount );
            this.DisplayColumnsMainPanel.Controls.Add( this.labelControl27 );
            this.DisplayColumnsMainPanel.Controls.Add( this.lblRange2TotalColumnsCount );
            this.DisplayColumnsMainPanel.Controls.Add( this.labelControl28 );
            this.DisplayColumnsMainPanel.Controls.Add( this.btnClearAllRange2 );
            this.DisplayColumnsMainPanel.Controls.Add( this.btnSelectAllRange2 );
            this.DisplayColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayColumnsMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.DisplayColumnsMainPanel.Name = "DisplayColumnsMainPanel";
            this.DisplayColumnsMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.DisplayColumnsMainPanel.TabIndex = 43;
            // 
            // DisplayColumnsTablePanel
            // 
            this.DisplayColumnsTablePanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.DisplayColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.DisplayColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.DisplayColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsTablePanel.Controls.Add( this.tblDisplayColumnsRange2 );
            this.DisplayColumnsTablePanel.Location = new System.Drawing.Point( 13, 53 );
            this.DisplayColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.DisplayColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.DisplayColumnsTablePanel.Name = "DisplayColumnsTablePanel";
            this.DisplayColumnsTablePanel.Padding = new System.Windows.Forms.Padding( 2 );
            this.DisplayColumnsTablePanel.Size = new System.Drawing.Size( 400, 214 );
            this.DisplayColumnsTablePanel.TabIndex = 1;
            // 
            // tblDisplayColumnsRange2
            // 
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 101 ) ) ) ), ( (int)( ( (byte)( 145 ) ) ) ), ( (int)( ( (byte)( 191 ) ) ) ) );
            this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 157 ) ) ) ), ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 234 ) ) ) ) );
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblDisplayColumnsRange2.Columns.AddRange( new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colActionChecked,
            this.colActionLookupColumn,
            this.colActionActionType,
            this.colActionMasterColumn} );
            this.tblDisplayColumnsRange2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblDisplayColumnsRange2.Location = new System.Drawing.Point( 2, 2 );
            this.tblDisplayColumnsRange2.Name = "tblDisplayColumnsRange2";
            this.tblDisplayColumnsRange2.OptionsBehavior.PopulateServiceColumns = true;
            this.tblDisplayColumnsRange2.OptionsMenu.EnableColumnMenu = false;
            this.tblDisplayColumnsRange2.OptionsMenu.EnableFooterMenu = false;
            this.tblDisplayColumnsRange2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblDisplayColumnsRange2.OptionsView.EnableAppearanceEvenRow = true;
            this.tblDisplayColumnsRange2.OptionsView.ShowButtons = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowFocusedFrame = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowIndentAsRowStyle = true;
            this.tblDisplayColumnsRange2.OptionsView.ShowIndicator = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowRoot = false;
            this.tblDisplayColumnsRange2.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.firstRangeRepositoryItemComboBox,
            this.ActionTypeRepositoryItemComboBox,
            this.DisabledRepositoryItemComboBox} );
            this.tblDisplayColumnsRange2.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblDisplayColumnsRange2.Size = new System.Drawing.Size( 396, 210 );
            this.tblDisplayColumnsRange2.TabIndex = 0;
            this.tblDisplayColumnsRange2.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler( this.tblDisplayColumnsRange2_NodeCellStyle );
            this.tblDisplayColumnsRange2.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler( this.tblDisplayColumnsRange2_CustomDrawNodeCell );
            this.tblDisplayColumnsRange2.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler( this.tblDisplayColumnsRange2_CustomNodeCellEdit );
            this.tblDisplayColumnsRange2.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler( this.tblDisplayColumnsRange2_FocusedNodeChanged );
            this.tblDisplayColumnsRange2.MouseClick += new System.Windows.Forms.MouseEventHandler( this.tblKeyColumns_MouseClick );
            this.tblDisplayColumnsRange2.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler( this.tblDisplayColumnsRange2_CellValueChanging );
            this.tblDisplayColumnsRange2.ShowingEditor += new System.ComponentModel.CancelEventHandler( this.tblDisplayColumnsRange2_ShowingEditor );
            this.tblDisplayColumnsRange2.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler( this.tblDisplayColumnsRange2_FilterNode );
            // 
            // colActionChecked
            // 
            this.colActionChecked.AllowIncrementalSearch = false;
            this.colActionChecked.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colActionChecked.Name = "colActionChecked";
            this.colActionChecked.OptionsColumn.AllowMove = false;
            this.colActionChecked.OptionsColumn.AllowSize = false;
            this.colActionChecked.OptionsColumn.AllowSort = false;
            this.colActionChecked.OptionsColumn.FixedWidth = true;
            this.colActionChecked.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colActionChecked.Visible = true;
            this.colActionChecked.VisibleIndex = 0;
            this.colActionChecked.Width = 20;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colActionLookupColumn
            // 
            this.colActionLookupColumn.Caption = "Lookup Table columns";
            this.colActionLookupColumn.FieldName = "Lookup Table columns";
            this.colActionLookupColumn.MinWidth = 90;
            this.colActionLookupColumn.Name = "colActionLookupColumn";
            this.colActionLookupColumn.OptionsColumn.AllowFocus = false;
            this.colActionLookupColumn.OptionsColumn.AllowMove = false;
            this.colActionLookupColumn.OptionsColumn.AllowSort = false;
            this.colActionLookupColumn.OptionsColumn.ReadOnly = true;
            this.colActionLookupColumn.Visible = true;
            this.colActionLookupColumn.VisibleIndex = 1;
            this.colActionLookupColumn.Width = 160;
            // 
            // colActionActionType
            // 
            this.colActionActionType.Caption = "Action";
            this.colActionActionType.ColumnEdit = this.ActionTypeRepositoryItemComboBox;
            this.colActionActionType.FieldName = "Action";
            this.colActionActionType.MinWidth = 90;
            this.colActionActionType.Name = "colActionActionType";
            this.colActionActionType.OptionsColumn.AllowMove = false;
            this.colActionActionType.OptionsColumn.AllowSort = false;
            this.colActionActionType.Visible = true;
            this.colActionActionType.VisibleIndex = 2;
            this.colActionActionType.Width = 122;
            // 
            // ActionTypeRepositoryItemComboBox
            // 
            this.ActionTypeRepositoryItemComboBox.AutoHeight = false;
            this.ActionTypeRepositoryItemComboBox.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.ActionTypeRepositoryItemComboBox.ImmediatePopup = true;
            this.ActionTypeRepositoryItemComboBox.Name = "ActionTypeRepositoryItemComboBox";
            this.ActionTypeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ActionTypeRepositoryItemComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler( this.secondRangeColumnsComboBox_DrawItem );
            this.ActionTypeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler( this.ActionTypeRepositoryItemComboBox_CloseUp );
            // 
            // colActionMasterColumn
            // 
            this.colActionMasterColumn.Caption = "Master Table columns";
            this.colActionMasterColumn.ColumnEdit = this.firstRangeRepositoryItemComboBox;
            this.colActionMasterColumn.FieldName = "Master Table columns";
            this.colActionMasterColumn.MinWidth = 90;
            this.colActionMasterColumn.Name = "colActionMasterColumn";
            this.colActionMasterColumn.OptionsColumn.AllowMove = false;
            this.colActionMasterColumn.OptionsColumn.AllowSort = false;
            this.colActionMasterColumn.Visible = true;
            this.colActionMasterColumn.VisibleIndex = 3;
            this.colActionMasterColumn.Width = 160;
            // 
            // firstRangeRepositoryItemComboBox
            // 
            this.firstRangeRepositoryItemComboBox.AutoHeight = false;
            this.firstRangeRepositoryItemComboBox.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.firstRangeRepositoryItemComboBox.ImmediatePopup = true;
            this.firstRangeRepositoryItemComboBox.Name = "firstRangeRepositoryItemComboBox";
            this.firstRangeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.firstRangeRepositoryItemComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler( this.secondRangeColumnsComboBox_DrawItem );
            this.firstRangeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler( this.ActionTypeRepositoryItemComboBox_CloseUp );
            // 
            // DisabledRepositoryItemComboBox
            // 
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.Options.UseForeColor = true;
            this.DisabledRepositoryItemComboBox.AutoHeight = false;
            this.DisabledRepositoryItemComboBox.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut( System.Windows.Forms.Keys.None ), serializableAppearanceObject3, "", null, null )} );
            this.DisabledRepositoryItemComboBox.Name = "DisabledRepositoryItemComboBox";
            this.DisabledRepositoryItemComboBox.ReadOnly = true;
            this.DisabledRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbShowRowsByType
            // 
            this.cmbShowRowsByType.EditValue = "all columns";
            this.cmbShowRowsByType.Location = new System.Drawing.Point( 90, 17 );
            this.cmbShowRowsByType.Name = "cmbShowRowsByType";
            this.cmbShowRowsByType.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.cmbShowRowsByType.Properties.Items.AddRange( new object[] {
            "all columns",
            "add to the end only",
            "update values in only"} );
            this.cmbShowRowsByType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbShowRowsByType.Size = new System.Drawing.Size( 152, 20 );
            this.cmbShowRowsByType.TabIndex = 0;
            this.cmbShowRowsByType.EditValueChanged += new System.EventHandler( this.cmbShowRowsByType_EditValueChanged );
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point( 14, 21 );
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size( 71, 13 );
            this.labelControl6.TabIndex = 38;
            this.labelControl6.Text = "Show columns:";
            // 
            // lblRange2AddedColumnsCount
            // 
            this.lblRange2AddedColumnsCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.lblRange2AddedColumnsCount.Appearance.Options.UseTextOptions = true;
            this.lblRange2AddedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange2AddedColumnsCount.Location = new System.Drawing.Point( 394, 279 );
            this.lblRange2AddedColumnsCount.MinimumSize = new System.Drawing.Size( 19, 0 );
            this.lblRange2AddedColumnsCount.Name = "lblRange2AddedColumnsCount";
            this.lblRange2AddedColumnsCount.Size = new System.Drawing.Size( 19, 13 );
            this.lblRange2AddedColumnsCount.TabIndex = 21;
            this.lblRange2AddedColumnsCount.Text = "0";
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelControl5.Location = new System.Drawing.Point( 365, 279 );
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size( 23, 13 );
            this.labelControl5.TabIndex = 20;
            this.labelControl5.Text = "Add:";
            // 
            // lblRange2UpdatedColumnsCount
            // 
            this.lblRange2UpdatedColumnsCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.lblRange2UpdatedColumnsCount.Appearance.Options.UseTextOptions = true;
            this.lblRange2UpdatedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange2UpdatedColumnsCount.Location = new System.Drawing.Point( 319, 279 );
            this.lblRange2UpdatedColumnsCount.MinimumSize = new System.Drawing.Size( 19, 0 );
            this.lblRange2UpdatedColumnsCount.Name = "lblRange2UpdatedColumnsCount";
            this.lblRange2UpdatedColumnsCount.Size = new System.Drawing.Size( 19, 13 );
            this.lblRange2UpdatedColumnsCount.TabIndex = 19;
            this.lblRange2UpdatedColumnsCount.Text = "0";
            // 
            // labelControl27
            // 
            this.labelControl27.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelControl27.Location = new System.Drawing.Point( 276, 279 );
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size( 39, 13 );
            this.labelControl27.TabIndex = 18;
            this.labelControl27.Text = "Update:";
            // 
            // lblRange2TotalColumnsCount
            // 
            this.lblRange2TotalColumnsCount.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.lblRange2TotalColumnsCount.Appearance.Options.UseTextOptions = true;
            this.lblRange2TotalColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange2TotalColumnsCount.Location = new System.Drawing.Point( 231, 279 );
            this.lblRange2TotalColumnsCount.MinimumSize = new System.Drawing.Size( 19, 0 );
            this.lblRange2TotalColumnsCount.Name = "lblRange2TotalColumnsCount";
            this.lblRange2TotalColumnsCount.Size = new System.Drawing.Size( 19, 13 );
            this.lblRange2TotalColumnsCount.TabIndex = 17;
            this.lblRange2TotalColumnsCount.Text = "0";
            // 
            // labelControl28
            // 
            this.labelControl28.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.labelControl28.Location = new System.Drawing.Point( 202, 279 );
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size( 28, 13 );
            this.labelControl28.TabIndex = 16;
            this.labelControl28.Text = "Total:";
            // 
            // btnClearAllRange2
            // 
            this.btnClearAllRange2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Left ) );
            this.btnClearAllRange2.Location = new System.Drawing.Point( 98, 273 );
            this.btnClearAllRange2.Name = "btnClearAllRange2";
            this.btnClearAllRange2.Size = new System.Drawing.Size( 75, 25 );
            this.btnClearAllRange2.TabIndex = 3;
            this.btnClearAllRange2.Text = "&Unselect All";
            this.btnClearAllRange2.Click += new System.EventHandler( this.btnSelectAllRange2_Click );
            // 
            // btnSelectAllRange2
            // 
            this.btnSelectAllRange2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Left ) );
            this.btnSelectAllRange2.Location = new System.Drawing.Point( 13, 273 );
            this.btnSelectAllRange2.Name = "btnSelectAllRange2";
            this.btnSelectAllRange2.Size = new System.Drawing.Size( 75, 25 );
            this.btnSelectAllRange2.TabIndex = 2;
            this.btnSelectAllRange2.Text = "Select &All";
            this.btnSelectAllRange2.Click += new System.EventHandler( this.btnSelectAllRange2_Click );
            // 
            // DisplayColumnsTitlePanel
            // 
            this.DisplayColumnsTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.DisplayColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DisplayColumnsTitlePanel.Controls.Add( this.DisplayColumnsTitleImage );
            this.DisplayColumnsTitlePanel.Controls.Add( this.DisplayColumnsTitleLabel );
            this.DisplayColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DisplayColumnsTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.DisplayColumnsTitlePanel.Name = "DisplayColumnsTitlePanel";
            this.DisplayColumnsTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.DisplayColumnsTitlePanel.TabIndex = 40;
            // 
            // DisplayColumnsTitleImage
            // 
            this.DisplayColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.DisplayColumnsTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.DisplayColumnsTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.DisplayColumnsTitleImage.Name = "DisplayColumnsTitleImage";
            this.DisplayColumnsTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.DisplayColumnsTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.DisplayColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.DisplayColumnsTitleImage.TabIndex = 5;
            this.DisplayColumnsTitleImage.TabStop = false;
            // 
            // DisplayColumnsTitleLabel
            // 
            this.DisplayColumnsTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.DisplayColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.DisplayColumnsTitleLabel.Appearance.Options.UseBackColor = true;
            this.DisplayColumnsTitleLabel.Appearance.Options.UseFont = true;
            this.DisplayColumnsTitleLabel.Appearance.Options.UseTextOptions = true;
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.DisplayColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.DisplayColumnsTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.DisplayColumnsTitleLabel.Name = "DisplayColumnsTitleLabel";
            this.DisplayColumnsTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.DisplayColumnsTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.DisplayColumnsTitleLabel.TabIndex = 1;
            this.DisplayColumnsTitleLabel.Text = "Select columns that will be updated in or added to the Master Table";
            // 
            // tsResultOptions
            // 
            this.tsResultOptions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsResultOptions.Controls.Add( this.ResultOptionsMainPanel );
            this.tsResultOptions.Controls.Add( this.ResultOptionsTitlePanel );
            this.tsResultOptions.Name = "tsResultOptions";
            this.tsResultOptions.Size = new System.Drawing.Size( 427, 367 );
            this.tsResultOptions.Text = "Step 5 of 5";
            // 
            // ResultOptionsMainPanel
            // 
            this.ResultOptionsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ResultOptionsMainPanel.Controls.Add( this.labelControl7 );
            this.ResultOptionsMainPanel.Controls.Add( this.lblInsertUpdateStatusColumnRemark );
            this.ResultOptionsMainPanel.Controls.Add( this.lblOptionsOther );
            this.ResultOptionsMainPanel.Controls.Add( this.lblOptionsNONMatchingRows );
            this.ResultOptionsMainPanel.Controls.Add( this.lblOptionsMatchingRows );
            this.ResultOptionsMainPanel.Controls.Add( this.cbInsertUpdateStatusColumn );
            this.ResultOptionsMainPanel.Controls.Add( this.cbAddNewRows );
            this.ResultOptionsMainPanel.Controls.Add( this.cbClearColorOfNonUpdatedCells );
            this.ResultOptionsMainPanel.Controls.Add( this.cbUpdateWithNonEmptyValues );
            this.ResultOptionsMainPanel.Controls.Add( this.cbUpdateOnlyEmptyMasterTableValues );
            this.ResultOptionsMainPanel.Controls.Add( this.cmbUpdatedValuesColor );
            this.ResultOptionsMainPanel.Controls.Add( this.cbChangeUpdatedValuesColor );
            this.ResultOptionsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultOptionsMainPanel.Location = new System.Drawing.Point( 0, 60 );
            this.ResultOptionsMainPanel.Name = "ResultOptionsMainPanel";
            this.ResultOptionsMainPanel.Size = new System.Drawing.Size( 427, 307 );
            this.ResultOptionsMainPanel.TabIndex = 44;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl7.Location = new System.Drawing.Point( 58, 179 );
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size( 340, 26 );
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "Non-matching rows from the Lookup table will be inserted after all rows \r\nin the " +
                "appropriate columns of the Master Table.";
            // 
            // lblInsertUpdateStatusColumnRemark
            // 
            this.lblInsertUpdateStatusColumnRemark.Appearance.Options.UseTextOptions = true;
            this.lblInsertUpdateStatusColumnRemark.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblInsertUpdateStatusColumnRemark.Location = new System.Drawing.Point( 58, 260 );
            this.lblInsertUpdateStatusColumnRemark.Name = "lblInsertUpdateStatusColumnRemark";
            this.lblInsertUpdateStatusColumnRemark.Size = new System.Drawing.Size( 356, 26 );
            this.lblInsertUpdateStatusColumnRemark.TabIndex = 19;
            this.lblInsertUpdateStatusColumnRemark.Text = "A new column \"MTW Status\" will be added to the Master table that will \r\nreflect ch" +
                "anges and mark rows as: \"Updated\", \"Non-updated\", \"New row\".";
            // 
            // lblOptionsOther
            // 
            this.lblOptionsOther.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblOptionsOther.Appearance.Options.UseFont = true;
            this.lblOptionsOther.Location = new System.Drawing.Point( 18, 207 );
            this.lblOptionsOther.Name = "lblOptionsOther";
            this.lblOptionsOther.Padding = new System.Windows.Forms.Padding( 0, 17, 0, 0 );
            this.lblOptionsOther.Size = new System.Drawing.Size( 32, 30 );
            this.lblOptionsOther.TabIndex = 18;
            this.lblOptionsOther.Text = "Other";
            // 
            // lblOptionsNONMatchingRows
            // 
            this.lblOptionsNONMatchingRows.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblOptionsNONMatchingRows.Appearance.Options.UseFont = true;
            this.lblOptionsNONMatchingRows.Location = new System.Drawing.Point( 18, 103 );
            this.lblOptionsNONMatchingRows.Name = "lblOptionsNONMatchingRows";
            this.lblOptionsNONMatchingRows.Padding = new System.Windows.Forms.Padding( 0, 17, 0, 0 );
            this.lblOptionsNONMatchingRows.Size = new System.Drawing.Size( 130, 30 );
            this.lblOptionsNONMatchingRows.TabIndex = 17;
            this.lblOptionsNONMatchingRows.Text = "For NON-Matching rows";
            // 
            // lblOptionsMatchingRows
            // 
            this.lblOptionsMatchingRows.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblOptionsMatchingRows.Appearance.Options.UseFont = true;
            this.lblOptionsMatchingRows.Location = new System.Drawing.Point( 18, 2 );
            this.lblOptionsMatchingRows.Name = "lblOptionsMatchingRows";
            this.lblOptionsMatchingRows.Padding = new System.Windows.Forms.Padding( 0, 17, 0, 0 );
            this.lblOptionsMatchingRows.Size = new System.Drawing.Size( 103, 30 );
            this.lblOptionsMatchingRows.TabIndex = 16;
            this.lblOptionsMatchingRows.Text = "For Matching rows";
            // 
            // cbInsertUpdateStatusColumn
            // 
            this.cbInsertUpdateStatusColumn.Location = new System.Drawing.Point( 37, 243 );
            this.cbInsertUpdateStatusColumn.Name = "cbInsertUpdateStatusColumn";
            this.cbInsertUpdateStatusColumn.Properties.AutoWidth = true;
            this.cbInsertUpdateStatusColumn.Properties.Caption = "Add a Status column";
            this.cbInsertUpdateStatusColumn.Size = new System.Drawing.Size( 118, 18 );
            this.cbInsertUpdateStatusColumn.TabIndex = 6;
            this.cbInsertUpdateStatusColumn.CheckedChanged += new System.EventHandler( this.cbInsertUpdateStatusColumn_CheckedChanged );
            // 
            // cbAddNewRows
            // 
            this.cbAddNewRows.Location = new System.Drawing.Point( 37, 162 );
            this.cbAddNewRows.Name = "cbAddNewRows";
            this.cbAddNewRows.Properties.AutoWidth = true;
            this.cbAddNewRows.Properties.Caption = "Add non-matching rows to the end of the Master Table";
            this.cbAddNewRows.Size = new System.Drawing.Size( 283, 18 );
            this.cbAddNewRows.TabIndex = 5;
            this.cbAddNewRows.CheckedChanged += new System.EventHandler( this.cbAddNewRows_CheckedChanged );
            // 
            // cbClearColorOfNonUpdatedCells
            // 
            this.cbClearColorOfNonUpdatedCells.Location = new System.Drawing.Point( 37, 139 );
            this.cbClearColorOfNonUpdatedCells.Name = "cbClearColorOfNonUpdatedCells";
            this.cbClearColorOfNonUpdatedCells.Properties.AutoWidth = true;
            this.cbClearColorOfNonUpdatedCells.Properties.Caption = "Clear background colors of Non-updated cells";
            this.cbClearColorOfNonUpdatedCells.Size = new System.Drawing.Size( 237, 18 );
            this.cbClearColorOfNonUpdatedCells.TabIndex = 4;
            this.cbClearColorOfNonUpdatedCells.CheckedChanged += new System.EventHandler( this.cbClearColorOfNonUpdatedCells_CheckedChanged );
            // 
            // cbUpdateWithNonEmptyValues
            // 
            this.cbUpdateWithNonEmptyValues.Location = new System.Drawing.Point( 37, 82 );
            this.cbUpdateWithNonEmptyValues.Name = "cbUpdateWithNonEmptyValues";
            this.cbUpdateWithNonEmptyValues.Properties.AutoWidth = true;
            this.cbUpdateWithNonEmptyValues.Properties.Caption = "Update only if cells from Lookup Table contain data";
            this.cbUpdateWithNonEmptyValues.Size = new System.Drawing.Size( 264, 18 );
            this.cbUpdateWithNonEmptyValues.TabIndex = 3;
            this.cbUpdateWithNonEmptyValues.CheckedChanged += new System.EventHandler( this.cbUpdateWithNonEmptyValues_CheckedChanged );
            // 
            // cbUpdateOnlyEmptyMasterTableValues
            // 
            this.cbUpdateOnlyEmptyMasterTableValues.Location = new System.Drawing.Point( 37, 61 );
            this.cbUpdateOnlyEmptyMasterTableValues.Name = "cbUpdateOnlyEmptyMasterTableValues";
            this.cbUpdateOnlyEmptyMasterTableValues.Properties.AutoWidth = true;
            this.cbUpdateOnlyEmptyMasterTableValues.Properties.Caption = "Update only empty cells in Master Table";
            this.cbUpdateOnlyEmptyMasterTableValues.Size = new System.Drawing.Size( 210, 18 );
            this.cbUpdateOnlyEmptyMasterTableValues.TabIndex = 2;
            this.cbUpdateOnlyEmptyMasterTableValues.CheckedChanged += new System.EventHandler( this.cbUpdateOnlyEmptyMasterTableValues_CheckedChanged );
            // 
            // cmbUpdatedValuesColor
            // 
            this.cmbUpdatedValuesColor.AllowDrop = true;
            this.cmbUpdatedValuesColor.Location = new System.Drawing.Point( 251, 37 );
            this.cmbUpdatedValuesColor.Name = "cmbUpdatedValuesColor";
            this.cmbUpdatedValuesColor.Properties.AutoHeight = false;
            this.cmbUpdatedValuesColor.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.cmbUpdatedValuesColor.Properties.DropDownItemHeight = 20;
            this.cmbUpdatedValuesColor.Properties.Items.AddRange( new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"} );
            this.cmbUpdatedValuesColor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbUpdatedValuesColor.Size = new System.Drawing.Size( 120, 20 );
            this.cmbUpdatedValuesColor.TabIndex = 1;
            this.cmbUpdatedValuesColor.EditValueChanged += new System.EventHandler( this.cmbUpdatedValuesColor_EditValueChanged );
            this.cmbUpdatedValuesColor.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler( this.cmbUpdatedValuesColor_DrawItem );
            this.cmbUpdatedValuesColor.SelectedIndexChanged += new System.EventHandler( this.cmbUpdatedValuesColor_SelectedIndexChanged );
            this.cmbUpdatedValuesColor.QueryPopUp += new System.ComponentModel.CancelEventHandler( this.cmbUpdatedValuesColor_QueryPopUp );
            this.cmbUpdatedValuesColor.Popup += new System.EventHandler( this.cmbUpdatedValuesColor_Popup );
            // 
            // cbChangeUpdatedValuesColor
            // 
            this.cbChangeUpdatedValuesColor.Location = new System.Drawing.Point( 37, 38 );
            this.cbChangeUpdatedValuesColor.Name = "cbChangeUpdatedValuesColor";
            this.cbChangeUpdatedValuesColor.Properties.AutoWidth = true;
            this.cbChangeUpdatedValuesColor.Properties.Caption = "Set background color of Updated cells:";
            this.cbChangeUpdatedValuesColor.Size = new System.Drawing.Size( 205, 18 );
            this.cbChangeUpdatedValuesColor.TabIndex = 0;
            this.cbChangeUpdatedValuesColor.CheckedChanged += new System.EventHandler( this.cbChangeUpdatedValuesColor_CheckedChanged );
            // 
            // ResultOptionsTitlePanel
            // 
            this.ResultOptionsTitlePanel.BackgroundImage = global::AddIns.Templates.Properties.Resources.wizard_header_bg;
            this.ResultOptionsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ResultOptionsTitlePanel.Controls.Add( this.ResultOptionsTitleImage );
            this.ResultOptionsTitlePanel.Controls.Add( this.ResultOptionsTitleLabel );
            this.ResultOptionsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ResultOptionsTitlePanel.Location = new System.Drawing.Point( 0, 0 );
            this.ResultOptionsTitlePanel.Name = "ResultOptionsTitlePanel";
            this.ResultOptionsTitlePanel.Size = new System.Drawing.Size( 427, 60 );
            this.ResultOptionsTitlePanel.TabIndex = 20;
            // 
            // ResultOptionsTitleImage
            // 
            this.ResultOptionsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.ResultOptionsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.ResultOptionsTitleImage.Location = new System.Drawing.Point( 367, 0 );
            this.ResultOptionsTitleImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.ResultOptionsTitleImage.Name = "ResultOptionsTitleImage";
            this.ResultOptionsTitleImage.Padding = new System.Windows.Forms.Padding( 15, 0, 15, 0 );
            this.ResultOptionsTitleImage.Size = new System.Drawing.Size( 60, 60 );
            this.ResultOptionsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ResultOptionsTitleImage.TabIndex = 5;
            this.ResultOptionsTitleImage.TabStop = false;
            // 
            // ResultOptionsTitleLabel
            // 
            this.ResultOptionsTitleLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.ResultOptionsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ResultOptionsTitleLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F );
            this.ResultOptionsTitleLabel.Appearance.Options.UseBackColor = true;
            this.ResultOptionsTitleLabel.Appearance.Options.UseFont = true;
            this.ResultOptionsTitleLabel.Appearance.Options.UseTextOptions = true;
            this.ResultOptionsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.ResultOptionsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ResultOptionsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ResultOptionsTitleLabel.Location = new System.Drawing.Point( 0, 0 );
            this.ResultOptionsTitleLabel.Name = "ResultOptionsTitleLabel";
            this.ResultOptionsTitleLabel.Padding = new System.Windows.Forms.Padding( 15, 10, 0, 0 );
            this.ResultOptionsTitleLabel.Size = new System.Drawing.Size( 367, 60 );
            this.ResultOptionsTitleLabel.TabIndex = 1;
            this.ResultOptionsTitleLabel.Text = "Choose additional options that will be applied to the Master Table";
            // 
            // tsFinish
            // 
            this.tsFinish.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
            this.tsFinish.Appearance.PageClient.Options.UseBackColor = true;
            this.tsFinish.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tsFinish.Controls.Add( this.pnlFinish );
            this.tsFinish.Name = "tsFinish";
            this.tsFinish.Size = new System.Drawing.Size( 427, 367 );
            this.tsFinish.Text = "Finish";
            // 
            // pnlFinish
            // 
            this.pnlFinish.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlFinish.Controls.Add( this.pnlActionProgress );
            this.pnlFinish.Controls.Add( this.gbCurrentSettings );
            this.pnlFinish.Controls.Add( this.lblFinishMessage );
            this.pnlFinish.Controls.Add( this.lblFinishHeader );
            this.pnlFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFinish.Location = new System.Drawing.Point( 0, 0 );
            this.pnlFinish.Name = "pnlFinish";
            this.pnlFinish.Size = new System.Drawing.Size( 427, 367 );
            this.pnlFinish.TabIndex = 2;
            // 
            // pnlActionProgress
            // 
            this.pnlActionProgress.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.pnlActionProgress.Controls.Add( this.lblRowsCount );
            this.pnlActionProgress.Controls.Add( this.lblRowsCountLabel );
            this.pnlActionProgress.Controls.Add( this.pbSearch );
            this.pnlActionProgress.Location = new System.Drawing.Point( 16, 59 );
            this.pnlActionProgress.Name = "pnlActionProgress";
            this.pnlActionProgress.Size = new System.Drawing.Size( 396, 65 );
            this.pnlActionProgress.TabIndex = 4;
            // 
            // lblRowsCount
            // 
            this.lblRowsCount.Appearance.Options.UseTextOptions = true;
            this.lblRowsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRowsCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRowsCount.Location = new System.Drawing.Point( 98, 36 );
            this.lblRowsCount.Name = "lblRowsCount";
            this.lblRowsCount.Size = new System.Drawing.Size( 53, 13 );
            this.lblRowsCount.TabIndex = 16;
            this.lblRowsCount.Text = "0";
            // 
            // lblRowsCountLabel
            // 
            this.lblRowsCountLabel.Location = new System.Drawing.Point( 10, 38 );
            this.lblRowsCountLabel.Name = "lblRowsCountLabel";
            this.lblRowsCountLabel.Size = new System.Drawing.Size( 82, 13 );
            this.lblRowsCountLabel.TabIndex = 15;
            this.lblRowsCountLabel.Text = "Rows processed:";
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.pbSearch.Location = new System.Drawing.Point( 10, 12 );
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pbSearch.Properties.Appearance.Options.UseBackColor = true;
            this.pbSearch.Size = new System.Drawing.Size( 376, 18 );
            this.pbSearch.TabIndex = 14;
            // 
            // gbCurrentSettings
            // 
            this.gbCurrentSettings.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.gbCurrentSettings.Controls.Add( this.labelControl34 );
            this.gbCurrentSettings.Controls.Add( this.lblSingleRangeKeyColumns );
            this.gbCurrentSettings.Location = new System.Drawing.Point( 16, 135 );
            this.gbCurrentSettings.Margin = new System.Windows.Forms.Padding( 0 );
            this.gbCurrentSettings.Name = "gbCurrentSettings";
            this.gbCurrentSettings.Size = new System.Drawing.Size( 396, 211 );
            this.gbCurrentSettings.TabIndex = 3;
            this.gbCurrentSettings.Text = "Your current settings";
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point( 8, 26 );
            this.labelControl34.Margin = new System.Windows.Forms.Padding( 0 );
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size( 94, 13 );
            this.labelControl34.TabIndex = 2;
            this.labelControl34.Text = "Compared columns:";
            // 
            // lblSingleRangeKeyColumns
            // 
            this.lblSingleRangeKeyColumns.Appearance.Options.UseTextOptions = true;
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSingleRangeKeyColumns.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSingleRangeKeyColumns.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSingleRangeKeyColumns.Location = new System.Drawing.Point( 8, 42 );
            this.lblSingleRangeKeyColumns.Name = "lblSingleRangeKeyColumns";
            this.lblSingleRangeKeyColumns.Size = new System.Drawing.Size( 378, 165 );
            this.lblSingleRangeKeyColumns.TabIndex = 1;
            this.lblSingleRangeKeyColumns.Text = "  Key column 1 \r\n  Key column 2 \r\n  Key column 3 \r\n  Key column 4 \r\n  Key col" +
                "umn 5\r\n  Key column 6\r\n  Key column 7\r\n  Key column 8\r\n  Key column 9\r\n  Key " +
                "column 10\r\n  .....\r\nTOTAL - 6 Columns";
            // 
            // lblFinishMessage
            // 
            this.lblFinishMessage.Location = new System.Drawing.Point( 16, 42 );
            this.lblFinishMessage.Name = "lblFinishMessage";
            this.lblFinishMessage.Size = new System.Drawing.Size( 216, 13 );
            this.lblFinishMessage.TabIndex = 1;
            this.lblFinishMessage.Text = "To start search and processing, click \"Finish\".";
            // 
            // lblFinishHeader
            // 
            this.lblFinishHeader.Appearance.Font = new System.Drawing.Font( "Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.lblFinishHeader.Appearance.Options.UseFont = true;
            this.lblFinishHeader.Location = new System.Drawing.Point( 16, 16 );
            this.lblFinishHeader.Name = "lblFinishHeader";
            this.lblFinishHeader.Size = new System.Drawing.Size( 160, 19 );
            this.lblFinishHeader.TabIndex = 0;
            this.lblFinishHeader.Text = "The wizard is ready";
            // 
            // pnlCommand
            // 
            this.pnlCommand.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommand.Appearance.Options.UseBackColor = true;
            this.pnlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCommand.Controls.Add( this.footerBarDockControl );
            this.pnlCommand.Controls.Add( this.btnBack );
            this.pnlCommand.Controls.Add( this.btnStop );
            this.pnlCommand.Controls.Add( this.btnCancel );
            this.pnlCommand.Controls.Add( this.btnNext );
            this.pnlCommand.Controls.Add( this.btnFinish );
            this.pnlCommand.Controls.Add( this.barDockControlLeft );
            this.pnlCommand.Controls.Add( this.barDockControlRight );
            this.pnlCommand.Controls.Add( this.barDockControlBottom );
            this.pnlCommand.Controls.Add( this.barDockControlTop );
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point( 0, 377 );
            this.pnlCommand.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlCommand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlCommand.Margin = new System.Windows.Forms.Padding( 0 );
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size( 594, 45 );
            this.pnlCommand.TabIndex = 1;
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.Location = new System.Drawing.Point( 12, 9 );
            this.footerBarDockControl.MinimumSize = new System.Drawing.Size( 133, 26 );
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new System.Drawing.Size( 133, 26 );
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point( 352, 10 );
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size( 75, 25 );
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler( this.btnBack_Click );
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.btnStop.Location = new System.Drawing.Point( 513, 10 );
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size( 75, 25 );
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler( this.btnStop_Click );
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 514, 10 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 75, 25 );
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.btnNext.Enabled = false;
            this.btnNext.Location = new System.Drawing.Point( 428, 10 );
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size( 75, 25 );
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler( this.btnNext_Click );
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) 
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.btnFinish.Location = new System.Drawing.Point( 428, 10 );
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size( 75, 25 );
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler( this.btnFinish_Click );
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Options.UseImage = true;
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange( new DevExpress.XtraBars.Bar[] {
            this.bar1} );
            this.addinBarManager.DockControls.Add( this.barDockControlTop );
            this.addinBarManager.DockControls.Add( this.barDockControlBottom );
            this.addinBarManager.DockControls.Add( this.barDockControlLeft );
            this.addinBarManager.DockControls.Add( this.barDockControlRight );
            this.addinBarManager.DockControls.Add( this.footerBarDockControl );
            this.addinBarManager.Form = this.pnlCommand;
            this.addinBarManager.Items.AddRange( new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg} );
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point( 348, 348 );
            this.bar1.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)} );
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = global::AddIns.Templates.Properties.Resources.ico_about;
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.btnAbout_ItemClick );
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = global::AddIns.Templates.Properties.Resources.ico_help;
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.btnHelp_ItemClick );
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = global::AddIns.Templates.Properties.Resources.ico_support;
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.btnSupport_ItemClick );
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = global::AddIns.Templates.Properties.Resources.ico_options;
            this.btnOptions.Hint = "Change the add-in\'s settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = global::AddIns.Templates.Properties.Resources.key;
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.btnReg_ItemClick );
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // AddinNameLabel
            // 
            this.AddinNameLabel.Appearance.Font = new System.Drawing.Font( "Tahoma", 9F );
            this.AddinNameLabel.Appearance.ForeColor = System.Drawing.Color.White;
            this.AddinNameLabel.Appearance.Options.UseFont = true;
            this.AddinNameLabel.Appearance.Options.UseForeColor = true;
            this.AddinNameLabel.Appearance.Options.UseTextOptions = true;
            this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AddinNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.AddinNameLabel.Location = new System.Drawing.Point( 15, 19 );
            this.AddinNameLabel.Name = "AddinNameLabel";
            this.AddinNameLabel.Size = new System.Drawing.Size( 139, 40 );
            this.AddinNameLabel.TabIndex = 3;
            this.AddinNameLabel.Text = "Merge Tables Wizard\r\nfor Microsoft Excel";
            // 
            // StepNamesPanel
            // 
            this.StepNamesPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.StepNamesPanel.Appearance.Options.UseBackColor = true;
            this.StepNamesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.StepNamesPanel.Controls.Add( this.FinishStepLabel );
            this.StepNamesPanel.Controls.Add( this.ResultOptionsStepLabel );
            this.StepNamesPanel.Controls.Add( this.DisplayColumnsStepLabel );
            this.StepNamesPanel.Controls.Add( this.KeyColumnsStepLabel );
            this.StepNamesPanel.Controls.Add( this.SelectSecondRangeStepLabel );
            this.StepNamesPanel.Controls.Add( this.SelectFirstRangeStepLabel );
            this.StepNamesPanel.Controls.Add( this.WelcomeStepLabel );
            this.StepNamesPanel.Controls.Add( this.CurrentStepIndicatorImagePanel );
            this.StepNamesPanel.Location = new System.Drawing.Point( 15, 65 );
            this.StepNamesPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.StepNamesPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.StepNamesPanel.Name = "StepNamesPanel";
            this.StepNamesPanel.Size = new System.Drawing.Size( 143, 216 );
            this.StepNamesPanel.TabIndex = 16;
            // 
            // FinishStepLabel
            // 
            this.FinishStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.FinishStepLabel.Appearance.Options.UseForeColor = true;
            this.FinishStepLabel.Appearance.Options.UseTextOptions = true;
            this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.FinishStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.FinishStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FinishStepLabel.Location = new System.Drawing.Point( 12, 180 );
            this.FinishStepLabel.Name = "FinishStepLabel";
            this.FinishStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.FinishStepLabel.TabIndex = 13;
            this.FinishStepLabel.Text = "Processing";
            // 
            // ResultOptionsStepLabel
            // 
            this.ResultOptionsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.ResultOptionsStepLabel.Appearance.Options.UseForeColor = true;
            this.ResultOptionsStepLabel.Appearance.Options.UseTextOptions = true;
            this.ResultOptionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ResultOptionsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ResultOptionsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ResultOptionsStepLabel.Location = new System.Drawing.Point( 12, 150 );
            this.ResultOptionsStepLabel.Name = "ResultOptionsStepLabel";
            this.ResultOptionsStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.ResultOptionsStepLabel.TabIndex = 12;
            this.ResultOptionsStepLabel.Text = "Additional options";
            // 
            // DisplayColumnsStepLabel
            // 
            this.DisplayColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.DisplayColumnsStepLabel.Appearance.Options.UseForeColor = true;
            this.DisplayColumnsStepLabel.Appearance.Options.UseTextOptions = true;
            this.DisplayColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.DisplayColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.DisplayColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DisplayColumnsStepLabel.Location = new System.Drawing.Point( 12, 120 );
            this.DisplayColumnsStepLabel.Name = "DisplayColumnsStepLabel";
            this.DisplayColumnsStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.DisplayColumnsStepLabel.TabIndex = 11;
            this.DisplayColumnsStepLabel.Text = "Choose action";
            // 
            // KeyColumnsStepLabel
            // 
            this.KeyColumnsStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.KeyColumnsStepLabel.Appearance.Options.UseForeColor = true;
            this.KeyColumnsStepLabel.Appearance.Options.UseTextOptions = true;
            this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.KeyColumnsStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.KeyColumnsStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyColumnsStepLabel.Location = new System.Drawing.Point( 12, 90 );
            this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
            this.KeyColumnsStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.KeyColumnsStepLabel.TabIndex = 10;
            this.KeyColumnsStepLabel.Text = "Select matching columns ";
            // 
            // SelectSecondRangeStepLabel
            // 
            this.SelectSecondRangeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.SelectSecondRangeStepLabel.Appearance.Options.UseForeColor = true;
            this.SelectSecondRangeStepLabel.Appearance.Options.UseTextOptions = true;
            this.SelectSecondRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectSecondRangeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectSecondRangeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectSecondRangeStepLabel.Location = new System.Drawing.Point( 12, 60 );
            this.SelectSecondRangeStepLabel.Name = "SelectSecondRangeStepLabel";
            this.SelectSecondRangeStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.SelectSecondRangeStepLabel.TabIndex = 9;
            this.SelectSecondRangeStepLabel.Text = "Select Lookup table";
            // 
            // SelectFirstRangeStepLabel
            // 
            this.SelectFirstRangeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.SelectFirstRangeStepLabel.Appearance.Options.UseForeColor = true;
            this.SelectFirstRangeStepLabel.Appearance.Options.UseTextOptions = true;
            this.SelectFirstRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectFirstRangeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectFirstRangeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectFirstRangeStepLabel.Location = new System.Drawing.Point( 12, 30 );
            this.SelectFirstRangeStepLabel.Name = "SelectFirstRangeStepLabel";
            this.SelectFirstRangeStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.SelectFirstRangeStepLabel.TabIndex = 8;
            this.SelectFirstRangeStepLabel.Text = "Select Master table";
            // 
            // WelcomeStepLabel
            // 
            this.WelcomeStepLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 239 ) ) ) ), ( (int)( ( (byte)( 243 ) ) ) ) );
            this.WelcomeStepLabel.Appearance.Options.UseForeColor = true;
            this.WelcomeStepLabel.Appearance.Options.UseTextOptions = true;
            this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.WelcomeStepLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.WelcomeStepLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WelcomeStepLabel.Location = new System.Drawing.Point( 12, 0 );
            this.WelcomeStepLabel.Name = "WelcomeStepLabel";
            this.WelcomeStepLabel.Size = new System.Drawing.Size( 131, 30 );
            this.WelcomeStepLabel.TabIndex = 7;
            this.WelcomeStepLabel.Text = "Welcome";
            // 
            // CurrentStepIndicatorImagePanel
            // 
            this.CurrentStepIndicatorImagePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
            this.CurrentStepIndicatorImagePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CurrentStepIndicatorImagePanel.Controls.Add( this.CurrentStepIndicatorImage );
            this.CurrentStepIndicatorImagePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.CurrentStepIndicatorImagePanel.Location = new System.Drawing.Point( 0, 0 );
            this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
            this.CurrentStepIndicatorImagePanel.Size = new System.Drawing.Size( 12, 216 );
            this.CurrentStepIndicatorImagePanel.TabIndex = 0;
            // 
            // CurrentStepIndicatorImage
            // 
            this.CurrentStepIndicatorImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CurrentStepIndicatorImage.Image = global::AddIns.Templates.Properties.Resources.wizard_step_arrow;
            this.CurrentStepIndicatorImage.Location = new System.Drawing.Point( 0, 5 );
            this.CurrentStepIndicatorImage.Margin = new System.Windows.Forms.Padding( 0 );
            this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
            this.CurrentStepIndicatorImage.Size = new System.Drawing.Size( 10, 30 );
            this.CurrentStepIndicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.CurrentStepIndicatorImage.TabIndex = 6;
            this.CurrentStepIndicatorImage.TabStop = false;
            // 
            // FacebookLikeUsBanner
            // 
            this.FacebookLikeUsBanner.BackColor = System.Drawing.Color.IndianRed;
            this.FacebookLikeUsBanner.BannerPicture = null;
            this.FacebookLikeUsBanner.BannerPictureLayout = System.Windows.Forms.ImageLayout.Center;
            this.FacebookLikeUsBanner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FacebookLikeUsBanner.GotoFacebook = "http://www.facebook.com/mergetools";
            this.FacebookLikeUsBanner.Location = new System.Drawing.Point( 15, 282 );
            this.FacebookLikeUsBanner.Name = "FacebookLikeUsBanner";
            this.FacebookLikeUsBanner.Padding = new System.Windows.Forms.Padding( 0, 3, 0, 0 );
            this.FacebookLikeUsBanner.Size = new System.Drawing.Size( 132, 95 );
            this.FacebookLikeUsBanner.TabIndex = 17;
            this.FacebookLikeUsBanner.Visible = false;
            // 
            // mtwWizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
            this.BackgroundImageStore = global::AddIns.Templates.Properties.Resources.Ixnenex_Blue1_wizard_big_bg;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 594, 422 );
            this.Controls.Add( this.FacebookLikeUsBanner );
            this.Controls.Add( this.StepNamesPanel );
            this.Controls.Add( this.AddinNameLabel );
            this.Controls.Add( this.pnlCommand );
            this.Controls.Add( this.pcMain );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 494, 379 );
            this.Name = "mtwWizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Merge Tables Wizard for Microsoft Excel";
            this.Load += new System.EventHandler( this.mtwWizard_Load );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.mtwWizard_FormClosing );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.mtwWizard_KeyDown );
            ( (System.ComponentModel.ISupportInitialize)( this.pcMain ) ).EndInit( );
            this.pcMain.ResumeLayout( false );
            this.tsWelcome.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.WelcomeMainPanel ) ).EndInit( );
            this.WelcomeMainPanel.ResumeLayout( false );
            this.WelcomeMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlTrialInfo ) ).EndInit( );
            this.pnlTrialInfo.ResumeLayout( false );
            this.pnlTrialInfo.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlRegistrationInfo ) ).EndInit( );
            this.pnlRegistrationInfo.ResumeLayout( false );
            this.pnlRegistrationInfo.PerformLayout( );
            this.WelcomeTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.WelcomeTitleImage ) ).EndInit( );
            this.tsSelectFirstRange.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectFirstRangeMainPanel ) ).EndInit( );
            this.SelectFirstRangeMainPanel.ResumeLayout( false );
            this.SelectFirstRangeMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.AutoSelectTableTipPanel ) ).EndInit( );
            this.AutoSelectTableTipPanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.AutoSelectTableTipImage ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.edFirstRange.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.ProcessFilteredOnlyPanel ) ).EndInit( );
            this.ProcessFilteredOnlyPanel.ResumeLayout( false );
            this.SelectFirstRangeTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectFirstRangeTitleImage ) ).EndInit( );
            this.tsSelectSecondRange.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectSecondRangeMainPanel ) ).EndInit( );
            this.SelectSecondRangeMainPanel.ResumeLayout( false );
            this.SelectSecondRangeMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.trSecondRange ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.edSecondRange.Properties ) ).EndInit( );
            this.SelectSecondRangeTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.SelectSecondRangeTitleImage ) ).EndInit( );
            this.tsKeyColumns.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsMainPanel ) ).EndInit( );
            this.KeyColumnsMainPanel.ResumeLayout( false );
            this.KeyColumnsMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbSecondRangeHasHeader.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbIgnoreExtraSpaces.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbFirstRangeHasHeader.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsTablePanel ) ).EndInit( );
            this.KeyColumnsTablePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.tblKeyColumns ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemCheckEdit2 ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.secondRangeColumnsComboBox ) ).EndInit( );
            this.KeyColumnsTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.KeyColumnsTitleImage ) ).EndInit( );
            this.tsDisplayColumns.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsMainPanel ) ).EndInit( );
            this.DisplayColumnsMainPanel.ResumeLayout( false );
            this.DisplayColumnsMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsTablePanel ) ).EndInit( );
            this.DisplayColumnsTablePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.tblDisplayColumnsRange2 ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemCheckEdit1 ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.ActionTypeRepositoryItemComboBox ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.firstRangeRepositoryItemComboBox ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.DisabledRepositoryItemComboBox ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cmbShowRowsByType.Properties ) ).EndInit( );
            this.DisplayColumnsTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.DisplayColumnsTitleImage ) ).EndInit( );
            this.tsResultOptions.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.ResultOptionsMainPanel ) ).EndInit( );
            this.ResultOptionsMainPanel.ResumeLayout( false );
            this.ResultOptionsMainPanel.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbInsertUpdateStatusColumn.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbAddNewRows.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbClearColorOfNonUpdatedCells.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbUpdateWithNonEmptyValues.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbUpdateOnlyEmptyMasterTableValues.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cmbUpdatedValuesColor.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.cbChangeUpdatedValuesColor.Properties ) ).EndInit( );
            this.ResultOptionsTitlePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.ResultOptionsTitleImage ) ).EndInit( );
            this.tsFinish.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlFinish ) ).EndInit( );
            this.pnlFinish.ResumeLayout( false );
            this.pnlFinish.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlActionProgress ) ).EndInit( );
            this.pnlActionProgress.ResumeLayout( false );
            this.pnlActionProgress.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pbSearch.Properties ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.gbCurrentSettings ) ).EndInit( );
            this.gbCurrentSettings.ResumeLayout( false );
            this.gbCurrentSettings.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.pnlCommand ) ).EndInit( );
            this.pnlCommand.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.addinBarManager ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.StepNamesPanel ) ).EndInit( );
            this.StepNamesPanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.CurrentStepIndicatorImagePanel ) ).EndInit( );
            this.CurrentStepIndicatorImagePanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.CurrentStepIndicatorImage ) ).EndInit( );
            this.ResumeLayout( false );

        }
	}
}
