/*
 * Finds the second-level tree-list node for one unit. The constructor splits a full unit name into
 * a unit name and a type. The DevExpress tree list then calls Execute on each node of its walk.
 * Once a match is stored in Node, CanContinueIteration returns false and the walk ends.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;

namespace AddinExpress.AddIns.ValuesConverter
{
    public class FindNodeOperation : TreeListOperation
    {
        private string aUnitType = String.Empty;
        private string aUnitName = String.Empty;
        private bool FindNext = true;
        public TreeListNode Node;
        public FindNodeOperation(String AFullUnitName)
            : base()
        {
            // Text before the start delimiter becomes the unit name, and text between the two
            // delimiters becomes the type. If the start delimiter is missing, IndexOf gives -1 and
            // the Substring call throws.
            int aPosition = AFullUnitName.IndexOf(Consts.classDelimiterStart);
            aUnitName = AFullUnitName.Substring(0, aPosition);
            int aTypeStart = aPosition + Consts.classDelimiterStart.Length;
            aUnitType = AFullUnitName.Substring(aTypeStart, AFullUnitName.IndexOf(Consts.classDelimiterEnd, aTypeStart) - aTypeStart);
        }

        public override bool CanContinueIteration(TreeListNode node)
        {
            return FindNext;
        }

        public override void Execute(TreeListNode node)
        {
            // Only level-1 nodes can match: the first column must equal the unit name and the
            // parent's first column must equal the type. Node stays null when nothing matches.
            if (node.Level == 1 && node.GetValue(0).ToString() == this.aUnitName && node.ParentNode.GetValue(0).ToString() == aUnitType)
            {
                this.Node = node;
                this.FindNext = false;
            }
        }
    }
}
