using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using AddinExpress.AddIns.XLMergeTables.Actions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.XLMergeTables.Forms
{
    // The wizard's designer piece: the fields InitializeComponent (mtwWizard.cs) fills, and the state the other pieces share.
    internal partial class mtwWizard
    {
        /// <summary>
        /// At most this many key columns are listed on the Finish page.
        /// </summary>
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 12;
        /// <summary>The one wizard open at a time (see Execute).</summary>
        private static mtwWizard activeForm;

        /// <summary>
        /// Built once in the constructor and handed to ActionProcess. It is readonly, so it is
        /// never replaced.
        /// </summary>
        internal readonly AppOptions Options;
        /// <summary>
        /// Created in the constructor, which also wires its source and run events. It is readonly,
        /// so those subscriptions stay on this one instance.
        /// </summary>
        internal readonly ActionProcess ActionProcess;
        /// <summary>
        /// Taken from the global look and feel in the constructor.
        /// </summary>
        private Skin currentSkin;
        /// <summary>
        /// Keys are the seven wizard pages, each mapped to its step label. It is filled in the
        /// constructor after InitializeComponent has created both.
        /// </summary>
        private readonly Dictionary<XtraTabPage, Control> arrTabPageLabels;
        /// <summary>
        /// After ConnectButtonHandlers each field holds exactly one copy of its handler, and after
        /// DisconnectButtonHandlers it holds none.
        /// </summary>
        private EventHandler btnNextClickHandler, btnBackClickHandler, btnFinishClickHandler;

        /// <summary>
        /// Designer container. It is null when no component needing it was added, hence the null
        /// check in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AddinExpress.AddIns.Templates.bnrFacebook FacebookLikeUsBanner;
        private Bar bar1;
        private BarButtonItem btnAbout, btnHelp, btnSupport, btnOptions, btnReg, barButtonItem5;
        private BarDockControl barDockControlLeft, barDockControlRight, barDockControlBottom, barDockControlTop;
        private BarManager addinBarManager;
        private StandaloneBarDockControl footerBarDockControl;
        private ButtonEdit edFirstRange, edSecondRange;
        private CheckEdit cbSecondRangeHasHeader, cbIgnoreExtraSpaces, cbFirstRangeHasHeader, cbInsertUpdateStatusColumn, cbAddNewRows, cbClearColorOfNonUpdatedCells, cbUpdateWithNonEmptyValues, cbUpdateOnlyEmptyMasterTableValues, cbChangeUpdatedValuesColor;
        private TreeListColumn sheetsTreeColumn, colCheckboxColumnCTR, colFirstRangeColumnCTR, colFirstRangeRowContentCTR, colSecondRangeColumnCTR, colActionChecked, colActionLookupColumn, colActionActionType, colActionMasterColumn;
        private ComboBoxEdit cmbShowRowsByType, cmbUpdatedValuesColor;
        private GroupControl ProcessFilteredOnlyPanel, gbCurrentSettings;
        private ImageList imlWorksheetsTree16x16;
        private LabelControl lblVersion, labelControl21, labelControl20, labelControl19, lblCopyright, labelControl17, lblClickNextButton, lblTrialInfo, lblRegInfo4, labelControl36, lblRegInfo2, labelControl33, WelcomeTitleLabel, AutoSelectTableTipLabel, lblSelectDataRange, labelControl1, SelectFirstRangeTitleLabel, labelControl24, SelectSecondRangeTitleLabel, lblRange1SelectedColumnsCount, labelControl29, lblRange1TotalColumnsCount, labelControl30, KeyColumnsTitleLabel, labelControl6, lblRange2AddedColumnsCount, labelControl5, lblRange2UpdatedColumnsCount, labelControl27, lblRange2TotalColumnsCount, labelControl28, DisplayColumnsTitleLabel, labelControl7, lblInsertUpdateStatusColumnRemark, lblOptionsOther, lblOptionsNONMatchingRows, lblOptionsMatchingRows, ResultOptionsTitleLabel, lblRowsCount, lblRowsCountLabel, labelControl34, lblSingleRangeKeyColumns, lblFinishMessage, lblFinishHeader, AddinNameLabel, FinishStepLabel, ResultOptionsStepLabel, DisplayColumnsStepLabel, KeyColumnsStepLabel, SelectSecondRangeStepLabel, SelectFirstRangeStepLabel, WelcomeStepLabel;
        private LinkLabel lblSupportPage, lblHomePage;
        private Panel WelcomeTitlePanel, SelectFirstRangeTitlePanel, SelectSecondRangeTitlePanel, KeyColumnsTitlePanel, DisplayColumnsTitlePanel, ResultOptionsTitlePanel;
        private PanelControl WelcomeMainPanel, pnlTrialInfo, pnlRegistrationInfo, SelectFirstRangeMainPanel, AutoSelectTableTipPanel, SelectSecondRangeMainPanel, KeyColumnsMainPanel, KeyColumnsTablePanel, DisplayColumnsMainPanel, DisplayColumnsTablePanel, ResultOptionsMainPanel, pnlFinish, pnlActionProgress, pnlCommand, StepNamesPanel, CurrentStepIndicatorImagePanel;
        private PictureBox WelcomeTitleImage, AutoSelectTableTipImage, SelectFirstRangeTitleImage, SelectSecondRangeTitleImage, KeyColumnsTitleImage, DisplayColumnsTitleImage, ResultOptionsTitleImage, CurrentStepIndicatorImage;
        private ProgressBarControl pbSearch;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2, repositoryItemCheckEdit1;
        private RepositoryItemComboBox secondRangeColumnsComboBox, ActionTypeRepositoryItemComboBox, firstRangeRepositoryItemComboBox, DisabledRepositoryItemComboBox;
        private SimpleButton btnEnterCode, btnBuyNow, btnUnselectAllKeyColumns, btnClearAllRange2, btnSelectAllRange2, btnBack, btnStop, btnCancel, btnNext, btnFinish;
        private TreeList trSecondRange, tblKeyColumns, tblDisplayColumnsRange2;
        private XtraTabControl pcMain;
        private XtraTabPage tsWelcome, tsSelectFirstRange, tsSelectSecondRange, tsKeyColumns, tsDisplayColumns, tsResultOptions, tsFinish;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on the explicit dispose path, never from a
            // finalizer.
            if (disposing && components != null)
                components.Dispose();
            // The base form is disposed in both paths.
            base.Dispose(disposing);
        }
    }
}
