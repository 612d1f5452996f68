using AddinExpress.MSO;

namespace AddinExpress.Addins.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class adxSkinUtils
    {
        /// <summary>
        /// The add-ins' skin matching Office's color scheme; blue for any other scheme.
        /// </summary>
        public static string GetSkinName(OfficeColorScheme AColorScheme)
        {
            switch (AColorScheme)
            {
                case OfficeColorScheme.Silver: return "Ixnenex_Gray1";
                case OfficeColorScheme.Black: return "Ixnenex_Black1";
                default: return "Ixnenex_Blue1";
            }
        }
    }
}
