/*
 * Holds the shared constant text for the add-in: registry key parts, product identity strings,
 * help and license file names, support mail format, and the progress, warning and trial messages
 * shown to the user. Most members are const, so their values are compiled into every caller. The
 * static fields and the HelpFilename property are evaluated at run time instead.
 */
using System;
using System.Windows.Forms;
using AddinExpress;
using AddinExpress.XL;
namespace AddinExpress.AddIns.FindAndReplace
{
	public static class Consts
	{
		public const Boolean ProductCollection_State = true;
		public const String ProductCollection_StateSuffixName = "C";
		/// <summary>
		/// Maps a Boolean to a one-letter suffix: false gives "T" and true gives "R", so looking up
		/// ProductCollection_State (true) yields "R".
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<Boolean, String> RegSuffixes = new System.Collections.Generic.Dictionary<Boolean, String>()
		{
			{ false, "T" },
			{ true, "R" }
		};

		public const String ProductCollection_Name = "IxneNex.com Add-ins Collection";
		public const String ProtKey = @"Add-in Express\Excel Add-ins Collection";
		public const String ProductKeyPrefix = "EACL2";
		public const String ProductUnInstall = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
		public const String ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
		public const String ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
		public const String CompanyNameProduct = "IxneNex.com ";
		public const String msgErrorProtectedSheet = "";

		public const String CompanyName = "Add-in Express";
		public const String ProductName = "Advanced Find and Replace for Microsoft Excel";
		public const String ProductNameShort = "Advanced Find and Replace for Excel";
		public const String ProductMajorVersion = "4";
		public const String ProductMinorVersion = "5";
		public const String ProductBuild = "0.150";
		/// <summary>
		/// Being built only from constants, this is itself a compile-time constant. The build part
		/// already contains a dot, so the joined string has four dot-separated parts.
		/// </summary>
		public const String ProductVersion = ProductMajorVersion + "." + ProductMinorVersion + "." + ProductBuild;

		public const String SupportMailAddress = "support@vendor.example";
		/// <summary>
		/// Needs three format arguments: address, subject and body. String.Format inserts them
		/// unchanged and does no URI escaping.
		/// </summary>
		public const String SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

		public const String ProductLicense = "license.rtf";
		public const String ProductHelpFile = @"help.chm";
		public const String ProductCollectionHelpFile = @"help_cl.chm";

		public static String HelpFilename
		{
			// Combines the running application's directory with only the file-name part of
			// ProductHelpFile, so any folder in that constant is dropped. The path is recomputed
			// on every read.
			get { return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), System.IO.Path.GetFileName(ProductHelpFile)); }
		}

		/// <summary>
		/// Unlike the const messages, this field and msgAdxThreadError are static and not readonly,
		/// so they can be reassigned at run time.
		/// </summary>
		internal static String txtProcessForm = "Advanced Find and Replace progress";
		public const String msgWarningSelectValidRange = "Please select the valid range.";

		internal static String msgAdxThreadError =
			   "   The add-in cannot load one of its dlls. \n" +
			   "   Please close Excel and try to reinstall the add-in. \n" +
			   "\n" +
			   "   If this does not help, please contact us at: support@vendor.example";
		public const String msgNonActivated = " - NonActivated";
		public const String msgExpired = "trial expired.";
		public const String msgLastDay = "Today is the last day!";
		/// <summary>
		/// Needs one format argument, the number of days, which is inserted after "You have".
		/// </summary>
		public const String msgHaveDays = "You have {0} day(s) left.";
		/// <summary>
		/// Needs one format argument, which is inserted after "version of".
		/// </summary>
		public const String msgEvaluation = "This is the evaluation version of {0}.";

		public const String msgInstall =
			   "To uninstall the add-in:";
		public const String msgSearchAll = "Searching...";
		public const String msgSearchValues = "Searching in values...";
		public const String msgSearchFormulas = "Searching in formulas...";
		public const String msgSearchComments = "Searching in comments...";
		public const String msgSearchHyperlinks = "Searching in hyperlinks...";
		public const String msgSearchInSelection = "Searching in the highlighted range...";
		public const String msgSearchInResults = "Searching in the results...";		
		public const String msgReplaceAll = "Replacing all...";
		public const String msgReplaceSelected = "Replacing the highlighted items...";
		public const String msgBuildResultsTree = "Filling in the results tree...";
		public const String msgResultsExportAll = "Exporting the results...";
		public const String msgResultsExportSelected = "Exporting the highlighted results...";
		public const String msgResultsSelectAll = "Selecting the results...";
		public const String msgResultsSelectSelected = "Selecting the highlighted results...";
		public const String msgResultsSelectRowsAll = "Selecting the rows with the results...";
		public const String msgResultsSelectRowsSelected = "Selecting the highlighted rows with the results...";
		public const String msgResultsSelectColumnsSelected = "Selecting the highlighted colunms with the results...";
		public const String msgResultsSelectColumnsAll = "Selecting the colunms with the results...";
		public const String msgNotFound = " The add-in cannot find the data you're searching for.";
		/// <summary>
		/// Needs one format argument, the number of days left.
		/// </summary>
		public const String trialVersionMessage = "Fully functional trial version: {0} days left";
		/// <summary>
		/// Needs two format arguments, one on each side of the word "version".
		/// </summary>
		public const String msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\r" +
		   "Please go to vendor.example website to check for updates or email to support@vendor.example.";

		/// <summary>
		/// Needs one format argument, which is placed after "version".
		/// </summary>
		public const String msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\r" +
		   "Please go to vendor.example website to check for updates or email to support@vendor.example.";
	}
}
