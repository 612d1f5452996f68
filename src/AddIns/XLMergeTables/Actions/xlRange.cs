/*
 * Models one range taking part in a merge. SetBaseRange must be called first. It stores the base
 * range, uses the table or Excel's ListHeaderRows to decide where a header row is, and sets
 * HasHeaderRow. The HasHeaderRow setter splits the base range into DataRange and HeaderRange.
 * SetBaseRange then rebuilds RangeColumns from the header texts or from sheet column letters.
 * Later changes to HasHeaderRow recompute both ranges and refresh only the names. Each fill raises
 * AfterFillColumnNames. The workbook's Saved flag can be stored and put back around edits.
 * RangeSource adds column lists and counters for the source side.
 */
using System;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLMergeTables.Actions
{
    internal class xlRange
    {
        /// <summary>
        /// A blank header cell gives names such as "(Column B)"; a range with no header gives
        /// "Column B". In R1C1 reference style the column number is used instead of the letter.
        /// </summary>
        public const string COLUMN_NAME_FORMAT_IF_HAS_HEADER = "(Column {0})";
        public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";

        protected ActionProcess parent;
        /// <summary>
        /// True when the header sits in the row just above BaseRange rather than in its first row.
        /// </summary>
        protected bool baseRangeHasHeaderRowAbove;

        /// <summary>
        /// Recorded from DataRange every time HasHeaderRow is set.
        /// </summary>
        public int DataRangeOriginalRowsCount { get; private set; }
        public adxRangeUtils.TExcelRangePos DataRangeOriginalPos { get; private set; }
        public Excel.Range DataRange { get; private set; }
        public Excel.Range BaseRange { get; private set; }
        public Excel.Range HeaderRange { get; private set; }
        public Excel.Worksheet RangeWorksheet { get; private set; }
        public readonly xlColumnList RangeColumns;

        bool hasHeaderRow;

        AfterFillColumnNamesDelegate ao;
        /// <summary>
        /// Kept false inside SetBaseRange, so the HasHeaderRow setter does not fill names before
        /// SetBaseRange does its full rebuild.
        /// </summary>
        bool canCall_FillColumnNames_from_HasHeaderRow;

        public xlRange(ActionProcess AParent)
        {
            this.parent = AParent;
            this.RangeColumns = new xlColumnList(this);
            this.RangeAddress = string.Empty;
        }


        /// <summary>
        /// Both accessors swap the delegate with CompareExchange and retry if another thread
        /// changed it between the read and the swap.
        /// </summary>
        public event AfterFillColumnNamesDelegate AfterFillColumnNames
        {
            add
            {
                AfterFillColumnNamesDelegate oldEventHandler;
                AfterFillColumnNamesDelegate newEventHandler = ao;
                do
                {
                    oldEventHandler = newEventHandler;
                    AfterFillColumnNamesDelegate newValue = (AfterFillColumnNamesDelegate)Delegate.Combine(oldEventHandler, value);
                    newEventHandler = System.Threading.Interlocked.CompareExchange(ref ao, newValue, oldEventHandler);
                } while (newEventHandler != oldEventHandler);
            }
            remove
            {
                AfterFillColumnNamesDelegate oldEventHandler;
                AfterFillColumnNamesDelegate newEventHandler = ao;
                do
                {
                    oldEventHandler = newEventHandler;
                    AfterFillColumnNamesDelegate newValue = (AfterFillColumnNamesDelegate)Delegate.Remove(oldEventHandler, value);
                    newEventHandler = System.Threading.Interlocked.CompareExchange(ref ao, newValue, oldEventHandler);
                } while (newEventHandler != oldEventHandler);
            }
        }

        public virtual void SetBaseRange(Excel.Range ABaseRange)
        {
            this.canCall_FillColumnNames_from_HasHeaderRow = false;
            this.BaseRange = ABaseRange;
            this.RangeWorksheet = this.BaseRange.Worksheet;

            // Inside a table, BaseRange becomes the table's data body, and the table's own header
            // setting decides whether a header sits above it.
            if (adxRangeUtils.HasListObject(ABaseRange))
            {
                object lo = null;
                lo = adxRangeUtils.GetListObject(ABaseRange);
                this.BaseRange = adxListObjectUtils.Get_DataBodyRange(lo);
                this.baseRangeHasHeaderRowAbove = adxListObjectUtils.HasHeaderRow(lo);
            }
            else
            {
                // Outside a table, a header above requires three things: the range holds no header
                // row itself, it does not start on sheet row 1, and stretching it one row up makes
                // Excel report one header row. For example, B5:D10 is tested as B4:D10.
                this.baseRangeHasHeaderRowAbove = ((BaseRange.ListHeaderRows == 0)
                    && (((Excel.Range)BaseRange.Cells[1, 1]).Row > 1)
                    && (BaseRange.get_Offset(-1, 0).get_Resize(BaseRange.Rows.Count + 1, BaseRange.Columns.Count).ListHeaderRows == 1));
            }

            // Equivalent to: header above, or Excel sees a header in the range's own first row.
            this.HasHeaderRow = this.baseRangeHasHeaderRowAbove
                || (!this.baseRangeHasHeaderRowAbove && BaseRange.ListHeaderRows == 1);
            // Full rebuild of RangeColumns; later calls from the setter only refresh names.
            this.FillColumnNames(false);
            this.canCall_FillColumnNames_from_HasHeaderRow = true;
        }

        public bool HasHeaderRow
        {
            get { return this.hasHeaderRow; }
            set
            {
                Excel.Range newDataRange = null;
                Excel.Range newHeaderRange = null;

                try
                {
                    // Stored before branching, so the recursive call for a one-row range can
                    // overwrite it with false.
                    this.hasHeaderRow = value;

                    if (this.hasHeaderRow)
                    {
                        if (this.baseRangeHasHeaderRowAbove)
                        {
                            this.DataRange = this.BaseRange;
                            // The header is the row just above: for data B5:D10 it is B4:D4.
                            this.HeaderRange = this.BaseRange.get_Resize(1, this.BaseRange.Columns.Count).get_Offset(-1, 0);
                        }
                        else
                        {
                            // A single row cannot hold both a header and data. The setter calls
                            // itself with false, which uses the whole range as data and refreshes
                            // names when allowed, and then returns.
                            if (BaseRange.Rows.Count == 1)
                            {
                                HasHeaderRow = false;
                                return;
                            }
                            else
                            {
                                // The header is the first row: for B5:D10 the data is B6:D10 and
                                // the header is B5:D5.
                                this.DataRange = this.BaseRange.get_Resize(this.BaseRange.Rows.Count - 1, this.BaseRange.Columns.Count).get_Offset(1, 0);
                                this.HeaderRange = this.BaseRange.Rows[1] as Excel.Range;
                            }
                        }
                    }
                    else
                    {
                        this.DataRange = this.BaseRange;
                        this.HeaderRange = null;
                    }

                    if(this.DataRange != null) {
                        this.DataRangeOriginalRowsCount = this.DataRange.Rows.Count;
                        this.DataRangeOriginalPos = adxRangeUtils.GetRangePos(this.DataRange);
                    }

                    if (this.canCall_FillColumnNames_from_HasHeaderRow) this.FillColumnNames(true);
                }
                finally
                {
                    adxUtils.ReleaseComObject(newDataRange);
                    adxUtils.ReleaseComObject(newHeaderRange);
                }
            }
        }

        public bool RangeChanged { get; set; }

        public string RangeAddress { get; set; }

        public Excel.Worksheet RangeSheet { get; set; }

        /// <summary>
        /// Orders items by ColumnName using culture-sensitive string comparison; null items sort
        /// first.
        /// </summary>
        private static int CompareColumnItemByname(xlColumnListItem item1, xlColumnListItem item2)
        {
            if (item1 == null)
            {
                if (item2 == null) return 0;
                return -1;
            }

            if (item2 == null) return 1;

            int c = item1.ColumnName.CompareTo(item2.ColumnName);
            if (c != 0) return c;

            return item1.ColumnName.CompareTo(item2.ColumnName);
        }

        /// <summary>
        /// The column count is taken from DataRange, so the HasHeaderRow setter must have run.
        /// Names come from the header cells, or from sheet column positions when there is no
        /// header.
        /// </summary>
        protected void FillColumnNames(bool AOnlyRefreshText)
        {
            if (this.BaseRange == null) return;

            Excel.Range uc = null;
            try
            {
                uc = this.DataRange.Columns;
                string[] columns = new string[uc.Count];

                if (this.HasHeaderRow)
                {
                    object[, ] h = null;

                    object hv = this.HeaderRange.Value;
                    // A one-cell header returns a scalar rather than an array. It is wrapped in a
                    // 1-based 1x1 array so the loop below can index both cases the same way.
                    if (hv is Array)
                    {
                        h = (object[, ])hv;
                    }
                    else
                    {
                        h = (object[, ])Array.CreateInstance(typeof(object), new int[] { 1, 1, }, new int[] { 1, 1, });
                        h[1, 1] = hv;
                    }

                    int i = 0;
                    // Walks the single header row from its lower bounds (1-based for Excel
                    // arrays), moving only the column index.
                    int di = h.GetLowerBound(0);
                    int dj = h.GetLowerBound(1);
                    while (i < columns.Length)
                    {
                        columns[i] = (h[di, dj] == null ? string.Empty : h[di, dj].ToString());

                        if (string.IsNullOrEmpty(columns[i]))
                        {
                            // A blank header cell is named after its sheet column. For a header
                            // starting in column C, a blank third cell gives 3+2=5, which becomes
                            // "(Column E)" in A1 style or "(Column 5)" in R1C1 style.
                            int columnIndex = this.HeaderRange.Column + i;
                            if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                                columns[i] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, adxRangeUtils.ColumnNumberToName(columnIndex));
                            else
                                columns[i] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, columnIndex);

                        }

                        ++i;
                        ++dj;
                    }
                }
                else
                {
                    for (int i = 0; i < columns.Length; ++i)
                    {
                        // Without a header, the names follow the data range's first column: data
                        // starting in column B gives Column B, Column C, and so on.
                        int columnIndex = uc.Column + i;
                        if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                            columns[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, adxRangeUtils.ColumnNumberToName(columnIndex));
                        else
                            columns[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, columnIndex);
                    }
                }

                // Renames existing items by position and keeps their key flags and indexes.
                // RangeColumns must hold at least as many items as there are columns.
                if (AOnlyRefreshText && this.RangeColumns.Count > 0)
                {
                    // update only names
                    for (int i = 0; i < columns.Length; i++)
                    {
                        this.RangeColumns[i].ColumnName = columns[i];
                    }
                }
                else
                {
                    // update all
                    this.RangeColumns.Clear();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        this.RangeColumns.Add(columns[i]);
                    }
                }

                // Duplicate header names, compared case-insensitively, get numbered prefixes in
                // column order. Two "Name" columns become "(1) Name" and "(2) Name". Names are
                // read fresh from the header each time, so the prefixes do not pile up.
                if (this.HasHeaderRow)
                {
                    System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>> groupedColumns = new System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>>();

                    string key = string.Empty;
                    System.Collections.Generic.List<xlColumnListItem> lst = null;
                    foreach (xlColumnListItem item in this.RangeColumns)
                    {
                        key = item.ColumnName.ToLower();
                        if (!groupedColumns.TryGetValue(key, out lst))
                        {
                            lst = new System.Collections.Generic.List<xlColumnListItem>();
                            groupedColumns.Add(key, lst);
                        }
                        lst.Add(item);
                    }

                    int groupColumn = -1;
                    foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<xlColumnListItem>> kv in groupedColumns)
                    {
                        lst = kv.Value;
                        if (lst.Count > 1)
                        {
                            groupColumn = 1;
                            foreach (xlColumnListItem item in lst)
                            {
                                item.ColumnName = string.Format("({0}) {1}", groupColumn++, item.ColumnName);
                            }
                        }
                    }

                }

                // Subscribers receive this range, and whether only names were refreshed, after the
                // duplicate names have been numbered.
                if (this.ao != null) this.ao(this, AOnlyRefreshText);
            }
            finally
            {
                adxUtils.ReleaseComObject(uc);
            }
        }
        /// <summary>
        /// The workbook's Saved flag as captured by SaveWorkbookSavedState; RangeWorksheet must
        /// already be set.
        /// </summary>
        protected bool oldWorkbookSaved;
        internal void SaveWorkbookSavedState()
        {
            Excel.Workbook workbook = null;
            try
            {
                workbook = this.RangeWorksheet.Parent as Excel.Workbook;
                oldWorkbookSaved = workbook.Saved;
            }
            finally
            {
                adxUtils.ReleaseComObject(workbook);
            }
        }
        /// <summary>
        /// If the Saved flag has changed since it was stored, the stored value is put back.
        /// Otherwise the stored value is reset to false.
        /// </summary>
        internal void RestoreWorkbookSavedState()
        {
            Excel.Workbook workbook = null;
            try
            {
                workbook = this.RangeWorksheet.Parent as Excel.Workbook;
                if (workbook.Saved != oldWorkbookSaved)
                    workbook.Saved = oldWorkbookSaved;
                else
                    oldWorkbookSaved = false;
            }
            finally
            {
                adxUtils.ReleaseComObject(workbook);
            }
        }
    }

    /// <summary>
    /// Source-side range that also collects column pairs to update, columns inserted into the
    /// second range, and counts of matched, added and processed rows.
    /// </summary>
    internal class RangeSource : xlRange
    {
        public readonly System.Collections.Generic.List<xlUpdatedColumnsItem> UpdatedColumns;
        public readonly System.Collections.Generic.List<xlColumnListItem> InsertedRange2Columns;
        public RangeSource(ActionProcess AParent) : base(AParent)
        {
            this.InsertedRange2Columns = new System.Collections.Generic.List<xlColumnListItem>();
            this.UpdatedColumns = new System.Collections.Generic.List<xlUpdatedColumnsItem>();
        }

        public int MatchedRowsCount { get; set; }
        public int AddedNewRowsCount { get; set; }
        public int ProcessedRowsCount { get; set; }
    }
}
