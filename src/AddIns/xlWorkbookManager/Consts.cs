/*
 * Collects the fixed values of the workbook-management add-in for Excel: product identity and
 * links, names of its protection component, the options registry path, user messages and dialog
 * captions. Nearly all members are compile-time constants. HelpFilename is computed on each read,
 * and RegSuffixes is a read-only lookup table. Messages with {0} or {1} placeholders must be
 * passed through string.Format with matching arguments.
 */
using System.Collections.Generic;
using System.IO;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.xlWorkbookManager
{
	/// Constants the Workbook Manager for Microsoft Excel Add-in
	public static class Consts
	{
        #region constants
        #region Product Const
        public const bool ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        /// <summary>
        /// A const here, unlike the merge add-in, where the collection name is a property, so it
        /// can appear in other constant expressions.
        /// </summary>
        public const string ProductCollection_Name = "IxneNex.com Add-ins Collection";
        public const string ProtKey = "Add-in Express" + @"\Excel Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";
        public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
		public const string ProductUnInstall = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
		public const string CompanyNameProduct = "IxneNex.com ";
        public const string ProductNameShort = "Workbook Manager for Microsoft Excel";
		public const string ProductVersion = "1.0";
		public const string ProductHelpFile = "Help.chm";
        public const string ProductCollectionHelpFile = "help_cl.chm";
		public const string ProductLicense = "licence.rtf";

		#endregion Product Const

		// Protection Const
		public const string ProtectionClass = "AdxWBMProtect." + "CoAdxWBMProtect";
		public const string ProtectionClass1 = "xlWorkbookManager" + "." + "AddinModule";
		public const string ProtectionServer = "AdxWBMProtect" + ".exe";
		/// <summary>
		/// A relative key path with no root key; whatever opens it decides the hive.
		/// </summary>
		public const string OptionsKey = "Software\\Add-in Express" + "\\" + "Workbook Manager";

		public const string ProductName = "Workbook Manager for Microsoft Excel";
		public const string hProtected = "Protected";

		/// <summary>
		/// The 10 000 threshold exists only in this text; no constant here holds it.
		/// </summary>
		public const string msgLongTimePocess = "You have selected more than 10 000 cells. The merge may take a few minutes. Do you want to proceed?";

		public const string msgErrorWrongSelection = "The Workbook Manager for Microsoft Excel cannot be started now." +
			"Please finish editing the cell and run the addin again.";

		public const string msgErrorProtectedSheet = "You can not use the Workbook Manager for Microsoft Excel on a protected sheet!" +
			"To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.";

		/// <summary>
		/// {0} takes the file name. Line breaks are written \n\r, line feed before carriage return.
		/// </summary>
		public const string msgFileExsists = "\"{0}\" could not be found.\n\rPlease make sure that the file has not been renamed, " +
			"moved, or deleted.";

		public const string msgEmptyItem = "Please choose the Workbook in which you want to add a Sheet.";
		public const string msgLastBook = "Application must contain at least one workbook.";

		public const string msgLastSheet = "A workbook must contain at least one visible worksheet.\n\r" +
			"To hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or " +
			"unhide a sheet that is already hidden.";

		public const string msgEmptyItem_2 = "You should allocate a workbook which you want to close.";
		public const string msgExHide = "You should allocate a sheet which you want to hide.";
		/// <summary>
		/// {0} takes the workbook name.
		/// </summary>
		public const string msgWBSave = "The Book named as \"{0}\" already exists.\n\r Save Owerwrite?";

		public const string msgWbCopyMove = "Excel cannot insert the sheets into the destination workbook, because " +
			"it contains fewer rows and columns than the source workbook. To move or " +
			"copy the data to the destination workbook, you can select the data, and " +
			"then use the Copy and Paste commands to insert it into the sheets of another " +
			"workbook.";

		/// <summary>
		/// {0} takes the product name and {1} its version; the collection variant below takes only
		/// the version, as {0}.
		/// </summary>
		public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version." +
			"\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";

		public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version." +
			"\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";

		#region messages for the Dialog About

		public const string msgNonActivated = " - NonActivated";
		public const string msgExpired = "trial expired.";
		public const string msgLastDay = "Today is the last day!";
		/// <summary>
		/// {0} takes the remaining day count; for example, 3 gives "You have 3 day(s) left."
		/// </summary>
		public const string msgHaveDays = "You have {0} day(s) left.";
		/// <summary>
		/// {0} takes the product name.
		/// </summary>
		public const string msgEvaluation = "This is the evaluation version of {0}.";
		public const string msgInstall = "To uninstall the add-in:";
		public const string msgGet = "To get your license, click here.";
        public const string btnOK = "OK";
        public const string btnRegister = "Register";
        public const string btnHelp = "Help";
		public const string msgButtonsAdded = "Add-in has been installed successfully. The buttons have been added to the toolbar 'Ixnenex.com'";

		#endregion messages for the Dialog About

		public const string AltEnter = "[ALT+ENTER]";
		public const string trialVersionMessage = "Fully functional trial version: {0} days left";

		// bug report
		public const string BugReportSupportMail = "bug-report@vendor.example";
		public const string BugReportSupportMailFrom = "support@vendor.example";

		// support mail request
		public const string SupportMailAddress = "support@vendor.example";
		/// <summary>
		/// Takes the address, subject and body; the subject and body need URI escaping.
		/// </summary>
		public const string SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        /// <summary>
        /// msgProtectViewMode and msgAdxThreadError are static fields, not consts, so they can be
        /// reassigned at run time.
        /// </summary>
        internal static string msgProtectViewMode = "This command is not available in Protected View.";

		// ADXTHREAD
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@vendor.example";
        #endregion constants

		public static string HelpFilename {
			get {
				// Path.GetFileName leaves the bare name unchanged, so the result is the help file
				// inside the add-in's folder, recomputed on each read.
				return Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(ProductHelpFile));
			}
		}

		/// <summary>
		/// Both bool keys are present, so indexing with any flag succeeds.
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes =
			new Dictionary<bool, string>() { {false, "T"}, { true, "R"} };
	}
}
