/*
 * Keeps the columns of an xlRange in order behind an IList facade, with a case-insensitive lookup
 * by name and a separate KeyColumns list. Items added through either Add overload get ColumnIndex
 * set to their 1-based position at that moment. Insert, the setter of the int indexer and RemoveAt
 * leave every ColumnIndex as it is. Clear empties both lists, while Remove touches only the main
 * list.
 */
using System;
using System.Collections.Generic;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using Ink_Gravity.Evaluator;
using DevExpress.Data;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;

namespace AddinExpress.AddIns.XLCombineRows.Actions
{
  public sealed class xlColumnList : IList<xlColumnListItem>
  {
    readonly List<xlColumnListItem> list;
    public readonly List<xlColumnListItem> KeyColumns;
    xlRange parent;

    public xlColumnList(xlRange AParent)
      : base()
    {
      parent = AParent;
      list = new List<xlColumnListItem>();
      KeyColumns = new List<xlColumnListItem>();
    }

    public xlRange Parent { get { return parent; } }

    public xlColumnListItem this[string index]
    {
      // Returns the first item whose name matches under current-culture, case-insensitive rules,
      // or null when none matches.
      get { return list.Find(delegate(xlColumnListItem item) { return item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase); }); }
    }

    #region custom methods
    public void Add(string AColumnName)
    {
      xlColumnListItem item = new xlColumnListItem(AColumnName);
      list.Add(item);
      // The index is set after the add, so the first item gets 1 and the third gets 3.
      item.ColumnIndex = list.Count;
    }

    public string[] GetColumnNames()
    {
      string[] result = new string[list.Count];
      for (int i = 0; i < list.Count; i++) result[i] = list[i].ColumnName;
      return result;
    }
    #endregion // custom methods

    #region IList<xlColumnListItem> Members

    public int IndexOf(xlColumnListItem item)
    {
      return list.IndexOf(item);
    }

    public void Insert(int index, xlColumnListItem item)
    {
      list.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
      list.RemoveAt(index);
    }

    public xlColumnListItem this[int index]
    {
      get { return list[index]; }
      set { list[index] = value; }
    }
    #endregion

    #region ICollection<xlColumnListItem> Members

    public void Add(xlColumnListItem item)
    {
      list.Add(item);
      item.ColumnIndex = list.Count;
    }

    public void Clear()
    {
      list.Clear();
      // KeyColumns is emptied as well, so key choices are lost whenever the column list is
      // rebuilt.
      KeyColumns.Clear();
    }

    public bool Contains(xlColumnListItem item)
    {
      return list.Contains(item);
    }

    public void CopyTo(xlColumnListItem[] array, int arrayIndex)
    {
      list.CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return list.Count; }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    public bool Remove(xlColumnListItem item)
    {
      // The key flag is cleared even when the item is not in the list, and KeyColumns keeps the
      // item.
      item.IsKeyColumn = false;
      return list.Remove(item);
    }

    #endregion

    #region IEnumerable<xlColumnListItem> Members

    public IEnumerator<xlColumnListItem> GetEnumerator()
    {
      return list.GetEnumerator();
    }

    #endregion
    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return list.GetEnumerator();
    }

    #endregion
  }
}
