/*
 * Converts cells whose text looks like a number into real numbers. Process joins any prefix
 * character to the value, and TextIsNumber checks the characters and the placement of signs, the
 * decimal separator and "E". Reform then strips leading apostrophes and all spaces, including char
 * 160. The value is written back after a Text format is switched to General so Excel stores it as
 * a number; when nothing was stripped, the same value is rewritten for the same reason.
 */
using System;

using AddinExpress.XL;

using eXcel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.xlDataManager
{
	internal class TextToNumber : DataManagerOperation
	{
		#region Static variables
		private static char DefaultNumberDecimalSeparator = '.';
		private static char[] legalLetters = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ' ', Convert.ToChar(160) };
		private static char[] spaces = { ' ', Convert.ToChar(160) };
		private static char[] legalFirstLetter = { '\''};
		#endregion

		#region Private variables
		private char NumberDecimalSeparator = DefaultNumberDecimalSeparator;
		private char Minus = '-';
		private char Plus = '+';
		private char ScientificChar = 'E';
		private char Apostrophe = '\'';
		private int trimmedValuesCount;

		#endregion

		#region Constructors
		/// <summary>
		/// Convert.ToChar accepts only a one-character string, so anything else (longer, empty, or
		/// null) falls back to ".".
		/// </summary>
		internal TextToNumber(DataManager DataManager, string NumberDecimalSeparator) : base(DataManager)
		{
			try
			{
				this.NumberDecimalSeparator = Convert.ToChar(NumberDecimalSeparator);
			}
			catch
			{
				this.NumberDecimalSeparator = DefaultNumberDecimalSeparator;
			}
		}
		#endregion
		#region Private methods

		/// <summary>
		/// An apostrophe is allowed only as the first character; digits, space, char 160, the
		/// separator, "-", "+" and "E" are allowed anywhere.
		/// </summary>
		private bool LegalLetter(char ch, bool firstLetter)
		{
			if (firstLetter)
			{
				foreach (char c in legalFirstLetter)
					if (ch == c)
						return true;
			}
			foreach (char c in legalLetters)
			{
				if (ch == c)
					return true;
			}
			if (ch == this.NumberDecimalSeparator)
				return true;
			if (ch == Minus)
				return true;
			if (ch == ScientificChar)
				return true;
			if (ch == Plus)
				return true;
			return (false);
		}
		/// <summary>
		/// Examples: "'1 234.5" and "-1.5E-3" pass; "1-2" fails (minus not first or after E), "1E5"
		/// fails (E not followed by a sign), "+5" fails (plus not after E), "--" fails (no digit).
		/// Exceptions are logged and treated as "not a number".
		/// </summary>
		private bool TextIsNumber(string value)
		{
			try
			{
				for (int i = 0; i < value.Length; i++)
				{
					if (!LegalLetter(value[i], i == 0))
						return false;
				}

				//Text has '
				if (value.IndexOf(Apostrophe) > 0)
					return false;

				// > 1 Apostrophe
				if (value.IndexOf(Apostrophe) != value.LastIndexOf(Apostrophe))
					return false;

				// > 1 Number Decimal Separator 
				if (value.IndexOf(this.NumberDecimalSeparator) != value.LastIndexOf(this.NumberDecimalSeparator))
					return false;

				// A minus sign must come first (after any apostrophe or spaces) or right after E.
				for (int m = value.IndexOf(Minus); m > -1; m = value.IndexOf(Minus, m + 1))
					if (value.Substring(0, m).Trim(Apostrophe, ' ', Convert.ToChar(160)).Length > 0 && value[m - 1] != ScientificChar)
						return false;


				// > 1 ScientificChar || after ScientificChar is not '-' or '+'
				if (value.IndexOf(ScientificChar) > -1)
				{

					if (value.IndexOf(ScientificChar) != value.LastIndexOf(ScientificChar))
						return false;
					if (value.IndexOf(ScientificChar) == value.Length - 1)
						return false;
					if (value[value.IndexOf(ScientificChar) + 1] != Plus && value[value.IndexOf(ScientificChar) + 1] != Minus)
						return false;
				}

				// Without a digit (only spaces, signs or E) it is not a number.
				if (value.IndexOfAny("0123456789".ToCharArray()) < 0)
					return false;

				// '-' or '+' at the last position
				if (value.LastIndexOf(Plus) == value.Length - 1 || value.LastIndexOf(Minus) == value.Length - 1)
					return false;

				// '-' or '+' not after ScientificChar
				if (value.IndexOf(Plus) > -1)
				{
					if (value.IndexOf(Plus) == 0)
						return
							false;
					if (value[value.IndexOf(Plus) - 1] != ScientificChar)
						return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.AddException(ex.Message, "TextIsNumber: " + value);
				return false;
			}
		}
		/// <summary>
		/// E.g. "'1 234" becomes "1234"; signs, separator and "E" are kept.
		/// </summary>
		private string Reform(string value)
		{
			string Result = value;

			// Cut '
			foreach (char c in legalFirstLetter)
			{
				while (Result.IndexOf(c) == 0)
					Result = Result.Remove(0, 1);
			}
			//remove spaces
			foreach (char c in spaces)
			{
				while (Result.IndexOf(c) > -1)
					Result = Result.Replace(Convert.ToString(c), string.Empty);
			}
			return Result;
		}

		private bool IsTextFormat(eXcel.Range Cell)
		{
			string NFormat = Convert.ToString(Cell.NumberFormat);
			return (NFormat.CompareTo("@") == 0);
		}
		private bool TextFormatToGeneral(eXcel.Range Cell)
		{
			if (IsTextFormat(Cell))
			{
				Cell.NumberFormat = "General";
				return true;
			}
			return false;
		}
		#endregion
		#region override methods
		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}
		internal override void Process(eXcel.Range Cell)
		{
			if (!Convert.ToBoolean(Cell.HasFormula))
			{
				string a = string.Empty;
				try
				{
					// Reading PrefixCharacter can fail, in which case the prefix stays empty; for
					// a cell entered as '123 the prefix supplies the apostrophe that Value omits.
					a = Convert.ToString(Cell.PrefixCharacter);
				}
				catch { }
				string value = a + Convert.ToString(Cell.Value);
				if (value.Length > 0 && TextIsNumber(value))
				{
					string newValue = Reform(value);
					if (newValue.Length != value.Length)
					{
						try
						{
							TextFormatToGeneral(Cell);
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
					}
					else
					{
						// Nothing to strip, e.g. "123" stored as text: the cell is cleared,
						// switched to General and given its value again.
						object cellValue = Cell.Value;

						Cell.Value = string.Empty;
						TextFormatToGeneral(Cell);
						Cell.Value = cellValue;
					}
					// Counts each cell that passed TextIsNumber and was rewritten.
					trimmedValuesCount++;
				}

			}
		}
		#endregion
	}
}
