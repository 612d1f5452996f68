/*
 * Merges a lookup table into a master table in Excel by writing worksheet formulas into temporary
 * helper columns and turning their results into constants. Run puts Excel into a quiet batch mode,
 * calls ProcessLookupData, and then restores the settings it saved and raises AfterFinish in a
 * finally block. ProcessLookupData joins the key columns of each row into one text key and sorts
 * the lookup keys. It then locates each master key with MATCH and INDEX, fills inserted columns,
 * updates chosen master columns, colors updated cells and can append unmatched lookup rows. The
 * work runs in row blocks, so the progress control advances and InterruptSearch, reached through
 * Application.DoEvents, can stop the merge between blocks. The Validate methods and
 * CheckSharedWorkbook are separate entry points that reject ranges the merge cannot handle.
 */
namespace AddinExpress.AddIns.XLMergeTables.Actions {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Xsl;
    using AddinExpress.XL;
    using AddinExpress.AddIns.XLMergeTables.Classes;
    using XL = Addins.Common.XL;
    using Common = Addins.Common;
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Merge tables task.
    /// </summary>
    internal sealed class ActionProcess
    {
        #region ActionProcessEvent event

        /// <summary>
        /// Signature for BeforeStart and ProcessRows; the sender is this task, so handlers can read
        /// its sources and counters.
        /// </summary>
        public delegate void ActionProcessEvent(ActionProcess Sender);

        #endregion ActionProcessEvent event

        #region ActionProcessFinishEvent event

        /// <summary>
        /// Signature for AfterFinish; Success is true whenever InterruptSearch was not called, even
        /// if processing threw, because DoFinishSearch runs from Run's finally block.
        /// </summary>
        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

        #endregion ActionProcessFinishEvent event

        #region ColumnMapItem class

        /// <summary>
        /// Pairs a master column with a lookup column and the action that links them.
        /// ProcessLookupData builds a list of these to know which lookup columns to copy into
        /// appended rows and which inserted columns take a lookup column's width.
        /// </summary>
        private class ColumnMapItem
        {
            #region Constructors

            /// <summary>
            /// Both indexes are 1-based positions within each table's DataRange, used with Cells[1,
            /// index]; for inserted columns the master index lies past the original columns.
            /// </summary>
            public ColumnMapItem(int Table1ColumnIndex, int Table2ColumnIndex,
                                 ColumnActionType ActionType)
            {
                this.Table1ColumnIndex = Table1ColumnIndex;
                this.Table2ColumnIndex = Table2ColumnIndex;
                this.ActionType = ActionType;
            }

            #endregion Constructors

            #region Properties

            public int Table1ColumnIndex { get; private set; }

            public int Table2ColumnIndex { get; private set; }

            /// <summary>
            /// MatchWith for key pairs, UpdateValuesIn for updated columns, AddToTheEnd for
            /// inserted columns; only AddToTheEnd is tested later, when column widths are copied.
            /// </summary>
            public ColumnActionType ActionType { get; private set; }

            #endregion Properties
        }

        #endregion ColumnMapItem class

        #region Variables

        /// <summary>
        /// Read throughout the merge: key trimming, status column, filtered rows only, update
        /// rules, coloring and appending of new rows.
        /// </summary>
        public readonly AppOptions Options;
        /// <summary>
        /// Set by InterruptSearch, reset by DoStartSearch and polled by CancelProcessing between
        /// blocks; it also decides the Success flag passed to AfterFinish.
        /// </summary>
        private bool searchStopped = false;

        /// <summary>
        /// Rows per block when formulas are written and converted; each block is one progress step
        /// and one chance to cancel. For example, 2500 master rows form 3 blocks of 1000, 1000 and
        /// 500.
        /// </summary>
        private int MAX_BLOCK_ROWS_COUNT = 1000;

        /// <summary>
        /// Its ResultRowsCount is reset to zero at the start of each ProcessLookupData call.
        /// </summary>
        public readonly ActionResult ActionResult;
        /// <summary>
        /// Master table: its DataRange receives updates, inserted columns and appended rows, and it
        /// holds the counters that GetFinalMessage reports.
        /// </summary>
        public readonly RangeSource FirstSource;
        /// <summary>
        /// Lookup table: only helper columns are added beside its data, and those are deleted in
        /// the final cleanup of ProcessLookupData.
        /// </summary>
        public readonly xlRange SecondSource;

        #endregion Variables

        #region Events

        /// <summary>
        /// Raised by DoStartSearch at the start of Run, after the counters and the stop flag are
        /// reset.
        /// </summary>
        public event ActionProcessEvent BeforeStart;
        public event ActionProcessFinishEvent AfterFinish;

        #endregion Events

        #region Constructor

        /// <summary>
        /// Both sources receive this instance, so they can reach Options and the other members of
        /// this task.
        /// </summary>
        public ActionProcess(AppOptions AOptions)
        {
            this.Options = AOptions;
            this.ActionResult = new ActionResult();
            this.FirstSource = new RangeSource(this);
            this.SecondSource = new xlRange(this);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returns the longest text length among the cells spanned by ARange, and cells holding
        /// errors count as 0. The expression goes through Worksheet.Evaluate by late binding with
        /// the English culture, so the function names are read in English whatever the user's
        /// locale. For example, keys of 12, 40 and 300 characters give 300.
        /// </summary>
        int CalculateMaxValueLength(Excel.Range ARange)
        {
            int Result = 0;
            Excel.Worksheet workSheet = null;
            Excel.Range workRange = null;
            Excel.Areas ranges = null;
            try
            {
                workSheet = ARange.Worksheet as Excel.Worksheet;
                ranges = ARange.Areas as Excel.Areas;
                Excel.Range lastRange = ranges[ranges.Count];
                // A block limited to visible rows can have several areas; one span from the first
                // cell of the first area to the last cell of the last area lets a single LEN
                // expression measure every key in the block.
                workRange = workSheet.get_Range(ranges[1].Cells[1, 1], lastRange.Cells[lastRange.Rows.Count, lastRange.Columns.Count]);

                string em;
                // IFERROR exists from Excel 2007 on; older versions get the equivalent
                // IF(ISERROR(...)) form, which repeats the LEN call.
                if (XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2007) {
                    em = String.Format(
                         "=MAX(IFERROR(LEN({0}),0))",
                         XL.adxRangeUtils.Address(workRange, true, true, XL.adxExcelUtils.Application.ReferenceStyle)
                    );
                } else {
                    em = String.Format(
                        "=MAX(IF(ISERROR(LEN({0})),0,LEN({0})))",
                        XL.adxRangeUtils.Address(workRange, true, true, XL.adxExcelUtils.Application.ReferenceStyle)
                    );
                }

                // Evaluate returns the numeric result boxed as a double, so it is unboxed as
                // double before being truncated to int.
                Result = (int)(double)workSheet.GetType().InvokeMember(
                    "Evaluate", BindingFlags.Default | BindingFlags.InvokeMethod, null,
                    workSheet, new Object[] { em }, XL.adxExcelUtils.Application.EnglishCulture
                );
                return Result;
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(ranges);
                ranges = null;
                Common.adxUtils.ReleaseComObject(workSheet);
                workSheet = null;
            }
        }

        /// <summary>
        /// Returns how many tab separators CreateConcatenationFormulaR1C1 puts into a key: one for
        /// a single key column, otherwise one fewer than the column count. For example, 1 column
        /// gives 1 and 3 columns give 2. ProcessLookupData treats a key of exactly this length as
        /// carrying no key data.
        /// </summary>
        int GetKeyValueSeparatorsCount(IList<xlColumnListItem> AKeyColumnList)
        {
            int Result = 0;
            if (AKeyColumnList.Count == 1)
                Result = 1;
            else
                Result = AKeyColumnList.Count - 1;
            return Result;
        }

        /// <summary>
        /// Builds one R1C1 formula, relative to the first cell of AFormulaRange, that joins a row's
        /// key cells into one upper-case text key. The text starts with a quoted apostrophe, puts a
        /// tab between key cells and, for a single key column, adds a trailing tab, so the tab
        /// count matches GetKeyValueSeparatorsCount. With IgnoreExtraSpaces each cell is wrapped in
        /// TRIM(CLEAN(...)). For two key columns A and B the result reads
        /// =UPPER("'"&amp;A&amp;"&lt;tab&gt;"&amp;B), with A and B as relative R1C1 references.
        /// </summary>
        string CreateConcatenationFormulaR1C1(Excel.Range ADataRange, Excel.Range AFormulaRange,
                                          IList<xlColumnListItem> AKeyColumnList)
        {
            string Result = String.Empty;

            Excel.Range tmpRange = null;
            Excel.Range colRange = null;

            try
            {
                colRange = null;
                var sb = new StringBuilder(3000);
                sb.Append("\"'\"&");
                tmpRange = AFormulaRange.Cells[1, 1] as Excel.Range;
                var i = 0;
                foreach (var Item in AKeyColumnList)
                {
                    i++;
                    try
                    {
                        // Uses a cell in the first data row, so the relative address taken from
                        // the first formula cell points at the same row's key cell wherever the
                        // formula is filled in the column.
                        colRange = ADataRange.Cells[1, Item.ColumnIndex] as Excel.Range;
                        sb.Append(i > 1 ? "&" : String.Empty);
                        sb.AppendFormat(Options.IgnoreExtraSpaces
                                            ? "TRIM(CLEAN({0}))"
                                            : "{0}", XL.adxRangeUtils.AddressR1C1(colRange, false, false, false,
                                                         tmpRange));
                        // The tab follows every key cell but the last; the single-column case
                        // still gets one, so a lone blank key has length 1.
                        sb.Append(AKeyColumnList.Count == 1 || i < AKeyColumnList.Count
                                      ? String.Format("&\"{0}\"", "\t")
                                      : String.Empty);
                    }
                    finally
                    {
                        Common.adxUtils.ReleaseComObject(colRange);
                        colRange = null;
                    }
                }
                // The joined text is upper-cased, so the keys from both tables are in one case
                // form before they are compared.
                Result = String.Format("=UPPER({0})", sb.ToString());
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(tmpRange);
                tmpRange = null;
            }

            return Result;
        }

        /// <summary>
        /// Runs the whole merge. It stores the lookup BaseRange in the shared temporary options,
        /// resets state and raises BeforeStart. It then sets a wait cursor, turns off screen
        /// updating, user input, the clipboard pane, events and list auto-expansion, and sets
        /// calculation to manual. The finally block puts back the settings it saved and raises
        /// AfterFinish, also when ProcessLookupData throws; the exception still reaches the caller.
        /// </summary>
        public void Run()
        {
            bool toStartDialogForm = false;
            AppOptions.TemporaryOptions.SecondRangeSave = SecondSource.BaseRange;
            this.DoStartSearch();

            XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlWait;
            XL.adxExcelUtils.Application.ScreenUpdating = false;
            XL.adxExcelUtils.Application.Interactive = false;
            Boolean clipBoardVisible = XL.adxExcelUtils.Application.ClipboardWindowVisible;
            XL.adxExcelUtils.Application.ClipboardWindowVisible = false;

            // toStartDialogForm holds the previous EnableEvents value for the finally block; with
            // events off, the many cell writes below do not fire workbook event handlers.
            toStartDialogForm = XL.adxExcelUtils.Application.EnableEvents;
            XL.adxExcelUtils.Application.EnableEvents = false;
            object autoCorrect = null;
            bool result = false;
            // From Excel 2003 on, AutoCorrect is reached by late binding. AutoExpandListRange is
            // saved in result and turned off, so writing into columns beside a list does not make
            // Excel extend the list by itself.
            if (XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2003) {
                autoCorrect = XL.adxExcelUtils.Application.excelApp.GetType()
                    .InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, XL.adxExcelUtils.Application.excelApp, null)
                ;
                result =
                    (bool)
                    autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect,
                                                       null);
                autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect,
                                                   new object[] { false });
            }
            // The calculation mode is saved and set to manual; formulas written during the merge
            // are still calculated as they are entered, and the old mode returns in the finally
            // block.
            Microsoft.Office.Interop.Excel.XlCalculation workCalculation = XL.adxExcelUtils.Application.Calculation;
            XL.adxExcelUtils.Application.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;

