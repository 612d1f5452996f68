using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.XLDupRemover.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using DuplicateRemover.Engine;

namespace AddinExpress.AddIns.XLDupRemover.Actions {
    /// <summary>
    /// The duplicate search engine. It finds rows by their key columns, in one table (SourceSSR) or
    /// in Table 1 compared with Table 2 (FirstSourceCTR, SecondSourceCTR), and then applies the
    /// chosen action to the rows found.
    /// </summary>
    internal sealed class ActionProcess {
        private static readonly Regex ExtraSpaces = new Regex(" {2,}");
        public readonly AppOptions Options;
        public readonly ActionResult ActionResult = new ActionResult();
        public readonly xlRange SourceSSR;
        public readonly xlRange FirstSourceCTR;
        public readonly xlRange SecondSourceCTR;
        private bool searchStopped;

        public ActionProcess(AppOptions AOptions) {
            Options = AOptions;
            SourceSSR = new xlRange(this);
            FirstSourceCTR = new xlRange(this);
            SecondSourceCTR = new xlRange(this);
        }

        /// <summary>
        /// Top-left cell of the destination when rows are copied or moved to an existing sheet.
        /// </summary>
        public Excel.Range CopyDestRange { get; set; }
        public IProgressControl ProgressIndicator { get; set; }
        /// <summary>
        /// The number of rows found by the last run.
        /// </summary>
        public int ProcessedRowsCount { get; private set; }
        public event ActionProcessEvent BeforeStart;
        public event ActionProcessFinishEvent AfterFinish;
        public event ActionProcessEvent ProcessRows;

        /// <summary>
        /// The table searched and processed: the single table, or Table 1 when two are compared.
        /// </summary>
        private xlRange Source {
            get { return Options.SearchSingleRange ? SourceSSR : FirstSourceCTR; }
        }

        public void InterruptSearch() {
            searchStopped = true;
        }

        private bool CancelProcessing() {
            Application.DoEvents();
            return searchStopped;
        }

        private void DoStep() {
            if (ProgressIndicator != null)
                ProgressIndicator.PerformStep();
        }

