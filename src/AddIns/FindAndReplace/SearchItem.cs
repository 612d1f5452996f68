/*
 * Holds one cell found by a Find and Replace search and arranges found cells in a tree for
 * display. SearchItem keeps the cell's value, formula, address, workbook and sheet names, plus a
 * pending NewValue that SetExcelValue writes back through the owning SearchItems' Excel
 * application. Changing NewValue marks the owner as updated, and setting IsApply records the
 * applied text in ChangedValue. TreeListStore is a lazily built node tree whose nodes each wrap
 * one SearchItem with display text; Count walks it recursively and Clear tears it down from the
 * leaves up.
 */
using System;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.FindAndReplace
{
	internal class SearchItem: IComparable
	{
		//link to owner
		private SearchItems  fOwner;
		// properties
		private string  fAddress = string.Empty;
		private string  fExternalAddress = String.Empty;
		private string  fWorkbookName = String.Empty;
		private string  fWorksheetName = String.Empty;
		private string  fValue = string.Empty;		 
		private string  fFormula = string.Empty;
		private bool    fChecked, fIsApply;
		private string  fOriginalValue = string.Empty;
		private string  fNewValue = string.Empty;
		private string  fChangedValue = string.Empty;
		
		internal string NewValue
		{
			get
			{
				return fNewValue;
			}
			set
			{
				if (value != this.fNewValue)
				{
					fNewValue = value;
					// Owner must be assigned before NewValue is set to a different value, since
					// the owner's IsUpdated flag is raised here; assigning the same text raises
					// nothing.
					fOwner.IsUpdated = true;
				}
			}
		}

		internal string ChangedValue
		{
			get
			{
				return fChangedValue;
			}
		}
		internal SearchItems  Owner
		{
			get
			{
				return fOwner;
			}set
			{
				fOwner = value;
			}
		}
		internal string Value
		{
			get{ return fValue; }
		}
		internal string Formula
		{
			get{ return fFormula; }
		}

		internal string Address
		{
			get{ return fAddress; }
		}

		internal string ExternalAddress
		{
			get{ return fExternalAddress;}
		}
		internal string WorkbookName
		{
			get{ return fWorkbookName;}
		}
		internal string WorksheetName
		{
			get{return fWorksheetName;}
		}
		internal bool Checked
		{
			get	{return fChecked;}
			set	{fChecked = value;}
		}
		internal bool IsApply
		{
			get	{return fIsApply;}
			set	{fIsApply = value; 
				// Only a true assignment records anything: Changed is set and ChangedValue
				// snapshots NewValue. Setting false leaves both as they were.
				if (this.fIsApply) 
				{
					fChanged = true;
					fChangedValue = fNewValue;
				}
			}
		}
		private bool fChanged;
		internal bool Changed
		{
			get{return fChanged;}
			set{fChanged = value;}
		}
		int fLen;
		internal int Len
		{
			get
			{
				return fLen;
			}
		}
		private bool fPartial;
		internal bool Partial
		{
			get{return fPartial;}
			set{fPartial = value;}
		}

		public SearchItem(string AValue, string AFormula, string AAddressLocal, bool APartial, 
			string AWorksheetName, string AWorkbookName)
		{
			this.fChanged = false;
			fChecked = false;
			fIsApply = false;
			// NewValue keeps the untrimmed text, while Value, Formula and Len use the
			// trailing-space-trimmed text; for "abc  " Len is 3 and NewValue stays "abc  ".
			this.fNewValue = AValue;
			this.fValue = AValue.TrimEnd();
			this.fFormula = AFormula.TrimEnd();
			this.fLen = fValue.Length;
			this.fAddress = AAddressLocal;
			this.fPartial = APartial;
			this.fWorksheetName = AWorksheetName;
			this.fWorkbookName = AWorkbookName;
		}

		internal void ParseAddress()
		{

			// The workbook name is the text between the brackets. For "[Book1.xlsx]Sheet1!A1" it
			// is "Book1.xlsx". A missing bracket gives an empty name.
			if (ExternalAddress.IndexOf('[') >= 0 && ExternalAddress.IndexOf(']') > 0)
				this.fWorkbookName = ExternalAddress.Substring(
					ExternalAddress.IndexOf('[') + 1, 
					ExternalAddress.IndexOf(']') - ExternalAddress.IndexOf('[') - 1);
			else
				this.fWorkbookName = string.Empty;
			
			if ((this.fWorkbookName != string.Empty) && (ExternalAddress.IndexOf('!') > 0))
			{
				this.fWorksheetName = ExternalAddress.Substring(
					ExternalAddress.IndexOf(']') + 1, 
					ExternalAddress.IndexOf('!') - ExternalAddress.IndexOf(']') - 1);
			}
			else
				this.fWorksheetName = string.Empty;

			// With no '!' IndexOf gives -1, so the substring starts at 0 and the whole external
			// address becomes Address.
			this.fAddress = ExternalAddress.Substring(ExternalAddress.IndexOf('!') + 1);
		}

		internal void	SetExcelValue()
		{
			string addr = this.Address;
			// Cells[] is given an A1 address, so when Excel shows R1C1 references the stored
			// address is first converted to absolute A1 form.
			if ((fOwner.XLApp.ReferenceStyle) == Excel.XlReferenceStyle.xlR1C1)
			{
				addr = Convert.ToString(
										fOwner.XLApp.ConvertFormula(
												addr, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1, true, System.Reflection.Missing.Value)); 
			}
			(this.fOwner.XLApp.Cells[addr, Type.Missing] as Excel.Range).Value2 = 
				this.fNewValue;
		}

		#region IComparable Members
		int IComparable.CompareTo(object obj)
		{
			// Items order by their trimmed Value text with the string's default comparison.
			return this.fValue.CompareTo((obj as SearchItem).fValue);
		}
		#endregion
	}

	internal class TreeListStore
	{
		private	SearchItem value;
		private string text = string.Empty;
		private ArrayList nodes;
		private int count;
		
		internal string	Text
		{
			get{return text;}
		}
		
		internal SearchItem Value
		{
			get{return value;}
		}
		
		internal ArrayList Nodes
		{
			get
			{
				// The child list is created on first access, so reading Nodes on a leaf gives it
				// an empty list.
				if (nodes == null)
				{
					nodes = new ArrayList();
				}
				return nodes;
			}
		}
		
		// constructor
		internal TreeListStore(SearchItem AValue, string	AText)
		{
			this.text = AText; 
			this.value = AValue;
		}
			
		// add nodes
		internal TreeListStore Add(SearchItem AValue, string AText)
		{
			TreeListStore node = new TreeListStore(AValue, AText);
			Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Adds one flat child per item, using the item's trimmed Value as the node text.
		/// </summary>
		internal void Add(SearchItems AValues)
		{
			foreach(SearchItem item in AValues)
			{
				TreeListStore node = new TreeListStore(item, item.Value);
				Nodes.Add(node);
			}
		}

		internal int Count()
		{
			count = 0;
			// Each child adds one plus its own descendants; a root with two children, one holding
			// a grandchild, counts 3.
			this.InternalCount(ref count);
			return count;
		}
		
		private void InternalCount(ref int count)
		{
			if(nodes != null && nodes.Count > 0)
				foreach(TreeListStore node in nodes)
				{
					count++;
					count += node.Count();
				}
		}

		internal void Clear()
		{
			if(nodes != null)
			{
				if(nodes.Count > 0)
					foreach(TreeListStore node in nodes)
						node.Clear();
				while(nodes.Count > 0)
					nodes.RemoveAt(0);
				// Dropping the list lets the next Nodes access start a fresh empty one.
				nodes = null;
			}
		}

		internal void Dispose()
		{
			this.Clear();
		}
	}
}
