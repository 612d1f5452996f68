/*
 * Formats the "unsupported Office version" messages and checks the host Office major version
 * against a fixed upper limit. When the check fails and a message is given, it shows the message
 * and opens the download page.
 */
using System.Windows.Forms;

using XL = Microsoft.Office.Interop.Excel;
using MSO = Microsoft.Office.Core;

namespace AddinExpress.Addins.Common
{
    public static class adxOfficeUtils
    {
        private const int OFFICE_2000 = 9;
        private const int OFFICE_2002 = 10;
        private const int OFFICE_2003 = 11;
        private const int OFFICE_2007 = 12;
        private const int OFFICE_2010 = 14;

        /// <summary>
        /// The check has only an upper bound, so any host major version up to 14 passes, including
        /// versions older than 9.
        /// </summary>
        private const int OFFICE_LATEST_SUPPORTED_VERSION = OFFICE_2010;

        private const string urlIxnenexAddInDownload = "http://www.vendor.example/downloads/";
        private const string urlIxnenexAddInDownloadDisplayText = "www.vendor.example";

        private const string msgNotSupportedVersion = "Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";
        private const string msgNotSupportedVersionCollection = "Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";
        public static string GetNotSupportedVersionMessage(string productNameShort, string productVersion)
        {
            string msg = string.Format(msgNotSupportedVersion, productNameShort, productVersion);
            return msg;
        }
        /// <summary>
        /// Uses the same template as GetNotSupportedVersionMessage, filled with the collection name
        /// and version.
        /// </summary>
        public static string GetNotSupportedVersionCollectionMessage(string collectionName, string collectionVersion)
        {
            string msg = string.Format(msgNotSupportedVersion, collectionName, collectionVersion);
            return msg;
        }

        /// <summary>
        /// Compares only the major version. For example, a host reporting 12 returns true and one
        /// reporting 15 returns false.
        /// </summary>
        public static bool CheckSupportedOfficeVersion(AddinExpress.MSO.ADXAddinModule addinModule)
        {
            return (addinModule.HostMajorVersion <= OFFICE_LATEST_SUPPORTED_VERSION) ;
        }

		/// <summary>
		/// If the message is null or empty, nothing is shown and no page is opened; only the check
		/// result is returned. The browser is launched only after the user closes the modal message
		/// box.
		/// </summary>
		public static bool CheckSupportedOfficeVersion(AddinExpress.MSO.ADXAddinModule addinModule, string productNameShort, string message)
		{
			bool checkResult = CheckSupportedOfficeVersion(addinModule);

            if (!checkResult && !string.IsNullOrEmpty(message))
			{
				MessageBox.Show(message, productNameShort, MessageBoxButtons.OK, MessageBoxIcon.Information);
				System.Diagnostics.Process.Start(urlIxnenexAddInDownload);
			}

			return checkResult;
		}
    }
}
