/*
 * Base for one cleaning step that DataManager.ProcessData applies to every cell; subclasses
 * implement Process and may report a count through CountProcessed, which is zero by default.
 */
using System;

using eXcel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.xlDataManager
{
	internal abstract class DataManagerOperation
	{
		#region Private variables
		private DataManager dataManager;
		#endregion

		#region Public properties
		public DataManager DataManager
		{
			get { return dataManager; }
		}
		#endregion

		#region Public methods
		internal abstract void Process(eXcel.Range Cell);
		#endregion

		#region Constructors
		internal DataManagerOperation(DataManager DataManager)
		{
			this.dataManager = DataManager;
		}
		#endregion

		#region Internal methods
		internal virtual int CountProcessed()
		{
			return 0;
		}
		#endregion
	}
}
