/*
 * Wraps a ColThreadClass object that the constructor creates and initializes with Method1, and
 * exposes its activation flag, registration flag and trial-day count. Those three fall back to
 * false or 0 when creation failed. It also builds a support mailto link from the add-in, Excel and
 * OS details, and shows the about and trial dialogs. Both dialogs get a RegistratorInfo that
 * carries the same object. Disposing calls Method3 on the object and then releases it.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using AdxColThread;
using Office = Microsoft.Office.Core;
using AddinExpress.AddIns.Templates;

namespace AddinExpress.AddIns.XLMergeTables {
	/// <summary>
	/// The class is used to get information about the Excel Add-ins Collection version in the Add-in Express style.
	/// </summary>
	internal class AdxThreadInfo : IDisposable {
		/// <summary>
		/// Stays null when the constructor's try block throws, so every use of it must allow for
		/// that.
		/// </summary>
		private ColThreadClass appObject;
		internal ColThreadClass AppObject {
			get { return appObject; }
		}
		internal string InfRec {
			get {
				// Read late-bound through reflection by property name, not through a typed member,
				// and cast to string.
				return (string) appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null);
			}
		}
		internal string DataPtr {
			get {
				return (string) appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null);
			}
		}
		internal bool ActivatedVersion {
			get {
				return (appObject != null) ? appObject.Property4 : false;
			}
		}
		internal bool RegisteredVersion {
			get {
				return (appObject != null) ? appObject.Property3 : false;
			}
		}
		internal int TrialDays {
			get {
				return (appObject != null) ? appObject.Property7 : 0;
			}
		}
		/// <summary>
		/// Creation and Method1 share one try block, so a failure in either one shows an error box
		/// and leaves appObject null instead of throwing to the caller.
		/// </summary>
		internal AdxThreadInfo() {
			try {
				appObject = new ColThreadClass();
				if (appObject != null) {
					appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
				}
			}
			catch {
				MessageBox.Show(Consts.msgAdxThreadError, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
				appObject = null;
			}
		}
		
		#region IDisposable Members

		/// <summary>
		/// Explicit interface implementation, so it is reached only through an IDisposable
		/// reference or a using block. Method3 runs before the object is released, and nothing
		/// happens if construction failed.
		/// </summary>
		void IDisposable.Dispose() {
			if (appObject != null) {
				appObject.Method3();
				AddinExpress.Addins.Common.adxUtils.ReleaseComObject(appObject);
			}
		}

		#endregion IDisposable Members

		/// <summary>
		/// The version text is the assembly version, then the suffix picked by the activation flag,
		/// then "C". The subject and body are escaped separately so their spaces and line breaks
		/// become valid in the link. The body adds "MUI Pack " only when Excel's install language
		/// ID differs from its UI language ID.
		/// </summary>
		internal string GenerateSupportMail(string ProductFullName) {
			string supportMail = String.Empty;
			
			Assembly myAsm = Assembly.GetExecutingAssembly();
			string AddinVersion = myAsm.GetName().Version.ToString();
			bool activeVersion = this.ActivatedVersion;
			
			supportMail = String.Format("mailto:{0}?subject={1}&body={2}"
				, "support@vendor.example"
				, System.Uri.EscapeUriString(String.Format("{0} version {1}/{2}"
					, ProductFullName
					, AddinVersion + Consts.RegSuffixes[activeVersion] + "C"
					, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductVersion))
				, System.Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}"
					, ProductFullName
					, AddinVersion + Consts.RegSuffixes[activeVersion] + "C"
					, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductName
					, (AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : String.Empty)
					, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductVersion
					, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductServicePack
					, ((AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall)
								  != AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI))
		                                        ? "MUI Pack " : String.Empty)
					, AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName
					, Environment.OSVersion.VersionString
					, new System.Globalization.CultureInfo(AddinExpress.Addins.Common.Windows.adxWindows.GetUserDefaultLCID()).EnglishName))
				);
			
			return supportMail;
		}
		/// <summary>
		/// Passes null, which makes the overload below use the form constructor that takes no
		/// centering control.
		/// </summary>
		internal DialogResult ShowAboutForm(bool firstStartCollection) {
			return ShowAboutForm(firstStartCollection, null);
		}
		internal DialogResult ShowAboutForm(bool firstStartCollection, Control centerInControl) {
			// This choice changes only the name in the support mail; the first RegistratorInfo
			// argument stays the same either way.
			string ProductFullName = ( firstStartCollection ) 
				? "Ixnenex.com Add-ins Collection for Microsoft Excel"
				: Consts.ProductNameWithCollectionName;
			RegistratorInfo rInfo = new RegistratorInfo(
				"Ixnenex.com Add-ins Collection for Microsoft Excel",
				GenerateSupportMail(ProductFullName),
				"http://www.vendor.example/excel-addins-collection/index.php",
				"http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
				AddinExpress.Addins.Common.adxUtils.GetAppVersion(),
				Consts.ProductHelpFilePath,
				appObject);
			aboutForm aF = null;
			if (centerInControl != null) {
				aF = new aboutForm(rInfo, centerInControl);
			} else {
				aF = new aboutForm(rInfo);
			}
			// Blocks until the dialog closes, and the result goes back to the caller unchanged.
			DialogResult r = aF.ShowDialog();
			aF = null;
			return r;
		}
		internal DialogResult ShowTrialForm() {
			string ProductFullName = Consts.ProductNameWithCollectionName;
			// Same arguments as the about form, except that a fixed GUID string takes the slot
			// where ShowAboutForm passes the application version.
			RegistratorInfo rInfo = new RegistratorInfo(
				"Ixnenex.com Add-ins Collection for Microsoft Excel",
				GenerateSupportMail(ProductFullName),
				"http://www.vendor.example/excel-addins-collection/index.php",
				"http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
				"{AA3C0565-C5BC-4643-8108-B0AD44C39298}",
				Consts.ProductHelpFilePath,
				appObject);
			trialForm tF = new trialForm(rInfo);
			DialogResult r = tF.ShowDialog();
			tF = null;
			return r;
		}
	}
}