        #region Validation
        public void ValidateSourceRange(Excel.Range ARange) {
            Excel.Worksheet sheet = ARange.Worksheet;
            Excel.Workbook book = ((Excel._Worksheet)sheet).Parent as Excel.Workbook;
            if (adxWorkbookUtils.IsShared(book))
                throw new EAdxExcelAddinWarning(string.Format(Consts.msgWarningCantProcessSharedWorkbook, ((Excel._Workbook)book).Name));
            if (((Excel._Worksheet)sheet).ProtectContents)
                throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.EXCEL_2007 ? Consts.msgErrorProtectedSheet_Excel2007 : Consts.msgErrorProtectedSheet_Excel2000);
            if (adxRangeUtils.IsEmptyValuesRange(ARange))
                throw new EAdxExcelAddinWarning(Consts.msgWarningRangeContainsNOData);
            if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1)
                throw new EAdxExcelAddinWarning(Consts.msgWarningRangeIsNotValid);
            if (adxRangeUtils.IsRangeFiltered(ARange))
                throw new EAdxExcelAddinWarning(Consts.msgWarningRangeIsFiltered);
        }

        public void ValidateSecondRange(Excel.Range ARange) {
            if (ARange.Areas.Count > 1)
                throw new EAdxExcelAddinWarning(Consts.msgWarningSecondRangeIsNotValid);
            if (adxRangeUtils.IsEmptyValuesRange(ARange))
                throw new EAdxExcelAddinWarning(Consts.msgWarningRangeContainsNOData);
            if (adxRangeUtils.IsRangeFiltered(ARange))
                throw new EAdxExcelAddinWarning(Consts.msgWarningSecondRangeIsFiltered);
        }

        /// <summary>
        /// The copy target must be on an unprotected sheet and must not overlap the tables.
        /// </summary>
        public void ValidateCopyDestRange(Excel.Range ARange) {
            if (ARange == null)
                throw new EAdxExcelAddinWarning(Consts.msgWarningCopyDestRangeIsNotValid);
            if (((Excel._Worksheet)ARange.Worksheet).ProtectContents)
                throw new EAdxExcelAddinWarning(string.Format(Consts.msgWarningCopyDestProtectedSheet, ((Excel._Worksheet)ARange.Worksheet).Name));
            if (Options.SearchSingleRange) {
                ValidateRangeIntersected(ARange, SourceSSR.BaseRange, Consts.msgWarningCopyAndSourceIntersected);
            }
            else {
                ValidateRangeIntersected(ARange, FirstSourceCTR.BaseRange, Consts.msgWarningCopyAndFirstRangeCTRIntersected);
                ValidateRangeIntersected(ARange, SecondSourceCTR.BaseRange, Consts.msgWarningCopyAndSecondRangeCTRIntersected);
            }
        }

        /// <summary>
        /// Ranges on different sheets never overlap; Intersect fails for them.
        /// </summary>
        public static void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, string AErrorMessage) {
            Excel.Range intersection = null;
            try {
                intersection = adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange);
            }
            catch {
                intersection = null;
            }
            if (intersection != null)
                throw new EAdxExcelAddinWarning(AErrorMessage);
        }
        #endregion Validation

        /// <summary>
        /// Searches and processes the rows. Screen updating is off meanwhile, and AfterFinish is
        /// raised however the run ends, with false when it was stopped or failed.
        /// </summary>
        public void Run() {
            bool success = false;
            xlRange source = Source;
            ProcessedRowsCount = 0;
            searchStopped = false;
            ActionResult.Clear();
            if (BeforeStart != null)
                BeforeStart(this);
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlWait;
            adxExcelUtils.Application.ScreenUpdating = false;
            try {
                if (adxRangeUtils.ContainsMergedCells(source.DataRange))
                    throw new EAdxExcelAddinWarning(Options.SearchSingleRange ? Consts.msgWarningRangeContainsMergedCells : Consts.msgWarningTable1ContainsMergedCells);
                if (adxRangeUtils.IsRowsOutlined(source.DataRange))
                    throw new EAdxExcelAddinWarning(Options.SearchSingleRange ? Consts.msgWarningRangeHasOutline : Consts.msgWarningTable1HasOutline);
                if (!Options.SearchSingleRange && adxRangeUtils.IsRowsOutlined(SecondSourceCTR.DataRange))
                    throw new EAdxExcelAddinWarning(Consts.msgWarningTable2HasOutline);
                success = Search(source);
            }
            finally {
                adxExcelUtils.Application.StatusBar = false;
                adxExcelUtils.Application.ScreenUpdating = true;
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                ActionResult.SelectRanges();
                if (AfterFinish != null)
                    AfterFinish(this, success && !searchStopped);
            }
        }

        private bool Search(xlRange ASource) {
            string[] keys = GetRowKeys(ASource);
            List<int> rows = FindRows(keys, Options.SearchSingleRange ? null : new HashSet<string>(GetRowKeys(SecondSourceCTR)));
            ActionResult.OriginalRowsCount = keys.Length;
            ActionResult.ResultRowsCount = ProcessedRowsCount = rows.Count;
            // Runs of adjacent rows are processed as one block: {first row, last row}, 1-based
            // within the data range.
            List<int[]> runs = new List<int[]>();
            foreach (int row in rows) {
                if (runs.Count > 0 && runs[runs.Count - 1][1] == row - 1)
                    runs[runs.Count - 1][1] = row;
                else
                    runs.Add(new int[] { row, row });
            }
            if (ProgressIndicator != null) {
                ProgressIndicator.Minimum = 0;
                ProgressIndicator.Step = 1;
                ProgressIndicator.Maximum = runs.Count + 1;
                ProgressIndicator.Position = 0;
            }
            if (ProcessRows != null)
                ProcessRows(this);
            if (rows.Count == 0 || CancelProcessing())
                return rows.Count == 0;
            adxExcelUtils.Application.StatusBar = string.Format(Consts.EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGES[Options.ProcessAction], rows.Count);
            switch (Options.ProcessAction) {
                case ProcessAction.daSelect:
                    foreach (int[] run in runs)
                        ActionResult.DataRange1 = ActionResult.DataRange1 == null ? RunRange(ASource, run) : adxExcelUtils.Application.Union(ActionResult.DataRange1, RunRange(ASource, run));
                    break;
                case ProcessAction.daColor:
                    foreach (int[] run in runs) {
                        RunRange(ASource, run).Interior.ColorIndex = Options.ColorIndex;
                        DoStep();
                        if (CancelProcessing()) return false;
                    }
                    break;
                case ProcessAction.daCopy:
                case ProcessAction.daMove:
                    if (!CopyRows(ASource, runs)) return false;
                    if (Options.ProcessAction == ProcessAction.daMove)
                        return DeleteRows(ASource, runs);
                    break;
                case ProcessAction.daDelete:
                    return DeleteRows(ASource, runs);
                case ProcessAction.daAddStatusColumn:
                    AddStatusColumn(ASource, rows);
                    break;
            }
            DoStep();
            return true;
        }

        /// <summary>
        /// One key per data row: the key column values joined with KEYCOLUMN_SEPARATOR and upper-cased,
        /// so letter case is ignored; with IgnoreExtraSpaces they are trimmed and inner runs of spaces
        /// become one, as Excel's TRIM does. With IgnoreEmptyValues a row whose key cells are all
        /// empty gets null: it is neither a duplicate nor a unique.
        /// </summary>
        private string[] GetRowKeys(xlRange ARange) {
            object value = ARange.DataRange.Value2;
            object[,] values = value as object[,];
            if (values == null) {
                values = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                values[1, 1] = value;
            }
            int row0 = values.GetLowerBound(0), col0 = values.GetLowerBound(1);
            string[] keys = new string[values.GetLength(0)];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < keys.Length; i++) {
                sb.Length = 0;
                bool empty = true;
                foreach (xlColumnListItem column in ARange.RangeColumns.KeyColumns) {
                    string text = Convert.ToString(values[row0 + i, col0 + column.ColumnIndex - 1], CultureInfo.InvariantCulture) ?? string.Empty;
                    if (Options.IgnoreExtraSpaces)
                        text = ExtraSpaces.Replace(text.Trim(' '), " ");
                    empty = empty && text.Length == 0;
                    sb.Append(text.ToUpperInvariant()).Append(Consts.KEYCOLUMN_SEPARATOR);
                }
                keys[i] = (empty && Options.IgnoreEmptyValues) ? null : sb.ToString();
            }
            return keys;
        }

        /// <summary>
        /// Returns the 1-based data rows of the kind asked for. ASecondKeys is null for a single
        /// table; otherwise a row is found when its key is (duplicates) or is not (uniques) in it.
        /// </summary>
        private List<int> FindRows(string[] AKeys, HashSet<string> ASecondKeys) {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (string key in AKeys) {
                if (key != null) {
                    int count;
                    counts.TryGetValue(key, out count);
                    counts[key] = count + 1;
                }
            }
            HashSet<string> seen = new HashSet<string>();
            List<int> rows = new List<int>();
            for (int i = 0; i < AKeys.Length; i++) {
                string key = AKeys[i];
                if (key == null) {
                    ActionResult.EmptyValueRowsCount++;
                    continue;
                }
                bool first = seen.Add(key), found;
                if (ASecondKeys != null)
                    found = ASecondKeys.Contains(key) == (Options.FindDataTypeCTR == FindDataTypeCTR.fdCTRDuplicates);
                else if (Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates)
                    found = !first;
                else if (Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicatesAnd1stOne)
                    found = counts[key] > 1;
                else if (Options.FindDataTypeSSR == FindDataTypeSSR.fdsUniques)
                    found = counts[key] == 1;
                else
                    found = first;
                if (found)
                    rows.Add(i + 1);
            }
            return rows;
        }

        private static Excel.Range RunRange(xlRange ASource, int[] ARun) {
            return ((Excel.Range)ASource.DataRange.Cells[ARun[0], 1]).Resize[ARun[1] - ARun[0] + 1, ASource.DataRange.Columns.Count];
        }

        /// <summary>
        /// Deletes the found rows of the table (its cells only, shifting cells up), last block
        /// first so the row numbers of the blocks above stay valid.
        /// </summary>
        private bool DeleteRows(xlRange ASource, List<int[]> ARuns) {
            for (int i = ARuns.Count - 1; i >= 0; i--) {
                RunRange(ASource, ARuns[i]).Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                DoStep();
                if (CancelProcessing()) return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the header (when CopyHeader is set and the table has one) and the found rows one
        /// under another to a new sheet, a new workbook or the chosen cell.
        /// </summary>
        private bool CopyRows(xlRange ASource, List<int[]> ARuns) {
            Excel.Range dest;
            if (Options.CopyOption == CopyOption.coExistingWorksheet) {
                dest = (Excel.Range)CopyDestRange.Cells[1, 1];
            }
            else {
                Excel.Workbook book = Options.CopyOption == CopyOption.coNewWorkbook
                    ? adxExcelUtils.Application.Workbooks.Add()
                    : ((Excel._Worksheet)ASource.RangeWorksheet).Parent as Excel.Workbook;
                Excel.Worksheet sheet = Options.CopyOption == CopyOption.coNewWorkbook
                    ? (Excel.Worksheet)book.Worksheets[1]
                    : (Excel.Worksheet)book.Worksheets.Add();
                dest = (Excel.Range)sheet.Cells[1, 1];
            }
            int row = 0;
            if (Options.CopyHeader && ASource.HeaderRange != null) {
                ASource.HeaderRange.Copy(dest);
                row = 1;
            }
            foreach (int[] run in ARuns) {
                RunRange(ASource, run).Copy(dest.Offset[row, 0]);
                row += run[1] - run[0] + 1;
                DoStep();
                if (CancelProcessing()) return false;
            }
            ActionResult.CopyDestRange = dest.Resize[row, ASource.DataRange.Columns.Count];
            return true;
        }

        /// <summary>
        /// Inserts a column right of the table, headed "Duplicate Remover marks" when the table has
        /// a header, and marks the found rows in it.
        /// </summary>
        private void AddStatusColumn(xlRange ASource, List<int> ARows) {
            Excel.Range data = ASource.DataRange;
            Excel.Range column;
            try {
                column = adxWorksheetUtils.InsertEntireColumns(((Excel.Range)data.Columns[data.Columns.Count + 1]).EntireColumn, 1);
            }
            catch {
                throw new EAdxExcelAddinWarning(string.Format(Consts.msgErrorCannotInsertColumns, ((Excel._Worksheet)ASource.RangeWorksheet).Name));
            }
            string marker = Options.SearchSingleRange ? Consts.StatusColumnMarkersSSR[Options.FindDataTypeSSR] : Consts.StatusColumnMarkersCTR[Options.FindDataTypeCTR];
            object[,] marks = new object[data.Rows.Count, 1];
            foreach (int row in ARows)
                marks[row - 1, 0] = marker;
            ((Excel.Range)column.Cells[data.Row, 1]).Resize[marks.GetLength(0), 1].Value2 = marks;
            if (ASource.HeaderRange != null)
                ((Excel.Range)column.Cells[ASource.HeaderRange.Row, 1]).Value2 = Consts.STATUS_COLUMN_HEADER_CAPTION;
            ActionResult.DataRange2 = ASource.BaseRange;
        }

        /// <summary>
        /// E.g. "12 duplicate values have been found and deleted."; copy and move add where to.
        /// </summary>
        public string GetFinalMessage() {
            if (ActionResult.ResultRowsCount == 0)
                return string.Format(Options.SearchSingleRange ? Consts.msgNoRowsFoundSSR : Consts.msgNoRowsFoundCTR, Options.FindDataTypeName);
            string action = Consts.ACTION_RESULT_NAMES[Options.ProcessAction];
            if (Options.ProcessAction == ProcessAction.daCopy || Options.ProcessAction == ProcessAction.daMove)
                action += " to " + Consts.COPYOPTIONS_RESULT_NAMES[Options.CopyOption];
            return string.Format(Options.SearchSingleRange ? Consts.msgRowsFoundSSR : Consts.msgRowsFoundCTR, ActionResult.ResultRowsCount, Options.FindDataTypeName, action);
        }

        public delegate void ActionProcessEvent(ActionProcess Sender);

        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);
    }
}
