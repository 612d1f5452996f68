using System;
using System.Reflection;
using System.Windows.Forms;
using AdxColThread;
using AddinExpress.AddIns.Templates;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// Wraps the licence helper of the Excel Add-ins Collection; when it cannot be created,
    /// AppObject is null and every licence query reports false or zero.
    /// </summary>
    internal class AdxThreadInfo : IDisposable
    {
        private ColThreadClass appObject;

        internal ColThreadClass AppObject { get { return appObject; } }
        internal bool ActivatedVersion { get { return (appObject != null) && appObject.Property4; } }
        internal int TrialDays { get { return (appObject != null) ? appObject.Property7 : 0; } }

        internal AdxThreadInfo()
        {
            try
            {
                appObject = new ColThreadClass();
                appObject.Method1(Consts.ProtKey, Consts.ProductKeyPrefix);
            }
            catch
            {
                MessageBox.Show(Consts.msgAdxThreadError, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
        }

        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                adxUtils.ReleaseComObject(appObject);
            }
        }

        /// <summary>
        /// The mailto address for support: the subject names the add-in version with its licence
        /// suffix and the Excel version.
        /// </summary>
        internal string GenerateSupportMail(string productFullName)
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString() + Consts.RegSuffixes[ActivatedVersion] + Consts.ProductCollection_StateSuffixName;
            string subject = string.Format("{0} version {1}/{2}", productFullName, version, adxExcelUtils.Application.ProductVersion);
            string body = string.Format("{0} ({1})\n{2} ({3}) {4}\n{5}", productFullName, version, adxExcelUtils.Application.ProductName,
                adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack, Environment.OSVersion.VersionString);
            return string.Format(Consts.SupporEmailRequestURI, Consts.SupportMailAddress, Uri.EscapeUriString(subject), Uri.EscapeUriString(body));
        }

        /// <summary>
        /// The trial form gets the uninstall GUID where the about form takes the version; OK means
        /// the user may go on.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            string fullName = Consts.ProductName + " (" + Consts.ProductCollection_Name + ")";
            RegistratorInfo regInfo = new RegistratorInfo(fullName, GenerateSupportMail(fullName), Consts.ProductHomePage,
                Consts.ProductBuyPage, Consts.ProductUnInstall, Consts.HelpFilename, appObject);
            using (trialForm form = new trialForm(regInfo))
                return form.ShowDialog();
        }
    }
}
