/*
 * Gathers shared helpers: Excel address conversion, sheet activation, a string edit distance,
 * constant texts and settings, and Win32 interop. Utils caches the row and column letters that
 * Excel uses in R1C1 references. UpdateParam must run before ParseExcelAddress, R1C1 or
 * ConvertLocalR1C1, because all three read that cache. LevenshteinDistance scores how far apart
 * two strings are. Consts holds captions, messages and numeric settings. WinAPI wraps user32,
 * gdi32 and kernel32 calls, including a thread hook that raises an event for each message sent to
 * a window procedure.
 */
using System;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using Runtime  = System.Runtime.InteropServices;

namespace AddinExpress.FuzzyDuplicateFinder
{			
	/// <summary>
	/// Collection of common static methods
	/// </summary>
	internal class Utils
	{
	    /// <summary>
	    /// Row and column letters as they appear in Excel's R1C1 text, shared by the methods below;
	    /// both are empty until UpdateParam fills them.
	    /// </summary>
	    private static string xlLocaleR = String.Empty;
        private static string xlLocaleC = String.Empty;

        internal static void UpdateParam(Excel.Application excelApp)
		{
            if (excelApp != null)
            {
                // Runs only while a letter is still empty, so the first successful call fixes both
                // letters for the rest of the process and later calls change nothing.
                if (Utils.xlLocaleC == String.Empty || Utils.xlLocaleR == String.Empty)
                {
                    string s = excelApp.ConvertFormula("A1", Excel.XlReferenceStyle.xlA1
                        , Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceType.xlRelative
                        , Type.Missing) as string;

                    // The row letter is read from index 0 and the column letter from index 2, the
                    // layout of a result such as "R1C1", which gives 'R' and 'C'.
                    Utils.xlLocaleR = s.Substring(0, 1);
                    Utils.xlLocaleC = s.Substring(2, 1);
                }
            }
		}

		/// <summary>
		/// Converts to A1 address depending on the current locale 
		/// </summary>
		/// <param name="row">row index</param>
		/// <param name="column">column index</param>
		/// <returns></returns>
		internal static string A1(int row, int column)
		{
            // Always absolute. Letters are built from the last one up: column 28, row 5 gives
            // "$AB$5"; column 26 gives "$Z$5"; column 703 gives "$AAA$5".
            string s = String.Empty;
            // Bijective base 26: (c - 1) % 26 picks A to Z for 1 to 26, and (c - 1) / 26 moves to
            // the next letter up. Column 52 gives 51 % 26 = 25, which is 'Z', then c = 1, which is
            // 'A', so the result is "AZ". A column of 0 or less adds no letters and gives "$$"
            // followed by the row.
            for (int c = column; c > 0; c = (c - 1) / 26)
                s = (char)(65 + (c - 1) % 26) + s;
            return '$' + s + '$' + row.ToString();
		}

        internal static void ParseExcelAddress(Excel.Application excelApp, string address, Excel.XlReferenceStyle refStyle, ref int row, ref int column)
        {
            string s = address;
            // Excel first turns A1 input into absolute R1C1 text; input in any other style is
            // taken to be R1C1 text that already uses the local letters.
            if (refStyle == Excel.XlReferenceStyle.xlA1)
            {
                s = excelApp.ConvertFormula(address, Excel.XlReferenceStyle.xlA1
                , Excel.XlReferenceStyle.xlR1C1
                , true, Type.Missing) as string;
            }
            // Relies on UpdateParam having run, because with empty letters IndexOf returns 0 for
            // both. The first occurrence of each letter is the one used.
            int iRow    = s.IndexOf(xlLocaleR);
            int iColumn = s.IndexOf(xlLocaleC);

            // The row lies between the two letters and the column runs to the end: "R5C28" gives
            // iRow 0 and iColumn 2, so row = "5" and column = "28". Only a single-cell address
            // parses; a range such as "R1C1:R2C2" leaves ":R2C2" in the column text, and ToInt32
            // then throws a FormatException.
            row    = System.Convert.ToInt32(s.Substring(iRow + 1, iColumn - iRow - 1));
            column = System.Convert.ToInt32(s.Substring(iColumn + 1, s.Length - iColumn - 1));
        }

