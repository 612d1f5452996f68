/*
 * Converts measurement values between the units of a chosen dimension, for a single typed value or
 * across a range of Excel cells. The tree lists the visible dimensions from the add-in module's
 * root collection, optionally narrowed by the quick filter. Focusing a node fills the From and To
 * unit combos. Edits in those combos write the chosen units back onto the node's DimensionUnits
 * and save its XML owner. Typed values flow through _CurrentValue into RecalculateValues, which
 * converts the whole value or each space-separated token. The Convert button and its menu items
 * run DoProcessConvert under ProgressForm, which resolves edSecondRange and hands the used data
 * range to ConvertRange to overwrite cells or write comments.
 */
#region Using directives
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using System.Diagnostics;
using System.Runtime.InteropServices;
using AddinExpress.XL;
using AddinExpress.AddIns.Common.WinAPI;
using Evaluator;
using AddinExpress.AddIns.Templates;
#endregion

namespace AddinExpress.AddIns.ValuesConverter
{
    /// <summary>
    /// Hosted as an Excel task pane. Its state lives in the designer controls plus currentValue,
    /// unitItems and fUsedRangeAddress, and the focused tree node's DimensionUnits Tag is the
    /// shared object that most handlers read and write.
    /// </summary>
    public class ValuesConverterCombo : AddinExpress.XL.ADXExcelTaskPane
    {
        /// <summary>
        /// Win32 message number for a mouse wheel turn, matched in WndProc.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x020A;

