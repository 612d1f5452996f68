/*
 * Names six result-list actions: export or select, each for the whole list, by rows or by columns.
 */
namespace AddinExpress.AddIns.FindAndReplace
{
    using System;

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