        /// <summary>
        /// Returns true when the active sheet already has this name, or when the named worksheet
        /// was found and activated. Returns false when the active sheet is not a worksheet or when
        /// the lookup fails.
        /// </summary>
        internal static bool SheetActivate(Excel.Application excelApp, string sheetName)
        {
            bool yes = false;
            if (excelApp.ActiveSheet is Excel._Worksheet)
            {
                Excel._Worksheet excelWsheet = excelApp.ActiveSheet as Excel._Worksheet;
                // This is an ordinal, case-sensitive comparison; on a mismatch the sheet is looked
                // up in the Worksheets collection.
                if (sheetName != excelWsheet.Name)
                {
                    Excel.Sheets sheets = excelApp.Worksheets;
                    try
                    {
                        // Indexing by a name that does not exist raises a COM exception, and the
                        // empty catch below turns it into a false result.
                        Excel._Worksheet excelSheet = sheets[sheetName] as Excel._Worksheet;
                        if (excelSheet != null)
                        {
                            excelSheet.Activate();
                            yes = true;
                            AddinExpress.Addins.Common.adxUtils.ReleaseComObject(excelSheet);
                        }
                        AddinExpress.Addins.Common.adxUtils.ReleaseComObject(sheets);
                    }
                    catch { }
                    
                }
                else
                {
                    yes = true;
                }
                AddinExpress.Addins.Common.adxUtils.ReleaseComObject(excelWsheet);
            }
            return yes;
        }

        internal static string R1C1(int row, int column)
        {
            // Absolute form with no brackets, in the local letters: row 5 and column 28 with 'R'
            // and 'C' gives "R5C28", the same shape ParseExcelAddress reads back.
            return xlLocaleR + row.ToString() + Utils.xlLocaleC + column.ToString();
        }

        internal static string ConvertLocalR1C1(string addrRC)
        {
            // Maps the local letters back to the English R and C; with 'Z' and 'S' cached, "Z5S28"
            // becomes "R5C28". Every occurrence is replaced. String.Replace throws an
            // ArgumentException if UpdateParam has not yet filled the letters.
            string ret = addrRC.Replace(xlLocaleR, "R");
            ret = ret.Replace(xlLocaleC, "C");
            return ret;
        }

        internal static string GetAppVersion()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Version vs = assembly.GetName().Version;

