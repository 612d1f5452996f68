/*
 * Keeps the finder's options in step between the task pane's controls and the add-in settings
 * object. The constructor takes the settings from the owner's module and at once copies them into
 * the controls. Dispose copies the controls back and saves. Most properties have no backing field:
 * they read and write the owner's spin editors, check boxes and delimiter combo box directly, so
 * they work only while those controls exist. FirstStart and the two column widths go straight to
 * the settings object instead.
 */
namespace AddinExpress.FuzzyDuplicateFinder
{
	using System.Collections.Specialized;
	public class FinderParamStore
	{
		private AddinSettings set;
		private xlFinderTaskPane owner;
		/// <summary>
		/// One collection instance handed out by the DelimitersHistory getter; each get refills it,
		/// so a reference taken earlier sees the newer contents.
		/// </summary>
		private StringCollection diffCharsHistory;

		public FinderParamStore(xlFinderTaskPane AOwner)
		{
			owner = AOwner;
			if (owner != null && owner.module != null)
				set = owner.module.Settings;
			this.LoadSettings();
		}

		public void Dispose()
		{
			this.SaveSettings();
		}

		/// <summary>
		/// Adds the combo box's current text to its drop-down items when no item equals it with an
		/// exact, case-sensitive string comparison, so repeated searches with the same delimiters
		/// add no duplicates.
		/// </summary>
		internal void UpdateDelimiters()
		{
			bool equal = false;
			string val = this.owner.cbDelimiters.Text;
			foreach (string str in this.owner.cbDelimiters.Properties.Items)
			{
				if (str == val)
				{
					equal = true;
					break;
				}
			}
			if (!equal)
				this.owner.cbDelimiters.Properties.Items.Add(val);
		}

		private void LoadSettings()
		{
			// A stored value below the constant is raised to it, so the editor never starts below
			// that floor; higher stored values are kept as they are.
			this.MaxNumberDiffChars = set.maxNumberDiffChars;
			if (this.MaxNumberDiffChars < Consts.maxNumberDifferentChars)
				this.MaxNumberDiffChars = Consts.maxNumberDifferentChars;

			this.MinLengthCmpWords = set.minLengthCmpWords;
			if (this.MinLengthCmpWords < Consts.minLenComparerString)
				this.MinLengthCmpWords = Consts.minLenComparerString;

			this.SplitCell = set.splitCell;
			this.CaseSensitive = set.caseSensitive;
			// The delimiter text is set before the history list replaces the drop-down items.
			this.Delimiters = set.delimiters;
			this.DelimitersHistory = set.delimitersHistory;
		}

		/// <summary>
		/// Reads every value back from the controls, so it has to run while they still exist;
		/// Dispose calls it.
		/// </summary>
		private void SaveSettings()
		{
			set.maxNumberDiffChars = this.MaxNumberDiffChars;
			set.minLengthCmpWords = this.MinLengthCmpWords;
			set.splitCell = this.SplitCell;
			set.caseSensitive = this.CaseSensitive;
			set.delimiters = this.Delimiters;
			set.delimitersHistory = this.DelimitersHistory;
			this.set.Save();
		}

		internal bool FirstStart
		{
			get
			{
				return this.set.firstStart;
			}
			set
			{
				this.set.firstStart = value;
			}
		}

		internal int MaxNumberDiffChars
		{ 
			get 
			{
				// The value lives only in the spin editor, so this getter always reports what the
				// user sees.
				return (int)owner.spMaxNumberDiff.Value;
			} 
			set 
			{
				owner.spMaxNumberDiff.Value = value;
			}
		}

		internal int MinLengthCmpWords
		{
			get 
			{
				return (int)owner.spMinLength.Value;
			} 
			set 
			{
				owner.spMinLength.Value = value;
			}
		}

		internal bool SplitCell
		{ 
			get 
			{
				return this.owner.checkSplitCell.Checked;
			} 
			set 
			{
				this.owner.checkSplitCell.Checked = value;
			}
		}

		internal bool CaseSensitive
		{ 
			get 
			{
				return this.owner.checkMatchCase.Checked;
			} 
			set 
			{
				this.owner.checkMatchCase.Checked = value;
			} 
		}

		internal string Delimiters
		{ 
			get
			{
				return this.owner.cbDelimiters.Text;
			}
			set
			{
				this.owner.cbDelimiters.Text = value;
			}
		}

		internal StringCollection DelimitersHistory
		{ 
			// Rebuilds the collection from the current drop-down items, in their order, on every
			// read.
			get
			{
				if (diffCharsHistory == null)
					diffCharsHistory = new StringCollection();
				diffCharsHistory.Clear();

				foreach (string str in this.owner.cbDelimiters.Properties.Items)
					diffCharsHistory.Add(str);
				return diffCharsHistory;
			}
			// A null value clears the drop-down and leaves an empty collection behind; otherwise
			// the items are replaced by the given strings, in order.
			set
			{
				this.diffCharsHistory = value;
				if (diffCharsHistory != null)
				{
					this.owner.cbDelimiters.Properties.Items.Clear();
					foreach (string str in diffCharsHistory)
						this.owner.cbDelimiters.Properties.Items.Add(str);
				}
				else
				{
					this.owner.cbDelimiters.Properties.Items.Clear();
					diffCharsHistory = new StringCollection();
				}
			} 
		}

		/// <summary>
		/// Stored only in the settings object; the tree list reads it when it builds its columns
		/// and writes it back on Dispose, and it reaches storage only when SaveSettings runs
		/// afterwards.
		/// </summary>
		internal int ColValueWidth
		{ 
			get 
			{
				return this.set.colValueWidth;
			} 
			set
			{
				this.set.colValueWidth = value;
			}
		}

		internal int ColCorrectValueWidth
		{ 
			get 
			{
				return this.set.colCorrectValueWidth;
			} 
			set
			{
				this.set.colCorrectValueWidth = value;
			}
		}
	}
}
