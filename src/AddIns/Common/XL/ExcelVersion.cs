/*
 * Maps Excel releases to their major version numbers, with zero meaning unknown. Every alias on
 * the last two lines equals UNKNOWN, so each compares equal to it and to the others.
 */
namespace AddinExpress.Addins.Common.XL
{
    using System.Runtime.InteropServices;
    using Excel = Microsoft.Office.Interop.Excel;

    [ComVisible(false)]
    public enum ExcelVersion
    {
        UNKNOWN = 0,
        EXCEL_2000 = 9,
        EXCEL_2002 = 10,
        EXCEL_2003 = 11,
        EXCEL_2007 = 12,
        EXCEL_2010 = 14,
        // The add-ins name the unknown version each their own way.
        Undefined = UNKNOWN, Invalid = UNKNOWN, evNone = UNKNOWN, unknown = UNKNOWN,
        evUnknown = UNKNOWN, exUnknown = UNKNOWN, VERSION_OLDER = UNKNOWN
    }
}
