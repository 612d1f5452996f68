/*
 * Collapses each run of whitespace in constant text cells to its first character and counts the
 * characters removed.
 */
using System;

using System.Text;

using eXcel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.xlDataManager
{
	internal class RemoveIterativeSpaces : DataManagerOperation
	{
		#region Private variables
		private int trimmedValuesCount;
		#endregion

		#region Constructors
		internal RemoveIterativeSpaces(DataManager DataManager) : base(DataManager) { }
		#endregion
		#region Private methods
		/// <summary>
		/// Keeps the first whitespace character of a run and drops the rest, so its kind is kept;
		/// e.g. "a  \t b" becomes "a b", and "a\t b" becomes "a\tb".
		/// </summary>
		private string Exclude(string value)
		{
			StringBuilder Result = new StringBuilder();
			bool prevIsSpace = false;

			for (int i = 0; i < value.Length; i++)
			{
				char ch = value[i];
				bool isSpace = (Char.IsWhiteSpace(ch) && !(prevIsSpace));

				if ((!Char.IsWhiteSpace(ch)) || isSpace)
				{
					Result.Append(ch);
				}
				if (Char.IsWhiteSpace(ch))
					prevIsSpace = true;
				else
					prevIsSpace = false;
			}
			return Result.ToString();
		}
		#endregion

		#region override methods
		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}
		/// <summary>
		/// When a direct write fails, the cell is switched to Text format ("@") for the write and
		/// its number format restored afterwards.
		/// </summary>
		internal override void Process(eXcel.Range Cell)
		{
			if ((Cell.Value is string) && !Convert.ToBoolean(Cell.HasFormula))
			{
				string value = Convert.ToString(Cell.Value);
				if (value.Length > 0)
				{
					string newValue = Exclude(value);
					if (newValue.Length != value.Length)
					{
						try
						{
							Cell.Value = newValue;
						}
						catch
						{
							//Refresh Cell's Value
							//1. Save Cell NumberFormat
							object NFormat = Cell.NumberFormat;
							//2. Set Cell NumberFormat to Text
							Cell.NumberFormat = "@";
							// Send new Value to the Cell again
							Cell.Value = (newValue);
							//3. Restore Cell's NumberFormat
							Cell.NumberFormat = NFormat;
						}
						// Counts characters removed, not cells; e.g. "a   b" to "a b" adds 2.
						trimmedValuesCount += ((value.Length - newValue.Length));
					}
				}
			}
		}
		#endregion
	}
}
