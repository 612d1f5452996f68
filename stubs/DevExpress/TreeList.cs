// Stands in for DevExpress.XtraTreeList (+ .ViewInfo, .Handler, .Data, .Painter, .Menu, .Registrator, .StyleFormatConditions): a WinForms tree with columns, check boxes, selection and in-place editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, Column, ColumnEdge, RowIndicator, Row, Check, Indent, HScrollBar, VScrollBar }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum TreeListState { Regular, Editing, NodePressed, NodeDragging, ColumnDragging, ColumnSizing }
    public enum TreeLineStyle { None, Percent50, Solid, Dark, Light, Wide, Large }

    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowPreview { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ImmediateEditor { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoMoveRowFocus { get; set; }
        public bool EnableFiltering { get; set; }
        public bool DragNodes { get; set; }
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
    }
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    /// <summary>The selected nodes.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>, IEnumerable
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        readonly TreeList treeList;
        internal TreeListMultiSelection(TreeList treeList) { this.treeList = treeList; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public bool Contains(TreeListNode node) { return list.Contains(node); }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        public void Add(TreeListNode node) { if (node != null && !list.Contains(node)) { list.Add(node); treeList.OnSelectionChanged(); } }
        public void Add(IEnumerable nodes) { bool any = false; foreach (TreeListNode n in nodes) if (n != null && !list.Contains(n)) { list.Add(n); any = true; } if (any) treeList.OnSelectionChanged(); }
        public void Remove(TreeListNode node) { if (list.Remove(node)) treeList.OnSelectionChanged(); }
        public void Clear() { if (list.Count > 0) { list.Clear(); treeList.OnSelectionChanged(); } }
        public void Set(TreeListNode node) { list.Clear(); if (node != null) list.Add(node); treeList.OnSelectionChanged(); }
        public void SelectAll() { list.Clear(); list.AddRange(treeList.VisibleNodes()); treeList.OnSelectionChanged(); }
        internal void Forget(TreeListNode node) { list.Remove(node); }
        public IEnumerator<TreeListNode> GetEnumerator() { return ((IEnumerable<TreeListNode>)list.ToArray()).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public Point MousePoint { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }
    public class CellInfo
    {
        public CellInfo(Rectangle bounds) { Bounds = bounds; }
        public Rectangle Bounds { get; private set; }
    }
    public class TreeListHitTest : TreeListHitInfo
    {
        /// <summary>The cell under the point (its bounds), or null.</summary>
        public CellInfo CellInfo { get { return HitInfoType == HitInfoType.Cell ? new CellInfo(Bounds) : null; } }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; CanCheck = true; }
        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; }
        public bool CanExpand { get; set; }
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; }
        public bool CanCollapse { get; set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; CanFocus = true; }
        public TreeListNode OldNode { get; private set; }
        public bool CanFocus { get; set; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn oldColumn, TreeListColumn column) { OldColumn = oldColumn; Column = column; }
        public TreeListColumn OldColumn { get; private set; }
        public TreeListColumn Column { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string text, object value, bool focused, DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo)
            : base(cache, bounds, appearance) { Node = node; Column = column; CellText = text; CellValue = value; Focused = focused; EditViewInfo = viewInfo; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public string CellText { get; set; }
        public object CellValue { get; private set; }
        public bool Focused { get; private set; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo EditViewInfo { get; private set; }
    }
    public delegate void CustomDrawNodeIndentEventHandler(object sender, CustomDrawNodeIndentEventArgs e);
    public class CustomDrawNodeIndentEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeIndentEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node) : base(cache, bounds, appearance) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node, RepositoryItem item) : base(node) { Column = column; RepositoryItem = item; }
        public TreeListColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);
    public class FilterNodeEventArgs : NodeEventArgs
    {
        public FilterNodeEventArgs(TreeListNode node) : base(node) { }
        public bool Handled { get; set; }
    }
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);
    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, Point point, DragEventArgs dragArgs) : base(node) { PtClient = point; DragArgs = dragArgs; ImageIndex = -1; }
        public Point PtClient { get; private set; }
        public DragEventArgs DragArgs { get; private set; }
        public int ImageIndex { get; set; }
    }
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node, int index) : base(node) { NodeImageIndex = index; }
        public int NodeImageIndex { get; set; }
    }

    /// <summary>
    /// A tree with columns: rows are the visible nodes; the first shown column holds the indent, expand button,
    /// check box and state image. Clicks focus, select, check, expand and open in-place editors.
    /// </summary>
    public class TreeList : DevExpress.XtraEditors.Container.EditorContainer, ISupportInitialize
    {
        int nextId, updateCount, topRow;
        List<TreeListNode> rows;
        TreeListNode focusedNode;
        TreeListColumn focusedColumn;
        BaseEdit activeEditor;
        TreeListNode editNode; TreeListColumn editColumn;
        DevExpress.XtraEditors.Controls.BorderStyles borderStyle;
        readonly VScrollBar vScroll;
        TreeListNode shiftAnchor;

        public TreeList() : this(null) { }
        public TreeList(object ignore)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Nodes = new TreeListNodes(this);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            NodesIterator = new TreeListNodesIterator(this);
            Painter = new Painter.TreeListPainter(this);
            Handler = new Handler.TreeListHandler(this);
            vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false, SmallChange = 1 };
            vScroll.Scroll += (s, e) => { CloseEditor(); topRow = vScroll.Value; Invalidate(); };
            Controls.Add(vScroll);
            Size = new Size(200, 150);
        }

        public TreeListNodes Nodes { get; private set; }
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListMultiSelection Selection { get; private set; }
        public TreeListNodesIterator NodesIterator { get; private set; }
        public Painter.TreeListPainter Painter { get; private set; }
        public Handler.TreeListHandler Handler { get; private set; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public TreeLineStyle TreeLineStyle { get; set; }
        public int TreeLevelWidth { get; set; } = 18;
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public TreeListState State { get { return activeEditor != null ? TreeListState.Editing : TreeListState.Regular; } }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterFocusNode;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterCollapse;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeIndentEventHandler CustomDrawNodeIndent;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event FilterNodeEventHandler FilterNode;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public event GetStateImageEventHandler GetStateImage;
        public event EventHandler SelectionChanged;

        // ---- nodes ----
        internal TreeListNode CreateNodeFor(TreeListNodes owner) { return new TreeListNode(nextId++, owner); }
        /// <summary>Adds a node with the given values (object[] in column order) under parent (null: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var owner = parentNode == null ? Nodes : parentNode.Nodes;
            var n = CreateNodeFor(owner);
            n.Tag = tag;
            owner.AddNode(n);
            n.SetValues(nodeData as object[]);
            OnNodeAdded(n);
            return n;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId)); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag) { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId), tag); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            var n = AppendNode(nodeData, parentNode);
            n.ImageIndex = imageIndex; n.SelectImageIndex = selectImageIndex; n.StateImageIndex = stateImageIndex;
            return n;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
        { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId), imageIndex, selectImageIndex, stateImageIndex); }
        internal void OnNodeAdded(TreeListNode node) { OnStructureChanged(); }
        internal void OnNodeRemoved(TreeListNode node, TreeListNode heir = null)
        {
            ForEach(node, n =>
            {
                Selection.Forget(n);
                if (n == editNode) HideEditor();
            });
            if (focusedNode != null && (focusedNode == node || focusedNode.HasAsParent(node) || focusedNode.TreeList == null || !Contains(focusedNode))) { var old = focusedNode; focusedNode = null; if (heir != null) SetFocusedNode(heir); else RaiseFocusChanged(old); }
            OnStructureChanged();
        }
        bool Contains(TreeListNode n) { for (; n != null; n = n.ParentNode) if (n.ParentNode == null) return Nodes.Contains(n); return false; }
        static void ForEach(TreeListNode node, Action<TreeListNode> action) { action(node); foreach (TreeListNode c in node.Nodes) ForEach(c, action); }
        public void DeleteNode(TreeListNode node) { node?.Owner?.Remove(node); }
        public void DeleteSelectedNodes() { foreach (var n in Selection) DeleteNode(n); }
        public void ClearNodes() { HideEditor(); Selection.Clear(); Nodes.Clear(); topRow = 0; }
        public TreeListNode FindNodeByID(int id) { TreeListNode found = null; Walk(Nodes, n => { if (n.Id == id) found = n; return found == null; }); return found; }
        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            var col = Columns[fieldName];
            if (col == null) return null;
            TreeListNode found = null;
            Walk(Nodes, n => { if (Equals(n.GetValue(col), cellValue)) found = n; return found == null; });
            return found;
        }
        static bool Walk(TreeListNodes nodes, Func<TreeListNode, bool> f)
        {
            foreach (TreeListNode n in nodes) { if (!f(n) || !Walk(n.Nodes, f)) return false; }
            return true;
        }
        public int GetNodeIndex(TreeListNode node) { return node?.Owner == null ? -1 : node.Owner.IndexOf(node); }
        public TreeListNode MoveNode(TreeListNode node, TreeListNode destinationNode) { node.Owner?.Remove(node); (destinationNode == null ? Nodes : destinationNode.Nodes).InsertNode(int.MaxValue, node); return node; }
        public void ExpandAll() { BeginUpdate(); try { foreach (TreeListNode n in Nodes) n.ExpandAll(); } finally { EndUpdate(); } }
        public void CollapseAll() { BeginUpdate(); try { foreach (TreeListNode n in Nodes) n.CollapseAll(); } finally { EndUpdate(); } }
        public void CheckAll() { foreach (TreeListNode n in Nodes) n.CheckAll(); }
        public void UncheckAll() { foreach (TreeListNode n in Nodes) n.UncheckAll(); }
        public void FilterNodes()
        {
            Walk(Nodes, n => { var e = new FilterNodeEventArgs(n); FilterNode?.Invoke(this, e); if (!e.Handled) n.Visible = true; return true; });
            OnStructureChanged();
        }
        /// <summary>
        /// The whole control is repainted here, not just the given cell as in DevExpress.
        /// </summary>
        public void InvalidateCell(TreeListNode node, TreeListColumn column) { Invalidate(); }

        // ---- update ----
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) OnStructureChanged(); }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); }
        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
        /// <summary>-1 tells the tree to count its rows again.</summary>
        protected int RowCount { get { return Rows.Count; } set { rows = null; } }
        /// <summary>Rows are counted again; a hidden focused node hands the focus to its shown parent; a tree with rows and no focused node focuses its first row.</summary>
        internal void OnStructureChanged()
        {
            rows = null;
            if (updateCount > 0) return;
            if (focusedNode != null && !focusedNode.IsVisible)
            {
                var p = focusedNode.ParentNode;
                while (p != null && !p.IsVisible) p = p.ParentNode;
                if (p != null) SetFocusedNode(p); else { var old = focusedNode; focusedNode = null; RaiseFocusChanged(old); }
            }
            if (focusedNode == null && Rows.Count > 0) SetFocusedNode(Rows[0]);
            UpdateScroll(); Invalidate();
        }
        internal void OnColumnsChanged() { if (updateCount == 0) Invalidate(); }
        internal void ForgetColumn(TreeListColumn c) { if (focusedColumn == c) focusedColumn = null; foreach (TreeListNode n in Nodes) n.ForgetColumn(c); }
        internal void OnSelectionChanged() { Invalidate(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        internal bool RaiseBeforeExpand(TreeListNode node, bool expand)
        {
            if (expand) { var e = new BeforeExpandEventArgs(node); BeforeExpand?.Invoke(this, e); return e.CanExpand; }
            var c = new BeforeCollapseEventArgs(node); BeforeCollapse?.Invoke(this, c); return c.CanCollapse;
        }
        internal void OnExpandedChanged(TreeListNode node)
        {
            OnStructureChanged();
            if (node.Expanded) AfterExpand?.Invoke(this, new NodeEventArgs(node)); else AfterCollapse?.Invoke(this, new NodeEventArgs(node));
        }

        // ---- rows ----
        List<TreeListNode> Rows
        {
            get
            {
                if (rows == null) { rows = new List<TreeListNode>(); AddRows(Nodes, rows); }
                return rows;
            }
        }
        static void AddRows(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode n in nodes) { if (!n.Visible) continue; list.Add(n); if (n.Expanded) AddRows(n.Nodes, list); }
        }
        internal IEnumerable<TreeListNode> VisibleNodes() { return Rows.ToArray(); }
        internal TreeListNode NextVisible(TreeListNode node, int step) { int i = Rows.IndexOf(node) + step; return i >= 0 && i < Rows.Count ? Rows[i] : null; }
        public TreeListNode GetNodeByVisibleIndex(int index) { return index >= 0 && index < Rows.Count ? Rows[index] : null; }
        public int TopVisibleNodeIndex { get { return topRow; } set { topRow = Math.Max(0, Math.Min(value, Math.Max(0, Rows.Count - VisibleRowCount))); UpdateScroll(); Invalidate(); } }

        // ---- geometry ----
        int RowH { get { return RowHeight > 0 ? RowHeight : Math.Max(18, Font.Height + 4); } }
        int HeaderH { get { return OptionsView.ShowColumns ? (ColumnPanelRowHeight > 0 ? ColumnPanelRowHeight : RowH + 2) : 0; } }
        int IndicatorW { get { return OptionsView.ShowIndicator ? 12 : 0; } }
        int VisibleRowCount { get { return Math.Max(1, (ClientSize.Height - HeaderH) / RowH); } }
        int DataWidth { get { return ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0) - IndicatorW; } }
        public List<TreeListColumn> VisibleColumns
        {
            get
            {
                var list = new List<TreeListColumn>();
                foreach (TreeListColumn c in Columns) if (c.Visible) list.Add(c);
                list.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : a.AbsoluteIndex.CompareTo(b.AbsoluteIndex));
                return list;
            }
        }
        /// <summary>The shown width: with AutoWidth the columns share the width of the control, fixed-width ones keep theirs.</summary>
        internal int ColumnWidth(TreeListColumn column)
        {
            if (!OptionsView.AutoWidth) return column.Width;
            var cols = VisibleColumns;
            int fixedW = 0, flexW = 0;
            foreach (var c in cols) if (c.OptionsColumn.FixedWidth) fixedW += c.Width; else flexW += c.Width;
            if (column.OptionsColumn.FixedWidth || flexW == 0) return column.Width;
            int room = Math.Max(cols.Count * 10, DataWidth - fixedW);
            return Math.Max(10, column.Width * room / flexW);
        }
        Rectangle ColumnBounds(TreeListColumn column)
        {
            int x = IndicatorW;
            foreach (var c in VisibleColumns) { int w = ColumnWidth(c); if (c == column) return new Rectangle(x, 0, w, 0); x += w; }
            return Rectangle.Empty;
        }
        int RowTop(int rowIndex) { return HeaderH + (rowIndex - topRow) * RowH; }
        int IndentOf(TreeListNode node) { return (node.Level + (OptionsView.ShowRoot ? 1 : 0)) * TreeLevelWidth; }
        Rectangle ButtonBounds(TreeListNode node, int top) { int x = IndicatorW + IndentOf(node) - TreeLevelWidth; return new Rectangle(x + (TreeLevelWidth - 9) / 2, top + (RowH - 9) / 2, 9, 9); }
        Rectangle CheckBounds(TreeListNode node, int top) { return OptionsView.ShowCheckBoxes ? new Rectangle(IndicatorW + IndentOf(node) + 2, top + (RowH - 13) / 2, 13, 13) : Rectangle.Empty; }
        Rectangle StateImageBounds(TreeListNode node, int top)
        {
            if (!(StateImageList is ImageList il) || StateImageIndexOf(node) < 0) return Rectangle.Empty;
            int x = IndicatorW + IndentOf(node) + (OptionsView.ShowCheckBoxes ? 17 : 0);
            return new Rectangle(x, top + (RowH - il.ImageSize.Height) / 2, il.ImageSize.Width, il.ImageSize.Height);
        }
        int StateImageIndexOf(TreeListNode node)
        {
            if (GetStateImage == null) return node.StateImageIndex;
            var e = new GetStateImageEventArgs(node, node.StateImageIndex); GetStateImage(this, e); return e.NodeImageIndex;
        }
        int TextLeft(TreeListNode node, int top)
        {
            int x = IndicatorW + IndentOf(node) + (OptionsView.ShowCheckBoxes ? 17 : 0);
            var s = StateImageBounds(node, top);
            if (!s.IsEmpty) x = s.Right + 2;
            if (SelectImageList is ImageList si && node.ImageIndex >= 0) x += si.ImageSize.Width + 2;
            return x;
        }
        Rectangle CellBounds(TreeListNode node, TreeListColumn column, int rowIndex)
        {
            var cb = ColumnBounds(column);
            int top = RowTop(rowIndex);
            var r = new Rectangle(cb.X, top, cb.Width, RowH);
            var cols = VisibleColumns;
            if (cols.Count > 0 && cols[0] == column) { int l = TextLeft(node, top); r = new Rectangle(l, top, Math.Max(4, cb.Right - l), RowH); }
            return r;
        }

        /// <summary>What is at a point of the control.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var hi = new TreeListHitInfo { MousePoint = pt, HitInfoType = HitInfoType.None };
            Fill(hi, pt);
            return hi;
        }
        internal void Fill(TreeListHitInfo hi, Point pt)
        {
            hi.MousePoint = pt;
            if (vScroll.Visible && pt.X >= vScroll.Left) { hi.HitInfoType = HitInfoType.VScrollBar; return; }
            if (pt.Y < HeaderH)
            {
                foreach (var c in VisibleColumns) { var b = ColumnBounds(c); if (pt.X >= b.Left && pt.X < b.Right) { hi.Column = c; hi.HitInfoType = HitInfoType.Column; return; } }
                hi.HitInfoType = HitInfoType.Empty; return;
            }
            int row = topRow + (pt.Y - HeaderH) / RowH;
            if (row < 0 || row >= Rows.Count) { hi.HitInfoType = HitInfoType.Empty; return; }
            var node = Rows[row]; int top = RowTop(row);
            hi.Node = node;
            if (pt.X < IndicatorW) { hi.HitInfoType = HitInfoType.RowIndicator; return; }
            foreach (var c in VisibleColumns) { var b = ColumnBounds(c); if (pt.X >= b.Left && pt.X < b.Right) hi.Column = c; }
            if (node.HasChildren && OptionsView.ShowButtons && Inflate(ButtonBounds(node, top), 3).Contains(pt) && (node.Level > 0 || OptionsView.ShowRoot)) { hi.HitInfoType = HitInfoType.Button; return; }
            if (OptionsView.ShowCheckBoxes && Inflate(CheckBounds(node, top), 1).Contains(pt)) { hi.HitInfoType = HitInfoType.Check; return; }
            if (StateImageBounds(node, top).Contains(pt)) { hi.HitInfoType = HitInfoType.StateImage; return; }
            if (hi.Column != null && pt.X >= TextLeft(node, top)) { hi.HitInfoType = HitInfoType.Cell; hi.Bounds = CellBounds(node, hi.Column, row); return; }
            hi.HitInfoType = pt.X < IndicatorW + IndentOf(node) ? HitInfoType.Indent : HitInfoType.Row;
        }
        static Rectangle Inflate(Rectangle r, int d) { r.Inflate(d, d); return r; }

        // ---- focus and selection ----
        public TreeListNode FocusedNode { get { return focusedNode; } set { SetFocusedNode(value); } }
        public void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode) return;
            var before = new BeforeFocusNodeEventArgs(focusedNode, node);
            BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus) return;
            CloseEditor();
            var old = focusedNode;
            focusedNode = node;
            if (node != null)
            {
                if (OptionsSelection.MultiSelect) Selection.Add(node); else Selection.Set(node);
                MakeNodeVisible(node);
            }
            RaiseFocusChanged(old);
        }
        void RaiseFocusChanged(TreeListNode old)
        {
            Invalidate();
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, focusedNode));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(focusedNode));
        }
        public TreeListColumn FocusedColumn
        {
            get { return focusedColumn ?? (VisibleColumns.Count > 0 ? VisibleColumns[0] : null); }
            set { if (value == focusedColumn) return; CloseEditor(); var old = focusedColumn; focusedColumn = value; Invalidate(); FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(old, value)); }
        }
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node == null) return;
            bool changed = false;
            for (var p = node.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) { p.SetExpandedSilently(true); changed = true; }
            if (changed) rows = null;
            int i = Rows.IndexOf(node);
            if (i < 0) return;
            if (i < topRow) topRow = i; else if (i >= topRow + VisibleRowCount) topRow = i - VisibleRowCount + 1;
            UpdateScroll();
            Invalidate();
        }
        public void SelectAll() { if (OptionsSelection.MultiSelect) Selection.SelectAll(); }
        public void MoveFirst() { FocusedNode = GetNodeByVisibleIndex(0); }
        public void MoveLast() { FocusedNode = GetNodeByVisibleIndex(Rows.Count - 1); }
        public void MoveNext() { var n = focusedNode == null ? GetNodeByVisibleIndex(0) : NextVisible(focusedNode, 1); if (n != null) FocusedNode = n; }
        public void MovePrev() { var n = focusedNode == null ? null : NextVisible(focusedNode, -1); if (n != null) FocusedNode = n; }

        // ---- checking ----
        /// <summary>Checks or unchecks a node as a click on its check box does: BeforeCheckNode may refuse, AfterCheckNode follows.</summary>
        public void SetNodeCheckState(TreeListNode node, CheckState state) { SetNodeCheckState(node, state, false); }
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            node.CheckState = state;
            if (recursive) foreach (TreeListNode c in node.Nodes) SetNodeCheckState(c, state, true);
        }
        void ToggleCheck(TreeListNode node)
        {
            var prev = node.CheckState;
            var e = new CheckNodeEventArgs(node, prev, prev == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            BeforeCheckNode?.Invoke(this, e);
            if (!e.CanCheck) return;
            node.CheckState = e.State;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
            Invalidate();
        }

        // ---- editing ----
        public BaseEdit ActiveEditor { get { return activeEditor; } }
        public object EditingValue { get { return activeEditor?.EditValue; } set { if (activeEditor != null) activeEditor.EditValue = value; } }
        public bool IsCellEditing { get { return activeEditor != null; } }
        bool CanEdit(TreeListColumn column) { return OptionsBehavior.Editable && column != null && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly; }
        RepositoryItem EditItem(TreeListNode node, TreeListColumn column)
        {
            var e = new GetCustomNodeCellEditEventArgs(column, node, column.ColumnEdit);
            CustomNodeCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }
        /// <summary>Opens the editor of the focused cell (a check cell toggles at once).</summary>
        public void ShowEditor()
        {
            var node = focusedNode; var column = FocusedColumn;
            if (activeEditor != null || node == null || !CanEdit(column)) return;
            var cancel = new CancelEventArgs();
            ShowingEditor?.Invoke(this, cancel);
            if (cancel.Cancel) return;
            var item = EditItem(node, column) ?? new RepositoryItemTextEdit();
            if (item.ReadOnly) return;
            if (item is RepositoryItemCheckEdit check) { ToggleCheckCell(node, column, check); return; }
            int row = Rows.IndexOf(node);
            if (row < 0) return;
            MakeNodeVisible(node);
            var editor = item.CreateEditor();
            editor.OpenWith(node.GetValue(column));
            editor.IsModified = false;
            editor.Bounds = CellBounds(node, column, Rows.IndexOf(node));
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += (s, e) => { if (activeEditor == s && OptionsBehavior.CloseEditorOnLostFocus) BeginInvokeSafe(CloseEditor); };
            activeEditor = editor; editNode = node; editColumn = column;
            Controls.Add(editor);
            editor.Focus();
            if (editor is TextEdit te) te.SelectAll();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        void BeginInvokeSafe(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }
        void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { e.Handled = true; CloseEditor(); Focus(); }
            else if (e.KeyCode == Keys.Escape) { e.Handled = true; CancelCurrentEdit(); Focus(); }
        }
        void ToggleCheckCell(TreeListNode node, TreeListColumn column, RepositoryItemCheckEdit item)
        {
            object cur = node.GetValue(column);
            bool isChecked = Equals(cur, item.ValueChecked) || (cur is bool b && b);
            object value = isChecked ? item.ValueUnchecked : item.ValueChecked;
            if (!SetCellValue(node, column, value)) return;
            item.RaiseCheckedChanged(this);
            item.RaiseEditValueChanged(this);
        }
        /// <summary>Writes a value from an editor into a cell: CellValueChanging, the value, CellValueChanged.</summary>
        bool SetCellValue(TreeListNode node, TreeListColumn column, object value)
        {
            if (Equals(node.GetValue(column), value)) return true;
            // CellValueChanging fires only when a value is written, just before it is stored.
            // DevExpress raises it while the user changes the value in the open editor.
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(column, node, value));
            node.SetValue(column, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, node, value));
            return true;
        }
        /// <summary>Writes the active editor's value into its cell.</summary>
        public void PostEditor()
        {
            if (activeEditor == null || editNode == null) return;
            var v = new BaseContainerValidateEditorEventArgs(activeEditor.EditValue);
            ValidatingEditor?.Invoke(this, v);
            // A value refused here is dropped, and CloseEditor still hides the editor. DevExpress
            // keeps the editor open and reports the invalid value.
            if (!v.Valid) return;
            SetCellValue(editNode, editColumn, v.Value);
        }
        public void CloseEditor() { if (activeEditor == null) return; PostEditor(); HideEditor(); }
        public void CancelCurrentEdit() { HideEditor(); }
        /// <summary>Closes the active editor without writing its value.</summary>
        public void HideEditor()
        {
            var ed = activeEditor;
            if (ed == null) return;
            activeEditor = null; editNode = null; editColumn = null;
            Controls.Remove(ed);
            ed.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        // ---- input ----
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode) { case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown: case Keys.Space: return true; }
            return base.IsInputKey(keyData);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused && activeEditor == null) Focus();
            base.OnMouseDown(e);
            var hi = CalcHitInfo(e.Location);
            if (hi.Node == null) return;
            if (e.Button == MouseButtons.Left) dragStart = e.Location;
            if (hi.HitInfoType == HitInfoType.Button) { hi.Node.Expanded = !hi.Node.Expanded; return; }
            if (hi.HitInfoType == HitInfoType.Check && e.Button == MouseButtons.Left) { ToggleCheck(hi.Node); return; }
            bool ctrl = (ModifierKeys & Keys.Control) != 0, shift = (ModifierKeys & Keys.Shift) != 0;
            bool wasFocusedCell = hi.Node == focusedNode && hi.Column == focusedColumn;
            if (OptionsSelection.MultiSelect && ctrl && e.Button == MouseButtons.Left)
            {
                if (Selection.Contains(hi.Node)) Selection.Remove(hi.Node); else Selection.Add(hi.Node);
                FocusWithoutSelecting(hi.Node);
            }
            else if (OptionsSelection.MultiSelect && shift && e.Button == MouseButtons.Left && (shiftAnchor ?? focusedNode) != null)
            {
                int a = Rows.IndexOf(shiftAnchor ?? focusedNode), b = Rows.IndexOf(hi.Node);
                var range = new List<TreeListNode>();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) if (i >= 0) range.Add(Rows[i]);
                FocusWithoutSelecting(hi.Node);
                Selection.Set(null); Selection.Add(range);
            }
            else if (e.Button == MouseButtons.Left || !Selection.Contains(hi.Node))
            {
                shiftAnchor = hi.Node;
                if (focusedNode == hi.Node) { if (Selection.Count != 1 || !Selection.Contains(hi.Node)) Selection.Set(hi.Node); }
                else { Selection.Set(null); SetFocusedNode(hi.Node); }
            }
            if (hi.Column != null && hi.Column.OptionsColumn.AllowFocus) FocusedColumn = hi.Column;
            if (e.Button == MouseButtons.Left && hi.HitInfoType == HitInfoType.Cell && focusedNode == hi.Node && (OptionsBehavior.ImmediateEditor || wasFocusedCell) && !ctrl && !shift)
                ShowEditor();
        }
        void FocusWithoutSelecting(TreeListNode node)
        {
            if (node == focusedNode) return;
            CloseEditor();
            var old = focusedNode; focusedNode = node; MakeNodeVisible(node); RaiseFocusChanged(old);
        }
        /// <summary>With OptionsBehavior.DragNodes, dragging a row drags its node (data: the TreeListNode).</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left || !OptionsBehavior.DragNodes || activeEditor != null || dragStart == null) return;
            var d = SystemInformation.DragSize;
            if (Math.Abs(e.X - dragStart.Value.X) < d.Width && Math.Abs(e.Y - dragStart.Value.Y) < d.Height) return;
            var node = CalcHitInfo(dragStart.Value).Node;
            dragStart = null;
            if (node != null) { AllowDrop = true; DoDragDrop(node, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll); }
        }
        Point? dragStart;
        protected override void OnMouseUp(MouseEventArgs e) { dragStart = null; base.OnMouseUp(e); }
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            var pt = PointToClient(new Point(e.X, e.Y));
            CalcNodeDragImageIndex?.Invoke(this, new CalcNodeDragImageIndexEventArgs(CalcHitInfo(pt).Node, pt, e));
        }
        /// <summary>After the DragDrop handlers, a node of this tree dropped with Move (not refused) becomes a child of the target node.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var node = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            if (node == null || node.TreeList != this || !OptionsBehavior.DragNodes || (e.Effect & DragDropEffects.Move) == 0) return;
            var target = CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node;
            if (target != node && (target == null || !target.HasAsParent(node))) MoveNode(node, target);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var hi = CalcHitInfo(e.Location);
            if (hi.Node != null && hi.HitInfoType == HitInfoType.Cell && OptionsBehavior.AllowExpandOnDblClick && hi.Node.HasChildren && !CanEdit(hi.Column)) hi.Node.Expanded = !hi.Node.Expanded;
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            TopVisibleNodeIndex = topRow - Math.Sign(e.Delta) * 3;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            var node = focusedNode;
            switch (e.KeyCode)
            {
                case Keys.Down: MoveNext(); SelectFocused(e); break;
                case Keys.Up: MovePrev(); SelectFocused(e); break;
                case Keys.Home: MoveFirst(); SelectFocused(e); break;
                case Keys.End: MoveLast(); SelectFocused(e); break;
                case Keys.PageDown: FocusedNode = GetNodeByVisibleIndex(Math.Min(Rows.Count - 1, Rows.IndexOf(node) + VisibleRowCount)); break;
                case Keys.PageUp: FocusedNode = GetNodeByVisibleIndex(Math.Max(0, Rows.IndexOf(node) - VisibleRowCount)); break;
                case Keys.Right: if (node != null && node.HasChildren && !node.Expanded) node.Expanded = true; else MoveColumn(1); break;
                case Keys.Left: if (node != null && node.HasChildren && node.Expanded) node.Expanded = false; else if (node?.ParentNode != null) FocusedNode = node.ParentNode; break;
                case Keys.Space: if (node != null && OptionsView.ShowCheckBoxes) ToggleCheck(node); break;
                case Keys.F2: case Keys.Enter: ShowEditor(); break;
                case Keys.A: if (e.Control) SelectAll(); break;
                default: return;
            }
            e.Handled = true;
        }
        void SelectFocused(KeyEventArgs e) { if (focusedNode != null && !e.Shift && !e.Control) Selection.Set(focusedNode); }
        void MoveColumn(int step)
        {
            var cols = VisibleColumns; int i = cols.IndexOf(FocusedColumn) + step;
            if (i >= 0 && i < cols.Count) FocusedColumn = cols[i];
        }

        // ---- scrolling ----
        void UpdateScroll()
        {
            int count = Rows.Count, visible = VisibleRowCount;
            if (topRow > Math.Max(0, count - visible)) topRow = Math.Max(0, count - visible);
            vScroll.Visible = count > visible;
            if (vScroll.Visible) { vScroll.Maximum = count - 1; vScroll.LargeChange = visible; vScroll.Value = Math.Min(topRow, vScroll.Maximum); }
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateScroll(); if (activeEditor != null) CloseEditor(); }

        // ---- painting ----
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var cache = new GraphicsCache(g);
            var cols = VisibleColumns;
            if (HeaderH > 0)
            {
                g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, HeaderH);
                foreach (var c in cols)
                {
                    var b = ColumnBounds(c); b.Height = HeaderH;
                    ControlPaint.DrawBorder3D(g, b, Border3DStyle.RaisedInner);
                    TextRenderer.DrawText(g, c.Caption, c.AppearanceHeader.Options.UseFont ? c.AppearanceHeader.Font : Font, Rectangle.Inflate(b, -3, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
            var list = Rows;
            int last = Math.Min(list.Count, topRow + VisibleRowCount + 1);
            for (int r = topRow; r < last; r++)
            {
                var node = list[r];
                int top = RowTop(r);
                bool focusedRow = node == focusedNode, selected = Selection.Contains(node);
                if (IndicatorW > 0) { g.FillRectangle(SystemBrushes.Control, 0, top, IndicatorW, RowH); if (focusedRow) g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(3, top + RowH / 2 - 4), new Point(3, top + RowH / 2 + 4), new Point(8, top + RowH / 2) }); }
                if (node.HasChildren && OptionsView.ShowButtons && (node.Level > 0 || OptionsView.ShowRoot))
                {
                    var bb = ButtonBounds(node, top);
                    g.FillRectangle(SystemBrushes.Window, bb); g.DrawRectangle(SystemPens.ControlDark, bb);
                    g.DrawLine(SystemPens.ControlText, bb.Left + 2, bb.Top + 4, bb.Right - 2, bb.Top + 4);
                    if (!node.Expanded) g.DrawLine(SystemPens.ControlText, bb.Left + 4, bb.Top + 2, bb.Left + 4, bb.Bottom - 2);
                }
                if (OptionsView.ShowCheckBoxes)
                    ControlPaint.DrawCheckBox(g, CheckBounds(node, top), node.CheckState == CheckState.Checked ? ButtonState.Checked | ButtonState.Flat : node.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive | ButtonState.Flat : ButtonState.Flat);
                var sb = StateImageBounds(node, top);
                if (!sb.IsEmpty) { var il = (ImageList)StateImageList; int si = StateImageIndexOf(node); if (si < il.Images.Count) g.DrawImage(il.Images[si], sb.Location); }
                if (SelectImageList is ImageList sil && node.ImageIndex >= 0)
                {
                    int ii = focusedRow && node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex;
                    if (ii < sil.Images.Count) g.DrawImage(sil.Images[ii], TextLeft(node, top) - sil.ImageSize.Width - 2, top + (RowH - sil.ImageSize.Height) / 2);
                }
                foreach (var c in cols)
                {
                    var cell = CellBounds(node, c, r);
                    bool focusedCell = focusedRow && c == FocusedColumn;
                    DrawCell(cache, node, c, cell, focusedRow, focusedCell, selected);
                }
            }
            if (borderStyle != DevExpress.XtraEditors.Controls.BorderStyles.NoBorder) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
        void DrawCell(GraphicsCache cache, TreeListNode node, TreeListColumn column, Rectangle bounds, bool focusedRow, bool focusedCell, bool selected)
        {
            var ap = new AppearanceObject();
            ap.Assign(Appearance.Row);
            if (!ap.Options.UseBackColor) ap.BackColor = BackColor;
            if (!ap.Options.UseForeColor) ap.ForeColor = SystemColors.WindowText;
            ap.Font = column.AppearanceCell.Options.UseFont ? column.AppearanceCell.Font : Font;
            if (column.AppearanceCell.Options.UseTextOptions) { ap.TextOptions.HAlignment = column.AppearanceCell.TextOptions.HAlignment; }
            AppearanceObject state = null;
            if (focusedCell && OptionsSelection.EnableAppearanceFocusedCell) state = Appearance.FocusedCell;
            else if (focusedRow && OptionsSelection.EnableAppearanceFocusedRow) state = Appearance.FocusedRow;
            else if (selected) state = Focused || ContainsFocus ? Appearance.SelectedRow : Appearance.HideSelectionRow;
            if (state != null)
            {
                ap.BackColor = state.Options.UseBackColor ? state.BackColor : SystemColors.Highlight;
                ap.ForeColor = state.Options.UseForeColor ? state.ForeColor : SystemColors.HighlightText;
            }
            NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(column, node, ap));
            object value = node.GetValue(column);
            var item = EditItem(node, column);
            DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo vi = item is RepositoryItemCheckEdit
                ? new DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo(item) : new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(item ?? new RepositoryItemTextEdit());
            vi.EditValue = value; vi.Bounds = bounds;
            string text = item != null ? item.GetDisplayText(value) : column.Format.GetDisplayText(value);
            var args = new CustomDrawNodeCellEventArgs(cache, bounds, ap, node, column, text, value, focusedCell, vi);
            CustomDrawNodeCell?.Invoke(this, args);
            if (!args.Handled) Painter.DefaultPaintHelper.DrawNodeCell(args);
        }
        /// <summary>Default drawing of a cell: background, then text or check box.</summary>
        internal void DrawCellDefault(CustomDrawNodeCellEventArgs e)
        {
            var g = e.Graphics;
            using (var b = new SolidBrush(e.Appearance.BackColor)) g.FillRectangle(b, e.Bounds);
            if (e.EditViewInfo is DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo cv)
            {
                var item = (RepositoryItemCheckEdit)cv.Item;
                bool on = Equals(e.CellValue, item.ValueChecked) || (e.CellValue is bool bv && bv);
                var r = new Rectangle(e.Bounds.X + (e.Bounds.Width - 13) / 2, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13);
                var st = (on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat;
                if (cv.CheckInfo.State == DevExpress.Utils.Drawing.ObjectState.Disabled) st |= ButtonState.Inactive;
                ControlPaint.DrawCheckBox(g, r, st);
                return;
            }
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (e.Appearance.TextOptions.HAlignment == HorzAlignment.Far) flags |= TextFormatFlags.Right;
            else if (e.Appearance.TextOptions.HAlignment == HorzAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            TextRenderer.DrawText(g, e.CellText ?? "", e.Appearance.Font, Rectangle.Inflate(e.Bounds, -2, 0), e.Appearance.ForeColor, flags);
        }
        protected override void Dispose(bool disposing) { if (disposing) HideEditor(); base.Dispose(disposing); }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
        public object Value { get; set; }
        public bool Valid { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Painter
{
    public class TreeListPaintHelper
    {
        readonly TreeList treeList;
        internal TreeListPaintHelper(TreeList treeList) { this.treeList = treeList; }
        public void DrawNodeCell(CustomDrawNodeCellEventArgs e) { treeList.DrawCellDefault(e); }
    }

    public class TreeListPainter
    {
        public TreeListPainter(TreeList treeList) { DefaultPaintHelper = new TreeListPaintHelper(treeList); NodeDragImages = new ImageList(); }
        public TreeListPaintHelper DefaultPaintHelper { get; private set; }
        public ImageList NodeDragImages { get; private set; }
    }
}

namespace DevExpress.XtraTreeList.Handler
{
    public class TreeListHandler
    {
        readonly TreeList treeList;
        public TreeListHandler(TreeList treeList) { this.treeList = treeList; }
        public TreeListHitTest GetHitTest(Point pt) { var h = new TreeListHitTest(); treeList.Fill(h, pt); return h; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

// Namespaces the add-ins import but take nothing from: a namespace is seen only through a type in it.
namespace DevExpress.XtraTreeList.Menu { internal static class NamespaceDoc { } }

namespace DevExpress.XtraTreeList.Registrator { internal static class NamespaceDoc { } }

namespace DevExpress.XtraTreeList.StyleFormatConditions { internal static class NamespaceDoc { } }
