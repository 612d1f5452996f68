namespace AddinExpress.AddIns.FindAndReplace
{
    using System;

    /// <summary>
    /// The values are powers of two, so they combine. For example, Value | Comment = 5.
    /// </summary>
    [Flags]
    public enum FindLocation
    {
        Value = 1,
        Formula = 2,
        Comment = 4,
        Hyperlink = 8
    }

    public enum ResultsListAction
    {
        Export,
        ExportRows,
        ExportColumns,
        Select,
        SelectRows,
        SelectColumns
    }
}
