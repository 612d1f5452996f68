/*
 * Holds the range a cell-cleaning run works on, validates it, and applies a list of
 * DataManagerOperation steps to every cell. CheckConditionBeforeRun must succeed before
 * ProcessData, because it is what sets dataRange. It parses the address, rejects ranges over 100
 * million cells, checks the sheet and selection, clips to the used range, selects the result and
 * rejects it if empty. ProcessData then walks areas, rows and columns, running each operation per
 * cell.
 */
using System;
using System.Windows.Forms;

using AddinExpress.XL;
using AddinExpress.MSO;

using eXcel = Microsoft.Office.Interop.Excel;
using aOffice = Microsoft.Office.Core;
using aIE = AddinExpress.MSO;
using AddinExpress.Addins.Common.XL;

namespace AddinExpress.AddIns.xlDataManager
{
	internal class DataManager : IDisposable
	{
		#region Variables

        private eXcel._Application excel;
		private eXcel.Range dataRange;
		private eXcel.XlReferenceStyle refStyle;
        #endregion  
		#region Constructors

		public DataManager(eXcel._Application excel)
		{
			this.excel = excel;
			this.refStyle = excel.ReferenceStyle;
		}
		/// <summary>
		/// Sums per area because the range may have several; it is 0 until CheckConditionBeforeRun
		/// sets dataRange.
		/// </summary>
		public long CellsCount
		{
			get
			{
				if (dataRange != null)
				{
					long cells = 0;
					for (int i = 1; i <= dataRange.Areas.Count; i++)
						cells += adxRangeUtils.CellsCount(dataRange.Areas[i]);
					return cells;
				}
				return 0;
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// A parse failure shows a message and returns false, but warnings thrown by CheckInputData
		/// propagate to the caller as exceptions.
		/// </summary>
		public bool CheckConditionBeforeRun(string RangeText)
		{
			try
			{
				if (excel.ReferenceStyle == eXcel.XlReferenceStyle.xlA1)
					dataRange = adxRangeUtils.RangeByAddressA1(RangeText);
				else
					dataRange = adxRangeUtils.RangeByAddressLocal(RangeText);
			}
			catch
			{
				DevExpress.XtraEditors.XtraMessageBox.Show("Please select the valid range.", "Cell Cleaner for Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			if (adxRangeUtils.CellsCount(dataRange) > 100000000)
			{
				DevExpress.XtraEditors.XtraMessageBox.Show("The selected range exceeds 100 million cells." + "\n\r" +
					"Please select a smaller range and run the add-in again.", "Cell Cleaner for Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			CheckInputData();

			// Clipping to UsedRange avoids walking empty rows and columns; when the two do not
			// overlap, Intersect gives null and the current selection is used instead.
			dataRange = adxExcelUtils.Application.Intersect(dataRange, (dataRange.Worksheet as eXcel._Worksheet).UsedRange);
			if (dataRange == null)
				dataRange = excel.Selection as eXcel.Range;

			(dataRange.Worksheet as eXcel._Worksheet).Activate();
			dataRange.Select();
			if (adxRangeUtils.IsEmptyValuesRange(dataRange))
			{
				DevExpress.XtraEditors.XtraMessageBox.Show("Selected range contains NO data!" + "\n" + "Please select a range with data.", "Cell Cleaner for Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only drops the references; nothing is closed or released.
		/// </summary>
		public void Dispose()
		{
			excel = null;
			dataRange = null;
		}


		/// <summary>
		/// Every operation runs on every cell in the given order, so later operations see the
		/// results of earlier ones. Cancel is checked only at the end of each row, and ends the
		/// whole run.
		/// </summary>
		public void ProcessData(AddinExpress.AddIns.Templates.ProgressValueArgs progress, DataManagerOperation[] operations)
		{
			progress.MaxValue = (int)CellsCount;
			progress.Text = "Cells processing ...";

			for (int a = 1; a <= dataRange.Areas.Count && !progress.Cancel; a++)
			{
				eXcel.Range area = dataRange.Areas[a];
				
				for (int r = 1; r <= area.Rows.Count; r++)
				{
						for (int c = 1; c <= area.Columns.Count; c++)
						{
							eXcel.Range Cell = (eXcel.Range)area.Cells[r, c];
							for (int i = 0; i < operations.Length; i++)
							{
								operations[i].Process(Cell);
							}
							progress.UpdatePosition();
							// DoEvents lets the progress UI handle input during the run, which is
							// how Cancel can become true mid-loop.
							Application.DoEvents();
						}
					if (progress.Cancel)
                        break;
				}

			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Throws EAdxExcelAddinWarning when the active sheet is protected or the selection is not
		/// a range. Inside the try, any failure (including its own throw) becomes the same
		/// selection warning, and the cursor is reset to default in every case.
		/// </summary>
		private void CheckInputData()
		{
			if (adxWorksheetUtils.ProtectContents(excel.ActiveSheet as eXcel.Worksheet))
				throw new EAdxExcelAddinWarning("You can not use the Cell Cleaner for Microsoft Excel on a protected sheet! " + "\n" + "\n" + "To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.");

			try
			{

				object selectObject = excel.Selection;

				eXcel.Range userRange = selectObject as eXcel.Range;
				if (userRange != null)
				{
					userRange = userRange.CurrentRegion;
				}
				else
				{
					throw new EAdxExcelAddinWarning("The Cell Cleaner for Microsoft Excel cannot process this selection!" +
											 "\n" + "Select the cells you want to trim and run the add-in again.");
				}

			}
			catch
			{
				throw new EAdxExcelAddinWarning("The Cell Cleaner for Microsoft Excel cannot process this selection!" +
											 "\n" + "Select the cells you want to trim and run the add-in again.");
			}
			finally
			{

				excel.Cursor = eXcel.XlMousePointer.xlDefault;
			}
		}
		#endregion
	}
}
