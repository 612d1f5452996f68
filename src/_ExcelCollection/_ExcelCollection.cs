/*
 * Keeps per-name on/off flags as a single string under a Settings registry key, and wraps a COM
 * object whose state feeds the about form, the trial form and a support mailto link. AdxThreadInfo
 * creates that object in its constructor and then calls Method1 with constant keys. If creation
 * throws, it shows an error box and leaves the object null; every property then falls back to
 * false or 0. Dispose calls Method3 before releasing the COM object. GenerateSupportMail builds
 * the mailto link, and each form method passes that link, the constants and appObject into a
 * RegistratorInfo for the template form.
 */
namespace _ExcelCollection
{
    #region Using directives
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using System.Reflection;
    using System.IO;
    using System.Collections.Generic;
    using System.Globalization;
    using Templates = AddinExpress.AddIns.Templates;
    using Office = Microsoft.Office.Core;
    #endregion

    public class adxRegistry
	{
        RegistryKey RegKey;
        /// <summary>
        /// Opens the current-user path for writing and creates it if absent. CreateSubKey then
        /// opens or creates Settings. RegKey stays null if the path could be neither opened nor
        /// created.
        /// </summary>
        public adxRegistry(string ARegistryPath)
        {
            RegistryKey RegCompName = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            if (RegCompName == null)
                RegCompName = Registry.CurrentUser.CreateSubKey(ARegistryPath);
            if (RegCompName != null)
                this.RegKey = RegCompName.CreateSubKey("Settings");
        }

        /// <summary>
        /// Serializes pairs as name:value joined by commas, so {A=true, B=false} becomes
        /// "A:True,B:False". Names must not contain ':' or ',', or the read side would split them
        /// wrongly.
        /// </summary>
        private string GetString(Dictionary<string, bool> d)
        {
            StringBuilder str = new StringBuilder();
            foreach (KeyValuePair<string, bool> pair in d)
            {
                str.Append(pair.Key).Append(":").Append(pair.Value).Append(',');
            }
            string res = str.ToString();
            // Removes the comma left after the last pair. An empty dictionary yields "".
            res = res.TrimEnd(',');
            return res;
        }

        /// <summary>
        /// Splitting on both ':' and ',' gives tokens that alternate name, value, name, value.
        /// "A:True,B:False" gives A→true and B→false. A null or empty string returns null, not an
        /// empty dictionary.
        /// </summary>
        private Dictionary<string, bool> GetDict(string str)
        {
            Dictionary<string, bool> result = null;
            if (!string.IsNullOrEmpty(str))
            {
                result = new Dictionary<string, bool>();
                string[] str1 = str.Split(new char[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < str1.Length; i += 2)
                {
                    string name = str1[i];
                    string value = str1[i + 1];
                    // bool.Parse accepts "True"/"False" in any case, which matches what GetString
                    // writes. Any other text throws FormatException.
                    bool val = bool.Parse(value);
                    // If a name repeats, the last value wins instead of Add throwing on the
                    // duplicate key.
                    if (result.ContainsKey(name))
                        result[name] = val;
                    else
                        result.Add(name, val);
                }
            }
            return result;
        }

    	/// <summary>
    	/// Each read builds a new dictionary from the stored string. Changes to a returned
    	/// dictionary persist only when it is assigned back through the setter.
    	/// </summary>
    	public Dictionary<string, bool> AddinsActivity
    	{
            get { return GetDict((string)this.RegKey.GetValue("AddinsActivity")); }
            set { this.RegKey.SetValue("AddinsActivity", GetString(value), RegistryValueKind.String); }
    	}
    }

    internal class AdxThreadInfo : IDisposable
	{
		/// <summary>
		/// Gives the user's locale ID, which GenerateSupportMail turns into a culture name for the
		/// mail body.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern int GetUserDefaultLCID();

        #region Properties

        internal AdxColThread.ColThreadClass AppObject
        {
            get { return this.appObject; }
        }

        /// <summary>
        /// The null check lets this and the next two properties report false or 0 when the COM
        /// object could not be created.
        /// </summary>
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
            get { return this.appObject != null ? this.appObject.Property7 : 0; }
        }
	
        #endregion

        private AdxColThread.ColThreadClass appObject = null;

