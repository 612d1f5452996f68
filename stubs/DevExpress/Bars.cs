// Stands in for DevExpress.XtraBars: bar manager, bars, bar items and popup menus shown with WinForms ToolStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : CollectionBase
    {
        readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) { List.Add(i); links.Add(i.Item).BeginGroup = i.BeginGroup; } }
        public int Add(LinkPersistInfo info) { links.Add(info.Item).BeginGroup = info.BeginGroup; return List.Add(info); }
    }

    /// <summary>One appearance of an item in a bar, menu or sub-menu.</summary>
    public class BarItemLink
    {
        bool beginGroup, visible = true;
        internal BarItemLink(BarItem item, BarItemLinkCollection owner) { Item = item; Links = owner; }
        public BarItem Item { get; private set; }
        internal BarItemLinkCollection Links;
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; Links?.OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; Links?.OnChanged(); } }
        public string Caption { get { return Item.Caption; } }
        public object Data { get; set; }
        public bool CanVisible { get { return visible && Item.Visibility != BarItemVisibility.Never && Item.Visibility != BarItemVisibility.OnlyInCustomizing; } }
    }

    public class BarItemLinkCollection : IEnumerable
    {
        readonly List<BarItemLink> list = new List<BarItemLink>();
        internal event EventHandler Changed;
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public int Count { get { return list.Count; } }
        public BarItemLink this[int index] { get { return list[index]; } }
        public BarItemLink Add(BarItem item) { var l = new BarItemLink(item, this); list.Add(l); item.LinkAdded(); OnChanged(); return l; }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = Add(item); l.BeginGroup = beginGroup; return l; }
        public BarItemLink Insert(int index, BarItem item) { var l = new BarItemLink(item, this); list.Insert(index, l); item.LinkAdded(); OnChanged(); return l; }
        public void Remove(BarItemLink link) { if (list.Remove(link)) { link.Links = null; OnChanged(); } }
        public void RemoveAt(int index) { Remove(list[index]); }
        public void Clear() { foreach (var l in list) l.Links = null; list.Clear(); OnChanged(); }
        public int IndexOf(BarItemLink link) { return list.IndexOf(link); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>A command shown by links in bars and menus; PerformClick raises ItemClick.</summary>
    public class BarItem : Component
    {
        string caption = "", hint = "";
        bool enabled = true;
        BarItemVisibility visibility;
        Image glyph;
        BarManager manager;
        internal event EventHandler Changed;
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); manager?.OnItemChanged(); }
        public BarManager Manager { get { return manager; } set { if (manager != value) { manager = value; if (value != null && !value.Items.Contains(this)) value.Items.Add(this); } } }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public string Hint { get { return hint; } set { hint = value ?? ""; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        /// <summary>
        /// This is never drawn, so a disabled item shows ToolStrip's greyed normal glyph, whereas
        /// DevExpress shows GlyphDisabled.
        /// </summary>
        public Image GlyphDisabled { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public string ShortcutKeyDisplayString { get; set; } = "";
        public string Description { get; set; } = "";
        public BarItemPaintStyle PaintStyle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public int Width { get; set; }
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        internal virtual void LinkAdded() { }
        public void PerformClick() { PerformClick(null); }
        public virtual void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link);
            OnClick(e);
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
            manager?.RaiseItemClick(e);
        }
        protected virtual void OnClick(ItemClickEventArgs e) { }
        public override string ToString() { return caption; }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : this(manager, caption, -1) { }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) { Manager = manager; Caption = caption; ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public object DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public event ItemClickEventHandler DownChanged;
        /// <summary>Pressed state of a check button; pressing one of a group releases the others of that group.</summary>
        public bool Down
        {
            get { return down; }
            set
            {
                if (down == value) return;
                down = value;
                if (down && GroupIndex != 0 && Manager != null)
                    foreach (BarItem i in Manager.Items)
                        if (i != this && i is BarButtonItem b && b.GroupIndex == GroupIndex && b.down) { b.down = false; b.OnChanged(); }
                OnChanged();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }
        protected override void OnClick(ItemClickEventArgs e)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
                Down = GroupIndex != 0 && !AllowAllUp ? true : !Down;
        }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; isChecked = check; }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && GroupIndex != 0 && Manager != null)
                    foreach (BarItem i in Manager.Items)
                        if (i != this && i is BarCheckItem c && c.GroupIndex == GroupIndex) c.Checked = false;
                OnChanged();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }
        protected override void OnClick(ItemClickEventArgs e) { Checked = GroupIndex != 0 ? true : !Checked; }
    }

    public class BarStaticItem : BarItem
    {
        public bool AutoSize { get; set; }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection(); ItemLinks.Changed += (s, e) => OnChanged(); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarSubItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void ClearLinks() { ItemLinks.Clear(); }
        public event EventHandler Popup;
        internal void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
    }

    public class BarItems : CollectionBase
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] { get { return (BarItem)List[index]; } }
        public BarItem this[string name] { get { foreach (BarItem i in List) if (i.Name == name) return i; return null; } }
        public int Add(BarItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public bool Contains(BarItem item) { return List.Contains(item); }
        public void Remove(BarItem item) { List.Remove(item); }
        public int IndexOf(BarItem item) { return List.IndexOf(item); }
        protected override void OnInsertComplete(int index, object value) { ((BarItem)value).Manager = manager; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
    }

    /// <summary>A toolbar: its links are shown in the dock control it is docked to.</summary>
    public class Bar : Component
    {
        BarDockStyle dockStyle = BarDockStyle.Top;
        StandaloneBarDockControl standalone;
        BarManager manager;
        bool visible = true;
        public Bar() { ItemLinks = new BarItemLinkCollection(); ItemLinks.Changed += (s, e) => Manager?.OnItemChanged(); LinksPersistInfo = new LinksInfo(ItemLinks); OptionsBar = new OptionsBar(); }
        public Bar(BarManager manager) : this() { Manager = manager; }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }
        public BarManager Manager { get { return manager; } set { if (manager != value) { manager = value; if (value != null && !value.Bars.Contains(this)) value.Bars.Add(this); value?.OnItemChanged(); } } }
        public string BarName { get; set; } = "";
        public string Text { get; set; } = "";
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Point FloatLocation { get; set; }
        public BarDockStyle DockStyle { get { return dockStyle; } set { dockStyle = value; Manager?.OnItemChanged(); } }
        public StandaloneBarDockControl StandaloneBarDockControl { get { return standalone; } set { standalone = value; Manager?.OnItemChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; Manager?.OnItemChanged(); } }
        public OptionsBar OptionsBar { get; private set; }
        public int BarItemHorzIndent { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void ClearLinks() { ItemLinks.Clear(); }
    }

    public class Bars : CollectionBase
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] { get { return (Bar)List[index]; } }
        public Bar this[string name] { get { foreach (Bar b in List) if (b.BarName == name) return b; return null; } }
        public int Add(Bar bar) { return List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (var b in bars) if (!List.Contains(b)) List.Add(b); }
        public bool Contains(Bar bar) { return List.Contains(bar); }
        protected override void OnInsertComplete(int index, object value) { ((Bar)value).Manager = manager; manager.OnItemChanged(); }
    }

    public class BarDockControls : CollectionBase
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
        public int Add(BarDockControl control) { return List.Contains(control) ? List.IndexOf(control) : List.Add(control); }
        public bool Contains(BarDockControl control) { return List.Contains(control); }
        protected override void OnInsertComplete(int index, object value) { ((BarDockControl)value).Manager = manager; }
    }

    /// <summary>Holds the items and bars of a form and shows the bars in their dock controls.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        int initCount;
        public BarManager() { Items = new BarItems(this); Bars = new Bars(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public BarItems Items { get; private set; }
        public Bars Bars { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public Bar StatusBar { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }
        public void BeginInit() { initCount++; }
        public void EndInit() { if (--initCount <= 0) { initCount = 0; OnItemChanged(); } }
        public void BeginUpdate() { initCount++; }
        public void EndUpdate() { EndInit(); }
        /// <summary>Shows the bars again in their dock controls (called by the pane templates when they become active).</summary>
        internal void Activate() { initCount = 0; OnItemChanged(); }
        internal void OnItemChanged()
        {
            if (initCount > 0) return;
            foreach (BarDockControl d in DockControls) d.Rebuild();
        }
        internal IEnumerable<Bar> BarsFor(BarDockControl control)
        {
            var list = new List<Bar>();
            foreach (Bar b in Bars)
            {
                if (!b.Visible) continue;
                // A bar docked None shows only in a dock control that is not on an edge, unlike
                // DevExpress, where None leaves the bar floating at FloatLocation.
                if (b.DockStyle == BarDockStyle.Standalone ? b.StandaloneBarDockControl == control : control.DockKind == b.DockStyle && !(control is StandaloneBarDockControl)) list.Add(b);
            }
            // Each bar gets a row of its own, even bars that share a DockRow, which DevExpress
            // places side by side in DockCol order.
            list.Sort((a, c) => a.DockRow != c.DockRow ? a.DockRow.CompareTo(c.DockRow) : a.DockCol.CompareTo(c.DockCol));
            return list;
        }
    }

    /// <summary>A place where bars are shown: each bar is a ToolStrip.</summary>
    public class BarDockControl : Control
    {
        BarManager manager;
        public BarDockControl() { TabStop = false; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarManager Manager { get { return manager; } set { manager = value; if (value != null && !value.DockControls.Contains(this)) value.DockControls.Add(this); Rebuild(); } }
        internal BarDockStyle DockKind
        {
            get
            {
                switch (Dock)
                {
                    case DockStyle.Top: return BarDockStyle.Top;
                    case DockStyle.Bottom: return BarDockStyle.Bottom;
                    case DockStyle.Left: return BarDockStyle.Left;
                    case DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }
        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); Rebuild(); }
        internal void Rebuild()
        {
            if (manager == null) return;
            foreach (Control c in Controls) c.Dispose();
            Controls.Clear();
            int height = 0;
            var bars = new List<Bar>(manager.BarsFor(this));
            for (int i = bars.Count - 1; i >= 0; i--)
            {
                var strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = true, Tag = bars[i], Text = bars[i].Text };
                if (bars[i].OptionsBar.MultiLine) strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                BarMenus.Fill(strip.Items, bars[i].ItemLinks, false);
                Controls.Add(strip);
                height += strip.PreferredSize.Height;
            }
            if (!(this is StandaloneBarDockControl) && (Dock == DockStyle.Top || Dock == DockStyle.Bottom)) Height = height;
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSizeInLayoutControl { get; set; }
    }

    /// <summary>Builds ToolStrip items for bar item links.</summary>
    static class BarMenus
    {
        internal static void Fill(ToolStripItemCollection target, BarItemLinkCollection links, bool menu)
        {
            foreach (BarItemLink link in links)
            {
                if (!link.CanVisible) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(Create(link, menu));
            }
        }
        static ToolStripItem Create(BarItemLink link, bool menu)
        {
            var item = link.Item;
            ToolStripItem ti;
            if (item is BarSubItem sub)
            {
                var dd = menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                Fill(dd.DropDownItems, sub.ItemLinks, true);
                dd.DropDownOpening += (s, e) => sub.RaisePopup();
                ti = dd;
            }
            else if (item is BarStaticItem) ti = new ToolStripLabel();
            else if (!menu && item is BarButtonItem bb && bb.ButtonStyle == BarButtonStyle.DropDown && bb.DropDownControl is PopupMenu pm)
            {
                var split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => item.PerformClick(link);
                split.DropDownOpening += (s, e) => { split.DropDownItems.Clear(); pm.RaisePopup(); Fill(split.DropDownItems, pm.ItemLinks, true); };
                split.DropDownItems.Add(new ToolStripMenuItem());
                ti = split;
            }
            else
            {
                if (menu)
                {
                    var mi = new ToolStripMenuItem();
                    if (item is BarCheckItem ci) mi.Checked = ci.Checked;
                    if (item is BarButtonItem bi) mi.Checked = bi.Down;
                    // The shortcut only appears as menu text and nothing handles the key, unlike
                    // DevExpress, where pressing ItemShortcut raises ItemClick.
                    if (item.ItemShortcut.IsExist) mi.ShortcutKeyDisplayString = item.ShortcutKeyDisplayString.Length > 0 ? item.ShortcutKeyDisplayString : item.ItemShortcut.ToString();
                    ti = mi;
                }
                else
                {
                    var b = new ToolStripButton();
                    if (item is BarCheckItem ci) b.Checked = ci.Checked;
                    if (item is BarButtonItem bi) b.Checked = bi.Down;
                    ti = b;
                }
                ti.Click += (s, e) => item.PerformClick(link);
            }
            ti.Text = item.Caption;
            // Images is read only when it is an ImageList. DevExpress also accepts an
            // ImageCollection there, which gives no image in this stub.
            ti.Image = item.Glyph ?? (item.Manager?.Images is ImageList il && item.ImageIndex >= 0 && item.ImageIndex < il.Images.Count ? il.Images[item.ImageIndex] : null);
            ti.DisplayStyle = !menu && ti.Image != null && item.PaintStyle != BarItemPaintStyle.CaptionGlyph && item.PaintStyle != BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            // SuperTip is never shown and the tooltip is the Hint, or the caption when Hint is
            // empty. DevExpress shows the SuperTip when one is set.
            ti.ToolTipText = item.Hint.Length > 0 ? item.Hint : item.Caption;
            ti.Enabled = item.Enabled;
            ti.Name = item.Name;
            ti.Tag = item;
            return ti;
        }
    }

    /// <summary>A context menu of item links, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip strip;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public BarManager Manager { get; set; }
        public string Name { get; set; } = "";
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public bool Visible { get { return strip != null && strip.Visible; } }
        public event EventHandler Popup;
        public event CancelEventHandler BeforePopup;
        public event EventHandler CloseUp;
        internal void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void ClearLinks() { ItemLinks.Clear(); }
        /// <summary>Shows the menu at a screen point.</summary>
        public void ShowPopup(Point point)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            RaisePopup();
            HidePopup();
            strip = new ContextMenuStrip();
            BarMenus.Fill(strip.Items, ItemLinks, true);
            strip.Closed += (s, a) => CloseUp?.Invoke(this, EventArgs.Empty);
            strip.Show(point);
        }
        public void ShowPopup(BarManager manager, Point point) { Manager = manager; ShowPopup(point); }
        public void HidePopup() { if (strip != null) { strip.Close(); strip.Dispose(); strip = null; } }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) HidePopup(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class ApplicationMenu : DevExpress.XtraBars.PopupMenu { }
}
