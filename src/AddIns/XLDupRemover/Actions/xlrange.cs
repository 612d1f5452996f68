/*
 * Wraps a worksheet range chosen for processing, splits it into an optional header row and a data
 * part, and keeps one named column item per data column. SetBaseRange is the entry point. It
 * records the range and its worksheet and widens a range inside a table to the table's data body.
 * It then decides whether the header sits inside or just above the range and assigns HasHeaderRow,
 * whose setter computes DataRange and HeaderRange. FillColumnNames then names the columns from
 * header text or from column letters or numbers, numbers duplicate names, and raises
 * AfterFillColumnNames. SaveWorkbookSavedState records the workbook's Saved flag, and
 * RestoreWorkbookSavedState writes it back if it has changed.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.XLDupRemover.Actions {
    /// <summary>
    /// The Boolean is true when existing column items were only renamed, and false when the column
    /// list was rebuilt.
    /// </summary>
    internal delegate void AfterFillColumnNamesDelegate(xlRange AXlRange, bool AOnlyRefreshText);

    /// <summary>
    /// Represents a base cell range class.
    /// </summary>
    internal class xlRange {
        #region Const
        /// <summary>
        /// Used for an empty header cell when a header row exists. The parentheses mark the name as
        /// generated: column C gives "(Column C)" in A1 style or "(Column 3)" in R1C1 style.
        /// </summary>
        public const string COLUMN_NAME_FORMAT_IF_HAS_HEADER = "(Column {0})";
        /// <summary>
        /// Used for every column when there is no header row, for example "Column C" or "Column 3".
        /// </summary>
        public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";
        #endregion Const
        #region Fields
        protected ActionProcess parent;
        /// <summary>
        /// True when the header row sits just above BaseRange rather than being its first row.
        /// SetBaseRange sets it, and the HasHeaderRow setter uses it to decide whether the whole
        /// BaseRange is data.
        /// </summary>
        protected bool baseRangeHasHeaderRowAbove;
        /// <summary>
        /// Holds one item per data column, in sheet order, and is kept in step by FillColumnNames.
        /// </summary>
        public readonly xlColumnList RangeColumns;
        private bool hasHeaderRow;
        private AfterFillColumnNamesDelegate afterFillColumnNames;
        /// <summary>
        /// False while SetBaseRange runs, so its HasHeaderRow assignment does not rename a list
        /// that FillColumnNames(false) is about to rebuild. True afterwards, so a later toggle of
        /// HasHeaderRow renames the columns in place.
        /// </summary>
        private bool canCall_FillColumnNames_from_HasHeaderRow;
        protected bool oldWorkbookSaved;
        #endregion Fields


        #region .ctor
        public xlRange(ActionProcess AParent) {
            this.parent = AParent;
            this.RangeColumns = new xlColumnList(this);
            this.RangeAddress = string.Empty;
        }
        #endregion.ctor

        #region Properties
        public int DataRangeOriginalRowsCount { get; private set; }
        /// <summary>
        /// This and DataRangeOriginalRowsCount are snapshots taken from DataRange each time
        /// HasHeaderRow is assigned. Later changes to the sheet do not alter them until the next
        /// assignment.
        /// </summary>
        public adxRangeUtils.TExcelRangePos DataRangeOriginalPos { get; private set; }
        /// <summary>
        /// Gets the DATA cell range that excludes header row.
        /// </summary>
        /// <value>The data range.</value>
        public Excel.Range DataRange { get; private set; }
        /// <summary>
        /// Gets the base (original) range of cells; the DATA range can be cut from it by removing the header row
        /// </summary>
        /// <value>
        /// The base range.
        /// </value>
        public Excel.Range BaseRange { get; private set; }
        /// <summary>
        /// Gets the header range.
        /// </summary>
        /// <value>The header range.</value>
        public Excel.Range HeaderRange { get; private set; }
        /// <summary>
        /// Parent worksheet of the processed range
        /// </summary>
        public Excel.Worksheet RangeWorksheet { get; private set; }
        /// <summary>
        /// Gets or sets a value indicating whether the source range has changed and needs recofiguring.
        /// </summary>
        /// <value><c>true</c> if the source range changed; otherwise, <c>false</c>.</value>
        public bool RangeChanged { get; set; }
        /// <summary>
        /// Gets or sets the range address.
        /// </summary>
        /// <value>The range address.</value>
        public string RangeAddress { get; set; }
        /// <summary>
        /// Gets or sets the range sheet.
        /// </summary>
        /// <value>The range sheet.</value>
        public Excel.Worksheet RangeSheet { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the range has the header row.
        /// </summary>
        /// <value><c>true</c> if the range has the header row; otherwise, <c>false</c>.</value>
        public bool HasHeaderRow {
            get { return this.hasHeaderRow; }
            set {
                Excel.Range tmp1 = null;
                Excel.Range tmp2 = null;

                try {
                    this.hasHeaderRow = value;

                    if (this.hasHeaderRow) {
                        // With the header above, the whole base range is data. The header is the
                        // row above it, built by resizing to one row and then offsetting up one:
                        // base B5:D20 gives header B4:D4.
                        if (this.baseRangeHasHeaderRowAbove) {
                            this.DataRange = this.BaseRange;
                            this.HeaderRange = this.BaseRange.Resize[1, this.BaseRange.Columns.Count].Offset[-1, 0];
                        }
                        else {
                            // A single-row range cannot give up its only row to a header. The
                            // setter therefore re-enters itself with false, which makes DataRange
                            // the whole BaseRange, and this outer call then repeats the snapshot
                            // and name steps with the same result.
                            if (this.BaseRange.Rows.Count == 1) {
                                this.HasHeaderRow = false;
                            }
                            else {
                                // The first row becomes the header and the rest is data: B4:D20
                                // (17 rows) is resized to 16 rows and moved down one, giving data
                                // B5:D20 and header B4:D4.
                                this.DataRange = this.BaseRange.Resize[this.BaseRange.Rows.Count - 1, this.BaseRange.Columns.Count].Offset[1, 0];
                                this.HeaderRange = (Excel.Range)this.BaseRange.Rows[1];
                            }
                        }
                    }
                    else {
                        this.DataRange = this.BaseRange;
                        this.HeaderRange = null;
                    }

                    if (DataRange != null) {
                        this.DataRangeOriginalRowsCount = this.DataRange.Rows.Count;
                        this.DataRangeOriginalPos = adxRangeUtils.GetRangePos(this.DataRange);
                    }

                    // Once SetBaseRange has finished, changing the header setting renames the
                    // existing column items instead of rebuilding the list.
                    if (this.canCall_FillColumnNames_from_HasHeaderRow) {
                        this.FillColumnNames(true);
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(tmp2);
                    adxUtils.ReleaseComObject(tmp1);
                }
            }
        }
        #endregion Properties


        #region Event AfterFillColumnNames
        /// <summary>
        /// Occurs after filling column names.
        /// </summary>
        public event AfterFillColumnNamesDelegate AfterFillColumnNames {
            // Lock-free subscribe: it combines the handler with the current delegate and stores
            // the result only if no other thread replaced the field in the meantime; otherwise it
            // retries.
            add {
                AfterFillColumnNamesDelegate oldHandler;
                AfterFillColumnNamesDelegate newHandler;
                do {
                    oldHandler = this.afterFillColumnNames;
                    newHandler = System.Delegate.Combine(oldHandler, value) as AfterFillColumnNamesDelegate;
                }
                while (System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>(ref afterFillColumnNames, newHandler, oldHandler) != oldHandler);
            }
            // Lock-free unsubscribe, using the same read, combine and compare-exchange retry loop
            // as add.
            remove {
                AfterFillColumnNamesDelegate oldHandler;
                AfterFillColumnNamesDelegate newHandler;
                do {
                    oldHandler = this.afterFillColumnNames;
                    newHandler = System.Delegate.Remove(oldHandler, value) as AfterFillColumnNamesDelegate;
                }
                while (System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>(ref afterFillColumnNames, newHandler, oldHandler) != oldHandler);
            }
        }
        #endregion Event AfterFillColumnNames


        #region Methods
        #region SetBaseRange
        /// <summary>
        /// Sets the base range.
        /// This procedure fills in the RangeWorksheet, BaseRange and HasHeaderRow properties
        /// </summary>
        /// <param name="ABaseRange">
        /// The range of cells to process.
        /// </param>
        public virtual void SetBaseRange(Excel.Range ABaseRange) {
            // Keeps the HasHeaderRow assignment below from renaming a stale column list.
            this.canCall_FillColumnNames_from_HasHeaderRow = false;

            this.BaseRange = ABaseRange;
            // The worksheet is taken from the range as passed, before a table can replace
            // BaseRange.
            this.RangeWorksheet = this.BaseRange.Worksheet;

            // A range inside a table is widened to the table's whole data body, and the
            // header-above flag follows the table's own header setting.
            if (adxRangeUtils.HasListObject(ABaseRange)) {
                object listObject = null;

                listObject = adxRangeUtils.GetListObject(ABaseRange);

                this.BaseRange = adxListObjectUtils.Get_DataBodyRange(listObject);
                this.baseRangeHasHeaderRowAbove = adxListObjectUtils.HasHeaderRow(listObject);
            }
            else {
                // Outside a table, a header above is assumed only when all three hold: Excel
                // detects no header in the range itself, the range does not start on row 1, and
                // the range extended one row up reports exactly one header row.
                this.baseRangeHasHeaderRowAbove = (this.BaseRange.ListHeaderRows == 0) && ((((Excel.Range)(this.BaseRange.Cells[1, 1])).Row) > 1)
                    && (((Excel.Range)this.BaseRange.Offset[-1, 0].Resize[this.BaseRange.Rows.Count + 1, this.BaseRange.Columns.Count]).ListHeaderRows == 1);
            }
            // Uses the header if it sits above, or else if Excel reports the range's own first row
            // as a header. The setter then computes DataRange and HeaderRange.
            this.HasHeaderRow = this.baseRangeHasHeaderRowAbove || !this.baseRangeHasHeaderRowAbove && this.BaseRange.ListHeaderRows == 1;

            // Full rebuild: this clears key-column choices and renumbers the items.
            this.FillColumnNames(false);

            this.canCall_FillColumnNames_from_HasHeaderRow = true;
        }
        #endregion SetBaseRange

        private static int CompareColumnItemByname(xlColumnListItem item1, xlColumnListItem item2) {
            if (item1 == null) {
                if (item2 == null) {
                    return 0;
                }
                return -1;
            }
            if (item2 == null) {
                return 1;
            }
            int result = item1.ColumnName.CompareTo(item2.ColumnName);
            if (result != 0) {
                return result;
            }
            return item1.ColumnName.CompareTo(item2.ColumnName);
        }


        protected void FillColumnNames(bool AOnlyRefreshText) {
            // If no range has been set, nothing is named and the event is not raised.
            if (BaseRange == null) {
                return;
            }

            Excel.Range tmpColumns = null;
            try {
                tmpColumns = this.DataRange.Columns;
                string[] names = new string[tmpColumns.Count];
                if (HasHeaderRow) {
                    object[, ] tmpArray = null;
                    object tmpObj = this.HeaderRange.Value;
                    // A multi-cell Value comes back as a 2-D array, while a single cell comes back
                    // as a scalar. The scalar is wrapped in a 1x1 array with lower bounds 1, so
                    // the loop reads both shapes the same way.
                    if (tmpObj is Array) {
                        tmpArray = (Object[, ])tmpObj;
                    }
                    else {
                        tmpArray = (Object[, ])Array.CreateInstance(typeof(Object), new int[] { 1, 1 }, new int[] { 1, 1 });
                        tmpArray[1, 1] = tmpObj;
                    }
                    // i0 stays on the single header row, and j0 moves one column to the right for
                    // each name.
                    int iArr = 0,
                        i0 = tmpArray.GetLowerBound(0),
                        j0 = tmpArray.GetLowerBound(1);

                    for (; iArr < names.Length; iArr++, j0++) {
                        names[iArr] = (tmpArray[i0, j0] == null) ? string.Empty : tmpArray[i0, j0].ToString();

                        if (string.IsNullOrEmpty(names[iArr])) {
                            // This is the sheet column number of the empty header cell: a header
                            // starting in column B (2) with iArr 1 gives column 3.
                            int tmpColumnNumber = this.HeaderRange.Column + iArr;

                            // Generated names follow the application's reference style, using
                            // letters in A1 style and numbers in R1C1 style.
                            if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1) {
                                names[iArr] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, adxRangeUtils.ColumnNumberToName(tmpColumnNumber));
                            }
                            else {
                                names[iArr] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, tmpColumnNumber);
                            }
                        }
                    }
                }
                else {
                    for (int i = 0; i < names.Length; i++) {
                        int tmpColumnNumber = tmpColumns.Column + i;

                        if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1) {
                            names[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, adxRangeUtils.ColumnNumberToName(tmpColumnNumber));
                        }
                        else {
                            names[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, tmpColumnNumber);
                        }
                    }
                }

                // A refresh renames items by position, keeping their IsKeyColumn and ColumnIndex.
                // It assumes the list still holds at least as many items as there are names.
                if (AOnlyRefreshText && RangeColumns.Count > 0) {
                    for (int i = 0; i < names.Length; ++i) {
                        RangeColumns[i].ColumnName = names[i];
                    }
                }
                else {
                    // Clear also empties KeyColumns, and Add numbers the items from 1.
                    RangeColumns.Clear();

                    for (int i = 0; i < names.Length; i++) {
                        RangeColumns.Add(names[i]);
                    }
                }

                // Header names are grouped case-insensitively, and every member of a group larger
                // than one gets a numbered prefix in column order: "Name", "name", "ID" becomes
                // "(1) Name", "(2) name", "ID".
                if (HasHeaderRow) {
                    System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>> names_count = new System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<xlColumnListItem>>();
                    string lowercaseName = string.Empty;

                    System.Collections.Generic.List<xlColumnListItem> itemsList = null;
                    foreach (xlColumnListItem tmpItem in RangeColumns) {
                        lowercaseName = tmpItem.ColumnName.ToLower();
                        if (!names_count.TryGetValue(lowercaseName, out itemsList)) {
                            itemsList = new System.Collections.Generic.List<xlColumnListItem>();
                            names_count.Add(lowercaseName, itemsList);
                        }

                        itemsList.Add(tmpItem);
                    }

                    {
                        int index = -1;
                        foreach (var tmpColl in names_count) {
                            itemsList = tmpColl.Value;
                            if (itemsList.Count > 1) {
                                index = 1;
                                foreach (xlColumnListItem tmpItem in itemsList) {
                                    tmpItem.ColumnName = string.Format("({0}) {1}", index++, tmpItem.ColumnName);
                                }
                            }
                        }
                    }
                }

                // Raised only after the names are final, passing the same flag that chose between
                // renaming and rebuilding.
                if (afterFillColumnNames != null)
                    afterFillColumnNames(this, AOnlyRefreshText);
            }
            finally {
                adxUtils.ReleaseComObject(tmpColumns);
            }
        }

        /// <summary>
        /// Saves the state of the workbook saved.
        /// </summary>
        internal void SaveWorkbookSavedState() {
            Excel.Workbook oldWorkbook = null;

            try {
                // A worksheet's Parent is its workbook. Saved is true when the workbook has no
                // unsaved changes.
                oldWorkbook = ((Excel._Worksheet)this.RangeWorksheet).Parent as Excel.Workbook;
                this.oldWorkbookSaved = ((Excel._Workbook)oldWorkbook).Saved;
            }
            finally {
                adxUtils.ReleaseComObject(oldWorkbook);
            }
        }

        /// <summary>
        /// Restores the state of the workbook saved.
        /// </summary>
        internal void RestoreWorkbookSavedState() {
            Excel.Workbook oldWorkbook = null;

            try {
                oldWorkbook = ((Excel._Worksheet)this.RangeWorksheet).Parent as Excel.Workbook;

                // The recorded flag is written back only if Saved differs from it. When the two
                // already match, the recorded flag is reset to false.
                if (((Excel._Workbook)oldWorkbook).Saved != this.oldWorkbookSaved) {
                    ((Excel._Workbook)oldWorkbook).Saved = this.oldWorkbookSaved;
                }
                else {
                    this.oldWorkbookSaved = false;
                }
            }
            finally {
                adxUtils.ReleaseComObject(oldWorkbook);
            }
        }
        #endregion Methods
    }
}
