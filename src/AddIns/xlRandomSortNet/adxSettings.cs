/*
 * Gathers fixed text and identifiers for an Excel add-in, along with a thin Win32 interop layer.
 * Consts holds product identifiers, registry paths, file names and user-facing messages, some of
 * them composite format strings with numbered placeholders. WinAPI declares user32, gdi32 and
 * kernel32 entry points and converts between the Win32 RECT and System.Drawing.Rectangle. It also
 * installs per-thread hooks that raise a managed event for each message sent to a window
 * procedure. Finally, it registers named window messages that are sent or posted through entry
 * points chosen by whether the target window is Unicode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.XL;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Interop = Microsoft.Office.Interop;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.xlRandomSortNet {
	/// <summary>
	/// Almost every member is a compile-time constant. The exceptions are the static dictionary and
	/// property and the two internal static strings at the end.
	/// </summary>
	public static class Consts{
	#region Product Information
		public const bool ProductCollection_State	= true;

		public const string ProductCollection_StateSuffixName = "C";

		public const string ProductCollection_Name = @"IxneNex.com Add-ins Collection";

		public const string ProtKey = @"Add-in Express\Excel Add-ins Collection";
		public const string ProductKeyPrefix = @"EACL2";
		public const string ProductBuyPage = @"http://www.ixnenex.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
		public const string ProductHomePage = @"http://www.ixnenex.example/excel-addins-collection/index.php";
		public const string ProductUnInstall = @"{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

		public const string CompanyNameProduct = @"IxneNex.com ";

		public const string CompanyName = "Add-in Express";
		public const string ProductName = @"Random Sorter for Microsoft Excel";
		public const string ProductNameShort = @"Random Sorter for Excel";
		public const string ProductVersion = @"1.0";
		public const string ProductHelpFile = @"Help.chm";
		public const string ProductCollectionHelpFile = @"help_cl.chm";
		public const string ProductLicense = @"licence.rtf";
		/// <summary>
		/// Maps a bool to one of two one-letter suffix strings. Both keys are present, so indexing
		/// with true or false never throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>{{false, @"T"}, {true, @"R"}};
	#endregion

		/// <summary>
		/// Path.GetFileName strips any folder from ProductHelpFile, so only the bare file name is
		/// joined to the directory from adxUtils.GetAppDirectory. The path is rebuilt on every
		/// read.
		/// </summary>
		public static string HelpFilename{get{return Path.Combine(adxUtils.GetAppDirectory(), Path.GetFileName(ProductHelpFile));}}
		/// <summary>
		/// Five texts for the mixing modes, numbered 0 to 4. The digit at the end of each name is
		/// the only link between a text and its mode here.
		/// </summary>
		public const string msgMixValues0 = @"Values in rows of the selected range will be randomly mixed.";
		public const string msgMixValues1 = @"Values in columns of the selected range will be randomly mixed.";
		public const string msgMixValues2 = @"Whole rows of the selected range will be randomly mixed.";
		public const string msgMixValues3 = @"Whole columns of the selected range will be randomly mixed.";
		public const string msgMixValues4 = @"Values in the selected range will be randomly mixed in columns and rows.";

		/// <summary>
		/// Two texts for random selection: by percentage (0) and by number of rows (1).
		/// </summary>
		public const string msgRndSelectValues0 = @"Specified percentage of rows will be randomly selected.";
		public const string msgRndSelectValues1 = @"Specified number of rows will be randomly selected.";

		/// <summary>
		/// These warnings are shown as they stand and contain no format placeholders.
		/// </summary>
		public const string msgWarningInputBoxFailed      = @"Application.InputBox has returned value of unexpected type.";
		public const string msgWarningSelectValidRange    = @"Please select a valid range!";
		public const string msgWarningProtectedRange      = "The selected range contains protected cells.\n\rPlease unprotect the cells or select a different range.";
		public const string msgWarningMergedRange         = "The selected range contains merged cells.\n\rPlease unmerge the cells or select a different range.";
		public const string msgWarningFilterExists        = "The selected range contains filtered rows.\n\rPlease select a different range.";
		/// <summary>
		/// The cell counts exist only as text here, so changing a size limit means editing these
		/// messages to match.
		/// </summary>
		public const string msgLongTimePocess             = @"You have selected more than 10 000 cells. The process may take a few minutes. Do you want to proceed?";
		public const string msgLongRange                  = "The selected range exceeds 100 million cells.\n\rPlease select a smaller range and run the add-in again.";
		
		public const string hProtected                    = @"Protected";
		public const string ProgBarCaptionFill            = @"Filling the range...";
		public const string ProgBarCaptionSort            = @"Sorting...";
		public const string ProgBarCaptionSelect          = @"Selection...";

		public const string SupportMailAddress = @"support@ixnenex.example";
		/// <summary>
		/// Composite format for a mailto URI: {0} is the address, {1} the subject and {2} the body.
		/// </summary>
		public const string SupporEmailRequestURI = @"mailto:{0}?subject={1}&body={2}";
		
		public const string BugReportSupportMail = @"bug-report@ixnenex.example";
		public const string BugReportSupportMailFrom = @"support@ixnenex.example";

		public const string ProtectionServer = @"AdxWBMProtect.exe";

		/// <summary>
		/// A key path relative to a hive. The adxRegistry constructor takes a path of this form and
		/// opens it under the current user.
		/// </summary>
		public const string OptionsKey = @"Software\Add-in Express\Random Sorter for Excel";
		/// <summary>
		/// Joined at compile time with +, so the whole expression is still a const.
		/// </summary>
		public const string msgErrorWrongSelection = @"The Random Sorter for Excel cannot be started now." +
			@"Please finish editing the cell and run the addin again.";
		public const string msgErrorProtectedSheet = @"You can not use the Random Sorter for Excel on a protected sheet!"
			+ @"To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.";
		/// <summary>
		/// {0} is the file name. The escaped line break puts the second sentence on its own line.
		/// </summary>
		public const string msgFileExsists = "\"{0}\" could not be found.\n\rPlease make sure that the file has not been renamed, moved, or deleted.";
		public const string msgEmptyItem = "Please choose the workBook in which you want to add a Sheet.";
		public const string msgLastBook = "Application must contain at least one workbook.";
		public const string msgLastSheet = "A workbook must contain at least one visible worksheet.\n\rTo hide, delete, or move the selected sheet(s),\n\r You must first insert a new sheet or unhide a sheet that is already hidden.";
		public const string msgEmptyItem_2 = "You should allocate a workbook which you want to close.";
		public const string msgExHide = "You should allocate a sheet which you want to hide.";
		/// <summary>
		/// {0} takes the workbook name.
		/// </summary>
		public const string msgWBSave = "The Book named as \"{0}\" already exists.\n\r Save Owerwrite?";
		public const string msgWbCopyMove = "Excel cannot insert the sheets into the destination workbook, because it contains fewer rows and columns than the source workbook. To move or copy the data to the destination workbook, you can select the data, and then use the Copy and Paste commands to insert it into the sheets of another workbook.";
		/// <summary>
		/// {0} takes the product name and {1} its version. The collection variant below takes only
		/// the version, as {0}.
		/// </summary>
		public const string msgNotSupportVersion = @" Sorry, {0} version {1} does not support your Microsoft Office version."
			+ "\n\r\n\rPlease go to ixnenex.example website to check for updates or email to support@ixnenex.example.";
		public const string msgNotSupportVersionCollection = @" Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version."
			+ "\n\r\n\rPlease go to ixnenex.example website to check for updates or email to support@ixnenex.example.";
		public const string msgNonActivated = @" - NonActivated";
		public const string msgExpired = @"trial expired.";
		public const string msgLastDay = @"Today is the last day!";
		/// <summary>
		/// {0} is a count of days. msgLastDay and msgExpired have no placeholder.
		/// </summary>
		public const string msgHaveDays = @"You have {0} day(s) left.";
		public const string msgEvaluation = @"This is the evaluation version of {0}.";
		public const string msgInstall = @"To uninstall the add-in:";
		public const string msgGet = @"To get your license, click here.";
		public const string btnOK = @"OK";
		public const string btnRegister = @"Register";
		public const string btnHelp = @"Help";
		public const string msgButtonsAdded = @"Add-in has been installed successfully. The buttons have been added to the toolbar 'Ixnenex.com'";
		public const string AltEnter = @"[ALT+ENTER]";
		/// <summary>
		/// {0} is the number of trial days left.
		/// </summary>
		public const string trialVersionMessage = @"Fully functional trial version: {0} days left";
		/// <summary>
		/// Declared static rather than const, so these two strings can be reassigned at run time.
		/// </summary>
		internal static string txtProcessForm = @"Random Sorter progress";
		internal static string msgAdxThreadError = @"   The add-in cannot load one of its dlls. " + "\n"
								+ @"   Please close Excel and try to reinstall the add-in. " + "\n\n"
								+ @"   If this does not help, please contact us at: support@ixnenex.example";
	}

	/// <summary>
	/// Holds the P/Invoke declarations and small helpers around them. The nested hook and message
	/// classes call the declared entry points directly.
	/// </summary>
	class WinAPI {
		#region Enums
		/// <summary>
		/// Index values for GetDeviceCaps.
		/// </summary>
		public enum DeviceCap : int {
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
			/// Logical pixels inch in X
			/// </summary>
			LOGPIXELSX = 88,
			/// <summary>
			/// Logical pixels inch in Y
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
		/// Sequential layout keeps the four ints in Win32 RECT order, so the struct can be passed
		/// by ref to GetWindowRect.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT {
			public int Left;        // x position of upper-left corner
			public int Top;         // y position of upper-left corner
			public int Right;       // x position of lower-right corner
			public int Bottom;      // y position of lower-right corner
		}

		#endregion


		/// <summary>
		/// The signature Windows calls for a hook: code, wParam and lParam, returning the value the
		/// hook chain should pass back.
		/// </summary>
		internal delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);
		/// <summary>
		/// Values for the idHook argument of SetWindowsHookEx.
		/// </summary>
		internal enum HookType : int {
			WH_JOURNALRECORD = 0,
			WH_JOURNALPLAYBACK = 1,
			WH_KEYBOARD = 2,
			WH_GETMESSAGE = 3,
			WH_CALLWNDPROC = 4,
			WH_CBT = 5,
			WH_SYSMSGFILTER = 6,
			WH_MOUSE = 7,
			WH_HARDWARE = 8,
			WH_DEBUG = 9,
			WH_SHELL = 10,
			WH_FOREGROUNDIDLE = 11,
			WH_CALLWNDPROCRET = 12,
			WH_KEYBOARD_LL = 13,
			WH_MOUSE_LL = 14
		}

		/// <summary>
		/// GetDC and ReleaseDC come in pairs: each device context obtained must be released with
		/// the same window handle.
		/// </summary>
		[DllImport("user32.dll")]
		static internal extern IntPtr GetDC(IntPtr ptr);
		[DllImport("gdi32.dll")]
		static internal extern int GetDeviceCaps(IntPtr hdc, DeviceCap DeviceCapIndex);
		[DllImport("user32.dll")]
		static internal extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		/// <summary>
		/// lpszWindow is an IntPtr rather than a string, so IntPtr.Zero can be passed to match a
		/// window of any title.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static internal extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, IntPtr lpszWindow);
		[DllImport("user32.dll")]
		static internal extern IntPtr GetFocus();
		internal const int NULL = 0;

		/// <summary>
		/// Fills lpRect with the window's screen coordinates and returns nonzero on success.
		/// </summary>
		[DllImport("User32", SetLastError = true, ExactSpelling = true)]
		static internal extern int GetWindowRect(IntPtr hWnd, ref RECT lpRect);

		/// <summary>
		/// The result is negative, with the high bit set, while the key is down. The low bit
		/// reflects toggle state such as Caps Lock.
		/// </summary>
		[DllImport("user32.dll")]
		static internal extern short GetKeyState(int nVirtKey);

		/// <summary>
		/// Returns the same nonzero ID to every caller that registers the same string during a
		/// session, and 0 on failure.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern uint RegisterWindowMessage(string lpString);

		/// <summary>
		/// With no CharSet the marshaller uses its ANSI default, so this declaration binds to the
		/// ANSI export. SendMessageW below names the Unicode export explicitly.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		internal static extern IntPtr SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Puts the message in the window's queue and returns without waiting for it to be handled,
		/// unlike SendMessage.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool PostMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		internal static extern bool IsWindowUnicode(IntPtr window);

		[DllImport("kernel32.dll")]
		internal static extern int GetUserDefaultLCID();

		/// <summary>
		/// Only one window can be locked at a time, and passing IntPtr.Zero unlocks it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
		internal static extern bool APILockWindowUpdate(IntPtr hWndLock);

		[DllImport("user32", SetLastError = true, ExactSpelling = true)]
		internal static extern IntPtr GetParent(IntPtr hwnd);

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Unlike GetForegroundWindow, returns the active window attached to the calling thread's
		/// message queue, or zero if there is none.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr SetFocus(IntPtr hWnd);

		/// <summary>
		/// Returns true if the window was disabled before the call.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		/// <summary>
		/// Copies at most nMaxCount characters, counting the terminating null, and returns the
		/// number copied, or 0 on failure.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern int GetClassName(IntPtr hwnd, [In, Out, MarshalAs(UnmanagedType.LPTStr)]
			System.Text.StringBuilder lpClassName, int nMaxCount);

		/// <summary>
		/// Copies the edges directly, where Rectangle.Right is X+Width and Bottom is Y+Height. For
		/// example, Rectangle(10, 20, 30, 40) gives Left 10, Top 20, Right 40 and Bottom 60.
		/// </summary>
		public static RECT GetRect(Rectangle fRect) {
			RECT Result;
			Result.Left = fRect.Left;
			Result.Right = fRect.Right;
			Result.Top = fRect.Top;
			Result.Bottom = fRect.Bottom;
			return Result;
		}

		/// <summary>
		/// The inverse of the overload above: width and height come back as edge differences. So
		/// RECT {10, 20, 40, 60} returns to Rectangle(10, 20, 30, 40).
		/// </summary>
		public static Rectangle GetRect(RECT fRect) {
			Rectangle Result = new Rectangle(fRect.Left, fRect.Top,
				fRect.Right - fRect.Left, fRect.Bottom - fRect.Top);
			return Result;
		}

		#region Reflection Invoked members

		/// <summary>
		/// With a nonzero threadID the hook watches only that thread. The returned handle is zero
		/// on failure.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Removes a hook by the handle that SetWindowsHookEx returned.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern bool UnhookWindowsHookEx(IntPtr hhook);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern uint GetCurrentThreadId();

		/// <summary>
		/// Returns the ID of the thread that created hWnd and writes its process ID to
		/// lpdwProcessId.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		/// <summary>
		/// The field order must match Win32 CWPSTRUCT (lParam, wParam, message, hwnd), because
		/// CallWndProcHook reads it with Marshal.PtrToStructure. The default struct layout is
		/// sequential.
		/// </summary>
		public struct CWPSTRUCT {

			public IntPtr lParam;

			public IntPtr wParam;

			public int message;

			public IntPtr hWnd;
		}

		/// <summary>
		/// The handler type for messages seen by CallWndProcHook. The hook does not use its IntPtr
		/// result.
		/// </summary>
		internal delegate IntPtr MessageHandler(Message msg);

		#region CustomHook, CallWndProcHook

		#region CustomHook
		// оставлен в случае если будут использованы другие типы хуков, отличные от CallWndProc
		// left in case if other types of hooks than CallWndProc be used
		internal class CustomHook {
			/// <summary>
			/// The delegate is kept in a field so the garbage collector cannot reclaim it while
			/// Windows still holds the function pointer passed to SetWindowsHookEx.
			/// </summary>
			protected HookProc CallbackDelegate;
			protected IntPtr HookHandle = IntPtr.Zero;

			/// <summary>
			/// Hooks the calling thread. HookHandle stays zero if installation failed, and Dispose
			/// allows for that.
			/// </summary>
			internal CustomHook(HookType hookType) {
				CallbackDelegate = new HookProc(CallbackFunction);
				HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero,
					(int)GetCurrentThreadId());
			}

			/// <summary>
			/// Hooks the thread that created HandleWindowOfThread, whose ID
			/// GetWindowThreadProcessId returns. The out parameter named threadID receives the
			/// process ID and is not used further.
			/// </summary>
			internal CustomHook(HookType hookType, IntPtr HandleWindowOfThread) {
				uint threadID;

				int result = (int)GetWindowThreadProcessId(HandleWindowOfThread, out threadID);

				CallbackDelegate = new HookProc(CallbackFunction);
				HookHandle = SetWindowsHookEx(hookType, CallbackDelegate, IntPtr.Zero,
					result);
			}

			/// <summary>
			/// This class does not implement IDisposable, so the owner must call this method
			/// explicitly to remove the hook.
			/// </summary>
			internal virtual void Dispose() {
				if (HookHandle != IntPtr.Zero) {
					UnhookWindowsHookEx(HookHandle);
				}
			}

			/// <summary>
			/// Passes every call on unchanged, so overrides call this last to keep later hooks in
			/// the chain working.
			/// </summary>
			protected virtual int CallbackFunction(int code, IntPtr wParam, IntPtr lParam) {
				return CallNextHookEx(HookHandle, code, wParam, lParam);
			}
		}
		#endregion

		#region CallWndProcHook
		// внимательно с этим хуком
		// его следует выключать перед закрытием окна или процесса
		// если не выключать - неизвестно что может случиться при закрытии приложения
		//---
		// carefully with this hook
		// it should be disabled before closing the window or process
		// else it is not known what can occur during the closing of the aplication
		internal class CallWndProcHook : CustomHook {

			/// <summary>
			/// Hooks WH_CALLWNDPROC on the thread that builds the object, so only messages sent to
			/// that thread's windows are seen.
			/// </summary>
			internal CallWndProcHook() : base(HookType.WH_CALLWNDPROC) { }
			#region CallWndProcMessageEvents
			private MessageHandler OnMessageEvent;
			/// <summary>
			/// Add and remove work without a lock. Each pass reads the current delegate, builds a
			/// combined or reduced copy, and swaps it in only if the field still holds what was
			/// read. If another thread changed the field in between, CompareExchange returns the
			/// new value and the loop retries with it.
			/// </summary>
			internal event MessageHandler OnMessage {
				add {
					MessageHandler OnMessageHandler;
					MessageHandler tmpEvent = OnMessageEvent;
					do {
						OnMessageHandler = tmpEvent;
						MessageHandler newEvent = (MessageHandler)System.Delegate.Combine(OnMessageHandler, value);
						tmpEvent = System.Threading.Interlocked.CompareExchange(ref OnMessageEvent, newEvent, OnMessageHandler);
					}
					while (tmpEvent != OnMessageHandler);
				}
				remove {
					MessageHandler OnMessageHandler;
					MessageHandler tmpEvent = OnMessageEvent;
					do {
						OnMessageHandler = tmpEvent;
						MessageHandler newEvent = (MessageHandler)System.Delegate.Remove(OnMessageHandler, value);
						tmpEvent = System.Threading.Interlocked.CompareExchange(ref OnMessageEvent, newEvent, OnMessageHandler);
					}
					while (tmpEvent != OnMessageHandler);
				}
			}
			#endregion

			/// <summary>
			/// Code 0 means lParam points to a CWPSTRUCT for a message about to reach the window
			/// procedure; other codes are forwarded without being read. Subscribers run
			/// synchronously on the hooked thread before the message is delivered. Their results
			/// are ignored, since base.CallbackFunction always continues the chain.
			/// </summary>
			protected override int CallbackFunction(int code, IntPtr wParam, IntPtr lParam) {
				if (code == 0) {
					CWPSTRUCT message = (CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPSTRUCT));
					if (OnMessageEvent != null) {
						Message msg = Message.Create(message.hWnd, message.message, message.wParam,
							message.lParam);
						OnMessageEvent(msg);
					}
				}
				return base.CallbackFunction(code, wParam, lParam);
			}
		}
		#endregion CallWndProcHook

		#endregion

		#endregion

		/// <summary>
		/// Wraps a registered window message: the name is registered once, on construction, and its
		/// ID is reused for every send or post.
		/// </summary>
		internal class CustomAPIMessage {
			private int messageID = 0;
			private string messageName = string.Empty;
			public CustomAPIMessage(string MessageName) {
				messageName = MessageName;
				messageID = (int)RegisterWindowMessage(messageName);
			}
			public override string ToString() {
				return messageName;
			}
			/// <summary>
			/// Lets an instance stand wherever a message number is expected, for example when
			/// compared with Message.Msg in a handler.
			/// </summary>
			public static implicit operator int(CustomAPIMessage message) {
				return message.messageID;
			}
			public IntPtr SendMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam) {
				return SendMessageCheckUnicode(Handle, messageID, wParam, lParam);
			}
			public void PostMessage(IntPtr Handle, IntPtr wParam, IntPtr lParam) {
				PostMessageCheckUnicode(Handle, messageID, wParam, lParam);
			}
		}

		/// <summary>
		/// Picks the W entry point for Unicode windows and the ANSI-bound declaration otherwise.
		/// The result is whatever the target window procedure returns.
		/// </summary>
		internal static IntPtr SendMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam) {
			if (IsWindowUnicode(hWnd)) {
				return SendMessageW(hWnd, Msg, wParam, lParam);
			} else {
				return SendMessage(hWnd, Msg, wParam, lParam);
			}
		}

		/// <summary>
		/// Picks PostMessageW for Unicode windows and PostMessage otherwise. The bool result is not
		/// passed back to the caller.
		/// </summary>
		internal static void PostMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam) {
			if (IsWindowUnicode(hWnd)) {
				PostMessageW(hWnd, Msg, wParam, lParam);
			} else {
				PostMessage(hWnd, Msg, wParam, lParam);
			}
		}

		/// <summary>
		/// Reports the bitness of the running process, not of Windows, so a 32-bit process on
		/// 64-bit Windows returns false.
		/// </summary>
		internal static bool Is64bit() {
			return IntPtr.Size == 8;
		}

		#region Reflection Invoked members
		/// <summary>
		/// The buffer capacity and the limit are both 255, so class names of up to 254 characters
		/// fit. An empty string means GetClassName failed.
		/// </summary>
		internal static string GetWindowClassName(IntPtr handle) {
			System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(255);
			if (GetClassName(handle, sBuilder, 255) > 0) {
				return sBuilder.ToString();
			}
			return string.Empty;
		}

		#endregion
	}
}
