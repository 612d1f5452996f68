/*
 * Splits one person's full name into prefix, first, middle, last and suffix parts. Parse trims the
 * text, resets state and tokenizes it on whitespace and commas (ParseSyntax). ParseGrammar then
 * looks at the token after the first comma to decide whether the name is written last-name-first.
 * It runs the matching state machine to label each token, moves extra first-name tokens to the
 * middle name, and joins the labelled tokens into NameParts. Prefixes, Suffixes and
 * LastNamePrefixes are searched by BinarySearch with a case-insensitive invariant comparer, so
 * callers must fill and sort them with that comparer before calling Parse; each Parse overwrites
 * Tokens and NameParts.
 */
using System.Collections.Generic;
using System;

namespace AddinExpress.AddIns.XLSplitNames
{
	internal class NameParser
	{
		#region Private Constants
		private const string WORDS_COMMA_SEPARATOR = ",";
		#endregion

		#region Public Fields

		/// <summary>
		/// Token list built by ParseSyntax and relabelled in place by the grammar passes, which may
		/// also insert a node when they split a two-initial token.
		/// </summary>
		public readonly LinkedList<TokenCollectionItem> Tokens;
		/// <summary>
		/// Each lookup list must be sorted with StringComparer.InvariantCultureIgnoreCase, because
		/// IsPrefix, IsSuffix and IsLastNamePrefix use BinarySearch with that comparer and an
		/// unsorted list can miss entries.
		/// </summary>
		public readonly List<string> Prefixes;
		public readonly List<string> Suffixes;
		public readonly List<string> LastNamePrefixes;
		/// <summary>
		/// All five keys are created up front so ConcatenateTokensByType can append with += and
		/// callers can read any part without a missing-key exception.
		/// </summary>
		public readonly Dictionary<NamePartValues, string> NameParts;

