/*
 * Holds the add-in's fixed text and identity data: user-facing messages and format templates,
 * case-conversion captions paired with their descriptions, product name and version strings, and
 * the file names used for settings, license and help. Every member is a compile-time constant
 * except two mutable message fields, the suffix lookup table and the help path, which is rebuilt
 * on each read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.xlDataManager {
    /// <summary>
    /// Public const values are copied into every assembly that reads them when that assembly is
    /// compiled, so changing one here reaches other assemblies only after they are rebuilt.
    /// </summary>
    public static class Consts {
		public const string REPLYBODY = "REPLYBODY";
        public const string SettingsPath = "";
        public const string SettingsFileName = "xlDataManagerUserSettings.xml";

        /// <summary>
        /// Format template with one placeholder, filled by the caller through string.Format, so the
        /// caller must always supply at least one argument.
        /// </summary>
        public const string SupportedVersion = "This version of Excel is not supported by the Cell Cleaner for Microsoft Excel COM add-in. The add-in supports Excel starting from version 2003. Current version is {0}";
        public const string Mes_Error_onFind = "Cell Cleaner unspecified error.";

        public const string CaptionInterruptProcessing = "To stop processing, click 'Stop'.";
        public const string CaptionStartProcessing = "To start processing, click 'Run'.";
        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";
        /// <summary>
        /// Each case caption below is followed by a matching description constant; the pair is
        /// meant to be read together, so renaming or adding a case option needs both a caption and
        /// its description.
        /// </summary>
        public const string CaseLower = "lowercase";
        public const string CaseLowerDes = "Change all words within a cell to lower case.";
        public const string CaseUpper = "UPPERCASE";
        public const string CaseUpperDes = "Change all words within a cell to upper case.";
        public const string CaseWordCapital = "Capitalize Each Word";
        public const string CaseWordCapitalDes = "Capitalize each word within a cell.";
        public const string CaseCellCapital = "Capitalize each cell";
        public const string CaseCellCapitalDes = "Capitalize the first character within a cell.";
        public const string ReverseCase = "tOGGLE cASE";
        public const string ReverseCaseDes = "Convert all uppercase characters to lowercase and vice versa.";
        /// <summary>
        /// Takes two format arguments, {0} then {1}, in that order; the line breaks are part of the
        /// text, so the message needs no extra formatting.
        /// </summary>
        public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to addin-vendor.example website to check for updates or email to support@addin-vendor.example.";
        public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to addin-vendor.example website to check for updates or email to support@addin-vendor.example.";
        public const string msgCellsProcessed = "Cells processed: {0}";
        public const string msgCellProcessing = "Cells processing ...";
        public const int MinWidth = 355;
        /// <summary>
        /// The verbatim @ string keeps the backslash as a literal key-path separator instead of an
        /// escape character.
        /// </summary>
        public const string ProtKey = @"Add-in Express\Excel Add-ins Collection";
        public const bool ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        public const string ProductCollection_Name = "IxneNex.com Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";
        public const string ProductBuyPage = "http://www.addin-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.addin-vendor.example/excel-addins-collection/index.php";
        public const string ProductUnInstall = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        public const string CompanyNameProduct = "IxneNex.com ";
        public const string CompanyName = "Add-in Express";
        public const string ProductName = "Cell Cleaner for Microsoft Excel";
        public const string ProductNameShort = "Cell Cleaner for Excel";
        public const string ProductMajorVersion = "2";
        public const string ProductMinorVersion = "1";
		public const string ProductBuild = "3.077";
        public const string ProductVersion = "2.1.3.077";

        public const string SupportMailAddress = "support@addin-vendor.example";
        /// <summary>
        /// Placeholders follow mailto order, address then subject then body; for example,
        /// string.Format(SupportEmailRequestURI, SupportMailAddress, subject, body) yields a mailto
        /// link to the support address.
        /// </summary>
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        public const string ProductLicense = "license.rtf";
        public const string ProductHelpFile = "help.chm";
        public const string ProductCollectionHelpFile = "help_cl.chm";


        /// <summary>
        /// A static field rather than a const, so code in this assembly can reassign it at runtime,
        /// and every reader sees the change.
        /// </summary>
        internal static string txtProcessForm = "Data Manager progress";

        public const string msgErrorRangeIsNotValid = "Selected range is not valid!\nIt must contain one block of contiguous cells.";

        public const string msgWarningRangeContainsNOData = "Selected range contains NO data!\nPlease select a range with data.";

        public const string msgErrorProtectedSheet = "You can not use the Cell Cleaner for Microsoft Excel on a protected sheet! \n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.";

        /// <summary>
        /// Also a mutable static field; its leading spaces and line breaks are part of the text as
        /// shown.
        /// </summary>
        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@addin-vendor.example";

        public const string msgErrorWrongSelection = "The Cell Cleaner for Microsoft Excel cannot process this selection!\nSelect the cells you want to trim and run the add-in again.";

        public const string msgLongRange = "The selected range exceeds 100 million cells.\n\rPlease select a smaller range and run the add-in again.";

        public const string msgWarningSelectValidRange = "Please select the valid range.";

		/// <summary>
		/// Looks up a one-letter suffix by a flag. Both bool values are present as keys, so any
		/// lookup succeeds. The field is read-only, but the dictionary itself can still be changed
		/// by any caller.
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>() { {false, "T"}, {true, "R"} };

        public const string msgNonActivated = " - NonActivated";
        public const string msgExpired = "Trial expired.";
        public const string msgLastDay = "Today is the last day!";
        public const string msgHaveDays = "You have {0} day(s) left.";
        /// <summary>
        /// The trimmed, removed and processed messages each take a single count as {0}.
        /// </summary>
        public const string msgValuesWereTrimmed = "{0} values were trimmed.";
        public const string msgValuesWereRemoved = "{0} values were removed.";
        public const string msgCellsWereProcessed = "{0} cells were processed.";
        public const string msgEvaluation = "This is the evaluation version of {0}.";
        public const string msgInstall = "To uninstall the add-in:";
        public const string msgSearchAll = "Searching...";
        public const string msgSearchValues = "Searching in values...";
        public const string msgSearchFormulas = "Searching in formulas...";
        public const string msgSearchComments = "Searching in comments...";
        public const string msgSearchHyperlinks = "Searching in hyperlinks...";

        public const string msgSearchInSelection = "Searching in the highlighted range...";
        public const string msgSearchInResults = "Searching in the results...";
        public const string msgReplaceAll = "Replacing all...";
        public const string msgReplaceSelected = "Replacing the highlighted items...";
        public const string msgBuildResultsTree = "Filling in the results tree...";
        public const string msgResultsExportAll = "Exporting the results...";
        public const string msgResultsExportSelected = "Exporting the highlighted results...";
        public const string msgResultsSelectAll = "Selecting the results...";
        public const string msgResultsSelectSelected = "Selecting the highlighted results...";
        public const string msgResultsSelectRowsAll = "Selecting the rows with the results...";
        public const string msgResultsSelectRowsSelected = "Selecting the highlighted rows with the results...";
        public const string msgResultsSelectColumnsSelected = "Selecting the highlighted colunms with the results...";
        public const string msgResultsSelectColumnsAll = "Selecting the colunms with the results...";
        public const string msgNotFound = " The add-in cannot find the data you're searching for.";
        /// <summary>
        /// {0} takes the number of days remaining.
        /// </summary>
        public const string trialVersionMessage = "Fully functional trial version: {0} days left";

		/// <summary>
		/// Rebuilt on every read. Path.GetFileName strips any directory from the help file name,
		/// and the result is joined to the directory returned by adxUtils.GetAppDirectory, giving
		/// "&lt;that directory&gt;\help.chm".
		/// </summary>
		public static string HelpFilename { get { return Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(ProductHelpFile)); } }
    }
}
