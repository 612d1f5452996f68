/*
 * Trims leading and trailing spaces from constant text cells, treating char 160 as a space, and
 * counts the characters removed.
 */
using System;


using eXcel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.xlDataManager
{
	internal class TrimTrailingLeadingSpaces : DataManagerOperation
	{
		#region Static constant variable


		private static char SPACE_NBSP = Convert.ToChar(160);
		#endregion

		#region Private variables
		private int trimmedValuesCount;
		#endregion

		#region Constructors
		internal TrimTrailingLeadingSpaces(DataManager DataManager) : base(DataManager) {}
		#endregion
		#region Private methods
		private string XLTrim(string value)
		{
			// Every char 160 becomes an ordinary space, interior ones included, before Trim; a
			// cell whose only change is an interior char 160 keeps its length and so is not
			// written.
			string Res = value.Replace(SPACE_NBSP, ' ');
			Res = Res.Trim();
			return Res;

		}
		#endregion

		#region override methods
		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}
		internal override void Process(eXcel.Range Cell)
		{
			if ((Cell.Value is string) && !Convert.ToBoolean(Cell.HasFormula))
			{

				string value = Convert.ToString(Cell.Value);
				if (value.Length > 0)
				{
					string newValue = XLTrim(value);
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
						// Counts characters removed; e.g. "  ab " to "ab" adds 3.
						trimmedValuesCount += ((value.Length - newValue.Length));
					}
				}
			}
		}
		#endregion
	}
}