		public NameParser()
		{
			Tokens = new LinkedList<TokenCollectionItem>();
			Prefixes = new List<string>();
			Suffixes = new List<string>();
			LastNamePrefixes = new List<string>();
			NameParts = new Dictionary<NamePartValues, string>()
			{
				{ NamePartValues.Prefix, string.Empty },
				{ NamePartValues.FirstName, string.Empty},
				{ NamePartValues.MiddleName, string.Empty},
				{ NamePartValues.LastName, string.Empty},
				{ NamePartValues.Suffix, string.Empty}
			};
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Cursor over Tokens moved by GetFirstToken and GetNextToken; the grammar passes read and
		/// reassign CurrentToken, and the neighbours are kept alongside it.
		/// </summary>
		private LinkedListNode<TokenCollectionItem> PreviousToken
		{
			get;
			set;
		}

		private LinkedListNode<TokenCollectionItem> CurrentToken
		{
			get;
			set;
		}

		private LinkedListNode<TokenCollectionItem> NextToken
		{
			get;
			set;
		}

		/// <summary>
		/// Set by ParseGrammar from CheckInverseNameOrder for the current name and reset by Clear.
		/// </summary>
		private bool InverseNameOrder
		{
			get;
			set;
		}


		public string FullName
		{
			get;
			private set;
		}
		#endregion

		#region Private Methods
		private void Clear()
		{
			InverseNameOrder = false;

			// Keys are copied to a list first because assigning through the indexer while
			// enumerating Keys directly invalidates the enumerator and throws.
			foreach (NamePartValues key in new List<NamePartValues>(NameParts.Keys))
			{
				NameParts[key] = string.Empty;
			}

			Tokens.Clear();
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Returns true when the name yields a non-empty first or last name. FullName is set before
		/// Clear because Clear leaves it alone and ParseSyntax reads it. NameParts are emptied even
		/// when parsing then fails, so a failed call never leaves the previous name's parts behind.
		/// </summary>
		public bool Parse(string AFullName)
		{
			bool Result = false;
			FullName = XLTrim(AFullName);
			Clear();
			// The && runs grammar analysis only when tokenizing produced at least one token.
			Result = ParseSyntax() && ParseGrammar();
			return Result;
		}

		private string XLTrim(string AFullName)
		{
			return AFullName.Trim();
		}

		//parse like
		//[Prefix] First [middle] LastName suffix
		private bool ParseSyntax()
		{
			// Runs of characters other than whitespace and commas become Unprocessed tokens, and
			// each comma becomes its own CommaSeparator token, so "Smith,John  A." yields "Smith",
			// ",", "John", "A.". Blank input returns false.
			bool Result = false;
			Tokens.Clear();
			if (string.IsNullOrEmpty(FullName.Trim()))
			{
				return false;
			}

			// len is the last valid index, not the length.
			int len = FullName.Length - 1;
			int CurrentPos = 0;
			int StartPos = -1;
			char CommaChar = ',';

			while (CurrentPos <= len)
			{
				while (CurrentPos <= len && Char.IsWhiteSpace(FullName[CurrentPos]))
				{
					CurrentPos++;
				}
				StartPos = CurrentPos;
				// Parse trims FullName, so whenever the outer condition holds, whitespace skipping
				// stops on a real character and this index stays in range.
				if (FullName[StartPos] == CommaChar)
				{
					Tokens.AddLast(new TokenCollectionItem(FullName[StartPos].ToString(), TokenValueType.CommaSeparator));
					// A comma is consumed on its own, so ",," gives two separator tokens and a
					// comma touching a word ends that word.
					CurrentPos++;
					continue;
				}
				while (StartPos <= len && (!Char.IsWhiteSpace(FullName[StartPos]) && FullName[StartPos] != CommaChar))
				{
					StartPos++;
				}
				if ((StartPos - CurrentPos) > 0)
				{
					Tokens.AddLast(new TokenCollectionItem(FullName.Substring(CurrentPos, StartPos - CurrentPos), TokenValueType.Unprocessed));
				}
				CurrentPos = StartPos;
			}

			Result = Tokens.Count > 0;
			return Result;
		}

		private bool CheckInverseNameOrder()
		{
			// Only the token right after the first comma is examined. The result is true if it is
			// an initial, a two-initial token, or a word that is neither a listed suffix nor
			// contains a period. "Smith, John" gives true; "Smith, Sr." gives false, either as a
			// listed suffix or because of its period. No comma, or a trailing comma, gives false.
			bool Result = false;
			LinkedListNode<TokenCollectionItem> FCommaNode = null;
			LinkedListNode<TokenCollectionItem> FNextNode = null;

			FCommaNode = null;

			for (LinkedListNode<TokenCollectionItem> FNode = Tokens.First; FNode != null; FNode = FNode.Next)
			{
				if (FNode.Value.TokenValue == WORDS_COMMA_SEPARATOR)
				{
					FCommaNode = FNode;
					break;
				}
			}

			if (FCommaNode != null)
			{
				FNextNode = FCommaNode.Next;

				if (FNextNode != null)
				{
					Result = IsInitial(FNextNode.Value) ||
						IsTwoInitials(FNextNode.Value) ||
						!IsSuffix(FNextNode.Value) && FNextNode.Value.TokenValue.IndexOf('.') < 0;
				}




			}

			return Result;
		}

		private void ConcatenateTokensByType()
		{
			//Concatenate  tokens by type

			foreach (TokenCollectionItem item in Tokens)
			{
				// Each labelled token is appended with a leading space. Unprocessed and
				// CommaSeparator tokens match no case, so they reach no part.
				switch (item.TokenType)
				{
					case TokenValueType.Prefix:
						NameParts[NamePartValues.Prefix] += ' ' + item.TokenValue;
						break;
					case TokenValueType.FirstName:
						NameParts[NamePartValues.FirstName] += ' ' + item.TokenValue;
						break;
					case TokenValueType.MiddleName:
						NameParts[NamePartValues.MiddleName] += ' ' + item.TokenValue;
						break;
					case TokenValueType.LastName:
						NameParts[NamePartValues.LastName] += ' ' + item.TokenValue;
						break;
					case TokenValueType.Suffix:
						NameParts[NamePartValues.Suffix] += ' ' + item.TokenValue;
						break;
				}
			}

			foreach (NamePartValues key in new List<NamePartValues>(NameParts.Keys))
			{
				// Trimming removes the leading space added before the first word of each part.
				NameParts[key] = NameParts[key].Trim();
			}
		}

		private void SplitFirstAndMiddleNames()
		{
			//step back and rename first names to middle names
			LinkedListNode<TokenCollectionItem> FFirstNode = null;
			// Keeps the leading given names as the first name and turns the rest into middle
			// names. With "John Paul A. Smith", John is the anchor and the scan finds the initial
			// A., so only "A." becomes middle and the first name is "John Paul". With "John Paul
			// Jones Smith" no initial is found, so Paul and Jones become middle.
			LinkedListNode<TokenCollectionItem> FSecondNode = null;
			LinkedListNode<TokenCollectionItem> FNode = null;

			//find first word with type first
			for (FNode = Tokens.First; FNode != null; FNode = FNode.Next)
			{
				if (FNode.Value.TokenType == TokenValueType.FirstName)
				{
					FFirstNode = FNode;
					break;
				}
			}

			FNode = null;
			if (FFirstNode != null)
			{
				// An initial followed by a full given name, as in "J. Edgar Hoover", moves the
				// anchor to the full name, so both "J." and "Edgar" stay first name.
				if (IsInitial(FFirstNode.Value))
				{
					FNode = FFirstNode.Next;
					if ((FNode != null) && (FNode.Value.TokenType == TokenValueType.FirstName)
						&& (!IsInitial(FNode.Value)))
					{
						FFirstNode = FNode;
						FNode = FNode.Next;
					}
				}

				if (FFirstNode != null)
				{

					FSecondNode = FFirstNode.Next;

					//find next initial
					FNode = FSecondNode;
					// Stops at the first token that is not FirstName; if no initial is found,
					// FSecondNode stays on the token right after the anchor.
					while ((FNode != null) && (FNode.Value.TokenType == TokenValueType.FirstName))
					{
						if (IsInitial(FNode.Value))
						{
							FSecondNode = FNode;
							break;
						}
						FNode = FNode.Next;
					}

					//Set all remain FirstName to Middle Name
					FNode = FSecondNode;
					// Only the consecutive run of FirstName tokens starting at FSecondNode is
					// converted; tokens before it keep FirstName.
					while ((FNode != null) && (FNode.Value.TokenType == TokenValueType.FirstName))
					{
						FNode.Value.TokenType = TokenValueType.MiddleName;
						FNode = FNode.Next;
					}
				}

			}
		}

		private bool ParseGrammar()
		{
			bool Result = false;
			if (Tokens.Count < 1)
			{
				return false;
			}

			// Both grammars start from the same Unprocessed tokens; the choice is made afresh for
			// every name.
			InverseNameOrder = CheckInverseNameOrder();

			if (InverseNameOrder)
			{
				ParseGrammarLFM();
			}
			else
			{
				ParseGrammarFML();
			}


			SplitFirstAndMiddleNames();
			ConcatenateTokensByType();

			// A result holding only a prefix, middle name or suffix counts as failure.
			Result = !string.IsNullOrEmpty(NameParts[NamePartValues.FirstName]) || !string.IsNullOrEmpty(NameParts[NamePartValues.LastName]);
			return Result;
		}

		private void ParseGrammarFML()
		{
			if (Tokens.Count < 1)
			{
				return;
			}

			//            PrefPrefPref FFFF MMMM LLLL SSSS
			//            PrefPrefPref LLLL SSSS, FFFF MMMM                                                                  
			//LLLL [prefPrefpref] FFFF MMMM SSSS
			//            LLLL [prefPrefpref] SSSS, FFFF MMMM

			LinkedListNode<TokenCollectionItem> LastNameNode = null;
			// State machine for first-name-first order, where PartMode is the part expected next.
			// Branches that change mode and then continue skip the GetNextToken at the bottom, so
			// the same token is examined again under the new mode. For example, "Dr. John A. Smith
			// Jr." with "Jr." listed gives Prefix "Dr.", FirstName "John", MiddleName "A.",
			// LastName "Smith" and Suffix "Jr.".
			TokenValueType PartMode = TokenValueType.Unprocessed;
			bool StopParsing = false;

			LastNameNode = null;

			GetFirstToken();

			PartMode = TokenValueType.Prefix;
			while (CurrentToken != null && !StopParsing)
			{
				if (CurrentToken != null)
				{
					switch (PartMode)
					{
						case TokenValueType.Prefix:
							// Prefixes are taken only at the start of the name; once a non-prefix
							// is seen, this mode is never re-entered.
							if (IsPrefix(CurrentToken.Value))
							{
								CurrentToken.Value.TokenType = TokenValueType.Prefix;
								PartMode = TokenValueType.Prefix;
							}
							else
							{
								PartMode = TokenValueType.FirstName;
								continue;
							}
							break;


						case TokenValueType.FirstName:
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else if (IsSuffix(CurrentToken.Value))
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else if (IsLastNamePrefix(CurrentToken.Value))
							{
								// A listed last-name particle starts the last name: it and every
								// following word up to a comma or suffix become LastName, so the
								// last name can span several words.
								PartMode = TokenValueType.LastName;
								continue;
							}
							else if (IsTwoInitials(CurrentToken.Value))
							{
								// Splits a token such as "J.R." into "J." and "R.". The new node
								// is inserted after the current one and made current, so the
								// advance at the bottom moves past it instead of reprocessing it.
								string FWordValue = CurrentToken.Value.TokenValue;
								CurrentToken.Value.TokenType = TokenValueType.FirstName;
								CurrentToken.Value.TokenValue = FWordValue.Substring(0, 2);
								LinkedListNode<TokenCollectionItem> FNode = Tokens.AddAfter(
								   CurrentToken,
								   new TokenCollectionItem(FWordValue.Substring(2, 2), TokenValueType.FirstName));
								CurrentToken = FNode;
							}
							else
							{
								CurrentToken.Value.TokenType = TokenValueType.FirstName;
							}

							PartMode = TokenValueType.FirstName;
							// Remembers the most recent name token for the fix-up after the loop.
							LastNameNode = CurrentToken;
							break;

						case TokenValueType.LastName:
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else if (IsSuffix(CurrentToken.Value))
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else
							{
								CurrentToken.Value.TokenType = TokenValueType.LastName;
							}
							PartMode = TokenValueType.LastName;
							LastNameNode = CurrentToken;
							break;

						case TokenValueType.Suffix:
							// An optional comma is marked and skipped, then listed suffixes are
							// taken. The first other token stops parsing and it and all later
							// tokens stay Unprocessed, so "John Smith, PhD" with "PhD" unlisted
							// drops "PhD".
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								CurrentToken.Value.TokenType = TokenValueType.CommaSeparator;
								GetNextToken();
							}

							if (CurrentToken != null && IsSuffix(CurrentToken.Value))
							{
								CurrentToken.Value.TokenType = TokenValueType.Suffix;
								PartMode = TokenValueType.Suffix;
							}
							else
							{
								StopParsing = true;
								continue;
							}
							break;

					}
				}

				GetNextToken();
			}

			// Without a last-name particle every name word is FirstName, so the last one becomes
			// the last name unless it is an initial. A name of a single token, such as "John",
			// stays a first name.
			if (LastNameNode != null && LastNameNode.Value.TokenType != TokenValueType.LastName)
			{
				if (Tokens.Count == 1)
				{
					LastNameNode.Value.TokenType = TokenValueType.FirstName;
				}
				else
				{
					if (!IsInitial(LastNameNode.Value))
					{
						LastNameNode.Value.TokenType = TokenValueType.LastName;
					}
				}
			}
		}

		private void ParseGrammarLFM()
		{
			if (Tokens.Count < 1)
			{
				return;
			}

			//            PrefPrefPref LLLL SSSS, FFFF MMMM                                                                  
			//            PrefPrefPref FFFF MMMM LLLL SSSS
			//LLLL [prefPrefpref] SSSS, FFFF MMMM
			//LLLL [prefPrefpref] FFFF MMMM SSSS

			TokenValueType PartMode = TokenValueType.Unprocessed;
			bool StopParsing = false;

			// State machine for last-name-first order. After leading prefixes, words are LastName,
			// with listed suffixes among them marked Suffix, until the comma. The words after it
			// are FirstName until a suffix or another comma switches to suffix mode. "Smith Jr.,
			// John A." with "Jr." listed gives LastName "Smith", Suffix "Jr.", FirstName "John"
			// and MiddleName "A.". Last-name particles are not checked here and there is no fix-up
			// after the loop.
			GetFirstToken();

			PartMode = TokenValueType.Prefix;
			while (CurrentToken != null && !StopParsing)
			{
				if (CurrentToken != null)
				{
					switch (PartMode)
					{
						case TokenValueType.Prefix:
							if (IsPrefix(CurrentToken.Value))
							{
								CurrentToken.Value.TokenType = TokenValueType.Prefix;
								PartMode = TokenValueType.Prefix;
							}
							else
							{
								PartMode = TokenValueType.LastName;
								continue;
							}
							break;


						case TokenValueType.FirstName:
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else if (IsSuffix(CurrentToken.Value))
							{
								PartMode = TokenValueType.Suffix;
								continue;
							}
							else if (IsTwoInitials(CurrentToken.Value))
							{
								string FWordValue = CurrentToken.Value.TokenValue;
								CurrentToken.Value.TokenType = TokenValueType.FirstName;
								CurrentToken.Value.TokenValue = FWordValue.Substring(0, 2);
								LinkedListNode<TokenCollectionItem> FNode = Tokens.AddAfter(
								   CurrentToken,
								   new TokenCollectionItem(FWordValue.Substring(2, 2), TokenValueType.FirstName));
								CurrentToken = FNode;
							}
							else
							{
								CurrentToken.Value.TokenType = TokenValueType.FirstName;
							}

							PartMode = TokenValueType.FirstName;
							break;

						case TokenValueType.LastName:
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								CurrentToken.Value.TokenType = TokenValueType.CommaSeparator;
								PartMode = TokenValueType.FirstName;
								// Advancing here, together with the continue that skips the bottom
								// advance, moves exactly one token past the comma.
								GetNextToken();
								continue;
							}
							else if (IsSuffix(CurrentToken.Value))
								CurrentToken.Value.TokenType = TokenValueType.Suffix;
							else
							{
								CurrentToken.Value.TokenType = TokenValueType.LastName;
							}
							PartMode = TokenValueType.LastName;
							break;

						case TokenValueType.Suffix:
							if (CurrentToken.Value.TokenValue == WORDS_COMMA_SEPARATOR)
							{
								CurrentToken.Value.TokenType = TokenValueType.CommaSeparator;
								GetNextToken();
							}

							if (CurrentToken != null && IsSuffix(CurrentToken.Value))
							{
								CurrentToken.Value.TokenType = TokenValueType.Suffix;
								PartMode = TokenValueType.Suffix;
							}
							else
							{
								StopParsing = true;
								continue;
							}
							break;

					}
				}

				GetNextToken();
			}
		}

