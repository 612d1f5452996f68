/*
 * Wraps an Excel source range, splits it into header and data parts, and builds a display name for
 * each data column. SetBaseRange is the entry point. It stores the range, narrowed to the data
 * body when the range is in a table, decides whether a header row sits just above it, and then
 * assigns HasHeaderRow. The HasHeaderRow setter computes DataRange and HeaderRange and records the
 * data row count and position. FillColumnNames then reads the header texts or generates names into
 * RangeColumns and raises AfterFillColumnNames. The workbook's Saved flag can be recorded and
 * later written back around changes.
 */
using System;
using System.Collections.Generic;
using AddinExpress.XL;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.XLCombineRows.Actions
{
  public class xlRange
  {
    /// <summary>
    /// The parenthesised form is used for blank cells in a header row, and the plain form when
    /// there is no header row. {0} is the column letter in A1 style or the column number in R1C1
    /// style, for example "(Column D)" or "Column 4".
    /// </summary>
    public const string COLUMN_NAME_FORMAT_IF_HAS_HEADER = "(Column {0})";
    public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";

    protected ActionProcess parent;

    #region DataRange property

    Excel.Range dataRange;

    /// <summary>
    /// Both values are recomputed from DataRange each time HasHeaderRow is assigned.
    /// </summary>
    public int DataRangeOriginalRowsCount { get; private set; }

    public adxRangeUtils.TExcelRangePos DataRangeOriginalPos { get; private set; }

    public Excel.Range DataRange
    {
      get
      {
        return dataRange;
      }
      private set
      {
        dataRange = value;
      }
    }
    #endregion // DataRange property

    protected Excel.Range dataWithHeaderRange;

    #region BaseRange property

    Excel.Range baseRange;

    public Excel.Range BaseRange
    {
      get
      {
        return baseRange;
      }
      private set
      {
        baseRange = value;
      }
    }
    #endregion // BaseRange property

    #region HeaderRange property

    Excel.Range headerRange;

    public Excel.Range HeaderRange
    {
      get
      {
        return headerRange;
      }
      private set
      {
        headerRange = value;
      }
    }
    #endregion // HeaderRange property

    #region RangeWorksheet property

    Excel.Worksheet rangeWorksheet;

    public Excel.Worksheet RangeWorksheet
    {
      get
      {
        return rangeWorksheet;
      }
      private set
      {
        rangeWorksheet = value;
      }
    }
    #endregion // RangeWorksheet property

    #region more new stuff

    public bool RangeChanged { get; set; }

    protected bool prepared;

    #region RangeAddress property

    string rangeAddress;

    public string RangeAddress
    {
      get
      {
        return rangeAddress;
      }
      set
      {
        rangeAddress = value;
      }
    }
    #endregion // RangeAddress property

    #region RangeSheet property

    public Excel.Worksheet RangeSheet { get; set; }

    #endregion // RangeSheet property

    #region HasHeaderRow property

    bool hasHeaderRow;
    /// <summary>
    /// True when the header row lies just above BaseRange, either as a table's header or as a row
    /// that Excel reports as a header. In that case all of BaseRange is data.
    /// </summary>
    protected bool baseRangeHasHeaderRowAbove;

    public bool HasHeaderRow
    {
      get
      {
        return hasHeaderRow;
      }
      // Example with the header inside BaseRange A1:C10: DataRange becomes A2:C10 (resized to 9
      // rows, shifted down 1) and HeaderRange becomes A1:C1. With the header above BaseRange
      // A2:C10, HeaderRange is A1:C1. A single-row range cannot hold both, so the setter calls
      // itself with false, which makes DataRange equal to BaseRange.
      set
      {
        Excel.Range a = null, b = null;
        try
        {
          hasHeaderRow = value;
          if (hasHeaderRow)
          {
            if (baseRangeHasHeaderRowAbove)
            {
              DataRange = BaseRange;
              HeaderRange = BaseRange.get_Resize(1, BaseRange.Columns.Count).get_Offset(-1, 0);
            }
            else if (BaseRange.Rows.Count == 1)
              HasHeaderRow = false;
            else
            {
              DataRange = BaseRange.get_Resize(BaseRange.Rows.Count - 1, BaseRange.Columns.Count).get_Offset(1, 0);
              HeaderRange = (Excel.Range)BaseRange.Rows[1];
            }
          }
          else
          {
            DataRange = BaseRange;
            HeaderRange = null;
          }
          if (DataRange != null)
          {
            DataRangeOriginalRowsCount = DataRange.Rows.Count;
            DataRangeOriginalPos = adxRangeUtils.GetRangePos(DataRange);
          }
          // The flag is false while SetBaseRange runs, so names are not built here then. Later
          // toggles only refresh the texts of the existing items.
          if (canCall_FillColumnNames_from_HasHeaderRow)
            FillColumnNames(true);
        }
        finally
        {
          adxUtils.ReleaseComObject(a);
          adxUtils.ReleaseComObject(b);
        }
      }
    }
    #endregion // HasHeaderRow property

    #region AfterFillColumnNames event

    AfterFillColumnNamesDelegate af;
    public event AfterFillColumnNamesDelegate AfterFillColumnNames
    {
      // Lock-free add: if another thread changed af between the read and the swap, CompareExchange
      // returns the new value and the loop retries with it. Removal works the same way.
      add
      {
        AfterFillColumnNamesDelegate old, a = af;
        do
        {
          old = a;
          AfterFillColumnNamesDelegate @new = (AfterFillColumnNamesDelegate)Delegate.Combine(old, value);
          a = System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>
            (ref af, @new, old);
        }
        while (a != old);
      }
      remove
      {
        AfterFillColumnNamesDelegate old, a = af;
        do
        {
          old = a;
          AfterFillColumnNamesDelegate @new = (AfterFillColumnNamesDelegate)Delegate.Remove(old, value);
          a = System.Threading.Interlocked.CompareExchange<AfterFillColumnNamesDelegate>
            (ref af, @new, old);
        }
        while (a != old);
      }
    }
    #endregion // AfterFillColumnNames event

    #region columns

    public readonly xlColumnList RangeColumns;

    #endregion // columns

    public xlRange(ActionProcess AParent)
      : base()
    {
      parent = AParent;
      RangeColumns = new xlColumnList(this);

      RangeAddress = string.Empty;
    }

    /// <summary>
    /// ABaseRange must not be null. Without a table, a header above is assumed when the range
    /// starts below row 1, has no header rows itself, and the same range extended one row up
    /// reports exactly one header row.
    /// </summary>
    public virtual void SetBaseRange(Excel.Range ABaseRange)
    {
      canCall_FillColumnNames_from_HasHeaderRow = false;
      BaseRange = ABaseRange;
      RangeWorksheet = BaseRange.Worksheet;
      
      if (adxRangeUtils.HasListObject(ABaseRange))
      {
        object listObject = null;

        listObject = AddinExpress.Addins.Common.XL.adxRangeUtils.GetListObject(ABaseRange);
        BaseRange = adxListObjectUtils.Get_DataBodyRange(listObject);
        baseRangeHasHeaderRowAbove = adxListObjectUtils.HasHeaderRow(listObject);
      }
      else
        baseRangeHasHeaderRowAbove = BaseRange.ListHeaderRows == 0
          && ((BaseRange.Cells[1, 1] as Excel.Range).Row > 1)
          && (BaseRange.get_Offset(-1, 0).get_Resize(BaseRange.Rows.Count + 1, BaseRange.Columns.Count).ListHeaderRows == 1);
      // This reduces to: a header above, or a header inside the range as reported by Excel.
      HasHeaderRow = baseRangeHasHeaderRowAbove || (!baseRangeHasHeaderRowAbove && BaseRange.ListHeaderRows == 1);

      // Names are fully rebuilt only after HasHeaderRow has fixed DataRange and HeaderRange.
      FillColumnNames(false);
      canCall_FillColumnNames_from_HasHeaderRow = true;
    }

    static int CompareColumnItemByname(xlColumnListItem item1, xlColumnListItem item2)
    {
      if (item1 == null) return (item2 == null) ? 0 : -1;
      if (item2 == null) return 1;

      int result = item1.ColumnName.CompareTo(item2.ColumnName);
      if (result != 0)
        return result;
      return item1.ColumnName.CompareTo(item2.ColumnName);
    }
    /// <summary>
    /// Guards the HasHeaderRow setter so it does not fill names before SetBaseRange has finished
    /// its own full fill.
    /// </summary>
    bool canCall_FillColumnNames_from_HasHeaderRow;

    protected void FillColumnNames(bool AOnlyRefreshText)
    {
      if (BaseRange == null)
        return;

      Excel.Range columns = null;
      try
      {
        columns = DataRange.Columns;
        string[] columnNames = new string[columns.Count];
        if (HasHeaderRow)
        {
          object[,] values = null;
          // Value is a 2-D array with 1-based bounds for several cells, but a scalar for one cell.
          // The scalar is wrapped in a 1x1 array with lower bounds 1 so the loop below handles
          // both cases.
          object objVal = HeaderRange.Value;
          if (objVal is Array)
            values = (object[,])objVal;
          else
          {
            values = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
            values[1, 1] = objVal;
          }
          int j = 0;
          // i stays on the single header row while lowerBoundJ walks its columns, starting from
          // the array's lower bound.
          for (int i = values.GetLowerBound(0), lowerBoundJ = values.GetLowerBound(1); j < columnNames.Length; j++, lowerBoundJ++)
          {
            columnNames[j] = ((values[i, lowerBoundJ] == null) ? string.Empty : values[i, lowerBoundJ].ToString());
            if (string.IsNullOrEmpty(columnNames[j]))
            {
              // Blank header cells are named by their sheet column. For a header starting in
              // column C (3), j = 1 gives column 4, so "(Column D)" in A1 style or "(Column 4)" in
              // R1C1 style.
              int columnIndex = HeaderRange.Column + j;
              if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
                columnNames[j] = string.Format(xlRange.COLUMN_NAME_FORMAT_IF_HAS_HEADER, adxRangeUtils.ColumnNumberToName(columnIndex));
              else
                columnNames[j] = string.Format(xlRange.COLUMN_NAME_FORMAT_IF_HAS_HEADER, columnIndex);
            }
          }
        }
        else
        {
          for (int i = 0, j = columnNames.Length; i < j; i++)
          {
            int columnIndex = columns.Column + i;
            if (adxExcelUtils.Application.ReferenceStyle == Excel.XlReferenceStyle.xlA1)
              columnNames[i] = string.Format(xlRange.COLUMN_NAME_FORMAT_IF_NO_HEADER, adxRangeUtils.ColumnNumberToName(columnIndex));
            else
              columnNames[i] = string.Format(xlRange.COLUMN_NAME_FORMAT_IF_NO_HEADER, columnIndex);
          }
        }

        // A refresh keeps the existing item objects, together with their key flags and indexes.
        // RangeColumns must have at least as many items as there are data columns. Otherwise the
        // list is cleared, which also empties KeyColumns, and rebuilt with new items.
        if (AOnlyRefreshText && RangeColumns.Count > 0)
        {
          for (int i = 0; i < columnNames.Length; i++)
            RangeColumns[i].ColumnName = columnNames[i];
        }
        else
        {
          RangeColumns.Clear();
          for (int i = 0; i < columnNames.Length; i++)
            RangeColumns.Add(columnNames[i]);
        }
        // Names that are equal after ToLower get numbered prefixes in list order. For example,
        // "Name" and "name" become "(1) Name" and "(2) name". This runs only when there is a
        // header row.
        if (HasHeaderRow)
        {
          SortedDictionary<string, List<xlColumnListItem>> dic = new SortedDictionary<string, List<xlColumnListItem>>();
          string key = string.Empty;
          List<xlColumnListItem> lst = null;
          foreach (xlColumnListItem item in RangeColumns)
          {
            key = item.ColumnName.ToLower();
            if (!dic.TryGetValue(key, out lst))
            {
              lst = new List<xlColumnListItem>();
              dic.Add(key, lst);
            }
            lst.Add(item);
          }
          int count = -1;
          foreach (KeyValuePair<string, List<xlColumnListItem>> keyValue in dic)
          {
            lst = keyValue.Value;
            if (lst.Count > 1)
            {
              count = 1;
              foreach (xlColumnListItem item in lst)
                item.ColumnName = string.Format("({0}) {1}", count++, item.ColumnName);
            }
          }
        }

        // Handlers receive this range and whether only the texts were refreshed.
        if (af != null)
          af.Invoke(this, AOnlyRefreshText);
      }
      finally
      {
        adxUtils.ReleaseComObject(columns);
      }
    }

    #endregion // more new stuff

    #region methods

    protected bool oldWorkbookSaved;

    /// <summary>
    /// Records the Saved flag of the workbook that owns RangeWorksheet, for
    /// RestoreWorkbookSavedState to use later. RangeWorksheet must already be set by SetBaseRange.
    /// </summary>
    internal void SaveWorkbookSavedState()
    {
      Excel.Workbook wb = null;
      try
      {
        wb = RangeWorksheet.Parent as Excel.Workbook;
        this.oldWorkbookSaved = wb.Saved;
      }
      finally
      {
        adxUtils.ReleaseComObject(wb);
      }
    }

    /// <summary>
    /// Writes the recorded flag back only when it differs from the current one. When they already
    /// match, the recorded value is reset to false.
    /// </summary>
    internal void RestoreWorkbookSavedState()
    {
      Excel.Workbook wb = null;
      try
      {
        wb = RangeWorksheet.Parent as Excel.Workbook;
        if (wb.Saved != oldWorkbookSaved) wb.Saved = oldWorkbookSaved;
        else
          oldWorkbookSaved = false;
      }
      finally
      {
        adxUtils.ReleaseComObject(wb);
      }
    }

    #endregion // methods
  }
}
