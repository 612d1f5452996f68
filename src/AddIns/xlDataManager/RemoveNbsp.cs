using System;
using eXcel = Microsoft.Office.Interop.Excel;


namespace AddinExpress.AddIns.xlDataManager
{
	internal class RemoveNbsp : DataManagerOperation
	{

		#region Static constant variable
		internal static string Nbsp = "&nbsp;";
		#endregion

		#region Private variables
		private int trimmedValuesCount;
		#endregion

		#region Constructors
		internal RemoveNbsp(DataManager DataManager) : base(DataManager) {}
		#endregion
		#region Private methods
		private string Exclude(string value)
		{
			string Result = value;

			// Replace removes every match in one pass, but the loop also catches an entity that
			// appears only after a removal, such as "&nb&nbsp;sp;".
			while (Result.IndexOf(Nbsp) > -1)
			{
				Result = Result.Replace(Nbsp, string.Empty);
			}
			return Result;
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
						// Counts removed entities: every 6 characters removed counts as one.
						trimmedValuesCount += ((value.Length - newValue.Length) / Nbsp.Length);
					}
				}
			}
		}
		#endregion
	}
}
