/*
 * Declares the same two-argument callback, here internal to this assembly.
 */
namespace AddinExpress.AddIns.XLDupRemover.Actions
{
    internal delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
}