		private string JoinWord(string AWordsList, string ANewWord)
		{
			// Returns ANewWord alone when the list is null or empty, so the result never starts
			// with a space.
			string Result = string.Empty;
			if (string.IsNullOrEmpty(AWordsList))
			{
				Result = ANewWord;
			}
			else
			{
				Result = AWordsList + ' ' + ANewWord;
			}
			return Result;
		}


		#region Token Manager
		private void GetFirstToken()
		{
			// With an empty list CurrentToken is null, and the grammar loops do not run.
			PreviousToken = null;
			CurrentToken = Tokens.First;
			NextToken = null;
			if (CurrentToken != null)
			{
				NextToken = CurrentToken.Next;
			}
		}

		private void GetNextToken()
		{
			// Stepping past the last token sets CurrentToken to null, which ends the grammar
			// loops.
			PreviousToken = CurrentToken;
			NextToken = null;
			if (CurrentToken != null)
			{
				CurrentToken = CurrentToken.Next;
				if (CurrentToken != null)
				{
					NextToken = CurrentToken.Next;
				}
			}
		}

		#endregion

		#region Parse functions

		private bool IsPrefix(TokenCollectionItem AToken)
		{
			// A token is a prefix if it is listed, or if it is longer than two characters, ends
			// with a period and is not a two-initial token; "Prof." qualifies without being
			// listed, while "J." and "J.R." do not.
			return Prefixes.BinarySearch(AToken.TokenValue, StringComparer.InvariantCultureIgnoreCase) >= 0
				|| !IsTwoInitials(AToken) && (AToken.TokenValue.Length > 2 && AToken.TokenValue[AToken.TokenValue.Length - 1] == '.');
		}

