using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AddinExpress.Addins.Common.Windows
{
    /// <summary>
    /// The Windows API calls the add-ins make to place their dialogs over Excel's window, keep
    /// the focus and read the screen's DPI.
    /// </summary>
    [ComVisible(false)]
    public class adxWindows
    {
        protected adxWindows() { }

        /// <summary>
        /// The native RECT: four 32-bit ints in this order, filled by GetWindowRect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("kernel32.dll")] public static extern int GetUserDefaultLCID();
        [DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);
        [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, IntPtr lpszWindow);
        [DllImport("user32.dll")] public static extern IntPtr GetFocus();
        [DllImport("user32.dll")] public static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
        [DllImport("user32.dll")] public static extern IntPtr GetActiveWindow();
        [DllImport("user32.dll")] public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")] public static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32.dll")] public static extern int GetDeviceCaps(IntPtr hdc, DeviceCap nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)] private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// The window's class name ("XLMAIN" for Excel's main window); empty on failure.
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            StringBuilder name = new StringBuilder(256);
            return GetClassName(hWnd, name, name.Capacity) > 0 ? name.ToString() : string.Empty;
        }
    }
}
