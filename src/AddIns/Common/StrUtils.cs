namespace AddinExpress.Addins.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class StrUtils
    {
        /// <summary>
        /// Case-insensitive comparison, as Excel compares addresses and names.
        /// </summary>
        public static bool Equals(string AStr1, string AStr2)
        {
            return string.Equals(AStr1, AStr2, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
