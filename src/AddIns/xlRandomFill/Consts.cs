/*
 * Stores the add-in's dialog settings in the current user's registry and holds the fixed texts and
 * character pools the rest of the add-in reads. adxRegistry opens or creates a per-user key in its
 * constructor. Each property then reads or writes one named value under that key's Settings
 * subkey, and returns a built-in default when the value is absent. Consts is a static holder of
 * character pools for random strings, user messages with format placeholders, progress captions,
 * product identity strings and a help file path. The two classes share no state.
 */
namespace AddinExpress.AddIns.xlRandomFill
{
  using System;
  using System.Collections.Generic;
  using System.IO;

  using System.Resources;

  using Microsoft.Win32;

  using AddinExpress.Core;
  using AddinExpress.Addins.Common.XL;
  using AddinExpress.Addins.Common;
  using AddinExpress.AddIns.xlRandomFill;

  // registry
  public class adxRegistry
  {
    /// <summary>
    /// This is the Settings subkey, opened writable by the constructor. Every property goes through
    /// it, so the constructor must have set it before any property is used. It stays null if the
    /// parent key could neither be opened nor created.
    /// </summary>
    private RegistryKey RegKey;
    /// <summary>
    /// Booleans are stored as DWORD 0 or 1 through Convert.ToInt16. A missing value falls back to
    /// 1, so this flag reads true until it is written as false. Convert.ToBoolean treats any
    /// nonzero number as true.
    /// </summary>
    public bool FirstStart
    {
      get { return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true))); }
      set { RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }


    /// <summary>
    /// Stored as a DWORD. When the value is absent, Convert.ToInt32 parses the string default
    /// "-2147483648" to int.MinValue, so together with toInt the default range is the whole Int32
    /// range.
    /// </summary>
    public int fromInt
    {
      get { return Convert.ToInt32(RegKey.GetValue("fromInt", "-2147483648")); }
      set { RegKey.SetValue("fromInt", value, RegistryValueKind.DWord); }
    }

    public int toInt
    {
      // The default string parses to int.MaxValue, 2147483647.
      get { return Convert.ToInt32(RegKey.GetValue("toInt", "2147483647")); }
      set { RegKey.SetValue("toInt", value, RegistryValueKind.DWord); }
    }

    /// <summary>
    /// Decimals are kept as REG_SZ text because a DWORD cannot hold them. ToString and
    /// Convert.ToDecimal both use the current culture, so under a comma-decimal culture 1.5 is
    /// written as "1,5" and parses back to 1.5. With toFloat, the default range is -99999999 to
    /// 99999999.
    /// </summary>
    public decimal fromFloat
    {
      get { return Convert.ToDecimal(RegKey.GetValue("fromFloat", "-99999999"));}
      set { RegKey.SetValue("fromFloat", value.ToString(), RegistryValueKind.String); }
    }

    public decimal toFloat
    {
      get { return Convert.ToDecimal(RegKey.GetValue("toFloat", "99999999"));}
      set { RegKey.SetValue("toFloat", value.ToString(), RegistryValueKind.String); }
    }

    public DateTime fromDate
    {
      // When the value is absent this returns the current local time, so an unset value reads
      // differently on each call. The value is stored through DateTime.ToString in the current
      // culture, and that default format drops fractions of a second.
      get { return Convert.ToDateTime(RegKey.GetValue("fromDate", DateTime.Now)); }
      set { RegKey.SetValue("fromDate", value.ToString(), RegistryValueKind.String); }
    }

    public DateTime toDate
    {
      get { return Convert.ToDateTime(RegKey.GetValue("toDate", DateTime.Now)); }
      set { RegKey.SetValue("toDate", value.ToString(), RegistryValueKind.String); }
    }
    /// <summary>
    /// isWeekend and isWorkday both default to false.
    /// </summary>
    public bool isWeekend
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isWeekend", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isWeekend", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool isWorkday
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isWorkday", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isWorkday", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    /// <summary>
    /// There is one unique-values flag per value kind: simple, integer, real, date, bool and
    /// custom. All default to false.
    /// </summary>
    public bool isUniqueValuesSimple
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesSimple", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesSimple", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool isUniqueValuesInteger
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesInteger", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesInteger", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }

    public bool isUniqueValuesReal
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesReal", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesReal", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool isUniqueValuesDate
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesDate", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesDate", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool isUniqueValuesBool
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesBool", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesBool", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool isUniqueValuesCustom
    {
      get { return Convert.ToBoolean(RegKey.GetValue("isUniqueValuesCustom", Convert.ToInt16(false))); }
      set { RegKey.SetValue("isUniqueValuesCustom", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }


    /// <summary>
    /// The character-set flags below all default to false, so a new profile starts with no set
    /// ticked.
    /// </summary>
    public bool chbAZ
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbAZ", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbAZ", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbAZ_Shift
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbAZ_Shift", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbAZ_Shift", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbSymbol
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbSymbol", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbSymbol", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbDigits
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbDigits", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbDigits", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbSpace
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbSpace", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbSpace", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbHexadecimal
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbHexadecimal", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbHexadecimal", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool chbCustom
    {
      get { return Convert.ToBoolean(RegKey.GetValue("chbCustom", Convert.ToInt16(false))); }
      set { RegKey.SetValue("chbCustom", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }

    public string edCustomCharSetValue
    {
      // Convert.ToString yields an empty string when the value is missing.
      get { return Convert.ToString(RegKey.GetValue("edCustomCharSetValue", "")); }
      set { RegKey.SetValue("edCustomCharSetValue", value, RegistryValueKind.String); }
    }
    public string[] edCustomCharSetList
    {
      // Stored as REG_MULTI_SZ with no default. GetValue returns null for a missing name, so this
      // getter yields null rather than an empty array. The cast throws InvalidCastException if the
      // value exists with a different registry kind.
      get { return (string[])RegKey.GetValue("edCustomCharSetList"); }
      set { RegKey.SetValue("edCustomCharSetList", value, RegistryValueKind.MultiString); }
    }
    public int xtraTabControlItem
    {
      // The default string "0" parses to index 0.
      get { return Convert.ToInt32(RegKey.GetValue("xtraTabControlItem", "0")); }
      set { RegKey.SetValue("xtraTabControlItem", value, RegistryValueKind.DWord); }
    }
    public bool rbLength
    {
      // rbLength defaults to true and rbMask to false, so on a new profile only the length option
      // reads as set.
      get { return Convert.ToBoolean(RegKey.GetValue("rbLength", Convert.ToInt16(true))); }
      set { RegKey.SetValue("rbLength", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool rbMask
    {
      get { return Convert.ToBoolean(RegKey.GetValue("rbMask", Convert.ToInt16(false))); }
      set { RegKey.SetValue("rbMask", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public int edLengthValue
    {
      // Defaults to 1 when absent.
      get { return Convert.ToInt32(RegKey.GetValue("edLengthValue", "1")); }
      set { RegKey.SetValue("edLengthValue", value, RegistryValueKind.DWord); }
    }
    public string edMaskValue
    {
      get { return Convert.ToString(RegKey.GetValue("edMaskValue", "")); }
      set { RegKey.SetValue("edMaskValue", value, RegistryValueKind.String); }
    }
    public string[] edMaskList
    {
      // Like edCustomCharSetList, this is null when the value has never been written.
      get { return (string[])RegKey.GetValue("edMaskList"); }
      set { RegKey.SetValue("edMaskList", value, RegistryValueKind.MultiString); }
    }
    public int comboBoxEdit1Index
    {
      // Defaults to index 0 when absent.
      get { return Convert.ToInt32(RegKey.GetValue("comboBoxEdit1Index", "0")); }
      set { RegKey.SetValue("comboBoxEdit1Index", value, RegistryValueKind.DWord); }
    }
    public bool PanelVisible
    {
      get { return false; }
      set {  }
    }

    // checkboxes
    public bool IntegerContainer
    {
      // IntegerContainer is the only container flag that defaults to true; the other five default
      // to false.
      get { return Convert.ToBoolean(RegKey.GetValue("IntegerContainer", Convert.ToInt16(true))); }
      set { RegKey.SetValue("IntegerContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool RealContainer
    {
      get { return Convert.ToBoolean(RegKey.GetValue("RealContainer", Convert.ToInt16(false))); }
      set { RegKey.SetValue("RealContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool DateContainer
    {
      get { return Convert.ToBoolean(RegKey.GetValue("DateContainer", Convert.ToInt16(false))); }
      set { RegKey.SetValue("DateContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool BooleanContainer
    {
      get { return Convert.ToBoolean(RegKey.GetValue("BooleanContainer", Convert.ToInt16(false))); }
      set { RegKey.SetValue("BooleanContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool StringsContainer
    {
      get { return Convert.ToBoolean(RegKey.GetValue("StringsContainer", Convert.ToInt16(false))); }
      set { RegKey.SetValue("StringsContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public bool CustomListContainer
    {
      get { return Convert.ToBoolean(RegKey.GetValue("CustomListContainer", Convert.ToInt16(false))); }
      set { RegKey.SetValue("CustomListContainer", Convert.ToInt16(value), RegistryValueKind.DWord); }
    }
    public adxRegistry(string ARegistryPath)
    {
      // ARegistryPath is relative to HKEY_CURRENT_USER. Passing true opens the key for writing; if
      // it does not exist, CreateSubKey creates it. CreateSubKey("Settings") opens an existing
      // subkey or creates a new one, writable either way. For example, a path of A\B gives
      // HKCU\A\B\Settings.
      RegistryKey Key = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
      if (Key == null)
        Key = Registry.CurrentUser.CreateSubKey(ARegistryPath);
      if (Key != null)
        RegKey = Key.CreateSubKey("Settings");
    }

  }//adxRegistry
  //!==============================================================================================
  public static class Consts
  {
    public const bool ProductCollection_State = true;
    // column type
    public const string arrayaz           = "qwertyuiopasdfghjklzxcvbnm";
    /// <summary>
    /// Each letter pool holds the 26 letters in keyboard row order, lower case in arrayaz and upper
    /// case here.
    /// </summary>
    public const string arrayAZ_Shift     = "QWERTYUIOPASDFGHJKLZXCVBNM";
    /// <summary>
    /// The escaped backslash and the separately joined "\"" literal add a backslash and a double
    /// quote to the symbol pool.
    /// </summary>
    public const string arraySymbols      = "~`!@#$%^&*()_-+|\\{[}]:;"+"\""+"<,>.?/=";
    public const string arrayDigits       = "0123456789";
    public const string arraySpace        = " ";
    /// <summary>
    /// This pool has sixteen characters: the digits 1 to 9, then 0, then A to F in upper case.
    /// </summary>
    public const string arrayHex          = "1234567890ABCDEF";
    
    // warning messages
    public const string errVrongDataType = "The selected range cannot be added to the custom list\r\n because it contains wrong data type or character limit is exceeded.";
    /// <summary>
    /// The limits in this text match Excel's rules for sheet names: at most 31 characters, and none
    /// of : \ / ? * [ ].
    /// </summary>
    public const string err = "One or more items of the custom list cannot be used as worksheet names. \r\n Please, make sure that each item of the custom list: \r\n\r\n - Does not exceed 31 characters. \r\n - Does not contain any of the following characters:  :  \\  /  ?  *  [  or  ]";
    public const string msgEmptyString =  "Please select a character set.";
    public const string msgLongTimePocess = "You selected more than 10 000 cells. It may take a few minutes to fill them with random values. Do you want to proceed?";
    public const string msgLongRange = "The selected range exceeds 100 million cells.\n\rPlease select a smaller range and run the add-in again.";

    /// <summary>
    /// The mix messages are told apart only by their suffix numbers 0 to 4.
    /// </summary>
    public const string msgMixValues0 = "Values in rows of the selected range will be randomly mixed.";
    public const string msgMixValues1 = "Values in columns of the selected range will be randomly mixed.";
    public const string msgMixValues2 = "Whole rows of the selected range will be randomly mixed.";
    public const string msgMixValues3 = "Whole columns of the selected range will be randomly mixed.";
    public const string msgMixValues4 = "Values in the selected range will be randomly mixed in columns and rows.";
    public const string msgRndSelectValues0 = "Specified percentage of rows will be randomly selected.";
    public const string msgRndSelectValues1 = "Specified number of rows will be randomly selected.";
    public const string msgErrorWrongSelection = "The Random Generator for Excel cannot be started now. \r\n Please finish editing the cell and run the addin again.";

    public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";
    public const string msgWarningSelectValidRange = "Please select the valid range.";
    public const string msgWarningProtectedRange = "Some cells haven't been filled.\nPlease make sure the cells are not protected.";
    public const string msgWarningFilterExists = "The selected range contains filtered rows.\n\rPlease select a different range.";
    public const string msgConfirm = "The data from the selected range will be imported in the Custom list.";

    /// <summary>
    /// This is a static field rather than a const. Consts are copied into the code that uses them
    /// at compile time, while this value is read at run time and can be reassigned.
    /// </summary>
    internal static string txtProcessForm = @"Random Generator progress";

    /// <summary>
    /// Callers fill two placeholders with string.Format; the collection variant below takes one.
    /// </summary>
    public const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";
    public const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.";

    // about 
    public const string msgNonActivated = " - NonActivated";
    public const string msgExpired = "trial expired.";
    public const string msgLastDay = "Today is the last day!";
    /// <summary>
    /// {0} is filled with the remaining day count.
    /// </summary>
    public const string msgHaveDays = "You have {0} day(s) left.";
    public const string msgEvaluation = "This is the evaluation version of {0}.";
    public const string msgInstall = "To uninstall the add-in:";
    public const string msgGet = "To get your license, click here.";
    public const string btnOK = "OK";
    public const string btnRegister = "Register";
    public const string btnHelp = "Help";

    // ProgressArea captions
    public const string ProgBarCaptionGen = "Generating random values...";
    public const string ProgBarCaptionFill = "Filling the range...";
    public const string ProgBarCaptionSort = "Sorting...";
    public const string ProgBarCaptionSelect = "Selection...";

    // Add-in commons
    public const string CompanyName                 = "Example Software";

    public const string ProductCollection_Name = "IxneNex.com Add-ins Collection";
    public const string ProductCollection_StateSuffixName = "C";

    public const string ProtKey                     = @"Add-in Express\Excel Add-ins Collection";
    public const string ProductKeyPrefix            = "EACL2";

    public const string ProductBuyPage              = @"http://www.vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
    public const string ProductHomePage             = "http://www.vendor.example/excel-addins-collection/index.php";
    
    public const string ProductUninstallCode        = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
    
    // start add-in commons
    public const string CompanyNameProduct          = "IxneNex.com ";
    public const string ProductName                 = "Random Generator for Microsoft Excel";
    public const string ProductNameShort            = "Random Fill for Excel";
    public const string ProductMajorVersion         = "2";
    public const string ProductMinorVersion         = "1";
    public const string ProductBuild                = "1.33";
    /// <summary>
    /// This constant is joined at compile time from the three parts with dots. Because ProductBuild
    /// itself contains a dot, the result has four dot-separated numbers.
    /// </summary>
    public const string ProductVersion              = ProductMajorVersion + "." + ProductMinorVersion + "." + ProductBuild;
    public const string AltEnter                    = "[ALT+ENTER]";
    public const string msgErrorProtectedSheet      = "";
    
    public const string SupportMailAddress          = "support@vendor.example";
    /// <summary>
    /// The placeholders are address, subject and body, in that order. Nothing here escapes them, so
    /// the subject and body text go into the URI as given.
    /// </summary>
    public const string SupporEmailRequestURI       = @"mailto:{0}?subject={1}&body={2}";

    public const string ProductLicense              = "license.rtf";
    public const string ProductHelpFile             = "help.chm";
    public const string ProductCollectionHelpFile   = "help_cl.chm";

    /// <summary>
    /// According to the inline comments, false maps to the trial suffix letter and true to the
    /// retail one. readonly stops the field from being reassigned, but the dictionary's entries can
    /// still be changed.
    /// </summary>
    public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>
    {
      {false, "T"},  //TRIAL
      {true, "R"}    //RETAIL
    };

    public static string HelpFilename
    {
      // Path.GetFileName keeps only the file-name part of ProductHelpFile. The result is combined
      // with the directory from adxUtils.GetAppDirectory, and this is worked out again on every
      // access.
      get { return Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(ProductHelpFile)); }
    }

    /// <summary>
    /// Like txtProcessForm, this is a static field rather than a const, so it can be changed at run
    /// time.
    /// </summary>
    internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@vendor.example";

    /// <summary>
    /// {0} is filled with the number of trial days left.
    /// </summary>
    public const string trialVersionMessage = "Fully functional trial version: {0} days left";
  }//Consts
}
