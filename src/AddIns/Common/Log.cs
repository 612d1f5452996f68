using System.Diagnostics;

namespace AddinExpress.XL
{
    /// <summary>
    /// The add-ins' diagnostic log, written to the trace listeners.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Log
    {
        public static void AddMessage(string AMessage)
        {
            Trace.WriteLine(AMessage, "Log");
        }

        public static void AddException(string AMessage, string AContext)
        {
            Trace.WriteLine(AContext + ": " + AMessage, "Exception");
        }
    }
}
