/*
 * Stores the add-in's user options in the current user's registry, under a Settings subkey of the
 * path passed to the constructor. Each property reads or writes that key directly on every access,
 * with nothing cached. Flags are stored as DWORD 0 or 1 and fall back to a default for each option
 * when the value is absent. Character lists are stored as multi-string values, and the case choice
 * is stored as a string. The constructor must open or create the key before any property is used.
 */
using System;
using Microsoft.Win32;

namespace AddinExpress.AddIns.xlDataManager
{
	public class adxRegistry
	{
		/// <summary>
		/// Shared by all the properties. It stays null if the constructor could not open or create
		/// the parent key, and in that case every property except PanelVisible throws
		/// NullReferenceException.
		/// </summary>
		private RegistryKey RegKey;

		public bool FirstStart
		{
			get 
			{
				// When the value is missing, GetValue returns the supplied default,
				// Convert.ToInt16(true) = 1, which Convert.ToBoolean turns into true. A stored
				// DWORD comes back as an int, so 0 reads as false and any nonzero value reads as
				// true.
				return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true)));
			}
			set
			{
				// Stores the flag as 1 or 0 of kind DWord. Every flag property below follows the
				// same read and write pattern; only the value name and the default differ.
				RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		public bool Enable
		{
			get { return Convert.ToBoolean(RegKey.GetValue("Enable", Convert.ToInt16(true))); }
			set { RegKey.SetValue("Enable", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		/// <summary>
		/// The default is on when the value is absent, as it also is for Enable, chTextToNumber,
		/// chChangeCaseUpper, chRemoveNonPrintingCharacters and navBarGroup1Expanded; the other
		/// flags default to off.
		/// </summary>
		public bool chTrimTrailingLeadingSpaces
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chTrimTrailingLeadingSpaces", Convert.ToInt16(true)));}
			set { RegKey.SetValue("chTrimTrailingLeadingSpaces", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chTrimSpacesBetween
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chTrimSpacesBetween", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chTrimSpacesBetween", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chRemoveNbsp
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveNbsp", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chRemoveNbsp", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chTextToNumber
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chTextToNumber", Convert.ToInt16(true)));}
			set { RegKey.SetValue("chTextToNumber", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chCharSetToSymbol
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chCharSetToSymbol", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chCharSetToSymbol", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chCarriageReturnToSymbol
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chCarriageReturnToSymbol", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chCarriageReturnToSymbol", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chChangeCaseUpper
		{
			// Defaults to true, which agrees with cbCase defaulting to "UPPERCASE", the same text
			// as Consts.CaseUpper.
			get { return Convert.ToBoolean(RegKey.GetValue("chChangeCaseUpper", Convert.ToInt16(true)));}
			set { RegKey.SetValue("chChangeCaseUpper", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chChangeCaseLower
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chChangeCaseLower", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chChangeCaseLower", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chChangeCaseProper
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chChangeCaseProper", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chChangeCaseProper", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chChCapitalizeEachCell
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chChCapitalizeEachCell", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chChCapitalizeEachCell", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}
		
		public bool chRemoveNonPrintingCharacters
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveNonPrintingCharacters", Convert.ToInt16(true)));}
			set { RegKey.SetValue("chRemoveNonPrintingCharacters", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chRemoveDigitalCharacters
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveDigitalCharacters", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chRemoveDigitalCharacters", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chRemoveLetterCharacters
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveLetterCharacters", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chRemoveLetterCharacters", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chRemoveSymbolCharacters
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveSymbolCharacters", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chRemoveSymbolCharacters", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool chRemoveCustomCharacters
		{
			get { return Convert.ToBoolean(RegKey.GetValue("chRemoveCustomCharacters", Convert.ToInt16(false)));}
			set { RegKey.SetValue("chRemoveCustomCharacters", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool navBarGroup1Expanded
		{
			get { return Convert.ToBoolean(RegKey.GetValue("navBarGroup1Expanded", Convert.ToInt16(true)));}
			set { RegKey.SetValue("navBarGroup1Expanded", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public bool navBarGroup2Expanded
		{
			get { return Convert.ToBoolean(RegKey.GetValue("navBarGroup2Expanded", Convert.ToInt16(false)));}
			set { RegKey.SetValue("navBarGroup2Expanded", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}
		public bool navBarGroup3Expanded
		{
			get { return Convert.ToBoolean(RegKey.GetValue("navBarGroup3Expanded", Convert.ToInt16(false)));}
			set { RegKey.SetValue("navBarGroup3Expanded", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}
		public bool navBarGroup4Expanded
		{
			get { return Convert.ToBoolean(RegKey.GetValue("navBarGroup4Expanded", Convert.ToInt16(false)));}
			set { RegKey.SetValue("navBarGroup4Expanded", Convert.ToInt16(value), RegistryValueKind.DWord);}
		}

		public string[] cbCharSet
		{
			// No default is given, so a missing value returns null and the cast yields null;
			// callers must handle null, for example on first run. A value stored as a different
			// kind makes the cast throw InvalidCastException.
			get { return (string[])RegKey.GetValue("cbCharSet"); }
			// RegistryKey.SetValue throws ArgumentNullException for a null value, so the caller
			// must pass an array, even an empty one.
			set { RegKey.SetValue("cbCharSet", value, RegistryValueKind.MultiString);}
		}
		public string[] cbChar1
		{
			get { return (string[])RegKey.GetValue("cbChar1");}
			set { RegKey.SetValue("cbChar1", value, RegistryValueKind.MultiString);}
		}
		public string[] cbChar2
		{
			get { return (string[])RegKey.GetValue("cbChar2");}
			set { RegKey.SetValue("cbChar2", value, RegistryValueKind.MultiString);}
		}
		public string[] cbCustomCharacters
		{
			get { return (string[])RegKey.GetValue("cbCustomCharacters");}
			set { RegKey.SetValue("cbCustomCharacters", value, RegistryValueKind.MultiString);}
		}

		public string cbCase
		{
			// Convert.ToString turns the stored value, or the "UPPERCASE" default when the value
			// is absent, into text; no check is made that the text matches one of the case
			// captions.
			get { return Convert.ToString(RegKey.GetValue("cbCase", "UPPERCASE")); }
			set { RegKey.SetValue("cbCase", value, RegistryValueKind.String); }
		}

		public bool PanelVisible
		{
			// This property never touches the registry: the getter always returns false and the
			// setter discards its value.
			get { return false; }
			set { }
		}

		public adxRegistry(string ARegistryPath)
		{	
			// OpenSubKey with write access set to true returns null when the key is missing, so
			// the key is then created instead; Root ends up null only if creation also fails.
			RegistryKey Root = Registry.CurrentUser.OpenSubKey(ARegistryPath, true) ?? Registry.CurrentUser.CreateSubKey(ARegistryPath);
			// CreateSubKey opens Settings if it already exists and creates it otherwise, returning
			// a writable key in both cases, so the property setters can write to it.
			if (Root != null) RegKey = Root.CreateSubKey("Settings");
		}
	}
}
