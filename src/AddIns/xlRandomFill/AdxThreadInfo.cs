/*
 * Wraps a licensing COM object and drives the add-in's About and trial dialogs from it. The
 * constructor creates the object and calls Method1 on it; the object stays null if creation fails,
 * and every status property then reports false or zero. GenerateSupportMail builds a mailto link
 * describing the add-in, Excel and the OS, and each dialog method passes that link, the site links
 * and the shared COM object to its form through a RegistratorInfo. Dispose calls Method3 and then
 * releases the object.
 */
using System;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Runtime;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Timer = System.Windows.Forms.Timer;
using Office = Microsoft.Office.Core;
using AddinExpress.MSO;
using AddinExpress.XL;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.AddIns.Common.WinAPI;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.xlRandomFill;

namespace AddinExpress.AddIns.xlRandomFill
{
    #region AdxColLoader Threads

    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null when construction failed. Members that read it check for null first, except the
        /// dialog methods, which pass it on as is.
        /// </summary>
        private AdxColThread.ColThreadClass appObject = null;
        internal AdxColThread.ColThreadClass AppObject
        {
            get { return appObject; }
        }
        internal bool ActivatedVersion
        {
            get { return this.appObject != null && this.appObject.Property4; }
        }
        internal bool RegisteredVersion
        {
            get { return this.appObject != null && this.appObject.Property3; }
        }

        internal int TrialDays
        {
            get
            {
                // With no licensing object there is no trial count, so zero is reported.
                if (this.appObject != null)
                {
                    return this.appObject.Property7;
                }
                else
                {
                    return 0;
                }
            }
        }
        
        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AdxColThread.ColThreadClass();
            }
            catch
            {
                MessageBox.Show(Consts.msgAdxThreadError, "Random Generator for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
            if (appObject != null)
            {
                // This runs only when the object was created, right after construction and before
                // any property is read.
                appObject.Method1(@"Add-in Express\Excel Add-ins Collection", "EACL2");
            }
        }

        void IDisposable.Dispose()
        {
            // Dispose does nothing when construction failed.
            if (appObject == null) return;
            // Method3 is called while the object is still alive; the COM reference is released
            // only afterwards.
            appObject.Method3();
            adxUtils.ReleaseComObject(appObject);
        }

        internal string GenerateSupportMail(string ProductFullName, bool firstStartCl)
        {
            string Result = string.Empty;
            Assembly ass = Assembly.GetExecutingAssembly();
            string ver = ass.GetName().Version.ToString();
            bool RegisteredVersion = ActivatedVersion;
            // The subject holds the product, the version and Excel's version. The body adds
            // Excel's name, bitness, version, service pack, an "MUI Pack " marker when the install
            // and UI language IDs differ, the Excel culture, the OS version and the user's default
            // locale. EscapeUriString percent-encodes the spaces and the "\n" line breaks so they
            // survive in the URI.
            Result = String.Format("mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
                Uri.EscapeUriString(String.Format("{0} version {1}/{2}",
                ProductFullName,
                ver + Consts.RegSuffixes[RegisteredVersion] + "C", adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                ProductFullName, ver + Consts.RegSuffixes[RegisteredVersion] + "C",
                adxExcelUtils.Application.ProductName, 
                adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                adxExcelUtils.Application.ProductVersion,
                adxExcelUtils.Application.ProductServicePack,
                adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != 
                    adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                    adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString, new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));
            return Result;
        }

        internal DialogResult ShowAboutForm(bool firstStartCl)
        {
            // The tested literal is non-empty, so the first branch is taken. firstStartCl then
            // picks between the collection title and the Random Generator title.
            string ProductFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
                (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "Random Generator for Microsoft Excel (IxneNex.com Add-ins Collection)") :
                "IxneNex.com Random Generator for Microsoft Excel";
            Assembly ass = Assembly.GetExecutingAssembly();
            string ver = ass.GetName().Version.ToString();
            // The form title always uses the collection name. The product name chosen above goes
            // only into the support mail.
            RegistratorInfo ri = new RegistratorInfo("IxneNex.com Add-ins Collection".Length > 0 ?
                    "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Random Generator for Microsoft Excel", GenerateSupportMail(ProductFullName, firstStartCl),
                    "http://www.vendor.example/excel-addins-collection/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                    ver, Consts.HelpFilename, appObject);
            aboutForm ab = new aboutForm(ri);
            // Shown modally, so the call blocks until the user closes the form, and the form's
            // result is returned.
            DialogResult Result = ab.ShowDialog();
            ab = null;
            return Result;
        }

        internal DialogResult ShowAboutForm(Control centerInControl)
        {
            string ProductFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
                "Random Generator for Microsoft Excel (IxneNex.com Add-ins Collection)" :
                "Random Generator for Microsoft Excel";
            Assembly ass = Assembly.GetExecutingAssembly();
            string ver = ass.GetName().Version.ToString();
            string helpPath = Path.Combine(adxUtils.GetAppDirectory(),
                Path.GetFileName("help.chm"));
            // Unlike the other overload, the form title here is the same Random Generator name
            // used in the support mail.
            RegistratorInfo ri = new RegistratorInfo("IxneNex.com Add-ins Collection".Length > 0 ?
                ProductFullName : "IxneNex.com Random Generator for Microsoft Excel", GenerateSupportMail(ProductFullName, false),
                "http://www.vendor.example/excel-addins-collection/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                ver, Consts.HelpFilename, appObject);
            aboutForm ab = new aboutForm(ri);
            DialogResult Result = ab.ShowDialog();
            ab = null;
            return Result;
        }

        internal DialogResult ShowTrialForm()
        {
            string ProductFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
                "Random Generator for Microsoft Excel (IxneNex.com Add-ins Collection)" :
                "IxneNex.com Random Generator for Microsoft Excel";
            // The trial form gets a fixed identifier string where the About forms get the assembly
            // version. The same licensing object is passed along, presumably so the form can query
            // it.
            RegistratorInfo ri = new RegistratorInfo("IxneNex.com Add-ins Collection".Length > 0 ?
                    "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Random Generator for Microsoft Excel", GenerateSupportMail(ProductFullName, false),
                    "http://www.vendor.example/excel-addins-collection/index.php", "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
                    "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", Consts.HelpFilename, appObject);
            trialForm tr = new trialForm(ri);
            // Modal like the About forms; the caller acts on the returned DialogResult.
            DialogResult Result = tr.ShowDialog();
            tr = null;
            return Result;
        }
    }
    #endregion AdxColLoader Threads
}
