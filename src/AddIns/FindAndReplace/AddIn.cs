using Microsoft.Win32;
using AddinExpress.XL;
using AddinExpress.MSO;
using AddinExpress.AddIns.FindAndReplace;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Common;
using Microsoft.Office.Interop;
namespace AddinExpress.AddIns.FindAndReplace
{
}
