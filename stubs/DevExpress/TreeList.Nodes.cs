// Stands in for DevExpress.XtraTreeList.Nodes, .Nodes.Operations and .Columns: tree nodes with column values, node iteration, columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node: values per column, child nodes, check state and view state.</summary>
    public class TreeListNode
    {
        readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();
        bool expanded, visible = true;
        CheckState checkState;
        internal TreeListNodes owner;
        int imageIndex = -1, selectImageIndex = -1, stateImageIndex = -1;

        public TreeListNode(int id, TreeListNodes owner) { Id = id; this.owner = owner; Nodes = new TreeListNodes(owner?.TreeList, this); }
        public int Id { get; private set; }
        public TreeList TreeList { get { return owner?.TreeList; } }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNodes Owner { get { return owner; } }
        public TreeListNode ParentNode { get { return owner?.ParentNode; } }
        public int Level { get { int l = 0; for (var p = ParentNode; p != null; p = p.ParentNode) l++; return l; } }
        bool hasChildren;
        /// <summary>True when the node has children or was marked as having some (its expand button shows).</summary>
        public bool HasChildren { get { return Nodes.Count > 0 || hasChildren; } set { hasChildren = value; Changed(); } }
        public object Tag { get; set; }
        public object Data { get; set; }
        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public TreeListNode LastNode { get { return Nodes.LastNode; } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Changed(); } }
        public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; Changed(); } }
        public int StateImageIndex { get { return stateImageIndex; } set { stateImageIndex = value; Changed(); } }
        public bool Expanded
        {
            get { return expanded; }
            set { if (expanded == value) return; if (TreeList != null && !TreeList.RaiseBeforeExpand(this, value)) return; expanded = value; TreeList?.OnExpandedChanged(this); }
        }
        public bool Visible { get { return visible; } set { if (visible != value) { visible = value; TreeList?.OnStructureChanged(); } } }
        public CheckState CheckState { get { return checkState; } set { if (checkState != value) { checkState = value; Changed(); } } }
        public bool Checked { get { return checkState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public bool Selected
        {
            get { return TreeList != null && TreeList.Selection.Contains(this); }
            set { if (TreeList == null) return; if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }
        public bool Focused { get { return TreeList != null && TreeList.FocusedNode == this; } }
        public bool IsVisible { get { for (var p = ParentNode; p != null; p = p.ParentNode) if (!p.expanded || !p.visible) return false; return visible; } }
        public void ExpandAll() { Expanded = true; foreach (TreeListNode n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { foreach (TreeListNode n in Nodes) n.CollapseAll(); Expanded = false; }
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        public void Remove() { owner?.Remove(this); }
        public void CheckAll() { Checked = true; foreach (TreeListNode n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (TreeListNode n in Nodes) n.UncheckAll(); }

        internal void SetExpandedSilently(bool value) { expanded = value; }
        void Changed() { TreeList?.Invalidate(); }

        internal TreeListColumn ColumnOf(object columnID)
        {
            var tl = TreeList;
            if (columnID is TreeListColumn c) return c;
            if (tl == null) return null;
            if (columnID is int i) return i >= 0 && i < tl.Columns.Count ? tl.Columns[i] : null;
            if (columnID is string s) return tl.Columns[s];
            return null;
        }
        /// <summary>The value of a cell; the column is given as a TreeListColumn, its index or its field name.</summary>
        public object GetValue(object columnID)
        {
            var c = ColumnOf(columnID);
            object v;
            return c != null && values.TryGetValue(c, out v) ? v : null;
        }
        public void SetValue(object columnID, object value)
        {
            var c = ColumnOf(columnID);
            if (c == null) return;
            values[c] = value;
            Changed();
        }
        public object this[object columnID] { get { return GetValue(columnID); } set { SetValue(columnID, value); } }
        public string GetDisplayText(object columnID)
        {
            var c = ColumnOf(columnID);
            if (c == null) return "";
            var v = GetValue(c);
            return c.ColumnEdit != null ? c.ColumnEdit.GetDisplayText(v) : c.Format.GetDisplayText(v);
        }
        internal void SetValues(object[] data)
        {
            var tl = TreeList;
            if (tl == null || data == null) return;
            for (int i = 0; i < data.Length && i < tl.Columns.Count; i++) values[tl.Columns[i]] = data[i];
        }
        internal void ForgetColumn(TreeListColumn c) { values.Remove(c); foreach (TreeListNode n in Nodes) n.ForgetColumn(c); }
    }

    /// <summary>The child nodes of a node (or the root nodes of a tree).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        public TreeListNodes(TreeList treeList) : this(treeList, null) { }
        internal TreeListNodes(TreeList treeList, TreeListNode parent) { TreeList = treeList; ParentNode = parent; }
        public TreeList TreeList { get; internal set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }
        public TreeListNode LastNode { get { return list.Count > 0 ? list[list.Count - 1] : null; } }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        public bool Contains(TreeListNode node) { return list.Contains(node); }
        /// <summary>Adds a node with the given values (one per column).</summary>
        public TreeListNode Add(object[] nodeData)
        {
            var n = TreeList.CreateNodeFor(this);
            list.Add(n);
            n.SetValues(nodeData);
            TreeList.OnNodeAdded(n);
            return n;
        }
        internal void AddNode(TreeListNode n) { n.owner = this; list.Add(n); }
        internal void InsertNode(int index, TreeListNode n) { n.owner = this; list.Insert(Math.Max(0, Math.Min(index, list.Count)), n); TreeList?.OnStructureChanged(); }
        public void Remove(TreeListNode node)
        {
            // A removed focused node hands the focus to its next sibling, else its previous one, else its parent.
            int i = list.IndexOf(node);
            TreeListNode heir = i < 0 ? null : i + 1 < list.Count ? list[i + 1] : i > 0 ? list[i - 1] : ParentNode;
            if (!list.Remove(node)) return;
            TreeList?.OnNodeRemoved(node, heir);
        }
        public void RemoveAt(int index) { Remove(list[index]); }
        public void Clear()
        {
            var copy = list.ToArray();
            list.Clear();
            foreach (var n in copy) TreeList?.OnNodeRemoved(n);
        }
        internal void Sort(Comparison<TreeListNode> comparison) { list.Sort(comparison); }
        internal void SortBy(TreeListColumn c, int sign)
        {
            var sorted = list.OrderBy(n => n.GetValue(c), Comparer<object>.Create((a, b) => sign * Comparer.Default.Compare(a, b))).ToList();
            list.Clear();
            list.AddRange(sorted);
            foreach (var n in list) n.Nodes.SortBy(c, sign);
        }
        public IEnumerator<TreeListNode> GetEnumerator() { return ((IEnumerable<TreeListNode>)list.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Work done on each node visited by TreeList.NodesIterator.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node);
        public virtual bool CanContinueIteration(DevExpress.XtraTreeList.Nodes.TreeListNode node) { return true; }
        public virtual bool NeedsVisitChildren(DevExpress.XtraTreeList.Nodes.TreeListNode node) { return true; }
        public virtual bool NeedsFullIteration { get { return true; } }
        public virtual void FinalizeOperation() { }
    }

    public class TreeListOperationCollapseExpand : TreeListOperation
    {
        readonly bool expand;
        public TreeListOperationCollapseExpand(bool expand) { this.expand = expand; }
        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node) { if (node.HasChildren) node.Expanded = expand; }
    }

    public class TreeListOperationAccumulateNodes : TreeListOperation
    {
        public List<DevExpress.XtraTreeList.Nodes.TreeListNode> Nodes { get; } = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node) { Nodes.Add(node); }
    }

    /// <summary>Visits nodes depth first, parent before children.</summary>
    public class TreeListNodesIterator
    {
        readonly TreeList treeList;
        public TreeListNodesIterator(TreeList treeList) { this.treeList = treeList; }
        public void DoOperation(TreeListOperation operation) { DoOperation(operation, treeList.Nodes); }
        public void DoOperation(TreeListOperation operation, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            try { Visit(operation, nodes, true); }
            finally { operation.FinalizeOperation(); }
        }
        public void DoLocalOperation(TreeListOperation operation, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            try { Visit(operation, nodes, false); }
            finally { operation.FinalizeOperation(); }
        }
        static bool Visit(TreeListOperation op, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, bool deep)
        {
            foreach (var n in nodes)
            {
                if (!op.CanContinueIteration(n)) return false;
                op.Execute(n);
                if (deep && op.NeedsVisitChildren(n) && n.Nodes.Count > 0 && (op.NeedsFullIteration || n.Expanded) && !Visit(op, n.Nodes, true)) return false;
            }
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    /// <summary>A column: caption, field name, place and width, editor.</summary>
    public class TreeListColumn : Component
    {
        int visibleIndex = -1, width = 75;
        bool visible;
        string caption = "";
        public TreeListColumn() { OptionsColumn = new OptionsColumn(); AppearanceCell = new AppearanceObject(); AppearanceHeader = new AppearanceObject(); Format = new FormatInfo(); }
        public TreeList TreeList { get; internal set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; TreeList?.Invalidate(); } }
        public string FieldName { get; set; } = "";
        public string Name { get; set; } = "";
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        /// <summary>Place among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex { get { return visible ? visibleIndex : -1; } set { visibleIndex = value; visible = value >= 0; TreeList?.OnColumnsChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = TreeList == null ? 0 : TreeList.Columns.Count; TreeList?.OnColumnsChanged(); } }
        public int Width { get { return width; } set { width = Math.Max(1, value); TreeList?.OnColumnsChanged(); } }
        public int MinWidth { get; set; } = 20;
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        public FormatInfo Format { get; private set; }
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        SortOrder sortOrder;
        /// <summary>Setting an order sorts the nodes of every level by this column's values (ties keep their order).</summary>
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; if (value != SortOrder.None && TreeList != null) { TreeList.Nodes.SortBy(this, value == SortOrder.Descending ? -1 : 1); TreeList.OnStructureChanged(); } } }
        public bool AllowIncrementalSearch { get; set; } = true;
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public override string ToString() { return caption; }
    }

    public class TreeListColumnCollection : CollectionBase
    {
        readonly TreeList treeList;
        public TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        /// <summary>The column with this field name (or, failing that, this name).</summary>
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }
        public TreeListColumn ColumnByFieldName(string fieldName) { foreach (TreeListColumn c in List) if (c.FieldName == fieldName) return c; return null; }
        public TreeListColumn ColumnByName(string name) { foreach (TreeListColumn c in List) if (c.Name == name) return c; return null; }
        public TreeListColumn Add() { var c = new TreeListColumn(); List.Add(c); return c; }
        public int Add(TreeListColumn column) { return List.Add(column); }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) List.Add(c); }
        public TreeListColumn AddField(string fieldName) { var c = Add(); c.FieldName = fieldName; c.Caption = fieldName; return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public void Remove(TreeListColumn column) { List.Remove(column); }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
        public bool Contains(TreeListColumn column) { return List.Contains(column); }
        protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = treeList; treeList.OnColumnsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { treeList.ForgetColumn((TreeListColumn)value); ((TreeListColumn)value).TreeList = null; treeList.OnColumnsChanged(); }
        protected override void OnClearComplete() { treeList.OnColumnsChanged(); }
    }
}
