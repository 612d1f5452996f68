using System.Collections.Generic;
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using AddinExpress.AddIns.xlMergeCellsWizard;

namespace AddinExpress.AddIns.xlMergeCellsWizard
{
    /// <summary>
    /// Working with the registry
    /// </summary>
    public class adxRegistry
    {
        /// <summary>
        /// Points at the Settings subkey; it stays null if the base key could neither be opened nor
        /// created, and every property then throws on use.
        /// </summary>
        Microsoft.Win32.RegistryKey RegKey; // main account

/// First start
public bool FirstStart {
    get{ // fetch the value
        // Booleans are stored as DWORD 0 or 1; a missing value yields the default, so FirstStart
        // reads true until it is written.
        return Convert.ToBoolean(RegKey.GetValue("FirstStart",Convert.ToInt16(true)));
    } // get
    set {// write the value
    RegKey.SetValue("FirstStart",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// FirstStart
/// Line breaks
public bool rbLineBreakSep {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("rbLineBreakSep",Convert.ToInt16(true)));
    } // get
    set {// write the value
    RegKey.SetValue("rbLineBreakSep",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// rbLineBreakSep
/// Comma
public bool rbCommaSep {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("rbCommaSep",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("rbCommaSep",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// rbCommaSep
/// Space
public bool rbSpaceSep {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("rbSpaceSep",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("rbSpaceSep",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// rbSpaceSep
/// Semicolon
public bool rbSemicolonSep {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("rbSemicolonSep",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("rbSemicolonSep",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// rbSemicolonSep
/// Custom
public bool rbOtherSep {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("rbOtherSep",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("rbOtherSep",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// rbOtherSep
/// List
public string[] cbSeparatorList {
    get{ // fetch the value
        // Returns null when the value is missing; a value stored with a type other than
        // multi-string makes the cast throw.
        return (string[])RegKey.GetValue("cbSeparatorList");
    } // get
    set {// write the value
    RegKey.SetValue("cbSeparatorList",value,Microsoft.Win32.RegistryValueKind.MultiString);
    }// set 
}// cbSeparatorList
/// Part
public string cbSeparatorValue {
    get{ // fetch the value
        return Convert.ToString(RegKey.GetValue("cbSeparatorValue",""));
    } // get
    set {// write the value
    RegKey.SetValue("cbSeparatorValue",value,Microsoft.Win32.RegistryValueKind.String);
    }// set 
}// cbSeparatorValue
/// List
public string[] cbMethodList {
    get{ // fetch the value
        return (string[])RegKey.GetValue("cbMethodList");
    } // get
    set {// write the value
    RegKey.SetValue("cbMethodList",value,Microsoft.Win32.RegistryValueKind.MultiString);
    }// set 
}// cbMethodList
/// Part
public string cbMethodValue {
    get{ // fetch the value
        return Convert.ToString(RegKey.GetValue("cbMethodValue",""));
    } // get
    set {// write the value
    RegKey.SetValue("cbMethodValue",value,Microsoft.Win32.RegistryValueKind.String);
    }// set 
}// cbMethodValue
/// List
public string[] cbDirectionList {
    get{ // fetch the value
        return (string[])RegKey.GetValue("cbDirectionList");
    } // get
    set {// write the value
    RegKey.SetValue("cbDirectionList",value,Microsoft.Win32.RegistryValueKind.MultiString);
    }// set 
}// cbDirectionList
/// Part
public string cbDirectionValue {
    get{ // fetch the value
        // A missing value falls back to the "row by row" direction text.
        return Convert.ToString(RegKey.GetValue("cbDirectionValue","row by row"));
    } // get
    set {// write the value
    RegKey.SetValue("cbDirectionValue",value,Microsoft.Win32.RegistryValueKind.String);
    }// set 
}// cbDirectionValue
/// Clear content
public bool chClear {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("chClear",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("chClear",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// chClear
/// Merge areas
public bool chMerge {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("chMerge",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("chMerge",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// chMerge
/// Ignore empty cells
public bool chIgnoreEmptyCells {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("chIgnoreEmptyCells",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("chIgnoreEmptyCells",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// chIgnoreEmptyCells
/// Wrap text
public bool chWrapText {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("chWrapText",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("chWrapText",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// chWrapText
/// Create Backup Copy
public bool chBackUpWorksheet {
    get{ // fetch the value
        return Convert.ToBoolean(RegKey.GetValue("chBackUpWorksheet",Convert.ToInt16(false)));
    } // get
    set {// write the value
    RegKey.SetValue("chBackUpWorksheet",Convert.ToInt16(value),Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// chBackUpWorksheet
/// mainFormLocationX
public int mainFormLocationX {
    get{ // fetch the value
        // The string default "0" is converted by Convert.ToInt32, so a missing location reads as
        // 0.
        return Convert.ToInt32(RegKey.GetValue("mainFormLocationX","0"));
    } // get
    set {// write the value
    RegKey.SetValue("mainFormLocationX",value,Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// mainFormLocationX
/// mainFormLocationY
public int mainFormLocationY {
    get{ // fetch the value
        return Convert.ToInt32(RegKey.GetValue("mainFormLocationY","0"));
    } // get
    set {// write the value
    RegKey.SetValue("mainFormLocationY",value,Microsoft.Win32.RegistryValueKind.DWord);
    }// set 
}// mainFormLocationY

        /// <summary>
        /// Constructor with an argument - a path to the registry
        /// </summary>
        /// <param name="ARegistryPath">Path to the registry</param>
        public adxRegistry(string ARegistryPath)
        {
            // Opens the key writable under HKCU and falls back to creating it when opening returns
            // null.
            Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            if (myKey == null)
            {
                // if through Group Policy or antivirus program is blocked
                myKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ARegistryPath);
            }
            // Settings is created or opened below the base key, so all values live under
            // ARegistryPath\Settings.
            if (myKey != null) 
                RegKey = myKey.CreateSubKey("Settings");
        }

    } // adxRegistry
} // namespace
