/*
 * Wraps one COM object of type AdxColThread.ColThreadClass. The constructor creates it and calls
 * Method1 with a relative registry key path and a key prefix, the properties read its values, and
 * Dispose calls Method3 before releasing it. When creation fails, the user sees an error box and
 * the trial form, and the wrapper carries on with a null object, which the bool and int properties
 * turn into false and 0. The about and trial forms receive a RegistratorInfo built from product
 * names, links, the version, the help file, a support mailto link from GenerateSupportMail and
 * this same object.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.AddIns.Templates;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.xlDataManager
{
	#region Interface
	internal class AdxThreadInfo : IDisposable
	{
        #region fields
        private AdxColThread.ColThreadClass adxThreadInfo;
        private const string ProductCollection_Name = "IxneNex.com Add-ins Collection";
        private const string SupportMailAddress = "support@vendor.example";
        private const string SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
        private const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
        private const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection";
        private const string ProductUnInstall = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
		#endregion fields
		#region properties
        internal AdxColThread.ColThreadClass AppObject
        {
            get { return this.adxThreadInfo; }
        }
        internal string InfRec
        {
            get
            {
                // Reads the member by name through late-bound reflection and casts the result to
                // string. There is no null check, so this and DataPtr need the COM object to have
                // been created.
                return (string)(adxThreadInfo as Object).GetType().InvokeMember("Property5", BindingFlags.GetProperty,
                    null, adxThreadInfo, null);
            }
        }
        internal string DataPtr
        {
            get
            {
                return (string)(adxThreadInfo as Object).GetType().InvokeMember("Property6", BindingFlags.GetProperty,
                    null, adxThreadInfo, null);
            }
        }
        internal bool ActivatedVersion
        {
            // Null-guarded like RegisteredVersion and TrialDays, so a failed construction reads as
            // not activated, not registered and zero trial days.
            get { return adxThreadInfo != null && adxThreadInfo.Property4; }
        }
        internal bool RegisteredVersion
        {
            get { return adxThreadInfo != null && adxThreadInfo.Property3; }
        }
        internal int TrialDays
        {
            get { return adxThreadInfo == null ? 0 : adxThreadInfo.Property7; }
        }

        #endregion
		#region constructions
		internal AdxThreadInfo()
        {
            try
            {
                this.adxThreadInfo = new AdxColThread.ColThreadClass();
            }
            catch
            {
				// The handler runs before the field is ever assigned, so ShowTrialForm works with
				// a null object: ActivatedVersion gives false for the support mail, and
				// RegistratorInfo receives null.
				MessageBox.Show(Consts.msgAdxThreadError, "Cell Cleaner for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ShowTrialForm();
				this.adxThreadInfo = null;
            }
            if (this.adxThreadInfo != null)
            {
                // Joins the two folder names with the platform directory separator, a backslash on
                // Windows, giving the same relative path as the ProtKey constants.
                string line = string.Concat("Add-in Express", Path.DirectorySeparatorChar, "Excel Add-ins Collection");
                string productKeyPrefix = "EACL2";
                this.adxThreadInfo.Method1(line, productKeyPrefix);
            }
        }
		#endregion construstions
		#region methods
        internal string LoadStr(string i)
        {
            // Converts whatever Method5 returns to a string; it needs a non-null object.
            return Convert.ToString(this.adxThreadInfo.Method5(i));
        }
		#region IDisposable
		void IDisposable.Dispose()
		{
            if (this.adxThreadInfo != null)
            {
                // Reached only when creation succeeded; Method3 runs before the COM reference is
                // released.
                this.adxThreadInfo.Method3();
                adxUtils.ReleaseComObject(adxThreadInfo);
            }
		}
		#endregion IDisposable
        /// <summary>
        /// Builds a mailto URI from SupporEmailRequestURI. The subject holds the product name, the
        /// assembly version followed by a RegSuffixes entry chosen by activation state and a
        /// literal C, and the Excel version. The body adds Excel's name, a 64-bit marker, version,
        /// service pack, a MUI Pack note when the UI language differs from the install language,
        /// Excel's culture, the OS version and the user's default locale. Subject and body are each
        /// escaped with Uri.EscapeUriString.
        /// </summary>
        internal string GenerateSupportMail(string ProductFullName, bool firstStartCl)
        {
            string mailParamsRequestURI = string.Empty;
            var assembly = Assembly.GetExecutingAssembly();
            string ProductVersionNumber = assembly.GetName().Version.ToString();
            bool IsActivated = this.ActivatedVersion;

			mailParamsRequestURI = string.Format(SupporEmailRequestURI,
				SupportMailAddress,
				Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
					ProductFullName,
                    ProductVersionNumber + AddinExpress.AddIns.xlDataManager.Consts.RegSuffixes[IsActivated] + "C",
					adxExcelUtils.Application.ProductVersion)),
				Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    ProductFullName,
                    ProductVersionNumber + AddinExpress.AddIns.xlDataManager.Consts.RegSuffixes[IsActivated] + "C",
					adxExcelUtils.Application.ProductName,
                    adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
					adxExcelUtils.Application.ProductVersion,
					adxExcelUtils.Application.ProductServicePack,
					adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) !=
					adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) ? "MUI Pack " : string.Empty,
					adxExcelUtils.Application.excelCulture.EnglishName,
					Environment.OSVersion.VersionString,
					new System.Globalization.CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName)));
            return mailParamsRequestURI;
        }
        internal DialogResult ShowAboutForm(bool firstStartCl)
        {
            // ProductCollection_Name is a non-empty constant, so each Length test here takes its
            // first branch, and firstStartCl alone picks between the two collection titles.
            string productFullName = ProductCollection_Name.Length > 0 ? (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "Cell Cleaner for Microsoft Excel (IxneNex.com Add-ins Collection)") : "IxneNex.com Cell Cleaner for Microsoft Excel";
            var assembly = Assembly.GetExecutingAssembly();
            string ProductVersionNumber = assembly.GetName().Version.ToString();
            RegistratorInfo regInfoF = new RegistratorInfo(
                ProductCollection_Name.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Cell Cleaner for Microsoft Excel",
                GenerateSupportMail(productFullName, firstStartCl),
                ProductHomePage,
                ProductBuyPage + "&r3=about",
                ProductVersionNumber, AddinExpress.AddIns.xlDataManager.Consts.HelpFilename, this.adxThreadInfo);
            aboutForm newAboutForm = new aboutForm(regInfoF);
            // Shown modally, so the call returns only after the form closes, and its result is
            // passed back.
            DialogResult result = newAboutForm.ShowDialog();
            newAboutForm = null;
            return result;
		}
        internal DialogResult ShowAboutForm(Control centerInControl)
        {
            // As in the other overload, the Length test always selects the collection title.
            string productFullName = ProductCollection_Name.Length > 0 ? "Cell Cleaner for Microsoft Excel (IxneNex.com Add-ins Collection)" : "Cell Cleaner for Microsoft Excel";
			var assembly = Assembly.GetExecutingAssembly();
			string ProductVersionNumber = assembly.GetName().Version.ToString();
			string exePath = Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName("help.chm"));
			RegistratorInfo regInfoF = new RegistratorInfo(
                productFullName,
                GenerateSupportMail(productFullName, false),
                ProductHomePage,
                ProductBuyPage + "&r3=about",
                ProductVersionNumber, AddinExpress.AddIns.xlDataManager.Consts.HelpFilename, this.adxThreadInfo);
			aboutForm newAboutForm = new aboutForm(regInfoF);
			DialogResult result = newAboutForm.ShowDialog();
			newAboutForm = null;
			return result;
        }
        internal DialogResult ShowTrialForm()
        {
            // Can run from the constructor while the COM object is still null, as traced there.
            string productFullName = ProductCollection_Name.Length > 0 ? "Cell Cleaner for Microsoft Excel (IxneNex.com Add-ins Collection)" : "IxneNex.com Cell Cleaner for Microsoft Excel";
            RegistratorInfo regInfoF = new RegistratorInfo(
                ProductCollection_Name.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Cell Cleaner for Microsoft Excel",
                GenerateSupportMail(productFullName, false),
                ProductHomePage,
                ProductBuyPage + "&r3=about",
                ProductUnInstall, AddinExpress.AddIns.xlDataManager.Consts.HelpFilename, this.adxThreadInfo);
            trialForm newTrialForm = new trialForm(regInfoF);
            DialogResult result = newTrialForm.ShowDialog();
            newTrialForm = null;
            return result;
		}
		#endregion methods
	}
	#endregion Interface
}
