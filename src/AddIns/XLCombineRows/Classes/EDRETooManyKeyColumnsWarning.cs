/*
 * Defines a warning exception that takes only a message, so its Control stays null.
 */
namespace AddinExpress.AddIns.XLCombineRows.Classes
{
  using Excel = Microsoft.Office.Interop.Excel;
  using AddinExpress.Addins.Common.XL;

  public class EDRETooManyKeyColumnsWarning : EAdxExcelAddinWarning {
    public EDRETooManyKeyColumnsWarning(string message) : base(message) {}
  }
}
