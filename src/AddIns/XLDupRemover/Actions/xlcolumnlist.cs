using System;
using System.Collections.Generic;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLDupRemover.Actions {
    /// <summary>
    /// One column of a processed range: its display name, key flag and position.
    /// </summary>
    sealed internal class xlColumnListItem {
        private string columnName;
        private bool isKeyColumn;
        /// <summary>
        /// Stays -1 until the owning list's Add assigns a position.
        /// </summary>
        private int columnIndex = -1;

        public xlColumnListItem(string AColumnName) {
            this.ColumnName = AColumnName;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        public string ColumnName {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a key column.
        /// </summary>
        public bool IsKeyColumn {
            get { return isKeyColumn; }
            set { isKeyColumn = value; }
        }


        /// <summary>
        /// Gets or sets the index of the column in the parent list.
        /// </summary>
        public int ColumnIndex {
            // Add sets this to the 1-based position after appending: the first column gets 1 and
            // the third gets 3. Insert and the int indexer setter leave it unchanged.
            get { return columnIndex; }
            set { columnIndex = value; }
        }
        #endregion Properties


        #region Object methods
        public override string ToString() {
            return ColumnName;
        }
        #endregion Object methods
    }



    /// <summary>
    /// Columns of an xlRange in list order. KeyColumns is a separate list. This class never adds to
    /// it, and Clear is the only member here that empties it.
    /// </summary>
    sealed internal class xlColumnList : IList<xlColumnListItem> {
        #region Fields
        private readonly List<xlColumnListItem> list;
        private xlRange parent;
        public readonly List<xlColumnListItem> KeyColumns;
        #endregion Fields


        #region .ctor
        public xlColumnList(xlRange AParent) {
            this.parent = AParent;
            this.list = new List<xlColumnListItem>();
            this.KeyColumns = new List<xlColumnListItem>();
        }
        #endregion.ctor


        #region Properties
        /// <summary>
        /// Gets the parent range object.
        /// </summary>
        /// <value>The parent.</value>
        public xlRange Parent {
            get { return parent; }
        }
        #endregion Properties


        #region Indexer
        public xlColumnListItem this[string index] {
            get {
                // Matches names case-insensitively under the current culture and returns the first
                // match, or null when none matches. A name renamed with a "(1) " prefix no longer
                // matches its plain text.
                return list.Find(delegate(xlColumnListItem item) {
                    return item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase);
                });
            }
        }
        #endregion Indexer


        #region Methods
        public void Add(string AColumnName) {
            xlColumnListItem column = new xlColumnListItem(AColumnName);
            this.list.Add(column);
            // Set after adding, so the value equals the new Count.
            column.ColumnIndex = this.list.Count;
        }

        public string[] GetColumnNames() {
            // A snapshot in list order. An empty list gives an empty array.
            string[] names = new string[this.list.Count];

            for (int iCounter = 0; iCounter < this.list.Count; ++iCounter) {
                names[iCounter] = this.list[iCounter].ColumnName;
            }

            return names;
        }
        #endregion Methods

        #region IList<xlColumnListItem>
        #region Methods
        public int IndexOf(xlColumnListItem item) {
            return list.IndexOf(item);
        }

        //	Inserts an item to the IList<T> at the specified index.
        public void Insert(int index, xlColumnListItem item) {
            list.Insert(index, item);
        }

        //	Removes the IList<T> item at the specified index.
        public void RemoveAt(int index) {
            list.RemoveAt(index);
        }
        #endregion Methods
        #endregion IList<xlColumnListItem>

        #region IList<xlColumnListItem> members

        #region ICollection<xlColumnListItem> Members

        #region Properties
        //	Gets or sets the item at the specified index.
        public xlColumnListItem this[int index] {
            get {
                return list[index];
            }
            set {
                list[index] = value;
            }
        }
        #endregion Properties

        #region Methods
        //	Adds an item to the ICollection<T>.
        public void Add(xlColumnListItem item) {
            list.Add(item);
            // Uses the same 1-based numbering as Add(string).
            item.ColumnIndex = list.Count;
        }

        //	Removes all items from the ICollection<T>.
        public void Clear() {
            list.Clear();
            KeyColumns.Clear();
        }

        //	Determines whether the ICollection<T> contains a specific value.
        public bool Contains(xlColumnListItem item) {
            return list.Contains(item);
        }

        //	Copies to.
        public void CopyTo(xlColumnListItem[] array, int arrayIndex) {
            list.CopyTo(array, arrayIndex);
        }
        #endregion Methods
        #endregion ICollection<xlColumnListItem> Members

        #region ICollection<xlColumnListItem> members

        #region Properties
        public int Count {
            get { return list.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }
        #endregion Properties


        #region Methods
        //	Removes the first occurrence of a specific object from the ICollection<T>.
        public bool Remove(xlColumnListItem item) {
            // The item must not be null. Its key flag is reset even if the item is not in the
            // list.
            item.IsKeyColumn = false;
            return list.Remove(item);
        }
        #endregion Methods
        #endregion

        #region IEnumerable<xlColumnListItem> members
        public IEnumerator<xlColumnListItem> GetEnumerator() {
            // The cast boxes the List<T>.Enumerator struct.
            return (IEnumerator<xlColumnListItem>)list.GetEnumerator();
        }
        #endregion

        #region IEnumerable members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return (System.Collections.IEnumerator)list.GetEnumerator();
        }

        #endregion

        #endregion IList<xlColumnListItem> members
    }



    /// <summary>
    /// Row counts and ranges from one run, kept for reporting and for selecting the results.
    /// </summary>
    sealed internal class ActionResult {
        #region .ctor
        public ActionResult() {
        }
        #endregion .ctor


        #region Properties
        /// <summary>
        /// Gets or sets the original rows count.
        /// </summary>
        /// <value>The original rows count.</value>
        public int OriginalRowsCount { get; set; }
        /// <summary>
        /// Gets or sets the rows count in the result table.
        /// </summary>
        /// <value>The rows count in the result table.</value>
        public int ResultRowsCount { get; set; }
        /// <summary>
        /// Gets or sets the empty value rows count.
        /// </summary>
        /// <value>The empty value rows count.</value>
        public int EmptyValueRowsCount { get; set; }
        /// <summary>
        /// Gets or sets the data range1.
        /// </summary>
        /// <value>The data range1.</value>
        public Range DataRange1 { get; set; }
        /// <summary>
        /// Gets or sets the data range2.
        /// </summary>
        /// <value>The data range2.</value>
        public Range DataRange2 { get; set; }
        /// <summary>
        /// Gets or sets the copy dest range.
        /// </summary>
        /// <value>The copy dest range.</value>
        public Range CopyDestRange { get; set; }
        #endregion Properties


        #region Private methods
        /// <summary>
        /// A null range is ignored. The sheet is activated first because Range.Select fails on a
        /// sheet that is not active. If the range is in a table, the whole table range is selected.
        /// Only the temporaries are released, and ARange stays with the caller.
        /// </summary>
        void SelectRange(Excel.Range ARange) {
            if (ARange != null) {
                adxWorksheetUtils.Activate(ARange.Worksheet);
                if (adxRangeUtils.HasListObject(ARange)) {
                    object tmpListobject = null;
                    Excel.Range tmpRange = null;
                    try {
                        tmpListobject = adxRangeUtils.GetListObject(ARange);
                        tmpRange = adxListObjectUtils.Get_Range(tmpListobject);
                        tmpRange.Select();
                    }
                    finally {
                        adxUtils.ReleaseComObject(tmpRange);
                        adxUtils.ReleaseComObject(tmpListobject);
                    }
                }
                else {
                    ARange.Select();
                }
            }
        }
        #endregion Private methods

        /// <summary>
        /// Each selection replaces the previous one, so CopyDestRange stays selected when it is
        /// set.
        /// </summary>
        public void SelectRanges() {
            SelectRange(DataRange2);

            if (DataRange1 != null) {
                adxRangeUtils.RangeSelect(DataRange1);
            }

            SelectRange(CopyDestRange);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear() {
            ResultRowsCount = 0;
            OriginalRowsCount = 0;
            EmptyValueRowsCount = 0;
            DataRange1 = null;
            DataRange2 = null;
            CopyDestRange = null;
        }
    }
}
