// Stand-in for the add-in framework's enums (AddinExpress.MSO), with every member spelling the callers use.
using System;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXOfficeHostApp { ohaExcel = 1, ohaWord = 2, ohaOutlook = 4, ohaPowerPoint = 8, ADXOHA_Excel = ohaExcel }

    public enum OfficeColorScheme { Unknown = 0, Blue = 1, Silver = 2, Black = 3 }

    [Flags]
    public enum ADXRibbons
    {
        ExcelWorkbook = 0x80000,
        msrExcelWorkbook = ExcelWorkbook, adxriExcelWorkbook = ExcelWorkbook, ribExcel = ExcelWorkbook,
        msoRibbonExcelWorkbook = ExcelWorkbook, adxrExcelWorkbook = ExcelWorkbook, adxrExcel = ExcelWorkbook,
        adxRibbonExcelWorkbook = ExcelWorkbook, adxrbWorkbook = ExcelWorkbook,
        adxrbCustomUI = 0x1000000,
    }

    public enum ADXRibbonXControlSize
    {
        RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1,
        ADXRibbonXControlSizeLarge = 1, RibbonXControlLarge = 1, RibbonXControlSizeLarge = 1, adxLarge = 1,
        adxRibbonXControlLarge = 1, adxRibbonXControlSizeLarge = 1, adxrcLarge = 1, adxrcxBig = 1, avLarge = 1, xcsLarge = 1,
    }

    public enum ADXMsoButtonStyle
    {
        adxMsoButtonAutomatic = 0, adxMsoButtonIcon = 1, adxMsoButtonCaption = 2, adxMsoButtonIconAndCaption = 3,
        msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonIconAndCaption = 3,
        ADXMsoButtonAutomatic = 0, ADXMsoButtonIcon = 1,
    }

    public enum ADXMsoButtonState
    {
        adxMsoButtonUp = 0, adxMsoButtonDown = -1,
        msoButtonUp = 0, msoButtonDown = -1, ADXMsoButtonStateUp = 0,
    }

    public enum ADXMsoBarPosition { adxMsoBarLeft = 0, adxMsoBarTop = 1, adxMsoBarRight = 2, adxMsoBarBottom = 3, adxMsoBarFloating = 4, adxMsoBarPopup = 5, msoBarPopup = 5 }

    public enum ADXMsoComboStyle { adxMsoComboNormal = 0, adxMsoComboLabel = 1 }

    public enum ADXLoadBehavior
    {
        lbDoNotLoad = 0, lbLoadAtStartup = 3, lbLoadOnDemand = 9, lbLoadFirstTime = 16,
        lbLoadConnectedFirstTime = 16, lbLoadAtNextStartupOnly = 16, lbConnectFirstTime = 16, adxBootAtFirst = 16,
        adxloLoadOnce = 16, ContinuousCheckingStayConnect_16 = 16, ADXLoadBehaviour_ShedLock = 16,
        alLoadWithHostApp_LoadAtStartup_NotAppl = 3,
    }

    public enum ADXOlExplorerItemTypes { olUnknownItem = 0 }

    public enum ADXOlInspectorItemTypes { olUnknown = 0 }
}

// The framework namespace AddinExpress.Core, imported by callers that take nothing from it.
namespace AddinExpress.Core { internal static class NamespaceDoc { } }
