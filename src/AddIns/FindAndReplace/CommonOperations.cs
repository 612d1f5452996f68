/*
 * Node operations for a DevExpress TreeList that holds search results in three levels. Workbooks
 * sit at level 0, their sheets at level 1, and found cells at level 2, whose columns hold the
 * address, the FindLocation and the found text. The tree list drives each operation by calling
 * CanContinueIteration and Execute for the visited nodes and then FinalizeOperation, which
 * finishes any state gathered during the walk, such as ranges or nodes to delete. Some operations
 * locate or focus a sheet node, set or collect check marks, or filter results. Others act on Excel
 * through the Logic object: they scan checked sheets, replace found text, and export or select the
 * hits.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Generic;

using DevExpress.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Excel = Microsoft.Office.Interop.Excel;

using AddinExpress.Addins.Common.XL;

 namespace AddinExpress.AddIns.FindAndReplace
{
	/// <summary>
	/// Walks the tree until the first sheet node whose text matches the sheet name and whose parent
	/// workbook node matches the workbook name; the match is left in Node, which stays null when
	/// nothing matches.
	/// </summary>
	public class FindNodeOperation : TreeListOperation
	{
		public TreeListNode Node = null;
		private string aWorkBookName = string.Empty;
		private string aSheetName = string.Empty;
		private bool FindNext = true;

		public FindNodeOperation(string AWorkBookName, string ASheetName)
		{
			aWorkBookName = AWorkBookName;
			aSheetName = ASheetName;
		}

		/// <summary>
		/// Returning false once FindNext is cleared stops the walk at the first match.
		/// </summary>
		public override bool CanContinueIteration(TreeListNode node)
		{
			return (FindNext);
		}

		public override void Execute(TreeListNode node)
		{
			// Only level-1 nodes are compared, and both names must match exactly, as string == is
			// case-sensitive.
			if (node.Level == 1 && node.GetValue(0).ToString() == aSheetName 
				&& node.ParentNode.GetValue(0).ToString() == aWorkBookName)
			{
				Node = node;
				FindNext = false;
			}
		}
	}

	/// <summary>
	/// Finds the sheet node the same way but focuses it instead of returning it; with ACheckActive
	/// it also moves the check marks from the previously focused node to the new one.
	/// </summary>
	public class SyncActiveSelectionOperation : TreeListOperation
	{
		bool aCheckActive = false;
		private string aWorkBookName = string.Empty;
		private string aSheetName = string.Empty;
		private bool FindNext = true;

		public SyncActiveSelectionOperation(string AWorkBookName, string ASheetName, bool ACheckActive)
		{
			aWorkBookName = AWorkBookName;
			aSheetName = ASheetName;
			aCheckActive = ACheckActive;
		}

		public override bool CanContinueIteration(TreeListNode node)
		{
			return (FindNext);
		}

		public override void Execute(TreeListNode node)
		{
			if (node.Level == 1 && node.GetValue(0).ToString() == aSheetName 
				&& node.ParentNode.GetValue(0).ToString() == aWorkBookName)
			{
				if (aCheckActive)
				{
					// The old focus is unchecked first: a focused workbook node has all its sheets
					// unchecked, while a focused sheet loses its own check and its workbook's.
					if (node.TreeList.FocusedNode != null)
					{
						if (node.TreeList.FocusedNode.Level == 0)
						{
							foreach (TreeListNode newnode in node.TreeList.FocusedNode.Nodes)
							{
								newnode.Checked = false;
							}
						}
						else
						{
							node.TreeList.FocusedNode.Checked = false;
							node.TreeList.FocusedNode.ParentNode.Checked = false;
						}
					}
					// After focusing, the new sheet and its workbook are checked, so the checked
					// pair follows the sheet being synced.
					node.TreeList.SetFocusedNode(node);
					if (node.TreeList.FocusedNode != null)
					{
						node.TreeList.FocusedNode.Checked = true;
						node.TreeList.FocusedNode.ParentNode.Checked = true;
					}
				}
				else
				{
					node.TreeList.SetFocusedNode(node);
				}

				// The walk stops after the first matching sheet node.
				FindNext = false;
			}
		}
	}

	/// <summary>
	/// Gathers the chosen level-2 hit nodes and either writes them to a new report workbook or
	/// builds one Excel range per sheet from their cells, rows or columns; FinalizeOperation then
	/// copies these ranges to a new workbook or selects them.
	/// </summary>
	public class ResultsListOperation : TreeListOperation
	{
		private bool ToAll;
		private ResultsListAction Action;
		private Excel._Application appObj;
		private Logic FLogic = null;

		private Excel._Workbook WB = null;
		private Excel._Workbook ExportWB = null;
		private Excel._Worksheet WS = null;
		private string sheetName = string.Empty;
		private TreeListNode sheetNode = null;
		/// <summary>
		/// Execute adds and unions entries here; FinalizeOperation copies or selects them and then
		/// releases each one.
		/// </summary>
		private List<Excel.Range> IUnionRange = null;

		/// <summary>
		/// Row 1 holds the Export headers, so data rows start at 2.
		/// </summary>
		private int startRow = 2;
		/// <summary>
		/// Starts at -1 so that the first Add makes it 0, the index of that entry.
		/// </summary>
		private int rangeCounter = -1;

		public ResultsListOperation(Logic ALogic, ResultsListAction action, bool toAll)
		{
			ToAll = toAll;
			Action = action;
			this.FLogic = ALogic;
			this.appObj = FLogic.ExcelApp;
			Excel.Range lr = null;
			// Screen updating stays off until FinalizeOperation turns it back on in its finally
			// block, so that method must run for every instance.
			appObj.ScreenUpdating = false;
			IUnionRange = new List<Excel.Range>();
			if ((this.Action == ResultsListAction.ExportRows) || (this.Action == ResultsListAction.ExportColumns))
			{
				// Workbooks.Add with the xlWBATWorksheet template gives a workbook with one
				// worksheet; FinalizeOperation adds more sheets when there are more ranges.
				this.ExportWB = this.appObj.Workbooks.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, this.appObj.Workbooks, new object[] { Excel.XlWBATemplate.xlWBATWorksheet }) as Excel._Workbook;
			}
			if (this.Action == ResultsListAction.Export)
			{
				this.WB = this.appObj.Workbooks.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, this.appObj.Workbooks, new object[] { Excel.XlWBATemplate.xlWBATWorksheet }) as Excel._Workbook;
				this.WS = this.WB.Worksheets[1] as Excel._Worksheet;
				// Export writes a five-column header in row 1: workbook, sheet, address, type and
				// value, the same order Execute uses for each hit row.
				lr = this.WS.Cells[1, 1] as Excel.Range; 
				lr.Value2 = "Workbook";
				lr.Font.Bold = true;
				lr.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				if (lr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
				lr = this.WS.Cells[1, 2] as Excel.Range;
				lr.Value2 = "Worksheet";
				lr.Font.Bold = true;
				lr.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				if (lr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
				lr = this.WS.Cells[1, 3] as Excel.Range;
				lr.Value2 = "Address";
				lr.Font.Bold = true;
				lr.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				if (lr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
				lr = this.WS.Cells[1, 4] as Excel.Range;
				lr.Value2 = "Type";
				lr.Font.Bold = true;
				lr.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				if (lr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
				lr = this.WS.Cells[1, 5] as Excel.Range;
				lr.Value2 = "Value";
				lr.Font.Bold = true;
				lr.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				if (lr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
			}
		}

		/// <summary>
		/// Copies non continuous range to another worksheet
		/// </summary>
		/// <param name="MuliRange"></param>
		/// <param name="ToSheet"></param>
		private void CopyMultiRange(Excel.Range MuliRange, Excel._Worksheet ToSheet)
		{
			Excel.Range CurrentRange = null;
			// CopyColumn is the next target row for ExportRows and the next target column for
			// ExportColumns. Each area is placed right after the previous one, so areas of 2 and 3
			// rows land at rows 1 and 3, and a further area would start at row 6.
			int CopyColumn = 1;

			for (int i = 1; i <= MuliRange.Areas.Count; i++)
			{
				CurrentRange = MuliRange.Areas[i];
				// A failing area is skipped by the empty catch, and CopyColumn is not advanced for
				// it, so the next area takes its place.
				try
				{
					if (this.Action == ResultsListAction.ExportRows)
					{
						CurrentRange.EntireRow.Copy(ToSheet.Cells[CopyColumn, 1]);
					}
					else
					{
						CurrentRange.EntireColumn.Copy(ToSheet.Cells[1, CopyColumn]);
					}
					if (this.Action == ResultsListAction.ExportRows)
					{
						CopyColumn += CurrentRange.Rows.Count;
					}
					else
					{
						CopyColumn += CurrentRange.Columns.Count;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Export only autofits the report columns; ExportRows and ExportColumns copy each range to
		/// its own sheet of ExportWB; the Select actions activate and select each range in turn, so
		/// the last one stays selected.
		/// </summary>
		public override void FinalizeOperation()
		{
			int ucount = 0;
			try
			{
				switch (this.Action)
				{
					case ResultsListAction.Export:
						this.WS.UsedRange.EntireColumn.AutoFit();
						break;

					case ResultsListAction.ExportRows:
					case ResultsListAction.ExportColumns:
						// With 3 ranges and a one-sheet workbook, 2 sheets are added, so every
						// range has a sheet.
						if (IUnionRange.Count > ExportWB.Worksheets.Count)
						{
							ExportWB.Worksheets.Add(Type.Missing, Type.Missing, IUnionRange.Count - ExportWB.Worksheets.Count, Type.Missing);
						}
						ucount = 0;
						for (int i = 0; i < IUnionRange.Count; i++)
						{
							if (IUnionRange[i] != null)
							{
								ucount++;
								// ucount counts only non-null entries, so target sheets are filled
								// from 1 without gaps.
								this.WS = ExportWB.Worksheets[ucount] as Excel._Worksheet;
								string wsname = "Results for " + (IUnionRange[i].Worksheet as Excel._Worksheet).Name;
								// Same-named sheets of two workbooks: the later results sheet is
								// numbered in front, as two sheets can't share a name.
								for (int j = 1; j < ucount; j++)
									if (string.Compare((ExportWB.Worksheets[j] as Excel._Worksheet).Name, wsname.Length > 31 ? wsname.Substring(0, 31) : wsname, true) == 0)
										wsname = ucount + " " + wsname;
								// Excel limits sheet names to 31 characters; "Results for " takes
								// 12 of them, so source sheet names longer than 19 characters are
								// cut.
								if (wsname.Length > 31)
								{
									wsname = wsname.Substring(0, 31);
								}
								this.WS.Name = wsname;
								CopyMultiRange(IUnionRange[i], this.WS);
							}
						}
						break;

					case ResultsListAction.Select:
					case ResultsListAction.SelectRows:
					case ResultsListAction.SelectColumns:
						for (int i = 0; i < IUnionRange.Count; i++)
						{
							if (IUnionRange[i] != null)
							{
								try
								{
									(IUnionRange[i].Worksheet as Excel._Worksheet).Activate();
									IUnionRange[i].Select();
								}
								catch
								{
								}
							}
						}
						break;
				}
				// Every collected range is released after use, whatever the action.
				for (int i = 0; i < IUnionRange.Count; i++)
				{
					if (IUnionRange[i] != null)
					{
						AddinExpress.Addins.Common.adxUtils.ReleaseComObject(IUnionRange[i]);
					}
				}
				if (this.WS != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(this.WS);
				if (this.WB != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(this.WB);
			}
			finally
			{
				// Runs even when a step above throws, so this method never leaves Excel with
				// screen updating off.
				appObj.ScreenUpdating = true;
			}
		}

		/// <summary>
		/// Checked before each node; a cancelled progress stops the walk, and FinalizeOperation
		/// then handles whatever was gathered so far.
		/// </summary>
		public override bool CanContinueIteration(TreeListNode node)
		{
			if (FLogic.progressArgs.Cancel) 
				return false;
			return true;
		}

		public override void Execute(TreeListNode node)
		{
			// The progress advances for every visited node, not only for hits.
			FLogic.progressArgs.UpdatePosition();
			// Only level-2 nodes are hits; level-0 and level-1 nodes only pass marks down.
			if (node.Level == 2)
			{
				int Selected = 0;
				if (node.Tag != null)
				{
					// A Tag of 100 is the mark passed down from a selected workbook or sheet node;
					// it makes the hit count as chosen even when it is not selected itself.
					Selected = (int)node.Tag;
				}
				if (node.Selected || ToAll || Selected == 100)
				{
					// The mark is cleared once used, so it does not carry over into a later
					// operation on the same tree.
					node.Tag = null;
					switch (this.Action)
					{
						case ResultsListAction.Export:
							Excel.Range lr = null;
							lr = this.WS.Cells[startRow, 1] as Excel.Range;
							lr.Value = node.ParentNode.ParentNode.GetValue(0).ToString();
							if (lr != null)	AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
							lr = this.WS.Cells[startRow, 2] as Excel.Range;
							lr.Value = node.ParentNode.GetValue(0).ToString();
							if (lr != null)	AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
							lr = this.WS.Cells[startRow, 3] as Excel.Range;
							lr.Value = node.GetValue(0).ToString();
							if (lr != null)	AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
							lr = this.WS.Cells[startRow, 4] as Excel.Range;
							lr.Value = node.GetValue(1).ToString();
							if (lr != null)	AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
							lr = this.WS.Cells[startRow, 5] as Excel.Range;
							string resultsStr = node.GetValue(2).ToString();
							// A leading apostrophe makes Excel keep a found formula text as text
							// instead of entering it as a formula.
							if (resultsStr.StartsWith("="))	resultsStr = "'" + resultsStr;
							lr.Value = resultsStr;
							if (lr != null)	AddinExpress.Addins.Common.adxUtils.ReleaseComObject(lr);
							startRow++;
							break;
						case ResultsListAction.Select:
							// The workbook and sheet are looked up by the names in the hit's
							// grandparent and parent nodes.
							this.WB = this.appObj.Workbooks[node.ParentNode.ParentNode.GetValue(0).ToString()] as Excel._Workbook;
							// One range is built per sheet node (a workbook's sheet), and it grows by
							// Union while consecutive hits come from the same sheet. rangeCounter
							// indexes the entry for the current sheet.
							if (sheetNode != node.ParentNode)
							{
								// A hit from a different sheet than the previous hit starts a new
								// entry, so a sheet that is met again later gets a second entry.
								sheetNode = node.ParentNode;
								sheetName = node.ParentNode.GetValue(0).ToString();
								this.WS = this.WB.Worksheets[sheetName] as Excel._Worksheet;
								rangeCounter++;
								IUnionRange.Add(WS.get_Range(node.GetValue(0).ToString(), Type.Missing));
							}
							else
							{
								// Union joins the cells into one multi-area range; CopyMultiRange
								// later walks its areas one by one.
								IUnionRange[rangeCounter] = adxExcelUtils.Application.Union(IUnionRange[rangeCounter], WS.get_Range(node.GetValue(0).ToString(), Type.Missing));
							}
							break;
						case ResultsListAction.ExportRows:
						case ResultsListAction.SelectRows:
							this.WB = this.appObj.Workbooks[node.ParentNode.ParentNode.GetValue(0).ToString()] as Excel._Workbook;
							if (sheetNode != node.ParentNode)
							{
								sheetNode = node.ParentNode;
								sheetName = node.ParentNode.GetValue(0).ToString();
								this.WS = this.WB.Worksheets[sheetName] as Excel._Worksheet;
								rangeCounter++;
								// Each hit adds its row of the data, from the cell's xlToLeft end
								// to its xlToRight end.
								IUnionRange.Add(this.WS.get_Range(this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlToLeft), this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlToRight)));
							}
							else
							{
								IUnionRange[rangeCounter] = adxExcelUtils.Application.Union(IUnionRange[rangeCounter],
									this.WS.get_Range(this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlToLeft), this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlToRight)));
							}
							break;
						case ResultsListAction.ExportColumns:
						case ResultsListAction.SelectColumns:
							this.WB = this.appObj.Workbooks[node.ParentNode.ParentNode.GetValue(0).ToString()] as Excel._Workbook;
							if (sheetNode != node.ParentNode)
							{
								sheetNode = node.ParentNode;
								sheetName = node.ParentNode.GetValue(0).ToString();
								this.WS = this.WB.Worksheets[sheetName] as Excel._Worksheet;
								rangeCounter++;
								// Each hit adds its column of the data, from the cell's xlUp end
								// to its xlDown end.
								IUnionRange.Add(this.WS.get_Range(this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlUp), this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlDown)));
							}
							else
							{
								IUnionRange[rangeCounter] = adxExcelUtils.Application.Union(IUnionRange[rangeCounter],
									this.WS.get_Range(this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlUp), this.WS.get_Range(node.GetValue(0).ToString(), Type.Missing).
									get_End(Excel.XlDirection.xlDown)));
							}
							break;
					}
				}
			}
			// A sheet node marked by its selected workbook node passes the mark on to its hits.
			else if (node.Selected || Equals(node.Tag, 100))
			{
				// The node clears its own mark before passing it on. This relies on each parent
				// being visited before its children, since marks only reach nodes not yet visited.
				node.Tag = null;
				foreach (TreeListNode subnode in node.Nodes)
				{
					subnode.Tag = 100;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the search text in each chosen hit cell, in the part of the cell the hit was found
	/// in, and writes the new text back into the node's third column.
	/// </summary>
	public class ReplaceResultsOperation : TreeListOperation
	{
		private Logic FLogic = null;
		/// <summary>
		/// Calculation is switched to manual for the whole walk and restored from this value in
		/// FinalizeOperation, so cells are not recalculated after each write.
		/// </summary>
		private Excel.XlCalculation OldCalc = Excel.XlCalculation.xlCalculationAutomatic;

		private string NewStr = string.Empty;
		private string OldStr = string.Empty;
		private bool ReplaceAll = true;
		private bool MatchCase = true;
		private bool MatchByte = true;

		public ReplaceResultsOperation(Logic logic, string oldStr, string newStr, 
			bool matchCase, bool matchByte, bool replaceAll)
		{
			FLogic = logic;
			OldStr = oldStr;
			NewStr = newStr;
			ReplaceAll = replaceAll;
			MatchCase = matchCase;
			MatchByte = matchByte;

			FLogic.ExcelApp.ScreenUpdating = false;
			OldCalc = FLogic.ExcelApp.Calculation;
			FLogic.ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
		}

		public override void FinalizeOperation()
		{
			FLogic.ExcelApp.Calculation = OldCalc;
			FLogic.ExcelApp.ScreenUpdating = true;
		}

		/// <summary>
		/// Performs a case-insensitive replace. Both strings are compared upper-cased, but the text
		/// between matches is copied from original, so its case is kept. pattern must not be empty,
		/// since its length is a divisor.
		/// </summary>
		private string ReplaceEx(string original, string pattern, string replacement)
		{
			int count = 0;
			int position0 = 0;

			int x = 0;
			string oldStr = original.ToUpper();
			string curntOldStr = pattern.ToUpper();
			// The buffer is sized for the most matches that can fit: original length divided by
			// pattern length. For original "abcabc", pattern "ABC" and replacement "xyzw", div is
			// 2, dif is 2 and maxSize is 8; both matches write "xyzw", giving "xyzwxyzw".
			int maxSize = original.Length;
			int div = original.Length / pattern.Length;
			int dif = replacement.Length - pattern.Length;
			dif = div * dif;
			maxSize = maxSize + Math.Max(0, dif);
			char[] chars = new char[maxSize];

			while ((x = oldStr.IndexOf(curntOldStr, count)) != -1)
			{
				for (int i = count; i < x; ++i)
				{
					chars[position0++] = original[i];
				}

				for (int i = 0; i < replacement.Length; ++i)
				{
					chars[position0++] = replacement[i];
				}

				count = x + pattern.Length;
			}
			// count stays 0 only when nothing matched, and then original is returned unchanged.
			if (count == 0)
			{
				return original;
			}

			for (int i = count; i < original.Length; ++i)
			{
				chars[position0++] = original[i];
			}

			return new string(chars, 0, position0);
		}

		public override bool CanContinueIteration(TreeListNode node)
		{
			if (FLogic.progressArgs.Cancel) 
				return false;
			return true;
		}

		/// <summary>
		/// A "~*" or "~?" counts too: wildcards only count when MatchByte is set, and then the
		/// whole cell is the match, so it is overwritten.
		/// </summary>
		private bool IsWildCardSearch()
		{
			string SearchStr = OldStr.Replace("~*", "*");
			SearchStr = SearchStr.Replace("~?", "?");
			if (((SearchStr.IndexOf("*") >= 0) || (SearchStr.IndexOf("?") >= 0)) && MatchByte)
				return true;
			else
				return false;
		}

		public override void Execute(TreeListNode node)
		{
			if (node.Level == 2)
			{
				if (node.Selected || ReplaceAll)
				{
					Excel.Range rr = null;
					try
					{
						// Builds an address of the form '[Book]Sheet'!A1 from the workbook, sheet
						// and address columns, so the cell is found in its own workbook and sheet.
						string fullAddress = "'[" + node.ParentNode.ParentNode.GetValue(0).ToString() + "]" +
							node.ParentNode.GetValue(0).ToString() + "'!" + node.GetValue(0).ToString();
						rr = adxRangeUtils.RangeByAddressLocal(fullAddress);
						// Column 1 of a hit holds its FindLocation; the four blocks below each
						// handle one location.
						if (node.GetValue(1).ToString() == FindLocation.Value.ToString())
						{
							DateTime dt;

							if (IsWildCardSearch())
							{
								rr.Value2 = NewStr;
							}
							else if (MatchCase) 
							{
								// When the displayed text parses as a date, the replace works on
								// the shown text, since Value2 of a date cell is a serial number.
								if (DateTime.TryParse(rr.Text.ToString(), out dt))
									rr.Value2 = rr.Text.ToString().Replace(OldStr, NewStr);
								else
									rr.Value2 = rr.Value2.ToString().Replace(OldStr, NewStr);
							}
							else
							{
								if (DateTime.TryParse(rr.Text.ToString(), out dt))
									rr.Value2 = ReplaceEx(rr.Text.ToString(), OldStr, NewStr);
								else
									rr.Value2 = ReplaceEx(rr.Value2.ToString(), OldStr, NewStr);
							}
							// The node's shown text is refreshed from the changed cell.
							node.SetValue(2, rr.Value);
						}
						if (node.GetValue(1).ToString() == FindLocation.Formula.ToString())
						{
							if (IsWildCardSearch()) 
								rr.Formula = NewStr;
							else if (MatchCase)
								rr.Formula = rr.Formula.ToString().Replace(OldStr, NewStr);
							else
								rr.Formula = ReplaceEx(rr.Formula.ToString(), OldStr, NewStr);
							node.SetValue(2, rr.Formula);
						}

						if (node.GetValue(1).ToString() == FindLocation.Comment.ToString())
						{
							if (IsWildCardSearch()) 
								rr.Comment.Text(NewStr, Type.Missing, Type.Missing);
							else if (MatchCase)
								rr.Comment.Text(rr.Comment.Text(Type.Missing, Type.Missing, Type.Missing).
									Replace(OldStr, NewStr), Type.Missing, Type.Missing);
							else
								rr.Comment.Text(ReplaceEx(rr.Comment.Text(Type.Missing, Type.Missing, Type.Missing), 
									OldStr, NewStr), Type.Missing, Type.Missing);
							node.SetValue(2, rr.Comment.Text(Type.Missing, Type.Missing, Type.Missing));
						}

						if (node.GetValue(1).ToString() == FindLocation.Hyperlink.ToString())
						{
							// Hyperlinks are read by late binding and indexed from 1 to Count.
							object hyperlinks = rr.GetType().InvokeMember("Hyperlinks", System.Reflection.BindingFlags.GetProperty, null, rr, null);
							int c1 = (int)hyperlinks.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, hyperlinks, null);
							for (int h = 1; h <= c1; h++)
							{
								object hyperlink = rr.GetType().InvokeMember("Hyperlinks", System.Reflection.BindingFlags.GetProperty, null, rr, new object[] {h});
								if (hyperlink != null)
								{
									string adr = string.Empty;
									string pp = "Address";
									// pp records whether Address or SubAddress was read, so the
									// replaced text is written back to the same property.
									object adr1 = hyperlink.GetType().InvokeMember(pp, System.Reflection.BindingFlags.GetProperty, null, hyperlink, null);
									if (adr1 != null)
									{
										adr = (string)adr1;
									}
									else
									{
										pp = "SubAddress";
										adr = (string)hyperlink.GetType().InvokeMember(pp, System.Reflection.BindingFlags.GetProperty, null, hyperlink, null);
									}
									if (MatchCase)
										hyperlink.GetType().InvokeMember(pp, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] {adr.Replace(OldStr, NewStr)});
									else
										hyperlink.GetType().InvokeMember(pp, System.Reflection.BindingFlags.SetProperty, null, hyperlink, new object[] {ReplaceEx(adr, OldStr, NewStr)});
									// With several hyperlinks in the cell, the node ends up
									// showing the last one.
									node.SetValue(2, (string)hyperlink.GetType().InvokeMember(pp, System.Reflection.BindingFlags.GetProperty, null, hyperlink, null));
								}
							}
						}
					}
					finally
					{
						// The cell range is released even when a replace throws; the exception
						// still leaves Execute.
						if (rr != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(rr);
					}
				}
			}
		}
	}

	/// <summary>
	/// For each checked sheet node, finds the matches in that sheet's used range or current
	/// selection and adds them to Results.
	/// </summary>
	public class ScanTreeOperation : TreeListOperation
	{
		private Logic findLogic = null;
		private SearchResults results = null;
		/// <summary>
		/// The scan depends on thr.AppObject: it is checked before each node, used in Execute and
		/// released in FinalizeOperation.
		/// </summary>
		private AdxThreadInfo thr = null;

		internal SearchResults Results
		{
			get
			{
				return results;
			}
			set
			{
				results = value;
			}
		}
		
		public ScanTreeOperation(Logic logic)
		{
			findLogic = logic;
			results = new SearchResults();
			thr = new AdxThreadInfo();
		}
		
		public override bool CanContinueIteration(TreeListNode node)
		{
			// When the licence helper could not be created, the scan stops at once.
			if (thr.AppObject == null || findLogic.progressArgs.Cancel) 
				return false;
			return true;
		}

		public override void FinalizeOperation()
		{
			if (thr.AppObject != null)
			{
				thr.AppObject.Method3();
				AddinExpress.Addins.Common.adxUtils.ReleaseComObject(thr.AppObject);
			}
		}

		public override void Execute(TreeListNode node)
		{
			Excel.Range ur = null;
			Excel.Range ur2 = null;
			try
			{
				if (node.Level == 1 && node.Checked)
				{
					Excel._Workbook wb = null;
					try
					{
						// Indexing Workbooks by the name of a workbook that is not open throws;
						// the catch leaves wb null, and the sheet is skipped.
						wb = findLogic.ExcelApp.Workbooks[node.ParentNode.GetValue(0).ToString()] as Excel._Workbook;
					}
					catch {}
					if (wb != null)
					{
						if (findLogic.ExcelApp.ActiveWorkbook != wb)
						{
							wb.Activate();
						}

						object wsh = wb.Sheets[node.GetValue(0).ToString()];
						// Chart sheets and other sheets that are not worksheets are skipped.
						if (wsh is Excel._Worksheet)
						{
							if (findLogic.SearchInSelection)
							{
								(wsh as Excel._Worksheet).Activate();
								ur = findLogic.ExcelApp.Selection as Excel.Range;
							}
							else
							{
								ur = (wsh as Excel._Worksheet).UsedRange;
							}
							if (ur != null)
							{
								if (thr != null)
								{
									// The range's R1C1 address is passed to Method5, and the
									// address it returns is turned back into a range, which
									// DoFindInRange searches.
									string reqAddress1C1 = adxRangeUtils.AddressR1C1(ur, true, true, true, Type.Missing);
									string rangeToProcess1C1 = (string)thr.AppObject.Method5(reqAddress1C1);
									ur2 = adxRangeUtils.RangeByAddressA1(rangeToProcess1C1);
									this.results.AddRange(findLogic.DoFindInRange(ur2));
								}
							}
						}
					}
				}
			}
			finally
			{
				// Both ranges are released even when the search throws.
				if (ur != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(ur);
				if (ur2 != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(ur2);
			}
		}
	}

	/// <summary>
	/// Filters existing results: each hit whose location is not in FindLoc, or whose found text
	/// lacks MaskString, is added to NodesToDelete; nodes are only collected here, not removed.
	/// </summary>
	public class FindInResultsOperation : TreeListOperation
	{
		private Logic FindLogic = null;
		public ArrayList NodesToDelete = new ArrayList();

		public FindInResultsOperation(Logic logic)
		{
			FindLogic = logic;
		}

		public override void Execute(TreeListNode node)
		{
			if (node.Level == 2)
			{
				FindLocation k = new FindLocation();
				k = (FindLocation)node.GetValue(1);
				// FindLoc is a flag set; a hit stays only when all the bits of its location are in
				// it.
				if ((FindLogic.FindLoc & k) == k)
				{
					if (FindLogic.MatchCase)
					{
						if (node.GetValue(2).ToString().IndexOf(FindLogic.MaskString) == -1)
						{
							NodesToDelete.Add(node);
						}
					}
					else
					{
						// Without MatchCase, both sides are upper-cased before the search.
						if (node.GetValue(2).ToString().ToUpper().IndexOf(FindLogic.MaskString.ToUpper()) == -1)
						{
							NodesToDelete.Add(node);
						}
					}
				}
				else
				{
					NodesToDelete.Add(node);
				}
			}
		}
	}

	/// <summary>
	/// Gives every visited node the same check state.
	/// </summary>
	public class CheckTreeOperation : TreeListOperation
	{
		private bool CheckState;

		public CheckTreeOperation(bool checkState)
		{
			CheckState = checkState;
		}

		public override void Execute(TreeListNode node)
		{
			node.Checked = CheckState;
		}
	}

	/// <summary>
	/// Collects a key for each sheet node whose check state equals CheckState, made of the workbook
	/// name followed directly by the sheet name; for example, "Book1" and "Sheet1" give
	/// "Book1Sheet1".
	/// </summary>
	public class ScanCheckOperation : TreeListOperation
	{
		private bool CheckState;
		internal ArrayList chList = null;

		public ScanCheckOperation(bool AScanChecked)
		{
			CheckState = AScanChecked;
			chList = new ArrayList();
		}

		public override void Execute(TreeListNode node)
		{
			if ((node.Checked == CheckState) && (node.Level == 1))
			{
				chList.Add(node.ParentNode.GetValue(0).ToString() + node.GetValue(0).ToString());
			}
		}
	}
}
