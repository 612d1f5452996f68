using AddinExpress.XL;
using Microsoft.Win32;
using AddinExpress.AddIns.XLDupRemover.Actions;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using AddinExpress.AddIns.Common;
using AddinExpress;
namespace AddinExpress.AddIns.XLDupRemover.Actions {
}
