/*
 * Declares a public callback that takes an object and a flag for refreshing only the text.
 */
namespace AddinExpress.AddIns.XLCombineRows.Actions
{
    public delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
}
