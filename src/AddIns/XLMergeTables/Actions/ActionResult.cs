/*
 * Holds the outcome of a merge action: three row counters and the two Excel ranges it involved.
 * SelectRanges uses those ranges to show the result again. It activates the worksheet of
 * DataRange2 and selects that range, or its whole table when it lies in a list object. It then
 * selects DataRange1. Clear resets the counters to zero and drops both ranges.
 */
using System;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;
namespace AddinExpress.AddIns.XLMergeTables.Actions {
    internal sealed class ActionResult {
        public ActionResult() { }

        public int OriginalRowsCount { get; set; }
        public int ResultRowsCount { get; set; }
        public int EmptyValueRowsCount { get; set; }

		public Excel.Range DataRange1 { get; set; }
		public Excel.Range DataRange2 { get; set; }

        /// <summary>
        /// When the range lies in a list object, the table's full range is selected instead of
        /// ARange. The two COM objects fetched for this are released even if Select throws. A null
        /// range does nothing.
        /// </summary>
        private void SelectRange(Excel.Range ARange) {
            if (ARange != null) {
                adxWorksheetUtils.Activate(ARange.Worksheet);
                if (adxRangeUtils.HasListObject(ARange)) {
                    object lo = adxRangeUtils.GetListObject(ARange);
                    Excel.Range hlro = adxListObjectUtils.Get_Range(lo);
                    try {
                        hlro.Select();
                    } finally {
                        adxUtils.ReleaseComObject(hlro);
                        adxUtils.ReleaseComObject(lo);
                    }
                } else {
                    ARange.Select();
                }
            }
        }

        /// <summary>
        /// Select DataRange2 first to ensure the destination sheet is selected
        /// then select DataRange1 to ensure the source range is selected
        /// </summary>
        public void SelectRanges() {
            this.SelectRange(this.DataRange2);
            if (this.DataRange1 != null) adxRangeUtils.RangeSelect(this.DataRange1);
        }

        /// <summary>
        /// Reset counters and ranges
        /// </summary>
        public void Clear() {
            this.ResultRowsCount = 0;
            this.OriginalRowsCount = 0;
            this.EmptyValueRowsCount = 0;
            this.DataRange1 = null;
			this.DataRange2 = null;
        }
    }
}
