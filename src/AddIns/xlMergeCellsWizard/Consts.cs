using System;
using System.Collections.Generic;
using System.IO;

namespace AddinExpress.AddIns.xlMergeCellsWizard {
    /// <summary>
    /// Constants;
    /// </summary>
    public static class Consts {
        // Collection

        /// <summary>
        /// State, It is used for collection;
        /// </summary>
        public const bool ProductCollection_State = true;
        /// <summary>
        /// It is used for collection;
        /// </summary>
        public const string ProductCollection_StateSuffixName = "C";
        /// <summary>
        /// It is used for collection;
        /// </summary>
        public const string ProductCollection_Name = "vendor.example Add-ins Collection";


        /// <summary>
        /// General
        /// </summary>
        public const string ProtKey = @"Add-in Express\Excel Add-ins Collection";
        /// <summary>
        /// General
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> {{false, "T"}, {true, "R"}};
        /// <summary>
        /// It is used for purchasing;
        /// </summary>
        public const string ProductKeyPrefix = "EACL2";

        /// <summary>
        /// Links
        /// </summary>
        public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        /// <summary>
        /// Links
        /// </summary>
        public const string ProductHomePage = "http://www.vendor.example/excel-addins-collection/index.php";
        /// <summary>
        /// Kept as the braces-wrapped GUID text; code that compares it with other stored text
        /// relies on this exact form.
        /// </summary>
        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        /// <summary>
        /// Company name
        /// </summary>
        public const string CompanyNameProduct = "vendor.example ";
        /// <summary>
        /// Product name (shortened version)
        /// </summary>
        public const string ProductNameShort = "Merge Cells Wizard";
        /// <summary>
        /// Product version
        /// </summary>
        public const string ProductVersion = "2.1";
        /// <summary>
        /// Helpfile name
        /// </summary>
        public const string ProductHelpFile = "help.chm";
        /// <summary>
        /// Helpfile name of collection
        /// </summary>
        public const string ProductCollectionHelpFile = "help_cl.chm";
        
        /// <summary>
        /// E-mail support
        /// </summary>
        public const string SupportMailAddress = "support@vendor.example";
        /// <summary>
        /// E-mail support request format
        /// </summary>
        public const string SupporEmailRequestURI = "mailto:{0}?subject={1}&body={2}";

        /// <summary>
        /// License file ( rft format )
        /// </summary>
        public const string ProductLicense = "licence.rtf";

        /// <summary>
        /// The registry key in which settings are stored
        /// </summary>
        public const string OptionsKey = @"Software\Add-in Express\Merge Cells Wizard";


        // Name used for logs
        /// <summary>
        /// Product name
        /// </summary>
        public const string ProductName = "Merge Cells Wizard for Microsoft Excel";

        // Interface (form adxMainFormViewController)
        /// <summary>
        /// Text for the lbl1 label
        /// </summary>
        public const string lbl1Caption = "Merge selected cells";
        /// <summary>
        /// Text for the lblSeparator label
        /// </summary>
        public const string lblSeparatorCaption = "Custom:";
        /// <summary>
        /// Text for the gbSeparator group
        /// </summary>
        public const string gbSeparatorCaption = "Separate values with";
        /// <summary>
        /// Text for the lblMethod label
        /// </summary>
        public const string lblMethodCaption = "Place the results to";
        /// <summary>
        /// Text for the gbAdvanced group
        /// </summary>
        public const string gbAdvancedCaption = "Options";
        /// <summary>
        /// Text for the chClear check box
        /// </summary>
        public const string chClearCaption = "Clear the contents of selected cells";
        /// <summary>
        /// Text for the chMerge check box
        /// </summary>
        public const string chMergeCaption = "Merge all areas in the selection";
        /// <summary>
        /// Text for the chIgnoreEmptyCells check box
        /// </summary>
        public const string chIgnoreEmptyCellsCaption = "Skip empty cells";
        /// <summary>
        /// Text for the rbLineBreakSep radio button
        /// </summary>
        public const string rbLineBreakSepCaption = "Line break";
        /// <summary>
        /// Text for the rbCommaSep radio button
        /// </summary>
        public const string rbCommaSepCaption = "Comma";
        /// <summary>
        /// Text for the rbSpaceSep radio button
        /// </summary>
        public const string rbSpaceSepCaption = "Space";
        /// <summary>
        /// Text for the rbSemicolonSep radio button
        /// </summary>
        public const string rbSemicolonSepCaption = "Semicolon";
        /// <summary>
        /// Text for the rbOtherSep radio button
        /// </summary>
        public const string rbOtherSepCaption = "Other:";
        /// <summary>
        /// Text for the chWrapText check box
        /// </summary>
        public const string chWrapTextCaption = "Wrap text";
        /// <summary>
        /// Text for the chBackUpWorksheet check box
        /// </summary>
        public const string chBackUpWorksheetCaption = "Create a backup copy of the worksheet";
        /// <summary>
        /// Text for the btnOk button
        /// </summary>
        public const string btnOkCaption = "&Merge"; // no &OK !!!
        /// <summary>
        /// Text for the btnCancel button
        /// </summary>
        public const string btnCancelCaption = "Close"; // no Cancel !!!
        
