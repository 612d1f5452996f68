/*
 * Finds a mask text in an Excel range across cell values, formulas, comments and hyperlinks, and
 * collects each hit as a SearchResult in Results. DoFindInRange is the entry point. For value or
 * formula searches it first snapshots the cells into fItems through GetInfo, then SearchInValues
 * and SearchInFormulas test each item with CompareWildcards. Comments are found with Excel's
 * Find/FindNext, and hyperlinks are enumerated one by one. The matching options (MaskString,
 * MatchCase, MatchByte, LookAt, Order) are shared state and must be set before a search.
 * progressArgs must also be assigned first, and its Cancel flag ends the loops early.
 * SearchInResults1 narrows existing Results, and SelectRange navigates to one hit.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.XL;
using System.Collections;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// Flag values meant to be combined in FindLoc; DoFindInRange tests them as bits 1, 2, 4 and 8,
    /// and each result this code creates carries just one of them in Located.
    /// </summary>
    public enum FindLocation
    { None = 0, Value = 1, Formula = 2, Comment = 4, Hyperlink = 8 };

    /// <summary>
    /// One hit: workbook, sheet, cell address, the matched text and where it was found. Being a
    /// struct, it is stored boxed in SearchResults, so Contains and Remove compare all five fields
    /// by value.
    /// </summary>
    public struct SearchResult
    {
        public string BookName;
        public string SheetName;
        public string Address;
        public FindLocation Located;
        public object Value;

        public SearchResult(string bookName, string sheetName, string address, FindLocation located, object value)
        {
            this.BookName = bookName;
            this.SheetName = sheetName;
            this.Address = address;
            this.Located = located;
            this.Value = value;
        }
    }

    /// <summary>
    /// ArrayList of boxed SearchResult values with a typed indexer; the getter returns a copy, so
    /// changing fields on it does not update the stored entry unless it is assigned back through
    /// the setter.
    /// </summary>
    public class SearchResults : ArrayList
    {
        public SearchResults() { }

        public void AddResult(SearchResult value)
        {
            this.Add(value);
        }

        public new SearchResult this[int index]
        {
            get { return (SearchResult)(base[index]); }
            set { base[index] = value; }
        }

    }

    public class Logic
    {
        public Excel._Application ExcelApp;
        /// <summary>
        /// Read only by the hyperlink scan, which stops at the next matching link once this is set.
        /// </summary>
        public bool StopProcess;
        public bool SearchInSelection;
        /// <summary>
        /// Must be assigned before DoFindInRange; its Cancel flag stops the snapshot, value,
        /// formula and comment loops, and its Text shows the current phase.
        /// </summary>
        public AddinExpress.AddIns.Templates.ProgressValueArgs progressArgs;

        private FindLocation findLoc;
        /// <summary>
        /// Cell snapshot filled by GetInfo and read by SearchInValues and SearchInFormulas; a new
        /// one is made on every GetInfo call.
        /// </summary>
        internal SearchItems fItems;
        /// <summary>
        /// Accumulates hits across DoFindInRange calls until ClearResults replaces it.
        /// </summary>
        internal SearchResults Results;

        private bool matchCase = false;
        private bool matchByte = false;
        /// <summary>
        /// Text searched for; with wildcards it may hold several patterns separated by ";" (see
        /// CompareWildcards).
        /// </summary>
        private string maskString = string.Empty;
        private Excel.XlSearchOrder order = Excel.XlSearchOrder.xlByRows;
        private Excel.XlLookAt lookAt = Excel.XlLookAt.xlPart;

        public string MaskString
        {
            get { return maskString; }
            set { maskString = value; }
        }

        public FindLocation FindLoc
        {
            get { return findLoc; }
            set { findLoc = value; }
        }

        public Excel.XlSearchOrder Order
        {
            get { return order; }
            set { order = value; }
        }

        public bool MatchCase
        {
            get { return matchCase; }
            set { matchCase = value; }
        }

        public bool MatchByte
        {
            get { return matchByte; }
            set { matchByte = value; }
        }

        public Excel.XlLookAt LookAt
        {
            get { return lookAt; }
            set { lookAt = value; }
        }

        /// <summary>
        /// FindLoc starts at None, so DoFindInRange searches nothing until a caller enables
        /// locations.
        /// </summary>
        public Logic(Excel._Application excel)
        {
            ExcelApp = excel;
            fItems = new SearchItems(ExcelApp, true);
            Results = new SearchResults();
            FindLoc = FindLocation.None;
        }

        /// <summary>
        /// Returns a hyperlink's target, turning a relative file path into one under the containing
        /// workbook's folder. The link's parent is a cell range or, failing that, a shape; either
        /// way the sheet and workbook are reached through Parent, and each COM object obtained here
        /// is released in finally.
        /// </summary>
        private string GetFullAddress(Excel.Hyperlink CurentHyperLynk)
        {
            Excel.Workbook xlBook = null;
            Excel._Worksheet xlSheet = null;
            Excel.Range mrange = null;
            Excel.Shape zone = null;
            try
            {
                if (CurentHyperLynk.Parent != null)
                {
                    mrange = CurentHyperLynk.Parent as Excel.Range;
                }
                if (mrange != null)
                {
                    xlSheet = mrange.Parent as Excel._Worksheet;
                }
                else
                {
                    //Handle HyperLynk on Shape
                    zone = CurentHyperLynk.Parent as Excel.Shape;
                    xlSheet = zone.Parent as Excel._Worksheet;
                }

                xlBook = xlSheet.Parent as Excel.Workbook;
                string fullName = CurentHyperLynk.Address;
                // Addresses starting with a URL or mail scheme are returned unchanged.
                if ((fullName.IndexOf("http://") != 0) && (fullName.IndexOf("https://") != 0) && (fullName.IndexOf("ftp://") != 0) && (fullName.IndexOf("mailto:") != 0) && (fullName.IndexOf("news://") != 0))
                {
                    // Neither a drive path (":\" at index 1) nor a UNC path starting "\\", so it
                    // is treated as relative; e.g. "docs\a.xls" in a book whose Path is "C:\Data"
                    // becomes "C:\Data\docs\a.xls".
                    if ((fullName.IndexOf(":\\") != 1) && (fullName.IndexOf(@"\\") != 0))
                    {
                        fullName = xlBook.Path + @"\" + fullName;
                        return fullName;
                    }
                }
                return fullName;
            }
            finally
            {
                if (xlBook != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(xlBook);
                if (xlSheet != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(xlSheet);
                if (mrange != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(mrange);
                if (zone != null) AddinExpress.Addins.Common.adxUtils.ReleaseComObject(zone);
            }
        }

        /// <summary>
        /// Assigns a new empty list rather than clearing, so a list returned earlier by
        /// DoFindInRange (the same object as the old Results) keeps its contents.
        /// </summary>
        internal void ClearResults()
        {
            Results = null;
            Results = new SearchResults();
        }

        /// <summary>
        /// Collects the hyperlinks in the range whose target matches the mask, giving one result
        /// per link, addressed by its anchor cell as an absolute reference in the application's
        /// reference style.
        /// </summary>
        private SearchResults SearchHyperlinkInRange(Excel.Range IHypRange)
        {
            SearchResults outHypLinks = new SearchResults();
            Excel.Hyperlinks links = IHypRange.Hyperlinks;
            if (links.Count == 0) return outHypLinks;
            try
            {

                string sheetName = ((Excel._Worksheet)(IHypRange.Worksheet)).Name;
                string bookName = ((Excel._Workbook)(((Excel._Worksheet)IHypRange.Worksheet).Parent as Excel.Workbook)).Name;
                for (int i = 1; i <= links.Count; i++)
                {
                    string hlnkAddr = string.Empty;
                    bool addHyperl = false;
                    Excel.Hyperlink hyLnk = links[i];
                    // A null Address means a link to a place inside the workbook, so its
                    // SubAddress is matched instead.
                    if (hyLnk.Address == null)
                    {
                        hlnkAddr = hyLnk.SubAddress;
                    }
                    else
                    {
                        hlnkAddr = GetFullAddress(((Excel.Hyperlink)(hyLnk)));
                    }
                    addHyperl = CompareWildcards(hlnkAddr);
                    if (addHyperl)
                    {
                        SearchResult hyp = new SearchResult();
                        hyp.BookName = bookName;
                        hyp.SheetName = sheetName;
                        hyp.Address = ((Excel.Range)(hyLnk.Parent)).get_AddressLocal(true, true, ExcelApp.ReferenceStyle, false, false);
                        hyp.Located = FindLocation.Hyperlink;
                        hyp.Value = hlnkAddr;
                        // Stops at the first link equal in every field to one already collected,
                        // or when StopProcess is set; the link in hand at that point is not added.
                        if (outHypLinks.Contains(hyp) | StopProcess)
                            break;
                        outHypLinks.Add(hyp);
                    }
                }
                return outHypLinks;
            }
            finally
            {
                if (links != null)
                    AddinExpress.Addins.Common.adxUtils.ReleaseComObject(links);
            }
        }

        /// <summary>
        /// Wraps the hyperlink scan in a fresh list that DoFindInRange appends to Results.
        /// </summary>
        private SearchResults FindHyperlinks(Excel.Range ISearchRng)
        {
            SearchResults outResults = new SearchResults();
            outResults.AddRange(SearchHyperlinkInRange(ISearchRng));
            return outResults;
        }

        /// <summary>
        /// Brings a result's cell into view by activating its workbook (then returning focus to
        /// sender), then its sheet, then selecting the address. Any exception is swallowed, so a
        /// closed workbook or renamed sheet simply leaves the view as it was.
        /// </summary>
        public void SelectRange(Control sender, string bookName, string sheetName, string address)
        {
            try
            {
                Excel._Workbook book = ExcelApp.Workbooks[bookName];
                try
                {
                    if (book != null)
                    {
                        if ((ExcelApp.ActiveWorkbook as Excel._Workbook).Name != bookName)
                        {
                            book.Activate();
                            sender.Focus();
                        }
                        // Sheets refers to the active workbook, which the step above made the
                        // target one.
                        object sheet = ExcelApp.Sheets[sheetName];
                        if (sheet != null)
                        {
                            // Sheets can hold chart sheets as well as worksheets, so Activate is
                            // called late-bound; selecting an address happens only on worksheets.
                            sheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, sheet, null);
                            if (sheet is Excel._Worksheet)
                            {
                                if (address != string.Empty)
                                {
                                    AddinExpress.Addins.Common.XL.adxRangeUtils.RangeByAddressLocal(address).Select();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (book != null)
                    {
                        AddinExpress.Addins.Common.adxUtils.ReleaseComObject(book);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds fItems as a snapshot of the cells in each area of xlRange that have a value or
        /// a formula, storing display value, formula text and address. It returns false as soon as
        /// e.Cancel is seen, leaving fItems partly filled; otherwise it returns true.
        /// </summary>
        internal bool GetInfo(AddinExpress.AddIns.Templates.ProgressValueArgs e, Excel.Range xlRange)
        {
            int startColumn = 0;
            int startRow = 0;
            int num2 = 0;
            bool success = true;
            fItems = null;
            fItems = new SearchItems(ExcelApp, true);
            Excel.XlReferenceStyle style = ExcelApp.ReferenceStyle;
            Excel.Areas areas = xlRange.Areas;

            try
            {
                for (int k = 1; k <= areas.Count; k++)
                {
                    Excel.Range area = areas[k];
                    // Every area is labelled with the sheet and book of xlRange itself.
                    Excel._Worksheet xlSheet = xlRange.Parent as Excel._Worksheet;
                    Excel._Workbook xlBook = xlSheet.Parent as Excel._Workbook;
                    string xlSheetName = string.Empty;
                    if (xlSheet != null)
                    {
                        xlSheetName = xlSheet.Name;
                    }

                    string xlBookName = string.Empty;
                    if (xlBook != null)
                    {
                        xlBookName = xlBook.Name;
                    }

                    object[,] text = null;
                    if (area.Text is object[,])
                    {
                        text = (object[,])area.GetType().InvokeMember("Text", System.Reflection.BindingFlags.GetProperty, null, area, null);
                    }
                    else if (area.Cells.Count == 1)
                    {
                        object cellValue = area.Text;
                    }

                    object[,] values = null;
                    // Value2 of a multi-cell area is a 2-D array; a single cell gives a scalar,
                    // wrapped here in a 1x1 array. The loops below read GetLowerBound and
                    // GetUpperBound, so either shape is walked.
                    if (area.Value2 is object[,])
                    {
                        values = (object[,])area.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.GetProperty, null, area, null);
                    }
                    else if (area.Cells.Count == 1)
                    {
                        object[,] temp = new object[1, 1];
                        temp[0, 0] = area.Value2;
                        values = temp;
                    }

                    object[,] formulas = null;
                    if (area.Formula is object[,])
                    {
                        formulas = (object[,])area.Formula;
                    }
                    else if (area.Cells.Count == 1)
                    {
                        object[,] temp = new object[1, 1];
                        temp[0, 0] = area.Formula;
                        formulas = temp;
                    }

                    // The top-left cell's address is parsed into startColumn and startRow, the
                    // origin from which each cell's address is built below.
                    Excel.Range FirstCell = (area[1, 1] as Excel.Range);
                    string RangeText = FirstCell.get_AddressLocal(true, true, style, false, null);
                    AddinExpress.Addins.Common.XL.adxRangeUtils.ParseExcelAddress(ExcelApp, RangeText, style, ref startColumn, ref startRow);

                    if (values != null)
                    {
                        int lf = values.GetLowerBound(0);
                        int uf = values.GetUpperBound(0);
                        int lc = values.GetLowerBound(1);
                        int uc = values.GetUpperBound(1);
                        int r = lc;
                        while (r <= uc)
                        {
                            num2 = startColumn;
                            int c = lf;
                            while (c <= uf)
                            {
                                if ((values[c, r] != null) | (formulas[c, r] != null))
                                {
                                    string val = string.Empty;
                                    if (values[c, r] != null)
                                    {
                                        val = values[c, r].ToString().Trim();
                                        // Doubles in a time format (NumberFormat containing "h:")
                                        // are stored as day fractions, so the cell's displayed
                                        // text is used instead; e.g. 0.5 under "h:mm" becomes
                                        // "12:00".
                                        if (values[c, r] is double)
                                        {
                                            Excel.Range cell = area[c, r] as Excel.Range;
                                            if (cell.NumberFormat.ToString().IndexOf("h:") >= 0)
                                                val = cell.Text.ToString();
                                        }
                                    }

                                    string c_value_f = string.Empty;
                                    // Only formula text starting with "=" is kept; for a constant
                                    // cell, Formula returns the constant, which is left out.
                                    if ((formulas != null) && (formulas[c, r] != null) && formulas[c, r].ToString().StartsWith("="))
                                        c_value_f = formulas[c, r].ToString();

                                    // Addresses follow the application's current reference style,
                                    // A1 or R1C1.
                                    if (style == Excel.XlReferenceStyle.xlA1)
                                    {
                                        RangeText = AddinExpress.Addins.Common.XL.adxRangeUtils.A1(num2, startRow);
                                    }
                                    else
                                    {
                                        RangeText = AddinExpress.Addins.Common.XL.adxRangeUtils.R1C1(num2, startRow);
                                    }
                                    fItems.AddObject(new SearchItem(val, c_value_f, RangeText, true, xlSheetName, xlBookName));
                                    if (e.Cancel)
                                        return false;
                                }
                                if (e.Cancel)
                                    return false;
                                num2++;
                                c++;
                            }
                            if (e.Cancel)
                                return false;
                            r++;
                            startRow++;
                        }
                    }
                    if (e.Cancel)
                        return false;
                }
            }
            finally
            {
                // Release COM for Excel.Areas
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(areas);
            }
            return success;
        }
        
        /// <summary>
        /// Decides whether WildString matches MaskString. Wildcard matching is used only when the
        /// mask has "*" or "?" and MatchByte is set; otherwise IsValueFound does a plain equality
        /// or substring test. An empty mask or empty text never matches.
        /// </summary>
        private bool CompareWildcards(string WildString)
        {
            int i = 0;
            if (!string.IsNullOrEmpty(MaskString) && !string.IsNullOrEmpty(WildString))
            {
                if ((MaskString.IndexOf("*") >= 0 || MaskString.IndexOf("?") >= 0) && MatchByte)
                {
                    // A lone "*" matches any non-empty text.
                    if (MaskString == "*")
                        return true;
                    // Walks MaskString one ";"-separated pattern at a time, skipping spaces after
                    // each ";". For example, mask "*.xls; a?c" against "abc" fails on "*.xls",
                    // then the loop skips "; " and matches "a?c".
                    while (i != MaskString.Length)
                    {
                        // Each ";" part of the mask is compared on its own.
                        if (CompareWildcard(WildString, MaskString.Substring(i).Split(';')[0], !MatchCase))
                            return true;
                        while (i!=MaskString.Length && MaskString[i] != ';') 
                            i++;
                        if ((i!=MaskString.Length) && (MaskString[i] == ';'))
                        {
                            i++;
                            while (i!=MaskString.Length && MaskString[i] == ' ') 
                                i++;
                        }
                    }
                    return false;
                }
                else
                {
                    return IsValueFound(WildString);
                }
            }
            return false;
        }

        /// <summary>
        /// Matches the whole of WildString against one pattern: "*" matches any run, "?" one
        /// character, and "~*" or "~?" the literal character. Index overruns (text longer than the
        /// pattern, or a pattern character with no text left) throw inside the try and end as
        /// false.
        /// </summary>
        private bool CompareWildcard(string WildString, string Mask, bool IgnoreCase)
        {
            int iWild = 0;
            int iMask = 0;
            try
            {
                while (!((iWild == WildString.Length) && (iMask == Mask.Length)))
                {
                    switch (Mask[iMask])
                    {
                        case '*':
                            iMask++;

                            // A trailing "*" matches whatever text is left, including none.
                            if (iMask == Mask.Length)
                                return true;
                            // For example, "a*c" on "abc" tries the rest "c" against "bc", which
                            // fails, then against "c", which matches.
                            while (iWild <= WildString.Length)
                            {
                                // "*" is tried against runs of every length, the empty one first.
                                if (CompareWildcard(WildString.Substring(iWild), Mask.Substring(iMask), IgnoreCase))
                                    return true;
                                iWild++;
                            }
                            return false;
                        case '~':
                            if (iMask != Mask.Length - 1)
                            {
                                if (Mask[iMask + 1] != '*' && Mask[iMask + 1] != '?')
                                {
                                    iMask++;
                                    iWild++;
                                    continue;
                                }
                                iMask++;
                            }
                            break;
                        case '?':
                            iMask++;
                            iWild++;
                            continue;
                    }
                    // A plain character is compared directly, or after char.ToLower on both sides
                    // when IgnoreCase.
                    if (((IgnoreCase == false) && (WildString[iWild] != Mask[iMask])) ||
                        ((IgnoreCase == true) && (char.ToLower(WildString[iWild]) != char.ToLower(Mask[iMask]))))
                        return false;

                    iMask++;
                    iWild++;
                }
                // The loop only exits with both indexes at their ends, so this returns true.
                if (iWild == WildString.Length)
                {
                    if ((iMask == Mask.Length) || (Mask[iMask] == '*'))
                        return true;
                }
            }
            catch (System.Exception)
            {
            }

            return false;
        }
        
        /// <summary>
        /// Non-wildcard test: with MatchByte the whole text must equal MaskString, otherwise
        /// MaskString need only occur in it; MatchCase chooses an exact comparison over a
        /// lowercased one.
        /// </summary>
        private bool IsValueFound(string strSource)
        {
            if (strSource != string.Empty)
                if (MatchByte)
                {
                    if (MatchCase)
                        return strSource == MaskString;
                    else
                        return strSource.ToLower() == MaskString.ToLower();
                }
                else
                {
                    if (MatchCase)
                        return strSource.Contains(MaskString);
                    else
                        return strSource.ToLower().Contains(MaskString.ToLower());
                }
            return false;
        }

        /// <summary>
        /// Adds a Value result for each snapshot item whose display value matches, returning early
        /// when e.Cancel is set.
        /// </summary>
        internal void SearchInValues(AddinExpress.AddIns.Templates.ProgressValueArgs e)
        {
            foreach (SearchItem searchItem in fItems)
            {
                if (e.Cancel) return;
                if (CompareWildcards(searchItem.Value))
                    Results.AddResult(new SearchResult(searchItem.WorkbookName, searchItem.WorksheetName, searchItem.Address, FindLocation.Value, searchItem.Value));
            }
        }

        /// <summary>
        /// Items that GetInfo built without a formula carry empty text, which CompareWildcards
        /// never matches.
        /// </summary>
        internal void SearchInFormulas(AddinExpress.AddIns.Templates.ProgressValueArgs e)
        {
            foreach (SearchItem searchItem in fItems)
            {
                if (e.Cancel) return;
                if (CompareWildcards(searchItem.Formula))
                    Results.AddResult(new SearchResult(searchItem.WorkbookName, searchItem.WorksheetName, searchItem.Address, FindLocation.Formula, searchItem.Formula));
            }
        }

        /// <summary>
        /// Narrows Results to entries whose location is among FindLoc and whose text contains
        /// MaskString, ignoring case unless MatchCase. This is a plain substring test, not
        /// wildcards. It walks from the end so that removals do not shift entries not yet visited.
        /// </summary>
        internal void SearchInResults1(AddinExpress.AddIns.Templates.ProgressValueArgs e)
        {
            e.MaxValue = Results.Count;
            e.Text = "Searching in the results...";
            for (int i = Results.Count - 1; i >= 0; i--)
            {
                SearchResult result = (SearchResult)Results[i];
                e.UpdatePosition();
                if (e.Cancel) return;
                // True when Located's bit is set in FindLoc; e.g. FindLoc 5 (Value|Comment) keeps
                // a Comment entry since 5 & 4 == 4, and drops a Formula entry (2).
                if ((FindLoc & result.Located) == result.Located)
                {
                    if (MatchCase)
                    {
                        if (-1 == result.Value.ToString().IndexOf(MaskString))
                            Results.Remove(result);
                    }
                    else 
                        if (-1 == result.Value.ToString().ToUpper().IndexOf(MaskString.ToUpper()))
                            Results.Remove(result);
                }
                else
                {
                    Results.Remove(result);
                }
            }
        }

         /// <summary>
         /// Runs every search enabled in FindLoc over the range and adds the hits to Results.
         /// Returns the results so far if the cell snapshot was cancelled.
         /// </summary>
         internal SearchResults DoFindInRange(Excel.Range aRange)
        {
            // Value and formula searches need the snapshot; if GetInfo was cancelled, whatever
            // Results already holds is returned.
            if (((((int)FindLoc & 1) == 1) || (((int)FindLoc & 2) == 2)) && !GetInfo(progressArgs, aRange))
                        return this.Results;

            if ((((int)FindLoc & 1) == 1))
            {
                progressArgs.Text = "Searching in values...";
                SearchInValues(progressArgs);
            }
            if ((((int)FindLoc & 2) == 2))
            {
                progressArgs.Text = "Searching in formulas...";
                SearchInFormulas(progressArgs);
            }
            if ((((int)FindLoc & 4) == 4))
            {
                progressArgs.Text = "Searching in comments...";
                // Comments are searched by Excel's own Find, using LookAt, Order, MatchCase and
                // MatchByte rather than CompareWildcards.
                Excel.Range xlCell = aRange.Find(MaskString.ToString(), Type.Missing, Excel.XlFindLookIn.xlComments, this.LookAt, this.Order, Excel.XlSearchDirection.xlPrevious, this.MatchCase, this.MatchByte);
                SearchResult xlRangeInfo;
                while (xlCell != null)
                {
                    xlRangeInfo = new SearchResult();
                    xlRangeInfo.SheetName = ((Excel._Worksheet)aRange.Worksheet).Name;
                    xlRangeInfo.BookName = ((Excel._Workbook)(((Excel._Worksheet)aRange.Worksheet).Parent as Excel.Workbook)).Name;
                    xlRangeInfo.Address = AddinExpress.Addins.Common.XL.adxRangeUtils.Address(xlCell, true, true, ExcelApp.ReferenceStyle, false, false);
                    xlRangeInfo.Value = xlCell.Comment.Text(Type.Missing, Type.Missing, Type.Missing);
                    xlRangeInfo.Located = FindLocation.Comment;
                    // FindNext wraps around to the first hit, so meeting an entry already in
                    // Results ends the loop; cancelling does too.
                    if (Results.Contains(xlRangeInfo) | progressArgs.Cancel)
                        break;

                    // Each comment hit is inserted just before the current last entry, or added
                    // first into an empty list.
                    if (Results.Count == 0)
                        Results.Add(xlRangeInfo);
                    else
                        Results.Insert(Results.Count - 1, xlRangeInfo);
                    xlCell = aRange.FindNext(xlCell);
                    if (progressArgs.Cancel) return Results;
                }
                
            }
            // The hyperlink scan stops on StopProcess, not on progressArgs.Cancel.
            if ((((int)FindLoc & 8) == 8))
            {
                progressArgs.Text = "Searching in hyperlinks...";
                this.Results.AddRange(FindHyperlinks(aRange));
            }

            // This is the Results list itself, not a copy.
            return this.Results;
        }
    }
}
