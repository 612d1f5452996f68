using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AddinExpress.Addins.Common
{
    [ComVisible(false)]
    public static class adxUtils
    {
        /// <summary>
        /// Releases a COM object; null and plain .NET objects are left alone.
        /// </summary>
        public static int ReleaseComObject(object AObject)
        {
            return AObject != null && Marshal.IsComObject(AObject) ? Marshal.ReleaseComObject(AObject) : 0;
        }

        /// <summary>
        /// Folder of the calling add-in's assembly (the help files lie beside it).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppDirectory()
        {
            return Path.GetDirectoryName(new System.Uri(Assembly.GetCallingAssembly().CodeBase).LocalPath);
        }

        /// <summary>
        /// Version of the calling add-in's assembly, e.g. "4.5.0.150".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppVersion()
        {
            return Assembly.GetCallingAssembly().GetName().Version.ToString();
        }
    }
}