            // Formats all four parts of the executing assembly's version, including Build and
            // Revision even when they are zero.
            string ret = String.Format("{0}.{1}.{2}.{3}", vs.Major, vs.Minor, vs.Build, vs.Revision);
            return ret;
        }
        /// <summary>
        /// Fills a table in which d[i, j] is the distance between the first i characters of src and
        /// the first j characters of dest; the answer is the bottom-right cell. Time and memory
        /// grow as src.Length times dest.Length, and a null argument throws a
        /// NullReferenceException.
        /// </summary>
        public static int LevenshteinDistance(string src, string dest)
        {
            int[,] d = new int[src.Length + 1, dest.Length + 1];
            int i, j, cost;
            char[] str1 = src.ToCharArray();
            char[] str2 = dest.ToCharArray();

            // Row 0 and column 0 hold the cost of building a prefix from nothing, so "" against
            // "abc" returns 3.
            for (i = 0; i <= str1.Length; i++)
            {
                d[i, 0] = i;
            }
            for (j = 0; j <= str2.Length; j++)
            {
                d[0, j] = j;
            }
            for (i = 1; i <= str1.Length; i++)
            {
                for (j = 1; j <= str2.Length; j++)
                {

                    if (str1[i - 1] == str2[j - 1])
                        cost = 0;
                    else
                        cost = 1;

                    // Each cell takes the cheapest of three moves: removing a character of src,
                    // adding a character of dest, or replacing one, which costs nothing when the
                    // characters match.
                    d[i, j] =
                        System.Math.Min(
                            d[i - 1, j] + 1,              // Deletion
                        System.Math.Min(
                            d[i, j - 1] + 1,              // Insertion
                            d[i - 1, j - 1] + cost));      // Substitution

                    // Also counts a swap of two adjacent characters as one edit. For "ab" against
                    // "ba", the moves above give 2, but here the characters are crossed and d[0,
                    // 0] + cost = 0 + 1 = 1, so the result is 1. This check can only lower a cell.
                    if ((i > 1) && (j > 1) && (str1[i - 1] == str2[j - 2]) && (str1[i - 2] == str2[j - 1]))
                    {
                        d[i, j] = System.Math.Min(d[i, j], d[i - 2, j - 2] + cost);
                    }
                }
            }

            return d[str1.Length, str2.Length];
        }
    }

    /// <summary>
    /// BarItemCaptions and BarItemShortCuts are parallel arrays of ten entries each, so index n of
    /// one belongs with index n of the other. Adding or moving a button means editing both arrays
    /// at the same position. The two arrow-key entries are Keys values cast into the Shortcut type.
    /// </summary>
    internal class Consts
    {
        /// <summary>
        /// Aliases for buttons of the tree context menu
        /// </summary>
        internal static string[] BarItemCaptions = new string[] {    "Set as Right value"  
																	, "Set Original value"
																	, "Reset values"
																	, "Delete item"
																	, "Export to"
																	, "Apply changes"													
																	, "Find typos"
            , "Apply changes"
                                                                    , "Collapse node"                                                                    , "Expand node"
                                                                 };
        /// <summary>
        /// Shortcuts for buttons of the tree context menu
        /// </summary>
        internal static System.Windows.Forms.Shortcut[] BarItemShortCuts = new System.Windows.Forms.Shortcut[10] {     System.Windows.Forms.Shortcut.CtrlR   
																												, System.Windows.Forms.Shortcut.CtrlO   
																												, System.Windows.Forms.Shortcut.CtrlU
																												, System.Windows.Forms.Shortcut.Del
																												, System.Windows.Forms.Shortcut.None
																												, System.Windows.Forms.Shortcut.F5
																												, System.Windows.Forms.Shortcut.None	
            , System.Windows.Forms.Shortcut.F5
            , (System.Windows.Forms.Shortcut)System.Windows.Forms.Keys.Left
            , (System.Windows.Forms.Shortcut)System.Windows.Forms.Keys.Right
                                                                                                                };

        internal static string  ProtKey                  = @"Add-in Express\Excel Add-ins Collection"	;
		internal static string	ProductKeyPrefix		= "EACL2" 	;
		internal static string	ProductBuyPage			= @"http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
		internal static string	ProductHomePage			= @"http://www.ixnenex.com/excel-addins-collection/index.php";
		internal static string  ProductUninstallCode	= @"{AA3C0565-C5BC-4643-8108-B0AD44C39298}";
		internal static string 	CompanyName				= "Add-in Express";
        internal static string	ProductHostName			= "for Microsoft Excel";
        internal static string  ProductHostNameShort    = "for Excel";
        internal static string  ProductNameShort        = "Fuzzy Duplicate Finder ";
		/// <summary>
		/// Static field initializers run in textual order, so ProductNameShort and ProductHostName
		/// must stay above this line. If they were moved below, they would still be null here and
		/// the concatenation would silently leave them out. ProductNameLong on the next line
		/// depends on this field in the same way.
		/// </summary>
		internal static string 	ProductName				= ProductNameShort + ProductHostName;
		internal static string	ProductNameLong			= "Ixnenex.com " + ProductName;
		internal static string msgInvalidRange			= "Please select a valid range!";
		internal static string msgNoString				= "No strings were found. Fuzzy Duplicate Finder can work with text format values only.";
        internal static string msgNoDuplicates			= "No typos or fuzzy duplicates were found in the selected range.";
        internal static string msgWrongSheet            = "No worksheet was found.";
        internal static string msgWrongRange            = "No list was found. Select a single cell within your column and try again.";
        internal static string msgSaveChanges           = "Do you want to save the changes?";
		internal static string msgWBooksNotFound		= "*** WB not found;";
		internal static string msgDeleteItem			= "Are you sure you want to delete this item?";
		internal static string msgDeleteItems			= "Are you sure you want to delete these items?";
		internal static string msgPromptSelectionRange  = "Select range to search typos";
		internal static string	msgAdxThreadError		= "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@ixnenex.com";
		internal static string msgProtectViewMode		= "This command is not available in Protected View.";
        internal static string msgSomeValuesNotCorrected = "Some values haven't been corrected. \nPlease make sure that the cells are not protected and that they were not changed after the search.";
        internal static string msgFilterExists          = "The selected range contains filtered rows that will be included into the search. \nDo you want to continue?";

        internal static string txtProcessForm			= "Fuzzy Duplicate Finder is processing your data";
        internal static string txtTreeDuplicate          = "Duplicate #";
        internal static string txtTreeMisprint           = "Typo #";
		internal static string txtFound					= "Found:";
		internal static string txtPressF2				= "&nbsp;Double click on the 'Right value' column to correct the typo.";
        internal static string txtUndoConfirmation       = "The last alteration will be cancelled. \nAre you sure you want to continue?";

        internal static int maxNumberDifferentChars     = 1;
		internal static int minLenComparerString		= 1;
		internal static int minWidthOfTaskPane			= 300;
		internal static int idFirstStartMessage			= 16;
        internal static char historySeparator           = '↨';
		internal static int trialPeriodFired			= 5;
		internal static int trialPeriod					= 15;
        internal static System.Drawing.Color colorOfAppliedCell = System.Drawing.Color.Blue;
		internal static System.Drawing.Color colorOfChangedCell	= System.Drawing.Color.Red;
		internal static int PixelsPerInchNormal			= 96;		// 96 px/in or 100% view size 
		internal static string btnSetAsRightValue		= "Click here to set this value as correct";
		internal static string	btnSetOriginalValue		= "Set the Original value";
        internal static string	btnUndoChanges			= "Undo changes";
		internal static string	btnDeleteNode			= "Delete from the results";
		internal static string	btnExportTo				= "Export to";
        internal static string btnExportToWorkSheet     = "Export to a new Worksheet";
        internal static string btnExportToFile          = "File";
		internal static string	btnApplyChanges			= "Apply changes";
        internal static string btnApplyChangesAll       = "Apply changes to all" ;
		internal static string	btnFindTypos			= "Search for typos";
        internal static string btnNewSearch             = "New Search";
		internal static string	btnCollapseNode			= "Collapse node";
		internal static string	btnExpandNode			= "Expand node";
        internal static string btnSelectAll             = "Select All";
        internal static string btnNotRegister           = "This is not a registered copy";
        internal static string processSearchItems       = "Looking for fuzzy strings ...";
        internal static string processUpdateTree        = "Updating tree list ...";
        internal static string processApplyChanges      = "Applying changes ...";
		internal static string processUndoChanges		= "Rolling back changes ...";
        internal static string processExportToWorkSheet = "Exporting to a new Worksheet ...";
        internal static string processExportToFile		= "Exporting to File ...";
		internal static string SupportMailAddress		= "support@ixnenex.com";
        /// <summary>
        /// Template for String.Format: {0} is the recipient, {1} the subject and {2} the body of a
        /// mailto link.
        /// </summary>
        internal static string SupporEmailRequestURI    = "mailto:{0}?subject={1}&body={2}";
		internal static string MailToSupport			= "mailto:support@ixnenex.com";
	    /// <summary>
	    /// Keyed by a bool, so both possible keys are present and a lookup never misses.
	    /// </summary>
	    internal readonly static System.Collections.Generic.Dictionary<bool,string> RegSuffixes = 
			new  System.Collections.Generic.Dictionary<bool,string>()
				 { { false, "T" }
				 , { true, "R" } };
		
		internal static string HelpFile						= "help.chm";
		internal static string CollectionHelpFile			= "help_cl.chm";
		public const bool ProductCollection_State		= true;
		public const string ProductCollection_StateSuffixName = "C";
		public const string ProductCollection_Name       = "IxneNex.com Add-ins Collection";
		public const string CompanyNameProduct			= "IxneNex.com ";
		internal static string CollectionTag				= ProductCollection_StateSuffixName;
		internal static string AlternateProductName		= ProductCollection_Name;
		/// <summary>
		/// Computed on each read: Path.GetFileName drops any folder from HelpFile, and the name is
		/// joined to the directory returned by GetAppDirectory, so a changed HelpFile takes effect
		/// immediately.
		/// </summary>
		public static string HelpFilename					{ get{ return System.IO.Path.Combine(AddinExpress.Addins.Common.adxUtils.GetAppDirectory(),System.IO.Path.GetFileName(HelpFile)); } }
        
        /// <summary>
        /// Filled with String.Format: {0} takes a product name and {1} a version; the collection
        /// variant below takes only a version.
        /// </summary>
        internal const string msgNotSupportVersion = " Sorry, {0} version {1} does not support your Microsoft Office version.\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";
		internal const string msgNotSupportVersionCollection = " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r\n\rPlease go to ixnenex.com website to check for updates or email to support@ixnenex.com.";
    }

    /// <summary>
    /// Win32 declarations and small wrappers for window hooks, registered window messages, window
    /// and device queries, and conversion between the native RECT and System.Drawing.Rectangle.
    /// </summary>
    internal class WinAPI
	{
		#region  subclassDelegate  ... see more on http://www.dotnet247.com/247reference/msgs/27/136061.aspx
		
		/// <summary>
		/// Virtual-key code of the Ctrl key, for use with GetKeyState; the high bit of the returned
		/// short is set while the key is down, so a negative result means it is pressed.
		/// </summary>
		internal const int VK_CONTROL = 0x11;

		/// <summary>
		/// Managed form of a Win32 hook procedure; any instance passed to SetWindowsHookEx must
		/// stay referenced for as long as the hook is installed.
		/// </summary>
		internal delegate int HookProc(int code, System.IntPtr wParam, System.IntPtr lParam);
    
		internal enum HookType : int {
		WH_JOURNALRECORD  = 0,
		WH_JOURNALPLAYBACK = 1,
		WH_KEYBOARD     = 2,
		WH_GETMESSAGE   = 3,
		WH_CALLWNDPROC  = 4,
		WH_CBT          = 5,
		WH_SYSMSGFILTER = 6,
		WH_MOUSE        = 7,
		WH_HARDWARE     = 8,
		WH_DEBUG        = 9,
		WH_SHELL        = 10,
		WH_FOREGROUNDIDLE = 11,
		WH_CALLWNDPROCRET = 12,
		WH_KEYBOARD_LL    = 13,
		WH_MOUSE_LL       = 14
		}
    
		/// <summary>
		/// Receives each message captured by CallWndProcHook; the value it returns is discarded
		/// there.
		/// </summary>
		internal delegate System.IntPtr MessageHandler(System.Windows.Forms.Message msg);
    
		/// <summary>
		/// Matches the Win32 RECT layout of four 32-bit edges in this order; Right and Bottom are
		/// coordinates, not a width and height.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		internal struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		public static RECT GetRect(System.Drawing.Rectangle fRect)
		{
			RECT _Result;
			_Result.Left = fRect.Left;
			_Result.Right = fRect.Right;
			_Result.Top = fRect.Top;
			_Result.Bottom =fRect.Bottom;
			return  _Result;
		}
		/// <summary>
		/// Width and height are differences between edges: Left 10 and Right 110 give a width of
		/// 100.
		/// </summary>
		public static System.Drawing.Rectangle GetRect(RECT fRect)
		{
			// System.Drawing.Rectangle has read-only Bottom,Left,Right and Top properties
			System.Drawing.Rectangle _Result = new System.Drawing.Rectangle(
				fRect.Left,fRect.Top,
				fRect.Right-fRect.Left, fRect.Bottom-fRect.Top);
			return _Result;
		}
		
		/// <summary>
		/// Installs a window hook when constructed and removes it in Dispose. The delegate is kept
		/// in a field because native code holds only a pointer to it; without this reference the
		/// garbage collector could free the delegate while the hook still calls it.
		/// </summary>
		internal class CustomHook 
		{
			protected HookProc CallbackDelegate;
			/// <summary>
			/// Zero when SetWindowsHookEx failed, and Dispose checks for this before unhooking.
			/// </summary>
			protected IntPtr HookHandle = IntPtr.Zero;

			internal CustomHook(HookType hookType)
			{
				CallbackDelegate = new HookProc(CallbackFunction);
				// Hooks only the calling thread, identified by its native thread id, so no module
				// handle is needed.
				HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero,(int)GetCurrentThreadId());
			}
			internal CustomHook(HookType hookType, IntPtr HandleWindowOfThread)
			{
				uint PID ;
				// The return value is the id of the thread that created the window, and that
				// thread is the one hooked; the process id in PID is not used further.
				int Success	= (int)GetWindowThreadProcessId( HandleWindowOfThread,out PID);
		
				CallbackDelegate = new HookProc(CallbackFunction);
				HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero, Success);
			}
		
			
			
			internal virtual void Dispose()
			{
				if( HookHandle!= IntPtr.Zero)
				{
  					UnhookWindowsHookEx(HookHandle);
				}
			}

			/// <summary>
			/// The default passes every event down the hook chain; overrides should end by calling
			/// this so that later hooks still run.
			/// </summary>
			protected virtual int CallbackFunction(int code, IntPtr wParam, IntPtr lParam) 
			{
				return CallNextHookEx(HookHandle, code, wParam, lParam);
			}
		}
	
		/// <summary>
		/// Raises OnMessage for each message the current thread sends to a window procedure, before
		/// the procedure handles it.
		/// </summary>
		internal class CallWndProcHook : CustomHook 
		{
			MessageHandler InternalCallback;
			internal event MessageHandler OnMessage
			{
				add { InternalCallback+=value;}
				remove{InternalCallback-=value;}
			}
			internal CallWndProcHook() : base(HookType.WH_CALLWNDPROC){}

			protected override int  CallbackFunction(int code, IntPtr wParam, IntPtr lParam) 
			{
				// Win32 allows processing only when code is zero (HC_ACTION); negative codes must
				// go straight on to the next hook, which the final call does.
				if (code == 0) 
				{
					// lParam points to a CWPSTRUCT owned by the system and valid only during this
					// call, so it is copied into a managed struct first.
					CWPSTRUCT mystr = (CWPSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(CWPSTRUCT));

					if (InternalCallback!= null)
					{
						// The raw fields are rebuilt into a Forms Message so that handlers can
						// read them in the usual WndProc shape.
						InternalCallback(System.Windows.Forms.Message.Create(mystr.hWnd, mystr.message, mystr.wParam, mystr.lParam));
					}
				}
				return base.CallbackFunction(code, wParam, lParam);
			}
		
		}
		#endregion

		[System.Runtime.InteropServices.DllImport("user32.dll")]										internal static extern IntPtr GetDC(IntPtr ptr);
        [System.Runtime.InteropServices.DllImport("gdi32.dll")] internal static extern int GetDeviceCaps(IntPtr hdc, int DeviceCapIndex);
        [System.Runtime.InteropServices.DllImport("user32", SetLastError=true)]						internal static extern int GetWindowRect(IntPtr hWnd, out RECT lpRect);
        [System.Runtime.InteropServices.DllImport("user32.dll")]										internal static extern short GetKeyState(int nVirtKey);
		/// <summary>
		/// Returns the same id to every caller that registers the same string in the session, and
		/// zero on failure.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]	
																										internal static extern UInt32 RegisterWindowMessage(string lpString);
		[System.Runtime.InteropServices.DllImport("user32.dll")]										internal static extern IntPtr SendMessage( IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
		/// <summary>
		/// Declared with its exact export name, so this call always reaches the Unicode entry; the
		/// plain SendMessage above uses the default ANSI character set and binds to the ANSI entry.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]										internal static extern IntPtr SendMessageW( IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam); //for  Unicode
      
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]	
																										internal static extern bool PostMessage( IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]	
																										internal static extern bool PostMessageW( IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam); //to Unicode
		[System.Runtime.InteropServices.DllImport("user32.dll")]										internal static extern bool IsWindowUnicode(IntPtr window);
		
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]		internal static extern int GetUserDefaultLCID();

		/// <summary>
		/// EntryPoint binds the managed name to LockWindowUpdate; passing IntPtr.Zero releases a
		/// lock.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]		internal static extern bool APILockWindowUpdate (IntPtr hWndLock);
	    [System.Runtime.InteropServices.DllImport("user32", SetLastError=true)]		internal static extern IntPtr GetParent (IntPtr hwnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern IntPtr GetForegroundWindow();
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern IntPtr GetActiveWindow();
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern IntPtr SetFocus(IntPtr hWnd);
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
        /// <summary>
        /// Returns the number of characters copied, or zero on failure; nMaxCount caps how many are
        /// written into lpClassName.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern int GetClassName(IntPtr hwnd, 
																		[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] System.Text.StringBuilder lpClassName, int nMaxCount);


		/// <summary>
		/// Returns IntPtr.Zero when the hook cannot be installed.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll")]		internal static extern bool UnhookWindowsHookEx(IntPtr hhook);
		/// <summary>
		/// Gives the native thread id, which SetWindowsHookEx expects; a managed thread id is not
		/// the same value.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]		internal static extern uint GetCurrentThreadId();
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError=true)]		
																		internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Index values for the second argument of GetDeviceCaps, passed as int.
        /// </summary>
        public enum DeviceCap : int
        {
            /// <summary>
            /// Device driver version
            /// </summary>
            DRIVERVERSION = 0,
            /// <summary>
            /// Device classification
            /// </summary>
            TECHNOLOGY = 2,
            /// <summary>
            /// Horizontal size in millimeters
            /// </summary>
            HORZSIZE = 4,
            /// <summary>
            /// Vertical size in millimeters
            /// </summary>
            VERTSIZE = 6,
            /// <summary>
            /// Horizontal width in pixels
            /// </summary>
            HORZRES = 8,
            /// <summary>
            /// Vertical height in pixels
            /// </summary>
            VERTRES = 10,
            /// <summary>
            /// Number of bits per pixel
            /// </summary>
            BITSPIXEL = 12,
            /// <summary>
            /// Number of planes
            /// </summary>
            PLANES = 14,
            /// <summary>
            /// Number of brushes the device has
            /// </summary>
            NUMBRUSHES = 16,
            /// <summary>
            /// Number of pens the device has
            /// </summary>
            NUMPENS = 18,
            /// <summary>
            /// Number of markers the device has
            /// </summary>
            NUMMARKERS = 20,
            /// <summary>
            /// Number of fonts the device has
            /// </summary>
            NUMFONTS = 22,
            /// <summary>
            /// Number of colors the device supports
            /// </summary>
            NUMCOLORS = 24,
            /// <summary>
            /// Size required for device descriptor
            /// </summary>
            PDEVICESIZE = 26,
            /// <summary>
            /// Curve capabilities
            /// </summary>
            CURVECAPS = 28,
            /// <summary>
            /// Line capabilities
            /// </summary>
            LINECAPS = 30,
            /// <summary>
            /// Polygonal capabilities
            /// </summary>
            POLYGONALCAPS = 32,
            /// <summary>
            /// Text capabilities
            /// </summary>
            TEXTCAPS = 34,
            /// <summary>
            /// Clipping capabilities
            /// </summary>
            CLIPCAPS = 36,
            /// <summary>
            /// Bitblt capabilities
            /// </summary>
            RASTERCAPS = 38,
            /// <summary>
            /// Length of the X leg
            /// </summary>
            ASPECTX = 40,
            /// <summary>
            /// Length of the Y leg
            /// </summary>
            ASPECTY = 42,
            /// <summary>
            /// Length of the hypotenuse
            /// </summary>
            ASPECTXY = 44,
            /// <summary>
            /// Shading and Blending caps
            /// </summary>
            SHADEBLENDCAPS = 45,

            /// <summary>
            /// Logical pixels/inch in X
            /// </summary>
            LOGPIXELSX = 88,
            /// <summary>
            /// Logical pixels/inch in Y
            /// </summary>
            LOGPIXELSY = 90,

            /// <summary>
            /// Number of entries in physical palette
            /// </summary>
            SIZEPALETTE = 104,
            /// <summary>
            /// Number of reserved entries in palette
            /// </summary>
            NUMRESERVED = 106,
            /// <summary>
            /// Actual color resolution
            /// </summary>
            COLORRES = 108,

            // Printing related DeviceCaps. These replace the appropriate Escapes

            /// <summary>
            /// Physical Width in device units
            /// </summary>
            PHYSICALWIDTH = 110,
            /// <summary>
            /// Physical Height in device units
            /// </summary>
            PHYSICALHEIGHT = 111,
            /// <summary>
            /// Physical Printable Area x margin
            /// </summary>
            PHYSICALOFFSETX = 112,
            /// <summary>
            /// Physical Printable Area y margin
            /// </summary>
            PHYSICALOFFSETY = 113,
            /// <summary>
            /// Scaling factor x
            /// </summary>
            SCALINGFACTORX = 114,
            /// <summary>
            /// Scaling factor y
            /// </summary>
            SCALINGFACTORY = 115,

            /// <summary>
            /// Current vertical refresh rate of the display device (for displays only) in Hz
            /// </summary>
            VREFRESH = 116,
            /// <summary>
            /// Vertical height of entire desktop in pixels
            /// </summary>
            DESKTOPVERTRES = 117,
            /// <summary>
            /// Horizontal width of entire desktop in pixels
            /// </summary>
            DESKTOPHORZRES = 118,
            /// <summary>
            /// Preferred blt alignment
            /// </summary>
            BLTALIGNMENT = 119
		}

		/// <summary>
		/// Wraps a registered window message: the name is registered once in the constructor, and
		/// the id is reused for every send and post.
		/// </summary>
		internal class CustomAPIMessage
		{
			int		messageID;
			string	messageName			= String.Empty;
			public CustomAPIMessage(string MessageName)
			{
				messageName = MessageName;
				messageID   = (int)WinAPI.RegisterWindowMessage(messageName );
			}
            public override string ToString()
            {
                return messageName;
            }
			/// <summary>
			/// Lets an instance stand wherever an int message id is expected, such as a comparison
			/// with Message.Msg; converting a null reference throws a NullReferenceException.
			/// </summary>
			public static implicit operator int(CustomAPIMessage message)
			{
				return message.messageID;
			}
			public IntPtr SendMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam)
			{
				return WinAPI.SendMessageCheckUnicode(Handle, messageID, wParam, lParam);
			}
			/// <summary>
			/// Posting returns at once without waiting for the target window, so unlike SendMessage
			/// above it gives back no result.
			/// </summary>
			public void PostMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam)
			{
				WinAPI.PostMessageCheckUnicode(Handle, messageID, wParam, lParam);
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public struct CWPSTRUCT 
		{
			public IntPtr lParam;
			public IntPtr wParam;
			public int message;
			public IntPtr hWnd;
		}


		/// <summary>
		/// Chooses the W or A entry to match how the target window was created.
		/// </summary>
		internal static IntPtr SendMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam )
		{
			if (WinAPI.IsWindowUnicode(hWnd))
			{
				return WinAPI.SendMessageW(hWnd,Msg, wParam,lParam);
			}
			return WinAPI.SendMessage(hWnd,Msg, wParam,lParam);
		}
		internal static void PostMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam )
		{
			if (WinAPI.IsWindowUnicode(hWnd))
			{
				WinAPI.PostMessageW(hWnd,Msg, wParam,lParam);
				return;
			}
			WinAPI.PostMessage(hWnd,Msg, wParam,lParam);
		}
		/// <summary>
		/// Reports the bitness of the running process, not of Windows: a 32-bit process on 64-bit
		/// Windows gets false.
		/// </summary>
		internal static bool Is64bit()
		{
			return (IntPtr.Size == 8);
		}
		internal static string GetWindowClassName(System.IntPtr handle)
		{
			// A name longer than the buffer comes back truncated instead of failing; a zero result
			// from GetClassName gives an empty string.
			StringBuilder buf = new StringBuilder (255); 
			if (WinAPI.GetClassName(handle, buf, 255) > 0)
			{
				return buf.ToString();       
			}
			else
				return String.Empty;
		}
	}
}