            try
            {
                XL.adxExcelUtils.Application.StatusBar = "Processing...";
                // DoEvents lets the status bar text appear before the long call below.
                Application.DoEvents();

                ProcessLookupData();
            }
            finally
            {
                //finally restore the envireronment
                if (XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2003) {
                    // autoCorrect is only obtained on Excel 2003 and later, so its restore sits
                    // behind the same version check.
                    autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect,
                                                       new object[] { result });
                }
                XL.adxExcelUtils.Application.EnableEvents = toStartDialogForm;

                XL.adxExcelUtils.Application.ClipboardWindowVisible = clipBoardVisible;

                // Setting StatusBar to false returns the status bar to Excel's own messages.
                XL.adxExcelUtils.Application.StatusBar = false;
                XL.adxExcelUtils.Application.ScreenUpdating = true;
                XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlNorthwestArrow;
                Common.adxUtils.ReleaseComObject(autoCorrect);
                autoCorrect = null;

                XL.adxExcelUtils.Application.Calculation = workCalculation;

                // Raised last, so AfterFinish handlers see Excel already back in its previous
                // state.
                this.DoFinishSearch();
            }
        }

        void DoFinishSearch()
        {
            if (AfterFinish != null)
                AfterFinish(this, !searchStopped);
        }

        /// <summary>
        /// Pumps pending window messages, so that a click that calls InterruptSearch can run, then
        /// reports whether the merge should stop. Every block loop in ProcessLookupData calls this
        /// and returns at once when it is true, which leaves the cleanup to the finally blocks.
        /// </summary>
        bool CancelProcessing()
        {
            Application.DoEvents();
            return this.searchStopped;
        }

        /// <summary>
        /// Resets the processed-row counter and the stop flag before raising BeforeStart, so
        /// handlers see a fresh run.
        /// </summary>
        void DoStartSearch()
        {
            this.FirstSource.ProcessedRowsCount = 0;
            this.searchStopped = false;
            if (BeforeStart != null)
                BeforeStart(this);
        }

        void DoStep()
        {
            // ProgressIndicator must be assigned before Run, since it is used here and in
            // ProcessLookupData without a null check.
            this.ProgressIndicator.PerformStep();
        }

        void DoProcessRows()
        {
            // Raised once per master block after its rows are counted, so handlers can show
            // FirstSource.ProcessedRowsCount as it grows.
            if (this.ProcessRows != null)
                this.ProcessRows(this);
        }

        public event ActionProcessEvent ProcessRows;

        /// <summary>
        /// Perform real data processing
        /// </summary>
        void ProcessLookupData()
        {
            // Helper columns added after the master sheet's last used cell. In order they hold the
            // master key (temp3), its MATCH position (temp2), the checked lookup row number
            // (temp4), the update formulas (temp14) and blank-cell flags (temp6).
            int tempCount = 5;
            // Lookup helper columns: the lookup key (temp7) and the original row number (temp13),
            // plus temp12 for the new-row test when AddNewRowsToTheEnd is set.
            int workCount = 2 + (Options.AddNewRowsToTheEnd ? 1 : 0);

            Excel.Range temp1_Range = null;
            Excel.Range temp2_Range = null;
            Excel.Range temp3_Range = null;
            Excel.Range temp4_Range = null;
            Excel.Range temp5_Range = null;
            Excel.Range temp6_Range = null;
            Excel.Range temp7_Range = null;
            Excel.Range temp8_Range = null;
            Excel.Range temp9_Range = null;
            Excel.Range temp10_Range = null;

            Excel.Range temp11_Range = null;
            Excel.Range temp12_Range = null;
            Excel.Range temp13_Range = null;
            Excel.Range temp14_Range = null;

            Excel.Range statusRange = null;
            Excel.Range matchRange = null;
            Excel.Range indexRange = null;
            Excel.Range insertedRange = null;
            Excel.Range updateRange = null;
            Excel.Range masterRange = null;
            Excel.Range numberCells = null;
            Excel.Range pasteRange = null;
            Excel.Range cellRange = null;

            string temp1_Address = String.Empty;
            string temp2_Address = String.Empty;

            string temp3_Address = String.Empty;
            string temp4_Address = String.Empty;
            string temp5_Address = String.Empty;

            string temp6_Address = String.Empty;
            string temp7_Address = String.Empty;
            Excel.Range temp_Range = null;

            // Captured before any change, so the outer finally can restore DisplayAlerts even when
            // an early step throws.
            bool oldAlerts = XL.adxExcelUtils.Application.DisplayAlerts;

            // The counters start at zero, so GetFinalMessage reports only this run.
            this.FirstSource.MatchedRowsCount = 0;
            this.FirstSource.AddedNewRowsCount = 0;
            this.FirstSource.ProcessedRowsCount = 0;
            this.ActionResult.ResultRowsCount = 0;

            // Outlines, subtotals and merged cells in either table are refused up front, before
            // anything on the sheets changes.
            if (XL.adxRangeUtils.IsRowsOutlined(FirstSource.DataRange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Master Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");

            if (XL.adxRangeUtils.ContainsMergedCells(FirstSource.DataRange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Master Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.");

            if (XL.adxRangeUtils.IsRowsOutlined(SecondSource.DataRange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Lookup Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");

            if (XL.adxRangeUtils.ContainsMergedCells(SecondSource.DataRange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Lookup Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.");

            // May throw or ask the user to confirm; it runs before the workbook state is saved and
            // before any column is inserted.
            CheckTable1ResultIntersection();

            // The workbooks' saved state is kept here, so the outer finally can restore it when
            // the merge leaves a workbook unchanged.
            this.FirstSource.SaveWorkbookSavedState();
            this.SecondSource.SaveWorkbookSavedState();

            try
            {
                // Splits each table into blocks of at most MAX_BLOCK_ROWS_COUNT rows; the block
                // counts size the progress bar.
                var tbl1 = new XL.adxExcelRowBlocks(this.FirstSource.DataRange, MAX_BLOCK_ROWS_COUNT);
                var tbl2 = new XL.adxExcelRowBlocks(this.SecondSource.DataRange, MAX_BLOCK_ROWS_COUNT);

                this.ProgressIndicator.Minimum = 0;
                this.ProgressIndicator.Step = 1;

                // Steps counted: one after the helper columns are set up, one per lookup block
                // while building keys, one after the lookup sort, one per master block, one per
                // lookup block when appending, and one at the end; Position is set to Maximum
                // afterwards. For 3 master and 2 lookup blocks with appending on, Maximum is 3 + 2
                // + 3 + 2 + 1 = 11.
                this.ProgressIndicator.Maximum = tbl1.Count +
                    tbl2.Count +
                    3 +
                    (Options.AddNewRowsToTheEnd ? tbl2.Count : 0) +
                    1;

                this.FirstSource.DataRange.EntireRow.Hidden = false;
                this.SecondSource.DataRange.EntireRow.Hidden = false;

                Excel.Range WorkRange = null;
                try
                {
                    //allocate temporary ranges------------------------------------------------------------------------------------------------------------
                    try
                    {
                        // The master sheet is activated before columns are inserted on it;
                        // WorkRange starts as the whole column right after the master data.
                        XL.adxWorksheetUtils.Activate(this.FirstSource.DataRange.Worksheet);
                        WorkRange = (this.FirstSource.DataRange.Cells[1, this.FirstSource.DataRange.Columns.Count] as Excel.Range)
                            .get_Offset(0, 1).EntireColumn;

                        if (this.FirstSource.InsertedRange2Columns.Count > 0)
                        {
                            // InsertEntireColumns returns the new columns, which are then cut down
                            // to the master data rows. The 1 in the top cell of the block's last
                            // column keeps the block from looking empty, so the last-cell search
                            // below places the helper columns after it; the inner finally erases
                            // the 1.
                            temp5_Range = XL.adxWorksheetUtils.InsertEntireColumns(WorkRange, this.FirstSource.InsertedRange2Columns.Count);
                            temp5_Range = XL.adxExcelUtils.Application.Intersect(this.FirstSource.DataRange.EntireRow, temp5_Range.EntireColumn);
                            (temp5_Range.Cells[1, temp5_Range.Columns.Count] as Excel.Range).Value = 1;
                        }

                        // The status column is inserted only when InsertUpdateStatusColumn is set,
                        // with the same marker treatment.
                        if (Options.InsertUpdateStatusColumn)
                        {
                            temp10_Range = XL.adxWorksheetUtils.InsertEntireColumns(WorkRange, 1);
                            temp10_Range = XL.adxExcelUtils.Application.Intersect(this.FirstSource.DataRange.EntireRow, temp10_Range.EntireColumn);
                            (temp10_Range.Cells[1, temp10_Range.Columns.Count] as Excel.Range).Value = 1;
                        }

                        // When the master data sits in a list object, the list is widened to take
                        // in the status column and the inserted lookup columns while keeping its
                        // row count.
                        if (XL.adxRangeUtils.HasListObject(this.FirstSource.DataRange))
                        {
                            var ListObj = XL.adxRangeUtils.GetListObject(this.FirstSource.DataRange);
                            XL.adxListObjectUtils.Resize(ListObj, XL.adxListObjectUtils.GetListRowsCount(ListObj),
                                                            XL.adxListObjectUtils.GetListColumnsCount(ListObj) +
                                                            (Options.InsertUpdateStatusColumn ? 1 : 0) +
                                                            this.FirstSource.InsertedRange2Columns.Count);
                            Common.adxUtils.ReleaseComObject(ListObj);
                            ListObj = null;
                        }

                        // The five helper columns go after the sheet's last used cell rather than
                        // directly beside the data.
                        WorkRange = XL.adxWorksheetUtils.FindLastCell(this.FirstSource.DataRange.Worksheet).get_Offset(0, 1).EntireColumn;
                        temp8_Range = XL.adxWorksheetUtils.InsertEntireColumns(WorkRange, tempCount);
                        temp8_Range = XL.adxExcelUtils.Application.Intersect(this.FirstSource.DataRange.EntireRow, temp8_Range.EntireColumn);

                        (temp8_Range.Cells[1, temp8_Range.Columns.Count] as Excel.Range).Value = 1;

                        // Splits the helper block into its five single columns; the order here
                        // fixes which column each formula below uses.
                        temp3_Range = temp8_Range.Columns[1] as Excel.Range;
                        temp2_Range = temp8_Range.Columns[2] as Excel.Range;
                        temp4_Range = temp8_Range.Columns[3] as Excel.Range;
                        temp14_Range = temp8_Range.Columns[4] as Excel.Range;
                        temp6_Range = temp8_Range.Columns[5] as Excel.Range;
                    }
                    catch
                    {
                        // Any failure while placing the master helper columns becomes one warning
                        // naming the master sheet; the original exception is not passed on.
                        throw new Addins.Common.XL.EAdxExcelAddinWarning(String.Format("Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", (this.FirstSource.DataRange.Worksheet as Excel._Worksheet).Name));
                    }

                    try
                    {
                        // Lookup helper columns go after the lookup sheet's last used cell; when
                        // both tables share a sheet, the 1 left in the master helper block keeps
                        // the two blocks apart.
                        XL.adxWorksheetUtils.Activate(this.SecondSource.DataRange.Worksheet);
                        WorkRange = XL.adxWorksheetUtils.FindLastCell(this.SecondSource.DataRange.Worksheet).get_Offset(0, 1).EntireColumn;
                        temp1_Range = XL.adxWorksheetUtils.InsertEntireColumns(WorkRange, workCount);
                        temp1_Range =
                            XL.adxExcelUtils.Application.Intersect(this.SecondSource.DataRange.EntireRow, temp1_Range.EntireColumn);
                        (temp1_Range.Cells[1, temp1_Range.Columns.Count] as Excel.Range).Value = 1;

                        // temp9 and temp1 refer to the same COM object; both are released in the
                        // outer finally.
                        temp9_Range = temp1_Range;
                        temp7_Range = temp9_Range.Columns[1] as Excel.Range;
                        temp13_Range = temp9_Range.Columns[2] as Excel.Range;

                        // temp12 stays null unless AddNewRowsToTheEnd is set.
                        if (Options.AddNewRowsToTheEnd)
                            temp12_Range = temp9_Range.Columns[3] as Excel.Range;
                    }
                    catch
                    {
                        // Same conversion of any failure into a warning, here naming the lookup
                        // sheet.
                        throw new Addins.Common.XL.EAdxExcelAddinWarning(String.Format("Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", (this.SecondSource.DataRange.Worksheet as Excel._Worksheet).Name));
                    }
                }
                finally
                {
                    //free temporary ranges
                    Common.adxUtils.ReleaseComObject(WorkRange);
                    WorkRange = null;

                    // This finally runs as soon as allocation ends, not at the end of the merge:
                    // the markers are removed and the new columns are cleared of contents and
                    // formats, leaving them empty but still in place.
                    if (temp5_Range != null)
                    {
                        (temp5_Range.Cells[1, temp5_Range.Columns.Count] as Excel.Range).Value = String.Empty;
                        temp5_Range.Clear();
                        temp5_Range.NumberFormat = String.Empty;
                    }
                    if (temp10_Range != null)
                    {
                        (temp10_Range.Cells[1, temp10_Range.Columns.Count] as Excel.Range).Value = String.Empty;
                        temp10_Range.Clear();
                        temp10_Range.NumberFormat = String.Empty;
                    }
                    if (temp8_Range != null)
                    {
                        // Helper blocks are narrowed to width 0.1 so they barely show while the
                        // merge runs; the outer finally deletes them.
                        temp8_Range.ColumnWidth = 0.1f;
                        (temp8_Range.Cells[1, temp8_Range.Columns.Count] as Excel.Range).Value = String.Empty;
                        temp8_Range.Clear();
                        temp8_Range.NumberFormat = String.Empty;
                    }
                    if (temp1_Range != null)
                    {
                        temp1_Range.ColumnWidth = 0.1f;
                        (temp1_Range.Cells[1, temp1_Range.Columns.Count] as Excel.Range).Value = String.Empty;
                        temp1_Range.Clear();
                        temp1_Range.NumberFormat = String.Empty;
                    }
                }

                // First progress step and first chance to cancel; returning here goes straight
                // into the outer finally, which deletes the helper blocks.
                DoStep();
                if (CancelProcessing())
                    return;

                (temp13_Range.Cells[1, 1] as Excel.Range).Value = 1;
                // temp13 now numbers the lookup rows 1, 2, 3 and so on in their original order; a
                // single cell keeps just the 1. After the helper rows are sorted by key, this
                // number still points to the matching lookup data row, which itself never moves.
                if (temp13_Range.Rows.Count > 1 || temp13_Range.Columns.Count > 1)
                    (temp13_Range.Cells[1, 1] as Excel.Range).AutoFill(temp13_Range, Excel.XlAutoFillType.xlFillSeries);

                // Alerts stay off while keys are written and turned into constants through the
                // clipboard, and come back after the loop.
                oldAlerts = XL.adxExcelUtils.Application.DisplayAlerts;
                XL.adxExcelUtils.Application.DisplayAlerts = false;

                // The lookup key formula refers to lookup data rows relative to temp7's first
                // cell, so it reads the matching rows whichever block of temp7 it is written into.
                temp2_Address = this.CreateConcatenationFormulaR1C1(this.SecondSource.DataRange, temp7_Range, this.SecondSource.RangeColumns.KeyColumns);
                var tbl10 = new XL.adxExcelRowBlocks(temp7_Range, MAX_BLOCK_ROWS_COUNT);
                temp_Range = null;
                for (int i = tbl10.LowerBound; i <= tbl10.UpperBound; i++)
                {
                    temp_Range = tbl10[i];
                    XL.adxRangeUtils.set_FormulaR1C1(temp_Range, temp2_Address);
                    // Keys longer than 255 characters stop the merge with a warning, since MATCH
                    // and VLOOKUP, which later take these keys as lookup values, do not accept
                    // longer strings.
                    if (this.CalculateMaxValueLength(temp_Range) > 255)
                        throw new Addins.Common.XL.EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\nexceeds the maximum limit of 254.");

                    // Formulas are replaced by their values through the clipboard, so the keys
                    // become fixed text that the sort and the lookups below use directly.
                    XL.adxRangeUtils.RangeValueToConst(temp_Range, XL.adxRangeUtils.ConstConversionType.cctClipboard);
                    XL.adxRangeUtils.ReplaceHyphenAndApostrophe(temp_Range);
                    Common.adxUtils.ReleaseComObject(temp_Range);
                    temp_Range = null;
                    DoStep();
                    if (CancelProcessing())
                        return;
                }

                XL.adxExcelUtils.Application.DisplayAlerts = oldAlerts;
                // Sorting is skipped for a single cell or a single row.
                if (!XL.adxRangeUtils.IsSingleCellRange(temp1_Range) &&
                    temp1_Range.Rows.Count > 1)
                {
                    // Only the lookup helper columns are sorted, by key in descending order,
                    // because MATCH with match type -1 needs descending data. Each temp13 number
                    // moves with its key, so every sorted row still knows its original lookup data
                    // row.
                    temp1_Range.Sort(temp7_Range.Cells[1, 1],
                         Excel.XlSortOrder.xlDescending, Missing.Value, Missing.Value,
                         Excel.XlSortOrder.xlAscending, Missing.Value, Excel.XlSortOrder.xlAscending,
                         Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin
                    );
                    XL.adxWorksheetUtils.SortFieldsClear(temp1_Range.Worksheet);
                }

                DoStep();
                if (CancelProcessing())
                    return;

                // The same kind of key formula is built for the master table and written into
                // temp3.
                temp1_Address = this.CreateConcatenationFormulaR1C1(this.FirstSource.DataRange, temp3_Range, this.FirstSource.RangeColumns.KeyColumns);

                temp_Range = temp2_Range.Cells[1, 1] as Excel.Range;
                // MATCH formula for temp2. A key whose length equals the separator count carries
                // no key data and gets ERROR.TYPE(7), which yields #N/A because 7 is not an error
                // value. Otherwise MATCH with -1 against the descending lookup keys returns the
                // position of the smallest key not less than this one, which may be a different
                // key; the formula for temp4 checks for that.
                temp5_Address = String.Format("=IF(LEN({0})={1},ERROR.TYPE(7),MATCH({0},{2},{3}))",
                     XL.adxRangeUtils.AddressR1C1(temp3_Range.Cells[1, 1] as Excel.Range, false, false, false, temp_Range),
                     this.GetKeyValueSeparatorsCount(this.FirstSource.RangeColumns.KeyColumns),
                     XL.adxRangeUtils.AddressR1C1(temp7_Range, true, true, true),
                     -1
                );
                Common.adxUtils.ReleaseComObject(temp_Range);
                temp_Range = null;

                temp_Range = temp4_Range.Cells[1, 1] as Excel.Range;
                // Check formula for temp4: when the sorted helper row at the MATCH position holds
                // exactly this key, it returns that row's second column, the original lookup row
                // number; otherwise #N/A. Example: a key matched at sorted position 3 with
                // original number 7 gives 7, so INDEX on the lookup data with row 7 reads its
                // seventh data row.
                temp3_Address = String.Format("=IF(INDEX({0},{1},1)={2},INDEX({0},{1},2),ERROR.TYPE(7))",
                     XL.adxRangeUtils.AddressR1C1(temp1_Range, true, true, true),
                     XL.adxRangeUtils.AddressR1C1(temp2_Range.Cells[1, 1] as Excel.Range, false, false, false, temp_Range),
                     XL.adxRangeUtils.AddressR1C1(temp3_Range.Cells[1, 1] as Excel.Range, false, false, false, temp_Range)
                );
                Common.adxUtils.ReleaseComObject(temp_Range);
                temp_Range = null;

                if (temp10_Range != null)
                {
                    temp_Range = temp10_Range.Cells[1, 1] as Excel.Range;
                    // Status formula: rows whose temp4 is an error get the status text stored
                    // under false, matched rows the text stored under true. It is built only when
                    // the status column exists.
                    temp6_Address = String.Format("=IF(ISERROR({0}),\"{1}\",\"{2}\")",
                         XL.adxRangeUtils.AddressR1C1(temp4_Range.Cells[1, 1] as Excel.Range, false, false, false, temp_Range),
                         Consts.UPDATED_STR_STATUS[false],
                         Consts.UPDATED_STR_STATUS[true]
                    );
                    Common.adxUtils.ReleaseComObject(temp_Range);
                    temp_Range = null;
                }

                oldAlerts = XL.adxExcelUtils.Application.DisplayAlerts;
                XL.adxExcelUtils.Application.DisplayAlerts = false;
                // Blocks over temp3, which spans the same rows as the master data.
                var tbl11 = new XL.adxExcelRowBlocks(temp3_Range, MAX_BLOCK_ROWS_COUNT);

                temp_Range = null;
                temp11_Range = null;
                for (int i = tbl11.LowerBound; i <= tbl11.UpperBound; i++)
                {
                    temp_Range = tbl11[i];

                    statusRange = null;
                    matchRange = null;
                    indexRange = null;
                    // With ProcessFilteredRowsOnly only the block's visible cells are used; when
                    // there are none, temp_Range is null and the block only advances the progress
                    // bar.
                    if (Options.ProcessFilteredRowsOnly)
                        temp_Range = XL.adxRangeUtils.SpecialCells(temp_Range, Excel.XlCellType.xlCellTypeVisible, Excel.XlSpecialCellsValue.xlLogical);

                    if (temp_Range != null)
                    {
                        // temp11 holds the block's entire rows; intersecting any helper or data
                        // column with it picks the same rows, even when the block has several
                        // areas.
                        temp11_Range = temp_Range.EntireRow;

                        XL.adxRangeUtils.set_FormulaR1C1(temp_Range, temp1_Address);

                        // The same 255-character limit is checked for master keys before they are
                        // fixed as text.
                        if (this.CalculateMaxValueLength(temp_Range) > 255)
                            throw new Addins.Common.XL.EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\nexceeds the maximum limit of 254.");

                        XL.adxRangeUtils.RangeValueToConst(temp_Range, XL.adxRangeUtils.ConstConversionType.cctClipboard);
                        XL.adxRangeUtils.ReplaceHyphenAndApostrophe(temp_Range);

                        matchRange = XL.adxExcelUtils.Application.Intersect(temp2_Range, temp11_Range);
                        // temp2 and temp4 keep their formulas: temp4 reads temp2, and the counting
                        // and coloring passes further down read temp4's results.
                        XL.adxRangeUtils.set_FormulaR1C1(matchRange, temp5_Address);

                        indexRange = XL.adxExcelUtils.Application.Intersect(temp4_Range, temp11_Range);
                        XL.adxRangeUtils.set_FormulaR1C1(indexRange, temp3_Address);

                        if (temp10_Range != null)
                        {
                            statusRange = XL.adxExcelUtils.Application.Intersect(temp10_Range, temp11_Range);
                            XL.adxRangeUtils.set_FormulaR1C1(statusRange, temp6_Address);
                            // The status text is fixed as a constant, because temp4, which it
                            // reads, is deleted in the outer finally.
                            XL.adxRangeUtils.RangeValueToConst(statusRange, XL.adxRangeUtils.ConstConversionType.cctClipboard);
                            statusRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        }

                        if (this.FirstSource.InsertedRange2Columns.Count > 0)
                        {
                            for (var j = 0; j < this.FirstSource.InsertedRange2Columns.Count; j++)
                            {
                                insertedRange = XL.adxExcelUtils.Application.Intersect(temp5_Range.Columns[j + 1] as Excel.Range, temp11_Range);
                                cellRange = insertedRange.Cells[1, 1] as Excel.Range;
                                // Formula for an inserted column: no match gives "", otherwise the
                                // lookup cell at the matched row and the chosen lookup column,
                                // where an empty source also gives "" instead of the 0 that INDEX
                                // returns for an empty cell.
                                XL.adxRangeUtils.set_FormulaR1C1(insertedRange,
                                     String.Format("=IF(ISERROR({0}),\"\",IF(INDEX({1},{0},{2})=\"\",\"\",INDEX({1},{0},{2})))",
                                                   XL.adxRangeUtils.AddressR1C1(indexRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                                   XL.adxRangeUtils.AddressR1C1(this.SecondSource.DataRange, true, true, true),
                                                   this.FirstSource.InsertedRange2Columns[j].ColumnIndex
                                     )
                                );
                                Common.adxUtils.ReleaseComObject(cellRange);
                                cellRange = null;

                                // After the values are fixed, ClearContentsForEmptyCells uses
                                // temp6 to turn the "" results into truly blank cells.
                                XL.adxRangeUtils.RangeValueToConst(insertedRange, XL.adxRangeUtils.ConstConversionType.cctClipboard);
                                ClearContentsForEmptyCells(insertedRange, temp6_Range);
                                // The whole block segment takes the number format of the lookup
                                // column's first data cell.
                                insertedRange.NumberFormat = (this.SecondSource.DataRange.Cells[1, this.FirstSource.InsertedRange2Columns[j].ColumnIndex] as Excel.Range).NumberFormat;

                                Common.adxUtils.ReleaseComObject(insertedRange);
                                insertedRange = null;
                            }
                        }

                        if (this.FirstSource.UpdatedColumns.Count > 0)
                        {
                            // temp14 serves as scratch space for every updated column in turn,
                            // limited to the block rows.
                            updateRange = XL.adxExcelUtils.Application.Intersect(temp14_Range, temp11_Range);
                            for (var j = 0; j < this.FirstSource.UpdatedColumns.Count; j++)
                            {
                                masterRange = XL.adxExcelUtils.Application.Intersect(
                                    this.FirstSource.DataRange.Columns[this.FirstSource.UpdatedColumns[j].Range1Column.ColumnIndex] as Excel.Range,
                                    temp11_Range
                                );
                                temp7_Address = "";
                                // Builds the part of the update formula without the leading equals
                                // sign, so it can be wrapped below. With no match the master value
                                // is kept, or "" if it is blank. With UpdateWithNonEmptyValues a
                                // blank lookup value keeps the master value; otherwise the lookup
                                // value wins even when blank. Example: master "x" and lookup ""
                                // give "x" with the option and "" without it.
                                if (Options.UpdateWithNonEmptyValues) {
                                    cellRange = updateRange.Cells[1, 1] as Excel.Range;
                                    temp7_Address = String.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",IF({1}=\"\",\"\",{1}),INDEX({2},{0},{3})) )",
                                        XL.adxRangeUtils.AddressR1C1(indexRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                        XL.adxRangeUtils.AddressR1C1(masterRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                        XL.adxRangeUtils.AddressR1C1(this.SecondSource.DataRange, true, true, true),
                                        this.FirstSource.UpdatedColumns[j].Range2Column.ColumnIndex
                                    );
                                    Common.adxUtils.ReleaseComObject(cellRange);
                                    cellRange = null;
                                } else {
                                    cellRange = updateRange.Cells[1, 1] as Excel.Range;
                                    temp7_Address = String.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",\"\",INDEX({2},{0},{3})) )",
                                        XL.adxRangeUtils.AddressR1C1(indexRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                        XL.adxRangeUtils.AddressR1C1(masterRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                        XL.adxRangeUtils.AddressR1C1(this.SecondSource.DataRange, true, true, true),
                                        this.FirstSource.UpdatedColumns[j].Range2Column.ColumnIndex
                                    );
                                    Common.adxUtils.ReleaseComObject(cellRange);
                                    cellRange = null;
                                }
                                // UpdateOnlyEmptyMasterTableValues lets only blank master cells
                                // take the computed value; a master cell holding "x" stays "x"
                                // whatever the lookup holds.
                                if (Options.UpdateOnlyEmptyMasterTableValues) {
                                    cellRange = updateRange.Cells[1, 1] as Excel.Range;
                                    temp7_Address = String.Format("=IF({0}=\"\",{1},{0})",
                                        XL.adxRangeUtils.AddressR1C1(masterRange.Cells[1, 1] as Excel.Range, false, false, false, cellRange),
                                        temp7_Address
                                    );
                                    Common.adxUtils.ReleaseComObject(cellRange);
                                    cellRange = null;
                                } else {
                                    temp7_Address = String.Format("={0}", temp7_Address);
                                }
                                // The formula goes into temp14, not the master column, because it
                                // reads the master cell itself and would refer to its own cell
                                // there.
                                XL.adxRangeUtils.set_FormulaR1C1(updateRange, temp7_Address);

                                // The results are pasted over the master column as values, area by
                                // area; both ranges come from the same temp11 rows, so their areas
                                // pair up by index.
                                this.CopyMultiAreaRangeValues(updateRange, masterRange);
                                ClearContentsForEmptyCells(masterRange, temp6_Range);
                                Common.adxUtils.ReleaseComObject(masterRange);
                                masterRange = null;
                            }
                        }
                    }
                    // temp_Range is null when the block had no visible cells, and then nothing is
                    // added to the counter.
                    if (temp_Range != null)
                        this.FirstSource.ProcessedRowsCount += temp_Range.Rows.Count;
                    DoStep();
                    // Handlers are told about progress after the counter is updated for this
                    // block.
                    DoProcessRows();
                    Common.adxUtils.ReleaseComObject(temp11_Range);
                    temp11_Range = null;

                    Common.adxUtils.ReleaseComObject(temp_Range);
                    temp_Range = null;

                    Common.adxUtils.ReleaseComObject(statusRange);
                    statusRange = null;

                    Common.adxUtils.ReleaseComObject(matchRange);
                    matchRange = null;

                    Common.adxUtils.ReleaseComObject(indexRange);
                    indexRange = null;

                    // Cancelling returns to the outer finally, so columns written up to this block
                    // keep their new values.
                    if (this.CancelProcessing())
                        return;
                }
                XL.adxExcelUtils.Application.DisplayAlerts = oldAlerts;

                // With a header row, the status and inserted column titles are written into the
                // row above the first data row.
                if (this.FirstSource.HasHeaderRow)
                {
                    if (temp10_Range != null)
                        (temp10_Range.Cells[1, 1] as Excel.Range).get_Offset(-1, 0).Value = "MTW Status";

                    if (this.FirstSource.InsertedRange2Columns.Count > 0)
                    {
                        for (var j = 0; j < this.FirstSource.InsertedRange2Columns.Count; j++)
                        {
                            (temp5_Range.Cells[1, j + 1] as Excel.Range).get_Offset(-1, 0).Value = this.FirstSource.InsertedRange2Columns[j].ColumnName;
                        }
                    }
                }

                // WorksheetFunction.Count over temp4 counts only its numeric cells, that is,
                // master rows whose key was found; #N/A cells are not counted. It is called by
                // late binding, and the double result is unboxed and truncated.
                this.FirstSource.MatchedRowsCount = (int)(double)XL.adxExcelUtils.Application.WorksheetFunction.GetType().InvokeMember(
                     "Count", BindingFlags.InvokeMethod, null, XL.adxExcelUtils.Application.WorksheetFunction, new Object[] { temp4_Range }
                );

                if (this.FirstSource.MatchedRowsCount > 0)
                {
                    // Coloring runs in blocks of 16384 rows; numberCells holds the temp4 formula
                    // cells with numeric results, the matched rows, or null when the block has
                    // none.
                    var tbl12 = new XL.adxExcelRowBlocks(temp4_Range, 16384);
                    for (int i = tbl12.LowerBound; i <= tbl12.UpperBound; i++)
                    {
                        temp_Range = tbl12[i];
                        numberCells = XL.adxRangeUtils.SpecialCells(temp_Range, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlNumbers);

                        foreach (var colItem in this.FirstSource.UpdatedColumns)
                        {
                            temp11_Range = XL.adxExcelUtils.Application.Intersect(
                                this.FirstSource.DataRange.Columns[colItem.Range1Column.ColumnIndex] as Excel.Range,
                                temp_Range.EntireRow
                            );
                            // ClearColorOfNonUpdatedCells first removes the fill from each updated
                            // column over the whole block; matched rows then get
                            // UpdatedValuesColorIndex when ChangeUpdatedValuesColor is on and the
                            // index is not 0, whether or not their value changed.
                            if (Options.ClearColorOfNonUpdatedCells)
                                temp11_Range.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;

                            if (numberCells != null)
                            {
                                temp11_Range = XL.adxExcelUtils.Application.Intersect(temp11_Range, numberCells.EntireRow);
                                if ((temp11_Range != null) && Options.ChangeUpdatedValuesColor && Options.UpdatedValuesColorIndex != 0)
                                    temp11_Range.Interior.ColorIndex = Options.UpdatedValuesColorIndex;
                            }
                        }
                    }
                }

                // Builds the column map: key pairs by position in both key lists, so the lookup
                // list needs at least as many entries as the master list, then updated pairs, then
                // inserted columns. With RangeColumns.Count of 4, the first inserted column maps
                // to master column 5.
                var list = new List<ColumnMapItem>();
                var list1 = this.FirstSource.RangeColumns.KeyColumns;
                var list2 = this.SecondSource.RangeColumns.KeyColumns;
                for (var i = 0; i < list1.Count; i++)
                {
                    list.Add(new ColumnMapItem(list1[i].ColumnIndex, list2[i].ColumnIndex, ColumnActionType.MatchWith));
                }
                foreach (var Item in this.FirstSource.UpdatedColumns)
                {
                    list.Add(new ColumnMapItem(Item.Range1Column.ColumnIndex, Item.Range2Column.ColumnIndex, ColumnActionType.UpdateValuesIn));
                }
                for (var i = 0; i < this.FirstSource.InsertedRange2Columns.Count; i++)
                {
                    list.Add(new ColumnMapItem(this.FirstSource.RangeColumns.Count + i + 1, this.FirstSource.InsertedRange2Columns[i].ColumnIndex, ColumnActionType.AddToTheEnd));
                }

                // Appending is skipped when only filtered rows are processed. Of the master
                // helpers only temp3 keeps its content, the master keys for the membership test;
                // the other four are cleared.
                if (!Options.ProcessFilteredRowsOnly && Options.AddNewRowsToTheEnd)
                {
                    temp6_Range.ClearContents();
                    temp14_Range.ClearContents();
                    temp4_Range.ClearContents();
                    temp2_Range.ClearContents();

                    if (!XL.adxRangeUtils.IsSingleCellRange(temp1_Range) &&
                        temp1_Range.Rows.Count > 1
                    )
                    {
                        // Sorting the lookup helpers by temp13 ascending returns them to data
                        // order, so each row of temp12 lines up with its lookup data row again.
                        temp1_Range.Sort(temp13_Range.Cells[1, 1],
                             Excel.XlSortOrder.xlAscending, Missing.Value, Missing.Value,
                             Excel.XlSortOrder.xlAscending, Missing.Value, Excel.XlSortOrder.xlAscending,
                             Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin
                        );
                        XL.adxWorksheetUtils.SortFieldsClear(temp1_Range.Worksheet);
                    }

                    if (!XL.adxRangeUtils.IsSingleCellRange(temp3_Range) &&
                        temp3_Range.Rows.Count > 1
                    )
                    {
                        // The master keys are sorted on their own in ascending order, as VLOOKUP
                        // with TRUE needs; temp2 and temp4 are already cleared, so nothing depends
                        // on temp3 staying aligned with its rows.
                        temp3_Range.Sort(temp3_Range.Cells[1, 1],
                             Excel.XlSortOrder.xlAscending, Missing.Value, Missing.Value,
                             Excel.XlSortOrder.xlAscending, Missing.Value, Excel.XlSortOrder.xlAscending,
                             Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin
                        );
                        XL.adxWorksheetUtils.SortFieldsClear(temp3_Range.Worksheet);
                    }

                    temp_Range = temp12_Range.Cells[1, 1] as Excel.Range;
                    // New-row test for temp12: TRUE skips the row, #N/A marks it for appending. A
                    // row without key data is skipped only when every cell of the lookup row is
                    // blank; any other key is skipped when VLOOKUP finds the same key among the
                    // master keys. Example: in a 5-column table, a row with blank keys but a value
                    // in column 3 gives COUNTBLANK 4, not 5, so it is appended.
                    temp4_Address = String.Format("=IF(LEN({0})={1},IF(COUNTBLANK({2})={3},TRUE,ERROR.TYPE(7)),IF(VLOOKUP({0},{4},1,TRUE)={0},TRUE,ERROR.TYPE(7)))",
                        XL.adxRangeUtils.AddressR1C1(temp7_Range.Cells[1, 1] as Excel.Range, false, false, false, temp_Range),
                        this.GetKeyValueSeparatorsCount(this.SecondSource.RangeColumns.KeyColumns),
                        XL.adxRangeUtils.AddressR1C1(this.SecondSource.DataRange.Rows[1] as Excel.Range, false, false, false, temp_Range),
                        this.SecondSource.DataRange.Columns.Count,
                        XL.adxRangeUtils.AddressR1C1(temp3_Range, true, true, true)
                    );
                    Common.adxUtils.ReleaseComObject(temp_Range);
                    temp_Range = null;

                    int j = 0;
                    var tbl13 = new XL.adxExcelRowBlocks(temp12_Range, MAX_BLOCK_ROWS_COUNT);
                    for (int i = tbl13.LowerBound; i <= tbl13.UpperBound; i++)
                    {
                        temp_Range = tbl13[i];
                        XL.adxRangeUtils.set_FormulaR1C1(temp_Range, temp4_Address);
                        // Only the #N/A cells are kept, which are the rows to append; the result
                        // is null when the block has none.
                        temp_Range = XL.adxRangeUtils.SpecialCells(temp_Range, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlErrors);
                        if (temp_Range != null)
                        {
                            this.FirstSource.AddedNewRowsCount += temp_Range.Cells.Count;
                            XL.adxWorksheetUtils.Activate(this.FirstSource.DataRange.Worksheet);
                            // A list object gets rows added to it; a plain range gets rows
                            // inserted right after the data and the rows already appended (j),
                            // pushing content below downward.
                            if (XL.adxRangeUtils.HasListObject(this.FirstSource.DataRange))
                            {
                                XL.adxListObjectUtils.ListObjectAddRows(XL.adxRangeUtils.GetListObject(this.FirstSource.DataRange), temp_Range.Cells.Count);
                            }
                            else
                            {
                                XL.adxWorksheetUtils.InsertRows(XL.adxRangeUtils.RangeOffset(this.FirstSource.DataRange.Rows[1] as Excel.Range,
                                                                 this.FirstSource.DataRange.Rows.Count + j, 0), temp_Range.Cells.Count);
                            }

                            pasteRange = null;
                            // For each mapped column, the new rows' lookup cells, possibly several
                            // areas in one column, are copied and pasted as one contiguous run
                            // below the master data.
                            foreach (var Item in list)
                            {
                                temp11_Range = XL.adxExcelUtils.Application.Intersect(temp_Range.EntireRow,
                                     this.SecondSource.DataRange.Columns[Item.Table2ColumnIndex] as Excel.Range);
                                temp11_Range.Copy(Missing.Value);

                                pasteRange = (this.FirstSource.DataRange.Cells[1, Item.Table1ColumnIndex] as Excel.Range)
                                    .get_Offset(this.FirstSource.DataRange.Rows.Count + j, 0).get_Resize(temp_Range.Cells.Count, 1);

                                // From Excel 2002 on, values and number formats are pasted; older
                                // versions get values only.
                                if (XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2002)
                                    pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                                else
                                    pasteRange.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                                // Copy mode ends after each paste, before the next column is
                                // copied.
                                XL.adxExcelUtils.Application.CutCopyMode = false;

                                // Appended cells lose any fill, and cells holding "" become truly
                                // blank.
                                pasteRange.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
                                ClearContentsForEmptyCells(pasteRange, temp6_Range);
                            }

                            // pasteRange still covers the new rows from the last mapped column, so
                            // its rows mark where the status text goes.
                            if (Options.InsertUpdateStatusColumn)
                            {
                                statusRange = XL.adxExcelUtils.Application.Intersect(temp10_Range.EntireColumn, pasteRange.EntireRow);
                                statusRange.Value = "New row";
                                statusRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                Common.adxUtils.ReleaseComObject(statusRange);
                                statusRange = null;
                            }

                            // j moves past the rows just added, so the next block pastes below
                            // them.
                            j += temp_Range.Cells.Count;
                        }
                        DoStep();
                        if (CancelProcessing())
                            return;
                    }
                }

                (this.FirstSource.BaseRange.Cells[1, 1] as Excel.Range).Copy();
                XL.adxExcelUtils.Application.CutCopyMode = false;

                // When nothing matched and nothing was appended, the inserted and status columns
                // are deleted, since they carry no merged data.
                if (this.FirstSource.MatchedRowsCount == 0 && this.FirstSource.AddedNewRowsCount == 0)
                {
                    if (temp5_Range != null)
                        temp5_Range.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);

                    if (temp10_Range != null)
                        temp10_Range.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);

                    // The lookup range is selected first and the master range last, which leaves
                    // the master sheet active.
                    XL.adxRangeUtils.RangeSelect(this.SecondSource.BaseRange);
                    XL.adxRangeUtils.RangeSelect(this.FirstSource.DataRange.Cells[1, 1] as Excel.Range);
                }
                else
                {
                    if (temp10_Range != null)
                        temp10_Range.EntireColumn.AutoFit();

                    temp_Range = null;
                    temp11_Range = null;
                    // Inserted columns take the widths of the lookup columns they came from.
                    foreach (var Item in list)
                    {
                        if (Item.ActionType == ColumnActionType.AddToTheEnd)
                        {
                            temp_Range = this.FirstSource.DataRange.Cells[1, Item.Table1ColumnIndex] as Excel.Range;
                            temp11_Range = this.SecondSource.DataRange.Cells[1, Item.Table2ColumnIndex] as Excel.Range;
                            temp_Range.ColumnWidth = temp11_Range.ColumnWidth;
                            Common.adxUtils.ReleaseComObject(temp_Range);
                            temp_Range = null;
                            Common.adxUtils.ReleaseComObject(temp11_Range);
                            temp11_Range = null;
                        }
                    }
                    XL.adxRangeUtils.RangeSelect(this.SecondSource.BaseRange);
                    XL.adxRangeUtils.RangeSelect(this.FirstSource.DataRange);
                }

                DoStep();
                if (this.CancelProcessing())
                    return;

                // The bar is filled to its maximum at the end.
                this.ProgressIndicator.Position = this.ProgressIndicator.Maximum;
                Application.DoEvents();
            }
            finally
            {
                // Runs on success, on exception and on cancellation. It deletes the two helper
                // blocks, temp1 on the lookup sheet and temp8 on the master sheet, while inserted
                // and status columns stay in place.
                XL.adxExcelUtils.Application.DisplayAlerts = oldAlerts;
                Excel.Workbook wb1 = null;
                Excel.Worksheet ws1 = null;
                Excel.Workbook wb2 = null;
                Excel.Worksheet ws2 = null;
                try
                {
                    if (temp1_Range != null)
                        temp1_Range.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    Common.adxUtils.ReleaseComObject(temp1_Range);
                    temp1_Range = null;

                    Common.adxUtils.ReleaseComObject(temp9_Range);
                    temp9_Range = null;

                    Common.adxUtils.ReleaseComObject(temp7_Range);
                    temp7_Range = null;

                    Common.adxUtils.ReleaseComObject(temp13_Range);
                    temp13_Range = null;

                    Common.adxUtils.ReleaseComObject(temp12_Range);
                    temp12_Range = null;

                    if (temp8_Range != null)
                        temp8_Range.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    Common.adxUtils.ReleaseComObject(temp8_Range);
                    temp8_Range = null;

                    Common.adxUtils.ReleaseComObject(temp3_Range);
                    temp3_Range = null;

                    Common.adxUtils.ReleaseComObject(temp2_Range);
                    temp2_Range = null;

                    Common.adxUtils.ReleaseComObject(temp4_Range);
                    temp4_Range = null;

                    Common.adxUtils.ReleaseComObject(temp14_Range);
                    temp14_Range = null;

                    Common.adxUtils.ReleaseComObject(temp6_Range);
                    temp6_Range = null;

                    Common.adxUtils.ReleaseComObject(temp5_Range);
                    temp5_Range = null;

                    Common.adxUtils.ReleaseComObject(temp10_Range);
                    temp10_Range = null;

                    ws1 = this.FirstSource.DataRange.Worksheet;
                    wb1 = ws1.Parent as Excel.Workbook;
                    ws2 = this.SecondSource.DataRange.Worksheet;
                    wb2 = ws2.Parent as Excel.Workbook;

                    XL.adxWorksheetUtils.ResetUsedRange(ws1);
                    XL.adxWorksheetUtils.ResetUsedRange(ws2);
                    // The master workbook's saved state is restored only when no rows matched or
                    // were appended. The lookup workbook's state is restored when it is a
                    // different workbook, because only helper columns, now deleted, were added to
                    // it.
                    if (this.FirstSource.MatchedRowsCount == 0 && FirstSource.AddedNewRowsCount == 0)
                        this.FirstSource.RestoreWorkbookSavedState();
                    if (!XL.adxWorkbookUtils.SameWorkbook(wb1, wb2))
                        this.SecondSource.RestoreWorkbookSavedState();
                }
                finally
                {
                    Common.adxUtils.ReleaseComObject(wb2);
                    Common.adxUtils.ReleaseComObject(ws2);
                    Common.adxUtils.ReleaseComObject(wb1);
                    Common.adxUtils.ReleaseComObject(ws1);
                }
            }
        }

        /// <summary>
        /// Checks the cells that inserting columns or appending rows can shift. bRange covers the
        /// used cells below the master data and rRange the used cells to its right; each is null
        /// when there are none or when the data reaches the sheet's last row or column. The checks
        /// apply only when rows are appended, lookup columns inserted or a status column added. A
        /// lookup table on the same sheet inside either area stops the merge. Other non-empty cells
        /// there require the user's consent, and No aborts with a warning.
        /// </summary>
        void CheckTable1ResultIntersection()
        {
            Excel.Range tempRange = null;
            Excel.Range bRange = null;
            Excel.Range rRange = null;

            // The bottom-right cell of the master data sets where the regions below and to the
            // right begin.
            tempRange = this.FirstSource.DataRange.Cells[this.FirstSource.DataRange.Rows.Count, this.FirstSource.DataRange.Columns.Count] as Excel.Range;
            bRange = null;
            XL.adxRangeUtils.TExcelRangePos pos = new XL.adxRangeUtils.TExcelRangePos();
            if (tempRange.Row < (tempRange.Worksheet as Excel.Worksheet).Rows.Count)
            {
                pos.TopLeft.Row = tempRange.Row + 1;
                pos.TopLeft.Column = 1;
                pos.BottomRight.Row = (tempRange.Worksheet as Excel.Worksheet).Rows.Count;
                pos.BottomRight.Column = (tempRange.Worksheet as Excel.Worksheet).Columns.Count;
                bRange = XL.adxRangeUtils.RangeByPos(tempRange.Worksheet as Excel.Worksheet, pos);
                bRange = XL.adxExcelUtils.Application.Intersect(bRange, (bRange.Worksheet as Excel.Worksheet).UsedRange);
            }

            rRange = null;
            if (tempRange.Column < (tempRange.Worksheet as Excel.Worksheet).Columns.Count)
            {
                pos.TopLeft.Row = 1;
                pos.TopLeft.Column = tempRange.Column + 1;
                pos.BottomRight.Row = (tempRange.Worksheet as Excel.Worksheet).Rows.Count;
                pos.BottomRight.Column = (tempRange.Worksheet as Excel.Worksheet).Columns.Count;
                rRange = XL.adxRangeUtils.RangeByPos(tempRange.Worksheet as Excel.Worksheet, pos);
                rRange = XL.adxExcelUtils.Application.Intersect(rRange, (rRange.Worksheet as Excel.Worksheet).UsedRange);
            }

            if (XL.adxWorksheetUtils.SameWorksheet(this.FirstSource.DataRange.Worksheet, this.SecondSource.DataRange.Worksheet))
            {
                if (Options.AddNewRowsToTheEnd || this.FirstSource.InsertedRange2Columns.Count > 0 || Options.InsertUpdateStatusColumn)
                {
                    if (((bRange != null)
                              && (XL.adxExcelUtils.Application.Intersect(bRange, this.SecondSource.BaseRange) != null))
                        || ((rRange != null)
                              && (XL.adxExcelUtils.Application.Intersect(rRange, this.SecondSource.BaseRange) != null))
                    )
                    {
                        throw new Addins.Common.XL.EAdxExcelAddinWarning("Some cells in the Lookup Table may be shifted after merging.\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.");
                    }
                }
            }

            if (Options.AddNewRowsToTheEnd || this.FirstSource.InsertedRange2Columns.Count > 0 || Options.InsertUpdateStatusColumn)
            {
                if (((bRange != null) && (!XL.adxRangeUtils.IsEmptyValuesRange(bRange)))
                    || ((rRange != null) && (!XL.adxRangeUtils.IsEmptyValuesRange(rRange))))
                {
                    if (MessageBox.Show("The Merge Tables Wizard has found non-empty cell(s) on the Master Table worksheet, but outside of your master table.\nSome cells may be shifted after merging.\n\nWould you like to continue?",
                                        "Merge Tables Wizard",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        throw new Addins.Common.XL.EAdxExcelAddinWarning("Processing has been cancelled by user");
                    }
                }
            }
        }

        /// <summary>
        /// Copies values from each area of ASourceRange to the area with the same index in
        /// ADestRange. Callers pass two ranges intersected with the same rows, so the areas match
        /// in number and size. Copy mode is cancelled at the end, also when a paste fails.
        /// </summary>
        void CopyMultiAreaRangeValues(Excel.Range ASourceRange, Excel.Range ADestRange)
        {
            Excel.Areas srcAreas = ASourceRange.Areas as Excel.Areas;
            Excel.Areas dstAreas = ADestRange.Areas as Excel.Areas;
            Excel.Range oneSrcRange = null;
            Excel.Range oneDstRange = null;
            try
            {
                for (int i = 1; i <= srcAreas.Count; i++)
                {
                    try
                    {
                        oneSrcRange = srcAreas[i];
                        oneDstRange = dstAreas[i];

                        oneSrcRange.Copy();
                        oneDstRange.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                    }
                    finally
                    {
                        Common.adxUtils.ReleaseComObject(oneSrcRange);
                        Common.adxUtils.ReleaseComObject(oneDstRange);
                    }
                }
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(srcAreas);
                Common.adxUtils.ReleaseComObject(dstAreas);
                XL.adxExcelUtils.Application.CutCopyMode = false;
            }
        }

        /// <summary>
        /// Turns cells that show empty text into truly empty cells. It writes =IF(cell="",TRUE,0)
        /// beside each row in the flag column. It then takes the formula cells with a logical
        /// result, only the TRUE ones since the others return 0, clears ADataColumnRange on those
        /// rows and finally empties the flag column. Example: rows holding "a", "" and "c" give 0,
        /// TRUE, 0, so only the middle cell is cleared.
        /// </summary>
        void ClearContentsForEmptyCells(Excel.Range ADataColumnRange, Excel.Range EmptyCellFlagColumn)
        {
            Excel.Range tempColumnRange = null;
            Excel.Range tempBlank = null;
            Excel.Range tempClearContents = null;
            tempColumnRange = XL.adxExcelUtils.Application.Intersect(EmptyCellFlagColumn.EntireColumn, ADataColumnRange.EntireRow);
            XL.adxRangeUtils.set_FormulaR1C1(tempColumnRange,
                 String.Format("=IF({0}=\"\",TRUE,0)",
                               XL.adxRangeUtils.AddressR1C1(ADataColumnRange.Cells[1, 1] as Excel.Range, false, false, false, tempColumnRange.Cells[1, 1])
                 )
            );
            // When no row is blank, SpecialCells yields null and nothing is cleared.
            tempBlank = XL.adxRangeUtils.SpecialCells(tempColumnRange, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlLogical);
            if (tempBlank != null)
            {
                tempClearContents = XL.adxExcelUtils.Application.Intersect(tempBlank.EntireRow, ADataColumnRange);
                tempClearContents.ClearContents();
            }
            tempColumnRange.ClearContents();
        }

        /// <summary>
        /// Returns the text of a cell value; null and Int32 values, the form in which interop
        /// reports cell errors, become empty strings.
        /// </summary>
        String CellValueToString(Object cellValue)
        {
            if (cellValue != null) {
                if (!(cellValue is Int32))
                    return cellValue.ToString();
                else
                    return String.Empty;
            } else
                return String.Empty;
        }

        /// <summary>
        /// Only sets the flag; the merge stops at the next CancelProcessing call, after the current
        /// block, and its finally blocks still clean up.
        /// </summary>
        public void InterruptSearch()
        {
            searchStopped = true;
        }

        /// <summary>
        /// Rejects a master range the merge cannot process, by throwing a warning: grouped sheets,
        /// a shared workbook, a protected sheet, no data, several areas or fewer than two rows. For
        /// transition formula evaluation the user may let the option be cleared; answering No
        /// throws the abort exception.
        /// </summary>
        public void ValidateSourceRange(Excel.Range ARange)
        {
            // ActiveWindow is null when no workbook window is open, so the grouped-sheet check is
            // skipped then.
            if (XL.adxExcelUtils.Application.ActiveWindow != null) {
                if (XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
                    throw new Addins.Common.XL.EAdxExcelAddinWarning(String.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.",
                        (XL.adxExcelUtils.Application.ActiveWorkbook as Excel._Workbook).Name
                    ));
                }
            }
            CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

            if ((ARange.Worksheet as Excel.Worksheet).ProtectContents) {
                throw new Addins.Common.XL.EAdxExcelAddinWarning((
                    XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2007 ? "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."
                ));
            }

            // The menu path named in the message is chosen by Excel version: one text up to 2003,
            // one for 2007, and the default for later versions.
            if ((ARange.Worksheet as Excel.Worksheet).TransitionExpEval) {
                String tempStr = String.Empty;
                switch (XL.adxExcelUtils.Application.appVersion) {
                    case XL.ExcelVersion.EXCEL_2000:
                    case XL.ExcelVersion.EXCEL_2002:
                    case XL.ExcelVersion.EXCEL_2003:
                        tempStr = "Tools->Options->Transition";
                        break;
                    case XL.ExcelVersion.EXCEL_2007:
                        tempStr = "Excel Options->Advanced->Lotus compatibility Settings";
                        break;
                    default:
                        tempStr = "File->Options->Advanced->Lotus compatibility Settings";
                        break;
                }
                if (
                    MessageBox.Show(String.Format("The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.",
                        (ARange.Worksheet as Excel.Worksheet).Name,
                        tempStr
                    ),
                        "Merge Tables Wizard",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1
                    ) == DialogResult.Yes
                )
                {
                    (ARange.Worksheet as Excel.Worksheet).TransitionExpEval = false;
                }
                else
                {
                    throw new Addins.Common.XL.EAdxExcelAddinAbortException();
                }
            }
            if (XL.adxRangeUtils.IsEmptyValuesRange(ARange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range." +
                     "\nMake sure the selection contains any data and try again.");

            // The master range must be one area with at least two rows.
            if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1)
                throw new Addins.Common.XL.EAdxExcelAddinWarning("The Master Table is not valid!" +
                     "\nIt must contain one block of contiguous cells and at least two data rows.");
        }

        /// <summary>
        /// Runs the same checks as ValidateSourceRange, except that any row count is accepted and a
        /// filtered lookup range is rejected.
        /// </summary>
        public void ValidateSecondRange(Excel.Range ARange)
        {
            if (XL.adxExcelUtils.Application.ActiveWindow != null) {
                if (XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
                    throw new Addins.Common.XL.EAdxExcelAddinWarning(String.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.",
                        (XL.adxExcelUtils.Application.ActiveWorkbook as Excel._Workbook).Name
                    ));
                }
            }
            CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

            if ((ARange.Worksheet as Excel.Worksheet).ProtectContents) {
                throw new Addins.Common.XL.EAdxExcelAddinWarning((
                    XL.adxExcelUtils.Application.appVersion >= XL.ExcelVersion.EXCEL_2007 ? "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password."
                ));
            }

            if ((ARange.Worksheet as Excel.Worksheet).TransitionExpEval) {
                String tempStr = String.Empty;
                switch (XL.adxExcelUtils.Application.appVersion) {
                    case XL.ExcelVersion.EXCEL_2000:
                    case XL.ExcelVersion.EXCEL_2002:
                    case XL.ExcelVersion.EXCEL_2003:
                        tempStr = "Tools->Options->Transition";
                        break;
                    case XL.ExcelVersion.EXCEL_2007:
                        tempStr = "Excel Options->Advanced->Lotus compatibility Settings";
                        break;
                    default:
                        tempStr = "File->Options->Advanced->Lotus compatibility Settings";
                        break;
                }
                if (
                    MessageBox.Show(
                        String.Format("The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.",
                            (ARange.Worksheet as Excel.Worksheet).Name,
                            tempStr
                        ),
                        "Merge Tables Wizard",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1
                    ) == DialogResult.Yes
                )
                {
                    (ARange.Worksheet as Excel.Worksheet).TransitionExpEval = false;
                }
                else
                {
                    throw new Addins.Common.XL.EAdxExcelAddinAbortException();
                }
            }
            if (XL.adxRangeUtils.IsEmptyValuesRange(ARange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range." +
                     "\nMake sure the selection contains any data and try again.");

            if (ARange.Areas.Count > 1)
                throw new Addins.Common.XL.EAdxExcelAddinWarning("The Lookup Table is not valid!" +
                     "\nIt must contain one block of contiguous cells.");

            if (XL.adxRangeUtils.IsRangeFiltered(ARange))
                throw new Addins.Common.XL.EAdxExcelAddinWarning("For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered." +
                     "\nPlease reset your filter and try again.");
        }

        /// <summary>
        /// Activates ARange's sheet to read how many sheets its window has grouped, then
        /// reactivates the window that was active. Screen updating is off meanwhile and gets its
        /// old value back in finally.
        /// </summary>
        Boolean MultipleSheetsSelected(Excel.Range ARange)
        {
            Boolean Result = false;
            var ac = XL.adxExcelUtils.Application.ScreenUpdating;
            try
            {
                XL.adxExcelUtils.Application.ScreenUpdating = false;
                var activeWin = XL.adxExcelUtils.Application.ActiveWindow;
                XL.adxWorksheetUtils.Activate(ARange.Worksheet);
                Result = XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1;
                activeWin.Activate();
                return Result;
            }
            finally
            {
                XL.adxExcelUtils.Application.ScreenUpdating = ac;
            }
        }

        public void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, String AErrorMessage)
        {
            Excel.Range ir = null;
            try
            {
                // Any exception from Intersect counts as no overlap; only a real shared area
                // raises the warning with AErrorMessage.
                try { ir = XL.adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange); } catch { ir = null; }
                if (ir != null)
                    throw new Addins.Common.XL.EAdxExcelAddinWarning(AErrorMessage);
            }
            finally
            {
                Common.adxUtils.ReleaseComObject(ir);
                ir = null;
            }
        }

        /// <summary>
        /// Reads MultiUserEditing by late binding and throws a warning naming the workbook when
        /// sharing is on; the message uses HTML line breaks instead of newlines.
        /// </summary>
        public static void CheckSharedWorkbook(Excel.Workbook AWorkbook)
        {
            if ((bool)AWorkbook.GetType().InvokeMember(
                    "MultiUserEditing", BindingFlags.Default | BindingFlags.GetProperty, null,
                    AWorkbook, null, XL.adxExcelUtils.Application.EnglishCulture
            )) {
                throw new Addins.Common.XL.EAdxExcelAddinWarning(String.Format(
                    "Merge Tables Wizard can't process \"{0}\" workbook.<br>Please stop sharing the workbook and try again.<br>You can <a href=\"http://www.vendor.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>",
                    (AWorkbook as Excel._Workbook).Name
                ));
            }
        }

        /// <summary>
        /// Builds the summary shown after a run. With no matches it reports that and any appended
        /// rows. Otherwise it reports matched against processed rows plus the counts that are not
        /// zero; for example, 40 of 50 rows matched with 2 updated and 1 inserted column gives "40
        /// of 50 matching rows were found." followed by the column lines.
        /// </summary>
        public String GetFinalMessage()
        {
            String tempStr = String.Empty;

            if (this.FirstSource.MatchedRowsCount == 0)
                tempStr = "No matching rows were found." +
                     ((this.FirstSource.AddedNewRowsCount > 0) ? "\n" +
                                            String.Format("{0} new rows were added.", this.FirstSource.AddedNewRowsCount) : String.Empty) +
                     "\n\n" +
                     "If you are sure your tables have matching rows, click on the Help button for assistance."
                ;
            else
                tempStr = String.Format("{0} of {1} matching rows were found.", this.FirstSource.MatchedRowsCount, this.FirstSource.ProcessedRowsCount) +
                     ((this.FirstSource.UpdatedColumns.Count > 0) ? "\n" +
                                            String.Format("{0} columns were updated.", this.FirstSource.UpdatedColumns.Count) : String.Empty) +
                     ((this.FirstSource.InsertedRange2Columns.Count > 0) ? "\n" +
                                            String.Format("{0} columns were inserted.", this.FirstSource.InsertedRange2Columns.Count) : String.Empty) +
                    ((this.FirstSource.AddedNewRowsCount > 0) ? "\n" +
                                            String.Format("{0} new rows were added.", this.FirstSource.AddedNewRowsCount) : String.Empty) +
                    "\n\n" +
                    "If you are sure your tables have more matching rows, click on the Help button for assistance."
                ;
            return tempStr;
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Must be assigned before Run; ProcessLookupData sets its range and step and advances it
        /// once per block.
        /// </summary>
        public IProgressControl ProgressIndicator { get; set; }

        #endregion Properties
    }
}
