/*
 * Persists form-control settings as values in a Settings subkey under a path the caller gives, in
 * the current user's hive. Every property reads or writes the registry at the moment it is used,
 * with no caching, so a value that is set is seen by the next get at once. A missing value yields
 * the default written into its getter. Booleans are stored as DWORD 1 or 0.
 */
using System;
using Microsoft.Win32;

namespace AddinExpress.AddIns.xlRandomSortNet {
	public class adxRegistry {
		/// <summary>
		/// The Settings subkey, opened writable by the constructor and held for the object's
		/// lifetime.
		/// </summary>
		RegistryKey RegKey;

		public bool FirstStart {
			get {
				// The default is the Int16 value 1. Convert.ToBoolean maps any nonzero number to
				// true and 0 to false.
				return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true)));
			}

			set {
				RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// This value is not stored: the getter always returns false and the setter discards its
		/// value.
		/// </summary>
		public bool PanelVisible {
			get {
				return false;
			}

			set {
			}
		}

		public int spinEdit1Value {
			get {
				// The default is the string "1", which Convert.ToInt32 parses. A stored DWORD
				// comes back as an int directly.
				return Convert.ToInt32(RegKey.GetValue("spinEdit1Value", "1"));
			}

			set {
				RegKey.SetValue("spinEdit1Value", value, RegistryValueKind.DWord);
			}
		}

		public bool checkEdit1 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("checkEdit1", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("checkEdit1", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public int spinEdit2Value  {
			get {
				return Convert.ToInt32(RegKey.GetValue("spinEdit2Value", "1"));
			}

			set {
				RegKey.SetValue("spinEdit2Value", value, RegistryValueKind.DWord);
			}
		}

		public bool checkEdit2 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("checkEdit2", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("checkEdit2", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool navBarGroup1 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("navBarGroup1", Convert.ToInt16(true)));
			}

			set {
				RegKey.SetValue("navBarGroup1", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool navBarGroup2 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("navBarGroup2", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("navBarGroup2", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chNumberOfRows {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chNumberOfRows", Convert.ToInt16(true)));
			}

			set {
				RegKey.SetValue("chNumberOfRows", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chPercentage {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chPercentage", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chPercentage", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public decimal edRandPercentValue {
			get {
				// Kept as a string value rather than a DWORD, so fractional percentages survive.
				// ToString and Convert.ToDecimal both use the current culture, so a value such as
				// 12.5 round-trips while the culture stays the same.
				return Convert.ToDecimal(RegKey.GetValue("edRandPercentValue", "10"));
			}

			set {
				RegKey.SetValue("edRandPercentValue", value.ToString(), RegistryValueKind.String);
			}
		}

		public int edRandRowsValue {
			get {
				// Gives 5 rows when the value is missing.
				return Convert.ToInt32(RegKey.GetValue("edRandRowsValue", "5"));
			}

			set {
				RegKey.SetValue("edRandRowsValue", value, RegistryValueKind.DWord);
			}
		}

		public bool chSelColumns {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chSelColumns", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chSelColumns", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chSelRows {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chSelRows", Convert.ToInt16(true)));
			}

			set {
				RegKey.SetValue("chSelRows", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chSelSells {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chSelSells", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chSelSells", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chEditSort1 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chEditSort1", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chEditSort1", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chEditSort2 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chEditSort2", Convert.ToInt16(true)));
			}

			set {
				RegKey.SetValue("chEditSort2", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chEditSort3 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chEditSort3", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chEditSort3", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chEditSort4 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chEditSort4", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chEditSort4", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool chEditSort5 {
			get {
				return Convert.ToBoolean(RegKey.GetValue("chEditSort5", Convert.ToInt16(false)));
			}

			set {
				RegKey.SetValue("chEditSort5", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// Opens the path writable and creates it when OpenSubKey returns null, then opens or
		/// creates Settings beneath it. CreateSubKey opens an existing key instead of failing, so a
		/// new instance reuses values already stored.
		/// </summary>
		public adxRegistry(string ARegistryPath) {
			RegistryKey RegRootKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);

			if (RegRootKey == null) {
				RegRootKey = Registry.CurrentUser.CreateSubKey(ARegistryPath);
			}

			if (RegRootKey != null) {
				RegKey = RegRootKey.CreateSubKey("Settings");
			}
		}
	}
}
