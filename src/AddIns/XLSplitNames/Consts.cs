/*
 * Holds the fixed strings, numbers and lookup data of the name-splitting add-in: product names,
 * registry paths, web and mail formats, trial limits and user messages. It mirrors the
 * duplicate-removal add-in's constants and shares the same registry key, collection name and trial
 * counts. Its own part is the wizard data: three word lists packed into single strings with a
 * common delimiter, and a map from name parts to result-table headers. Registration data lives in
 * three static settable properties shared across the process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AddinExpress.AddIns.XLSplitNames
{
    internal static class Consts
    {
        
        /// <summary>
        /// Identical to the duplicate-removal add-in's key, so both add-ins point at one registry
        /// location under ProtKeyRootKey.
        /// </summary>
        public const string ProtKey = "Add-in Express\\Excel Add-ins Collection";
        public const string ProductKeyPrefix = "EACL2";
        public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";
        public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Split Names";
        /// <summary>
        /// Evaluates to "Split Names for Microsoft Excel". ProductNameLong then gives "IxneNex.com
        /// Split Names for Microsoft Excel".
        /// </summary>
        public const string ProductName = ProductNameShort + ProductHostName;
        public const string ProductNameLong = ProductNameIxnenexPrefix + " " + ProductName;
        public const string ProductSupportPage = "http://www.vendor.example/support/";
        public const string ProductDir = "Split Names for Excel";
        public const string ProductDirFull = "Add-in Express" + "\\"+ ProductDir;
        public const string ProtKeyFullPath = "SOFTWARE\\Add-in Express\\Excel Add-ins Collection";
        public const string ProtLicenseNameValue = "RegistrationName";
        /// <summary>
        /// Folded at compile time from ProductDir; FormsSubKey starts with a backslash so it can be
        /// appended directly.
        /// </summary>
        public const string OptionsKey = "Software\\Add-in Express\\" + ProductDir + "\\Options";
        public const string FormsSubKey = @"\Forms";
        public const Boolean ProductCollection_State = true;
        public const string ProductCollection_StateSuffixName = "C";
        public const string SupportMailAddress = "support@vendor.example";
        public const string SupportProductNameInternal = "splitnames.net";
        public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        /// <summary>
        /// Static auto-properties shared by all code in the process; each stays null until
        /// assigned.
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
        /// Built on each read, e.g. "Split Names for Microsoft Excel (IxneNex.com Add-ins
        /// Collection)".
        /// </summary>
        public static string ProductNameWithCollectionName
        {
            get
            {
                return ProductName + " (" + ProductCollection_Name + ")";
            }
        }

        public static string ProductCollection_Name
        {
            get
            {
                return "IxneNex.com Add-ins Collection";
            }
        }

        /// <summary>
        /// HKEY_CURRENT_USER, so registration values are kept per Windows user.
        /// </summary>
        public static readonly Microsoft.Win32.RegistryKey ProtKeyRootKey = Microsoft.Win32.Registry.CurrentUser;
        /// <summary>
        /// Both boolean keys are present, so lookup by any flag value succeeds.
        /// </summary>
        public static readonly Dictionary<Boolean, String> RegSuffixes = new Dictionary<Boolean, String> { { false, "T" }, { true, "R" } };

        /// <summary>
        /// Relative file name with a public setter, so any code can redirect it for the whole
        /// process.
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
        /// Recomputed on each read from the application directory returned by
        /// adxUtils.GetAppDirectory.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get
            {
                return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), productHelpFileName);
            }
        }

        private static string productCollectionHelpFileName = "help_cl.chm";
        public static string ProductCollectionHelpFilePath
        {
            get
            {
                return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(), productCollectionHelpFileName);
            }
        }

        /// <summary>
        /// Built on each read by the shared helper from the collection name and a fixed version
        /// string, the same inputs the duplicate-removal add-in passes.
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
        /// Joined at type initialization because it embeds SupportMailAddress.
        /// </summary>
        internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n" +
                "   Please close Excel and try to reinstall the add-in. \n\n" +
                "   If this does not help, please contact us at: " + SupportMailAddress;

        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int TRIAL_WARNING_DAYS_LEFT = 5;
        public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
        public const int TRIAL_MAX_DAYS = 30;
        public const string msgTrialInfo = "Fully functional trial version: {0} days left";
        public const string msgTrialExpired = "Your trial period has expired.";
        public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

        public const string DEBUG_WINDOW_CAPTION = "";

        //Features
        public const Boolean BugReportActivated_Default = false;
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const string BugReportSupportMail = "bug-report@vendor.example";

        //Wizard page constants
        public const string LIST_DELIMITER = "| ";
        /// <summary>
        /// Entries that differ by case or punctuation are listed separately (Maj. and MAJ; Dr and
        /// Dr.), and Sr appears twice. Sr and Sr. are also in the suffix list, so membership alone
        /// does not tell a title from a suffix.
        /// </summary>
        public const string NAME_PREFIX_DELIMITEDLIST = "Mr| Mr.| Sir| Sr| Master| Mrs| Mrs.| Ms| Ms.| Miss| Mme| Sra| Srta| The| Dr| Dr.| Doctor| Hon| Hon.| Honorable| Honourable| Atty| Atty.| Prof| Prof.| Professor| Sen| Sen.| Rep| Rep.| Pres.| Supt.| Gov.| Amb.| Treas.| Sec.| Pte| Pvt| Pvt.| Pfc.| Cpl| Cpl.| Spec.| Sgt.| Ens.| Ensign| Adm.| Maj.| MAJ| LCDR| Capt.| CAPT| CPT| LT| Cmdr.| Cdr.| Lt.| Lt. Col.| LTC| Col.| COL| Brig. Gen.| BG| Maj. Gen.| MG| Lt. Gen.| LTG| Gen.| GEN| Bish.| Br| Br.| Ch.| Chapln| Fr| Fr.| Rabbi| Rev| Revs| Sr| Sr.| Mgr| Msgr| Mons.";
        public const string NAME_SUFFIX_DELIMITEDLIST = "Junior| Jun| Jun.| Jnr| Jnr.| Jr| Jr.| Senior| Snr| Snr.| Sr| Sr.| Esq| Esq.| MD| M.D.| PhD| Ph.D.| DPhil| D.Phil.| LLD| LL.D.| II| 2nd| III| 3rd| IV| 4th| 5th| VI| 6th| Ret| Ret.| USA| USAF| USMC| USN| USCG";
        /// <summary>
        /// Mixes lower-case particles such as van and de with capitalized ones such as Mac and Mc.
        /// It also includes the apostrophe forms d' and O', which attach to the following name
        /// without a space.
        /// </summary>
        public const string LASTNAME_PREFIX_DELIMITEDLIST = "am| aus| d'| da| dal| de| del| della| der| des| di| do| dos| du| el| la| las| le| les| li| lo| los| Mac| Mag| Mc| Mhic| Mhig| Maol| Mael| Mug| O'| van| vel| ver| vom| von| zu| zum| zur";

        public const string msgPromptDialogSelectSourceColumnRange = "Select a source column with original names.";
        public const string msgPromptDialogSelectDestinationTopLeftCell = "Select a top left cell for the resulting table.";

        public const string msgWarningSelectSourceColumn = "No source column is selected. Please select a column with names that you want to split";
        public const string msgWarningSelectDestinationTopLeftCell = "No destination is selected. Please select a top left cell to place the results.";
        public const string msgWarningSelectAtLeastOneResultColumn = "At least one column must be selected.";

        public const string msgSearching = "Searching...";
        /// <summary>
        /// {0} takes the number of processed names.
        /// </summary>
        public const string msgFinalSuccessMessage = "{0} names were processed.";

        /// <summary>
        /// The two variants differ only in where the unprotect command sits: the classic Excel menu
        /// or the ribbon.
        /// </summary>
        public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.";
        public const string msgErrorProtectedSheet_Excel2007 = "You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password.";
        public const string msgErrorWrongSelection = "Split Names cannot process this selection!\nSelect a single cell within a data range and try again.";

        /// <summary>
        /// {0} takes the workbook name.
        /// </summary>
        public const string msgWarningMultipleSheetsSelected = "Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Split Names please ungroup sheets and run the add-in again.";
        public const string msgWarningSelectValidRange = "Please select the valid range.";
        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";
        public const string msgWarningRangeContainsNOData = "The Split Names cannot process the selected range.\nMake sure the selection contains any data and try again.";
        public const string msgWarningResultRangeIsNotValid = "Destination table is not valid!\nIt must contain one block of contiguous cells.";

        /// <summary>
        /// Maps each name part to the header text of its result-table column; the prefix part is
        /// shown as a salutation or title.
        /// </summary>
        public static readonly Dictionary<NamePartValues, string> arrNamePartsTableHeader = new Dictionary<NamePartValues, string> { 
        { NamePartValues.Prefix, "Salutation / Title" }, 
        { NamePartValues.FirstName, "First name" }, 
        { NamePartValues.MiddleName, "Middle name" }, 
        { NamePartValues.LastName, "Last name" }, 
        { NamePartValues.Suffix, "Suffix" } };
    }
}
