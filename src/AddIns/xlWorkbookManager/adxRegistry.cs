/*
 * Opens a writable Settings subkey under a current-user registry path, creating the path and the
 * subkey when they are missing. It exposes a first-start flag stored there as a DWORD.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace AddinExpress.AddIns.xlWorkbookManager
{
	public class adxRegistry
	{
		#region constructors
		public adxRegistry(string ARegistryPath)
		{
			RegKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
			if (RegKey == null)
				RegKey = Registry.CurrentUser.CreateSubKey(ARegistryPath);

			// RegK only tests whether Settings exists; either branch leaves RegKey pointing at a
			// writable Settings subkey.
			RegistryKey RegK = RegKey.OpenSubKey(ADXREG_SUBKEYSETTINGS, true);
			if (RegK == null)
			{
				RegKey = RegKey.CreateSubKey(ADXREG_SUBKEYSETTINGS);
			}
			else
			{
				RegKey = RegKey.OpenSubKey(ADXREG_SUBKEYSETTINGS, true);
			}
		}
		#endregion constructors
		#region registry value properties

		#region ADXREG_FIRSTSTART
		/// Wizard first start value
		const string ADXREG_FIRSTSTART = "FirstStart";
		/// Wizard first start default value
		const bool ADXREG_FIRSTSTART_DEF = true;
		/// Wizard first start registry value

        public bool FirstStart
        {
            get
            {
                // A missing value falls back to Convert.ToInt16(true), which is 1, so the first
                // read returns true. Any stored non-zero number reads as true and 0 reads as
                // false.
                return Convert.ToBoolean(RegKey.GetValue(ADXREG_FIRSTSTART, Convert.ToInt16(ADXREG_FIRSTSTART_DEF)));
            }
            set
            {
                // Stores 1 for true and 0 for false.
                RegKey.SetValue(ADXREG_FIRSTSTART, Convert.ToInt16(value), RegistryValueKind.DWord);
            }
        }
        #endregion ADXREG_FIRSTSTART

		#region ADXREG_ITEMVISIBLE

        /// <summary>
        /// Not backed by the registry: the getter always returns false and the setter discards the
        /// value.
        /// </summary>
        public bool ItemVisible
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

		#endregion ADXREG_ITEMVISIBLE

        #endregion registry value properties
        #region private
        //registry
        private RegistryKey RegKey;
        #region ADXREG_SUBKEYSETTINGS
		/// Registry Settings SubKey value
		const string ADXREG_SUBKEYSETTINGS = "Settings";
        #endregion ADXREG_SUBKEYSETTINGS
        #endregion private
	}
}
