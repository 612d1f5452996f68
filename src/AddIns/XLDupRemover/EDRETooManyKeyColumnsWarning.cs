/*
 * A warning type that only passes its message on to the base warning type.
 */
namespace AddinExpress.AddIns.XLDupRemover
{
	internal class EDRETooManyKeyColumnsWarning: AddinExpress.Addins.Common.XL.EAdxExcelAddinWarning
	{
		public EDRETooManyKeyColumnsWarning(string message)
			: base(message)
		{
		}
	}
}
