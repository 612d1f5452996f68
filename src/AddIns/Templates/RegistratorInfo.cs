using System.Diagnostics;
using AdxColThread;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// What the about and trial forms show of a product: its names and addresses, and the licence
    /// helper they read the registration and trial state from.
    /// </summary>
    public class RegistratorInfo
    {
        public RegistratorInfo(string productName, string supportMail, string homeUrl, string buyUrl,
            string versionOrUninstallGuid, string helpFile, ColThreadClass appObject)
        {
            ProductName = productName;
            SupportMail = supportMail;
            HomeUrl = homeUrl;
            BuyUrl = buyUrl;
            Version = versionOrUninstallGuid;
            HelpFile = helpFile;
            AppObject = appObject;
        }

        public string ProductName { get; }
        public string SupportMail { get; }
        public string HomeUrl { get; }
        public string BuyUrl { get; }
        /// <summary>The assembly version for the about form, the uninstall GUID for the trial form.</summary>
        public string Version { get; }
        public string HelpFile { get; }
        public ColThreadClass AppObject { get; }

        internal bool Registered => AppObject != null && (AppObject.Property3 || AppObject.Property4);
        internal int TrialDays => AppObject != null ? AppObject.Property7 : 0;
        /// <summary>The product may be used: registered, activated or still in its trial days.</summary>
        internal bool MayContinue => Registered || TrialDays > 0;

        internal string LicenceState =>
            Registered ? "Registered version." :
            TrialDays > 0 ? string.Format("Unregistered trial version: {0} day(s) left.", TrialDays) :
            "Unregistered version: the trial period has expired.";

        /// <summary>Opens a web page or a mail address with the user's program for it.</summary>
        internal static void Open(string address)
        {
            Process.Start(address);
        }
    }
}
