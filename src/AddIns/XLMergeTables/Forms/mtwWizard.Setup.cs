/*
 * Sets up and drives a Windows Forms wizard that merges two Excel ranges, with one page per step.
 * The constructor applies skin images, pairs each tab page with its step label, and creates an
 * ActionProcess with first and second range sources before reading registration state and the open
 * workbooks. The key-column grid pairs first-range columns with second-range columns, and its
 * validation rebuilds the KeyColumns lists on both sources. The display-column grid gives each
 * second-range column an "update" or "add" action, and its validation fills UpdatedColumns and
 * InsertedRange2Columns. Processdata then opens the finish page, checks the licence or trial,
 * saves the options and runs the ActionProcess.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.XLMergeTables.Classes;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using Microsoft.Win32;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Reflection;
using AddinExpress.AddIns.XLMergeTables.Actions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraTab;
using AddinExpress.AddIns.XLMergeTables.Forms;

namespace AddinExpress.AddIns.XLMergeTables.Forms
{
    #region mtwWizard
    internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm
    {
        #region Variables
        // Cell's background pattern colors.
        private readonly List<Color> arrCellPatternColors = new List<Color>();
        // Disabled cells text color
        private readonly Color disabledCellTextForeColor = Color.FromArgb(135, 135, 135);
        // Selected and disabled cells text color
        private readonly Color disabledSelectedCellTextForeColor = Color.FromArgb(185, 193, 202);
        #endregion

        

        #region Constructor
        internal mtwWizard(AdxThreadInfo threadInfo)
        {
            // Registers the assembly that contains IxnenexSP with the skin manager before any
            // designer control is created.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(IxnenexSP).Assembly);
            InitializeComponent();
            this.InitializeImages();
            // currentSkin is read once here, from the default look and feel. The StyleChanged
            // handler below only reapplies images and does not refresh this field.
            this.currentSkin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            this.ApplyDefaultSkinStyle();
            // The form subscribes to the global default look and feel, so a skin change made
            // anywhere reloads this form's background and banner images.
            UserLookAndFeel.Default.StyleChanged += new System.EventHandler(this.DefaultLookAndFeel_StyleChanged);
            
            // Pairs each wizard page with the label control for its step in the side list. Pages
            // that are not in this map have no step label.
            arrTabPageLabels = new Dictionary<XtraTabPage, Control>
            {
				{tsWelcome, this.WelcomeStepLabel},
                {tsSelectFirstRange, this.SelectFirstRangeStepLabel},
                {tsSelectSecondRange, this.SelectSecondRangeStepLabel},
                {tsKeyColumns, this.KeyColumnsStepLabel},
                {tsDisplayColumns, this.DisplayColumnsStepLabel},
                {tsResultOptions, this.ResultOptionsStepLabel},
                {tsFinish, this.FinishStepLabel}
            };

            Options = new AppOptions();

            // ActionProcess is built from the same Options instance that Processdata saves. It
            // must exist before InitializeUserObjetcs runs, because that method sets FirstSource
            // and SecondSource sheets and ranges.
            ActionProcess = new ActionProcess(Options);
            // Progress reported during the run is passed to the pbSearch progress bar through the
            // adapter.
            ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
            ActionProcess.FirstSource.AfterFillColumnNames += SourceCTR_AfterFillColumnNames;
            ActionProcess.SecondSource.AfterFillColumnNames += SecondSourceCTR_AfterFillColumnNames;

            ActionProcess.BeforeStart += ActionProcess_BeforeStart;
            ActionProcess.AfterFinish += ActionProcess_AfterFinish;
            ActionProcess.ProcessRows += ActionProcess_ProcessRows;

            // Runs last, after every ActionProcess handler is attached.
            InitializeUserObjetcs(threadInfo);
        }

        /// <summary>
        /// Copies the welcome page's title image to the other title images, so the designer holds
        /// the picture only once. The finish page's title image is not set here.
        /// </summary>
        private void InitializeImages()
        {
            this.SelectSecondRangeTitleImage.Image = this.WelcomeTitleImage.Image;
            this.SelectFirstRangeTitleImage.Image = this.WelcomeTitleImage.Image;
            this.ResultOptionsTitleImage.Image = this.WelcomeTitleImage.Image;
            this.KeyColumnsTitleImage.Image = this.WelcomeTitleImage.Image;
            this.DisplayColumnsTitleImage.Image = this.WelcomeTitleImage.Image;
        }

        /// <summary>
        /// Builds resource keys from the current skin name. For example, a skin named "X" loads the
        /// background "X_wizard_big_bg". ResourceManager.GetObject returns null for a key it does
        /// not have, so a skin without a matching bitmap clears BackgroundImage.
        /// </summary>
        private void ApplyDefaultSkinStyle()
        {
            string skinName = UserLookAndFeel.Default.SkinName;
            string backgroundImageResourceKey = string.Format("{0}_{1}", skinName, "wizard_big_bg");
            Bitmap bigBackgroundImage = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(backgroundImageResourceKey, global::AddIns.Templates.Properties.Resources.Culture);
            this.BackgroundImage = bigBackgroundImage;


            // Uses the blue banner by default. The gray banner is used only for the two skins
            // named in the condition below.
            string bannerImageResourceKey = string.Format("{0}_{1}", "Ixnenex_Blue1", "WizardBanner");
            if (skinName == "Ixnenex_Gray1" || skinName == "Ixnenex_Black1")
            {
                bannerImageResourceKey = string.Format("{0}_{1}", "Ixnenex_Gray1", "WizardBanner");
            }
            Bitmap bannerImage = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(bannerImageResourceKey, global::AddIns.Templates.Properties.Resources.Culture);
            this.FacebookLikeUsBanner.BannerPicture = bannerImage;
        }

        private void DefaultLookAndFeel_StyleChanged(object sender, System.EventArgs e)
        {
            this.ApplyDefaultSkinStyle();
        }

        /// <summary>
        /// Shows the welcome page first. If the thread info reports both registered and activated,
        /// it skips straight to first-range selection. It then builds the lookup-workbook tree and
        /// restores any second range kept in TemporaryOptions.
        /// </summary>
        private void InitializeUserObjetcs(AdxThreadInfo threadInfo)
        {
            bool addInRegistered = false;

            this.pcMain.ShowTabHeader = DefaultBoolean.False;
            pcMain.SelectedTabPage = tsWelcome;
            RefreshButtons();
            // lblCopyright.Text is used as a format string with the current year in placeholder
            // {0}. After this replacement the placeholder is gone, so formatting it a second time
            // would change nothing.
            lblCopyright.Text = string.Format(lblCopyright.Text, System.DateTime.Today.Year);
            lblVersion.Text = adxUtils.GetAppVersion();
            addInRegistered = false;

            UpdateInfoPanelsState(threadInfo);
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
            {
                addInRegistered = true;
                pcMain.SelectedTabPage = tsSelectFirstRange;
            }
            else
            {
                pcMain.SelectedTabPage = tsWelcome;
            }

            // The banner is hidden once it has been clicked, or when the add-in is registered and
            // activated.
            this.FacebookLikeUsBanner.Visible = !this.FacebookLikeUsBanner.LikeUsClicked && !addInRegistered;
            this.FacebookLikeUsBanner.Padding = new Padding(0);
            this.FacebookLikeUsBanner.BannerPictureLayout = ImageLayout.Center;
            this.FacebookLikeUsBanner.BackColor = Color.Transparent;

            lblHomePage.Links[0].LinkData = @"http://www.vendor.example/excel-addins-collection/index.php";
            // Each query value is escaped with EscapeDataString, and then the whole address is
            // escaped again. The version value joins the app version, the suffix
            // Consts.RegSuffixes gives for the registration flag, "C", and Excel's ProductVersion.
            lblSupportPage.Links[0].LinkData = Uri.EscapeUriString(string.Format("http://www.vendor.example/support/index.php?addin={0}&version={1}",
                Uri.EscapeDataString("mergetables.net"),
                Uri.EscapeDataString(string.Format("{0}{1}{2}/{3}", adxUtils.GetAppVersion(), Consts.RegSuffixes[addInRegistered], "C", adxExcelUtils.Application.ProductVersion))));

            // The "as" cast leaves RangeSheet null when the active sheet is not a worksheet, for
            // example a chart sheet.
            ActionProcess.FirstSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;

            // The focus-change handler is detached while the tree is rebuilt, so clearing and
            // appending nodes does not run it for every node. It is attached again once the tree
            // is filled.
            trSecondRange.FocusedNodeChanged -= trSecondRange_FocusedNodeChanged;
            FillSheetsTree(trSecondRange);
            trSecondRange.FocusedNodeChanged += trSecondRange_FocusedNodeChanged;

            // Restores a second range saved earlier in TemporaryOptions. Any exception while
            // reading it, such as a range that can no longer be read, falls back to the active
            // sheet and leaves the range box as it was.
            if (AppOptions.TemporaryOptions.SecondRangeSave != null)
            {
                try
                {
                    edSecondRange.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false);
                    ActionProcess.SecondSource.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
                    // The saved range goes through AutoExpandRange before it becomes the second
                    // source's base range.
                    ActionProcess.SecondSource.SetBaseRange(AutoExpandRange(AppOptions.TemporaryOptions.SecondRangeSave));
                    // The header checkbox is disabled only when the base range is a single area of
                    // exactly one row. A one-row range has no data row under a possible header.
                    cbSecondRangeHasHeader.Enabled = ActionProcess.SecondSource.BaseRange.Areas.Count != 1 || !(ActionProcess.SecondSource.BaseRange.Rows.Count == 1);
                }
                catch
                {
                    ActionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
                }
            }
            else
            {
                ActionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            }
        }



        /// <summary>
        /// Delegate.RemoveAll removes every copy of each internal handler from its delegate field,
        /// not only the last one added.
        /// </summary>
        private void DisconnectButtonHandlers()
        {
            btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
            btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
        }


        /// <summary>
        /// Removes the handlers before adding them, so each button delegate holds each handler
        /// exactly once however often this is called.
        /// </summary>
        private void ConnectButtonHandlers()
        {
            DisconnectButtonHandlers();
            btnNextClickHandler += new EventHandler(internalNextClick);
            btnBackClickHandler += new EventHandler(internalBackClick);
            btnFinishClickHandler += new EventHandler(internalFinishClick);
        }



        /// <summary>
        /// Lists every open workbook as a top-level node with image 0. Under each one it lists its
        /// visible sheets of type xlWorksheet with image 1. Hidden and very hidden sheets are left
        /// out, and a workbook with no such sheets still gets an empty node.
        /// </summary>
        private void FillSheetsTree(TreeList ATree)
        {
            object vRange = null;
            Excel.Worksheet ranWorksheet = null;
            Excel.Workbook workBook = null;
            Excel.Workbooks workBooks = null;
            Excel.Sheets sheets = null;
            TreeListNode nodeWorkbook = null;
            TreeListNode nodeWorksheet = null;

            // Excel collections are indexed from 1. Each COM object taken from them is released in
            // a finally block, even when adding a node throws.
            workBooks = adxExcelUtils.Application.Workbooks;

            // BeginUnboundLoad and EndUnboundLoad batch the node changes. EndUnboundLoad sits in
            // the outer finally, so the tree leaves load mode even on error.
            ATree.BeginUnboundLoad();
            try
            {
                ATree.Nodes.Clear();
                for (int i = 1; i <= workBooks.Count; i++)
                {
                    workBook = workBooks[i];
                    sheets = workBook.Worksheets;
                    try
                    {
                        nodeWorkbook = ATree.AppendNode(new object[] { workBook.Name }, -1);
                        nodeWorkbook.ImageIndex = 0;
                        nodeWorkbook.SelectImageIndex = 0;

                        for (int j = 1; j <= sheets.Count; j++)
                        {
                            vRange = sheets[j];
                            ranWorksheet = vRange as Excel.Worksheet;
                            try
                            {
                                if ((ranWorksheet != null)
                                 && (((ranWorksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                                    && (ranWorksheet.Type == Excel.XlSheetType.xlWorksheet))))
                                {
                                    nodeWorksheet = ATree.AppendNode(new object[] { ranWorksheet.Name }, nodeWorkbook);
                                    nodeWorksheet.ImageIndex = 1;
                                    nodeWorksheet.SelectImageIndex = 1;
                                }

                            }
                            finally
                            {
                                ranWorksheet = null;
                                adxUtils.ReleaseComObject(vRange);
                                vRange = null;

                            }
                        }

                    }
                    finally
                    {
                        adxUtils.ReleaseComObject(sheets);
                        sheets = null;
                        adxUtils.ReleaseComObject(workBook);
                        workBook = null;
                    }
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(workBooks);
                workBooks = null;
                ATree.EndUnboundLoad();
            }
        }



        /// <summary>
        /// Must run on the finish page. If setting SelectedTabPage did not take effect, nothing is
        /// processed.
        /// </summary>
        private void Processdata()
        {
            pcMain.SelectedTabPage = tsFinish;

            if (pcMain.SelectedTabPage != tsFinish)
                return;

            // An unregistered or unactivated copy stops here without a message once fewer than one
            // trial day remains.
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
                {
                    if (threadInfo.TrialDays < 1)
                    {
                        return;
                    }
                }
            }

            try
            {
                // Options are saved before the run starts, so they are kept even if Run throws.
                Options.Save();
                ActionProcess.Run();
            }
            catch (EAdxExcelAddinWarning ex)
            {
                // An add-in warning is shown as an HTML message box and the dialog result becomes
                // Cancel. Any other exception also sets Cancel and is then rethrown to the caller.
                MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception)
            {
                this.DialogResult = DialogResult.Cancel;
                throw;
            }
        }

        /// <summary>
        /// Moves to the next visible page after the current one and skips hidden pages. It uses a
        /// page's TabIndex as its position in TabPages, so the two must match. On the last visible
        /// page nothing changes.
        /// </summary>
        private void GotoNextPage()
        {
            XtraTabPage tabPage = null;
            for (int i = pcMain.SelectedTabPage.TabIndex + 1; (i < pcMain.TabPages.Count); i++)
            {
                if (pcMain.TabPages[i].PageVisible)
                {
                    tabPage = pcMain.TabPages[i];
                    break;
                }
            }
            if ((tabPage != null) && (tabPage.TabIndex > pcMain.SelectedTabPage.TabIndex))
                pcMain.SelectedTabPage = tabPage;
        }

        /// <summary>
        /// Mirror of GotoNextPage. It walks back to the nearest visible page, and on the first
        /// visible page it stays put.
        /// </summary>
        private void GotoPrevPage()
        {
            XtraTabPage tabPage = null;
            for (int i = pcMain.SelectedTabPage.TabIndex - 1; (i >= 0); i--)
            {
                if (pcMain.TabPages[i].PageVisible)
                {
                    tabPage = pcMain.TabPages[i];
                    break;
                }
            }
            if ((tabPage != null) && (tabPage.TabIndex < pcMain.SelectedTabPage.TabIndex))
                pcMain.SelectedTabPage = tabPage;
        }

        /// <summary>
        /// Resets every button to its default state, then adjusts it for the current page. Welcome
        /// disables Back and focuses Next. Result options swaps Next for Finish. Finish hides
        /// everything except Stop.
        /// </summary>
        private void RefreshButtons()
        {
            btnBack.Visible = true;
            btnBack.Enabled = true;

            btnNext.Visible = true;
            btnNext.Enabled = true;

            btnFinish.Visible = false;

            btnCancel.Visible = true;

            bar1.Visible = true;

            btnStop.Visible = false;


            if (pcMain.SelectedTabPage == tsWelcome)
            {
                btnBack.Enabled = false;
                this.ActiveControl = btnNext;
            }
            else
                if (pcMain.SelectedTabPage == tsResultOptions)
                {
                    btnNext.Enabled = false;
                    btnNext.Visible = false;

                    btnFinish.Enabled = true;
                    btnFinish.Visible = true;
                }
                else
                    if (pcMain.SelectedTabPage == tsFinish)
                    {
                        btnBack.Visible = false;
                        btnNext.Visible = false;
                        btnFinish.Visible = false;

                        btnCancel.Visible = false;
                        bar1.Visible = false;

                        // On the finish page Stop becomes the form's CancelButton with
                        // DialogResult None, so Esc clicks Stop instead of closing the form.
                        btnStop.Text = "Stop";
                        btnStop.DialogResult = DialogResult.None;
                        this.CancelButton = btnStop;

                        btnStop.Visible = true;
                    }
        }


        /// <summary>
        /// Returns the first-range column of the first checked key row whose second-range cell
        /// holds this exact column object, compared by reference. Unchecked rows are skipped, and
        /// the result is null when no row matches.
        /// </summary>
        private xlColumnListItem GetMatchedMasterColumn(xlColumnListItem lookupColumn)
        {
            xlColumnListItem result = null;
            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                if (node.GetValue(colSecondRangeColumnCTR) == lookupColumn && (bool)node.GetValue(colCheckboxColumnCTR))
                {
                    result = (xlColumnListItem)node.GetValue(colFirstRangeColumnCTR);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// A lookup column already used as a key match is forced unchecked, with action MatchWith
        /// and its matched master column. Key columns therefore cannot also be updated or appended.
        /// </summary>
        private void SetColumnCheckedRange2(TreeListNode AItem, bool AChecked, bool AAutoDetectUpdateAction)
        {
            xlColumnListItem masterColumn = this.GetMatchedMasterColumn((xlColumnListItem)AItem.GetValue(colActionLookupColumn));
            if (masterColumn != null)
            {
                AItem.SetValue(colActionChecked, false);
                AItem.SetValue(colActionActionType, ColumnActionType.MatchWith);
                AItem.SetValue(colActionMasterColumn, masterColumn);
            }
            else
            {
                AItem.SetValue(colActionChecked, AChecked);
                if (AChecked)
                {
                    // When a column is checked, "update" is chosen over "add". For example, lookup
                    // column "Price" with no action and no master, while the first range also has
                    // a "Price" column, becomes UpdateValuesIn with master "Price". With no
                    // same-named column it becomes AddToTheEnd.
                    xlColumnListItem xlMasterColumn = AItem.GetValue(colActionMasterColumn) as xlColumnListItem;
                    xlColumnListItem xlSameMasterColumn = this.ActionProcess.FirstSource.RangeColumns[((xlColumnListItem)AItem.GetValue(colActionLookupColumn)).ColumnName];
                    ColumnActionType itemActionType = (ColumnActionType)AItem.GetValue(colActionActionType);

                    // A leftover MatchWith is treated as no action and no master, so a column that
                    // stopped being a key is sorted again from scratch.
                    if (itemActionType == ColumnActionType.MatchWith)
                    {
                        itemActionType = null;
                        xlMasterColumn = null;
                    }

                    if ((itemActionType == ColumnActionType.UpdateValuesIn)
                        ||
                        ((itemActionType == null) && (xlMasterColumn != null))
                        ||
                        ((itemActionType == null) && (xlMasterColumn == null) && (xlSameMasterColumn != null))
                        )
                    {
                        AItem.SetValue(colActionActionType, ColumnActionType.UpdateValuesIn);
                        if ((xlMasterColumn == null) && (xlSameMasterColumn != null))
                            AItem.SetValue(colActionMasterColumn, xlSameMasterColumn);
                    }
                    else
                    {
                        AItem.SetValue(colActionActionType, ColumnActionType.AddToTheEnd);
                        AItem.SetValue(colActionMasterColumn, null);
                    }

                }
                else
                {
                    // Closes any open in-place editor before the cells are cleared, so the editor
                    // does not write its value back over the cleared cells.
                    AItem.TreeList.HideEditor();
                    AItem.SetValue(colActionActionType, null);
                    AItem.SetValue(colActionMasterColumn, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds UpdatedColumns and InsertedRange2Columns from the checked rows before checking
        /// them. The lists therefore reflect the grid even when the warning below is thrown.
        /// </summary>
        private void tblDisplayColumnsRange2_Validate()
        {
            ActionProcess.FirstSource.InsertedRange2Columns.Clear();
            ActionProcess.FirstSource.UpdatedColumns.Clear();

            foreach (TreeListNode nodeItem in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)nodeItem[colActionChecked])
                {
                    if (nodeItem[colActionActionType] == ColumnActionType.UpdateValuesIn)
                    {
                        // Each update pairs the chosen master column with the lookup column whose
                        // values it receives.
                        ActionProcess.FirstSource.UpdatedColumns.Add(new xlUpdatedColumnsItem((xlColumnListItem)nodeItem[colActionMasterColumn], (xlColumnListItem)nodeItem[colActionLookupColumn]));
                    }
                    else
                        if (nodeItem[colActionActionType] == ColumnActionType.AddToTheEnd)
                        {
                            ActionProcess.FirstSource.InsertedRange2Columns.Add((xlColumnListItem)nodeItem[colActionLookupColumn]);
                        }
                }
            }

            // The second pass focuses and scrolls to the first checked "update" row that has no
            // master column, then stops with a warning.
            foreach (TreeListNode nodeItem in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)nodeItem[colActionChecked])
                {
                    if ((nodeItem[colActionActionType] == ColumnActionType.UpdateValuesIn) && (nodeItem[colActionMasterColumn] == null))
                    {
                        nodeItem.Selected = true;
                        nodeItem.TreeList.FocusedNode = nodeItem;
                        nodeItem.TreeList.MakeNodeVisible(nodeItem);
                        throw new EAdxExcelAddinWarning("You must select a column name from the Master Table for each \"Update values in\" action.");
                    }
                }
            }
        }


        /// <summary>
        /// TotalColumns counts every row, hidden or not, while the other two counts cover only
        /// checked rows. For example, five rows with two checked updates and one checked add give
        /// 5, 2 and 1.
        /// </summary>
        private ColumnsCountInfo tblDisplayColumnsRange2_GetColumnsCountData()
        {
            ColumnsCountInfo result;
            result = new ColumnsCountInfo();
            result.TotalColumns = tblDisplayColumnsRange2.Nodes.Count;
            foreach (TreeListNode nodeItem in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)nodeItem.GetValue(colActionChecked))
                {
                    if (nodeItem.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn)
                    {
                        result.UpdatedColumns += 1;
                    }
                    else
                        if (nodeItem.GetValue(colActionActionType) == ColumnActionType.AddToTheEnd)
                        {
                            result.AddedColumns += 1;
                        }
                }
            }
            return result;
        }


        private void RefreshRange2CountLabels()
        {
            ColumnsCountInfo r = this.tblDisplayColumnsRange2_GetColumnsCountData();
            lblRange2TotalColumnsCount.Text = r.TotalColumns.ToString();
            lblRange2UpdatedColumnsCount.Text = r.UpdatedColumns.ToString();
            lblRange2AddedColumnsCount.Text = r.AddedColumns.ToString();
        }

        /// <summary>
        /// Returns true as soon as it finds one checked row with the UpdateValuesIn action.
        /// </summary>
        private bool GetRange2HasUpdatedColumns()
        {
            bool result = false;
            foreach (TreeListNode nodeItem in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)nodeItem.GetValue(colActionChecked) && nodeItem.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Applies the check state only to visible rows. It then focuses and scrolls to the first
        /// visible row, if there is one, and refreshes the count labels.
        /// </summary>
        private void SetAllDisplayColumnsCheckedRange2(bool AChecked)
        {
            TreeListNode firstNode = null;

            tblDisplayColumnsRange2.BeginUnboundLoad();
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                if (node.Visible)
                    SetColumnCheckedRange2(node, AChecked, true);
            }
            tblDisplayColumnsRange2.EndUnboundLoad();


            firstNode = null;
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                if (node.Visible)
                {
                    firstNode = node;
                    break;
                }
            }

            if (firstNode != null)
            {
                firstNode.Selected = true;
                firstNode.TreeList.FocusedNode = firstNode;
                firstNode.TreeList.MakeNodeVisible(firstNode);
            }

            this.RefreshRange2CountLabels();
        }

        private int GetKeyColumns_CheckedCount()
        {
            int result = 0;
            foreach (TreeListNode nodeItem in tblKeyColumns.Nodes)
            {
                if ((bool)nodeItem.GetValue(colCheckboxColumnCTR))
                {
                    result += 1;
                }
            }
            return result;
        }


        /// <summary>
        /// Checking a row marks its first-range column as a key. If no match is chosen yet, it
        /// picks the second-range column with the same name. Otherwise, when each range has exactly
        /// one column, it pairs them. Unchecking closes the editor and clears the match.
        /// </summary>
        private void SetColumnCheckedRange1(TreeListNode AItem, bool AChecked)
        {
            AItem.SetValue(colCheckboxColumnCTR, AChecked);
            xlColumnListItem fcol = (xlColumnListItem)AItem.GetValue(colFirstRangeColumnCTR);
            fcol.IsKeyColumn = AChecked;
            
            if (AChecked)
            {
                xlColumnListItem scol = AItem.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
                xlColumnListItem ssc = ActionProcess.SecondSource.RangeColumns[fcol.ColumnName];
                if ((scol == null) && (ssc != null))
                {
                    AItem.SetValue(colSecondRangeColumnCTR, ssc);
                }
                else
                    if (ActionProcess.FirstSource.RangeColumns.Count == 1 && ActionProcess.SecondSource.RangeColumns.Count == 1)
                    {
                        AItem.SetValue(colSecondRangeColumnCTR, ActionProcess.SecondSource.RangeColumns[0]);
                    }
            }
            else
            {
                AItem.TreeList.HideEditor();
                AItem.SetValue(colSecondRangeColumnCTR, null);
            }

            // The flag is set on every toggle, bulk changes included, whether or not the state
            // actually changed.
            KeyColumnsChanged = true;
        }

        private void SetAllKeyColumnsCheckedState(bool AChecked)
        {
            tblKeyColumns.BeginUnboundLoad();
            foreach (TreeListNode node in tblKeyColumns.Nodes)
            {
                SetColumnCheckedRange1(node, AChecked);
            }
            tblKeyColumns.EndUnboundLoad();

            RefreshRange1CountLabels();
        }

        private bool KeyColumnsChanged { get; set; }

        /// <summary>
        /// Runs only when no key row is checked and the first range has exactly one column. It
        /// clears that row's match first, so the same-name or single-column pairing in
        /// SetColumnCheckedRange1 can choose it.
        /// </summary>
        private void SelectAllSameColumns()
        {
            if (GetKeyColumns_CheckedCount() == 0 && ActionProcess.FirstSource.RangeColumns.Count == 1)
            {
                tblKeyColumns.BeginUnboundLoad();
                tblKeyColumns.Nodes.FirstNode.SetValue(colSecondRangeColumnCTR, null);
                SetColumnCheckedRange1(tblKeyColumns.Nodes.FirstNode, true);
                tblKeyColumns.EndUnboundLoad();

                RefreshRange1CountLabels();
            }
        }


        private void RefreshRange1CountLabels()
        {
            lblRange1TotalColumnsCount.Text = tblKeyColumns.Nodes.Count.ToString();
            lblRange1SelectedColumnsCount.Text = this.GetKeyColumns_CheckedCount().ToString();
        }


        /// <summary>
        /// Clears key flags and KeyColumns on both sources, then rebuilds them from checked rows.
        /// Only rows with both columns set are added, so the two KeyColumns lists stay aligned by
        /// position.
        /// </summary>
        private void tblKeyColumns_Validate()
        {
            int selectedCount = 0;
            int historicalCount = 0;
            int modernCount = 0;
            int maxAllowedFilterLimit = 0;
            string message = string.Empty;

            foreach (xlColumnListItem citem in ActionProcess.FirstSource.RangeColumns)
                citem.IsKeyColumn = false;

            foreach (xlColumnListItem citem in ActionProcess.SecondSource.RangeColumns)
                citem.IsKeyColumn = false;

            ActionProcess.SecondSource.RangeColumns.KeyColumns.Clear();
            ActionProcess.FirstSource.RangeColumns.KeyColumns.Clear();


            xlColumnListItem col1 = null;
            xlColumnListItem col2 = null;
            foreach (TreeListNode nodeItem in tblKeyColumns.Nodes)
            {
                if ((bool)nodeItem.GetValue(colCheckboxColumnCTR))
                {
                    col1 = (xlColumnListItem)nodeItem.GetValue(colFirstRangeColumnCTR);
                    if (col1 != null)
                        col1.IsKeyColumn = true;

                    col2 = (xlColumnListItem)nodeItem.GetValue(colSecondRangeColumnCTR);
                    if (col2 != null)
                        col2.IsKeyColumn = true;

                    if ((col1 != null) && (col2 != null))
                    {
                        ActionProcess.FirstSource.RangeColumns.KeyColumns.Add(col1);
                        ActionProcess.SecondSource.RangeColumns.KeyColumns.Add(col2);
                    }
                }
            }

            // The count covers checked rows, including rows that still lack a second-range column.
            // Those rows are rejected by the loop that follows.
            selectedCount = GetKeyColumns_CheckedCount();

            if (selectedCount < 1)
            {
                throw new EAdxExcelAddinWarning("Please select at least one column for comparison.");
            }

            foreach (TreeListNode nodeItem in tblKeyColumns.Nodes)
            {
                if ((bool)nodeItem.GetValue(colCheckboxColumnCTR) && nodeItem.GetValue(colSecondRangeColumnCTR) == null)
                {
                    nodeItem.Selected = true;
                    nodeItem.TreeList.FocusedNode = nodeItem;
                    nodeItem.TreeList.MakeNodeVisible(nodeItem);
                    throw new EAdxExcelAddinWarning("You must select a column to match from the Lookup Table.");
                }
            }

            // The limit depends on the Excel version and on IgnoreExtraSpaces. For example, 230
            // checked columns in Excel 2007 or later with IgnoreExtraSpaces on give a limit of 200
            // and ask the user to uncheck 30. The extra hint says 400 would be allowed with that
            // option off.
            if (((int)adxExcelUtils.Application.appVersion >= (int)ExcelVersion.EXCEL_2007))
            {
                historicalCount = 400;
                modernCount = 200;
            }
            else
            {
                historicalCount = 80;
                modernCount = 40;
            }

            if (this.Options.IgnoreExtraSpaces)
            {
                maxAllowedFilterLimit = modernCount;
            }
            else
            {
                maxAllowedFilterLimit = historicalCount;
            }

            if (selectedCount > maxAllowedFilterLimit)
            {
                // The message uses the HTML-like markup that MessageBoxHtml renders, including
                // bold, colour and link tags.
                message = string.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
                    selectedCount, maxAllowedFilterLimit, selectedCount - maxAllowedFilterLimit);
                if (this.Options.IgnoreExtraSpaces)
                    message = message + "<br><br>" + string.Format("You can also turn off \"ignore extra spaces\", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns." +
                        "<br>To get rid of excess spaces in your table, you can run <a href=\"http://www.vendor.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Merge Tables Wizard."
                        , historicalCount);

                throw new EAdxExcelAddinWarning(message);
            }
        }


        /// <summary>
        /// Passes the product title, help file path and "Excel" to the thread info's
        /// AppObject.Method2. It then refreshes the info panels from that same thread info and
        /// rebuilds the buttons for the current page.
        /// </summary>
        private void ActivateProduct()
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo())
            {
                threadInfo.AppObject.Method2("Merge Tables Wizard for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
                UpdateInfoPanelsState(threadInfo);
            }
            RefreshButtons();
        }
        #endregion
    }
    #endregion
}
