/*
 * A tree model that runs alongside the grid's nodes. Each TreeListStore holds an optional
 * SearchItem, display text, a parent link and lazily created children, and is attached to a grid
 * node through the node's Tag. Change and apply notifications from a SearchItem travel upward as
 * Changed and Applied flags, and the count methods walk a store's subtree. BarItemAction and
 * BarItemActions define the command list, each with its shortcut and caption, that the grid's key
 * handler searches in order.
 */
namespace AddinExpress.FuzzyDuplicateFinder
{
	using System;
	using System.Collections;
	using DevExpress.XtraTreeList.Nodes;
	internal class TreeListStore
	{
		private SearchItem value;
		private ArrayList nodes;
		private TreeListNode treeObject;
		private TreeListStore parent;
		private string text = string.Empty;
		private bool changed;
		private bool applied;
		/// <summary>
		/// Scratch total shared by the three count methods; each call resets it before walking the
		/// subtree.
		/// </summary>
		private int count;

		internal TreeListStore(SearchItem AValue, string AText, TreeListStore AParent)
		{
			parent = AParent;
			this.text = AText;
			value = AValue;
			changed = false;
			if (value != null)
			{
				// The item's handlers are assigned rather than combined with +=.
				value.OnChanged = new EventHandler(this.DoItemChanged);
				value.OnApply = new EventHandler(this.DoItemApply);
			}
		}

		/// <summary>
		/// Empties the subtree and then unlinks this store from its parent's child list.
		/// </summary>
		internal void Dispose()
		{
			this.Clear();
			if (this.Parent != null)
				Parent.Nodes.Remove(this);
		}

		/// <summary>
		/// Counts all descendants, not the store itself. A store with two children, one of which
		/// has three children, returns 2 + 3 = 5.
		/// </summary>
		internal int Count()
		{
			count = 0;
			InternalCount(ref count);
			return count;
		}

		/// <summary>
		/// Counts nothing unless this store is changed. Every direct child is counted, but the walk
		/// descends only into changed children. A changed store with three children, one changed
		/// child having two children, returns 3 + 2 = 5.
		/// </summary>
		internal int CountChanged()
		{
			count = 0;
			InternalCountChanged(ref count);
			return count;
		}

		/// <summary>
		/// Same rule as CountChanged, using the Applied flag.
		/// </summary>
		internal int CountApplied()
		{
			count = 0;
			InternalCountApplied(ref count);
			return count;
		}

		internal TreeListStore Parent { get { return parent; } }
		internal string Text{ get { return text; } }

		internal bool Changed
		{
			get
			{
				return changed;
			}
			set
			{
				// Setting true marks every ancestor as changed. Setting false touches only this
				// store, because a parent may still have other changed children.
				changed = value;
				if (changed)
				{
					if (parent != null)
						parent.Changed = changed;
				}
			}
		}

		internal bool Applied
		{
			get
			{
				return applied;
			}
			set
			{
				applied = value;
				if (applied)
				{
					if (parent != null)
						parent.Applied = applied;
				}
			}
		}

		internal SearchItem Value{ get { return value; } }

		internal ArrayList Nodes
		{ 
			get 
			{
				if (nodes == null)
					nodes = new ArrayList();
				return nodes;
			}
		}

		internal TreeListNode TreeObject
		{ 
			get { return treeObject; } 
			set 
			{
				treeObject = value; 
				// Puts this store in the grid node's Tag; FuzzyFinderTreeList casts the Tag back
				// to TreeListStore.
				if (treeObject != null)
					treeObject.Tag = this;
			}
		}

		internal void DoItemChanged(object sender, EventArgs args)
		{
			// The flag is copied from the item, so it can also become false again.
			if (sender != null && sender is SearchItem)
				this.Changed = (sender as SearchItem).Changed;
		}

		internal void DoItemApply(object sender, EventArgs args)
		{
			if (sender != null && sender is SearchItem)
				this.Applied = (sender as SearchItem).IsApply;
		}

		private void InternalCount(ref int count)
		{
			if (nodes != null && nodes.Count > 0)
				foreach (TreeListStore obj in nodes)
				{
					count++;
					count += obj.Count();	
				}
		}

		private void InternalCountChanged(ref int count)
		{
			if (nodes != null && Changed && nodes.Count > 0)
				foreach (TreeListStore obj in nodes)
				{
					count++;

					if (obj.Changed)
						count += obj.CountChanged();
				}
		}

		private void InternalCountApplied(ref int count)
		{
			if (nodes != null && Applied && nodes.Count > 0)
				foreach (TreeListStore obj in nodes)
				{
					count++;
					if (obj.Applied)
						count += obj.CountApplied();
				}
		}

		internal TreeListStore Add(SearchItem AValue, string AText)
		{
			TreeListStore obj = new TreeListStore(AValue, AText, this);
			this.Nodes.Add(obj);
			return obj;
		}

		/// <summary>
		/// Adds one child per item, using the item's Value as its text. Unlike the single-item
		/// overload, it returns nothing.
		/// </summary>
		internal void Add(SearchItems AValues)
		{
			TreeListStore obj;
			foreach (SearchItem array in AValues)
			{
				obj = new TreeListStore(array, array.Value, this);
				this.Nodes.Add(obj);
			}
		}

