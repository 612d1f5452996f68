/*
 * Holds the add-in's fixed product settings and message texts, and wraps the per-user registry key
 * where it keeps its settings. Consts is a static holder of constants and format strings;
 * HelpFilename joins the application directory with the file name of ProductHelpFile. adxRegistry
 * opens or creates a key under HKEY_CURRENT_USER in its constructor, then creates a Settings
 * subkey under it. Each stored property reads or writes one named value in that subkey, so the
 * constructor must have set the subkey before any property is used.
 */
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using System.IO;
using System;
using Microsoft.Win32;
using System.Collections.Generic;

namespace AddinExpress.AddIns.ValuesConverter
{
    /// <summary>
    /// Public const members are compiled into the code that uses them, while the static string
    /// fields are read at run time.
    /// </summary>
    public static class Consts
    {
        ///////////////////////////////////////////////////////////////////////
        // Product Collection
        public const bool ProductCollection_State = true; // true - Collection | false - Single
        // -----------------------------------------------------------------------------
        public const string ProductCollection_StateSuffixName   = "C"; // "" -> Single | "C" -> Collection
        public const string ProductCollection_Name              = "IxneNex.com Add-ins Collection";

        ///////////////////////////////////////////////////////////////////////
        public static string HelpFilename
        {
            get 
            {
                // Path.GetFileName keeps only the name part of ProductHelpFile, so just help.chm
                // is joined to the application directory; for example, C:\App and help.chm give
                // C:\App\help.chm.
                return Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(ProductHelpFile));
            }
        }

        // Product-------------------------------------------------------------------
        public const string ProductKeyPrefix    = "EACL2";

        public const string ProtKey             = "Add-in Express\\Excel Add-ins Collection";
        /// <summary>
        /// Maps a flag to a one-letter suffix: false gives T and true gives R. Only the field is
        /// readonly, so the dictionary's entries can still be changed at run time.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>()
        {
            { false, "T" },
            { true, "R" }
        };
        // Url-----------------------------------------------------------------------
        public const string ProductBuyPage    = @"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        public const string ProductHomePage   = @"http://www.ixnenex.com/excel-addins-collection/index.php";
        public const string ProductUnInstall  = @"{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        public const string CompanyNameProduct  = @"IxneNex.com ";
        public const string msgErrorProtectedSheet = @"";
        // Company-------------------------------------------------------------------
        public const string CompanyName         = @"Northwind Tools";

        // Product-------------------------------------------------------------------
        public const string ProductName         = @"Measurement Units Converter for Microsoft Excel";
        public const string ProductNameShort    = @"Measurement Units Converter for Excel";

        // Support Mail--------------------------------------------------------------
        public const string SupportMailAddress  = @"support@ixnenex.com";
        /// <summary>
        /// Format string with three slots: {0} is the address, {1} the subject and {2} the body.
        /// </summary>
        public const string SupporEmailRequestURI = @"mailto:{0}?subject={1}&body={2}";

        // File----------------------------------------------------------------------
        public const string msgNotSupportVersion = @" Sorry, {0} version {1} does not support your Microsoft Office version."
                                                     + "\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";
        /// <summary>
        /// Unlike msgNotSupportVersion, whose {0} is the product name and {1} the version, this
        /// variant has a single slot, {0}, for the version.
        /// </summary>
        public const string msgNotSupportVersionCollection = @" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version."
                                                               + "\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";

        public const string msgErrorWrongSelection = @"A cell is being edited in Excel. Please finish editing and run Measurement Units Converter for Excel.";

        /// <summary>
        /// The leading spaces and newlines are part of the text as shown to the user.
        /// </summary>
        internal static string msgAdxThreadError =
            "   The add-in cannot load one of its dlls. " +
            "\n   Please close Excel and try to reinstall the add-in. " +
            "\n\n   If this does not help, please contact us at: support@ixnenex.com";
      

        internal static string msgPromptSelectionRange = @"Select range";

        public const string msgWarningInputBoxFailed = @"Application.InputBox has returned value of unexpected type.";

        public const string msgTrialExpired = @"Your trial period has expired.";

        public const string msgWarningSelectValidRange = @"Please select the valid range.";

       
        public const string ProductLicense = "license.rtf";
        public const string ProductHelpFile = "help.chm";
        public const string ProductCollectionHelpFile = "help_cl.chm";

        /// <summary>
        /// Has backslashes at both ends so it can sit between a directory and a file name by plain
        /// concatenation. Path.Combine would drop the first part when given a second argument that
        /// starts with a backslash.
        /// </summary>
        public const string XMLMeasurementsPath = @"\Xml\";
        public const string txtProcessForm = "Measurement Units Converter for Microsoft Excel";
        public static string classDelimiterStart = " ( ";
        public static string classDelimiterEnd = " ) ";

    }
    public class adxRegistry
    {
        /// <summary>
        /// Stays null if the parent key could be neither opened nor created; the properties use it
        /// without a null check.
        /// </summary>
        private RegistryKey RegKey = null;

        /// <summary>
        /// Always reads false, and any assigned value is discarded, so nothing is stored.
        /// </summary>
        public bool PanelVisible
        {
            get { return false; }
            set { }
        }

        public bool FirstStart
        {
            // The default is Convert.ToInt16(true), which is 1, so a missing value reads as true.
            // The setter writes a DWORD of 0 or 1, and Convert.ToBoolean treats any non-zero value
            // as true.
            get { return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true))); }
            set { RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord); } 
        }

        public string ActiveMeasurement
        {
            // A missing value reads as an empty string rather than null.
            get { return Convert.ToString(RegKey.GetValue("ActiveMeasurement", "")); }
            set { RegKey.SetValue("ActiveMeasurement", value, RegistryValueKind.String); }
        }

        public string FilterText
        {
            get { return Convert.ToString(RegKey.GetValue("FilterText", "")); }
            set { RegKey.SetValue("FilterText", value, RegistryValueKind.String); }
        }

        public string[] FilterList
        {
            // There is no default here: if FilterList is missing, GetValue returns null and the
            // cast passes that null on to the caller.
            get { return (string[])RegKey.GetValue("FilterList"); }
            set { RegKey.SetValue("FilterList", value, RegistryValueKind.MultiString); }
        }

        public adxRegistry(string ARegistryPath)
        {
            // Opened writable because the Settings subkey is created beneath it; CreateSubKey is
            // tried only when the key does not exist.
            RegistryKey keyParent = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            if (keyParent == null)
                keyParent = Registry.CurrentUser.CreateSubKey(ARegistryPath);

            // CreateSubKey opens Settings if it already exists, so values saved in earlier
            // sessions are kept.
            if (keyParent != null)
                RegKey = keyParent.CreateSubKey("Settings");
        }
        
    }
    
}
