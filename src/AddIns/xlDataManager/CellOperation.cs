/*
 * Cleans up text in Excel cells, one operation per class, each deriving from DataManagerOperation.
 * In every class, Process skips cells with formulas and any value that is not a string (or, except
 * in ChangeCase, a decimal or double). It turns the value into a string and passes it to a private
 * transform, Exclude or Reform, then writes the result back only when it differs ordinally. If the
 * direct write throws, the cell is switched to the text format "@", written, and its old number
 * format restored. Each instance keeps its own counter, which CountProcessed reports after all
 * cells have been given to it.
 */
using System;
using System.Globalization;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.xlDataManager
{
	#region CharSetToSymbol
	/// <summary>
	/// Defines the <see cref="CharSetToSymbol"/> class.
	/// </summary>
	internal class CharSetToSymbol : DataManagerOperation
	{
		/// <summary>
		/// Every character found anywhere in this string is replaced; order and duplicates do not
		/// matter, and an empty set changes nothing.
		/// </summary>
		private string customCharacters;
		/// <summary>
		/// Inserted once per matched character; it may be several characters long, or empty, which
		/// simply deletes the match.
		/// </summary>
		private string replacementChar;
		/// <summary>
		/// Counts cells rewritten, not characters replaced.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="CharSetToSymbol" select="summary|param"/>
		internal CharSetToSymbol(DataManager DataManager,
			string CustomCharacters, string ReplacementChar) : base(DataManager)
		{
			try
			{
                customCharacters = CustomCharacters;
                replacementChar = ReplacementChar;
			}
			catch
			{
				this.customCharacters = "";
				this.replacementChar = "";
			}
		}

		/// <summary>
		/// Replaces the characters of the custom set in the source string with the replacement string.
		/// </summary>
		/// <param name="value">The string to process.</param>
		/// <returns>The source string with the characters of the custom set replaced.</returns>
		private string Exclude(string value)
		{
			// Builds the result in one pass; with the set "-/" and replacement " ", "12-34/56"
			// becomes "12 34 56".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				if (customCharacters.IndexOf(c) < 0)
				{
					sb.Append(c);
				}
				else
				{
					sb.Append(replacementChar);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			// A decimal or double is turned into text in the current culture's format before
			// matching, so a numeric cell may be written back as text.
			if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
				if (!Convert.ToBoolean(Cell.HasFormula))
				{
					string originalString = Convert.ToString(Cell.Value);
					if (originalString.Length > 0)
					{
						string newString = Exclude(originalString);
						// Ordinal comparison means only a real character change causes a write and
						// a count; untouched cells keep their type and format.
						if (String.CompareOrdinal(newString, originalString) != 0)
						{
							// If Excel rejects the value, the cell is set to text format so the
							// string is stored literally, and the previous number format is then
							// put back.
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount++;
						}
					}
				}
		}
	} 
	#endregion

	#region CarriageReturnToSymbol
	/// <summary>
	/// Defines the <see cref="CarriageReturnToSymbol"/> class.
	/// </summary>
	internal class CarriageReturnToSymbol : DataManagerOperation
	{
		/// <summary>
		/// Replaces each line feed; an empty string removes line breaks outright.
		/// </summary>
		private string replacementChar;
		/// <summary>
		/// Counts cells changed.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="CarriageReturnToSymbol" select="summary|param"/>
		internal CarriageReturnToSymbol(DataManager DataManager, string ReplacementChar) : base(DataManager)
		{
			try
			{
				this.replacementChar = ReplacementChar;
			}
			catch
			{
				this.replacementChar = "";
			}
		}

		/// <summary>
		/// Replaces the line feed characters in the source string with the replacement string.
		/// </summary>
		/// <param name="value">The string to process.</param>
		/// <returns>The source string with the line feed characters replaced.</returns>
		private string Exclude(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				int ai = (int) c;
				// Only code 10 (line feed) matches and a carriage return is kept; "a\nb" with
				// replacement "; " becomes "a; b".
				if (ai != 10)
				{
					sb.Append(c);
				}
				else
				{
					sb.Append(this.replacementChar);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
				if (!Convert.ToBoolean(Cell.HasFormula))
				{
					string originalString = Convert.ToString(Cell.Value);
					if (originalString.Length > 0)
					{
						string newString = Exclude(originalString);
						if (String.CompareOrdinal(newString, originalString) != 0)
						{
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount++;
						}
					}
				}
		}
	}
	#endregion

	#region ChangeCase
	/// <summary>
	/// Defines the <see cref="ChangeCase"/> class.
	/// </summary>
	internal class ChangeCase : DataManagerOperation
	{
		/// <summary>
		/// Defines the <see cref="CaseType"/> enum.
		/// </summary>
		internal enum CaseType
		{
			/// <summary>
			/// Reform has no branch for this value, so the text comes back unchanged and no cell is
			/// written.
			/// </summary>
			Default,
			Upper,
			Lower,
			/// <summary>
			/// Lowers the whole text, then capitalises the first letter of each word.
			/// </summary>
			WordCapital,
			/// <summary>
			/// Capitalises only the first non-space character of the cell.
			/// </summary>
			CellCapital,
			/// <summary>
			/// Swaps upper and lower case letter by letter.
			/// </summary>
			ReverseCase
		}

        /// <summary>
        /// Counts cells changed.
        /// </summary>
        private int trimmedValuesCount;
		private CaseType caseType;

		/// <inheritdoc cref="ChangeCase" select="summary|param"/>
		internal ChangeCase(DataManager DataManager, CaseType CaseType) : base(DataManager)
		{
			caseType = CaseType;
		}

		/// <summary>
		/// Returns the text transformed according to caseType; Process calls it only with non-empty
		/// strings.
		/// </summary>
		private string Reform(string value)
		{
			string result = value;

			switch (caseType)
			{
				case CaseType.Upper:
					// ToUpper and ToLower use the current culture, so results can differ by
					// locale.
					return value.ToUpper();

				case CaseType.Lower:
					return value.ToLower();

				case CaseType.CellCapital:
					// Skips leading spaces only, so a tab or line break counts as the first
					// character; an all-space value is returned as is. Example: "  abc Def"
					// becomes "  Abc Def".
					int spaceCount = 0;
					while (result[spaceCount] == ' ')
					{
						spaceCount++;
						if (spaceCount >= result.Length)
							return value;
					}
					// Only the character at spaceCount changes; later words keep their case.
					result = result.Substring(0, spaceCount) + Char.ToUpper(result[spaceCount]) + result.Substring(spaceCount + 1, result.Length - spaceCount - 1);
					break;

				case CaseType.WordCapital:
					result = result.ToLower();
					// wasNonLetter marks the current letter as a word start; wasChar records
					// whether the previous character was a letter or digit.
					bool wasNonLetter = false;
					bool wasChar = false;

					for (int i = 0; i < result.Length; i++)
					{
						// A letter starts a word at the beginning or after a character that is
						// neither letter nor digit: "hELLO wORLD-foo 3rd" becomes "Hello World-Foo
						// 3rd", the r staying lower because a digit precedes it.
						if (!wasNonLetter && !wasChar && Char.IsLetter(result[i]))
						{
							wasNonLetter = true;
						}
						if (Char.IsLetterOrDigit(result[i]))
						{
							wasChar = true;
						}
						else
						{
							wasChar = false;
						}

						if (wasNonLetter)
						{
							string tempString = result.Substring(0, i) + Char.ToUpper(result[i]) + result.Substring(i + 1, result.Length - i - 1);
							result = tempString;
							wasNonLetter = false;
						}
					}
					break;

				case CaseType.ReverseCase:
					string tempResult = string.Empty;
					// Characters with no case, such as digits and spaces, pass through; "aB1"
					// becomes "Ab1".
					for (int i = 0; i < result.Length; i++)
					{
						if (Char.IsUpper(result[i]))
						{
							tempResult += Char.ToLower(result[i]);
						}
						else
							if (Char.IsLower(result[i]))
						{
							tempResult += Char.ToUpper(result[i]);
						}
						else
						{
							tempResult += result[i];
						}
					}
					result = tempResult;
					break;
			}

			return result;
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			// Unlike the other operations, only string values are handled; numeric cells are never
			// re-cased.
			if (Cell.Value is string && !Convert.ToBoolean(Cell.HasFormula))
			{
                string originalString = Convert.ToString(Cell.Value);
				if (originalString.Length > 0)
				{
					string newString = Reform(originalString);
					if (String.CompareOrdinal(newString, originalString) != 0)
					{
						try
						{
							Cell.Value = newString;
						}
						catch
						{
							object format = Cell.NumberFormat;
							Cell.NumberFormat = "@";
							Cell.Value = newString;
							Cell.NumberFormat = format;
						}
						trimmedValuesCount++;
					}
				}
			}
		}
	}
	#endregion

	#region RemoveNonPrintingCharacters
	/// <summary>
	/// Defines the <see cref="RemoveNonPrintingCharacters"/> class.
	/// </summary>
	internal class RemoveNonPrintingCharacters : DataManagerOperation
	{
		/// <summary>
		/// Counts characters removed across all cells, not cells.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="RemoveNonPrintingCharacters" select="summary|param"/>
		internal RemoveNonPrintingCharacters(DataManager DataManager) : base(DataManager)
		{
		}

		private string Exclude(string value)
		{
			System.Text.StringBuilder sb= new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				int ai = (int)c;
				// Control characters (0-31), DEL (127), the C1 controls 129, 141, 143, 144 and 157
				// and the zero-width space (8203) are dropped.
				if ((ai <= 31) || (ai == 127) || (ai == 129) || (ai == 141) ||
					(ai== 143) || (ai == 144) || (ai== 157) || (ai == 8203)) 
				{
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
            if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
                if (!Convert.ToBoolean(Cell.HasFormula))
                {
                    String originalString = Convert.ToString(Cell.Value);
                    if (originalString.Length > 0)
                    {
                        string newString = Exclude(originalString);
                        if (String.CompareOrdinal(newString, originalString) != 0)
						{
                            try
                            {
                                Cell.Value = newString;
                            }
                            catch
                            {
                                object format = Cell.NumberFormat;
                                Cell.NumberFormat = "@";
                                Cell.Value = newString;
                                Cell.NumberFormat = format;
                            }
                            // Adds the number of dropped characters; for "a\tb\n" that is 2.
                            trimmedValuesCount += originalString.Length - newString.Length;
                        }
                    }
                }
        }
	}
	#endregion

	#region RemoveDigitalCharacters
	/// <summary>
	/// Defines the <see cref="RemoveDigitalCharacters"/> class.
	/// </summary>
	internal class RemoveDigitalCharacters : DataManagerOperation
	{
		/// <summary>
		/// Counts characters removed.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="RemoveDigitalCharacters" select="summary|param"/>
		internal RemoveDigitalCharacters(DataManager DataManager) : base(DataManager)
		{
		}

		private string Exclude(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				// Char.IsDigit accepts any Unicode decimal digit; "a1b2" becomes "ab" and adds 2,
				// and a numeric cell such as 12.5 is reduced to its decimal separator.
				if (!(Char.IsDigit(c)))
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
				if (!Convert.ToBoolean(Cell.HasFormula))
				{
					string originalString = Convert.ToString(Cell.Value);
					if (originalString.Length > 0)
					{
						string newString = Exclude(originalString);
						if (String.CompareOrdinal(newString, originalString) != 0)
						{
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount += originalString.Length - newString.Length;
						}
					}
				}
		}
	}
	#endregion

	#region RemoveLetterCharacters
	/// <summary>
	/// Defines the <see cref="RemoveLetterCharacters"/> class.
	/// </summary>
	internal class RemoveLetterCharacters : DataManagerOperation
	{
		/// <summary>
		/// Counts characters removed.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="RemoveLetterCharacters" select="summary|param"/>
		internal RemoveLetterCharacters(DataManager DataManager) : base(DataManager)
		{
		}

		private string Exclude(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				// Char.IsLetter covers letters of every script; "AB-12" becomes "-12" and adds 2,
				// and a double shown as 1E+20 loses its E.
				if (!(Char.IsLetter(c)))
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
				if (!Convert.ToBoolean(Cell.HasFormula))
				{
					string originalString = Convert.ToString(Cell.Value);
					if (originalString.Length > 0)
					{
						string newString = Exclude(originalString);
						if (String.CompareOrdinal(newString, originalString) != 0)
						{
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount += originalString.Length - newString.Length;
						}
					}
				}
		}
	}
	#endregion

	#region RemoveSymbolCharacters
	/// <summary>
	/// Defines the <see cref="RemoveSymbolCharacters"/> class.
	/// </summary>
	internal class RemoveSymbolCharacters : DataManagerOperation
	{
		/// <summary>
		/// Counts characters removed.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="RemoveSymbolCharacters" select="summary|param"/>
		internal RemoveSymbolCharacters(DataManager DataManager) : base(DataManager)
		{
		}

		private string Exclude(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				// Drops the Unicode punctuation and symbol categories, keeping letters, digits and
				// whitespace; "$1,000.50" becomes "100050" and adds 3, and "-12.5" becomes "125".
				if (!(Char.IsPunctuation(c) | Char.IsSymbol(c)))
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
            if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
                if (!Convert.ToBoolean(Cell.HasFormula))
                {
                    String originalString = Convert.ToString(Cell.Value);
                    if (originalString.Length > 0)
                    {
                        string newString = Exclude(originalString);
                        if (String.CompareOrdinal(newString, originalString) != 0)
						{
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount += originalString.Length - newString.Length;
						}
					}
				}
		}
	}
	#endregion

	#region RemoveCustomCharacters
	/// <summary>
	/// Defines the <see cref="RemoveCustomCharacters"/> class.
	/// </summary>
	internal class RemoveCustomCharacters : DataManagerOperation
	{
		/// <summary>
		/// Characters to delete; every occurrence of any of them is dropped, and an empty set
		/// leaves values unchanged.
		/// </summary>
		private string customCharacters;
		/// <summary>
		/// Counts characters removed.
		/// </summary>
		private int trimmedValuesCount;

		/// <inheritdoc cref="RemoveCustomCharacters" select="summary|param"/>
		internal RemoveCustomCharacters(DataManager DataManager, string CustomCharacters) : base(DataManager)
		{
			try
			{
				customCharacters = CustomCharacters;
			}
			catch
			{
				customCharacters = "";
			}
		}

		private string Exclude(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				Char c = value[i];
				// With the set "()-", "(555) 123-4567" becomes "555 1234567", adding 3 to the
				// count.
				if (customCharacters.IndexOf(c) < 0)
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		internal override int CountProcessed()
		{
			return trimmedValuesCount;
		}

		internal override void Process(Excel.Range Cell)
		{
			if (Cell.Value is string || Cell.Value is decimal || Cell.Value is double)
				if (!Convert.ToBoolean(Cell.HasFormula))
				{
                    String originalString = Convert.ToString(Cell.Value);
					if (originalString.Length > 0)
					{
						string newString = Exclude(originalString);
						if (String.CompareOrdinal(newString, originalString) != 0)
						{
							try
							{
								Cell.Value = newString;
							}
							catch
							{
								object format = Cell.NumberFormat;
								Cell.NumberFormat = "@";
								Cell.Value = newString;
								Cell.NumberFormat = format;
							}
							trimmedValuesCount += originalString.Length - newString.Length;
						}
					}
				}
		}
	}
    #endregion

}
