/*
 * Declares the progress-reporting types and two enums for conversion actions. The progress types
 * are a struct holding text, maximum and position, a callback taking two ints, and a command enum.
 */
namespace AddinExpress.AddIns.ValuesConverter
{
    using System;
    using System.Runtime.InteropServices;

    public struct ProgressValueParams
    {
        /// <summary>
        /// Marshalled as an inline 60-character buffer, so the text is truncated to fit when it is
        /// passed to unmanaged code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Text;
        public int MaxValue;
        public int Position;
    }

    public delegate void SetProgressValue(int pValue, int maxValue);

    public enum ProgressCommand
    {
        cmdNone = 0,
        cmdParamChanged,
        cmdTerminateThread
    }

    enum AdditionalConvertAction { AddShotUnitName, AddUnitName, AddCommentWithUnitName };
    enum AdditionalAction { Convert, ConvertAndRemoveLiterals, AddUnitName, ConvertToCommentWithUnitName };
}
