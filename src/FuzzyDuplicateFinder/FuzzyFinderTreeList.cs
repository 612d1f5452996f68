/*
 * Shows fuzzy duplicate finder results in a tree grid. Top-level nodes group child nodes, and each
 * child's Tag is a TreeListStore whose SearchItem holds a cell's worksheet, address and proposed
 * new value. The tree builds four fixed columns and colours edited or applied values while
 * drawing. It maps keyboard shortcuts to the owner's actions and selects the matching Excel cell
 * when a child node gets focus. TreeListButton draws a small image button in the Action cell of
 * selected rows and turns a press-and-release inside it into a set-as-right-value action. Column
 * widths come from the owner's FinderParamStore and go back to it.
 */
namespace AddinExpress.FuzzyDuplicateFinder
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraTreeList.Columns;
	using Excel = Microsoft.Office.Interop.Excel;
	using Office = Microsoft.Office.Core;
	[ToolboxItem(false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FuzzyFinderTreeList : DevExpress.XtraTreeList.TreeList
	{
		/// <summary>
		/// Column indexes follow the order in which the constructor adds the columns: 0 Value, 1
		/// Correct Value, 2 Action, 3 Address.
		/// </summary>
		internal const int ciRightValue = 1;
		internal const int ciCurrentValue = 0;
		internal const int ciAction = 2;
		internal const int ciAddress = 3;
		xlFinderTaskPane owner;
		Bitmap treeImages;
		/// <summary>
		/// True while Up or Down is held. Focus moves made by the arrow keys then skip the Excel
		/// selection, and the key-up handler syncs Excel once for the node where focus ends.
		/// </summary>
		bool arrowKeyPressed;
		TreeListButton treeButton;
		private ToolTip toolTip;

		/// <summary>
		/// The owner must be non-null and already expose FuzzyParams, because the column widths are
		/// read from it here.
		/// </summary>
		public FuzzyFinderTreeList(xlFinderTaskPane AOwner) : base(null)
		{
			owner = AOwner;

			this.treeImages = null;
			this.treeButton = new TreeListButton(this);
			this.treeButton.OnClick += new System.EventHandler(this.OnTreeListButtonClick);

			this.toolTip = new System.Windows.Forms.ToolTip();
			this.toolTip.SetToolTip(this, Consts.btnSetAsRightValue);
			// The tooltip starts switched off; TreeListButton switches it on only while the
			// pointer is over the button.
			this.toolTip.Active = false;

			this.arrowKeyPressed = false;

			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Name = "treeList";
			this.OptionsBehavior.AllowExpandOnDblClick = false;
			this.OptionsBehavior.ImmediateEditor = false;
			this.OptionsMenu.EnableColumnMenu = false;
			this.OptionsMenu.EnableFooterMenu = false;
			this.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.OptionsSelection.MultiSelect = true;
			this.OptionsView.ShowFocusedFrame = false;
			this.OptionsView.ShowIndicator = false;

			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeListMouseDown);
			this.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.OnTreeListCustomDrawNodeCell);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeListKeyDown);
			this.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.OnTreeListAfterFocusNode);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTreeListKeyUp);
			this.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.OnTreeListCellValueChanged);
			this.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.OnTreeListAfterCheckNode);

			DevExpress.XtraTreeList.Columns.TreeListColumn col = this.Columns.Add();
			col.Caption = "Value";
			col.FieldName = "Value";
			col.Name = "сolumnValue";
			col.OptionsColumn.AllowEdit = false;
			col.OptionsColumn.AllowFocus = false;
			col.OptionsColumn.AllowMoveToCustomizationForm = false;
			col.OptionsColumn.ReadOnly = true;
			col.OptionsColumn.ShowInCustomizationForm = false;
			col.Visible = true;
			col.VisibleIndex = 0;
			// The width saved on the last Dispose is restored here.
			col.Width = owner.FuzzyParams.ColValueWidth;

			col = this.Columns.Add();
			col.Caption = "Correct Value";
			col.FieldName = "CorrectValue";
			col.Name = "сolumnRValue";
			col.OptionsColumn.AllowMoveToCustomizationForm = false;
			col.OptionsColumn.ShowInCustomizationForm = false;
			col.Visible = true;
			col.VisibleIndex = 1;
			col.Width = owner.FuzzyParams.ColCorrectValueWidth;

			col = this.Columns.Add();
			col.Caption = "Action";
			col.FieldName = "Action";
			col.Name = "columnAction";
			col.OptionsColumn.AllowEdit = false;
			col.OptionsColumn.AllowFocus = false;
			col.OptionsColumn.AllowMoveToCustomizationForm = false;
			col.OptionsColumn.AllowSize = false;
			col.OptionsColumn.FixedWidth = true;
			col.OptionsColumn.ReadOnly = true;
			col.OptionsColumn.AllowSort = false;
			col.OptionsColumn.ShowInCustomizationForm = false;
			col.Visible = true;
			col.VisibleIndex = 2;
			// A fixed 40-pixel column leaves a margin around the 32-pixel-wide button image, which
			// Paint centres.
			col.Width = 40;

			col = this.Columns.Add();
			col.Caption = "Address";
			col.FieldName = "Address";
			col.Name = "columnAddress";
			col.OptionsColumn.AllowEdit = false;
			col.OptionsColumn.AllowFocus = false;
			col.OptionsColumn.AllowMoveToCustomizationForm = false;
			col.OptionsColumn.ReadOnly = true;
			col.OptionsColumn.AllowSort = false;
			col.OptionsColumn.ShowInCustomizationForm = false;
			col.Visible = true;
			col.VisibleIndex = 3;
		}
	
		/// <summary>
		/// Writes the two adjustable column widths back before the columns are released; this runs
		/// whatever the value of disposing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			owner.FuzzyParams.ColValueWidth = this.Columns[0].Width;
			owner.FuzzyParams.ColCorrectValueWidth = this.Columns[1].Width;

			if (this.treeButton != null)
			{
				this.treeButton.Dispose();
				this.treeButton = null;
			}

			if (this.toolTip != null)
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}

			if (this.treeImages != null)
			{
				this.treeImages.Dispose();
				this.treeImages = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Loaded lazily from an embedded resource on first paint. GetImageBounds reads it as a
		/// strip of 32x14 images at y 0, 15 and 30.
		/// </summary>
		internal Bitmap TreeImages 
		{
			get 
			{
				if (this.treeImages == null)
				{
					System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
					System.IO.Stream myStream = myAssembly.GetManifestResourceStream("_ExcelCollection.Fuzzy_Duplicate_Finder.Resource.treeImages.png");
					this.treeImages = new System.Drawing.Bitmap(myStream);
				}
				return treeImages;
			}
		}

		/// <summary>
		/// MouseDown handler. The override further down passes a press to the base class, which
		/// raises this event, only when the Action button did not claim it.
		/// </summary>
		private void OnTreeListMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!this.Focused)
			{
				this.Focus();
			}
			DevExpress.XtraTreeList.TreeListHitTest tHitTest = this.GetTreeListHitTest(new System.Drawing.Point(e.X, e.Y));
			if (tHitTest != null)
			{
				if (tHitTest.HitInfoType == DevExpress.XtraTreeList.HitInfoType.StateImage)
				{
					// Clicking the state image of an expanded top-level node focuses that node.
					if ((tHitTest.Node != null) && (tHitTest.Node.ParentNode == null) && tHitTest.Node.Expanded)
					{
						this.FocusedNode = tHitTest.Node;
					}
				}
				else if (tHitTest.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
				{
					switch (e.Button)
					{
						case MouseButtons.Left:
							// A left click on a node that is already selected clears the selection
							// unless Ctrl is held; with Ctrl held the tree's own multi-select
							// handling is left alone.
							if (this.Selection.Contains(tHitTest.Node))
							{
								short ctrlKey = WinAPI.GetKeyState(WinAPI.VK_CONTROL);
								if ((0x80 & ctrlKey) != 0)
								{
									break;
								}
								this.Selection.Clear();
							}
							break;
						case MouseButtons.Right:
							// A right click on an unselected node turns off multi-select for a
							// moment, so focusing it replaces the selection instead of adding to
							// it. The finally block restores multi-select even if focusing throws.
							if (!this.Selection.Contains(tHitTest.Node))
							{
								try
								{
									this.OptionsSelection.MultiSelect = false;
									this.FocusedNode = tHitTest.Node;
								}
								finally 
								{
									this.OptionsSelection.MultiSelect = true;
								}
							}
							break;
					}
				}
			}
		}

		private void OnTreeListCustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
			{
			// A child's Correct Value cell is coloured as changed when its text differs from
			// SearchItem.NewValue. When the text matches and the item is applied, it gets the
			// applied colour; otherwise it keeps the default colour.
			if ((e.Node.ParentNode != null) && (e.Column.AbsoluteIndex == 1))
			{
				SearchItem val = null;
				if (e.Node.Tag != null)
					val = (e.Node.Tag as TreeListStore).Value;
				if (val != null)
				{
					string check = (string)e.Node.GetValue(1);
					if (check != val.NewValue)
						e.Appearance.ForeColor = Consts.colorOfChangedCell;
					else if (val.IsApply)
						e.Appearance.ForeColor = Consts.colorOfAppliedCell;
				}
			}

			if (e.Column.FieldName == "Action")
			{
				// The button is drawn over the Action cell on every cell draw; Paint skips nodes
				// that are not selected.
				this.treeButton.Paint(e.Node, e.Bounds, e.Cache.Graphics);
			}
		}
  
		private void OnTreeListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				this.arrowKeyPressed = true;
			}
			int keyNum;
			// Builds the same key code plus modifier values that System.Windows.Forms.Shortcut
			// uses. For example, Ctrl+Q gives 81 + 131072 = 131153, which equals Shortcut.CtrlQ,
			// the shortcut of set-as-right-value. Unmodified Left and Right match the collapse and
			// expand actions because those shortcuts are bare Keys values.
			foreach (BarItemAction Item in owner.ItemActions)
			{
				keyNum = (int)e.KeyCode;
				if (e.Control) keyNum += 131072;
				if (e.Alt) keyNum += 262144;
				if (e.Shift) keyNum += 65536;
				if (keyNum == (int)Item.Shortcut)
				{
					// Select All is left to the tree's own handling. Only the first matching
					// action runs.
					if (Item.Kind == BarItemKind.mkSelectAll) break;
					owner.DoAction(this.FocusedNode, Item.Kind); break;
				}
			}
		}
  
		private void OnTreeListAfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			// Excel is synced only for child nodes that carry a store, and not during arrow-key
			// navigation.
			if( (arrowKeyPressed == false) && (e.Node != null) && (e.Node.ParentNode != null) && (e.Node.Tag != null) )
			{
				if(this.owner == null)
					return;
				SearchItem val = (e.Node.Tag as TreeListStore).Value;
				if (val == null)
					return;
				string range = val.AddressA1;
				// The A1 address is looked up through Application.Range after the item's worksheet
				// has been activated, so it resolves on that sheet.
				if (Utils.SheetActivate(this.owner.ExcelApp, val.WorksheetName))
				{
					Excel.Range rng = (Excel.Range)this.owner.ExcelApp.Range[range, Type.Missing];
					if (rng != null)
					{
						try
						{
							((Excel._Application)owner.ExcelApp).ExecuteExcel4Macro(@"SHOW.DETAIL(1," + rng.Row.ToString() + ",TRUE)");
						}
						catch
						{ }
						rng.Select();
						AddinExpress.Addins.Common.adxUtils.ReleaseComObject(rng);
					}
					this.arrowKeyPressed = false;
				}
			}
		}

		private void OnTreeListKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				this.arrowKeyPressed = false;
				// Runs the focus handler once, with a null sender, for whatever node has focus
				// when the key is released.
				this.OnTreeListAfterFocusNode(null, new NodeEventArgs(FocusedNode));
			}
		}

		private void OnTreeListCellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			// The owner may change many nodes, so the change is bracketed in an unbound load;
			// EndUnboundLoad runs in finally even if the owner throws.
			BeginUnboundLoad();
			try
			{
				if (this.owner != null)
					this.owner.DoSetRightValues(e.Node, (string)e.Value, e.Node.ParentNode == null);
			}
			finally
			{
				EndUnboundLoad();
			}
		}

		private void OnTreeListAfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			if (this.owner != null)
				owner.DoCheckedNode(e.Node ,e.Node.Checked);
		}

		private void OnTreeListButtonClick(object sender, EventArgs e)
		{
			// TreeListButton raises OnClick with the clicked node as sender, so the owner receives
			// that node.
			this.owner.DoAction(sender, BarItemKind.mkSetAsRightValue);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// The button sees each move first. It returns true for any move made with a mouse
			// button held, so such moves never reach the base class.
			if (!this.treeButton.DoMouseMove(e))
				base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point mPos = new Point(e.X, e.Y);
			DevExpress.XtraTreeList.TreeListHitTest tHitTest = this.GetTreeListHitTest(mPos);
			// When the press lands on a selected node's button, the base class does not get it, so
			// the tree's selection stays unchanged.
			if (!this.treeButton.DoMouseDown(e))
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!this.treeButton.DoMouseUp(e))
				base.OnMouseUp(e);
		}

		/// <summary>
		/// Returns null while the tree has no Handler yet; every caller checks for null.
		/// </summary>
		internal DevExpress.XtraTreeList.TreeListHitTest GetTreeListHitTest(Point mPos)
		{
			if(this.Handler == null)
				return null;
			return this.Handler.GetHitTest(mPos);
		}

		/// <summary>
		/// Works on the focused node. For a child node, the parent and all of the parent's children
		/// are expanded or collapsed. For a top-level node, the node itself and its children are.
		/// BeginUpdate and EndUpdate batch the redraw.
		/// </summary>
		internal void ExpandCollapseNode(bool expand)
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode node = this.FocusedNode;
			DevExpress.XtraTreeList.Nodes.TreeListNode parent = null;
			if (node != null)
			{
				parent = node.ParentNode;
				DevExpress.XtraTreeList.Nodes.Operations.TreeListOperationCollapseExpand collOper = new DevExpress.XtraTreeList.Nodes.Operations.TreeListOperationCollapseExpand(expand);
				this.BeginUpdate();
				try
				{
					this.RowCount = -1;
					node.Expanded = expand;
					if (parent != null)
					{
						parent.Expanded = expand;
						this.NodesIterator.DoLocalOperation(collOper, parent.Nodes);
					}
					else
						this.NodesIterator.DoLocalOperation(collOper, node.Nodes);
				}
				finally
				{
					this.EndUpdate();
				}
			}
		}

		internal void ToolTipActivate(bool active)
		{
			this.toolTip.Active = active;
		}
	}

	/// <summary>
	/// A push button painted by hand in the Action column. It tracks a hovered node and a pressed
	/// node. Each change invalidates the Action cells of the old and new node, so both repaint with
	/// the right image.
	/// </summary>
	internal class TreeListButton
	{
		private FuzzyFinderTreeList owner;
		private DevExpress.XtraTreeList.Nodes.TreeListNode highlightNode;
		private DevExpress.XtraTreeList.Nodes.TreeListNode selectedNode;
		private Rectangle bounds;

		internal TreeListButton(FuzzyFinderTreeList AOwner)
		{
			owner = AOwner;
			// The 32x14 size matches one image in the strip. X and Y become the offset within a
			// cell, and UpdateBounds sets them.
			this.bounds = new Rectangle(0, 0, 32, 14);
		}

		internal void Dispose()
		{
		}

		internal event EventHandler OnClick;

		internal DevExpress.XtraTreeList.Nodes.TreeListNode SelectedNode
		{ 
			get 
			{
				return this.selectedNode;
			} 
			set 
			{
				if (this.selectedNode != value)
				{
					if (this.selectedNode != null)
						this.owner.InvalidateCell(this.selectedNode, this.owner.Columns[FuzzyFinderTreeList.ciAction]);
					this.selectedNode = value;
					if (value != null)
						this.owner.InvalidateCell(value, this.owner.Columns[FuzzyFinderTreeList.ciAction]);
					// Pumps pending messages so the invalidated cells repaint before the mouse
					// handler returns.
					System.Windows.Forms.Application.DoEvents();
				}
		}
		}

		internal DevExpress.XtraTreeList.Nodes.TreeListNode HighlightNode
		{ 
			get 
			{
				return this.highlightNode;
			} 
			set 
			{
				if (this.highlightNode != value)
				{
					if (this.highlightNode != null)
						this.owner.InvalidateCell(this.highlightNode, this.owner.Columns[FuzzyFinderTreeList.ciAction]);
					this.highlightNode = value;
					if (value != null)
						this.owner.InvalidateCell(value, this.owner.Columns[FuzzyFinderTreeList.ciAction]);
				}
			}
		}

		/// <summary>
		/// Chooses the source image in the strip: pressed at y 30, hovered at y 15, normal at y 0.
		/// Pressed wins when a node is both.
		/// </summary>
		private System.Drawing.Rectangle GetImageBounds(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			if (node == this.selectedNode)
				return new System.Drawing.Rectangle(0, 30, this.bounds.Width, this.bounds.Height);
			else if (node == this.highlightNode)
				return new System.Drawing.Rectangle(0, 15, this.bounds.Width, this.bounds.Height);
			else
				return new System.Drawing.Rectangle(0, 0, this.bounds.Width, this.bounds.Height);
		}

		/// <summary>
		/// Centres the button in cell-local coordinates. For a 40x18 cell, X = (40-32)/2 = 4 and Y
		/// = (18-14)/2 = 2. A dimension no larger than the button keeps its previous offset, and
		/// the offset is shared by all cells.
		/// </summary>
		private void UpdateBounds(Rectangle paintRect)
		{
			if (paintRect.Width > this.bounds.Width)
				bounds.X = (paintRect.Width - bounds.Width) / 2;

			if (paintRect.Height > this.bounds.Height)
				bounds.Y = (paintRect.Height - bounds.Height) / 2;
		}

		internal void Paint(DevExpress.XtraTreeList.Nodes.TreeListNode node, Rectangle rect, System.Drawing.Graphics dc)
		{
			this.UpdateBounds(rect);
			if (node.Selected)
			{
				Rectangle rcImage = this.GetImageBounds(node);
				Rectangle rcDest = rcImage;
				// With a cell at X 300 and width 40, the image is drawn at X 300 + (40-32)/2 =
				// 304.
				rcDest.X = rect.X + (rect.Width - rcImage.Width) / 2;
				rcDest.Y = rect.Y + (rect.Height - rcImage.Height) / 2;
				dc.DrawImage(owner.TreeImages, rcDest, rcImage, GraphicsUnit.Pixel);
			}
		}

		internal bool DoMouseMove(MouseEventArgs e)
		{
			System.Drawing.Point mPos = new Point(e.X, e.Y);
			if (e.Button != System.Windows.Forms.MouseButtons.None)
				return true;

			DevExpress.XtraTreeList.TreeListHitTest tHitTest = this.owner.GetTreeListHitTest(mPos);
			// Hover is updated only while the pointer is inside an Action cell. Leaving the column
			// entirely keeps the current highlight and tooltip state.
			if ((tHitTest != null) && (tHitTest.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell) && (tHitTest.Column.AbsoluteIndex == FuzzyFinderTreeList.ciAction))
			{
				System.Drawing.Rectangle rc = tHitTest.CellInfo.Bounds;
				// Shifts the pointer to the cell's origin so it can be compared with the
				// cell-local button bounds.
				mPos.Offset( -rc.Left, -rc.Top);
				if (this.bounds.Contains(mPos) && tHitTest.Node.Selected)
				{
					this.owner.ToolTipActivate(true);
					this.HighlightNode = tHitTest.Node;
					return true;
				}
				else
				{
					this.owner.ToolTipActivate(false);
					this.HighlightNode = null;
				}
			}
			return false;
		}

		internal bool DoMouseDown(MouseEventArgs e)
		{
			bool res = false;
			System.Drawing.Point mPos = new Point(e.X, e.Y);
			DevExpress.XtraTreeList.TreeListHitTest tHitTest = this.owner.GetTreeListHitTest(mPos);
			if ((tHitTest != null) && (tHitTest.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell) && (tHitTest.Column.AbsoluteIndex == FuzzyFinderTreeList.ciAction))
			{
				// A press in the Action cell of an unselected node is left to the tree.
				if (!tHitTest.Node.Selected)
					return res;
				System.Drawing.Rectangle rc = tHitTest.CellInfo.Bounds;
				mPos.Offset( -rc.Left, -rc.Top);
				if (this.bounds.Contains(mPos))
				{
					this.SelectedNode = tHitTest.Node;
					res = true;
				}
			}
			return res;
		}

		internal bool DoMouseUp(MouseEventArgs e)
		{
			bool res = false;
			System.Drawing.Point mPos = new Point(e.X, e.Y);
			DevExpress.XtraTreeList.TreeListHitTest tHitTest = this.owner.GetTreeListHitTest(mPos);
			// A click counts only when the release lands on the button of the same selected node
			// that received the press.
			if ((tHitTest != null) && (tHitTest.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell) && (tHitTest.Column.AbsoluteIndex == FuzzyFinderTreeList.ciAction) && 
				  tHitTest.Node.Selected && (tHitTest.Node == this.selectedNode))
			{
				System.Drawing.Rectangle rc = tHitTest.CellInfo.Bounds;
				mPos.Offset( -rc.Left, -rc.Top);
				if (this.bounds.Contains(mPos))
				{
					if (this.OnClick != null)
						this.OnClick(tHitTest.Node, null);
					res = true;
				}
			}
			// The pressed state is cleared on every release, including releases outside the
			// button.
			this.SelectedNode = null;
			return res;
		}

	}
}
