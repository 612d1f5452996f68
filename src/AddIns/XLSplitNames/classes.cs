/*
 * Defines bit flags for the parts of a name, so FirstName|LastName is 10. The token kinds reuse
 * those five values and add three further bits.
 */
namespace AddinExpress.AddIns.XLSplitNames
{
    using System;
    using System.Windows.Forms;

    [Flags]
    enum NamePartValues : int
    {
        None = 0,
        Prefix = 1,
        FirstName = 2,
        MiddleName = 4,
        LastName = 8,
        Suffix = 16
    }

    enum TokenValueType { Prefix = 1, FirstName = 2, MiddleName = 4, LastName = 8, Suffix = 16, Unprocessed = 32, CommaSeparator = 64, Ignored = 128 };
}