        protected override void WndProc(ref Message m)
        {
            // A wheel message sent to the pane window is answered with a zero result and never
            // reaches the base handler. Every other message passes through unchanged.
            if (m.Msg == WM_MOUSEWHEEL)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Captured once when the pane is created. The registry settings, root collection and Excel
        /// application used throughout all come from this instance.
        /// </summary>
        private AddinModule AddInMod = AddinModule.CurrentInstance;

        public ValuesConverterCombo()
        {
            // Subscribed before the controls exist, but the handler only runs on a later style
            // change, by which time InitializeComponent has created labelControl1.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += DefaultLookAndFeel_StyleChanged;
            InitializeComponent();

            // An activated copy hides the template's Activate button, which the designer otherwise
            // shows.
            using (AdxThreadInfo thrdInfo = new AdxThreadInfo())
            {
                if (thrdInfo.ActivatedVersion)
                {
                    taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }

            // Order matters: the tree and unit lists are built before RegistryLoad sets
            // edFilter.Text. If that assignment changes the text, TextChanged starts timer1, and
            // the list is rebuilt with the stored filter on the next tick.
            ApplyDefaultSkinStyle();
            BuildDimensionsControl();
            RegistryLoad();
        }

        void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            ApplyDefaultSkinStyle();
        }

        /// <summary>
        /// Called at construction and from the StyleChanged handler, so the header label color
        /// follows the default skin each time it switches.
        /// </summary>
        private void ApplyDefaultSkinStyle()
        {
            // Only Ixnenex_Gray1 gets a black label. Every other skin name, unknown ones included,
            // gets white.
            switch (UserLookAndFeel.Default.SkinName)
            {
                case "Ixnenex_Black1": labelControl1.ForeColor = Color.White; break;
                case "Ixnenex_Gray1": labelControl1.ForeColor = Color.Black; break;
                default: labelControl1.ForeColor = Color.White; break;
            }
            
        }
        
        private void RegistryLoad()
        {
            // Restores the last filter text, then appends the stored history to the filter
            // drop-down when one exists. A null list leaves the items empty.
            edFilter.Text = AddInMod.Reg.FilterText;

            if (AddInMod.Reg.FilterList != null)
            {
                edFilter.Properties.Items.AddRange(AddInMod.Reg.FilterList);
            }

        }

        /// <summary>
        /// Writes back the current filter text and a snapshot of every drop-down item in display
        /// order. With three items the stored array holds exactly those three strings; with none it
        /// is an empty array.
        /// </summary>
        private void RegistrySave()
        {
            AddInMod.Reg.FilterText = edFilter.Text;

            string[] slist = new string[edFilter.Properties.Items.Count];

            for(int i = 0; i <= edFilter.Properties.Items.Count - 1; i++)
            {
                slist[i] = edFilter.Properties.Items[i].ToString();
            }

            AddInMod.Reg.FilterList = slist;
        }

        #region ExpanceXLAddinPane member
        /// <summary>
        /// The value shown and converted by the pane. Assigning a non-null value copies its text
        /// into edValueFrom and recalculates at once, while a null assignment only clears the
        /// field. Any exception from the editor update or the conversion is discarded, with the new
        /// value already stored.
        /// </summary>
        internal Object _CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                try
                {
                    currentValue = value;
                    if (currentValue != null)
                    {
                        // Setting this text can raise edValueFrom's EditValueChanged handler,
                        // which assigns _CurrentValue again and recalculates.
                        edValueFrom.Text = currentValue.ToString();
                        RecalculateValues();
                    }
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Converts _CurrentValue with the focused dimension and shows the result in edResult. The
        /// target unit comes from the node's stored _ConvertToUnit. If no unit by that name exists,
        /// or the conversion yields null, edResult keeps its previous text.
        /// </summary>
        public void RecalculateValues()
        {
            // With no value yet, the typed text seeds it. The assignment runs the setter, which
            // calls back into this method before this call continues.
            if (_CurrentValue == null)
            {
                _CurrentValue = edValueFrom.Text;
            }

            if (treeList1.FocusedNode != null && _CurrentValue != null)
            {

                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                du._ValueToConvert = _CurrentValue;
                DimensionUnit dm = du.GetUnitByName(du._ConvertToUnit);
                object result = _CurrentValue;
                if (dm != null)
                {
                    // A value containing a space is converted token by token; anything else goes
                    // to ConvertFrom whole, using the node's stored From unit.
                    if (_CurrentValue.ToString().IndexOf(" ")>=0)
                    {
                        string typedStr = _CurrentValue.ToString();
                        string typedStr_ = "";
                        int endLastSpace = typedStr.Length;

                        int startLastSpace = typedStr.Length;

                        // Tokens are walked from right to left. Each pass finds the last space
                        // before endLastSpace, converts the token after it and splices the result
                        // in. Later searches stop before that space, so a replacement of a
                        // different length never shifts text still to be scanned. For "5 10": pass
                        // one takes "10" after the space at index 1, pass two finds -1 and takes
                        // "5" from index 0, and the loop ends because -1 is not above 0.
                        while (startLastSpace > 0)
                        {

                            startLastSpace = typedStr.LastIndexOf(" ", endLastSpace - 1);

                            typedStr_ = typedStr.Substring(startLastSpace + 1, endLastSpace - startLastSpace - 1);
                             // Tokens whose conversion prints as NaN, such as unit words, stay as
                             // typed. These tokens go through RecalculateValue, which reads units
                             // from edFrom and edTo rather than from the node's stored fields.
                             if (RecalculateValue(typedStr_) != "NaN") 
                             {
                                 typedStr_ = RecalculateValue(typedStr_);
                             }

                            typedStr = typedStr.Remove(startLastSpace + 1, endLastSpace - startLastSpace - 1);
                            typedStr = typedStr.Insert(startLastSpace + 1, typedStr_);
                            endLastSpace = startLastSpace;
                        
                        }
                    
                        result = typedStr;
                    }
                    else
                    {
                        result = dm.ConvertFrom(_CurrentValue, du._ConvertFromUnit);
                    }
                    if (result != null)
                    {
                        edResult.Text = result.ToString();
                    }
                }
            }

        }

        /// <summary>
        /// Converts one value with the units shown in edFrom and edTo. Requires a focused node
        /// whose Tag is a DimensionUnits. A null value, or a target name that matches no unit,
        /// comes back unchanged.
        /// </summary>
        public object RecalculateValue(object ANewValue)
        {
            if (ANewValue != null)
            {

                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                DimensionUnit dm = du.GetUnitByName(edTo.Text);
                if (dm != null)
                {
                    return dm.ConvertFrom(ANewValue, edFrom.Text);
                }
            }
            return ANewValue;
        }

        /// <summary>
        /// String overload, picked whenever the argument is typed as string. A null or empty string
        /// returns as is; otherwise the conversion result is returned as text, which lets callers
        /// compare it with "NaN".
        /// </summary>
        public string RecalculateValue(string ANewValue)
        {
            if (!String.IsNullOrEmpty(ANewValue))
            {
                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                DimensionUnit dm = du.GetUnitByName(edTo.Text);
                if (dm != null)
                {
                    return dm.ConvertFrom(ANewValue, edFrom.Text).ToString();
                }
            }
            return ANewValue;
        }


        /// <summary>
        /// Runs the range conversion for ProgressForm. The action arrives boxed in ex.DataObj, and
        /// the same ex is passed down so ConvertRange can poll its Cancel flag.
        /// </summary>
        private void DoProcessConvert(ProgressValueArgs ex)
        {
                try
                {
                    Excel.Range range = null;

                    // The address is parsed in the reference style Excel currently uses: A1
                    // through the A1 parser, anything else through the local-address parser.
                    if (AddInMod.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                    {
                        range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                    }
                    else
                    {
                        range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                    }
                    // A null range skips conversion silently. Any exception here, from parsing or
                    // converting, ends in the warning below.
                    if (range != null)
                    {
                        ConvertRange(AddinExpress.Addins.Common.XL.adxRangeUtils.GetUsedDataRange(range), (AdditionalAction)ex.DataObj, ex);
                    }
                }
                catch
                {
                    MessageBox.Show("Please select the valid range.", "Measurement Units Converter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                }
        }
        /// <summary>
        /// Plain Convert overwrites each cell with its converted value. The range is parsed here to
        /// count its cells, and ProgressForm receives true only when that count exceeds 5000.
        /// DoProcessConvert parses the address again on its own.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                Excel.Range range = null;
                if (AddInMod.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                }
                else
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                }
                // The button stays disabled until the run returns. Finally re-enables it even when
                // the run throws, and the outer catch then shows the range warning.
                btnConvert.Enabled = false;
                try
                {

                    ProgressForm.DialogExecuteThread(DoProcessConvert, AddinExpress.Addins.Common.XL.adxRangeUtils.CellsCount(range) > 5000L, AdditionalAction.Convert);


                }
                finally { btnConvert.Enabled = true; }
            }
            catch
            {
                MessageBox.Show("Please select the valid range.", "Measurement Units Converter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            } 
        }


        /// <summary>
        /// Menu action that writes each converted value plus the target unit name into the cell's
        /// comment instead of its value. Unlike the plain button, it always passes true to
        /// ProgressForm.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                Excel.Range range = null;

                if (AddInMod.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                }
                else
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                }
                btnConvert.Enabled = false;
                try { ProgressForm.DialogExecuteThread(DoProcessConvert, true, AdditionalAction.ConvertToCommentWithUnitName); }
                finally { btnConvert.Enabled = true; }
            }
            catch
            {
                MessageBox.Show("Please select the valid range.", "Measurement Units Converter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
        }

        /// <summary>
        /// Strips everything but digits, dots, commas and minus signs from each cell or token before converting,
        /// then overwrites the cell.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                Excel.Range range = null;

                if (AddInMod.ExcelApp.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressA1(edSecondRange.Text);
                }
                else
                {
                    range = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(edSecondRange.Text);
                }
                btnConvert.Enabled = false;
                // Also passes true to ProgressForm regardless of range size, and disables
                // btnConvert while running.
                try { ProgressForm.DialogExecuteThread(DoProcessConvert, true, AdditionalAction.ConvertAndRemoveLiterals); }
                finally { btnConvert.Enabled = true; }
            }
            catch
            {
                MessageBox.Show("Please select the valid range.", "Measurement Units Converter for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
        }

        /// <summary>
        /// Visits every cell of every area, column by column and then row by row within each area,
        /// and applies CAction. Cells are read and written through late-bound Value2 calls.
        /// Conversion only runs for a copy that is registered and activated or has trial days left.
        /// In every outcome after the licence check, the pane value is refreshed from Excel's
        /// active cell at the end.
        /// </summary>
        private void ConvertRange(Excel.Range ARange, AdditionalAction CAction, ProgressValueArgs ex)
        {
            AddinModule AddinMod = AddinModule.CurrentInstance;
            //System requirement check 
            bool CanEdit = true;
            // Any failure toggling Interactive is taken to mean a cell is being edited, and the
            // method returns before touching any cell.
            try
            {
                AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Interactive = false;
                AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Interactive = true;
            }
            catch
            {
                CanEdit = false;
            }
            if (CanEdit == false)
            {
                System.Windows.Forms.MessageBox.Show("A cell is being edited in Excel. Please finish editing and run Measurement Units Converter for Excel.");
                return;
            }
            int AreasCount = AddinExpress.Addins.Common.XL.adxRangeUtils.RangeAreasCount(ARange);
            using (AdxThreadInfo info = new AdxThreadInfo())
            {
                if (info != null)
                {
                    // Licensing gate: both registered and activated, or at least one trial day
                    // left.
                    if ((info.RegisteredVersion && info.ActivatedVersion) || info.TrialDays > 0)
                    {
                        for (int k = 1; k <= AreasCount; k++)
                        {
                            Excel.Range range = ARange.Areas[k];
                            int ColumnsCount = AddinExpress.Addins.Common.XL.adxRangeUtils.ColumnsCount(range);
                            int RowsCount = AddinExpress.Addins.Common.XL.adxRangeUtils.RowsCount(range);
                            // Cancel is checked per area, per column and per cell, so a cancel
                            // from the progress dialog stops after at most one more cell.
                            if (ex.Cancel)
                                break;
                            for (int j = 1; j <= ColumnsCount; j++)
                            {
                                if (ex.Cancel)
                                    break;
                                for (int i = 1; i <= RowsCount; i++)
                                {
                                    if (ex.Cancel)
                                        break;
                                    object refCell = range.Cells[i, j];
                                    object data = null;
                                    // If reading Value2 fails, the break leaves the row loop. The
                                    // rest of that column is skipped and the next column starts.
                                    try
                                    {
                                        data = refCell.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.GetProperty, null, refCell, new object[] { });
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                    // Cells whose Value2 is null are left untouched. sData starts
                                    // as the original value, so the cell is written back unchanged
                                    // when nothing converts.
                                    if (data != null)
                                    {
                                        object sData = data;

                                        // Same right-to-left token walk as RecalculateValues, with
                                        // the action deciding how each token is treated.
                                        if (data.ToString().IndexOf(" ")>=0)
                                        {
                                            string typedStr = data.ToString();
                                            string typedStr_ = "";
                                            int endLastSpace = typedStr.Length;
                                            
                                            int startLastSpace = typedStr.Length;
                                            
                                            while (startLastSpace > 0)
                                            {
                                                
                                                startLastSpace = typedStr.LastIndexOf(" ", endLastSpace - 1);
                                                
                                                typedStr_ = typedStr.Substring(startLastSpace + 1, endLastSpace - startLastSpace - 1);

                                                // Strip mode keeps only digits, '.', ',' and '-' and
                                                // always takes the result. For "12 kg", the token
                                                // "kg" becomes empty and stays empty while "12" is
                                                // converted, so the cell ends as the converted
                                                // number followed by a space.
                                                if (CAction == AdditionalAction.ConvertAndRemoveLiterals)
                                                {
                                                    typedStr_ = RecalculateValue(System.Text.RegularExpressions.Regex.Replace(typedStr_, "[^0-9.,-]", ""));
                                                }
                                                else
                                                {
                                                    // Otherwise a token is replaced only when its
                                                    // conversion does not print as NaN.
                                                    if (RecalculateValue(typedStr_) != "NaN")
                                                    {
                                                        typedStr_ = RecalculateValue(typedStr_);
                                                    }
                                                }

                                                typedStr = typedStr.Remove(startLastSpace + 1, endLastSpace - startLastSpace - 1);
                                                typedStr = typedStr.Insert(startLastSpace + 1, typedStr_);
                                                endLastSpace = startLastSpace;

                                            }

                                            sData = typedStr;
                                        }
                                        else
                                        {
                                            // For a single value, strip mode converts the
                                            // digits-only text; "12kg" becomes "12". Other modes
                                            // pass the raw Value2 object to the object overload
                                            // and keep the original when the result prints as NaN.
                                            if (CAction == AdditionalAction.ConvertAndRemoveLiterals)
                                            {
                                                sData = RecalculateValue(System.Text.RegularExpressions.Regex.Replace(data.ToString(), "[^0-9.,-]", ""));
                                            }
                                            else
                                            {
                                                if (Convert.ToString(RecalculateValue(data)) != "NaN")
                                                {
                                                    sData = RecalculateValue(data); 
                                                }
                                            }
                                        }

                                        // The continue statements below jump to the next cell;
                                        // they belong to the row loop, since a switch is not a
                                        // loop.
                                        switch (CAction)
                                        {
                                            case AdditionalAction.ConvertToCommentWithUnitName:                                             
                                                // Comment mode looks up the edTo unit on the focused
                                                // node. A missing dimension or unit leaves that cell
                                                // without a comment.
                                                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                                                
                                                if (du == null)
                                                    continue;
                                                DimensionUnit dm = du.GetUnitByName(edTo.Text);
                                                if (dm == null)
                                                    continue;
                                                // Adds a comment when the cell has none and
                                                // otherwise replaces the existing comment's text.
                                                // The text is the converted value, a space and the
                                                // unit name, and the cell value itself is left
                                                // alone.
                                                if ((object)((Excel.Range)refCell).Comment == null)
                                                {
                                                    ((Excel.Range)refCell).AddComment(sData + " " + dm._Name);
                                                }
                                                else
                                                {
                                                    ((Excel.Range)refCell).Comment.Text(sData + " " + dm._Name, Type.Missing, Type.Missing);
                                                }
                                                break;
                                            
                                            case AdditionalAction.Convert:
                                            case AdditionalAction.ConvertAndRemoveLiterals: //This was check earlier, so no sence to check this again. Just convert
                                                // Both overwrite modes write sData to Value2; strip
                                                // mode has already removed the literals above.
                                                refCell.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, refCell, new object[] { sData });
                                                break;
                                            default:
                                                continue;
                                        }
                                    }
                                }
                            }
                            // Each area's range object is released once its cells are done.
                            if (range != null)
                            {
                                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(range);
                            }
                        }// for
                    }
                    else
                    {
                        MessageBox.Show("Your trial period has expired.");
                    }
                    try
                    {
                        // Assigning the active cell's value runs RecalculateValues through the
                        // setter. Failures, such as having no active cell, are ignored.
                        _CurrentValue = AddinMod.ExcelApp.ActiveCell.Value2;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from every visible dimension in every visible root entry. It then
        /// focuses the node whose type matches the stored active measurement.
        /// </summary>
        private void BuildDimensionsControl()
        {
            // The focus handler is detached while nodes are cleared and appended, so it neither
            // saves collections nor rebuilds unit lists for intermediate focus changes. Finally
            // reattaches it even if building throws.
            treeList1.FocusedNodeChanged -= treeList1_FocusedNodeChanged;
            treeList1.ClearNodes();
            DevExpress.XtraTreeList.Nodes.TreeListNode tln = null;
            try
            {
                string ActiveDimName = AddinModule.CurrentInstance.Reg.ActiveMeasurement;                
                for (int j = 0; j < AddInMod.RootCollection.Count; j++)
                {
                    if (AddInMod.RootCollection[j].DimXml.Visible)
                    {
                        for (int i = 0; i < AddInMod.RootCollection[j].DimXml.Collection.Count; i++)
                        {
                            if (AddInMod.RootCollection[j].DimXml.Collection[i].Visible)
                            {
                                DevExpress.XtraTreeList.Nodes.TreeListNode node = treeList1.AppendNode(null, null);
                                // When several visible dimensions share the active type, the last
                                // one appended is focused.
                                if (ActiveDimName == AddInMod.RootCollection[j].DimXml.Collection[i]._Type)
                                {
                                    tln = node;
                                }
                                node.SetValue(0, AddInMod.RootCollection[j].DimXml.Collection[i]._Type);
                                node.Tag = AddInMod.RootCollection[j].DimXml.Collection[i];
                            }
                        }
                    }
                }
                // Sorting by the type column is applied after all nodes are in, so display order
                // need not follow collection order.
                treeList1.Columns[0].SortOrder = SortOrder.Ascending;
                // BuildTree fills the unit combos from whichever node the tree has focused at this
                // point.
                BuildTree(ActiveDimName);
                
            }
            finally
            {
                treeList1.FocusedNodeChanged += treeList1_FocusedNodeChanged;
                // The remembered node is focused after the handler is back. If focus moves, the
                // handler saves the previous node's collection and rebuilds the unit lists for
                // this one.
                if(tln != null)
                {
                    treeList1.SetFocusedNode(tln);
                }
            }
                
        }

        /// <summary>
        /// Method for building treelist from dimensions which corresponds to filter text  
        /// </summary>
        /// <param name="ADimUnits">Filtered measerements</param>
        private void BuildDimensionsControl(List<DimensionUnits> ADimUnits)
        {
            // Appends nodes without clearing; both callers clear the tree first. The handler is
            // detached here for the same reason as in the unfiltered builder.
            treeList1.FocusedNodeChanged -= treeList1_FocusedNodeChanged;
            
            try
            {
                for (int i = 0; i < ADimUnits.Count; i++)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = treeList1.AppendNode(null, null);
                    node.SetValue(0, ADimUnits[i]._Type);
                    node.Tag = ADimUnits[i];
                }                
            }
            finally
            {
                treeList1.FocusedNodeChanged += treeList1_FocusedNodeChanged;
                // An empty search result leaves the tree empty and the unit combos as they were.
                // Otherwise the first node is focused and its units are listed.
                if (treeList1.Nodes.Count > 0)
                {
                    treeList1.SetFocusedNode(treeList1.Nodes[0]);
                    BuildTree(treeList1.FocusedNode.GetValue(0).ToString());
                }
            }               
        }

        /// <summary>
        /// Fills both unit combos from the focused node's dimension and restores its stored From
        /// and To units. Returns without touching the combos when nothing is focused or the Tag is
        /// not a DimensionUnits.
        /// </summary>
        private void BuildTree(string ADimensionName)
        {
            string item = "";
            DimensionUnits dimensionUnits = null;

            if (treeList1.FocusedNode != null)
            {
                dimensionUnits = treeList1.FocusedNode.Tag as DimensionUnits;
            }
            if (dimensionUnits == null)
            {
                return;
            }

            edFrom.Properties.Items.Clear();
            edTo.Properties.Items.Clear();
            unitItems = new ArrayList();
            // Units are added in reverse collection order. A unit with a system shows as its name
            // followed by the system between Consts.classDelimiterStart and
            // Consts.classDelimiterEnd; one with an empty system shows by name alone.
            for (int i = dimensionUnits.Count - 1; i >= 0; i--)
            {
                if (dimensionUnits[i]._System != "")
                {
                    item = dimensionUnits[i]._Name + Consts.classDelimiterStart + dimensionUnits[i]._System + Consts.classDelimiterEnd;
                }
                else
                {
                    item = dimensionUnits[i]._Name;
                }
                unitItems.Add(item);
            }
            edFrom.Properties.Items.AddRange(unitItems);
            edTo.Properties.Items.AddRange(unitItems);
            
            // Setting these texts raises the TextChanged handlers, which store the unit on the
            // node, recalculate and save.
            edFrom.Text = dimensionUnits._ConvertFromUnit;
            edTo.Text = dimensionUnits._ConvertToUnit;
        }

        /// <summary>
        /// Same list building as the string overload, but for a given dimension, and filter-aware
        /// for the From unit.
        /// </summary>
        private void BuildTree(DimensionUnits ADimension)
        {
            string item = "";
            if (ADimension == null)
            {
                return;
            }
            
            edFrom.Properties.Items.Clear();
            edTo.Properties.Items.Clear();
            unitItems = new ArrayList();
            
            for (int i = ADimension.Count - 1; i >= 0; i--)
            {
                if (ADimension[i]._System != "")
                {
                    item = ADimension[i]._Name + Consts.classDelimiterStart + ADimension[i]._System + Consts.classDelimiterEnd;
                }
                else
                {
                    item = ADimension[i]._Name;
                }
                unitItems.Add(item);
            }
            edFrom.Properties.Items.AddRange(unitItems);
            edTo.Properties.Items.AddRange(unitItems);
            if (edFilter.Text == "")
            {
                edFrom.Text = ADimension._ConvertFromUnit;
            }
            else
            {
                // With filter "met", the first listed item containing "met" in any letter case
                // becomes the From unit. If none does, edFrom keeps whatever text it already had.
                for (int i = 0; i < edFrom.Properties.Items.Count; i++)
                {
                    if (edFrom.Properties.Items[i].ToString().ToLower().Contains(edFilter.Text.ToLower()))
                    {
                        edFrom.Text = edFrom.Properties.Items[i].ToString();
                        break;
                    }
                }
            }
            edTo.Text = ADimension._ConvertToUnit;
        }



        private void edTo_EditValueChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Swaps the From and To units. Each assignment fires its TextChanged handler, so the node
        /// is saved twice. For From "m" and To "ft", the first step leaves both at "ft", and the
        /// second sets To to "m".
        /// </summary>
        private void btnReverse_Click(object sender, EventArgs e)
        {
            if (!(edFrom.Text == null || edTo.Text == null))
            {
                string fromText = edFrom.Text;
                edFrom.Text = edTo.Text;
                edTo.Text = fromText;

            }
        }
        /// <summary>
        /// Saves the previously focused dimension's XML owner, then rebuilds the unit combos for
        /// the newly focused one.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                DimensionUnits du = e.OldNode.Tag as DimensionUnits;
                du._XmlOwner.SaveCollection();
                BuildTree(e.Node.Tag as DimensionUnits);
            }
        }
        /// <summary>
        /// The typed text goes to both _CurrentValue, whose setter already recalculates, and the
        /// node's _ValueToConvert. RecalculateValues then runs once more.
        /// </summary>
        private void edValueFrom_EditValueChanged(object sender, EventArgs e)
        {
            DimensionUnits du = treeList1.FocusedNode != null ? treeList1.FocusedNode.Tag as DimensionUnits : null;
            _CurrentValue = edValueFrom.Text;
            if (du != null)
            {
                du._ValueToConvert = edValueFrom.Text;
            }
            RecalculateValues();
        }
        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking gives the tree keyboard focus, so the incremental search enabled in the
            // designer and the arrow keys act on it.
            treeList1.Focus();
        }
        /// <summary>
        /// Builds the To text from a node in a unit tree. A node with children yields its first
        /// child's text with the node's own text between the class delimiters. A leaf yields its
        /// text with its parent's text, and a top-level leaf yields its text alone, matching the
        /// shape of the items BuildTree lists.
        /// </summary>
        private void trTo_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Node.HasChildren)
                {
                    edTo.Text = e.Node.Nodes.FirstNode.GetValue(0).ToString() + Consts.classDelimiterStart + e.Node.GetValue(0).ToString() + Consts.classDelimiterEnd;
                }
                else
                {
                    if (e.Node.ParentNode != null)
                    {
                        edTo.Text = e.Node.GetValue(0).ToString() + Consts.classDelimiterStart + e.Node.ParentNode.GetValue(0).ToString() + Consts.classDelimiterEnd;
                    }
                    else
                    {
                        edTo.Text = e.Node.GetValue(0).ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as the To handler, applied to edFrom.
        /// </summary>
        private void trFrom_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Node.HasChildren)
                {
                    edFrom.Text = e.Node.Nodes.FirstNode.GetValue(0).ToString() + Consts.classDelimiterStart + e.Node.GetValue(0).ToString() + Consts.classDelimiterEnd;
                }
                else
                {
                    if (e.Node.ParentNode != null)
                    {
                        edFrom.Text = e.Node.GetValue(0).ToString() + Consts.classDelimiterStart + e.Node.ParentNode.GetValue(0).ToString() + Consts.classDelimiterEnd;
                    }
                    else
                    {
                        edFrom.Text = e.Node.GetValue(0).ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Every text change, each keystroke included, stores the From unit on the focused node,
        /// recalculates and saves the node's XML owner.
        /// </summary>
        private void edFrom_TextChanged(object sender, EventArgs e)
        {
            if (treeList1.FocusedNode != null)
            {
                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                du._ConvertFromUnit = edFrom.Text;
                RecalculateValues();
                du._XmlOwner.SaveCollection();
            }
        }
        /// <summary>
        /// Mirror of the From handler for the target unit.
        /// </summary>
        private void edTo_TextChanged(object sender, EventArgs e)
        {
            if (treeList1.FocusedNode != null)
            {
                DimensionUnits du = treeList1.FocusedNode.Tag as DimensionUnits;
                du._ConvertToUnit = edTo.Text;
                RecalculateValues();
                du._XmlOwner.SaveCollection();
            }
        }
        private void trFrom_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the From drop-down; edTo has a matching handler.
            if (e.KeyCode == Keys.Enter)
            {
                edFrom.ClosePopup();
            }
        }
        private void edTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                edTo.ClosePopup();
            }
        }
        /// <summary>
        /// Show the About window(Shows version the addin information).
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxAboutClick(object sender, System.EventArgs e)
        {
            // The About form is shown through the licensing helper, which is disposed afterwards.
            using (AdxThreadInfo thrdInfo = new AdxThreadInfo())
            {
                thrdInfo.ShowAboutForm(false);
            }
        }
        /// <summary>
        /// Activate the addin.
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxActivateClick(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo thrdInfo = new AdxThreadInfo())
            {
                // Path.GetFileName leaves a bare file name unchanged, so this resolves to help.chm
                // in the add-in directory.
                string helpFileName = System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("help.chm"));
                // When Method2 returns true, the Activate button is hidden, the same state the
                // constructor sets for an activated copy.
                if (thrdInfo.AppObject.Method2("Measurement Units Converter for Microsoft Excel", helpFileName, "Excel"))
                {
                    taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }
        /// <summary>
        /// Open the addin help topic
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxHelpClick(object sender, System.EventArgs e)
        {
            string helpFileName = System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("help_cl.chm"));
            // Opens the how-to topic inside help_cl.chm from the add-in directory.
            AddinExpress.Addins.Common.adxHtmlHelp.ShowHelp(helpFileName, "./vc/howto-converter.html");
        }
        /// <summary>
        /// Open the product web-site
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxLogoClick(object sender, System.EventArgs e)
        {
            // Opens the product page through the shell's default handler.
            Process.Start("http://www.addins-vendor.example/excel-addins-collection/index.php");
        }
        /// <summary>
        /// Show the Options form
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxOptionsClick(object sender, System.EventArgs e)
        {
            // Options may change which dimensions and units are visible. After OK, the tree is
            // rebuilt, filtered when filter text is present, and the module rebuilds its ribbon
            // converter; Cancel leaves everything as it was.
            using (OptionsForm frmOptions = new OptionsForm(AddInMod.RootCollection, false))
            {
                if (frmOptions.ShowDialog() == DialogResult.OK)
                {
                    //change addin interface
                    if (!String.IsNullOrEmpty(edFilter.Text))
                    {
                        //build dimensions tree with filter results
                        treeList1.ClearNodes();
                        BuildDimensionsControl(SearchMeashurements(edFilter.Text));
                    }
                    else
                    {
                        BuildDimensionsControl();
                    }
                    AddinModule adxModule = AddinModule.CurrentInstance;
                    adxModule.BuildRibbonConverter();
                }
            }
        }
        /// <summary>
        /// Open the mail client with addin support mail
        /// </summary>
        /// <param name="sender">Event provider</param>
        /// <param name="e">Event argument</param>
        private void taskPaneTemplate1_AdxSupportClick(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo thrdInfo = new AdxThreadInfo())
            {
                // The generated support-mail string is handed to the shell to open.
                Process.Start(thrdInfo.GenerateSupportMail("Measurement Units Converter for Microsoft Excel", false));
            }
        }

