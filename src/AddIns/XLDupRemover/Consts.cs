/*
 * Holds the fixed strings, numbers and lookup tables of the duplicate-removal add-in: product
 * names, registry key paths, web and mail format strings, user messages and wizard captions. Most
 * members are compile-time constants, and some are built from others by concatenation. A few
 * properties compute their value on each read from a helper or the application directory.
 * Registration data sits in three static settable properties shared across the process. Several
 * dictionaries map engine enum values (actions, search types, copy options) to display text. Many
 * messages are composite format strings whose placeholders are filled with String.Format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AddinExpress.AddIns.XLDupRemover
{
    internal static class Consts
    {
        /// <summary>
        /// The split-names add-in uses the identical string, so both point at one registry
        /// location; ProtKeyFullPath repeats this path below SOFTWARE.
        /// </summary>
        public const string ProtKey = "Add-in Express\\Excel Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";
        public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
        /// <summary>
        /// Starts with a space so it can be appended straight to a name, as ProductName does;
        /// ProductHostNameShort follows the same rule.
        /// </summary>
        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";
        public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Duplicate Remover";
        /// <summary>
        /// Evaluates to "Duplicate Remover for Microsoft Excel". ProductNameLong then prefixes
        /// "IxneNex.com ".
        /// </summary>
        public const string ProductName = ProductNameShort + ProductHostName;
        public const string ProductNameLong = ProductNameIxnenexPrefix + " " + ProductName;
        public const string ProductSupportPage = "http://www.vendor.example/support/";
        public const string ProductDir = "Duplicate Remover for Excel";
        /// <summary>
        /// Relative folder path: a fixed parent folder and ProductDir joined by a single backslash.
        /// </summary>
        public const string ProductDirFull = "Add-in Express" + "\\" + ProductDir;
        /// <summary>
        /// Same path as ProtKey with a SOFTWARE prefix; together with ProtKeyRootKey it points into
        /// the current user's hive.
        /// </summary>
        public const string ProtKeyFullPath = "SOFTWARE\\Add-in Express\\Excel Add-ins Collection";
        public const string ProtLicenseNameValue = "RegistrationName";
        /// <summary>
        /// Folded at compile time from ProductDir, so renaming the product folder also moves the
        /// options key. FormsSubKey begins with a backslash, so OptionsKey + FormsSubKey gives the
        /// Options\Forms subkey.
        /// </summary>
        public const string OptionsKey = "Software\\Add-in Express\\" + ProductDir + "\\Options";
        public const string FormsSubKey = @"\Forms";
        public const Boolean ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        public const string SupportMailAddress = "support@vendor.example";
        public const string SupportProductNameInternal = "duplicateremover.net";
        /// <summary>
        /// Composite format string: {0} takes the add-in identifier and {1} the version, both
        /// inserted as given with no URL encoding.
        /// </summary>
        public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
        /// <summary>
        /// Mail link format with {0} for the address, {1} for the subject and {2} for the body.
        /// String.Format does not escape anything, so subject and body text containing spaces,
        /// ampersands or line breaks must be encoded before formatting.
        /// </summary>
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        /// <summary>
        /// Registration name, code and activation code live in static auto-properties, so one value
        /// is shared by all code in the process; each is null until something assigns it.
        /// </summary>
        public static string RegName
        {
            get;
            set;
        }
        public static string RegCode
        {
            get;
            set;
        }
        public static string ActCode
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt on every read from ProductName and ProductCollection_Name: the product name
        /// followed by the collection name in parentheses.
        /// </summary>
        public static string ProductNameWithCollectionName
        {
            get
            {
                return ProductName + " (" + ProductCollection_Name + ")";
            }
        }

        /// <summary>
        /// A get-only property rather than a const, so it cannot appear in the const expressions
        /// above; it returns the same literal on each read.
        /// </summary>
        public static string ProductCollection_Name
        {
            get
            {
                return "IxneNex.com Add-ins Collection";
            }
        }

        /// <summary>
        /// HKEY_CURRENT_USER, so registration values are stored per Windows user rather than per
        /// machine.
        /// </summary>
        public static readonly Microsoft.Win32.RegistryKey ProtKeyRootKey = Microsoft.Win32.Registry.CurrentUser;
        /// <summary>
        /// Maps a boolean state to a one-letter suffix. Both possible keys are present, so the
        /// indexer never throws for this map.
        /// </summary>
        public static readonly Dictionary<Boolean, String> RegSuffixes = new Dictionary<Boolean, String> { { false, "T" }, { true, "R" } };

        /// <summary>
        /// Default license file name, given as a relative name. Unlike the help files it is not
        /// combined with the application directory, and the public setter lets other code replace
        /// it for the whole process.
        /// </summary>
        private static string _ProductLicense = "license.rtf";
        public static string ProductLicense
        {
            get
            {
                return _ProductLicense;
            }
            set { _ProductLicense = value; }
        }

        private const string productHelpFileName = "help.chm";
        /// <summary>
        /// Recomputed on every read by joining the directory returned by adxUtils.GetAppDirectory
        /// with help.chm, so it follows whatever directory that helper reports.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get
            {
                return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), productHelpFileName);
            }
        }

        /// <summary>
        /// Static but neither const nor readonly; nothing here changes it.
        /// ProductCollectionHelpFilePath resolves it against the same application directory as the
        /// product help file.
        /// </summary>
        private static string productCollectionHelpFileName = "help_cl.chm";
        public static string ProductCollectionHelpFilePath
        {
            get
            {
                return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), productCollectionHelpFileName);
            }
        }

        /// <summary>
        /// Built on each read by a shared helper from the collection name and a fixed version
        /// string.
        /// </summary>
        public static string msgNotSupportedVersion
        {
            get
            {
                String sError = String.Empty;
                sError = AddinExpress.Addins.Common.adxOfficeUtils.GetNotSupportedVersionCollectionMessage(ProductCollection_Name, "12.2.0");
                return sError;
            }
        }
        /// <summary>
        /// A static field rather than a const because the text is joined at type initialization. It
        /// embeds SupportMailAddress and uses leading spaces and newlines to lay out plain text.
        /// </summary>
        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n" +
                "   Please close Excel and try to reinstall the add-in. \n\n" +
                "   If this does not help, please contact us at: " + SupportMailAddress;

        //Features
        public const Boolean BugReportActivated_Default = false;
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const string BugReportSupportMail = "bug-report@vendor.example";

        /// <summary>
        /// {0} takes the sheet name and {1} a menu path. The three MenuPath constants below give
        /// that path for different Excel user interfaces.
        /// </summary>
        public const string msgWorksheetOptionTransitionExpEval = "The Duplicate Remover can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";

        /// <summary>
        /// The two variants differ only in where the unprotect command sits: the classic Excel menu
        /// or the ribbon.
        /// </summary>
        public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.";
        public const string msgErrorProtectedSheet_Excel2007 = "You can not use the Duplicate Remover on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password.";
        public const string msgErrorWrongSelection = "Duplicate Remover cannot process this selection!\nSelect a single cell within a data range and try again.";

        public const string msgWarningRangeContainsNOData = "The Duplicate Remover cannot process the selected range.\nMake sure the selection contains any data and try again.";
        public const string msgWarningRangeContainsMergedCells = "You cannot use the Duplicate Remover when the table contains merged cells.\nPlease unmerge cells and try again.";
        public const string msgWarningTable1ContainsMergedCells = "You cannot use the Duplicate Remover when the \"Table 1\" contains merged cells.\nPlease unmerge cells and run the wizard again.";
        public const string msgWarningRangeHasOutline = "You cannot use the Duplicate Remover when the table has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
        public const string msgWarningTable1HasOutline = "You cannot use the Duplicate Remover when the \"Table 1\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
        public const string msgWarningTable2HasOutline = "You cannot use the Duplicate Remover when the \"Table 2\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";

        /// <summary>
        /// {0} takes the workbook name.
        /// </summary>
        public const string msgWarningMultipleSheetsSelected = "Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Duplicate Remover please ungroup sheets and run the add-in again.";
        public const string msgWarningSelectValidRange = "Please select the valid range.";

        public const string msgPromptDialogSelectSearchRange = "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";
        public const string msgPromptDialogSelectCopyDestRange = "Select a cell to copy the resulting range.";
        public const string msgPromptDialogSelectFirstRange = "Select Table 1.\nIt should contain one block of contiguous cells and at least two rows.";
        public const string msgPromptDialogSelectSecondRange = "Select Table 2 to compare it with Table 1.\nIt should contain one block of contiguous cells.\nIt must not overlap Table 1.";

        public const string msgWarningFillSecondKeyColumnName = "You must select a value for \"Table 2 columns\" field.";
        public const string msgWarningNoKeyColumnsSelect = "You must select at least one column for comparison.";
        public const string msgWarningRangeIsNotValid = "Range for search is not valid!\nIt must contain one block of contiguous cells and at least two data rows.";
        public const string msgWarningRangeIsFiltered = "For correct work of the Duplicate Remover, your Table should be unfiltered.\nPlease reset your filter and try again.";
        public const string msgWarningSecondRangeIsNotValid = "Table 2 is not valid!\nIt must contain one block of contiguous cells.";
        public const string msgWarningSecondRangeIsFiltered = "For correct work of the Duplicate Remover, Table 2 should be unfiltered.\nPlease reset your filter and try again.";
        public const string msgWarningCopyDestRangeIsNotValid = "Selected range for copying data is not valid.\nPlease select at least one cell.";
        /// <summary>
        /// {0} takes the sheet name; the unprotect path in the text is the menu-based one.
        /// </summary>
        public const string msgWarningCopyDestProtectedSheet = "The Duplicate Remover can not copy or move data to the protected sheet \"{0}\" !\nPlease unprotect the sheet (go to Tools -> Protection -> Unprotect Sheet) and run the add-in again.";
        public const string msgWarningRangesIntersected = "Table 1 and Table 2 must not overlap!";
        public const string msgWarningCopyAndSourceIntersected = "Selected range for copying data is not valid.\nCopy range cannot overlap your Table.";
        public const string msgWarningCopyAndFirstRangeCTRIntersected = "Selected range for copying data is not valid.\nCopy range cannot overlap Table 1.";
        public const string msgWarningCopyAndSecondRangeCTRIntersected = "Selected range for copying data is not valid.\nCopy range cannot overlap Table 2.";
        /// <summary>
        /// {0} and {1} take the row and column counts the result needs.
        /// </summary>
        public const string msgWarningCopyDestRangeHasInvalidSize = "Selected range for copying data is not valid.\nIt must allow inserting at least {0} rows and {1} columns";
        public const string msgWarningBeforeColorAction = "Your current background colors will be lost.\nIf you want to preserve current background colors,\nchoose the \"Select\" action and then color the selected rows manually.";
        public const string msgWarningBeforeDeleteAction = "You will not be able to restore the deleted rows.\nTo be able to undo the action, choose the \"Select\" action\nand then delete the selected rows manually.";
        public const string msgWarningBeforeMoveAction = "You will not be able to restore the moved rows.\nTo be able to undo the action, choose the \"Select\" action\nand then copy and delete the selected rows manually.";

        public const string msgWarningBeforeCopyToExistingWorksheet = "Your data that are currently in the selected cell\nand in the cells to the right and below of the selected cell may be lost.";

        public const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;
        public const string msgWarningQueryTableInRange = "Your worksheet contains a Query Table.\nFor correct work with Query Table data please update your Microsoft Excel.\nSelect Help -> Check for Updates from the Excel menu.";

        public const string urlTrimSpacesAddIn = "http://www.vendor.example/excel-trim-spaces/";
        /// <summary>
        /// Key-column limits per Excel generation. In both generations, ignoring extra spaces
        /// halves the limit: 80 becomes 40 and 400 becomes 200.
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;
        public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";
        /// <summary>
        /// Uses bold, font and line-break tags plus the clHighlight color name, so it only reads
        /// correctly in a control that renders such markup. {0} is the selected count, {1} the
        /// limit and {2} the number of columns to uncheck, for example 90, 80 and 10.
        /// </summary>
        public const string msgTooManykeyColumnsWarning = "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Duplicate Remover can process only <b><font color=clHighlight>{1}</font></b>.<br>" +
            "Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";
        /// <summary>
        /// {0} takes the larger limit that applies when extra-space handling is off.
        /// </summary>
        public const string msgTooManykeyColumnsIgnoreSpacesWarning = "You can also turn off \"ignore extra spaces\", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns.<br>" +
            "To get rid of excess spaces in your table, you can run <a href=\"http://www.vendor.example/excel-trim-spaces/\">our free \"Trim Spaces\" add-in</a> before using Duplicate Remover.";

        /// <summary>
        /// {0} takes the workbook name. Lines are separated by break tags rather than newlines, for
        /// the same markup-rendering display.
        /// </summary>
        public const string msgWarningCantProcessSharedWorkbook = "Duplicate Remover can't process \"{0}\" workbook.<br>" +
            "Please stop sharing the workbook and try again.<br>" +
            "You can <a href=\"http://www.vendor.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";

        /// <summary>
        /// Trial thresholds, each a count of days.
        /// </summary>
        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int TRIAL_WARNING_DAYS_LEFT = 5;
        public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
        public const int TRIAL_MAX_DAYS = 30;
        /// <summary>
        /// {0} takes the number of days left.
        /// </summary>
        public const string msgTrialInfo = "Fully functional trial version: {0} days left";
        public const string msgTrialExpired = "Your trial period has expired.";
        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

        public const string DEBUG_WINDOW_CAPTION = "";

        public const string msgErrorMoveUniques = "Move action is not supported for Uniques!";
        public const string msgErrorDeleteUniques = "Delete action is not supported for Uniques!";
        public const string msgSearchingFinished = "Ready";

        /// <summary>
        /// Status-bar text per action, with {0} for the search-type name. The status-column entry
        /// has no placeholder, so formatting leaves it unchanged. An action missing from this map
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.ProcessAction, string> EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGES = new Dictionary<DuplicateRemover.Engine.ProcessAction, string>() {
            { DuplicateRemover.Engine.ProcessAction.daSelect, "Selecting {0} values" },
            { DuplicateRemover.Engine.ProcessAction.daColor, "Coloring {0} values" },
            { DuplicateRemover.Engine.ProcessAction.daCopy, "Copying {0} values" },
            { DuplicateRemover.Engine.ProcessAction.daDelete, "Deleting {0} values" },
            { DuplicateRemover.Engine.ProcessAction.daMove, "Moving {0} values" },
            { DuplicateRemover.Engine.ProcessAction.daAddStatusColumn, "Adding a status column" }};

        /// <summary>
        /// Final-page summary per action: {0} is the search-type name, {1} the source range inside
        /// brackets and {2} the destination, which only copy and move use.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.ProcessAction, string> ACTION_FINALPAGE_MESSAGES = new Dictionary<DuplicateRemover.Engine.ProcessAction, string>() {
                {DuplicateRemover.Engine.ProcessAction.daSelect, "Select {0} values from [{1}]"},
                {DuplicateRemover.Engine.ProcessAction.daColor, "Color {0} values from [{1}]"},
                {DuplicateRemover.Engine.ProcessAction.daCopy, "Copy {0} values from [{1}] to {2}"},
                {DuplicateRemover.Engine.ProcessAction.daDelete, "Delete {0} values from [{1}]"},
                {DuplicateRemover.Engine.ProcessAction.daMove, "Move {0} values from [{1}] to {2}"},
                {DuplicateRemover.Engine.ProcessAction.daAddStatusColumn, "Adding a status column"}};

        //main dialog result
        public const string msgNoRowsFoundSSR = "No {0} values have been found.";
        /// <summary>
        /// {0} takes a search-type name, for example "unique".
        /// </summary>
        public const string msgNoRowsFoundCTR = "No {0} values have been found.";
        /// <summary>
        /// {0} is the count, {1} a name from DataTypeNameSSR or DataTypeNameCTR, and {2} a word
        /// from ACTION_RESULT_NAMES. For example, 12, "duplicate" and "deleted" give "12 duplicate
        /// values have been found and deleted."
        /// </summary>
        public const string msgRowsFoundSSR = "{0} {1} values have been found and {2}.";
        public const string msgRowsFoundCTR = "{0} {1} values have been found and {2}.";
        /// <summary>
        /// {0} is the count and {1} the search-type name; the text steers the user to actions other
        /// than Select.
        /// </summary>
        public const string msgWarningResultRangeTooComplexToSelect = "The Duplicate Remover has found {0} {1} values\nbut the resulting range is too complex to be selected.\n\nPlease start the Wizard again and select\none of the actions: \"Color\", \"Copy\", \"Move\" or \"Delete\".";

        /// <summary>
        /// Lower-case names for embedding in sentences such as msgRowsFoundSSR.
        /// StatusColumnMarkersSSR holds capitalized forms of the same four search types.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.FindDataTypeSSR, string> DataTypeNameSSR = new Dictionary<DuplicateRemover.Engine.FindDataTypeSSR, string>(){
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsDuplicates, "duplicate"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsUniquesAnd1stOne, "unique and 1st occurrence"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsDuplicatesAnd1stOne, "duplicate and 1st occurrence"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsUniques, "unique"}};
        /// <summary>
        /// Only two result types exist when comparing two tables, so this map and
        /// StatusColumnMarkersCTR have two entries each.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.FindDataTypeCTR, string> DataTypeNameCTR = new Dictionary<DuplicateRemover.Engine.FindDataTypeCTR, string>(){
            {DuplicateRemover.Engine.FindDataTypeCTR.fdCTRDuplicates, "duplicate"}, 
            {DuplicateRemover.Engine.FindDataTypeCTR.fdCTRUniques, "unique"}};

        /// <summary>
        /// Capitalized labels, one per single-table search type. The combined types read "or" here
        /// where DataTypeNameSSR reads "and".
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.FindDataTypeSSR, string> StatusColumnMarkersSSR = new Dictionary<DuplicateRemover.Engine.FindDataTypeSSR, string>(){
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsDuplicates, "Duplicate"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsUniquesAnd1stOne, "Unique or 1st occurrence"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsDuplicatesAnd1stOne, "Duplicate or 1st occurrence"}, 
            {DuplicateRemover.Engine.FindDataTypeSSR.fdsUniques, "Unique"}};

        public readonly static Dictionary<DuplicateRemover.Engine.FindDataTypeCTR, string> StatusColumnMarkersCTR = new Dictionary<DuplicateRemover.Engine.FindDataTypeCTR, string>(){
            {DuplicateRemover.Engine.FindDataTypeCTR.fdCTRDuplicates, "Duplicate"}, 
            {DuplicateRemover.Engine.FindDataTypeCTR.fdCTRUniques, "Unique"}};

        /// <summary>
        /// Short destination labels; COPYOPTIONS_RESULT_NAMES gives the same three options with
        /// articles for use inside a sentence.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.CopyOption, string> COPYOPTIONS_LABELS = new Dictionary<DuplicateRemover.Engine.CopyOption, string>(){
            {DuplicateRemover.Engine.CopyOption.coNewWorksheet, "new worksheet"}, 
            {DuplicateRemover.Engine.CopyOption.coNewWorkbook, "new workbook"}, 
            {DuplicateRemover.Engine.CopyOption.coExistingWorksheet, ""}};

        /// <summary>
        /// Past participles that complete msgRowsFoundSSR and msgRowsFoundCTR through their {2}
        /// placeholder.
        /// </summary>
        public readonly static Dictionary<DuplicateRemover.Engine.ProcessAction, string> ACTION_RESULT_NAMES = new Dictionary<DuplicateRemover.Engine.ProcessAction, string>(){
            { DuplicateRemover.Engine.ProcessAction.daSelect, "selected"}, 
            { DuplicateRemover.Engine.ProcessAction.daColor, "colored"}, 
            { DuplicateRemover.Engine.ProcessAction.daCopy, "copied"}, 
            { DuplicateRemover.Engine.ProcessAction.daDelete, "deleted"},
            { DuplicateRemover.Engine.ProcessAction.daMove, "moved"},
            { DuplicateRemover.Engine.ProcessAction.daAddStatusColumn, "marked in a status column"}};

        public readonly static Dictionary<DuplicateRemover.Engine.CopyOption, string> COPYOPTIONS_RESULT_NAMES = new Dictionary<DuplicateRemover.Engine.CopyOption, string>(){
            {DuplicateRemover.Engine.CopyOption.coNewWorksheet, "a new worksheet"}, 
            {DuplicateRemover.Engine.CopyOption.coNewWorkbook, "a new workbook"}, 
            {DuplicateRemover.Engine.CopyOption.coExistingWorksheet, "an existing worksheet"}};

        /// <summary>
        /// {0} takes the sheet name; the two parts are joined at compile time.
        /// </summary>
        public const string msgErrorCannotInsertColumns = "Duplicate Remover has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\n" +
            "Please press Ctrl + End to locate such data and delete the cell(s).";
        
        //Wizard prompt captions
        public const string CaptionSelectDataRangeSSR = "Select your Table:";
        public const string CaptionSelectDataRangeCTR = "Select Table 1 (your First Table):";
        /// <summary>
        /// Move and Copy variants of the copy-options caption.
        /// </summary>
        public const string CaptionCopyOptions_Move = "Move values to:";
        public const string CaptionCopyOptions_Copy = "Copy values to:";
        public const string CaptionStartSearching = "To start searching and processing, click \"Finish\".";
        public const string CaptionInterruptSearching = "To stop searching, click \"Stop\".";
        public const string CaptionProcessingHeader = "Processing...";

        public const int CI_RED = 3;
        public const int CI_SKYBLUE = 37;

        public const string WIZARD_BUTTON_TOOLTIP = "Advanced search in a single table, compare two tables";
        public const string QUICK_REMOVER_TOOLTIP = "Quick search for Duplicates in a single table";

        /// <summary>
        /// Column indexes of the key-columns table. The single-table and two-table layouts give
        /// indexes 1 and 2 different meanings, so the SSR and CTR constants are not
        /// interchangeable.
        /// </summary>
        public const int TBL_KeyColumnsSSR_COL_COLUMNNAME = 1;
        public const int TBL_KeyColumnsSSR_COL_ROW1CONTENT = 2;

        public const int TBL_KeyColumnsCTR_COL_ROW1CONTENT = 1;
        public const int TBL_KeyColumnsCTR_COL_SECONDRANGE_COLUMNNAME = 2;

        public const string STATUS_COLUMN_HEADER_CAPTION = "Duplicate Remover marks";

        public const string KEYCOLUMN_SEPARATOR = "\t";
        /// <summary>
        /// {0} takes the total number of columns.
        /// </summary>
        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";

        /// <summary>
        /// Application.InputBox returns a variant whose type depends on the requested input; this
        /// message covers a result of the wrong type.
        /// </summary>
        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";
    }

}
