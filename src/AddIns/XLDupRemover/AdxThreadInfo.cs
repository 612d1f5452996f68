using System;
using System.Windows.Forms;
using System.Reflection;
using AdxColThread;
using AddinExpress.AddIns.Templates;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using Office = Microsoft.Office.Core;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.XLDupRemover {
	/// <summary>
	/// Reads the Excel Add-ins Collection licence state (registered, activated, trial days) from the
	/// licence object, and shows the about and trial forms.
	/// </summary>
	internal class AdxThreadInfo : IDisposable {
		private ColThreadClass appObject;
		internal ColThreadClass AppObject { get { return appObject; } }
		internal string InfRec { get { return (string)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null); } }
		internal string DataPtr { get { return (string)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null); } }
		/// <summary>
		/// These three return false or 0 when the licence object failed to load, so callers need no
		/// null check of their own.
		/// </summary>
		internal bool ActivatedVersion { get { return appObject != null && appObject.Property4; } }
		internal bool RegisteredVersion { get { return appObject != null && appObject.Property3; } }
		internal int TrialDays { get { return appObject != null ? appObject.Property7 : 0; } }

		/// <summary>
		/// Any failure to create or initialise the licence object is reported to the user in a
		/// message box and leaves appObject null; the exception is not rethrown, so the add-in
		/// keeps loading.
		/// </summary>
		internal AdxThreadInfo() {
			try {
				appObject = new ColThreadClass();
				appObject.Method1(Consts.ProtKey, Consts.ProductKeyPrefix);
			}
			catch {
				MessageBox.Show(Consts.msgAdxThreadError, Consts.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				appObject = null;
			}
		}

		/// <summary>
		/// Method3 is called while the COM reference is still held, before it is released; with a
		/// null appObject there is nothing to release.
		/// </summary>
		void IDisposable.Dispose() {
			if (appObject != null) {
				appObject.Method3();
				adxUtils.ReleaseComObject(appObject);
			}
		}

		internal string GenerateSupportMail(string ProductFullName) {
			// RegSuffixes is indexed by the bool ActivatedVersion, so it must hold entries for
			// both true and false.
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString() + Consts.RegSuffixes[ActivatedVersion] + Consts.ProductCollection_StateSuffixName;
			// Subject and body are escaped separately before being placed in the mail request
			// format. "MUI Pack " is added only when Excel's install language differs from its UI
			// language.
			return String.Format(Consts.SupportEmailRequestURI, Consts.SupportMailAddress,
				Uri.EscapeUriString(String.Format("{0} version {1}/{2}", ProductFullName, version, adxExcelUtils.Application.ProductVersion)),
				Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
					ProductFullName, version, adxExcelUtils.Application.ProductName,
					adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty,
					adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
					adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall)
						!= adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : String.Empty,
					adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString,
					new System.Globalization.CultureInfo(AddinExpress.Addins.Common.Windows.adxWindows.GetUserDefaultLCID()).EnglishName)));
		}

		/// <summary>
		/// The about and trial forms share this data; the licence object is passed on as is and may
		/// be null.
		/// </summary>
		private RegistratorInfo CreateRegistratorInfo(string productFullName, string versionOrCode) {
			return new RegistratorInfo(Consts.ProductCollection_Name + Consts.ProductHostName, GenerateSupportMail(productFullName),
				Consts.ProductHomePage, Consts.ProductBuyPage, versionOrCode, Consts.ProductHelpFilePath, appObject);
		}

		internal DialogResult ShowAboutForm(bool firstStartCollection) {
			return ShowAboutForm(firstStartCollection, null);
		}

		/// <summary>
		/// On the collection's first start the support mail names the collection, not this product.
		/// </summary>
		internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl) {
			RegistratorInfo rInfo = CreateRegistratorInfo(firstStartCollection ? Consts.ProductCollection_Name + Consts.ProductHostName : Consts.ProductNameWithCollectionName, adxUtils.GetAppVersion());
			using (aboutForm aF = centerInControl != null ? new aboutForm(rInfo, centerInControl) : new aboutForm(rInfo))
				return aF.ShowDialog();
		}

		internal DialogResult ShowTrialForm() {
			using (trialForm tF = new trialForm(CreateRegistratorInfo(Consts.ProductNameWithCollectionName, Consts.ProductUninstallCode)))
				return tF.ShowDialog();
		}
	}
}
