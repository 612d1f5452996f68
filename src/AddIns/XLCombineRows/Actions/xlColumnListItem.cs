/*
 * Describes one column offered in a list: its display name, whether it is a key column, and its
 * column index; ToString returns the name so list controls show it.
 */
namespace AddinExpress.AddIns.XLCombineRows.Actions {
  public sealed class xlColumnListItem  {
    private string columnName;
    public xlColumnListItem(string AColumnName) {
      ColumnName = AColumnName;
    }
    public string ColumnName {
      get { return columnName; }
      set { columnName = value; }
    }
    private bool isKeyColumn;
    public bool IsKeyColumn {
      get { return isKeyColumn; }
      set { isKeyColumn = value; }
    }
    /// <summary>
    /// Starts at -1 until an index is assigned.
    /// </summary>
    private int columnIndex = -1;
    public int ColumnIndex {
      get { return columnIndex; }
      set { columnIndex = value; }
    }
    public override string ToString() {
      return ColumnName;
    }
  }
}
