/*
 * Holds the row counts and the output range of one combine-rows run, and can show that range to
 * the user. SelectRanges activates the worksheet of ResultRange, then selects either the whole
 * Excel table that contains it or just the range itself. Clear zeroes every count and drops the
 * range reference, so the object can be reused.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.XLCombineRows.Actions
{
  public sealed class ActionResult
  {
    public ActionResult()
    {
    }

    #region OriginalRowsCount property

    public int OriginalRowsCount { get; set; }
    #endregion // OriginalRowsCount property

    #region UniqueRowsCount property

    public int UniqueRowsCount { get; set; }
    #endregion // UniqueRowsCount property

    #region DuplicateRowsCount property

    public int DuplicateRowsCount { get; set; }
    #endregion // DuplicateRowsCount property

    #region CombinedDuplicateGroupsCount property

    public int CombinedDuplicateGroupsCount { get; set; }
    #endregion // CombinedDuplicateGroupsCount property

    #region ResultRange property

    public Excel.Range ResultRange { get; set; }
    #endregion // ResultRange property

    public void SelectRanges()
    {
      this.SelectRange(ResultRange);
    }

    /// <summary>
    /// Does nothing for a null range. When the range lies in a list object, the table's full range
    /// is selected instead of the given cells. Both COM objects fetched for that are released in
    /// finally, even if Select throws.
    /// </summary>
    void SelectRange(Excel.Range ARange)
    {
      if (ARange != null)
      {
        adxWorksheetUtils.Activate(ARange.Worksheet);
        if (adxRangeUtils.HasListObject(ARange))
        {
          object listObject = adxRangeUtils.GetListObject(ARange);
          Excel.Range range = adxListObjectUtils.Get_Range(listObject);
          try
          {
            range.Select();
          }
          finally
          {
            adxUtils.ReleaseComObject(range);
            adxUtils.ReleaseComObject(listObject);
          }
        }
        else ARange.Select();
      }
    }

    public void Clear()
    {
      OriginalRowsCount = 0;
      UniqueRowsCount = 0;
      DuplicateRowsCount = 0;
      CombinedDuplicateGroupsCount = 0;
      ResultRange = null;
    }
  }
}