        // items for cmbDirection
        public const string ItemRBR = "row by row";
        /// <summary>
        /// The direction texts must match the values saved in cbDirectionValue, whose default is
        /// the ItemRBR text.
        /// </summary>
        public const string ItemCBC = "column by column";
        public const string ItemAllC = "in one cell";

        /// <summary>
        /// Placement texts for the results; like the direction texts, they are compared with the
        /// values saved as cbMethodValue.
        /// </summary>
        public const string ItemLC = "left cell";
        public const string ItemRC = "right cell";
        public const string ItemTC = "top cell";
        public const string ItemBC = "bottom cell";
        public const string ItemFirstC = "the first selected cell";
        public const string ItemLastC = "the last selected cell";
        public const string ItemTLC = "top-left corner";
        public const string ItemTRC = "top-right corner";
        public const string ItemBLC = "bottom-left corner";
        public const string ItemBRC = "bottom-right corner";
        // Other
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\r" +
                                                   "Please go to vendor.example website to check for updates or email to support@vendor.example.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\r" +
                                                   "Please go to vendor.example website to check for updates or email to support@vendor.example.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgLongTimePocess = @"You have selected more than 10 000 cells. " +
                                         "The merge may take a few minutes. Do you want to proceed?";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgErrorWrongSelection = @"The Merge Cells Wizard cannot be started now." +
                                         "Please finish editing the cell and run the addin again.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgErrorProtectedSheet = @"You can not use the Merge Cells Wizard on a protected sheet!" +
                                         @"To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.";

        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgErrorMerge = @"The selected range contains data (images, charts, etc.) that can not be merged.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgWarningProtectedRange = @"The selected range contains protected cells." +
                                         "\n\rPlease unprotect the cells or select a different range.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgWarningMergedRange = @"The selected range contains merged cells." +
                                         "\n\rPlease unmerge the cells or select a different range.";
        /// <summary>
        /// Messages;
        /// </summary>
        public const string msgWarningFilterExists = @"The selected range contains filtered rows." +
                                         "\n\rPlease select a different range.";

        // main form titles

        /// <summary>
        /// Messages displayed in the main form title
        /// </summary>
        public const string msgNonActivated = " - NonActivated";
        /// <summary>
        /// Messages displayed in the main form title
        /// </summary>
        public const string msgExpired = @"trial expired.";
        /// <summary>
        /// Messages displayed in the main form title
        /// </summary>
        public const string msgLastDay = @"Today is the last day!";
        /// <summary>
        /// Messages displayed in the main form title
        /// </summary>
        public const string msgHaveDays = "You have {0} day(s) left.";
        /// <summary>
        /// Messages displayed in the main form title
        /// </summary>
        public const string msgEvaluation = @"This is the evaluation version of {0}.";

        /// <summary>
        /// Launch message
        /// </summary>
        public const string msgInstall = "To uninstall the add-in:";
        /// <summary>
        /// Launch message
        /// </summary>
        public const string msgGet = "To get your license, click here.";

        /// <summary>
        /// Buttons
        /// </summary>
        public const string btnOK = "OK";
        /// <summary>
        /// Buttons
        /// </summary>
        public const string btnRegister = "Register";
        /// <summary>
        /// Buttons
        /// </summary>
        public const string btnHelp = "Help";

        /// <summary>
        /// Label used on the progress form
        /// </summary>
        public const string txtProcessForm = "Progress...";

        /// <summary>
        /// Confirmation message
        /// </summary>
        public const string msgButtonsAdded = @"Add-in has been installed successfully. " +
                                          "The buttons have been added to the toolbar 'vendor.example'";

        /// <summary>
        /// Stands in the separator list for a line break inside a cell, which cannot be typed as
        /// plain text.
        /// </summary>
        public const string AltEnter = "[ALT+ENTER]";

        /// <summary>
        /// {0} takes the number of days left in the trial.
        /// </summary>
        public const string trialVersionMessage = "Fully functional trial version: {0} days left";

        /// <summary>
        /// Only the file-name part of ProductHelpFile is joined with the add-in directory, so a
        /// path in the constant cannot move the help file elsewhere.
        /// </summary>
        public static string HelpFilename {
            get {
                return Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(),
                    Path.GetFileName(Consts.ProductHelpFile));
            }
        }

        #region Bug report;
        /// <summary>
        /// Address that bug reports go to; BugReportSupportMailFrom below is the sender shown on
        /// them.
        /// </summary>
        public const string BugReportSupportMail = "bug-report@vendor.example";
        public const string BugReportSupportMailFrom = "support@vendor.example";
        #endregion;

        /// <summary>
        /// Message;
        /// </summary>
        internal static string msgAdxThreadError =
                "   The add-in cannot load one of its dlls. \n" +
                "   Please close Excel and try to reinstall the add-in. \n\n" +
                "   If this does not help, please contact us at: support@vendor.example";
    }
}
