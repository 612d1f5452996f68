/*
 * Collects the add-in's fixed values in one static class: registry paths and value names, product
 * and file names, message templates with {n} placeholders for composite formatting, trial and
 * key-column limits, support addresses and the list of value delimiters. Most members are
 * compile-time constants, several built by concatenating other constants. The help-file paths,
 * ProductNameWithCollectionName and msgNotSupportedVersion are computed on each read. RegName,
 * RegCode, ActCode, ProductLicense and msgAdxThreadError are mutable static state shared across
 * the process. The static constructor exposes the delimiter array as a read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AddinExpress.AddIns.XLCombineRows.Classes;
using System.IO;

using AddinExpress.Addins.Common;
using Microsoft.Win32;


namespace AddinExpress.AddIns.XLCombineRows
{
    internal static class Consts
    {
        // keys
        public const string ProtKey = "Add-in Express\\Excel Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";
        // products
        public const string ProductBuyPage = "http://www.addin-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.addin-vendor.example/excel-addins-collection/index.php";
        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";
        public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Combine Rows Wizard";
        /// <summary>
        /// Evaluated at compile time to "Combine Rows Wizard for Microsoft Excel"; the leading
        /// space in ProductHostName supplies the gap between the two parts.
        /// </summary>
        public const string ProductName = Consts.ProductNameShort + Consts.ProductHostName;
        /// <summary>
        /// There is no separator between the prefix and the name, so the result is
        /// "IxneNex.comCombine Rows Wizard for Microsoft Excel".
        /// </summary>
        public const string ProductNameLong = Consts.ProductNameIxnenexPrefix + Consts.ProductName;
        public const string ProductSupportPage = "http://www.addin-vendor.example/support/";

        // file locations
        public const string ProductDir = Consts.ProductName;

        /// <summary>
        /// Yields Add-in Express\Combine Rows Wizard for Microsoft Excel, because ProductDir is the
        /// same text as ProductName.
        /// </summary>
        public const string ProductDirFull = "Add-in Express\\" + Consts.ProductDir;

        /// <summary>
        /// Registry key names are case-insensitive, so this "SOFTWARE\" path and the "Software\" +
        /// ProtKey path opened in AddinModule address the same key.
        /// </summary>
        public const string ProtKeyFullPath = "SOFTWARE\\" + Consts.ProtKey;
        public const string ProtLicenseNameValue = "RegistrationName";
        /// <summary>
        /// This is a literal path rather than one built from ProductName, so it reads "for Excel"
        /// and stays put if the product name changes.
        /// </summary>
        public const string OptionsKey = "Software\\Add-in Express\\Combine Rows Wizard for Excel\\Options";
        /// <summary>
        /// Begins with a backslash so it can be appended directly: OptionsKey + FormsSubKey ends in
        /// \Options\Forms.
        /// </summary>
        public const string FormsSubKey = "\\Forms";

        // version state
        public const bool ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C"; // C - Collection; S - Standalone
        /// <summary>
        /// The current-user hive. Combined with ProtKeyFullPath, it points at the key where
        /// AddinModule keeps its "Started" first-start flag.
        /// </summary>
        public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;
        /// <summary>
        /// Looks up a one-letter suffix by a bool: RegSuffixes[true] returns "R" and
        /// RegSuffixes[false] returns "T". Since bool has only these two values, no lookup can
        /// miss.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> {{false, "T"}, {true, "R"}};

        // error messages
        internal static string
            msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: " + Consts.SupportMailAddress;

        /// <summary>
        /// These auto-properties have public setters, so they are shared by the whole process,
        /// start as null and keep whatever was last assigned.
        /// </summary>
        public static string RegName { get; set; }
        public static string RegCode { get; set; }
        public static string ActCode { get; set; }

        // links constructor
        public static string ProductNameWithCollectionName
        {
            // Yields "Combine Rows Wizard for Microsoft Excel (IxneNex.com Add-ins Collection)".
            get { return (ProductName + " (" + ProductCollection_Name + ")"); }
        }

        /// <summary>
        /// Because this is a property rather than a const, ProductNameWithCollectionName
        /// concatenates its text at run time on every read.
        /// </summary>
        public static string ProductCollection_Name
        {
            get { return ("IxneNex.com Add-ins Collection"); }
        }

        /// <summary>
        /// A mutable default; the public setter on ProductLicense changes the license file name for
        /// the whole process.
        /// </summary>
        private static string _ProductLicense = "license.rtf";

        public static string ProductLicense
        {
            get { return _ProductLicense; }
            set { _ProductLicense = value; }
        }

        private const string productHelpFileName = "help.chm";

        /// <summary>
        /// Rebuilt on every read from adxUtils.GetAppDirectory(), so it follows that directory. For
        /// example, a directory &lt;dir&gt; gives &lt;dir&gt;\help.chm, since Path.Combine inserts
        /// the separator only when it is missing.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get
            {
                return (Path.Combine(adxUtils.GetAppDirectory(), productHelpFileName));
            }
        }
        private static string productCollectionHelpFileName = "help_cl.chm";

        /// <summary>
        /// Same scheme with help_cl.chm. AddinModule opens this file at the "/first-start.html"
        /// topic on first start.
        /// </summary>
        public static string ProductCollectionHelpFilePath
        {
            get
            {
                return (Path.Combine(adxUtils.GetAppDirectory(), productCollectionHelpFileName));
            }
        }

        /// <summary>
        /// Built on each read by adxOfficeUtils from the collection name and the version text
        /// "12.2.0". The initial string.Empty is always overwritten before the return.
        /// </summary>
        public static string msgNotSupportedVersion
        {
            get
            {
                string result = string.Empty;
                result = adxOfficeUtils.GetNotSupportedVersionCollectionMessage(ProductCollection_Name, "12.2.0");
                return result;
            }
        }

        #region Message boxes

        /// <summary>
        /// {0} takes the sheet name and {1} a menu path such as the three below. For example, with
        /// the File path the message ends by telling the user to go to
        /// "File-&gt;Options-&gt;Advanced-&gt;Lotus compatibility Settings" and clear the check
        /// box.
        /// </summary>
        public const string msgWorksheetOptionTransitionExpEval =
            "The Combine Rows Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\n" +
            "Click \"Yes\" if you want the add-in to clear this option automatically.\n" +
            "Or, click \"No\", close the add-in's window, go to \"{1}\"\n" +
            "and clear \"Transition Formula Evaluation\" check box.";

        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";


        /// <summary>
        /// Error when calling from protected sheet.
        /// </summary>
        public const string
            msgErrorProtectedSheet_Excel2000 =
                    "You can not use the Combine Rows Wizard on a protected sheet!\n\n" +
                        "To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\n" +
                        "You may be prompted for a password.";


        /// <summary>
        /// Error when calling from protected sheet.
        /// </summary>
        public const string
            msgErrorProtectedSheet_Excel2007 =
                    "You can not use the Combine Rows Wizard on a protected sheet!\n\n" +
                        "To unprotect the sheet go to\n" +
                        "Review tab -> Changes group -> Unprotect Sheet button.\n" +
                        "You may be prompted for a password.";


        /// <summary>
        /// Error when calling from bad selection range.
        /// </summary>
        public const string
            msgErrorWrongSelection =
                    "Combine Rows Wizard cannot process this selection!\nSelect a single cell within a data range and try again.";

        /// <summary>
        /// Warning up on range range selection, that contains no data.
        /// </summary>
        public const string
            msgWarningRangeContainsNOData =
                    "The Combine Rows Wizard cannot process the selected range.\nMake sure the selection contains any data and try again.";


        /// <summary>
        /// Warning on range range selection, that contains merged cells.
        /// </summary>
        public const string
            msgWarningRangeContainsMergedCells =
                    "You cannot use the Combine Rows Wizard when the table contains merged cells.\nPlease unmerge cells and try again.";

        public const string
            msgWarningRangeHasOutline =
                    "You cannot use the Combine Rows Wizard when the table has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";


        /// <summary>
        /// Warning user that Sheets are Grouped, and no selection range operations should be done.
        /// </summary>
        public const string
            msgWarningMultipleSheetsSelected =
                    "Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Combine Rows Wizard please ungroup sheets and run the add-in again.";

        /// <summary>
        /// Show when previous dialog was cancelled, and add-in can't proceed unless user presses OK.
        /// </summary>
        public const string
            msgWarningSelectValidRange =
                    "Please select the valid range.";


        /// <summary>
        /// Show whulr SelectSearchRange dialog appears.
        /// </summary>
        public const string
            msgPromptDialogSelectSearchRange =
                    "Select your Table.\nIt should contain one block of contiguous cells and at least two rows.";


        /// <summary>
        /// Show whulr SelectSearchRange dialog appears.
        /// </summary>
        public const string
            msgPromptDialogSelectCopyDestRange =
                    "Select a cell to copy the resulting range.";

        public const string
            msgWarningAllColumnsSelectedAsKey =
                    "Please unselect the column(s) with the values you need to merge.";


        public const string
            msgWarningNoKeyColumnsSelect =
                    "You must select at least one column for comparison.";

        public const string
            msgWarningRangeIsNotValid =
                    "Range for search is not valid!\nIt must contain one block of contiguous cells and at least two data rows.";


        public const string
            msgWarningRangeIsFiltered =
                    "For correct work of the Combine Rows Wizard, your Table should be unfiltered.\nPlease reset your filter and try again.";

        public const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;
        public const string
            msgWarningQueryTableInRange =
                "Your worksheet contains a Query Table." +
                "\nFor correct work with Query Table data please update your Microsoft Excel." +
                "\nSelect Help -> Check for Updates from the Excel menu.";
        public const string
            urlTrimSpacesAddIn = @"http://www.addin-vendor.example/excel-trim-spaces/";
        /// <summary>
        /// Key-column caps come in pairs, and in each pair the ignore-extra-spaces cap is half the
        /// plain cap: 80 and 40 for the 2003 names, 400 and 200 for the 2007 names.
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;
        public const string
            msgTooManykeyColumnsCaption = @"Too many columns selected for comparison";
        /// <summary>
        /// {0} is the selected count, {1} the cap and {2} how many to uncheck; for example, 90
        /// against a cap of 80 leaves at least 10 to uncheck. The text carries inline tags such as
        /// b, font and br, so it needs a control that renders that markup, since a plain message
        /// box would print the tags.
        /// </summary>
        public const string
            msgTooManykeyColumnsWarning =
                @"You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Combine Rows Wizard can process only <b><font color=clHighlight>{1}</font></b>."
                + @"<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";
        /// <summary>
        /// {0} is the column count that applies with ignore-extra-spaces turned off.
        /// urlTrimSpacesAddIn is joined in at compile time, and each doubled quote inside the
        /// verbatim strings produces one quote character.
        /// </summary>
        public const string
            msgTooManykeyColumnsIgnoreSpacesWarning =
                @"You can also turn off ""ignore extra spaces"", then the add-in will be able to process <b><font color=clHighlight>{0}</font></b> columns."
                + @"<br>To get rid of excess spaces in your table, you can run <a href=""" + urlTrimSpacesAddIn + @""">our free ""Trim Spaces"" add-in</a> before using Combine Rows Wizard.";

        /// <summary>
        /// {0} takes the workbook name. The first two verbatim pieces join into Combine Rows Wizard
        /// can't process "{0}" workbook, with the name in quotes.
        /// </summary>
        public const string
            msgWarningCantProcessSharedWorkbook =
                @"Combine Rows Wizard can't process """ + @"{0}"" workbook."
                + @"<br>Please stop sharing the workbook and try again."
                + @"<br>You can <a href=""http://www.addin-vendor.example/support/faq.php#unshareworkbook"">visit our support page for the instructions.</a>";

        #endregion

        /// <summary>
        /// licence
        /// </summary>
        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int TRIAL_WARNING_DAYS_LEFT = 5;
        /// <summary>
        /// AddinModule shows the about form on first start only when the trial day count is greater
        /// than this value.
        /// </summary>
        public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
        public const int TRIAL_MAX_DAYS = 30;
        /// <summary>
        /// {0} takes a day count; for example, 12 gives "Fully functional trial version: 12 days
        /// left".
        /// </summary>
        public const string msgTrialInfo = "Fully functional trial version: {0} days left";
        public const string msgTrialExpired = "Your trial period has expired.";

        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

        #region support

        // Website request
        public const string
            BugReportSupportMail = @"bug-report@addin-vendor.example",
            SupportMailAddress = "support@addin-vendor.example",
            SupportProductNameInternal = "combinerows.net",
            SupportWebsiteRequestURI = @"http://www.addin-vendor.example/support/index.php?addin={0}&version={1}",
            SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        public const string
            BugReportActivated_RegValue = "BugReport.Activated";
        public const bool
            BugReportActivated_Default = false;

        #endregion

        /// <summary>
        /// The public view of valueDelimiters. Array.AsReadOnly wraps the private array without
        /// copying it, so no caller can add, remove or replace delimiters through this collection.
        /// </summary>
        public static readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters;

        /// <summary>
        /// Each entry pairs the text placed between values with a display name and a number that
        /// matches its position in the array, 0 through 3.
        /// </summary>
        private static readonly ValueDelimiter[] valueDelimiters =
            new[]
            {
                new ValueDelimiter("; ", "Semicolon", 0),
                new ValueDelimiter(", ", "Comma", 1),
                new ValueDelimiter(" ", "Space", 2),
                new ValueDelimiter("\n", "Line break", 3)  // char(10), meaning linebreak
            };

        /// <summary>
        /// With an explicit static constructor, every static field initializer, valueDelimiters
        /// included, runs before this body, so the array is already filled when AsReadOnly wraps
        /// it.
        /// </summary>
        static Consts()
        {
            ValueDelimiters = Array.AsReadOnly(valueDelimiters);
        }

        public const string
            DEBUG_WINDOW_CAPTION = "";

        /// <summary>
        /// For example, {0}=6 and {1}=2 give "6 duplicate rows were combined into 2 rows."; the
        /// processed and unchanged messages each take a single count.
        /// </summary>
        public const string
            msgFinalRowsProcessed = "{0} rows have been processed.",
            msgFinalDuplicateRowsCombined = "{0} duplicate rows were combined into {1} rows.",
            msgFinalDuplicateRowsNotFound = "No duplicate rows were found.",
            msgFinalUniqueRowsUnchanged = "{0} unique rows were left unchanged.";


        public const string
            msgWarningCombineColumnsNoColumnsSelected = "You must select at least one column from the Table.",
            msgWarningCombineColumnsFillDelimiter = "Please enter a value in the \"Delimiter\" column."
            ;

        public const string
            EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGE = "Processing...";

        public const string
            msgSearchingFinished = "Ready";

        /// <summary>
        /// For example, {0}=4 gives "TOTAL - 4 Columns".
        /// </summary>
        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";

        /// <summary>
        /// {0} takes the sheet name; the message sends the user to Ctrl + End to find the cells at
        /// the sheet's end.
        /// </summary>
        public const string msgErrorCannotInsertColumns =
                "Combine Rows Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\n" +
                        "Please press Ctrl + End to locate such data and delete the cell(s).";

        public const string
            CaptionStartSearching = "To start searching and processing, click \"Finish\".",
            CaptionInterruptSearching = "To stop searching, click \"Stop\".",
            CaptionProcessingHeader = "Processing...";

        public const string
            KEYCOLUMN_SEPARATOR = "\t";

        #region InputBox messages strings

        public const string
                msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";

        #endregion
    }
}
