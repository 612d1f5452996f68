namespace AddinExpress.Addins.Common.Windows
{
    /// <summary>
    /// Theme resources of the special dialogs; a caller names the header's type only.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxThemeResources
    {
        public static class SpecialDialogsHeader { }
    }
}
