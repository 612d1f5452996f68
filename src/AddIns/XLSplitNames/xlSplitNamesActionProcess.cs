/*
 * Splits the names in a worksheet column into separate part columns using NameParser. Constructing
 * an ActionProcess checks the active sheet and selection. The caller then sets SourceRange,
 * ResultTopLeftCell and ProgressIndicator, may check the destination with ValidateResultRange, and
 * calls Run. Run fires BeforeStart, turns off screen updating, events and list auto-expansion,
 * then calls ProcessData. In its finally block it restores events, the clipboard window and
 * auto-expansion, turns screen updating back on and fires AfterFinish. ProcessData reads the
 * source in row blocks, parses the first column of each row, and writes a bold header plus one
 * output row per source row; InterruptSearch sets a flag polled after every row.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using System.Collections.Generic;
using AddinExpress.AddIns.XLSplitNames.Classes;

namespace AddinExpress.AddIns.XLSplitNames
{
    internal class ActionResult
    {
        /// <summary>
        /// Number of rows in the written result block, reported by GetFinalMessage.
        /// </summary>
        public int ResultRowsCount
        {
            get;
            set;
        }

    }
	internal class ActionProcess
	{

		public readonly AppOptions Options;
		public readonly ActionResult ActionResult;

		public ActionProcess(AppOptions AOptions)
		{
			Options = AOptions;
			ActionResult = new ActionResult();
			// Because validation runs in the constructor, a protected sheet or unusable selection
			// throws EAdxExcelAddinWarning before any caller settings are applied.
			CheckInputData();
			
		}

		#region private data movind related fields

		private static void CheckInputData()
		{
			// Throws EAdxExcelAddinWarning when the active sheet is protected, with instructions
			// matching that Excel version's menus. The finally block releases the COM references
			// and resets the cursor whether or not anything throws.
			Excel.Range Range = null;
			Excel.Range SourcePhysTable = null;
			Excel.Worksheet Worksheet = null;
			try
			{
				Worksheet = (Excel.Worksheet)adxExcelUtils.Application.excelApp.ActiveSheet;

				if (Worksheet.ProtectContents == true)
				{
					if ((int)adxExcelUtils.Application.appVersion >= (int)adxExcelVersion.adxExcelVersion2007)
						throw new EAdxExcelAddinWarning("You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password.");
					else
						throw new EAdxExcelAddinWarning("You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
				}

				//validate selection
				try
				{

					// A non-range selection makes the as-cast null and the next line throw; the
					// catch reports every such failure as the same warning.
					Range = adxExcelUtils.Application.Selection as Excel.Range;
					SourcePhysTable = Range.CurrentRegion;
				}
				catch
				{
					throw new EAdxExcelAddinWarning("Split Names cannot process this selection!\nSelect a single cell within a data range and try again.");
				}

			}
			finally
			{
				adxUtils.ReleaseComObject(Worksheet);
				adxUtils.ReleaseComObject(Range);
				adxUtils.ReleaseComObject(SourcePhysTable);
				adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
			}

		}

		public void ValidateResultRange(Excel.Range ARange)
		{
			// The checks run in this order (grouped sheets, protected sheet, several areas), so
			// only the first failing one is reported.
			if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
			{
				throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Split Names please ungroup sheets and run the add-in again.", adxExcelUtils.Application.ActiveWorkbook.Name));
			}

			if (ARange.Worksheet.ProtectContents == true)
			{
				if ((int)adxExcelUtils.Application.appVersion >= (int)adxExcelVersion.adxExcelVersion2007)
					throw new EAdxExcelAddinWarning("You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password.");
				else
					throw new EAdxExcelAddinWarning("You can not use the Split Names on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
			}

			//The dest. range must be contains only one area.
			if (ARange.Areas.Count > 1)
			{
				throw new EAdxExcelAddinWarning("Destination table is not valid!\nIt must contain one block of contiguous cells.");
			}
		}
		#endregion

		public AddinExpress.AddIns.XLSplitNames.Classes.IProgressControl ProgressIndicator
		{
			get;
			set;
		}

		public Excel.Range SourceRange
		{
			get;
			set;
		}

        public Excel.Range ResultTopLeftCell
        {
            get;
            set;
        }

        public Excel.Range ResultData
        {
            get;
            private set;
        }


		#region Search

		private void ProcessData()
		{
			// Rows per block handed to adxExcelRowBlocks; each block is read with one Value call
			// and written with one.
			const int PROCESS_ROWS_AT_ONCE = 50;

			NameParser FParser = new NameParser();
			FParser.Prefixes.AddRange(Options.Prefixes);
			// Sorting with the same comparer that NameParser passes to BinarySearch is required
			// for its lookups to find entries.
			FParser.Prefixes.Sort(StringComparer.InvariantCultureIgnoreCase);

			FParser.Suffixes.AddRange(Options.Suffixes);
			FParser.Suffixes.Sort(StringComparer.InvariantCultureIgnoreCase);

			FParser.LastNamePrefixes.AddRange(Options.LastNamePrefixes);
			FParser.LastNamePrefixes.Sort(StringComparer.InvariantCultureIgnoreCase);

			Dictionary<NamePartValues, int> arrOptionsNameColumns = new Dictionary<NamePartValues, int>(Options.NamePartsCount);
			NamePartValues FTempValue = NamePartValues.None;
			int Count = 0;
			// Gives each part selected in the Options.NameParts flags a 1-based output column,
			// numbered in ascending enum value order and skipping None; with only first and last
			// name selected, those two get columns 1 and 2.
			foreach (int I in Enum.GetValues(typeof(NamePartValues)))
			{
				FTempValue = (NamePartValues)I;
				if (FTempValue != NamePartValues.None)
				{
					if ((FTempValue & Options.NameParts) == FTempValue)
					{
						Count++;
						arrOptionsNameColumns.Add(FTempValue, Count);
					}
				}
			}
			Excel.Range FSourceCell = SourceRange.Cells;

			// For a list with header rows, the range is shrunk by that many rows and shifted down
			// so headers are not parsed; a 101-row list with one header row becomes the 100 rows
			// below it.
			if (FSourceCell.ListHeaderRows > 0)
			{
				int HeaderRows = FSourceCell.ListHeaderRows;
				FSourceCell = FSourceCell.get_Resize(FSourceCell.Rows.Count - HeaderRows, Type.Missing).get_Offset(HeaderRows, Type.Missing);
			}

			//table header 
			Excel.Range FDestCell = ResultTopLeftCell.get_Resize(1, Options.NamePartsCount);
			foreach (KeyValuePair<NamePartValues, int> Item in arrOptionsNameColumns)
			{
				(FDestCell[1, Item.Value] as Excel.Range).Value = Consts.arrNamePartsTableHeader[Item.Key];
			}
			FDestCell.Font.Bold = true;
			FDestCell.Columns.EntireColumn.AutoFit();

			//table data
			ResultData = ResultTopLeftCell.get_Offset(1, 0);

			// Counts the rows written so far; each block is placed that many rows below the first
			// data cell, which sits right under the header.
			int FDestOffset = 0;

			object FData;

			int FCountForCopy;
			Excel.Range FRes = null;
			Excel.Range FTempRange = null;

			ProgressIndicator.Minimum = 0;
			ProgressIndicator.Step = 1;
			ProgressIndicator.Maximum = FSourceCell.Rows.Count;

			object[,] FSourceData, FDestData;

			adxExcelRowBlocks FRowBlocks = new adxExcelRowBlocks(FSourceCell, PROCESS_ROWS_AT_ONCE);
			for (int T = FRowBlocks.LowerBound; T <= FRowBlocks.UpperBound; T++)
			{
				FTempRange = FRowBlocks[T];

				FSourceData = null;
				FData = FTempRange.Value;
				// Value of a multi-cell range is a 1-based object[,], while a single cell returns
				// a scalar. The scalar is wrapped in a 1x1 array with lower bounds 1 so the loops
				// index both cases the same way.
				if (FData is object[,])
				{
					FSourceData = (FData as object[,]);
				}

                else
                {
                    FSourceData = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
                    FSourceData[1, 1] = FData;
                }

				// One row per source row and one column per selected part, 1-based to match the
				// source indexes and Range.Value.
				FDestData = (object[,])Array.CreateInstance(typeof(object), new int[] { FSourceData.GetLength(0), Options.NamePartsCount }, new int[] { 1, 1 });

				for (int I = FSourceData.GetLowerBound(0); I <= FSourceData.GetUpperBound(0); I++)
				{
					FData = FSourceData[I, 1];
					// Only non-empty strings are parsed; other cells leave their output row null,
					// so it is written empty. Parse's result is not checked, and since Parse
					// empties NameParts first, a name that fails writes empty strings.
					if (FData is string && !String.IsNullOrEmpty(FData as string))
					{
						FParser.Parse(FData as string);
						foreach (var L in arrOptionsNameColumns)
						{
							FDestData[I, L.Value] = FParser.NameParts[L.Key];
						}
					}

					DoStep();

					if (CancelProcessing())
					{
						// Returning here skips writing the current block and the final resize,
						// autofit and selection. Rows from earlier blocks stay on the sheet, and
						// Run's finally still fires AfterFinish with false.
						return;
					}
				}

				FCountForCopy = FSourceData.GetLength(0);
				FRes = ((ResultData[1,1] as Excel.Range).get_Offset(FDestOffset, 0)).get_Resize(FCountForCopy, Options.NamePartsCount);
				FDestOffset += FCountForCopy;
				FRes.Value = FDestData;

				adxUtils.ReleaseComObject(FTempRange);
				FTempRange = null;
				adxUtils.ReleaseComObject(FRes);
				FRes = null;

			}

			// ResultData grows from the single starting cell to every row written; blocks of 50
			// and 20 rows would give a 70-row result.
			ResultData = ResultData.get_Resize(FDestOffset, Options.NamePartsCount);

			ActionResult.ResultRowsCount = ResultData.Rows.Count;
			ResultData.Columns.EntireColumn.AutoFit();

			adxRangeUtils.RangeSelect(ResultData);

			ProgressIndicator.Position = ProgressIndicator.Maximum;
			Application.DoEvents();
		}
		#endregion

		internal delegate void ActionProcessEvent(ActionProcess Sender);
		internal delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

		/// <summary>
		/// Set by InterruptSearch, read by CancelProcessing and reset by DoStartSearch.
		/// </summary>
		bool searchStopped = false;

		public void InterruptSearch()
		{
			// Takes effect the next time ProcessData calls CancelProcessing, after the row being
			// parsed.
			searchStopped = true;
		}

		public event ActionProcessEvent BeforeStart;
		public event ActionProcessFinishEvent AfterFinish;
		public event ActionProcessEvent ProcessRows;

		void DoFinishSearch()
		{
			if (AfterFinish != null)
			{
				// Success means the run was not interrupted.
				AfterFinish(this, !searchStopped);
			}
		}

		bool CancelProcessing()
		{
			// Pending window messages run first, such as a click that calls InterruptSearch, so
			// the flag can change before it is read.
			Application.DoEvents();
			return searchStopped;
		}

		void DoStartSearch()
		{
			searchStopped = false;
			if (BeforeStart != null)
			{
				BeforeStart(this);
			}
		}

		void DoStep()
		{
			ProgressIndicator.PerformStep();
		}

		void DoProcessRows()
		{
			if (ProcessRows != null)
			{
				ProcessRows(this);
			}
		}

		public string GetFinalMessage()
		{
			return String.Format("{0} names were processed.", this.ActionResult.ResultRowsCount);
		}

		public void Run()
		{

			bool wasAutoExpand = false;

			DoStartSearch();

			adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlWait;

			// Screen updating, user input, the clipboard pane and events are switched off while
			// results are written; the previous clipboard-pane and event settings are saved for
			// restoring.
			adxExcelUtils.Application.ScreenUpdating = false;
			adxExcelUtils.Application.Interactive = false;
			bool prevClpWindowVisible = adxExcelUtils.Application.ClipboardWindowVisible;
			adxExcelUtils.Application.ClipboardWindowVisible = false;

			bool prevEnableEvents = adxExcelUtils.Application.EnableEvents;
			adxExcelUtils.Application.EnableEvents = false;

			object AutoCorrect = null;
			// On Excel 2003 or later, AutoCorrect.AutoExpandListRange is read and set through
			// late-bound reflection and turned off, so writing results beside a list does not
			// extend that list. The old value is put back in finally.
			if ((int)adxExcelUtils.Application.appVersion >= (int)adxExcelVersion.adxExcelVersion2003)
			{
				AutoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember("AutoCorrect",
				BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, null);
				wasAutoExpand = (bool)AutoCorrect.GetType().InvokeMember("AutoExpandListRange",
					BindingFlags.GetProperty, null, AutoCorrect, null);
				AutoCorrect.GetType().InvokeMember("AutoExpandListRange",
					BindingFlags.SetProperty, null, AutoCorrect, new object[] { false });
			}

			try
			{
				adxExcelUtils.Application.StatusBar = "Searching...";
				Application.DoEvents();
				ProcessData();
			}
			finally
			{
				// The same version test guards the restore, so AutoCorrect has been fetched
				// whenever it is used here.
				if ((int)adxExcelUtils.Application.appVersion >= (int)adxExcelVersion.adxExcelVersion2003)
				{
					AutoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, AutoCorrect, new object[] { wasAutoExpand });
				}

				adxExcelUtils.Application.EnableEvents = prevEnableEvents;

                adxExcelUtils.Application.ClipboardWindowVisible = prevClpWindowVisible;
                // Setting StatusBar to false hands the status bar back to Excel.
                adxExcelUtils.Application.StatusBar = false;

				adxExcelUtils.Application.ScreenUpdating = true;
				adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
				adxUtils.ReleaseComObject(AutoCorrect);
				// AfterFinish fires even when ProcessData throws or is cancelled.
				DoFinishSearch();
			}

		}
	}
}