		/// <summary>
		/// Clears every descendant first, then drops the list; the Nodes getter creates a new empty
		/// list on its next access.
		/// </summary>
		internal void Clear()
		{
			if (nodes != null)
			{
				foreach (TreeListStore obj in nodes)
					obj.Clear();
				while (nodes.Count > 0) nodes.RemoveAt(0);
				nodes = null;
			}
		}
	}

	/// <summary>
	/// A fixed command definition; its kind, shortcut and caption cannot change after construction.
	/// </summary>
	internal class BarItemAction
	{
		private BarItemKind kind;
		private System.Windows.Forms.Shortcut shortcut;
		private string text = string.Empty;
		internal BarItemAction(BarItemKind AKind, System.Windows.Forms.Shortcut AShortcut, string AText)
		{
			kind = AKind;
			shortcut = AShortcut;
			text = AText;
		}

		internal BarItemKind Kind { get { return kind; } }
		internal System.Windows.Forms.Shortcut Shortcut { get { return shortcut; } }
		internal string Text { get { return text; } }
	}

	/// <summary>
	/// Order matters here, because the grid's key handler runs only the first action whose shortcut
	/// matches. Actions with Shortcut.None have no key.
	/// </summary>
	internal class BarItemActions : ArrayList
	{
		internal BarItemAction acSetAsRightValue;
		internal BarItemAction acSetOriginalValue;
		internal BarItemAction acUndoChanges;
		internal BarItemAction acDeleteNode;
		internal BarItemAction acExportTo;
		internal BarItemAction acExportToWorkSheet;
		internal BarItemAction acExportToFile;
		internal BarItemAction acApplyChanges;
		internal BarItemAction acFindTypos;
		internal BarItemAction acNewSearch;
		internal BarItemAction acApplyChangesAll;
		internal BarItemAction acExpandNode;
		internal BarItemAction acCollapseNode;
		internal BarItemAction acSelectAll;
		internal BarItemAction acNotRegistered;

		internal BarItemActions()
		{
			Add(acSetAsRightValue = new BarItemAction(BarItemKind.mkSetAsRightValue, System.Windows.Forms.Shortcut.CtrlQ, Consts.btnSetAsRightValue));
			Add(acSetOriginalValue = new BarItemAction(BarItemKind.mkSetOriginalValue, System.Windows.Forms.Shortcut.None, Consts.btnSetOriginalValue));
			Add(acUndoChanges = new BarItemAction(BarItemKind.mkUndoChanges, System.Windows.Forms.Shortcut.CtrlZ, Consts.btnUndoChanges));
			Add(acDeleteNode = new BarItemAction(BarItemKind.mkDeleteItem, System.Windows.Forms.Shortcut.Del, Consts.btnDeleteNode));
			Add(acExportTo = new BarItemAction(BarItemKind.mkExportTo, System.Windows.Forms.Shortcut.None, Consts.btnExportTo));
			Add(acExportToWorkSheet = new BarItemAction(BarItemKind.mkExportToWorkSheet, System.Windows.Forms.Shortcut.None, Consts.btnExportToWorkSheet));
			Add(acExportToFile = new BarItemAction(BarItemKind.mkExportToFile, System.Windows.Forms.Shortcut.None, Consts.btnExportToFile));
			Add(acApplyChanges = new BarItemAction(BarItemKind.mkApplyChanges, System.Windows.Forms.Shortcut.F5, Consts.btnApplyChanges));
			Add(acApplyChangesAll = new BarItemAction(BarItemKind.mkApplyChangesAll, System.Windows.Forms.Shortcut.CtrlF5, Consts.btnApplyChangesAll));
			Add(acFindTypos = new BarItemAction(BarItemKind.mkFindTypos, System.Windows.Forms.Shortcut.None, Consts.btnFindTypos));
			Add(acNewSearch = new BarItemAction(BarItemKind.mkNewSearch, System.Windows.Forms.Shortcut.None, Consts.btnNewSearch));
			// Bare arrow keys are cast to Shortcut, so an unmodified Left or Right press matches
			// these actions.
			Add(acCollapseNode = new BarItemAction(BarItemKind.mkCollapseNode, (System.Windows.Forms.Shortcut)System.Windows.Forms.Keys.Left, Consts.btnCollapseNode));
			Add(acExpandNode = new BarItemAction(BarItemKind.mkExpandNode, (System.Windows.Forms.Shortcut)System.Windows.Forms.Keys.Right, Consts.btnExpandNode));
			Add(acSelectAll = new BarItemAction(BarItemKind.mkSelectAll, System.Windows.Forms.Shortcut.CtrlA, Consts.btnSelectAll));
			Add(acNotRegistered = new BarItemAction(BarItemKind.mkNotRegister, System.Windows.Forms.Shortcut.None, Consts.btnNotRegister));
		}

		/// <summary>
		/// Only empties the list; the named fields still refer to their actions.
		/// </summary>
		internal void Dispose()
		{
			this.Clear();
		}
	}
}
