/*
 * Holds an Excel special-cells selector: a cell type, an optional special-cells value filter, and
 * a value attached to that selection.
 */
using System;

using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLCombineRows.Actions {
  internal sealed class ValueMarker {
    public readonly object Value;
    public readonly Excel.XlCellType SpecialCellsType;
    public readonly object SpecialCellsValue;
    /// <summary>
    /// The filter is stored as object so that Type.Missing can stand in for an omitted SpecialCells
    /// argument.
    /// </summary>
    private ValueMarker(Excel.XlCellType SpecialCellsType, object SpecialCellsValue, object Value) {
      this.Value = Value;
      this.SpecialCellsType = SpecialCellsType;
      this.SpecialCellsValue = SpecialCellsValue;
    }
    public ValueMarker(Excel.XlCellType SpecialCellsType, Excel.XlSpecialCellsValue SpecialCellsValue, object Value) : this(SpecialCellsType, (object)SpecialCellsValue, Value) { }
    /// <summary>
    /// Supplies Type.Missing as the filter and null as the value, for lookups that need only the
    /// cell type.
    /// </summary>
    public ValueMarker(Excel.XlCellType SpecialCellsType) : this(SpecialCellsType, System.Type.Missing, null) { }
  }
}
