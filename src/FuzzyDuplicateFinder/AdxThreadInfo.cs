/*
 * Wraps the COM object AdxColThread.ColThreadClass, which is created and initialised with Method1
 * in the constructor, and exposes its registration and trial state. If creation fails, the user
 * sees an error box and the object stays null, so every property falls back to false or 0.
 * ShowAboutForm and ShowTrialForm pass the object, product details and a support link from
 * GenerateSupportMail to modal dialogs. GenerateSupportMail fills a request URI template with an
 * escaped subject and a body describing the add-in, Excel, the OS and the locales. Dispose calls
 * Method3 and then releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using AddinExpress.XL;
using System.Reflection;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.FuzzyDuplicateFinder {
    class AdxThreadInfo : IDisposable {
        /// <summary>
        /// Null when construction failed; every member checks for that before using it.
        /// </summary>
        private AdxColThread.ColThreadClass appObject;

        /// <summary>
        /// Used only by GenerateSupportMail to name the user's locale in the support text.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetUserDefaultLCID();

        internal AdxColThread.ColThreadClass AppObject {
            get { return appObject; }
        }

        /// <summary>
        /// True only when both Property3 and Property4 are true, whereas ActivatedVersion checks
        /// Property4 alone.
        /// </summary>
        internal bool RegisteredVersion {
            get {
                return appObject != null ?
                    appObject.Property3 && appObject.Property4 : false;
            }
        }

        internal int TrialDays {
            get {
                return appObject != null ?
                    appObject.Property7 : 0;
            }
        }
        /// <summary>
        /// The catch handles any exception from COM creation, so Method1 runs only when the object
        /// exists.
        /// </summary>
        internal AdxThreadInfo() {
            try {
                appObject = new AdxColThread.ColThreadClass();
            } catch {
                MessageBox.Show(Consts.msgAdxThreadError,
                    Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }

            if (appObject != null)
                appObject.Method1(Consts.ProtKey, Consts.ProductKeyPrefix);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IDisposable reference such as a using block; Method3 runs before the COM reference is
        /// released.
        /// </summary>
        void IDisposable.Dispose() {
            if (appObject != null) {
                appObject.Method3();
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(appObject);
            }
        }

        internal DialogResult ShowAboutForm(AddinModule module, bool firstStartCl) {
            // Three cases: with an alternate name and firstStartCl, the collection title; with an
            // alternate name only, e.g. ProductName "X" and AlternateProductName "Y" give "X (Y)";
            // with no alternate name, the prefixed product name.
            string alternateProductName = Consts.AlternateProductName.Length > 0 ?
                (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : Consts.ProductName + " (" + Consts.AlternateProductName + ")") :
                "IxneNex.com " + Consts.ProductName;
            Assembly a = Assembly.GetExecutingAssembly();
            string ver = a.GetName().Version.ToString();
            // The title argument ignores firstStartCl, and the fifth argument here is the assembly
            // version, where ShowTrialForm passes ProductUninstallCode.
            AddIns.Templates.RegistratorInfo ri = new AddIns.Templates.RegistratorInfo(
                Consts.AlternateProductName.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com " + Consts.ProductName,
                GenerateSupportMail(alternateProductName, firstStartCl),
                Consts.ProductHomePage, Consts.ProductBuyPage, ver, Consts.HelpFilename, appObject);

            AddIns.Templates.aboutForm af = new AddIns.Templates.aboutForm(ri);
            DialogResult dr = af.ShowDialog();
            af = null;
            return dr;
        }

        internal DialogResult ShowTrialForm(AddinModule module) {
            // Same naming as ShowAboutForm without the firstStartCl case, so the mail always uses
            // the "X (Y)" form when an alternate name exists.
            string alternateProductName = Consts.AlternateProductName.Length > 0 ?
                Consts.ProductName + " (" + Consts.AlternateProductName + ")" :
                "IxneNex.com " + Consts.ProductName;

            AddIns.Templates.RegistratorInfo ri = new AddIns.Templates.RegistratorInfo(
                 Consts.AlternateProductName.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com " + Consts.ProductName,
                GenerateSupportMail(alternateProductName, false), Consts.ProductHomePage,
                Consts.ProductBuyPage, Consts.ProductUninstallCode, Consts.HelpFilename, appObject);

            AddIns.Templates.trialForm tf = new AddIns.Templates.trialForm(ri);
            DialogResult dr = tf.ShowDialog();
            tf = null;
            return dr;
        }

        internal bool ActivatedVersion {
            get {
                return appObject != null ? appObject.Property4 : false;
            }
        }

        internal string GenerateSupportMail(string ProductFullName, bool firstStartCl) {
            string Result = string.Empty;

            Assembly a = Assembly.GetExecutingAssembly();
            string ver = a.GetName().Version.ToString();
            // Read once, so the subject and body carry the same RegSuffixes entry.
            bool activatedVersion = ActivatedVersion;

            Result = string.Format(Consts.SupporEmailRequestURI,
                Consts.SupportMailAddress,
                Uri.EscapeUriString(string.Format("{0} version {1}/{2}", ProductFullName, ver + Consts.RegSuffixes[activatedVersion] + "C", Addins.Common.XL.adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    ProductFullName, ver + Consts.RegSuffixes[activatedVersion] + "C",
                    Addins.Common.XL.adxExcelUtils.Application.ProductName, Addins.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, Addins.Common.XL.adxExcelUtils.Application.ProductVersion, Addins.Common.XL.adxExcelUtils.Application.ProductServicePack,
                    Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) !=
                    Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty, Addins.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                    Environment.OSVersion.VersionString, new System.Globalization.CultureInfo(GetUserDefaultLCID()).EnglishName)
                    )
                );
            return Result;
        }
    }
}