        /// <summary>
        /// Target address for conversions, kept without its sheet prefix. "Sheet1!$A$1:$B$3"
        /// becomes "$A$1:$B$3" and is copied into edSecondRange. A '!' at index 0 is not stripped,
        /// since only positions above 0 count.
        /// </summary>
        internal string UsedRangeAddress
        {
            get { return fUsedRangeAddress; }
            set
            {
                fUsedRangeAddress = value;
                int sep = fUsedRangeAddress.IndexOf('!');
                if (sep > 0)
                {
                    fUsedRangeAddress = fUsedRangeAddress.Remove(0, sep + 1);
                }
                edSecondRange.Text = fUsedRangeAddress;

            }
        }

        /// <summary>
        /// Grows a range to the block of data around it. Inside an Excel table it returns the
        /// table's data body, or the range's first cell when the table has no rows. Otherwise it
        /// expands the range and trims it to used data, falling back to the original range on null.
        /// Table members are reached through late-bound property calls.
        /// </summary>
        public Excel.Range AutoExpandRange(Excel.Range ARange)
        {
            Excel.Range resultRange = null;
            if (AddinExpress.Addins.Common.XL.adxRangeUtils.HasListObject(ARange))
            {
                object listObject = ARange.GetType().InvokeMember("ListObject", System.Reflection.BindingFlags.GetProperty, null, ARange, null);
                object listRows = listObject.GetType().InvokeMember("ListRows", System.Reflection.BindingFlags.GetProperty, null, listObject, null);
                int count = (int)listRows.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, listRows, null);
                if (count > 0)
                {
                    resultRange = listObject.GetType().InvokeMember("DataBodyRange", System.Reflection.BindingFlags.GetProperty, null, listObject, null) as Excel.Range;
                }
                else
                {
                    resultRange = ARange.Cells[1, 1] as Excel.Range;
                }
            }
            else
            {
                resultRange = AddinExpress.Addins.Common.XL.adxRangeUtils.GetUsedDataRange(AddinExpress.Addins.Common.XL.adxRangeUtils.ExpandRange(ARange));
                if (resultRange == null)
                {
                    resultRange = ARange;
                }
            }
            return resultRange;
        }




        /// <summary>
        /// Computes a position for the range input box from the XLDESK child window's rectangle and
        /// the screen DPI. GetDeviceCaps returns an integer, so dividing by 72 is integer division.
        /// At 96 DPI both factors are 1, and any integer modulo 1 is 0, so Left and Top both come
        /// out 0.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref AddinExpress.AddIns.Common.WinAPI.WinAPI.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            float PX = 0;
            float PY = 0;
            System.IntPtr Work = AddinExpress.AddIns.Common.WinAPI.WinAPI.FindWindowEx(this.Handle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (Work != System.IntPtr.Zero)
            {
                AddinExpress.AddIns.Common.WinAPI.WinAPI.GetWindowRect(Work, ref R);
            }
            // The screen device context is released in finally even if a capability query throws.
            System.IntPtr dc = AddinExpress.AddIns.Common.WinAPI.WinAPI.GetDC(IntPtr.Zero);

            try
            {
                PX = AddinExpress.AddIns.Common.WinAPI.WinAPI.GetDeviceCaps(dc, AddinExpress.AddIns.Common.WinAPI.WinAPI.DeviceCap.LOGPIXELSX) / 72;
                PY = AddinExpress.AddIns.Common.WinAPI.WinAPI.GetDeviceCaps(dc, AddinExpress.AddIns.Common.WinAPI.WinAPI.DeviceCap.LOGPIXELSY) / 72;
            }
            finally
            {
                AddinExpress.AddIns.Common.WinAPI.WinAPI.ReleaseDC(IntPtr.Zero, dc);
            }
            R.Left = (Ctrl.ClientRectangle.X - R.Left) % (int)PY;
            R.Top = (Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) % (int)PX;
        }

        /// <summary>
        /// Asks for a range with Excel's InputBox of type 8, which returns a Range, or false on
        /// cancel. With ASelectCurrentRegion and an empty address, the auto-expanded selection
        /// prefills the box. Returns false only on cancel; a chosen range rewrites ARangeAddress,
        /// and any other result type throws.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)   
        {
            bool CanContinue = true;
            Excel.XlReferenceStyle refStyle = AddInMod.ExcelApp.ReferenceStyle;
            if (ASelectCurrentRegion && ARangeAddress == string.Empty)
            {
                try
                {
                    ARangeAddress = AutoExpandRange(AddInMod.ExcelApp.Selection as Excel.Range).get_AddressLocal(null, null, refStyle, false, null);
                }
                catch
                {
                    // Any failure while expanding the selection surfaces as a plain Exception with
                    // an empty message.
                    throw new Exception("");
                }
            }
            AddInMod.ExcelApp.Cursor = Excel.XlMousePointer.xlNorthwestArrow;

            //calc form pos
            AddinExpress.AddIns.Common.WinAPI.WinAPI.RECT R;
            R = new AddinExpress.AddIns.Common.WinAPI.WinAPI.RECT();
            CalcPosition(AUnderControl, ref R);

            //parking form focus
            IntPtr hWnd = AddinExpress.AddIns.Common.WinAPI.WinAPI.GetFocus();
            this.Enabled = false;
            object variant = null;
            try
            {
                //show excel range input box
                variant = AddInMod.ExcelApp.InputBox(AMessageText, "Measurement Units Converter for Microsoft Excel", ARangeAddress, R.Left, R.Top, Type.Missing, Type.Missing, 8);
            }
            finally
            {
                this.Enabled = true;
                AddInMod.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
                AddinExpress.AddIns.Common.WinAPI.WinAPI.SetFocus(hWnd);
            }
            if (variant is Excel.Range)
            {
                //parse input box result
                Excel.Range rng = (variant as Excel.Range);
                if (rng != null)
                {
                    try
                    {
                        // An empty range clears the address. Otherwise the address is written in
                        // the current reference style, in external form only when AExternalAddress
                        // is set.
                        if (rng.Cells.Count == 0)
                        {
                            ARangeAddress = "";
                        }
                        else 
                        {
                            ARangeAddress = rng.get_AddressLocal(Type.Missing, Type.Missing, refStyle, AExternalAddress, Type.Missing);
                        }
                    }
                    finally
                    {
                        if (rng != null)
                        {
                            // The Range is released as soon as its address has been read.
                            Marshal.ReleaseComObject(rng);
                        }
                    }
                }
            }
            else if (variant is bool && (bool)variant == false)
            {
                CanContinue = false;
            }
            else
            {
                throw new Exception("Application.InputBox has returned value of unexpected type.");
            }
            return CanContinue;
        }

        /// <summary>
        /// Enables or disables a control and all its descendants through the Win32 EnableWindow
        /// call on their handles. Controls without a handle are skipped, but their children are
        /// still visited.
        /// </summary>
        internal void EnableControl(Control control, bool enabled)
        {

            if (control.IsHandleCreated)
            {
                AddinExpress.AddIns.Common.WinAPI.WinAPI.EnableWindow(control.Handle, enabled);
            }
            if (control.Controls.Count > 0)
                foreach (Control control_variable in control.Controls)
                    EnableControl(control_variable, enabled);
        }

        /// <summary>
        /// Lets the user pick the target range with InputBox type 8 at screen position 100,100,
        /// prefilled with the current address. A chosen range is stored in absolute external form,
        /// which the UsedRangeAddress setter cuts at the '!', and is then selected in Excel; cancel
        /// changes nothing. The whole pane stays disabled until finally.
        /// </summary>
        private void edSecondRange_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            EnableControl(this, false);
            try
            {

                object variant = AddInMod.ExcelApp.InputBox(Consts.msgPromptSelectionRange, "Measurement Units Converter for Microsoft Excel", fUsedRangeAddress, 100, 100, Type.Missing, Type.Missing, 8);
                if (variant is Excel.Range)
                {
                    this.UsedRangeAddress = (variant as Excel.Range).get_AddressLocal(true, true, AddInMod.ExcelApp.ReferenceStyle, true, null);

                    (variant as Excel.Range).Select();
                    AddinExpress.Addins.Common.adxUtils.ReleaseComObject(variant);
                }
            }
            finally
            {
                EnableControl(this, true);
            }
        }

        #endregion ExpanceXLAddinPane member

        #region Members
        /// <summary>
        /// Last value set through _CurrentValue; null until the first assignment.
        /// </summary>
        object currentValue = null;
        /// <summary>
        /// Unit labels from the most recent BuildTree call, in the order they were added to both
        /// combos.
        /// </summary>
        ArrayList unitItems = null;
        /// <summary>
        /// Address without sheet prefix, written only through UsedRangeAddress and used as the
        /// InputBox default.
        /// </summary>
        string fUsedRangeAddress;


        #endregion

        #region AXPane event
        internal void DoColorThemeChanged(AddinExpress.MSO.OfficeColorScheme theme)
        {


        }

        private void ValuesConverterCombo_ADXCloseButtonClick(object sender, AddinExpress.XL.ADXCloseButtonClickEventArgs e)
        {

        }

        private void ValuesConverterCombo_ADXSplitterMove(object sender, AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {

            Size newSize = e.NewRegionSize;
            // Stops the pane from being dragged narrower than 280 divided by
            // AutoScaleFactor.Width; at a factor of 1.25 the limit is 224. A move is cancelled
            // only when it is under the limit and narrower than the pane's current width, so
            // widening is always allowed.
            if (newSize.Width < 280 / this.AutoScaleFactor.Width)
            {
                if ((this.Width - e.NewRegionSize.Width) > 0)
                {
                    e.Cancel = true;
                }
            }
        }

        private void ValuesConverterCombo_ResizeEnd(object sender, EventArgs e)
        {

        }

        private void ValuesConverterCombo_Resize(object sender, EventArgs e)
        {

        }


        private void chDigitsOnly_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void edFrom_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Filter edits only start timer1, set to 300 ms; the tree is rebuilt on the tick, not
        /// inside this handler.
        /// </summary>
        private void comboBoxEdit1_TextChanged(object sender, EventArgs e)
        {
            timer1.Start();
        }


        /// <summary>
        /// Collects the visible dimensions whose type name, or any of whose unit names or systems,
        /// contains the filter, ignoring letter case. Each dimension is added once, in collection
        /// order. An empty filter would match every visible dimension, but the shown callers pass
        /// only non-empty text.
        /// </summary>
        private List<DimensionUnits> SearchMeashurements(string AFilterStr)
        {
            List<DimensionUnits> resultList = new List<DimensionUnits>();
            for (int j = 0; j < AddInMod.RootCollection.Count; j++)
            {
                if (AddInMod.RootCollection[j].DimXml.Visible)
                {
                    for (int i = 0; i < AddInMod.RootCollection[j].DimXml.Collection.Count; i++)
                    {
                        if (AddInMod.RootCollection[j].DimXml.Collection[i].Visible)
                        {
                            DimensionUnits du = AddInMod.RootCollection[j].DimXml.Collection[i];
                            if (du._Type.ToLower().Contains(AFilterStr.ToLower()) && resultList.IndexOf(du)<0)
                            {
                                resultList.Add(du);
                            }
                            for (int u = 0; u < du.Count; u++)
                            {
                                if (du[u]._Name.ToLower().Contains(AFilterStr.ToLower()) || du[u]._System.ToLower().Contains(AFilterStr.ToLower()))
                                {
                                    if (resultList.IndexOf(du) < 0)
                                    {
                                        resultList.Add(du);
                                    }
                                }
                            }                            
                        }
                    }
                }
            }
            return resultList;
        }
        /// <summary>
        /// The tick rebuilds the tree, filtered or full, then stops the timer until the next filter
        /// edit starts it again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(edFilter.Text))
            {
                //build dimensions tree with filter results
                treeList1.ClearNodes();
                BuildDimensionsControl(SearchMeashurements(edFilter.Text));
            }
            else
            {
                BuildDimensionsControl();
            }
            timer1.Stop();
        }
        /// <summary>
        /// Keeps a most-recent-first history of at most 10 filters. Only text not already listed is
        /// added: items are dropped from the end until 9 remain, then the new text goes to the
        /// front, so a full list of 10 loses its last entry.
        /// </summary>
        private void edFilter_Leave(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(edFilter.Text))
            {
                if (edFilter.Properties.Items.IndexOf(edFilter.Text)==-1)
                {
                    while(edFilter.Properties.Items.Count>=10)
                    {
                        edFilter.Properties.Items.Remove(edFilter.Properties.Items[edFilter.Properties.Items.Count-1]);
                    }
                    edFilter.Properties.Items.Insert(0, edFilter.Text);
                }
            }
        }

        private void ValuesConverterCombo_ADXAfterTaskPaneHide(object sender, AddinExpress.XL.ADXAfterTaskPaneHideEventArgs e)
        {
            // Persists filter text and history each time the pane is hidden; RegistryLoad reads
            // them back at construction.
            RegistrySave();
        }

        private void ValuesConverterCombo_Load(object sender, EventArgs e)
        {
            DoColorThemeChanged(AddinModule.CurrentInstance.OfficeColorScheme);
        }

        #region Designer

        /// <summary>
        /// Designer container. Dispose disposes it together with the components registered in it,
        /// such as barManager1, popupMenu1 and timer1.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AddinExpress.AddIns.Templates.TaskPaneTemplate taskPaneTemplate1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DropDownButton btnConvert;
        private DevExpress.XtraEditors.SimpleButton btnReverse;
        private DevExpress.XtraEditors.LabelControl lblTO;
        private DevExpress.XtraEditors.LabelControl lblFrom;
        private DevExpress.XtraEditors.LabelControl lblWhat;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.ButtonEdit edResult;
        private DevExpress.XtraEditors.LabelControl lblResult;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraEditors.ComboBoxEdit edTo;
        private DevExpress.XtraEditors.ComboBoxEdit edFrom;
        private DevExpress.XtraEditors.TextEdit edValueFrom;
        /// <summary>
        /// Public, and hidden by the designer settings; every convert action reads its address
        /// text.
        /// </summary>
        public DevExpress.XtraEditors.ButtonEdit edSecondRange;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.ComboBoxEdit edFilter;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The header holds the quick filter, its label and the hidden range
        /// editor. The body holds the dimension tree above a panel with the value, From, To and
        /// result editors and a Convert drop-down whose menu offers the comment and strip actions.
        /// It also sets timer1 to 300 ms and wires every handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValuesConverterCombo));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.taskPaneTemplate1 = new AddinExpress.AddIns.Templates.TaskPaneTemplate();
            this.edFilter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.edValueFrom = new DevExpress.XtraEditors.TextEdit();
            this.edTo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edFrom = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edResult = new DevExpress.XtraEditors.ButtonEdit();
            this.lblResult = new DevExpress.XtraEditors.LabelControl();
            this.btnConvert = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnReverse = new DevExpress.XtraEditors.SimpleButton();
            this.lblTO = new DevExpress.XtraEditors.LabelControl();
            this.lblFrom = new DevExpress.XtraEditors.LabelControl();
            this.lblWhat = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.taskPaneTemplate1.HeaderPanel.SuspendLayout();
            this.taskPaneTemplate1.InnerPanel.SuspendLayout();
            this.taskPaneTemplate1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edValueFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResult.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // taskPaneTemplate1
            // 
            this.taskPaneTemplate1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.taskPaneTemplate1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // taskPaneTemplate1.Header
            // 
            this.taskPaneTemplate1.HeaderPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskPaneTemplate1.Header.BackgroundImage")));
            this.taskPaneTemplate1.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.edFilter);
            this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.edSecondRange);
            this.taskPaneTemplate1.HeaderPanel.Controls.Add(this.labelControl1);
            this.taskPaneTemplate1.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskPaneTemplate1.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.taskPaneTemplate1.HeaderPanel.Name = "Header";
            this.taskPaneTemplate1.HeaderPanel.Size = new System.Drawing.Size(300, 34);
            this.taskPaneTemplate1.HeaderPanel.TabIndex = 7;
            // 
            // taskPaneTemplate1.Panel
            // 
            this.taskPaneTemplate1.InnerPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.taskPaneTemplate1.InnerPanel.Appearance.BackColor2 = System.Drawing.Color.White;
            this.taskPaneTemplate1.InnerPanel.Appearance.BorderColor = System.Drawing.Color.FromArgb(35, 87, 140);
            this.taskPaneTemplate1.InnerPanel.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.taskPaneTemplate1.InnerPanel.Appearance.Options.UseBackColor = true;
            this.taskPaneTemplate1.InnerPanel.Appearance.Options.UseBorderColor = true;
            this.taskPaneTemplate1.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.treeList1);
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.panelControl2);
            this.taskPaneTemplate1.InnerPanel.Controls.Add(this.panelControl1);
            this.taskPaneTemplate1.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskPaneTemplate1.InnerPanel.Location = new System.Drawing.Point(6, 34);
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.taskPaneTemplate1.InnerPanel.LookAndFeel.UseWindowsXPTheme = true;
            this.taskPaneTemplate1.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskPaneTemplate1.InnerPanel.Name = "Panel";
            this.taskPaneTemplate1.InnerPanel.Padding = new System.Windows.Forms.Padding(6);
            this.taskPaneTemplate1.InnerPanel.Size = new System.Drawing.Size(288, 408);
            this.taskPaneTemplate1.InnerPanel.TabIndex = 11;
            this.taskPaneTemplate1.Location = new System.Drawing.Point(0, 0);
            this.taskPaneTemplate1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.taskPaneTemplate1.MinimumSize = new System.Drawing.Size(125, 125);
            this.taskPaneTemplate1.Name = "taskPaneTemplate1";
            this.taskPaneTemplate1.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.taskPaneTemplate1.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Always;
            this.taskPaneTemplate1.Size = new System.Drawing.Size(300, 474);
            this.taskPaneTemplate1.TabIndex = 0;
            this.taskPaneTemplate1.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxAboutClick);
            this.taskPaneTemplate1.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxHelpClick);
            this.taskPaneTemplate1.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxSupportClick);
            this.taskPaneTemplate1.AdxOptionsClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxOptionsClick);
            this.taskPaneTemplate1.AdxLogoClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxLogoClick);
            this.taskPaneTemplate1.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.taskPaneTemplate1_AdxActivateClick);
            // 
            // edFilter
            // 
            this.edFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edFilter.EnterMoveNextControl = true;
            this.edFilter.Location = new System.Drawing.Point(71, 7);
            this.edFilter.MenuManager = this.barManager1;
            this.edFilter.Name = "edFilter";
            this.edFilter.Properties.AutoComplete = false;
            this.edFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edFilter.Size = new System.Drawing.Size(224, 20);
            this.edFilter.TabIndex = 6;
            this.edFilter.TextChanged += new System.EventHandler(this.comboBoxEdit1_TextChanged);
            this.edFilter.Leave += new System.EventHandler(this.edFilter_Leave);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2});
            this.barManager1.MaxItemId = 2;
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Convert and add results as comments";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Convert and remove text from the cells";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // edSecondRange
            // 
            this.edSecondRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.edSecondRange.Location = new System.Drawing.Point(237, 6);
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSecondRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null)});
            this.edSecondRange.Size = new System.Drawing.Size(57, 22);
            this.edSecondRange.TabIndex = 0;
            this.edSecondRange.Visible = false;
            this.edSecondRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSecondRange_ButtonClick);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new System.Drawing.Point(7, 11);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(55, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Quick filter:";
            // 
            // treeList1
            // 
            this.treeList1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.treeList1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.treeList1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeList1.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.treeList1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.treeList1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeList1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(101, 145, 191);
            this.treeList1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeList1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(157, 195, 234);
            this.treeList1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeList1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeList1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(6, 6);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowIncrementalSearch = true;
            this.treeList1.OptionsBehavior.AutoMoveRowFocus = true;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.EnableFiltering = true;
            this.treeList1.OptionsBehavior.ImmediateEditor = false;
            this.treeList1.OptionsView.AutoCalcPreviewLineCount = true;
            this.treeList1.OptionsView.EnableAppearanceEvenRow = true;
            this.treeList1.OptionsView.ShowButtons = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowPreview = true;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.Size = new System.Drawing.Size(276, 184);
            this.treeList1.TabIndex = 0;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseClick);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Units of measurement";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(6, 190);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(276, 6);
            this.panelControl2.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(234, 239, 243);
            this.panelControl1.Appearance.BackColor2 = System.Drawing.Color.FromArgb(234, 239, 243);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panelControl1.Controls.Add(this.edValueFrom);
            this.panelControl1.Controls.Add(this.edTo);
            this.panelControl1.Controls.Add(this.edFrom);
            this.panelControl1.Controls.Add(this.edResult);
            this.panelControl1.Controls.Add(this.lblResult);
            this.panelControl1.Controls.Add(this.btnConvert);
            this.panelControl1.Controls.Add(this.btnReverse);
            this.panelControl1.Controls.Add(this.lblTO);
            this.panelControl1.Controls.Add(this.lblFrom);
            this.panelControl1.Controls.Add(this.lblWhat);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(6, 196);
            this.panelControl1.LookAndFeel.SkinName = "Ixnenex_Blue1";
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(276, 206);
            this.panelControl1.TabIndex = 1;
            // 
            // edValueFrom
            // 
            this.edValueFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edValueFrom.EnterMoveNextControl = true;
            this.edValueFrom.Location = new System.Drawing.Point(56, 13);
            this.edValueFrom.MenuManager = this.barManager1;
            this.edValueFrom.Name = "edValueFrom";
            this.edValueFrom.Size = new System.Drawing.Size(205, 20);
            this.edValueFrom.TabIndex = 2;
            this.edValueFrom.EditValueChanged += new System.EventHandler(this.edValueFrom_EditValueChanged);
            // 
            // edTo
            // 
            this.edTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edTo.EnterMoveNextControl = true;
            this.edTo.Location = new System.Drawing.Point(56, 105);
            this.edTo.MenuManager = this.barManager1;
            this.edTo.Name = "edTo";
            this.edTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edTo.Properties.ImmediatePopup = true;
            this.edTo.Size = new System.Drawing.Size(205, 20);
            this.edTo.TabIndex = 7;
            this.edTo.TextChanged += new System.EventHandler(this.edTo_TextChanged);
            // 
            // edFrom
            // 
            this.edFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edFrom.EnterMoveNextControl = true;
            this.edFrom.Location = new System.Drawing.Point(56, 50);
            this.edFrom.MenuManager = this.barManager1;
            this.edFrom.Name = "edFrom";
            this.edFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edFrom.Properties.ImmediatePopup = true;
            this.edFrom.Size = new System.Drawing.Size(205, 20);
            this.edFrom.TabIndex = 4;
            this.edFrom.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edFrom_ButtonClick);
            this.edFrom.TextChanged += new System.EventHandler(this.edFrom_TextChanged);
            // 
            // edResult
            // 
            this.edResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edResult.EnterMoveNextControl = true;
            this.edResult.Location = new System.Drawing.Point(56, 141);
            this.edResult.Name = "edResult";
            this.edResult.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(234, 239, 243);
            this.edResult.Properties.Appearance.Options.UseBackColor = true;
            this.edResult.Properties.AppearanceReadOnly.Options.UseTextOptions = true;
            this.edResult.Properties.AppearanceReadOnly.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edResult.Properties.ReadOnly = true;
            this.edResult.Size = new System.Drawing.Size(205, 20);
            this.edResult.TabIndex = 9;
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(13, 144);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(34, 13);
            this.lblResult.TabIndex = 8;
            this.lblResult.Text = "Result:";
            // 
            // btnConvert
            // 
            this.btnConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConvert.DropDownControl = this.popupMenu1;
            this.btnConvert.Location = new System.Drawing.Point(174, 171);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(87, 23);
            this.btnConvert.TabIndex = 10;
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // btnReverse
            // 
            this.btnReverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReverse.Image = ((System.Drawing.Image)(resources.GetObject("btnReverse.Image")));
            this.btnReverse.Location = new System.Drawing.Point(235, 76);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(26, 23);
            this.btnReverse.TabIndex = 5;
            this.btnReverse.ToolTip = "Reverse";
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // lblTO
            // 
            this.lblTO.Location = new System.Drawing.Point(13, 108);
            this.lblTO.Name = "lblTO";
            this.lblTO.Size = new System.Drawing.Size(16, 13);
            this.lblTO.TabIndex = 6;
            this.lblTO.Text = "To:";
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(13, 53);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(28, 13);
            this.lblFrom.TabIndex = 3;
            this.lblFrom.Text = "From:";
            // 
            // lblWhat
            // 
            this.lblWhat.Location = new System.Drawing.Point(13, 16);
            this.lblWhat.Name = "lblWhat";
            this.lblWhat.Size = new System.Drawing.Size(30, 13);
            this.lblWhat.TabIndex = 1;
            this.lblWhat.Text = "Value:";
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ValuesConverterCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(300, 474);
            this.Controls.Add(this.taskPaneTemplate1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ValuesConverterCombo";
            this.Text = "Measurement Units Converter for Microsoft Excel";
            this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.ValuesConverterCombo_ADXAfterTaskPaneHide);
            this.ADXCloseButtonClick += new AddinExpress.XL.ADXCloseButtonClickEventHandler(this.ValuesConverterCombo_ADXCloseButtonClick);
            this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.ValuesConverterCombo_ADXSplitterMove);
            this.Load += new System.EventHandler(this.ValuesConverterCombo_Load);
            this.ResizeEnd += new System.EventHandler(this.ValuesConverterCombo_ResizeEnd);
            this.Resize += new System.EventHandler(this.ValuesConverterCombo_Resize);
            this.taskPaneTemplate1.HeaderPanel.ResumeLayout(false);
            this.taskPaneTemplate1.HeaderPanel.PerformLayout();
            this.taskPaneTemplate1.InnerPanel.ResumeLayout(false);
            this.taskPaneTemplate1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edValueFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResult.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
