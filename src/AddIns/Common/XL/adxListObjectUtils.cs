/*
 * Wraps members of an Excel ListObject (table) that are reached by late-bound InvokeMember calls,
 * so callers pass the table as a plain object and get back typed ranges, flags or counts. Most
 * helpers read one property. The row-adding and resizing helpers chain several calls and release
 * their intermediate COM objects in finally blocks, while any range they return is left for the
 * caller to release. Resize(object,int,int) builds on HasHeaderRow, Get_Range and the range-taking
 * Resize overload.
 */
using System;


using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Addins.Common.XL
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class adxListObjectUtils
	{
		/// <summary>
		/// Adds one list row with ListRows.Add (position passed as Type.Missing), then grows the
		/// block from that row. Example: ARowsCount 3 adds one row, inserts two more rows shifting
		/// cells down, and returns a range three rows tall built from the added row's range. Zero
		/// or negative counts still add one row and return one row.
		/// </summary>
		public static Excel.Range ListObjectAddRows(object AListObject, int ARowsCount)
		{
			object _ListRows = null;
			object _NewListRow = null;
			Excel.Range _NewListRow_Range = null;		
			Excel.Range _NewListRow_Range_Resized = null;
			// This is the returned range, so it is the only local left out of the finally block's
			// releases.
			Excel.Range _NewListRow_Range_Resized_Result = null;
			try
			{
				//get ListRows
				_ListRows = AListObject.GetType().InvokeMember("ListRows", BindingFlags.GetProperty, null, AListObject, null);
				//call Add
				_NewListRow = _ListRows.GetType().InvokeMember("Add", 
				BindingFlags.InvokeMethod, null, _ListRows, new object[]{System.Type.Missing});
				//get a range
				_NewListRow_Range = (Excel.Range)_NewListRow.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, _NewListRow, null);

				// The row created by Add already supplies one row, so only the remaining
				// ARowsCount - 1 rows are inserted.
				if (ARowsCount > 1)
				{
					_NewListRow_Range_Resized = _NewListRow_Range.get_Resize(ARowsCount - 1);
					_NewListRow_Range_Resized.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown);
				}

				//resize the new range
				_NewListRow_Range_Resized_Result = _NewListRow_Range.get_Resize(Math.Max(ARowsCount, 1));
				//return result
				return _NewListRow_Range_Resized_Result;
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				adxUtils.ReleaseComObject(_NewListRow_Range_Resized);
                adxUtils.ReleaseComObject(_NewListRow_Range);
                adxUtils.ReleaseComObject(_NewListRow);
                adxUtils.ReleaseComObject(_ListRows);
			}
		}

		/// <summary>
		/// The 'as' cast yields null instead of throwing when the property value is not a Range,
		/// including when it is null.
		/// </summary>
		public static Excel.Range Get_DataBodyRange(object AListObject)
		{
			return AListObject.GetType().InvokeMember("DataBodyRange", BindingFlags.GetProperty, null, AListObject, null) as Excel.Range;
		}
		public static Excel.Range Get_HeaderRowRange(object AListObject)
		{
			return AListObject.GetType().InvokeMember("HeaderRowRange", BindingFlags.GetProperty, null, AListObject, null) as Excel.Range;
		}
		public static Excel.Range Get_TotalsRowRange(object AListObject)
		{
			return AListObject.GetType().InvokeMember("TotalsRowRange", BindingFlags.GetProperty, null, AListObject, null) as Excel.Range;
		}
		public static Excel.Range Get_InsertRowRange(object AListObject)
		{
			return AListObject.GetType().InvokeMember("InsertRowRange", BindingFlags.GetProperty, null, AListObject, null) as Excel.Range;
		}
		public static Excel.Range Get_Range(object AListObject)
		{
			return AListObject.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, AListObject, null) as Excel.Range;
		}
		/// <summary>
		/// Hands the range straight to ListObject.Resize; the caller keeps ownership of
		/// NewListObjectRange and must release it.
		/// </summary>
		public static void Resize(object AListObject, Excel.Range NewListObjectRange)
		{
			AListObject.GetType().InvokeMember("Resize", BindingFlags.InvokeMethod, null, AListObject, new object[]{NewListObjectRange});
		}

		/// <summary>
		/// Builds the new table range from the table's current first row, so the top-left cell
		/// stays where it is. Sizes of zero or less become 1. Example: 10 data rows by 4 columns on
		/// a table with a header gives an 11 by 4 range.
		/// </summary>
		public static void Resize(object AListObject, int ADataBodyRangeRowSize, int ADataBodyRangeColumnSize)
		{
			Excel.Range listObjectRange = null;
			Excel.Range NewListObjectRange = null;
			Excel.Range firstListObjectRow = null;
			int HeaderOffset = 0;

			try
			{
				if(ADataBodyRangeRowSize <= 0)
				{
					ADataBodyRangeRowSize = 1;
				}

				if(ADataBodyRangeColumnSize <= 0)
				{
					ADataBodyRangeColumnSize = 1;
				}

				// The header row sits inside the table range, so it is added on top of the
				// requested data rows; without it the data body would come out one row short.
				if(adxListObjectUtils.HasHeaderRow(AListObject))
				{
					HeaderOffset = 1;
				}

				listObjectRange = adxListObjectUtils.Get_Range(AListObject);
				firstListObjectRow = (Excel.Range)listObjectRange.Rows[1]; 

				NewListObjectRange = firstListObjectRow.get_Resize(ADataBodyRangeRowSize + HeaderOffset, ADataBodyRangeColumnSize);

				adxListObjectUtils.Resize(AListObject, NewListObjectRange);
			}
			finally
			{
				adxUtils.ReleaseComObject(listObjectRange);
				adxUtils.ReleaseComObject(NewListObjectRange);
				adxUtils.ReleaseComObject(firstListObjectRow);
			}
		}
        
        /// <summary>
        /// Any exception while reading SharePointURL is taken as "not linked", as is a null or
        /// empty URL.
        /// </summary>
        public static bool IsLinked(object AListObject)
        {
            try
            {
                string sharePointURL = (string)AListObject.GetType().InvokeMember("SharePointURL", BindingFlags.GetProperty, null, AListObject, null);
                return !String.IsNullOrEmpty(sharePointURL);
            }
            catch
            {
                return false;
            }
        }

		public static bool IsFiltered(object AListObject)
		{
			bool _IsFiltered = false;
			// When ShowAutoFilter is false the method returns false without any further calls.
			bool _ShowAutoFilter = (bool)AListObject.GetType().InvokeMember("ShowAutoFilter", BindingFlags.GetProperty, null, AListObject, null);

			if(_ShowAutoFilter)
			{
				// When appVersion is below 12, the filter state is read from the worksheet's
				// FilterMode. That needs the table's sheet active and the table itself active, so
				// the range is selected if needed and the previously active sheet is reactivated
				// afterwards.
				if((int)adxExcelUtils.Application.appVersion < 12)
				{
					//Get Active Sheet
					object _ActiveSheet = adxExcelUtils.Application.excelApp.ActiveSheet;
					//Get ListObject' Range
					Excel.Range listObjectRange = adxListObjectUtils.Get_Range(AListObject);
					//Get Range's parent Worksheet
					Excel.Worksheet listObjectWorksheet = listObjectRange.Worksheet;

					//Activate Worksheet
					adxWorksheetUtils.Activate(listObjectWorksheet);
					
					//we must have listObject active to get its filters (Get_FilterMode)
					if(!(bool)AListObject.GetType().InvokeMember("Active", BindingFlags.GetProperty, null, AListObject, null))
					{
						//select ListObject Range
						listObjectRange.Select();
					}

					//Get FilterMode by refering to its Parent WS
					_IsFiltered = listObjectWorksheet.FilterMode;
					
					//Move back to the previously active sheet
					adxWorksheetUtils.Activate(_ActiveSheet);

					adxUtils.ReleaseComObject(_ActiveSheet);
					adxUtils.ReleaseComObject(listObjectWorksheet);
					adxUtils.ReleaseComObject(listObjectRange);
				}
				else
				{
					// Otherwise FilterMode is read from the table's own AutoFilter object, with no
					// sheet activation.
					object autoFilter = null;
					autoFilter = AListObject.GetType().InvokeMember("AutoFilter", BindingFlags.GetProperty, null, AListObject, null);
					_IsFiltered = (bool)autoFilter.GetType().InvokeMember("FilterMode", BindingFlags.GetProperty, null, autoFilter, null);

					adxUtils.ReleaseComObject(autoFilter);
                }

			}

			return _IsFiltered;
		}

		public static bool HasHeaderRow(object AListObject)
		{
			object _HeaderRowRange = null;

			try
			{
				_HeaderRowRange = AListObject.GetType().InvokeMember("HeaderRowRange", BindingFlags.GetProperty, null, AListObject, null);
				// Only the true/false result leaves the method; the fetched header range is
				// released in finally.
				return (_HeaderRowRange != null);
			}
			finally
			{
				adxUtils.ReleaseComObject(_HeaderRowRange);
			}
		}

		public static int GetListRowsCount(object AListObject)
		{
			object _ListRows = null;					
			int _ListRowsCount = 0;
			
			try
			{
				//get ListRows
				_ListRows = AListObject.GetType().InvokeMember("ListRows", BindingFlags.GetProperty, null, AListObject, null);
				//get Count
				_ListRowsCount = (int)_ListRows.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, _ListRows, null);

				// The ListRows collection is released after Count is read, so callers get only the
				// number.
				return _ListRowsCount;
			}
			finally
			{
				adxUtils.ReleaseComObject(_ListRows);
			}
		}

		public static int GetListColumnsCount(object AListObject)
		{
			object ListColumns = null;					
			int ListColumnCount = 0;
			try
			{
				//get ListColumns
				ListColumns = AListObject.GetType().InvokeMember("ListColumns", BindingFlags.GetProperty, null, AListObject, null);
				//get Count
				ListColumnCount = (int)ListColumns.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, ListColumns, null);

				return ListColumnCount;
			}
			finally
			{
				adxUtils.ReleaseComObject(ListColumns);
			}
		}
	}
}
