/*
 * Holds a list of search items along with the Excel application object they came from. Items added
 * through AddObject get a back-reference to the list. The class can also report the value that
 * repeats most in a row. Dispose empties the list and releases the application COM object, after
 * which XLApp returns null.
 */
using System.Collections;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.FindAndReplace
{
    internal class SearchItems : ArrayList
    {
        private bool fIsUpdated;
        private Excel._Application fXLApp;
        private bool fOwnObjects;

        internal bool IsUpdated
        {
            get { return fIsUpdated; }
            set { fIsUpdated = value; }
        }

        internal Excel._Application XLApp
        {
            get
            {
                return fXLApp;
            }
        }
        public SearchItems(Excel._Application xlApp, bool ownObjects)
        {
            fOwnObjects = ownObjects;
            fXLApp = xlApp;


        }

        internal void Dispose()
        {
            Clear();
            if (fXLApp != null)
            {
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(fXLApp);
                fXLApp = null;
            }
        }

        /// <summary>
        /// A null argument is skipped without error, and the method returns 0 in every case rather
        /// than the new item's index.
        /// </summary>
        internal int AddObject(SearchItem obj)
        {
            if (obj != null)
            {
                obj.Owner = this;
                Add(obj);
            }
            return 0;
        }

        /// <summary>
        /// Copies item references only, and unlike AddObject it leaves each item's Owner as it was.
        /// </summary>
        internal void AddItems(SearchItems items)
        {
            foreach (SearchItem item in items)
            {
                Add(item);
            }
        }

        internal void Checked(bool checkState)
        {
            foreach (SearchItem item in this)
            {
                item.Checked = checkState;
            }
        }

        /// <summary>
        /// Counts runs of adjacent equal Value strings and returns the value of the longest run, so
        /// it finds the most frequent value only when equal values sit together. For A,A,B,B,B,A
        /// the runs are 2, 3 and 1, so B is returned. On a tie the earlier run wins because the
        /// comparison is strictly greater.
        /// </summary>
        internal string GetOftenUsedValue()
        {
            string oldValue = string.Empty;
            int cnt = 0;
            int maxCount = 0;
            string maxValue = string.Empty;

            foreach (SearchItem item in this)
            {
                if (oldValue == item.Value)
                {
                    cnt++;
                }
                else
                {
                    if (cnt > maxCount)
                    {
                        maxCount = cnt;
                        maxValue = oldValue;
                    }

                    oldValue = item.Value;
                    cnt = 1;
                }
            }

            // The last run is never compared inside the loop, so it is checked here.
            if (cnt > maxCount) return oldValue;
            return maxValue;
        }
    }
}
