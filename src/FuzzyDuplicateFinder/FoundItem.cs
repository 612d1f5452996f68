/*
 * Keeps cell values with their addresses and writes replacement text back to Excel. SearchItem
 * holds a cell's raw value, its trimmed form and its addresses; SearchItems is an untyped list of
 * them. An item's Owner links back to the list, so changing NewValue flags the list as updated.
 * Sorting with SearchItem's comparison groups equal values, which GetOftenUsedValue relies on.
 * SetExcelValue and ResetExcelValue activate the item's sheet, find the cell and replace either
 * the whole value or, for partial items, each occurrence of NewValue inside it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.FuzzyDuplicateFinder
{
	#region SearchItems
	/// <summary>
	/// Класс определяет коллекцию объектов SearchItem
	/// </summary>
	internal class SearchItems : System.Collections.ArrayList
	{
		/// <summary>
		/// Set by SearchItem.NewValue when an item's value changes; cleared only by assigning
		/// IsUpdated.
		/// </summary>
		private bool fIsUpdated;
		private bool fOwnObjects;
		internal bool IsUpdated
		{
			get { return fIsUpdated; }
			set { fIsUpdated = value; }
		}

		internal AddinModule module
		{
			get { return AddinModule.CurrentInstance; }
		}

		public SearchItems(bool ownObjects)
		{
			this.fOwnObjects = ownObjects;
		}

		internal void Dispose()
		{
			base.Clear();
		}

		/// <summary>
		/// Sets the item's Owner so its NewValue setter can flag this list; null is ignored, and 0
		/// is returned in every case.
		/// </summary>
		internal int AddObject(SearchItem obj)
		{
			if (obj != null)
			{
				obj.Owner = this;
				base.Add((SearchItem)obj);
			}
			return 0;
		}

		/// <summary>
		/// Copies references only and leaves each item's Owner as it was.
		/// </summary>
		internal void AddItems(SearchItems items)
		{
			foreach (SearchItem item in items)
			{
				base.Add((SearchItem)item);
			}
		}

		internal void SetUpdatedState(bool isUpdated)
		{

			foreach (SearchItem item in this)
			{
				item.Updated = isUpdated;
			}
		}

		/// <summary>
		/// Counts runs of equal adjacent values and returns the longest, so the list must be sorted
		/// to get the most frequent value. A, A, B, B, B gives B; on a tie the earlier run wins,
		/// since only a strictly longer run replaces it. An empty list gives an empty string.
		/// </summary>
		internal string GetOftenUsedValue()
		{
			string currentValue = string.Empty;
			int currentCount = 0;
			int oftenCount = 0;
			string oftenValue = string.Empty;

			foreach (SearchItem item in this)
			{
				if (currentValue == item.Value)
				{
					currentCount++;
				}
				else
				{
					if (currentCount > oftenCount)
					{
						oftenCount = currentCount;
						oftenValue = currentValue;
					}
					currentValue = item.Value;
					currentCount = 1;
				}

			}

			// The final run is checked only here, because the loop compares a run when the next
			// one begins.
			if (currentCount > oftenCount)
				return currentValue;
			return oftenValue;

		}
	}
	#endregion

	#region SearchItem
	/// <summary>
	/// Класс определяет элемент коллекции SearchItems
	/// </summary>
	internal class SearchItem : System.IComparable
	{

		private string fAddress = string.Empty;
		private string fAddressA1 = string.Empty;
		private string fExternalAddress = string.Empty;
		private string fWorkbookName = string.Empty;
		private string fWorksheetName = string.Empty;

		private string fValue = string.Empty;
		private string fOriginalValue = string.Empty;
		private string fNewValue = string.Empty;
		/// <summary>
		/// Must be set before NewValue changes, since its setter writes to the owner.
		/// </summary>
		private SearchItems fOwner;
		private bool fUpdated;
		private bool fIsApply;
		private bool fChanged;
		private bool fPartial;
		private int fLen;

		internal System.EventHandler OnChanged;
		internal System.EventHandler OnApply;

		/// <summary>
		/// Starts as the untrimmed value; partial writes search the cell for this text.
		/// </summary>
		internal string NewValue
		{
			get { return fNewValue; }
			set
			{
				if (value != fNewValue)
				{
					fNewValue = value;
					fOwner.IsUpdated = true;
				}
			}
		}

		internal SearchItems Owner
		{
			get { return fOwner; }
			set { fOwner = value; }
		}

		internal string Value
		{
			get { return fValue; }
		}


		internal string Address
		{
			get { return fAddress; }
		}

		internal string ExternalAddress
		{
			get { return fExternalAddress; }
		}


		internal string WorkbookName
		{
			get { return fWorkbookName; }
		}

		internal string WorksheetName
		{
			get { return fWorksheetName; }
		}

		internal string AddressA1
		{
			get { return fAddressA1; }
		}

		internal bool Updated
		{
			get { return this.fUpdated; }
			set { this.fUpdated = value; }
		}

		internal bool IsApply
		{
			get { return this.fIsApply; }
			// Raises OnApply on every assignment, even when the value is unchanged; Changed
			// behaves the same with OnChanged.
			set
			{
				this.fIsApply = value;
				if (this.OnApply != null)
					this.OnApply(this, null);
			}
		}

		internal bool Changed
		{
			get { return fChanged; }
			set
			{
				fChanged = value;
				if (OnChanged != null)
					OnChanged(this, null);
			}
		}

		internal int Len
		{
			get { return fLen; }
		}

		internal bool Partial
		{
			get { return fPartial; }
			set { fPartial = value; }
		}

		public SearchItem(string AValue, string AAddressLocal, bool APartial, string AWorksheetName, string AAddressA1)
		{
			fChanged = false;
			fUpdated = false;
			fIsApply = false;

			fNewValue = AValue;

			// TrimEnd with null trims trailing whitespace, so Value and Len ignore trailing spaces
			// while NewValue keeps them.
			fValue = AValue.TrimEnd((char[])(null));
			fLen = fValue.Length;
			fAddress = AAddressLocal;
			fAddressA1 = AAddressA1;
			fPartial = APartial;
			fWorksheetName = AWorksheetName;
		}


		/// <summary>
		/// Splits ExternalAddress such as "[Book.xlsx]Sheet1!$A$1" into workbook "Book.xlsx", sheet
		/// "Sheet1" and address "$A$1"; without brackets both names become empty.
		/// </summary>
		internal void ParseAddress()
		{

			if ((ExternalAddress.IndexOf('[') >= 0) && (ExternalAddress.IndexOf(']') > 0))
			{
				fWorkbookName = ExternalAddress.Substring(ExternalAddress.IndexOf('[') + 1, ExternalAddress.IndexOf(']') - ExternalAddress.IndexOf('[') - 1);
			}
			else
			{
				fWorkbookName = string.Empty;
			}


			if ((fWorkbookName != string.Empty) && (ExternalAddress.IndexOf('!') > 0))
			{
				fWorksheetName = ExternalAddress.Substring(ExternalAddress.IndexOf(']') + 1, ExternalAddress.IndexOf('!') - ExternalAddress.IndexOf(']') - 1);
			}
			else
			{
				fWorksheetName = string.Empty;
			}
			// The cell address is the text after '!', or the whole address when there is none.
			fAddress = ExternalAddress.Substring(ExternalAddress.IndexOf('!') + 1);
		}


		/// <summary>
		/// Returns true only when a value was written; false when the sheet cannot be activated,
		/// info.AppObject is null, the partial text is absent or Excel throws, since errors are
		/// swallowed.
		/// </summary>
		internal bool SetExcelValue(Excel.Application xlApp, string newCellValue, AdxThreadInfo info)
		{
			bool result = false;
			string cAddress = Address;
			if (Utils.SheetActivate(xlApp, this.WorksheetName))
			{
				// The A1 address becomes a relative R1C1 reference, passed through
				// Utils.ConvertLocalR1C1 and then info.AppObject.Method5, whose result is the
				// address actually opened.
				string R1C1cellAddress = Utils.ConvertLocalR1C1((string)xlApp.ConvertFormula(this.AddressA1, Excel.XlReferenceStyle.xlA1, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceType.xlRelative, Type.Missing));
				if (info.AppObject != null)
				{
					cAddress = (string)info.AppObject.Method5(R1C1cellAddress);
					Excel.Range xlCell = xlApp.get_Range(cAddress, Type.Missing);
					if (xlCell != null)
					{
						string xlValue = Convert.ToString((object)xlCell.Value);
						result = false;
						try
						{
							if (!this.Partial)
							{
								xlCell.Value = newCellValue;
								result = true;
							}
							else
								if ((xlValue != null) && (xlValue.IndexOf(this.NewValue) >= 0))
								{
									// Replaces every occurrence: cell "ab ab" with NewValue "ab"
									// and new text "x" becomes "x x".
									xlValue = xlValue.Replace(this.NewValue, newCellValue);
									xlCell.Value = xlValue;
									result = true;
								}
						}
						catch { }
						// Runs even when the write failed, because the exception is caught above.
						AddinExpress.Addins.Common.adxUtils.ReleaseComObject(xlCell);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Like SetExcelValue but opens AddressA1 directly, with no R1C1 conversion or AppObject.
		/// </summary>
		internal bool ResetExcelValue(Excel.Application xlApp, string newValue)
		{
			bool result = false;
			string cAddress = AddressA1;
			if (Utils.SheetActivate(xlApp, this.WorksheetName))
			{
				Excel.Range xlCell = xlApp.get_Range(cAddress, Type.Missing);
				if (xlCell != null)
				{
					string xlValue = Convert.ToString((object)xlCell.Value);
					result = false;
					try
					{
						if (!this.Partial)
						{
							xlCell.Value = newValue;
							result = true;
						}
						else
							if ((xlValue != null) && (xlValue.IndexOf(this.NewValue) >= 0))
						{
							xlValue = xlValue.Replace(this.NewValue, newValue);
							xlCell.Value = xlValue;
							result = true;
						}
					}
					catch { }
					AddinExpress.Addins.Common.adxUtils.ReleaseComObject(xlCell);
				}
			}
			return result;
		}

		#region Члены IComparable

		/// <summary>
		/// Culture-sensitive comparison of the trimmed values.
		/// </summary>
		int IComparable.CompareTo(Object obj)
		{
			return this.fValue.CompareTo((obj as SearchItem).fValue);
		}




		#endregion
	}
	#endregion
}
