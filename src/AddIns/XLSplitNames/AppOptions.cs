/*
 * Holds the options for splitting names: which name parts to produce and whether to add a status
 * column, kept in a per-user registry key, plus fixed lists of titles, suffixes and surname
 * particles. The constructor sets defaults and then calls Load, which replaces them with any
 * stored values and rebuilds the three lists. Save writes back only the two stored values, never
 * the lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace AddinExpress.AddIns.XLSplitNames {
	class AppOptions {
		/// <summary>
		/// Every registry access here is relative to the current user's hive.
		/// </summary>
		public static readonly RegistryKey RootKey = Registry.CurrentUser;

		private static class Defaults {
			public const bool InsertStatusColumn = true;
			public const NamePartValues NameParts = NamePartValues.FirstName | NamePartValues.LastName;
		}

		public NamePartValues NameParts;

		public readonly List<string> Prefixes;
		public readonly List<string> Suffixes;
		public readonly List<string> LastNamePrefixes;

		/// <summary>
		/// Counts each defined NamePartValues member other than None whose bits are all set in
		/// NameParts. With the defaults, FirstName and LastName each count. Set bits that match no
		/// defined member are not counted.
		/// </summary>
		public int NamePartsCount { get {
			int res = 0;
			NamePartValues np = NamePartValues.None;
			foreach (int i in Enum.GetValues(typeof(NamePartValues))) {
				np = (NamePartValues) i;
				if (np != NamePartValues.None && (np & NameParts) == np) {
					res++;
				}
			}
			return res;
		} }

		public bool InsertStatusColumn { get; set; }

		public AppOptions() {
			NameParts = Defaults.NameParts;
			InsertStatusColumn = Defaults.InsertStatusColumn;

			Prefixes = new List<string>();
			Suffixes = new List<string>();
			LastNamePrefixes = new List<string>();

			Load();
		}

		public void Load() {
			RegistryKey key = null;
			try {
				// Opened read-only. When the key is missing, the values set before this call stay
				// in place.
				key = RootKey.OpenSubKey(@"Software\Add-in Express\Split Names for Excel\Options", false);
				if (key != null) {
					InsertStatusColumn = Convert.ToBoolean(key.GetValue("InsertStatusColumn", Defaults.InsertStatusColumn));
					// The (int) unbox needs the stored value to be a DWORD, which is how Save
					// writes it.
					NameParts = (NamePartValues) (int) key.GetValue("ResultNameParts", (int) Defaults.NameParts);
				}
			} finally {
				if (key != null) {
					key.Close();
				}
			}

			// Each list below is split on this separator, and RemoveEmptyEntries drops empty
			// pieces.
			string[] sep_chars = new string[] { "| " };

			// Clearing first lets Load run more than once without duplicating entries.
			Prefixes.Clear();
			Prefixes.AddRange(
                "Mr| Mr.| Sir| Sr| Master| Mrs| Mrs.| Ms| Ms.| Miss| Mme| Sra| Srta| The| Dr| Dr.| Doctor| Hon| Hon.| Honorable| Honourable| Atty| Atty.| Prof| Prof.| Professor| Sen| Sen.| Rep| Rep.| Pres.| Supt.| Gov.| Amb.| Treas.| Sec.| Pte| Pvt| Pvt.| Pfc.| Cpl| Cpl.| Spec.| Sgt.| Ens.| Ensign| Adm.| Maj.| MAJ| LCDR| Capt.| CAPT| CPT| LT| Cmdr.| Cdr.| Lt.| Lt. Col.| LTC| Col.| COL| Brig. Gen.| BG| Maj. Gen.| MG| Lt. Gen.| LTG| Gen.| GEN| Bish.| Br| Br.| Ch.| Chapln| Fr| Fr.| Rabbi| Rev| Revs| Sr| Sr.| Mgr| Msgr| Mons.".Split(sep_chars, StringSplitOptions.RemoveEmptyEntries)
			);

			Suffixes.Clear();
			Suffixes.AddRange(
                "Junior| Jun| Jun.| Jnr| Jnr.| Jr| Jr.| Senior| Snr| Snr.| Sr| Sr.| Esq| Esq.| MD| M.D.| PhD| Ph.D.| DPhil| D.Phil.| LLD| LL.D.| II| 2nd| III| 3rd| IV| 4th| 5th| VI| 6th| Ret| Ret.| USA| USAF| USMC| USN| USCG".Split(sep_chars, StringSplitOptions.RemoveEmptyEntries)
			);

			LastNamePrefixes.Clear();
            LastNamePrefixes.AddRange("am| aus| d'| da| dal| de| del| della| der| des| di| do| dos| du| el| la| las| le| les| li| lo| los| Mac| Mag| Mc| Mhic| Mhig| Maol| Mael| Mug| O'| van| vel| ver| vom| von| zu| zum| zur".Split(sep_chars, StringSplitOptions.RemoveEmptyEntries));
		}

		public void Save() {
			RegistryKey key = null;
			try {
				key = RootKey.CreateSubKey(@"Software\Add-in Express\Split Names for Excel\Options", RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (key != null) {
					// The bool is stored as a DWORD of 1 or 0, and Load's Convert.ToBoolean turns
					// any nonzero value back into true.
					key.SetValue("InsertStatusColumn", InsertStatusColumn, RegistryValueKind.DWord);
					key.SetValue("ResultNameParts", (int) NameParts, RegistryValueKind.DWord);
				}
			} finally {
				if (key != null) {
					key.Close();
				}
			}
		}
	}
}
