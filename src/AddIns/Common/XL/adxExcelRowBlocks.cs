using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Addins.Common.XL
{
	/// <summary>
	/// Array-like container object that contains ranges representing rows of an Excel Range object.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class adxExcelRowBlocks
	{
		/// <summary>
		/// _RangeRowsCount must be set before RowsPerBlock, because the RowsPerBlock setter clamps
		/// against it and computes Count from it.
		/// </summary>
		private Excel.Range _Range;
		private int _RangeRowsCount;
		private int _RowsPerBlock;

		public readonly int LowerBound = 1;

		/// <summary>
		/// Range is assigned first because its setter resets RowsPerBlock to the whole range. The
		/// requested block size is then applied over that reset.
		/// </summary>
		public adxExcelRowBlocks(Excel.Range ARange, int RowsPerBlock)
		{
			Range = ARange;
			this.RowsPerBlock = RowsPerBlock;
		}

		/// <summary>
		/// Specify the range for which to get row blocks. 
		/// </summary>
		public Excel.Range Range
		{
			set
			{
				_Range = value;
				_RangeRowsCount = this.Range.Rows.Count;
				// With a new range the default is one block covering every row.
				this.RowsPerBlock = _RangeRowsCount;
			}

			get
			{
				return _Range;
			}
		}

		/// <summary>
		/// Gets a single range of rows stored in this instance as an array.
		/// </summary>
		/// <param name="index">One-based index of the ranges of rows.</param>
		/// <returns>The range, which consists of the rows whose one-based index is specified.</returns>
		public Excel.Range this[int index]
		{
			get
			{
				// Blocks are 1-based, running from 1 to Count.
				if(index < this.LowerBound || index > this.UpperBound)
				{
					throw new EAdxExcelUtilsException(String.Format("Index {0} is out of bounds", index), 204);
				}
			
				Excel.Range RowsPerSubRange = null;
				Excel.Range _firstRow = null;
				try
				{
					int MaxRowCount = RowsPerBlock;
				
					//The last block may hold fewer rows than the others
					if(index == this.UpperBound && (_RangeRowsCount % RowsPerBlock) > 0)
					{
						MaxRowCount = _RangeRowsCount % RowsPerBlock;
					}

					// Block n starts at row (n-1) * RowsPerBlock + 1 of the range, so with blocks
					// of 4, block 2 starts at row 5.
					_firstRow = (Excel.Range)Range.Rows[((index-1) * RowsPerBlock) + 1];
				
					RowsPerSubRange = _firstRow.get_Resize(MaxRowCount);
				
					return RowsPerSubRange;
				}
				finally
				{
					// Only the intermediate row is released. The returned range belongs to the
					// caller.
					adxUtils.ReleaseComObject(_firstRow);
				}
			}
		}

		public int RowsPerBlock
		{
			get
			{
				return _RowsPerBlock;
			}

			private set
			{
				//do calculations
				if (value > _RangeRowsCount)
				{
					_RowsPerBlock = _RangeRowsCount;
				}
				else
				{
					_RowsPerBlock = value;
				}
				// Count is a ceiling division. For example, 10 rows in blocks of 4 gives 10 / 4 =
				// 2, plus 1 for the remainder, so 3 blocks. A range with zero rows makes
				// _RowsPerBlock 0, and this division then throws.
				this.Count = _RangeRowsCount / _RowsPerBlock;

				//Do we have left rows ?
				if ((_RangeRowsCount % _RowsPerBlock) > 0)
				{
					//make correction: add 1 to count
					this.Count += 1;
				}
			}
		}

		/// <summary>
		/// Gets the number of block rows stored in this instance.
		/// </summary>
		public int Count
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the ending number of ranges of rows stored in this instance.
		/// </summary>
		public int UpperBound
		{
			get
			{
				return this.Count;
			}
		}
	}
}
