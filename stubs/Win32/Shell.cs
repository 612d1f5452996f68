// Stands in for the Windows shell's opening of addresses: Mono 6.8's ShellExecuteEx never reaches its xdg-open
// fallback on Linux (it jumps past it), so Process.Start of a web, mail or help address is handed to xdg-open here.
using System;
using System.Diagnostics;
using HarmonyLib;

namespace Win32Shim
{
    static class Shell
    {
        internal static void Install()
        {
            new Harmony("Win32Shim.Shell").Patch(AccessTools.Method(typeof(Process), "StartWithShellExecuteEx"),
                new HarmonyMethod(typeof(Shell), nameof(StartWithShellExecuteEx)));
        }

        /// <summary>Runs before Mono's own: an absolute address that is not a file goes to xdg-open.</summary>
        static bool StartWithShellExecuteEx(ProcessStartInfo startInfo, ref bool __result)
        {
            if (!Uri.TryCreate(startInfo.FileName, UriKind.Absolute, out Uri address) || address.IsFile) return true;
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + startInfo.FileName + "\" " + startInfo.Arguments) { UseShellExecute = false }).WaitForExit();
            __result = true;
            return false;
        }
    }
}