        internal AdxThreadInfo()
		{
            try
            {
                this.appObject = new AdxColThread.ColThreadClass();
            }
            catch
            {
                // Catches any failure to create the COM object and reports it in a message box.
                // The add-in keeps running with appObject null.
                MessageBox.Show(Consts.msgAdxThreadError, 
                    Consts.ProductName, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                this.appObject = null;
            }

            if (this.appObject != null)
            {
                // Method1 runs only when the object exists. It receives the protection key and the
                // product key prefix from Consts.
                this.appObject.Method1(Consts.ProtKey, 
                    Consts.ProductKeyPrefix);
            }
		}

		void IDisposable.Dispose()
		{
            if (this.appObject != null)
            {
                // Method3 is called before ReleaseComObject, because the object cannot be used
                // after it is released.
                this.appObject.Method3();
                Marshal.ReleaseComObject(this.appObject);
            }
		}

		internal string GenerateSupportMail(string ProductFullName)
		{
			string Result = string.Empty;

			Assembly adxAssembly = Assembly.GetExecutingAssembly();
			string adxAssemblyVersion = adxAssembly.GetName().Version.ToString();

			bool bActivated = this.ActivatedVersion;

            // Fills the mailto template with address, subject and body, escaping the subject and
            // body with EscapeUriString. The body adds Excel's name, bitness, version and service
            // pack, Excel's culture, the OS version and the user locale. It adds "MUI Pack " when
            // the install language ID differs from the UI language ID.
            Result = String.Format(Consts.SupporEmailRequestURI,
                Consts.SupportMailAddress,
                Uri.EscapeUriString(string.Format("({0}) version {1}/{2}",
                    ProductFullName,
                    (adxAssemblyVersion + Consts.RegSuffixes[bActivated] + Consts.ProductCollection_StateSuffixName),
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductVersion)),
                Uri.EscapeUriString(string.Format("({0}) ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}", 
                    ProductFullName,
                    (adxAssemblyVersion + Consts.RegSuffixes[bActivated] + Consts.ProductCollection_StateSuffixName),
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductName,
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductVersion,
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.ProductServicePack,
                    (AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty),
                    AddinExpress.Addins.Common.XL.adxExcelUtils.Application.excelCulture.EnglishName,
                    System.Environment.OSVersion.VersionString,
                    new System.Globalization.CultureInfo(GetUserDefaultLCID()).EnglishName)));

			return Result;
		}

		/// <summary>
		/// Both ShowAboutForm overloads build the same RegistratorInfo, with the assembly version
		/// in the version slot, and show the about form modally.
		/// </summary>
		internal DialogResult ShowAboutForm(bool firstStartCl)
		{
			string prefixNameCollection = "Fabrikam Add-ins Collection for Microsoft Excel";

			Assembly adxAssembly = Assembly.GetExecutingAssembly();
			string adxAssemblyVersion = adxAssembly.GetName().Version.ToString();

			Templates.RegistratorInfo registratorObj = new Templates.RegistratorInfo(prefixNameCollection,
				GenerateSupportMail(prefixNameCollection),
				"http://www.fabrikam.example/excel-addins-collection/index.php",
				"http://www.fabrikam.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
				adxAssemblyVersion, Consts.HelpFilename, appObject);
			Templates.aboutForm aboutObj = new Templates.aboutForm(registratorObj);
			DialogResult result = aboutObj.ShowDialog();
			aboutObj = null;
			return result;
		}

		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			string prefixNameCollection = "Fabrikam Add-ins Collection for Microsoft Excel";

			Assembly adxAssembly = Assembly.GetExecutingAssembly();
			string adxAssemblyVersion = adxAssembly.GetName().Version.ToString();
            string fullPathAppHelp = AddinExpress.Addins.Common.adxUtils.GetAppDirectory();
            fullPathAppHelp = Path.Combine(fullPathAppHelp, Path.GetFileName(Consts.HelpFilename));

			Templates.RegistratorInfo registratorObj = new Templates.RegistratorInfo(prefixNameCollection,
            	GenerateSupportMail(prefixNameCollection),
            	"http://www.fabrikam.example/excel-addins-collection/index.php",
            	"http://www.fabrikam.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
            	adxAssemblyVersion, Consts.HelpFilename, appObject);
			Templates.aboutForm aboutObj = new Templates.aboutForm(registratorObj);
			DialogResult result = aboutObj.ShowDialog();
			aboutObj = null;
			return result;
		}

		/// <summary>
		/// Uses the same RegistratorInfo arguments as the about form, except that ProductUnInstall
		/// takes the slot that ShowAboutForm fills with the assembly version.
		/// </summary>
		internal DialogResult ShowTrialForm()
		{
			DialogResult Result = DialogResult.OK;

			string prefixNameCollection = "Fabrikam Add-ins Collection for Microsoft Excel";

			Templates.RegistratorInfo RegistratorObj = new Templates.RegistratorInfo(prefixNameCollection,
				GenerateSupportMail(prefixNameCollection),
				"http://www.fabrikam.example/excel-addins-collection/index.php",
				"http://www.fabrikam.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
				Consts.ProductUnInstall, Consts.HelpFilename, appObject);
			Templates.trialForm TrialObj = new Templates.trialForm(RegistratorObj);
			Result = TrialObj.ShowDialog();
			TrialObj = null;

			return Result;
		}
	}
        
    /// <summary>
    /// Holds the shared strings that AdxThreadInfo passes to the COM object, the forms and the
    /// support mail.
    /// </summary>
    public static class Consts
    {
        public const bool ProductCollection_State = true;

        public const string ProductCollection_StateSuffixName = "C";

        public const string ProductCollection_Name = "Fabrikam Add-ins Collection for Microsoft Excel";
        public const string ProductKeyPrefix = "EACL2";
        public const string ProtKey = "Add-in Express\\Excel Add-ins Collection";
        public const string ProductBuyPage = "http://www.fabrikam.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.fabrikam.example/excel-addins-collection/index.php";

        public const string CompanyName = "Add-in Express";
        public const string CompanyNameProduct = "Fabrikam ";

        public const string ProductName = "Fabrikam Add-ins Collection for Microsoft Excel";
        public const string ProductNameShort = "Fabrikam Add-ins Collection for Excel";
        public const string ProductUnInstall = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        public const string HelpFilename = "help_cl.chm";

        public const string SupportMailAddress = "support@fabrikam.example";

        /// <summary>
        /// {0} is the address, {1} the subject and {2} the body, filled in GenerateSupportMail.
        /// </summary>
        public const string SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@fabrikam.example";

        /// <summary>
        /// Keyed by ActivatedVersion: false maps to "T" and true to "R". Both keys exist, so the
        /// lookup in GenerateSupportMail cannot miss.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>
        {
             { false, "T" },
             { true, "R" },
        };
    }
}
