/*
 * Collects the fixed strings, numbers and lookup tables of the table-merging add-in for Excel:
 * product identity and links, registry key paths, help file locations, trial limits and the
 * user-facing messages. Most members are compile-time constants. A few are properties computed on
 * each read, such as the help paths, which combine the add-in's directory with a file name, and
 * the unsupported-version message. Strings with {0}-style placeholders must go through
 * string.Format with matching arguments, and some hold HTML-like tags that need a display that
 * renders them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AddinExpress.Addins.Common;
using Microsoft.Win32;
namespace AddinExpress.AddIns.XLMergeTables
{
	/// Constants the Merge Tables Wizard for Excel Add-in
	static internal class Consts
	{
		#region constants
		#region Product Constants
        public const bool ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        public const string SupportMailAddress = "support@vendor.example";
        public const string SupportProductNameInternal = "mergetables.net";
        /// <summary>
        /// Takes {0} for the add-in identifier and {1} for its version; the result is a query
        /// string, so both arguments must be URL-safe.
        /// </summary>
        public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
        /// <summary>
        /// Takes the address, subject and body; the subject and body need URI escaping, as
        /// GenerateSupportMail does with Uri.EscapeUriString.
        /// </summary>
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
	    public const string BugReportSupportMail = "bug-report@vendor.example";
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const bool BugReportActivated_Default = false;
        /// <summary>
        /// RegName, RegCode and ActCode are settable static properties rather than constants, so
        /// they start as null and hold whatever is assigned at run time.
        /// </summary>
        public static string RegName { get; set; }
	    public static string RegCode { get; set; }
        public static string ActCode { get; set; }
        /// <summary>
        /// A key path relative to a root key. ProtKeyFullPath spells out the same path under
        /// SOFTWARE, and ProtKeyRootKey supplies the current-user root.
        /// </summary>
        public const string ProtKey = "Add-in Express" + @"\Excel Add-ins Collection";
		public const string ProductKeyPrefix = "EACL2";
		public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
		public const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
		public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
		public const string ProductHostName = " for Microsoft Excel";
		public const string ProductHostNameShort = " for Excel";
		public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Merge Tables Wizard";
        public const string ProductName = "Merge Tables Wizard for Microsoft Excel";
        /// <summary>
        /// Gives "Merge Tables Wizard for Microsoft Excel (IxneNex.com Add-ins Collection)".
        /// </summary>
        public static string ProductNameWithCollectionName { 
            // Concatenates ProductNameShort, a literal host suffix equal to ProductHostName, and
            // ProductCollection_Name wrapped in parentheses with a leading space. The string is
            // rebuilt on every read.
            get 
            {
                    return string.Format("{0}{1}{2}",
                        ProductNameShort, " for Microsoft Excel", " (" + ProductCollection_Name + ")"
                        );
            } 
        }
           
		public const string ProductNameLong = "IxneNex.com Merge Tables Wizard for Microsoft Excel";
		public const string ProductSupportPage = "http://www.vendor.example/support/";
		public const string ProductDir = "Merge Tables Wizard for Excel";
		/// <summary>
		/// Folded at compile time from ProductDir, giving a two-level relative folder path.
		/// </summary>
		public const string ProductDirFull = "Add-in Express" + @"\" + ProductDir;
		public const string ProtKeyFullPath = "SOFTWARE" + @"\Add-in Express\Excel Add-ins Collection";
		public const string ProtLicenseNameValue = "RegistrationName";
        /// <summary>
        /// A read-only property, not a const, so it cannot appear where a compile-time constant is
        /// required, such as another const or an attribute argument.
        /// </summary>
        public static string ProductCollection_Name { get { return "IxneNex.com Add-ins Collection"; } }
        /// <summary>
        /// Backed by the mutable _ProductLicense field, so the default license.rtf name can be
        /// replaced at run time.
        /// </summary>
        public static string ProductLicense { get {return _ProductLicense;} set {_ProductLicense = value;} }
        static string _ProductLicense = @"license.rtf";
		public static string ProductHelpFilePath
		{
            get
            {
                // Path.Combine with a bare file name gives that file directly inside the folder
                // returned by adxUtils.GetAppDirectory; nothing here checks that the file exists.
                return Path.Combine(adxUtils.GetAppDirectory(), productHelpFileName);
            }
        }
        public static string ProductCollectionHelpFilePath
        {
            get
            {
                // Same pattern, using the collection help file name held in
                // productCollectionHelpFileName.
                return Path.Combine(adxUtils.GetAppDirectory(), productCollectionHelpFileName);
            }
        }
		/// <summary>
		/// A relative key path. FormsSubKey starts with a backslash, so OptionsKey + FormsSubKey
		/// gives a path ending in \Options\Forms with no doubled separator.
		/// </summary>
		public const string OptionsKey = "Software\\Add-in Express" + "\\" + ProductDir + "\\Options";
		public const string FormsSubKey = "\\Forms";
		public static string msgNotSupportedVersion
		{
			get
			{
                string notSupportedVersionMessage = string.Empty;
                // Delegates to adxOfficeUtils with the collection name and a fixed version string,
                // and rebuilds the message on each read.
                notSupportedVersionMessage = adxOfficeUtils.GetNotSupportedVersionCollectionMessage(ProductCollection_Name, "12.2.0");
                return notSupportedVersionMessage;
			}
		}
		/// <summary>
		/// The root for the ProtKey path is the current user's hive, so values under it are per
		/// user.
		/// </summary>
		public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;
		/// <summary>
		/// Maps a bool flag to a one-letter suffix; both possible keys are present, so indexing
		/// with any bool succeeds without a key check.
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes =
			new Dictionary<bool, string>() { { false, "T" }, { true, "R" } };

		/// <summary>
		/// Same pattern for the two status labels, looked up by a true/false test.
		/// </summary>
		public static readonly Dictionary<bool, string> UPDATED_STR_STATUS =
			new Dictionary<bool, string>() { { false, "Non-updated" }, { true, "Updated" } };
		
        /// <summary>
        /// productHelpFileName is const, while productCollectionHelpFileName below is a plain
        /// static field that code in this class could reassign.
        /// </summary>
        const string productHelpFileName = "help.chm";
        static string productCollectionHelpFileName = "help_cl.chm";
		#endregion Product Constants
		#region GUI Messages
		#region Errors
		/// <summary>
		/// The suffixes of the two protected-sheet errors name the Excel interface each one's
		/// instructions describe: a menu path here and a ribbon path in the next.
		/// </summary>
		public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Merge Tables Wizard on a protected sheet!\n\n" +
			"To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\n" +
			"You may be prompted for a password.";

		public const string msgErrorProtectedSheet_Excel2007 = "You can not use the Merge Tables Wizard on a protected sheet!\n\n" +
			"To unprotect the sheet go to\n" +
			"Review tab -> Changes group -> Unprotect Sheet button.\n" +
			"You may be prompted for a password.";

		public const string msgErrorWrongSelection = "Merge Tables Wizard cannot process this selection!" +
			"\nSelect a single cell within a data range and try again.";

		public const string msgWarningRangeContainsNOData = "The Merge Tables Wizard cannot process the selected range." + 
			"\nMake sure the selection contains any data and try again.";

		public const string msgWarningRangeContainsPivotTable = "The Merge Tables Wizard can not process the Pivot Table." +
			"\nPlease select any other table.";

        /// <summary>
        /// {0} takes the workbook name. The &lt;br&gt; and anchor tags need a display that renders
        /// HTML-like markup.
        /// </summary>
        public const string msgWarningCantProcessSharedWorkbook = "Merge Tables Wizard can't process \"{0}\" workbook.<br>"
                                                                      + "Please stop sharing the workbook and try again.<br>"
                                                                      +
                                                                      "You can <a href=\"http://www.vendor.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";

		/// <summary>
		/// {0} takes the workbook name. This one uses plain \n line breaks, unlike the markup in
		/// the message above.
		/// </summary>
		public const string msgWarningMultipleSheetsSelected = "Multiple sheets are selected in workbook \"{0}\".\n" +
			"For correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.";
		#endregion Errors
        #region ActionsPane
        //Trial pane
		public const int TRIAL_MIN_DAYS_LEFT = 1;
		/// <summary>
		/// Trial thresholds are counted in days. The warning and nag-screen thresholds share the
		/// value 5, and the maximum trial length is 30.
		/// </summary>
		public const int TRIAL_WARNING_DAYS_LEFT = 5;
		public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
        public const int TRIAL_MAX_DAYS = 30;
		/// <summary>
		/// {0} takes the number of remaining trial days.
		/// </summary>
		public const string msgTrialInfo = "Fully functional trial version: {0} days left";

        public const string msgTrialExpired = "Your trial period has expired.";

        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";
        
        public const string DEBUG_WINDOW_CAPTION = "";

        public const string msgSearching = "Processing...";
        public const string msgSearchingFinished = "Ready";
        /// <summary>
        /// {0} takes a column count.
        /// </summary>
        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";
        public const string CaptionStartSearching = "To start searching and processing, click \"Finish\".";
        public const string CaptionInterruptSearching = "To stop searching, click \"Stop\".";
        public const string CaptionProcessingHeader = "Processing...";
        public const string WIZARD_BUTTON_TOOLTIP = "Merge Tables Wizard for Microsoft Excel";
        #endregion ActionsPane
        /// <summary>
        /// The two-row rule in this prompt matches the one repeated in msgWarningRangeIsNotValid,
        /// so edits should keep both in step.
        /// </summary>
        public const string msgPromptDialogSelectFirstRange = "Select the Master Table.\n"
            + "It should contain one block of contiguous cells and at least two rows.";

        public const string msgPromptDialogSelectSecondRange = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";

        public const string msgWarningReferenceIsNotValid = "Range reference is not valid!";
        public const string msgWarningRangeIsNotValid = "The Master Table is not valid!\nIt must contain one block of contiguous cells and at least two data rows.";
        public const string msgWarningSecondRangeIsNotValid = "The Lookup Table is not valid!\nIt must contain one block of contiguous cells.";
        public const string msgWarningSecondRangeIsFiltered 
            = "For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered."
                + "\nPlease reset your filter and try again.";
        public const string msgWarningRangesIntersected = "Master and Lookup tables must not overlap!";
		public const string msgWarningFirstRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Master Table\" " +
			"has an outline or subtotals.\n" +
			"Please clear the outline or remove the subtotals and run the wizard again.";

		public const string msgWarningSecondRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" " +
			"has an outline or subtotals.\n" +
			"Please clear the outline or remove the subtotals and run the wizard again.";

		/// <summary>
		/// The Master and Lookup variants of each warning differ only in the quoted table name;
		/// keep the pairs in step when editing.
		/// </summary>
		public const string msgWarningFirstRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Master Table\" " +
			"contains merged cells.\n" +
			"Please unmerge cells and run the wizard again.";

		public const string msgWarningSecondRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" " +
			"contains merged cells.\n" +
			"Please unmerge cells and run the wizard again.";

        public const string msgWarningSecondRangeDataMayBeShifted = "Some cells in the Lookup Table may be shifted after merging.\n" +
            "Please move the Lookup Table to another worksheet or workbook and run the add-in again.";
		/// <summary>
		/// Ends with a yes/no question, so it fits a dialog that offers Yes and No buttons.
		/// </summary>
		public const string msgWariningNonEmtyCellsAfterMasterTable = "The Merge Tables Wizard has found non-empty cell(s) on the "
			+ "Master Table worksheet, but outside of your master table." + "\n"
			+ "Some cells may be shifted after merging." + "\n" + "\n"
			+ "Would you like to continue?";
		public const string msgProcessingCancelledByUser = "Processing has been cancelled by user";
		public const string msgWarningRange1NoColumnsSelected = "Please select at least one column for comparison.";
		public const string msgWarningRange1FillColumnName = "You must select a column to match from the Lookup Table.";
		public const string msgWarningRange2NoColumnsSelected = "You must select at least one column from the Lookup Table.";
		public const string msgWarningRange2FillColumnName = "You must select a column name from the Master Table for each \"Update values in\" action.";
		public const string msgNoMatchedRowsFound = "No matching rows were found.";
		public const string msgNoMatchedRowsFound_Ending = "If you are sure your tables have matching rows, click on the Help button for assistance.";
		/// <summary>
		/// {0} takes the matched-row count and {1} the total; for example, 12 and 40 give "12 of 40
		/// matching rows were found."
		/// </summary>
		public const string msgMatchedRowsFound = "{0} of {1} matching rows were found.";
		public const string msgMatchedRowsFound_ColumnsUpdated = "{0} columns were updated.";
		public const string msgMatchedRowsFound_ColumnsInserted = "{0} columns were inserted.";
		public const string msgMatchedRowsFound_Ending = "If you are sure your tables have more matching rows, click on the Help button for assistance.";
		public const string msgNewRowsAdded = "{0} new rows were added.";

		public const string UPDATED_STR_NEWROW = "New row";
		public const string UPDATED_COLUMN_NAME = "MTW Status";
 
        /// <summary>
        /// Action captions. msgWarningRange2FillColumnName quotes the ACT_UPDATEVALUES text
        /// verbatim, so renaming that caption means editing the message too.
        /// </summary>
        public const string ACT_ADDTOTHEEND = "Add to the end";
		public const string ACT_UPDATEVALUES = "Update values in";
		public const string ACT_MATCHWITH = "Match with";

		/// <summary>
		/// {0} takes the sheet name.
		/// </summary>
		public const string msgErrorCannotInsertColumns = "Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" " +
			"that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).";

		public const string MessageBoxWarningTitle = "Merge Tables Wizard can not process your data.";
		
		/// <summary>
		/// The 254-character limit exists only in this text; no constant here holds it.
		/// </summary>
		public const string msgWarningTooManyKeyColumns = "The total number of characters in one or more cells of the matching columns"
			+ "\nexceeds the maximum limit of 254.";
        public const string msgWarningSelectValidRange = "Please select the valid range.";
        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";

		public const string urlTrimSpacesAddIn = "http://www.vendor.example/excel-trim-spaces/";

		/// <summary>
		/// Limits on matching columns for each Excel generation. Each ignore-extra-spaces limit is
		/// half the plain one: 80 to 40 and 400 to 200.
		/// </summary>
		public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
		public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
		public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
		public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;

		public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";
		/// <summary>
		/// {0} takes the selected count, {1} the allowed limit and {2} how many to uncheck. The
		/// bold and font tags need a markup-rendering display.
		/// </summary>
		public const string msgTooManykeyColumnsWarning = "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, "
			+ "while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>."
            + "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";
		/// <summary>
		/// urlTrimSpacesAddIn is folded into the anchor at compile time, so the link follows that
		/// constant; {0} takes the column limit when extra-space handling is off.
		/// </summary>
		public const string msgTooManykeyColumnsIgnoreSpacesWarning = "You can also turn off \"ignore extra spaces\", then the add-in will be able "
			+ "to process <b><font color=clHighlight>{0}</font></b> columns.<br>To get rid of excess spaces in your table, you can run "
            + "<a href=\"" + urlTrimSpacesAddIn + "\">our free \"Trim Spaces\" add-in</a> before using Merge Tables Wizard.";
		/// <summary>
		/// {0} takes the sheet name and {1} a menu path, such as one of the three version-specific
		/// paths that follow.
		/// </summary>
		public const string msgWorksheetOptionTransitionExpEval = "The Merge Tables Wizard can not process data on the sheet \"{0}\" where "
			+ "option \"Transition formula evaluation\" is selected." + "\n" + "\n"
			+ "Click \"Yes\" if you want the add-in to clear this option automatically." + "\n"
			+ "Or, click \"No\", close the add-in's window, go to \"{1}\"" + "\n"
			+ "and clear \"Transition Formula Evaluation\" check box.";

		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";
		/// <summary>
		/// A static field rather than a const, so it can be reassigned; its leading spaces and \n
		/// breaks shape the message box layout.
		/// </summary>
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@vendor.example";

        /// <summary>
        /// A single tab character.
        /// </summary>
        public const string KEYCOLUMN_SEPARATOR = "\t";
		
		/// <summary>
		/// Excel ColorIndex values index the workbook's colour palette, so the colour actually
		/// shown follows that palette.
		/// </summary>
		public const int CI_RED = 3;
		public const int CI_SKYBLUE = 37;

		#endregion GUI Messages
		#endregion constants
	}
}
