namespace AddinExpress.Addins.Common.XL
{
    /// <summary>
    /// Excel major version numbers, compared as int with ExcelVersion.
    /// </summary>
    public enum adxExcelVersion
    {
        adxExcelVersion2003 = 11,
        adxExcelVersion2007 = 12
    }
}
