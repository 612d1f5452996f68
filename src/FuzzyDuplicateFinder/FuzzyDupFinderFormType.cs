/*
 * Declares the duplicate finder's menu item kinds and its progress types. The progress types are a
 * struct holding text, maximum and position, two callbacks and a thread command enum.
 */
namespace AddinExpress.FuzzyDuplicateFinder
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// mkNone is 0, the default value of this enum.
    /// </summary>
    enum BarItemKind { mkNone, mkSetAsRightValue, mkSetOriginalValue, mkUndoChanges,
    mkDeleteItem, mkExportTo, mkExportToWorkSheet, mkExportToFile, mkApplyChanges,
    mkFindTypos, mkApplyChangesAll, mkCollapseNode, mkExpandNode, mkSelectAll, mkNotRegister,
    mkCloseFinder, mkNewSearch };

    public struct ProgressValueParams
    {
        /// <summary>
        /// Marshalled as an inline 60-character buffer, so longer text is truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Text;
        public int MaxValue;
        public int Position;
    }

    public delegate void ProgressMethod(ProgressValueArgs e);

    public delegate void SetProgressValue(int pValue, int maxValue);

    public enum ProgressCommand
    {
        cmdNone = 0,
        cmdParamChanged,
        cmdTerminateThread
    }
}
