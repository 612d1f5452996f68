/*
 * Wraps one ColThreadClass COM object for the add-in session. The constructor creates it and calls
 * Method1, the properties read flags, a day count and strings from it, and Dispose calls Method3
 * and then releases the COM reference. GenerateSupportMail combines the activation flag with
 * Excel, system and culture details read through adxExcelUtils. Both dialog methods pass that mail
 * link and the COM object to a modal form inside a RegistratorInfo. If creation fails the object
 * stays null, and the bool and int properties then return false and zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.Addins.Common.XL;
using System.Reflection;
using AddinExpress.AddIns.Templates;

namespace AddinExpress.AddIns.XLCombineRows
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Set to null by the constructor's catch block when creation or Method1 throws.
        /// </summary>
        private AdxColThread.ColThreadClass appObject;
        
        internal AdxColThread.ColThreadClass AppObject
        {
          get { return appObject; }
        }

        /// <summary>
        /// Read by late binding through InvokeMember instead of a typed member, with the result
        /// cast to string.
        /// </summary>
        internal string InfRec { get { return (string)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null); } }
        internal string DataPtr { get { return (string)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null); } }
        internal bool ActivatedVersion { get { return appObject != null && appObject.Property4; } }
        internal bool RegisteredVersion { get { return appObject != null && appObject.Property3; } }
        internal int TrialDays { get { return appObject != null ? appObject.Property7 : 0; } }
        /// <summary>
        /// Any exception from creating the object or from Method1 is caught: a stop message box is
        /// shown and appObject is left null, so the constructor does not rethrow.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxColThread.ColThreadClass();
                if (appObject != null)
                    appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
            }
            catch
            {
                MessageBox.Show(Consts.msgAdxThreadError, "Combine Rows Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                appObject = null;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through IDisposable, for
        /// example by a using block. Method3 is called before the reference is released, while the
        /// object is still usable.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                adxUtils.ReleaseComObject(appObject);
            }
        }

        internal string GenerateSupportMail(string ProductFullName)
        {
            string mailLink = string.Empty;

            Assembly assembly = Assembly.GetExecutingAssembly();
            string ver = assembly.GetName().Version.ToString();
            bool activated = ActivatedVersion;
            // Subject and body are escaped with Uri.EscapeUriString. The body adds a "MUI Pack"
            // marker only when Excel's install language ID differs from its UI language ID.
            mailLink = string.Format("mailto:{0}?subject={1}&body={2}",
                        "support@addin-vendor.example",
                        Uri.EscapeUriString(string.Format("{0} version {1}/{2}", ProductFullName, ver + Consts.RegSuffixes[activated] + "C", adxExcelUtils.Application.ProductVersion)),
                        Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                                ProductFullName,
                                                ver + Consts.RegSuffixes[activated] + "C",
                                                adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                                                adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
                                                adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                                                adxExcelUtils.Application.excelCulture.EnglishName,
                                                Environment.OSVersion.VersionString, new System.Globalization.CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName)));
            return mailLink;
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection)
        {
            return ShowAboutForm(firstStartCollection, null);
        }

        /// <summary>
        /// On first start the fixed collection name is used, otherwise the name from Consts. A
        /// non-null centerInControl selects the form constructor that takes it. ShowDialog blocks
        /// until the modal form closes, and its result is returned.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl)
        {
            string productFullName = firstStartCollection ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : Consts.ProductNameWithCollectionName;
            RegistratorInfo registratorInfo = new RegistratorInfo(
                        "Ixnenex.com Add-ins Collection for Microsoft Excel",
                        GenerateSupportMail(productFullName),
                        "http://www.addin-vendor.example/excel-addins-collection/index.php",
                        "http://www.addin-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                        adxUtils.GetAppVersion(),
                        Consts.ProductHelpFilePath,
                        appObject);
            aboutForm form = null;

            if (centerInControl != null)
                form = new aboutForm(registratorInfo, centerInControl);
            else
                form = new aboutForm(registratorInfo);

            DialogResult result = form.ShowDialog();
            form = null;

            return result;
        }

        /// <summary>
        /// Built like ShowAboutForm, except that it passes a fixed GUID string where ShowAboutForm
        /// passes the application version, and it always uses the product name from Consts.
        /// </summary>
        internal DialogResult ShowTrialForm()
        {
            string productFullName = Consts.ProductNameWithCollectionName;
            RegistratorInfo registratorInfo = new RegistratorInfo(
                        "Ixnenex.com Add-ins Collection for Microsoft Excel",
                        GenerateSupportMail(productFullName),
                        "http://www.addin-vendor.example/excel-addins-collection/index.php",
                        "http://www.addin-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                        "{AA3C0565-C5BC-4643-8108-B0AD44C39298}",
                        Consts.ProductHelpFilePath,
                        appObject);
            trialForm form = new trialForm(registratorInfo);
            DialogResult result = form.ShowDialog();
            form = null;
            return result;
        }
    }
}
