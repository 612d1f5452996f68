using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace AddinExpress.AddIns.ValuesConverter
{
	public partial class OptionsForm : DevExpress.XtraEditors.XtraForm
	{
		#region Constructor

		public OptionsForm()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Columns are addressed by index in designer order: 0 Name, 1 Precision, 2 Visible. With
		/// categories, each class gets a root node and its units hang under it. Without categories,
		/// node stays null, so every unit becomes a root node.
		/// </summary>
		public OptionsForm(DimensionClasses ADimCls, bool UseCategories)
		{
			InitializeComponent();
			DimensionClss = ADimCls;
			DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
			foreach (DimensionClass dClass in DimensionClss)
			{
                if (UseCategories)
                {
                    node = trOptions.AppendNode(null, -1);
                    node.Tag = dClass;
                    node.SetValue(0, dClass._Caption);
                    node.SetValue(2, dClass.DimXml.Visible);
                }
                else
                {
                    trOptions.OptionsView.ShowRoot = false;
                    trOptions.OptionsView.EnableAppearanceEvenRow = true;
                }
				foreach (DimensionUnits dUnit in dClass.DimXml.Collection)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode innerNode = trOptions.AppendNode(null, node);
					innerNode.Tag = dUnit;
					innerNode.SetValue(0, dUnit._Type);
					innerNode.SetValue(1, dUnit._Precision);
					innerNode.SetValue(2, dUnit.Visible);
				}
			}
			trOptions.ExpandAll();
			colName.SortOrder = SortOrder.Ascending;
		}

		#region SubDesigner functions
		private DimensionClasses DimensionClss;

		private void dialogTemplate1_AdxCancelClick(object sender, System.EventArgs e)
		{
			Close();
		}

		private void dialogTemplate1_AdxOkClick(object sender, System.EventArgs e)
		{
            // Edits already went into the model objects as they were made. This writes every class
            // back, edited or not.
            foreach (DimensionClass dClass in DimensionClss)
				dClass.DimXml.SaveCollection();
			Close();
		}

		private void repositoryItemCheckEdit1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Commits the in-place editor first. Without this, GetValue(2) still returns the state
			// from before the click.
			trOptions.PostEditor();
			DevExpress.XtraTreeList.Nodes.TreeListNode node = trOptions.FocusedNode;
			if (node != null)
			{
				bool value = Convert.ToBoolean(node.GetValue(2));
				// Category nodes are told apart by having children. Checking one sets every unit
				// under it to the same state.
				if (node.HasChildren)
				{
					(node.Tag as DimensionClass).DimXml.Visible = value;
					foreach (DevExpress.XtraTreeList.Nodes.TreeListNode dUnit in node.Nodes)
					{
						dUnit.SetValue(2, value);
						(dUnit.Tag as DimensionUnits).Visible = value;
					}
				} 
				else
					(node.Tag as DimensionUnits).Visible = value;
			}
		}

		private void repositoryItemSpinEdit1_ValueChanged(object sender, System.EventArgs e)
		{
			trOptions.PostEditor();
			DevExpress.XtraTreeList.Nodes.TreeListNode node = trOptions.FocusedNode;
			if (node != null)
			{
				short value = Convert.ToInt16(node.GetValue(1));
				// Precision is stored only for unit nodes. The spin editor caps it at 10.
				if (!node.HasChildren)
					(node.Tag as DimensionUnits)._Precision = value;
			}
		}
		#endregion

		private void btnCheckAll_Click(object sender, EventArgs e)
		{
			CheckTreeOperation op = new CheckTreeOperation(true);
			trOptions.NodesIterator.DoOperation(op);
		}

		private void btnUncheckAll_Click(object sender, EventArgs e)
		{
			CheckTreeOperation op = new CheckTreeOperation(false);
			trOptions.NodesIterator.DoOperation(op);
		}

		private void trOptions_MouseClick(object sender, MouseEventArgs e)
		{
			trOptions.Focus();
		}
	}

	public class CheckTreeOperation : TreeListOperation
	{
		private bool CheckState;
		public CheckTreeOperation(bool checkState)
		{
			CheckState = checkState;
		}

		/// <summary>
		/// Runs for every node. Tag decides whether a unit or a whole class gets the new Visible
		/// flag.
		/// </summary>
		public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			node.SetValue(2, CheckState);
			DimensionUnits unit = node.Tag as DimensionUnits;
			if (unit != null)
				unit.Visible = CheckState;
			else if (node.Tag is DimensionClass)
				(node.Tag as DimensionClass).DimXml.Visible = CheckState;
		}
	}
}
