// Stands in for Excel's ListObject (a table), AutoFilter and Worksheet.Sort objects, and the Range members reaching them, over ClosedXML tables and filters.
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Range
    {
        /// <summary>The table the range's first cell lies in, or null.</summary>
        public ListObject ListObject
        {
            get
            {
                IXLCell cell = areas[0].FirstCell();
                IXLTable table = ws.Sheet.Tables.FirstOrDefault(t => t.AsRange().Contains(cell));
                return table == null ? null : new ListObject(ws, table);
            }
        }

        /// <summary>Outline level of the range's first row (1 when the row is not grouped).</summary>
        public object OutlineLevel => ws.Sheet.Row(Row).OutlineLevel + 1;
    }

    public class ListObject
    {
        private readonly Worksheet ws;
        internal readonly IXLTable Table;
        internal ListObject(Worksheet ws, IXLTable table) { this.ws = ws; Table = table; }

        public string Name => Table.Name;
        public Worksheet Parent => ws;
        public Range Range => new Range(ws, Table.AsRange());
        /// <summary>The data rows; null when the table has none.</summary>
        public Range DataBodyRange => Table.DataRange == null || Table.DataRange.RowCount() == 0 ? null : new Range(ws, Table.DataRange.AsRange());
        public Range HeaderRowRange => Table.ShowHeaderRow ? new Range(ws, Table.HeadersRow().AsRange()) : null;
        public Range TotalsRowRange => Table.ShowTotalsRow ? new Range(ws, Table.TotalsRow().AsRange()) : null;
        /// <summary>Excel shows an insert row only on an empty table.</summary>
        public Range InsertRowRange => DataBodyRange == null ? new Range(ws, Table.AsRange().Row(Table.ShowHeaderRow ? 2 : 1).AsRange()) : null;
        /// <summary>Tables here are never linked to a SharePoint list.</summary>
        public string SharePointURL => string.Empty;
        public bool ShowAutoFilter => Table.ShowAutoFilter;
        public AutoFilter AutoFilter => Table.ShowAutoFilter ? new AutoFilter(ws, Table.AutoFilter) : null;
        /// <summary>True when the active cell is in the table.</summary>
        public bool Active => ws.Book.activeSheet == ws && ws.activeCell != null && Table.AsRange().Contains(ws.activeCell.areas[0].FirstCell());
        public ListRows ListRows => new ListRows(this);
        public ListColumns ListColumns => new ListColumns(this);

        /// <summary>Moves the table onto a new range with the same top left cell.</summary>
        public void Resize(Range Range) { Table.Resize(Range.areas[0]); ws.Book.Saved = false; }

        internal Range Wrap(IXLRange r) => new Range(ws, r);
    }

    public class ListRows
    {
        private readonly ListObject list;
        internal ListRows(ListObject list) { this.list = list; }
        public int Count => list.DataBodyRange == null ? 0 : list.Table.DataRange.RowCount();

        /// <summary>Adds a row at the end of the table's data (Position is not supported) and returns it.</summary>
        public ListRow Add(object Position = null)
        {
            IXLRangeRow last = list.Table.DataRange.LastRow();
            list.Table.DataRange.InsertRowsBelow(1);
            return new ListRow(list.Wrap(last.RowBelow().AsRange()));
        }
    }

    public class ListRow
    {
        internal ListRow(Range range) { Range = range; }
        public Range Range { get; }
    }

    public class ListColumns
    {
        private readonly ListObject list;
        internal ListColumns(ListObject list) { this.list = list; }
        public int Count => list.Table.Fields.Count();
    }

    /// <summary>An AutoFilter of a sheet or table: its range, and whether it hides rows.</summary>
    public class AutoFilter
    {
        private readonly Worksheet ws;
        private readonly IXLAutoFilter filter;
        internal AutoFilter(Worksheet ws, IXLAutoFilter filter) { this.ws = ws; this.filter = filter; }
        public Range Range => new Range(ws, filter.Range);
        public bool FilterMode => filter.Range.Rows().Skip(1).Any(r => r.WorksheetRow().IsHidden);
    }

    /// <summary>Worksheet.Sort: the sort fields Excel keeps for its Sort dialog.</summary>
    public class Sort
    {
        internal Sort() { SortFields = new SortFields(); }
        public SortFields SortFields { get; }
    }

    /// <summary>The stand-in sorts at once and keeps no fields, so Clear has nothing to empty.</summary>
    public class SortFields
    {
        public void Clear() { }
    }
}
