using System;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.Common.WinAPI
{
    /// <summary>
    /// adxWindows' calls under the name the AddIns-spelled callers use, plus registered window
    /// messages.
    /// </summary>
    [ComVisible(false)]
    public class WinAPI : AddinExpress.Addins.Common.Windows.adxWindows
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern uint RegisterWindowMessage(string lpString);
        [DllImport("user32.dll")] private static extern bool IsWindowUnicode(IntPtr hWnd);
        [DllImport("user32.dll")] private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")] private static extern IntPtr SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")] private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")] private static extern bool PostMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends through the W entry for a Unicode window, the ANSI entry otherwise.
        /// </summary>
        public static IntPtr SendMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            return IsWindowUnicode(hWnd) ? SendMessageW(hWnd, Msg, wParam, lParam) : SendMessage(hWnd, Msg, wParam, lParam);
        }

        /// <summary>
        /// Queues the message and returns at once; a failed post is not reported.
        /// </summary>
        public static void PostMessageCheckUnicode(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            if (IsWindowUnicode(hWnd))
                PostMessageW(hWnd, Msg, wParam, lParam);
            else
                PostMessage(hWnd, Msg, wParam, lParam);
        }
    }
}
