using System.Diagnostics;

namespace AddinExpress.Addins.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxHtmlHelp
    {
        /// <summary>
        /// Opens a topic of a compiled help file ("./crw/howto.html" or "/first-start.html") in the
        /// system's help viewer, through its "ms-its:file::/topic" address.
        /// </summary>
        public static void ShowHelp(string AHelpFile, string ATopic)
        {
            Process.Start("ms-its:" + AHelpFile + "::/" + ATopic.TrimStart('.', '/'));
        }
    }
}