		private bool IsSuffix(TokenCollectionItem AToken)
		{
			return Suffixes.BinarySearch(AToken.TokenValue, StringComparer.InvariantCultureIgnoreCase) >= 0;
		}


		private bool IsLastNamePrefix(TokenCollectionItem AToken)
		{
			return LastNamePrefixes.BinarySearch(AToken.TokenValue, StringComparer.InvariantCultureIgnoreCase) >= 0;
		}

		private bool IsGivenName(TokenCollectionItem AToken)
		{
			return true;
		}

		private bool IsInitial(TokenCollectionItem AToken)
		{
			// Accepts a single letter, optionally followed by one period, such as "J" or "J.".
			return (AToken.TokenValue.Length == 1 && Char.IsLetter(AToken.TokenValue[0])) ||
				(AToken.TokenValue.Length == 2 && Char.IsLetter(AToken.TokenValue[0]) && AToken.TokenValue[1] == '.');
		}

		private bool IsTwoInitials(TokenCollectionItem AToken)
		{
			// Matches exactly letter, period, letter, period, as in "J.R."; "J.R" and "JR." do not
			// match.
			return AToken.TokenValue.Length == 4 && Char.IsLetter(AToken.TokenValue[0]) && AToken.TokenValue[1] == '.' && Char.IsLetter(AToken.TokenValue[2]) && AToken.TokenValue[3] == '.';
		}


		#endregion


		#endregion
	}
}
