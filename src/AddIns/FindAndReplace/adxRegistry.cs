/*
 * Stores the find-and-replace settings as values under a Settings subkey of a per-user registry
 * path. The constructor opens the given path under HKEY_CURRENT_USER with write access, or creates
 * it if it is absent, and then opens or creates Settings beneath it. Each property then reads or
 * writes one named value of that key directly, with no caching, so every get and set goes to the
 * registry. Flags are stored as DWORDs of 0 or 1, lists as multi-strings and texts as plain
 * strings. A getter falls back to a fixed default when its value has never been written.
 */
using System;
using Microsoft.Win32;

namespace AddinExpress.AddIns.FindAndReplace
{
    public class adxRegistry
    {
        /// <summary>
        /// The Settings subkey opened by the constructor and used by every property; all reads and
        /// writes go through it.
        /// </summary>
        private RegistryKey RegKey;
        public bool rbFormula 
        {
            // Booleans pass through Convert.ToInt16, so false is stored as 0 and true as 1. The
            // default given to GetValue is in the same Int16 form, so Convert.ToBoolean receives a
            // number whether or not the value exists.
            get { return Convert.ToBoolean(RegKey.GetValue("rbFormula", Convert.ToInt16(false))); }
            set { RegKey.SetValue("rbFormula", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbValue
        {
            // Defaults differ by flag: rbValue, rbRows, rbSelectActive, rbSelection and FirstStart
            // read as true when missing, and the other flags read as false.
            get { return Convert.ToBoolean(RegKey.GetValue("rbValue", Convert.ToInt16(true))); }
            set { RegKey.SetValue("rbValue", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbComment
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbComment", Convert.ToInt16(false))); }
            set { RegKey.SetValue("rbComment", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbHyperlink
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbHyperlink", Convert.ToInt16(false))); }
            set { RegKey.SetValue("rbHyperlink", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbRows
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbRows", Convert.ToInt16(true))); }
            set { RegKey.SetValue("rbRows", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbColumns
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbColumns", Convert.ToInt16(false))); }
            set { RegKey.SetValue("rbColumns", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool chMatchCase
        {
            get { return Convert.ToBoolean(RegKey.GetValue("chMatchCase", Convert.ToInt16(false))); }
            set { RegKey.SetValue("chMatchCase", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool chEntireCell
        {
            get { return Convert.ToBoolean(RegKey.GetValue("chEntireCell", Convert.ToInt16(false))); }
            set { RegKey.SetValue("chEntireCell", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbSelectAll
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbSelectAll", Convert.ToInt16(false))); }
            set { RegKey.SetValue("rbSelectAll", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }

        public bool rbSelectActive
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbSelectActive", Convert.ToInt16(true))); }
            set { RegKey.SetValue("rbSelectActive", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }
        public bool rbSelection
        {
            get { return Convert.ToBoolean(RegKey.GetValue("rbSelection", Convert.ToInt16(true))); }
            set { RegKey.SetValue("rbSelection", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }
        public string[] ListFind
        {
            // Returns null when ListFind has never been saved, because GetValue is given no
            // default here.
            get { return (string[])RegKey.GetValue("ListFind"); }
            set { RegKey.SetValue("ListFind", value, RegistryValueKind.MultiString);}
        }
        public string[] ListReplace
        {
            get { return (string[])RegKey.GetValue("ListReplace"); }
            set { RegKey.SetValue("ListReplace", value, RegistryValueKind.MultiString); }
        }
        public string edFindText
        {
            // Missing text reads back as an empty string, not null.
            get { return (string)RegKey.GetValue("edFindText", ""); }
            set { RegKey.SetValue("edFindText", value, RegistryValueKind.String); }
        }
        public string edReplaceText
        {
            get { return (string)RegKey.GetValue("edReplaceText", ""); }
            set { RegKey.SetValue("edReplaceText", value, RegistryValueKind.String); }
        }
        public bool PanelVisible
        {
            get { return false; }
            set { }
        }
        public short chUseShortCut
        {
            // Unlike the flags, this is read back as a short, so a stored number other than 0 or 1
            // is returned as it is; the default is 1.
            get { return Convert.ToInt16(RegKey.GetValue("chUseShortCut", Convert.ToInt16(true))); }
            set { RegKey.SetValue("chUseShortCut", value, RegistryValueKind.DWord); }
        }
		public bool FirstStart
		{
			get { return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true))); }
            set { RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord); }
		}

        public adxRegistry(string ARegistryPath)
        {
            // The true argument asks for write access, which the setters need; when the path does
            // not exist OpenSubKey returns null and CreateSubKey makes it.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            if (regKey == null)
            {
                regKey = Registry.CurrentUser.CreateSubKey(ARegistryPath);
            }

            if (regKey != null)
            {
                // CreateSubKey also opens Settings when it already exists, so values saved earlier
                // are kept.
                RegKey = regKey.CreateSubKey("Settings");
            }
        }
    }
}
