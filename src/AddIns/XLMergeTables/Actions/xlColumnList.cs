/*
 * Describes the columns of a worksheet range. Each xlColumnListItem carries a display name, a
 * key-column flag and a position. xlUpdatedColumnsItem pairs a column of one range with a column
 * of the other. xlColumnList wraps a List to implement IList, keeps a back reference to its owning
 * xlRange, and holds a separate KeyColumns list. ColumnIndex is assigned only by the two Add
 * overloads; Insert and the index setter leave it as it is.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace AddinExpress.AddIns.XLMergeTables.Actions {
    internal sealed class xlColumnListItem {
        private string columnName;
        private bool isKeyColumn;
        /// <summary>
        /// Stays -1 until the item is appended through xlColumnList.Add.
        /// </summary>
        private int columnIndex = -1;

        public xlColumnListItem(string AColumnName) {
            this.ColumnName = AColumnName;
        }

        public string ColumnName {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool IsKeyColumn {
            get { return isKeyColumn; }
            set { isKeyColumn = value; }
        }

        public int ColumnIndex {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public override string ToString() {
            return this.ColumnName;
        }
    }

    internal sealed class xlUpdatedColumnsItem {
        public xlUpdatedColumnsItem() {
        }

        public xlUpdatedColumnsItem(xlColumnListItem ARange1Column, xlColumnListItem ARange2Column) {
            this.Range1Column = ARange1Column;
            this.Range2Column = ARange2Column;
        }

        public xlColumnListItem Range1Column { get; set; }
        public xlColumnListItem Range2Column { get; set; }
    }


    internal sealed class xlColumnList : IList<xlColumnListItem> {
        private readonly List<xlColumnListItem> list;
        public readonly List<xlColumnListItem> KeyColumns;

        private xlRange parent;

        public xlColumnList(xlRange AParent) {
            this.parent = AParent;
            this.list = new List<xlColumnListItem>();
			this.KeyColumns = new List<xlColumnListItem>();
        }

        public xlRange Parent {
            get { return this.parent; }
        }

        /// <summary>
        /// Looks up a column by name, ignoring case under the current culture, and returns the
        /// first match or null. Every item must have a non-null ColumnName, because Equals is
        /// called on it.
        /// </summary>
        public xlColumnListItem this[string index] {
            get { return list.Find(item => item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase)); }
        }

        /// <summary>
        /// ColumnIndex is set after the append, so it is 1-based: the third column added gets 3.
        /// </summary>
        public void Add(string AColumnName) {
            xlColumnListItem t = new xlColumnListItem(AColumnName);
            this.list.Add(t);
            t.ColumnIndex = this.list.Count;
        }

        #region "List"
        /// <summary>
        /// Returns a new array of the names in list order.
        /// </summary>
        public string[] GetColumnNames() {
            string[] result = new string[this.list.Count];
            for (int i = 0; i < this.list.Count; i++) {
                result[i] = this.list[i].ColumnName;
            }

            return result;
        }

        public int IndexOf(xlColumnListItem item) {
            return ((IList<xlColumnListItem>)this.list).IndexOf(item);
        }

        public void Insert(int index, xlColumnListItem item) {
            ((IList<xlColumnListItem>)this.list).Insert(index, item);
        }

        public void RemoveAt(int index) {
            ((IList<xlColumnListItem>)this.list).RemoveAt(index);
        }

        public xlColumnListItem this[int index] {
            get {
                return this.list[index];
            }
            set {
                this.list[index] = value;
            }
        }

        public void Add(xlColumnListItem item) {
            this.list.Add(item);
            item.ColumnIndex = this.list.Count;
        }

        /// <summary>
        /// Also empties KeyColumns, so a full rebuild drops any key-column choices.
        /// </summary>
        public void Clear() {
            this.list.Clear();
			this.KeyColumns.Clear();
        }

        public bool Contains(xlColumnListItem item) {
            return ((IList<xlColumnListItem>)this.list).Contains(item);
        }

        public void CopyTo(xlColumnListItem[] array, int arrayIndex) {
            ((IList<xlColumnListItem>)this.list).CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return ((IList<xlColumnListItem>)this.list).Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Clears the item's IsKeyColumn flag before removing it; KeyColumns itself is left
        /// unchanged.
        /// </summary>
        public bool Remove(xlColumnListItem item) {
            item.IsKeyColumn = false;
            return ((IList<xlColumnListItem>)this.list).Remove(item);
        }

        public IEnumerator<xlColumnListItem> GetEnumerator() {
            return ((IList<xlColumnListItem>)this.list).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IList<xlColumnListItem>)this.list).GetEnumerator();
        }
        #endregion
    }
}
