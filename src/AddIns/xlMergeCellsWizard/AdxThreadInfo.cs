/*
 * Wraps a COM object of type AdxColThread.ColThreadClass that supplies the licence state used
 * before the merge dialog opens. The constructor creates the object and calls Method1 on it; if
 * creation fails, it reports the error and every status property falls back to false or 0. The
 * about and trial forms receive the object together with product links and a generated support
 * mail link. Use it in a using block: disposal calls Method3 and releases the COM object.
 */
using System;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Templates;

using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace AddinExpress.AddIns.xlMergeCellsWizard
{
    class AdxThreadInfo:IDisposable
    {
        /// <summary>
        /// Stays null when creation failed, so every getter checks for null first.
        /// </summary>
        AdxColThread.ColThreadClass appObject;
        internal AdxColThread.ColThreadClass AppObject
        {
            get
            {
                return appObject;
            }
        }
        internal bool ActivatedVersion
        {
            get
            {
                // Returns Property4 of the COM object, or false when there is no object.
                return appObject == null ? false : appObject.Property4;
            }
        }
        internal bool RegisteredVersion
        {
            get
            {
                return appObject == null ? false : appObject.Property3;
            }
        }
        internal int TrialDays
        {
            get
            {
                // Returns 0 without an object, so StartForm then shows the trial form with a null
                // object.
                return appObject == null ? 0 : appObject.Property7;
            }
        }

        /// <summary>
        /// Path.GetFileName leaves the plain literal unchanged, so this is help.chm in the add-in's
        /// directory.
        /// </summary>
        public string HelpString
        {
            get
            {
                return Path.Combine(adxUtils.GetAppDirectory(),
                                    Path.GetFileName("help.chm"));
            }
        }

        /// <summary>
        /// On failure, the error box is shown from inside the constructor and Method1 is skipped.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxColThread.ColThreadClass();
            }
            catch 
            {
                MessageBox.Show(Consts.msgAdxThreadError, "Merge Cells Wizard for Microsoft Excel",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                appObject = null;
            }
            if (appObject != null)
                appObject.Method1(@"Add-in Express\Excel Add-ins Collection", "EACL2");
        }

        #region IDisposable Members

        /// <summary>
        /// Explicit implementation, so it is reached only through IDisposable, for example at the
        /// end of a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                adxUtils.ReleaseComObject(appObject);
            }
        }

        #endregion

        internal string GenerateSupportMail(string ProductFullName)
        {
            string linkString = string.Empty;
            Assembly ass = Assembly.GetExecutingAssembly();
            string productVersion = ass.GetName().Version.ToString();
            bool activatedVersion = ActivatedVersion;
            linkString = string.Format("mailto:{0}?subject={1}&body={2}", "support@vendor.example",
                                            Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                                                                              ProductFullName,
                                                                              productVersion + Consts.RegSuffixes[activatedVersion] + "C",
                                                                              adxExcelUtils.Application.ProductVersion)),
                                            Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                            ProductFullName,
                                            productVersion + Consts.RegSuffixes[activatedVersion] + "C",
                                            adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, adxExcelUtils.Application.ProductVersion,
                                            adxExcelUtils.Application.ProductServicePack,
                                            (adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) !=
                                             adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)) ? "MUI Pack " : string.Empty,
                                            adxExcelUtils.Application.excelCulture.EnglishName,
                                            System.Environment.OSVersion.VersionString,
                                            new System.Globalization.CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName)));
            return linkString;
        }

        internal DialogResult ShowAboutForm(bool firstStartCl)
        {
            // The literal is non-empty, so the first branch is always taken; firstStartCl selects
            // the collection-wide name used in the support mail.
            string progName =
             ("IxneNex.com Add-ins Collection".Length > 0 ? (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "Merge Cells Wizard for Microsoft Excel (IxneNex.com Add-ins Collection)") : "IxneNex.com Merge Cells Wizard for Microsoft Excel");
            Assembly ass = Assembly.GetExecutingAssembly();
            string productVersion = ass.GetName().Version.ToString();

            // The form title is always the collection name; this overload uses
            // Consts.HelpFilename, while the other forms use help.chm.
            RegistratorInfo registratorInfo = new RegistratorInfo(("IxneNex.com Add-ins Collection".Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Merge Cells Wizard for Microsoft Excel"), GenerateSupportMail(progName),
                        "http://www.vendor.example/excel-addins-collection/index.php",
                        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                        productVersion, Consts.HelpFilename, appObject);
            aboutForm about = new aboutForm(registratorInfo);
            // Modal; the dialog result is returned to the caller.
            DialogResult res = about.ShowDialog();
            about = null;
            return res;
        }
        /// <summary>
        /// Same as the first-start overload but always uses the per-product name and help.chm.
        /// </summary>
        internal DialogResult ShowAboutForm(Control centerInControl)
        {
            string progName =
             "IxneNex.com Add-ins Collection".Length > 0 ? "Merge Cells Wizard for Microsoft Excel (IxneNex.com Add-ins Collection)" : "Merge Cells Wizard for Microsoft Excel";
            Assembly ass = Assembly.GetExecutingAssembly();
            string productVersion = ass.GetName().Version.ToString();
            string hws = Path.Combine(adxUtils.GetAppDirectory(),
                                Path.GetFileName("help.chm"));

            RegistratorInfo registratorInfo = new RegistratorInfo(progName, GenerateSupportMail(progName),
                        "http://www.vendor.example/excel-addins-collection/index.php",
                        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about", 
                        productVersion, hws, appObject);
            aboutForm about = new aboutForm(registratorInfo);
            DialogResult res = about.ShowDialog();
            about = null;
            return res;
        }
        /// <summary>
        /// Passes a fixed identifier string where the about forms pass the assembly version.
        /// StartForm opens the merge dialog only if this form returns OK.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            string progName =
             "IxneNex.com Add-ins Collection".Length > 0 ? "Merge Cells Wizard for Microsoft Excel (IxneNex.com Add-ins Collection)" : "IxneNex.com Merge Cells Wizard for Microsoft Excel";
            string hws = Path.Combine(adxUtils.GetAppDirectory(),
                                Path.GetFileName("help.chm"));

            RegistratorInfo registratorInfo = new RegistratorInfo(("IxneNex.com Add-ins Collection".Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Merge Cells Wizard for Microsoft Excel"), GenerateSupportMail(progName),
                        "http://www.vendor.example/excel-addins-collection/index.php",
                        "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                        "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", hws, appObject);
            trialForm certForm = new trialForm(registratorInfo);

            DialogResult res = certForm.ShowDialog();
            certForm = null;
            return res;
        }
    }
}
