/*
 * Declares part of a DevExpress wizard form: a private value type that pairs an Excel Range with
 * its address text, and an empty static constructor.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using SDH = AddinExpress.Addins.Common.Windows.adxThemeResources.SpecialDialogsHeader;
using AddinExpress.Addins.Common.XL;
using XL = Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.Templates;
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLDupRemover.Forms
{
    internal partial class xdrWizard : XtraForm
    {
        /// <summary>
        /// As a struct, copying it copies the Range reference and the address string, not the cells
        /// themselves.
        /// </summary>
        struct RangeRec
        {
            public Range Range { get; set; }
            public string RangeAddress { get; set; }
        }
        static xdrWizard() { }
    }
}
