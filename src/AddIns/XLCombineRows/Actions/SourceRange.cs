/*
 * Pairs a source column with a delimiter string, and extends xlRange with an ordered list of these
 * pairs that starts empty for each source range.
 */
using System.Collections.Generic;

namespace AddinExpress.AddIns.XLCombineRows.Actions
{
  public sealed class CombinedColumnsItem
  {
    public readonly xlColumnListItem Column;
    public readonly string Delimiter;

    public CombinedColumnsItem(xlColumnListItem column, string delimiter)
    {
      Column = column;
      Delimiter = delimiter;
    }
  }

  public class SourceRange : xlRange
  {
    public readonly List<CombinedColumnsItem> CombinedColumns;

    public SourceRange(ActionProcess AParent)
      : base(AParent)
    {
      CombinedColumns = new List<CombinedColumnsItem>();
    }
  }
}
