/*
 * Merges the rows of an Excel range that share the same key-column values. ActionProcess puts
 * Excel into a quiet state (no screen updating, events, automatic calculation or list
 * auto-expansion), runs the nested ActionProcessSSR, and restores that state in a finally block.
 * ActionProcessSSR inserts three helper columns next to the data and fills them with a text key
 * and the original number of each row. It sorts only those helper columns to find runs of equal
 * keys and writes each group's joined values into the group's first row. It then sorts the
 * absorbed rows to the bottom, deletes them and removes the helper columns. Progress and
 * cancellation pass through ProgressIndicator, CancelProcessing and InterruptSearch, and the
 * counts end up in ActionResult for GetFinalMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using System.Reflection;
using AddinExpress.AddIns.XLCombineRows.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLCombineRows.Actions
{
    /// <summary>
    /// Handles one combine pass over SourceSSR using Options. ProgressIndicator must be assigned
    /// before Run, because DoStep and Search use it without a null check. InterruptSearch can be
    /// called from UI code while Run is pumping messages.
    /// </summary>
    public sealed class ActionProcess 
    {
        public readonly AppOptions Options;
        /// <summary>
        /// Set only by InterruptSearch and cleared by DoStartSearch. It is polled through
        /// CancelProcessing and reported through AfterFinish.
        /// </summary>
        private bool searchStopped;
        public readonly ActionResult ActionResult;
        /// <summary>
        /// Receives this instance, so the range helper can reach Options and the other members of
        /// the same run.
        /// </summary>
        public readonly SourceRange SourceSSR;

        public ActionProcess(AppOptions AOptions) {
            Options = AOptions;
            ActionResult = new ActionResult();
            SourceSSR = new SourceRange(this);
        }

        /// <summary>
        /// Gives the number of tab separators in a key built by CreateConcatenationFormulaR1C1. One
        /// key column gets a trailing tab, so the count is 1. For n &gt; 1 columns the tabs go only
        /// between keys, so the count is n-1. Example: 3 key columns give 2 separators. Zero
        /// columns also give -1, because the else branch is taken.
        /// </summary>
        private int GetKeyValueSeparatorsCount(IList<xlColumnListItem> AKeyColumnList) {
            int count = 0;
            if (AKeyColumnList.Count == 1)
                count = 1;
            else
                count = AKeyColumnList.Count - 1;
            return count;
        }

        /// <summary>
        /// Builds one relative R1C1 formula that is valid for every row. Key-cell addresses are
        /// taken from the first data row, relative to the first cell of AFormulaRange. This works
        /// because the formula column shares the data rows, so Excel shifts the references row by
        /// row. Wrapping the result in UPPER makes equal keys that differ only in letter case
        /// compare equal.
        /// </summary>
        private string CreateConcatenationFormulaR1C1(Excel.Range ADataRange, Excel.Range AFormulaRange, IList<xlColumnListItem> AKeyColumnList) {
            string result = string.Empty;
            Excel.Range formulaCell = null;
            try {
                Excel.Range keyCell = null;
                StringBuilder sb = new StringBuilder(3000);
                sb.Append("\"'\"&");
                formulaCell = (Excel.Range)AFormulaRange.Cells[1, 1];
                int index = 0;
                foreach (xlColumnListItem keyColumn in AKeyColumnList) {
                    index++;
                    try {
                        // ColumnIndex is used as a 1-based column inside ADataRange, not as a
                        // sheet column.
                        keyCell = (Excel.Range)ADataRange.Cells[1, keyColumn.ColumnIndex];
                        sb.Append(index > 1 ? "&" : string.Empty);
                        // Example with two key columns and IgnoreExtraSpaces on:
                        // "'"&TRIM(CLEAN(RC[-5]))&"<tab>"&TRIM(CLEAN(RC[-4])). TRIM and CLEAN make
                        // values that differ only in spaces or non-printing characters produce the
                        // same key.
                        sb.AppendFormat(Options.IgnoreExtraSpaces ? "TRIM(CLEAN({0}))" : "{0}", adxRangeUtils.AddressR1C1(keyCell, false, false, false, formulaCell));
                        // A tab is appended after every key except the last. With a single key
                        // column a tab follows that column anyway, which matches
                        // GetKeyValueSeparatorsCount.
                        sb.Append(AKeyColumnList.Count == 1 || index < AKeyColumnList.Count ? string.Format("&\"{0}\"", "\t") : string.Empty);
                    } finally {
                        adxUtils.ReleaseComObject(keyCell);
                        keyCell = null;
                    }
                }
                result = string.Format("=UPPER({0})", sb.ToString());
            } finally {
                adxUtils.ReleaseComObject(formulaCell);
                formulaCell = null;
            }
            return result;
        }

        /// <summary>
        /// Saves and overrides each application setting before the try block, and restores them in
        /// the finally block even when processing throws. BeforeStart fires through DoStartSearch
        /// before any setting changes. AfterFinish fires last, after all settings are restored.
        /// </summary>
        public void Run() {
            bool enableEvents = false;
            DoStartSearch();
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlWait;
            adxExcelUtils.Application.ScreenUpdating = false;
            adxExcelUtils.Application.Interactive = false;
            // Stored before the setting is changed, so the finally block can put back the user's
            // own setting.
            bool clipboardWindowVisible = adxExcelUtils.Application.ClipboardWindowVisible;
            adxExcelUtils.Application.ClipboardWindowVisible = false;
            enableEvents = adxExcelUtils.Application.EnableEvents;
            adxExcelUtils.Application.EnableEvents = false;
            object autoCorrect = null;
            bool autoExpandListRange = false;
            // AutoCorrect.AutoExpandListRange is read and written by late binding through
            // InvokeMember on the raw application object. Switching it off keeps Excel from
            // growing a list or table when values are written into the helper columns beside it.
            if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2003) {
                object excelApp = adxExcelUtils.Application.excelApp;
                autoCorrect = excelApp.GetType().InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, excelApp, null);
                autoExpandListRange = (bool)autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect, null);
                autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { false });
            }
            // Manual calculation keeps the per-block formula writes from recalculating the whole
            // workbook. The user's mode is restored as the last setting in the finally block.
            Excel.XlCalculation calculation = adxExcelUtils.Application.Calculation;
            adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
            try {
                adxExcelUtils.Application.StatusBar = "IxneNex.com Combine Rows Wizard: Processing...";
                Application.DoEvents();
                ActionProcessSSR processSSR = new ActionProcessSSR(this);
                processSSR.Run();
            } finally {
                // Uses the same version test as the setup, so autoCorrect was fetched whenever
                // this branch runs.
                if (adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2003)
                    autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] { autoExpandListRange });
                adxExcelUtils.Application.EnableEvents = enableEvents;
                adxExcelUtils.Application.ClipboardWindowVisible = clipboardWindowVisible;
                // Assigning false to StatusBar hands the status bar back to Excel's own messages.
                adxExcelUtils.Application.StatusBar = false;
                adxExcelUtils.Application.ScreenUpdating = true;
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                adxUtils.ReleaseComObject(autoCorrect);
                adxExcelUtils.Application.Calculation = calculation;
                DoFinishSearch();
            }
        }

        private void DoFinishSearch() {
            if (AfterFinish != null)
                AfterFinish(this, !searchStopped);
        }

        /// <summary>
        /// Application.DoEvents lets pending UI messages run, such as a Cancel click that calls
        /// InterruptSearch. Only after that is the flag read, so a cancel takes effect at the next
        /// check.
        /// </summary>
        private bool CancelProcessing() {
            Application.DoEvents();
            return searchStopped;
        }

        /// <summary>
        /// Resets the counters and the cancel flag for each Run, so one ActionProcess instance can
        /// be run again.
        /// </summary>
        private void DoStartSearch() {
            ProcessedRowsCount = 0;
            searchStopped = false;
            if (BeforeStart != null)
                BeforeStart(this);
        }

        private void DoStep() {
            ProgressIndicator.PerformStep();
        }

        private void DoProcessRows() {
            if (ProcessRows != null)
                ProcessRows(this);
        }

        public void InterruptSearch() {
            searchStopped = true;
        }

        /// <summary>
        /// Throws EAdxExcelAddinWarning for the first rule the range breaks, in this order: grouped
        /// sheets, shared workbook, protected sheet, transition formula evaluation, empty values,
        /// shape, filtering, old query-table build. The transition check is the only one that can
        /// change the workbook. If the user answers Yes, the sheet option is cleared and validation
        /// continues. If the user answers No, EAdxExcelAddinAbortException ends validation without
        /// a warning.
        /// </summary>
        public void ValidateSourceRange(Excel.Range ARange) {
            if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
                throw new EAdxExcelAddinWarning(string.Format(
                    "Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Combine Rows Wizard please ungroup sheets and run the add-in again.",
                    ((Excel._Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
            Excel.Worksheet sheet = ARange.Worksheet;
            Excel.Workbook book = ((Excel._Worksheet)sheet).Parent as Excel.Workbook;
            if (adxWorkbookUtils.IsShared(book))
                throw new EAdxExcelAddinWarning(string.Format(
                    "Combine Rows Wizard can't process \"{0}\" workbook.<br>Please stop sharing the workbook and try again.<br>You can <a href=\"http://www.support.example/faq.php#unshareworkbook\">visit our support page for the instructions.</a>",
                    ((Excel._Workbook)book).Name));
            if (((Excel._Worksheet)sheet).ProtectContents)
                throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007 ?
                    "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                    "You can not use the Combine Rows Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
            if (((Excel._Worksheet)sheet).TransitionExpEval) {
                string optionsPath = string.Empty;
                // Picks the menu path shown in the message by version. Any version not listed,
                // including later ones, gets the File->Options path.
                switch (adxExcelUtils.Application.appVersion) {
                    case ExcelVersion.EXCEL_2000:
                    case ExcelVersion.EXCEL_2002:
                    case ExcelVersion.EXCEL_2003:
                        optionsPath = "Tools->Options->Transition";
                        break;
                    case ExcelVersion.EXCEL_2007:
                        optionsPath = "Excel Options->Advanced->Lotus compatibility Settings";
                        break;
                    default:
                        optionsPath = "File->Options->Advanced->Lotus compatibility Settings";
                        break;
                }
                if (MessageBox.Show(string.Format(
                        "The Combine Rows Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.",
                        ((Excel._Worksheet)sheet).Name, optionsPath),
                        "Combine Rows Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                    ((Excel._Worksheet)sheet).TransitionExpEval = false;
                else
                    throw new EAdxExcelAddinAbortException();
            }
            if (adxRangeUtils.IsEmptyValuesRange(ARange))
                throw new EAdxExcelAddinWarning("The Combine Rows Wizard cannot process the selected range.\nMake sure the selection contains any data and try again.");
            // Requires at least two rows and a single area. Search relies on this, because reading
            // Value from a one-cell column would return a scalar rather than an array.
            if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1)
                throw new EAdxExcelAddinWarning("Range for search is not valid!\nIt must contain one block of contiguous cells and at least two data rows.");
            if (adxRangeUtils.IsRangeFiltered(ARange))
                throw new EAdxExcelAddinWarning("For correct work of the Combine Rows Wizard, your Table should be unfiltered.\nPlease reset your filter and try again.");
            // Applies only to Excel 2003 builds below 8000, and only when the range has a query
            // table.
            if (adxRangeUtils.HasQueryTable(ARange) && adxExcelUtils.Application.appVersion == ExcelVersion.EXCEL_2003 && adxExcelUtils.Application.Build < 8000)
                throw new EAdxExcelAddinWarning("Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.");
        }

        /// <summary>
        /// Temporarily activates the range's sheet to count the selected sheets in that window,
        /// then reactivates the previous window. ScreenUpdating is turned off meanwhile and
        /// restored in the finally block, even if activation throws.
        /// </summary>
        private static bool MultipleSheetsSelected(Excel.Range ARange) {
            bool result = false;
            bool screenUpdating = adxExcelUtils.Application.ScreenUpdating;
            try {
                adxExcelUtils.Application.ScreenUpdating = false;
                Excel.Window window = adxExcelUtils.Application.ActiveWindow;
                adxWorksheetUtils.Activate(ARange.Worksheet);
                result = adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1;
                window.Activate();
                return result;
            } finally {
                adxExcelUtils.Application.ScreenUpdating = screenUpdating;
            }
        }

        /// <summary>
        /// Throws AErrorMessage as a warning when the two ranges overlap. Any exception from
        /// Intersect, such as ranges on different sheets, is treated as no overlap. The
        /// intersection COM object is released in all cases.
        /// </summary>
        public static void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, string AErrorMessage) {
            Excel.Range intersection = null;
            try {
                try {
                    intersection = adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange);
                } catch {
                    intersection = null;
                }
                if (intersection != null)
                    throw new EAdxExcelAddinWarning(AErrorMessage);
            } finally {
                adxUtils.ReleaseComObject(intersection);
                intersection = null;
            }
        }

        /// <summary>
        /// Example: with 10 original rows, 6 duplicate rows in 2 groups and 4 unique rows, the
        /// message reads "10 rows have been processed.", then "6 duplicate rows were combined into
        /// 2 rows.", then "4 unique rows were left unchanged." When there are no duplicates, the
        /// second line is "No duplicate rows were found.".
        /// </summary>
        public string GetFinalMessage() {
            string message = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} rows have been processed.", ActionResult.OriginalRowsCount);
            if (ActionResult.DuplicateRowsCount > 0) {
                sb.AppendLine(string.Empty);
                sb.AppendFormat("{0} duplicate rows were combined into {1} rows.", ActionResult.DuplicateRowsCount, ActionResult.CombinedDuplicateGroupsCount);
                if (ActionResult.UniqueRowsCount > 0) {
                    sb.AppendLine(string.Empty);
                    sb.AppendFormat("{0} unique rows were left unchanged.", ActionResult.UniqueRowsCount);
                }
            } else {
                sb.AppendLine(string.Empty);
                sb.Append("No duplicate rows were found.");
            }
            message = sb.ToString();
            return message;
        }

        /// <summary>
        /// Search sets Minimum, Step and Maximum and calls PerformStep once per block and per
        /// phase. ActionProcessSSR.Run finally jumps Position to Maximum, so an uneven step count
        /// never leaves the bar short.
        /// </summary>
        public IProgressControl ProgressIndicator { get; set; }

        /// <summary>
        /// Reset to 0 by DoStartSearch. Nothing else here changes it.
        /// </summary>
        public int ProcessedRowsCount { get; private set; }

        public event ActionProcessEvent BeforeStart;

        public event ActionProcessFinishEvent AfterFinish;

        public event ActionProcessEvent ProcessRows;

        /// <summary>
        /// Carries out the sheet changes for one ActionProcess. It reads and writes the owner's
        /// SourceSSR, Options, ActionResult and progress members through _actionProcess.
        /// </summary>
        private class ActionProcessSSR 
        {
            public static readonly ValueMarker DuplicateRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlLogical, true);
            public static readonly ValueMarker UniqueRowsMarker = new ValueMarker(Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers, 1);
    
            /// <summary>
            /// Formula writes and formula-to-value conversions are done in row blocks of at most
            /// this size. Each block is followed by a progress step and a cancel check.
            /// </summary>
            private const int MAX_BLOCK_ROWS_COUNT = 1000;
            /// <summary>
            /// Number of whole columns inserted right of the data. In order they are: group-start
            /// row numbers, original row numbers, and key text.
            /// </summary>
            private const int SOURCE_TEMP_COLUMNS_COUNT = 3;
            private const int SOURCE_TEMP_COLUMNS_FORMULA_RANGE_INDEX = 1;
            private const int SOURCE_TEMP_COLUMNS_ROWNUM_COLUMN_INDEX = 2;
            private const int SOURCE_TEMP_COLUMNS_KEY_COLUMN_INDEX = 3;
		
		
            private ActionProcess _actionProcess;
            public ActionProcessSSR(ActionProcess AActionProcess) { _actionProcess = AActionProcess; }
            
            /// <summary>
            /// Perform search and combine.
            /// </summary>
            private void Search() {
                Excel.Range rangeTempColumns = null;
                Excel.Range SSR_DataSortRange = null;
                Excel.Range rangeTempRowsCount = null;
                Excel.Range rangeTempRowGroupNumber = null;
                Excel.Range rangefilter = null;
                Excel.Range rangeTempCombinedColumns = null;
                bool displayAlerts = adxExcelUtils.Application.DisplayAlerts;
                try {
                    // Progress Maximum allows two passes over the row blocks plus the fixed phase
                    // steps. Example: 2,500 rows give 3 blocks, so Maximum is 2*3+7+1 = 14.
                    adxExcelRowBlocks excelRowBlocks = new adxExcelRowBlocks(_actionProcess.SourceSSR.DataRange, MAX_BLOCK_ROWS_COUNT);
            
                    _actionProcess.ProgressIndicator.Minimum = 0;
                    _actionProcess.ProgressIndicator.Step = 1;
                    _actionProcess.ProgressIndicator.Maximum = 2 * excelRowBlocks.Count + 7 + 1;
            
                    // Hidden rows are unhidden first, so the sorts and deletions below act on
                    // every data row.
                    _actionProcess.SourceSSR.DataRange.EntireRow.Hidden = false;
                    try {
                        try {
                            adxWorksheetUtils.Activate(_actionProcess.SourceSSR.DataRange.Worksheet);
                            // The column just right of the data is the insertion point. The new
                            // helper columns push existing columns to the right, so no user data
                            // is overwritten.
                            rangeTempCombinedColumns = ((Excel.Range)_actionProcess.SourceSSR.DataRange.Columns[_actionProcess.SourceSSR.DataRange.Columns.Count + 1, Missing.Value]).EntireColumn;
            
                            rangeTempColumns = adxWorksheetUtils.InsertEntireColumns(rangeTempCombinedColumns, SOURCE_TEMP_COLUMNS_COUNT);
                            // Trims the inserted whole columns to the data rows. Each helper
                            // column then has exactly one cell per data row, aligned with it.
                            rangeTempColumns = adxExcelUtils.Application.Intersect(_actionProcess.SourceSSR.DataRange.EntireRow, rangeTempColumns.EntireColumn);
                            SSR_DataSortRange = rangeTempColumns;
                            rangeTempRowsCount = (Excel.Range)SSR_DataSortRange.Columns[1, Missing.Value];
                            rangeTempRowGroupNumber = (Excel.Range)SSR_DataSortRange.Columns[2, Missing.Value];
                            rangefilter = (Excel.Range)SSR_DataSortRange.Columns[3, Missing.Value];
                        } catch {
                            throw new EAdxExcelAddinWarning(string.Format(
                                "Combine Rows Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).",
                                _actionProcess.SourceSSR.DataRange.Worksheet.Name));
                        }
                    } finally {
                        rangeTempCombinedColumns = null;
                        if (rangeTempColumns != null) {
                            // Runs even when insertion failed, as long as the helper range exists.
                            // The columns are made almost invisible and have their contents and
                            // formats cleared before anything is written.
                            rangeTempColumns.ColumnWidth = 0.1f;
                            ((Excel.Range)rangeTempColumns.Cells[1, rangeTempColumns.Columns.Count]).Value = string.Empty;
                            rangeTempColumns.Clear();
                            rangeTempColumns.NumberFormat = string.Empty;
                        }
                    }
            
                    _actionProcess.DoStep();
                    if (_actionProcess.CancelProcessing())
                        return;
            
                    // rangefilter is the third helper column. The key formula is built relative to
                    // its first cell, so each row's key lands beside its own data.
                    string formulaR1C1 = _actionProcess.CreateConcatenationFormulaR1C1(_actionProcess.SourceSSR.DataRange, rangefilter, _actionProcess.SourceSSR.RangeColumns.KeyColumns);
                    // Turned off only for the formula-to-value pass. It is restored after the
                    // loop, and again in the finally block, because a cancel return inside the
                    // loop would otherwise leave alerts off.
                    adxExcelUtils.Application.DisplayAlerts = false;
                    adxExcelRowBlocks tempBlockRows = new adxExcelRowBlocks(rangefilter, MAX_BLOCK_ROWS_COUNT);
                    Excel.Range rangeSet = null;
                    // Each block gets the key formula and is then turned into constants. Later
                    // steps sort and compare stored keys rather than live formulas that would
                    // follow the moved cells.
                    for (int i = tempBlockRows.LowerBound; i <= tempBlockRows.UpperBound; i++) {
                        rangeSet = tempBlockRows[i];
                        adxRangeUtils.set_FormulaR1C1(rangeSet, formulaR1C1);
                        if (_actionProcess.CancelProcessing())
                            return;
            
                        // Excel 2010 and later use the value conversion for keys. Older versions
                        // use the assignment conversion, which the group-start pass also uses.
                        adxRangeUtils.RangeValueToConst(rangeSet, adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2010 ?
                            adxRangeUtils.ConstConversionType.cctValue : adxRangeUtils.ConstConversionType.cctAssignment);
                        if (_actionProcess.CancelProcessing())
                            return;
            
                        adxUtils.ReleaseComObject(rangeSet);
                        rangeSet = null;
                        _actionProcess.DoStep();
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
            
                    adxExcelUtils.Application.DisplayAlerts = displayAlerts;
            
                    ((Excel.Range)rangeTempRowGroupNumber.Cells[1, 1]).Value = 1;
                    // Numbers the second helper column 1..n in original row order. AutoFill needs
                    // more than one cell, so a single-row column keeps just the 1.
                    if (!adxRangeUtils.IsSingleCellRange(rangeTempRowGroupNumber))
                        ((Excel.Range)rangeTempRowGroupNumber.Cells[1, 1]).AutoFill(rangeTempRowGroupNumber, Excel.XlAutoFillType.xlFillSeries);
                    _actionProcess.DoStep();
                    if (_actionProcess.CancelProcessing())
                        return;
            
                    // Sorts only the three helper columns, by key and then by original row number.
                    // The data itself does not move, which is why later steps address data rows
                    // through sortedRowsIndexes. The secondary key makes the first row of each run
                    // the lowest original row.
                    if (!adxRangeUtils.IsSingleCellRange(SSR_DataSortRange) && SSR_DataSortRange.Rows.Count > 1)
                        SSR_DataSortRange.Sort(rangefilter.Cells[1, 1], Excel.XlSortOrder.xlAscending, rangeTempRowGroupNumber.Cells[1, 1], Missing.Value, Excel.XlSortOrder.xlAscending,
                            Missing.Value, Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
                    _actionProcess.DoStep();
                    if (_actionProcess.CancelProcessing())
                        return;
            
                    ((Excel.Range)rangeTempRowsCount.Cells[1, 1]).Value = ((Excel.Range)rangeTempRowGroupNumber.Cells[1, 1]).Value;
                    // The first sorted row always starts a group, so its row number is copied
                    // directly. The formula starts at row 2 because it compares each key with the
                    // key in the row above.
                    int startIndex = 2;
                    Excel.Range rangeStartCell = (Excel.Range)rangeTempRowsCount.Cells[startIndex, 1];
                    string formula;
                    // IF(key<>prev,1) yields 1 or FALSE, and TYPE(FALSE) is 4. The cell therefore
                    // gets this row's original number when the key differs from the one above or
                    // is not text, and "" otherwise. With IgnoreEmptyValues, LEN(key)=separator
                    // count also counts as different. Keys built only of tabs then never join a
                    // group: with 2 key columns, a key of length 1 starts its own group.
                    if (_actionProcess.Options.IgnoreEmptyValues)
                        formula = String.Format("=IF(OR(TYPE(IF(({0}<>{1})+(LEN({0})={3}),1))<>4,ISNONTEXT({0})),{2},\"\")",
                            adxRangeUtils.AddressR1C1((Excel.Range)rangefilter.Cells[startIndex, 1], false, false, false, rangeStartCell),
                            adxRangeUtils.AddressR1C1((Excel.Range)rangefilter.Cells[startIndex - 1, 1], false, false, false, rangeStartCell),
                            adxRangeUtils.AddressR1C1((Excel.Range)rangeTempRowGroupNumber.Cells[startIndex, 1], false, false, false, rangeStartCell),
                            _actionProcess.GetKeyValueSeparatorsCount(_actionProcess.SourceSSR.RangeColumns.KeyColumns));
                    else
                        formula = String.Format("=IF(OR(TYPE(IF({0}<>{1},1))<>4,ISNONTEXT({0})),{2},\"\")",
                            adxRangeUtils.AddressR1C1((Excel.Range)rangefilter.Cells[startIndex, 1], false, false, false, rangeStartCell),
                            adxRangeUtils.AddressR1C1((Excel.Range)rangefilter.Cells[startIndex - 1, 1], false, false, false, rangeStartCell),
                            adxRangeUtils.AddressR1C1((Excel.Range)rangeTempRowGroupNumber.Cells[startIndex, 1], false, false, false, rangeStartCell));
            
                    adxUtils.ReleaseComObject(rangeStartCell);
            
                    // Starts at helper row 2 and covers the remaining rows. Example: 6 data rows
                    // give a 5-row range.
                    Excel.Range dataRange = ((Excel.Range)rangeTempRowsCount.Cells[startIndex, 1]).get_Resize(rangeTempRowsCount.Rows.Count - (startIndex - 1), rangeTempRowsCount.Columns.Count);
                    adxExcelRowBlocks dataBlockRows = new adxExcelRowBlocks(dataRange, MAX_BLOCK_ROWS_COUNT);
                    rangeSet = null;
                    for (int i = dataBlockRows.LowerBound; i <= dataBlockRows.UpperBound; i++) {
                        rangeSet = dataBlockRows[i];
                        adxRangeUtils.set_FormulaR1C1(rangeSet, formula);
                        if (_actionProcess.CancelProcessing())
                            return;
            
                        adxRangeUtils.RangeValueToConst(rangeSet, adxRangeUtils.ConstConversionType.cctAssignment);
                        if (_actionProcess.CancelProcessing())
                            return;
            
                        adxUtils.ReleaseComObject(rangeSet);
                        _actionProcess.DoStep();
                        if (_actionProcess.CancelProcessing())
                            return;
                    }
            
                    adxUtils.ReleaseComObject(dataRange);
            
                    List<RowGroup> rowIndexes = new List<RowGroup>();
                    int[] sortedRowsIndexes = null;
                    // Value on a multi-cell range returns a 1-based object[,] holding doubles. The
                    // loop copies the sorted original row numbers into a 0-based int array.
                    object[,] rowsNumbers = (object[,])rangeTempRowGroupNumber.Value;
                    sortedRowsIndexes = new int[rowsNumbers.GetLength(0)];
                    for (int i = rowsNumbers.GetLowerBound(0), j = sortedRowsIndexes.GetLowerBound(0); i <= rowsNumbers.GetUpperBound(0); i++, j++)
                        sortedRowsIndexes[j] = (int)(double)rowsNumbers[i, rowsNumbers.GetLowerBound(1)];
                    rowsNumbers = null;
                    object[,] tempRowsCounts = (object[,])rangeTempRowsCount.Value;
                    // deltaIndex turns a 1-based cell-array row into a 0-based sortedRowsIndexes
                    // index. It is normally -1.
                    int k = tempRowsCounts.GetLowerBound(0), count = tempRowsCounts.GetUpperBound(0), 
                        tempColumn = tempRowsCounts.GetLowerBound(1),
                        deltaIndex = sortedRowsIndexes.GetLowerBound(0) - tempRowsCounts.GetLowerBound(0);
                    // RowGroup is a struct, so each Add stores a copy. Reusing one variable across
                    // iterations does not change groups already added.
                    RowGroup rowGroup = new RowGroup();
                    while (k <= count) {
                        // A numeric cell starts a group and gives GroupRowIndex, the original row
                        // number of the group's first row. Any other value gives 0.
                        rowGroup.GroupRowIndex = tempRowsCounts[k, tempColumn] is double ? (int)(double)tempRowsCounts[k, tempColumn] : 0;
                        rowGroup.LowerIndex = k;
                        rowGroup.UpperIndex = rowGroup.LowerIndex;
                        k++;
                        // Blank cells read as null and mark rows that belong to the group started
                        // above.
                        while (k <= count && tempRowsCounts[k, tempColumn] == null) {
                            rowGroup.UpperIndex = k;
                            k++;
                        }
                        // Single-row groups are dropped. Example: sorted keys A,A,B,C,C,C with row
                        // numbers 3,5,1,2,4,6 give groups (3, 0..1) and (2, 3..5).
                        if (rowGroup.UpperIndex > rowGroup.LowerIndex) {
                            rowGroup.LowerIndex = rowGroup.LowerIndex + deltaIndex;
                            rowGroup.UpperIndex = rowGroup.UpperIndex + deltaIndex;
                            rowIndexes.Add(rowGroup);
                        }
                    }
            
                    // With the example above: 6 original rows, 2 groups, 2+3 = 5 duplicate rows
                    // and 1 unique row.
                    _actionProcess.ActionResult.OriginalRowsCount = _actionProcess.SourceSSR.DataRange.Rows.Count;
                    _actionProcess.ActionResult.CombinedDuplicateGroupsCount = rowIndexes.Count;
                    _actionProcess.ActionResult.DuplicateRowsCount = 0;
                    foreach(RowGroup groupBounds in rowIndexes) {
                        if (groupBounds.UpperIndex > groupBounds.LowerIndex)
                            _actionProcess.ActionResult.DuplicateRowsCount += groupBounds.UpperIndex - groupBounds.LowerIndex + 1;
                    }
                    _actionProcess.ActionResult.UniqueRowsCount = _actionProcess.ActionResult.OriginalRowsCount - _actionProcess.ActionResult.DuplicateRowsCount;
                    _actionProcess.ActionResult.ResultRange = _actionProcess.SourceSSR.BaseRange;
            
                    // The key column is no longer needed once group bounds are in memory.
                    rangefilter.Clear();
            
                    if (_actionProcess.ActionResult.DuplicateRowsCount > 0) {
                        StringBuilder sb = new StringBuilder(2000);
                        List<string> items = new List<string>();
                        Excel.Range rangeTemp = null;
                        // Each combined column is handled separately, with its own delimiter, and
                        // each group's values are joined into one string.
                        foreach (CombinedColumnsItem colItem in _actionProcess.SourceSSR.CombinedColumns) {
                            Excel.Range rangeColumn = (Excel.Range)_actionProcess.SourceSSR.DataRange.Columns[colItem.Column.ColumnIndex, Missing.Value];
                            string delimiter = colItem.Delimiter;
                            foreach (RowGroup groupBounds in rowIndexes) {
                                {
                                    items.Clear();
                                    string cellValueAsString = string.Empty;
                                    for (int i = groupBounds.LowerIndex; i <= groupBounds.UpperIndex; i++) {
                                        // sortedRowsIndexes[i] is an original 1-based row inside
                                        // the unsorted data range. It therefore points straight at
                                        // the matching data cell.
                                        rangeTemp = (Excel.Range)rangeColumn.Cells[sortedRowsIndexes[i], 1];
                                        // Text returns the cell's formatted display string.
                                        // Numbers and dates are merged as shown, not as raw
                                        // values.
                                        cellValueAsString = (string)rangeTemp.Text;
                                        adxUtils.ReleaseComObject(rangeTemp);
                                        // MergeNonEmptyValues skips empty strings.
                                        // MergeUniqueValues skips text already collected, ignoring
                                        // case. Example: "x", "", "X" with both options set gives
                                        // just "x".
                                        if (!_actionProcess.Options.MergeNonEmptyValues || !string.IsNullOrEmpty(cellValueAsString)) {
                                            if (_actionProcess.Options.MergeUniqueValues && items.Exists(item => string.Equals(item, cellValueAsString, StringComparison.InvariantCultureIgnoreCase)))
                                                continue;
                                            items.Add(cellValueAsString);
                                        }
                                    }
                                }
                                // A delimiter is written only between items, so a group whose
                                // values were all skipped writes an empty string.
                                sb.Length = 0;
                                foreach (string item in items) {
                                    if (sb.Length > 0)
                                        sb.Append(delimiter);
                                    sb.Append(item);
                                }
                                // The joined text replaces the value in the group's first row. The
                                // other rows of the group are deleted later.
                                rangeTemp = (Excel.Range)rangeColumn.Cells[groupBounds.GroupRowIndex, 1];
                                rangeTemp.Value = sb.ToString();
                                adxUtils.ReleaseComObject(rangeTemp);
                            }
                            adxUtils.ReleaseComObject(rangeColumn);
                        }
                    }
            
                    // Sorting the helper columns by original row number restores their alignment
                    // with the data. The first helper column then holds r on each row r that
                    // starts a group, including single-row groups, and is blank on rows absorbed
                    // into a group.
                    if (_actionProcess.ActionResult.DuplicateRowsCount > 0) {
                        if (!adxRangeUtils.IsSingleCellRange(SSR_DataSortRange) && SSR_DataSortRange.Rows.Count > 1)
                            SSR_DataSortRange.Sort(rangeTempRowGroupNumber.Cells[1, 1], Excel.XlSortOrder.xlAscending, Missing.Value, Missing.Value, Excel.XlSortOrder.xlAscending,
                                Missing.Value, Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
            
                        _actionProcess.DoStep();
                        if (_actionProcess.CancelProcessing()) return;
            
                        if (adxRangeUtils.HasListObject(_actionProcess.SourceSSR.DataRange)) {
                            Excel.Range rangeTemp = null;
                            object listObject = null;
                            listObject = adxRangeUtils.GetListObject(_actionProcess.SourceSSR.DataRange);
                            // Grows the table by the width of the first helper column, so that
                            // column sorts together with the table. The header row is respected in
                            // the sort.
                            adxListObjectUtils.Resize(listObject, adxListObjectUtils.GetListRowsCount(listObject), adxListObjectUtils.GetListColumnsCount(listObject) + rangeTempRowsCount.Columns.Count);
                            rangeTemp = adxListObjectUtils.Get_Range(listObject);
                            if (_actionProcess.CancelProcessing())
                                return;
            
                            rangeTemp.Sort(rangeTempRowsCount.Cells[1, 1], Excel.XlSortOrder.xlAscending, Missing.Value, Missing.Value, Excel.XlSortOrder.xlAscending,
                                Missing.Value, Excel.XlSortOrder.xlAscending, adxListObjectUtils.HasHeaderRow(listObject) ? Excel.XlYesNoGuess.xlYes : Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
                            _actionProcess.DoStep();
                            if (_actionProcess.CancelProcessing())
                                return;
            
                            adxWorksheetUtils.SortFieldsClear(rangeTemp.Worksheet);
                            adxUtils.ReleaseComObject(rangeTemp);
                            adxUtils.ReleaseComObject(listObject);
                        } else {
                            // The data and the adjacent first helper column form one block. An
                            // ascending sort on that column keeps the remaining rows in original
                            // order, because each value equals its own row number. Blank cells,
                            // which mark absorbed rows, always sort to the end.
                            Excel.Range rangeTemp = adxExcelUtils.Application.Union(_actionProcess.SourceSSR.DataRange, rangeTempRowsCount);
                            if (!adxRangeUtils.IsSingleCellRange(rangeTemp) && rangeTemp.Rows.Count > 1)
                                rangeTemp.Sort(rangeTempRowsCount.Cells[1, 1], Excel.XlSortOrder.xlAscending, Missing.Value, Missing.Value, Excel.XlSortOrder.xlAscending,
                                    Missing.Value, Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, 1, true, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin);
                            _actionProcess.DoStep();
                            if (_actionProcess.CancelProcessing())
                                return;
            
                            adxWorksheetUtils.SortFieldsClear(rangeTemp.Worksheet);
                            adxUtils.ReleaseComObject(rangeTemp);
                        }
            
                        // Blank helper cells mark the absorbed rows, and the null check covers the
                        // case where there are none. Only cells inside the data range are deleted
                        // and shifted up, so columns outside it keep their rows.
                        Excel.Range rangeTemp2 = adxRangeUtils.SpecialCells(rangeTempRowsCount, Excel.XlCellType.xlCellTypeBlanks, Excel.XlSpecialCellsValue.xlNumbers);
                        if (rangeTemp2 != null) {
                            Excel.Range rangeTemp = adxExcelUtils.Application.Intersect(rangeTemp2.EntireRow, _actionProcess.SourceSSR.DataRange);
                            rangeTemp.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                            adxUtils.ReleaseComObject(rangeTemp);
                        }
                        adxUtils.ReleaseComObject(rangeTemp2);
                    }
            
                    if (adxExcelUtils.Application.appVersion < ExcelVersion.EXCEL_2010) {
                        ((Excel.Range)_actionProcess.SourceSSR.BaseRange.Cells[1, 1]).Copy(Missing.Value);
                        adxExcelUtils.Application.CutCopyMode = false;
                    }
                } finally {
                    // Runs after normal completion, a cancel return or an exception. It deletes
                    // the whole helper columns, which shifts any columns to their right back into
                    // place, and releases every COM range.
                    adxExcelUtils.Application.DisplayAlerts = displayAlerts;
                    if (rangeTempColumns != null)
                        rangeTempColumns.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    adxUtils.ReleaseComObject(rangeTempColumns);
                    rangeTempColumns = null;
                    adxUtils.ReleaseComObject(SSR_DataSortRange);
                    SSR_DataSortRange = null;
                    adxUtils.ReleaseComObject(rangeTempRowsCount);
                    rangeTempRowsCount = null;
                    adxUtils.ReleaseComObject(rangeTempRowGroupNumber);
                    rangeTempRowGroupNumber = null;
                    adxUtils.ReleaseComObject(rangefilter);
                    rangefilter = null;
                    // Called even after a cancel or an error, so the selection reflects whatever
                    // ActionResult holds at that point.
                    _actionProcess.ActionResult.SelectRanges();
                    Application.DoEvents();
                    _actionProcess.DoStep();
                }
            }
            
            /// <summary>
            /// Run.
            /// </summary>
            public void Run() {
                // Clears results from a previous run before any check can throw, so a rejected run
                // reports nothing stale.
                _actionProcess.ActionResult.Clear();
                // Merged cells and outlines are rejected here, before anything on the sheet is
                // changed.
                if (adxRangeUtils.ContainsMergedCells(_actionProcess.SourceSSR.DataRange))
                    throw new EAdxExcelAddinWarning("You cannot use the Combine Rows Wizard when the table contains merged cells.\nPlease unmerge cells and try again.");
                if (adxRangeUtils.IsRowsOutlined(_actionProcess.SourceSSR.DataRange))
                    throw new EAdxExcelAddinWarning("You cannot use the Combine Rows Wizard when the table has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
                // Called before Search starts to change the sheet.
                _actionProcess.SourceSSR.SaveWorkbookSavedState();
                try {
                    Search();
            
                    _actionProcess.ProgressIndicator.Position = _actionProcess.ProgressIndicator.Maximum;
                    Application.DoEvents();
                } finally {
                    Excel.Workbook book = null;
                    Excel.Worksheet sheet = null;
                    try {
                        sheet = _actionProcess.SourceSSR.DataRange.Worksheet;
                        book = (Excel.Workbook)sheet.Parent;
                        // The helper columns were inserted and deleted, so the sheet's used range
                        // is recalculated. This runs whether Search finished, was cancelled or
                        // threw.
                        adxWorksheetUtils.ResetUsedRange(sheet);
                    } finally {
                        adxUtils.ReleaseComObject(book);
                        adxUtils.ReleaseComObject(sheet);
                    }
                }
            }
		
            // Nested Types
            private struct RowGroup {
                /// <summary>
                /// Original 1-based row, within the data range, of the group's first row. The
                /// joined values are written to this row.
                /// </summary>
                public int GroupRowIndex;
                /// <summary>
                /// Inclusive, 0-based bounds of the group in sortedRowsIndexes, after the
                /// deltaIndex shift.
                /// </summary>
                public int LowerIndex;
                public int UpperIndex;
    
                public RowGroup(int groupRowIndex, int lowerIndex, int upperIndex) {
                    GroupRowIndex = groupRowIndex;
                    LowerIndex = lowerIndex;
                    UpperIndex = upperIndex;
                }
            }
        }

        public delegate void ActionProcessEvent(ActionProcess Sender);

        /// <summary>
        /// Success is the negation of the cancel flag. It is false only when InterruptSearch was
        /// called during the run.
        /// </summary>
        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);
    }
}
