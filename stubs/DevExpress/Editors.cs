// Stands in for DevExpress.XtraEditors: forms, panels, labels, buttons and editors built on WinForms controls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        { Cache = cache; Appearance = appearance; Bounds = bounds; Item = item; Index = index; State = state; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public DrawItemState State { get; private set; }
        public bool Handled { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm() { LookAndFeel = new UserLookAndFeel(this); }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public Image BackgroundImageStore { get; set; }
        public ImageLayout BackgroundImageLayoutStore { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { LookAndFeel = new UserLookAndFeel(this); }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { LookAndFeel = new UserLookAndFeel(this); AutoScroll = true; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;
        public LabelControl() { Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(this); AutoSize = true; }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        /// <summary>
        /// The text is always drawn as plain text here, so tags show literally. DevExpress renders
        /// them as formatting when this is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            // Vertical turns AutoSize off here, so the label neither wraps nor grows. In
            // DevExpress, Vertical wraps the text to the label's width and grows its height.
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle;
        public PanelControl() { Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(this); BorderStyle = BorderStyles.Default; }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            // Every style but NoBorder is drawn as a single line here. DevExpress draws each style
            // its own way, with Default taken from the skin.
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a caption line at its top.</summary>
    public class GroupControl : PanelControl
    {
        bool showCaption = true;
        const int CaptionHeight = 20;
        public GroupControl() { AppearanceCaption = new AppearanceObject(); Padding = new Padding(2, CaptionHeight, 2, 2); }
        public AppearanceObject AppearanceCaption { get; private set; }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; Padding = new Padding(2, value ? CaptionHeight : 2, 2, 2); Invalidate(); } }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(SystemColors.ControlDark)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font, new Rectangle(4, 0, Width - 8, CaptionHeight), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class SplitterControl : Splitter
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    public class SimpleButton : Button
    {
        string toolTip = "";
        ToolTip tip;
        public SimpleButton() { Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(this); }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public ImageLocation ImageLocation { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? ""; if (tip == null) tip = new ToolTip(); tip.SetToolTip(this, toolTip); }
        }
        protected override void Dispose(bool disposing) { if (disposing && tip != null) tip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A button with an arrow part at its right that drops down its DropDownControl (a PopupMenu or a context menu).</summary>
    public class DropDownButton : SimpleButton
    {
        const int ArrowWidth = 16;
        Point lastMouse = new Point(-1, -1);
        public object DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool ShowArrowButton { get; set; } = true;
        public event EventHandler ArrowButtonClick;
        public void ShowDropDown()
        {
            var p = PointToScreen(new Point(0, Height));
            if (DropDownControl is DevExpress.XtraBars.PopupMenu pm) pm.ShowPopup(p);
            else if (DropDownControl is ContextMenuStrip cm) cm.Show(p);
        }
        protected override void OnMouseUp(MouseEventArgs mevent) { lastMouse = mevent.Location; base.OnMouseUp(mevent); }
        protected override void OnClick(EventArgs e)
        {
            bool onArrow = ShowArrowButton && lastMouse.X >= Width - ArrowWidth;
            lastMouse = new Point(-1, -1);
            if (onArrow || ActAsDropDown) { ArrowButtonClick?.Invoke(this, EventArgs.Empty); ShowDropDown(); return; }
            base.OnClick(e);
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (!ShowArrowButton) return;
            int x = Width - ArrowWidth / 2 - 2, y = Height / 2;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
            pevent.Graphics.DrawLine(SystemPens.ControlDark, Width - ArrowWidth - 2, 4, Width - ArrowWidth - 2, Height - 5);
        }
    }

    /// <summary>Base of the editors: an edit value with Changing/Changed events that live in Properties.</summary>
    public class BaseEdit : UserControl, ISupportInitialize
    {
        RepositoryItem properties;
        object editValue;
        bool settingValue;
        public BaseEdit() { Size = new Size(100, 20); }
        protected virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }
        internal RepositoryItem PropertiesCore
        {
            get
            {
                if (properties == null) { properties = CreateProperties(); properties.PropertiesChanged += Properties_Changed; }
                return properties;
            }
        }
        public RepositoryItem Properties { get { return PropertiesCore; } }
        /// <summary>Makes this editor work on the given settings (in-place editors of a column share the column's item).</summary>
        internal void UseProperties(RepositoryItem item)
        {
            if (properties != null) properties.PropertiesChanged -= Properties_Changed;
            properties = item; properties.PropertiesChanged += Properties_Changed;
            Properties_Changed(item, EventArgs.Empty);
        }
        void Properties_Changed(object sender, EventArgs e) { OnPropertiesChanged(); }
        protected virtual void OnPropertiesChanged() { }
        public UserLookAndFeel LookAndFeel { get { return PropertiesCore.LookAndFeel; } }
        public bool EnterMoveNextControl { get; set; }
        public object MenuManager { get; set; }
        public bool IsModified { get; set; }
        public bool ReadOnly { get { return PropertiesCore.ReadOnly; } set { PropertiesCore.ReadOnly = value; } }
        public bool AutoSizeInLayoutControl { get; set; }
        public virtual bool EditorContainsFocus { get { return ContainsFocus; } }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public virtual string EditorTypeName { get { return PropertiesCore.EditorTypeName; } }
        public event EventHandler EditValueChanged { add { PropertiesCore.EditValueChanged += value; } remove { PropertiesCore.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { PropertiesCore.EditValueChanging += value; } remove { PropertiesCore.EditValueChanging -= value; } }

        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value, true); }
        }
        /// <summary>Changes the value; raises EditValueChanging (which may cancel) and EditValueChanged. Returns false when cancelled.</summary>
        protected bool SetEditValue(object value, bool updateView)
        {
            if (settingValue) return true;
            if (Equals(editValue, value)) { if (updateView) UpdateView(); return true; }
            var args = new ChangingEventArgs(editValue, value);
            PropertiesCore.RaiseEditValueChanging(this, args);
            if (args.Cancel) { UpdateView(); return false; }
            editValue = args.NewValue;
            settingValue = true;
            try { if (updateView) UpdateView(); OnEditValueChanged(); }
            finally { settingValue = false; }
            IsModified = true;
            PropertiesCore.RaiseEditValueChanged(this);
            return true;
        }
        protected virtual void OnEditValueChanged() { }
        /// <summary>Sets the value an in-place editor opens with, without raising the value events.</summary>
        internal void OpenWith(object value) { editValue = value; UpdateView(); }
        /// <summary>Shows the edit value in the inner control.</summary>
        protected virtual void UpdateView() { }
        public virtual string GetDisplayText() { return PropertiesCore.GetDisplayText(editValue); }
        public virtual void SelectAll() { }
        public virtual void Reset() { EditValue = null; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { UpdateView(); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter && FindForm() is Form f) { f.SelectNextControl(this, !e.Shift, true, true, true); e.Handled = true; }
        }
        /// <summary>Key and mouse events of the inner control are the editor's (Enter/Leave come from the container itself).</summary>
        protected void HookInner(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
        }
    }

    /// <summary>A one-line text editor (a TextBox inside).</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox box;
        bool syncing;
        public TextEdit()
        {
            box = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D };
            box.TextChanged += Box_TextChanged;
            Controls.Add(box);
            HookInner(box);
            base.EditValue = "";
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)PropertiesCore; } }
        internal TextBox TextBox { get { return box; } }
        void Box_TextChanged(object sender, EventArgs e)
        {
            if (syncing) return;
            if (!SetEditValue(box.Text, false)) return;
            OnTextChanged(EventArgs.Empty);
        }
        protected override void UpdateView()
        {
            string t = GetDisplayText();
            if (box.Text == t) return;
            syncing = true;
            try { box.Text = t; } finally { syncing = false; }
            OnTextChanged(EventArgs.Empty);
        }
        public override string GetDisplayText() { return EditValue == null ? "" : Properties.GetDisplayText(EditValue); }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return box.Text; } set { EditValue = value ?? ""; } }
        public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
        public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
        public string SelectedText { get { return box.SelectedText; } set { box.SelectedText = value; } }
        public override void SelectAll() { box.SelectAll(); }
        public override bool EditorContainsFocus { get { return box.Focused || ContainsFocus; } }
        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            box.ReadOnly = p.ReadOnly;
            box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            box.PasswordChar = p.PasswordChar;
            // Only BackColor and Font of Appearance reach the box. ForeColor, CharacterCasing and
            // Mask are not applied here. DevExpress uses all of them, and a mask limits what can
            // be typed.
            if (p.Appearance.Options.UseBackColor) box.BackColor = p.Appearance.BackColor;
            if (p.Appearance.Options.UseFont) box.Font = p.Appearance.Font;
            UpdateView();
        }
        public override void EndInit() { OnPropertiesChanged(); }
    }

    public class MemoEdit : TextEdit
    {
        /// <summary>
        /// Properties.ScrollBars and Properties.WordWrap are never read here, so the box always
        /// scrolls vertically. DevExpress applies both settings.
        /// </summary>
        public MemoEdit() { box.Multiline = true; box.ScrollBars = ScrollBars.Vertical; box.AcceptsReturn = true; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)PropertiesCore; } }
        public string[] Lines { get { return box.Lines; } set { box.Lines = value; } }
    }

    /// <summary>A text editor with buttons (Properties.Buttons) at its side; a click or the button's shortcut raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly Panel buttonPanel;
        public ButtonEdit()
        {
            buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
            Controls.Add(buttonPanel);
            box.BringToFront();
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)PropertiesCore; } }
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }
        /// <summary>The default button shown when none was added.</summary>
        protected virtual ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.Ellipsis; } }
        public void PerformClick(EditorButton button) { OnClickButton(button); }
        protected virtual void OnClickButton(EditorButton button)
        {
            if (button != null && !button.Enabled) return;
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            // HideTextEditor only makes the box read-only here. In DevExpress it hides the text
            // area so that only the buttons show.
            box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            RebuildButtons();
        }
        void RebuildButtons()
        {
            foreach (Control c in buttonPanel.Controls) c.Dispose();
            buttonPanel.Controls.Clear();
            var list = new System.Collections.Generic.List<EditorButton>();
            foreach (EditorButton b in Properties.Buttons) if (b.Visible) list.Add(b);
            if (Properties.Buttons.Count == 0) list.Add(null);
            int width = 0;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var eb = list[i];
                var kind = eb == null ? DefaultButtonKind : eb.Kind;
                // IsLeft, ImageLocation, Appearance, ToolTip and SuperTip of a button are not used
                // here. Every button sits at the right edge. DevExpress places IsLeft buttons at
                // the left edge and shows each button's hint.
                var btn = new Button { Dock = DockStyle.Left, Width = eb != null && eb.Width > 0 ? Math.Max(eb.Width + 6, 17) : 18, TabStop = false, Enabled = eb == null || eb.Enabled, Tag = eb };
                if (eb != null && eb.Kind == ButtonPredefines.Glyph && eb.Image != null) { btn.Image = eb.Image; btn.ImageAlign = ContentAlignment.MiddleCenter; }
                else btn.Text = eb != null && eb.Caption.Length > 0 ? eb.Caption : ButtonText(kind);
                btn.Font = new Font(FontFamily.GenericSansSerif, 6.5f);
                btn.Padding = Padding.Empty;
                btn.Click += (s, e) => OnClickButton((EditorButton)((Button)s).Tag ?? FirstButton());
                buttonPanel.Controls.Add(btn);
                width += btn.Width;
            }
            buttonPanel.Width = width;
        }
        EditorButton FirstButton() { return Properties.Buttons.Count > 0 ? Properties.Buttons[0] : null; }
        static string ButtonText(ButtonPredefines kind)
        {
            switch (kind)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: return "\u25BC";
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B2";
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.OK: return "OK";
                default: return "...";
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            foreach (EditorButton b in Properties.Buttons)
                if (b.Visible && b.Enabled && b.Shortcut != null && b.Shortcut.IsExist && b.Shortcut.Key == e.KeyData) { e.Handled = true; OnClickButton(b); return; }
            base.OnKeyDown(e);
        }
        protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); if (buttonPanel.Controls.Count == 0) RebuildButtons(); }
    }

    /// <summary>A text editor with a drop-down list of Properties.Items.</summary>
    public class ComboBoxEdit : ButtonEdit, DevExpress.Utils.Win.IPopupControl
    {
        ToolStripDropDown popup;
        ListBox list;
        int lastIndex = -1;
        public ComboBoxEdit() { box.MouseDown += (s, e) => { if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor && !Properties.ReadOnly) TogglePopup(); }; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PropertiesCore; } }
        protected override ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.Combo; } }
        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
        public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
        public event ListBoxDrawItemEventHandler DrawItem { add { Properties.DrawItem += value; } remove { Properties.DrawItem -= value; } }
        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }
        /// <summary>The edit value an item stands for (the item itself; an image combo item's Value).</summary>
        protected virtual object ItemValue(object item) { return item; }
        protected virtual int IndexOfValue(object value) { return Properties.Items.IndexOf(value); }
        public int SelectedIndex
        {
            get { return EditValue == null ? -1 : IndexOfValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null; }
        }
        public object SelectedItem { get { return SelectedIndex >= 0 ? Properties.Items[SelectedIndex] : null; } set { EditValue = value; } }
        public bool IsPopupOpen { get { return popup != null && popup.Visible; } }
        public Control PopupWindow { get { return popup; } }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex) { lastIndex = i; Properties.RaiseSelectedIndexChanged(this); }
        }
        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if ((button == null || button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) && !Properties.ReadOnly) TogglePopup();
        }
        void TogglePopup() { if (IsPopupOpen) ClosePopup(PopupCloseMode.Normal); else ShowPopup(); }
        public void ShowPopup()
        {
            if (IsPopupOpen || !Properties.RaiseQueryPopUp(this)) return;
            list = new ListBox { IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.None, Font = Font };
            foreach (var item in Properties.Items) list.Items.Add(item);
            list.ItemHeight = Math.Max(list.ItemHeight, 16);
            if (Properties.HasDrawItem) { list.DrawMode = DrawMode.OwnerDrawFixed; list.DrawItem += List_DrawItem; }
            list.SelectedIndex = SelectedIndex;
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) ClosePopup(PopupCloseMode.Normal); };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) ClosePopup(PopupCloseMode.Normal);
                else if (e.KeyCode == Keys.Escape) ClosePopup(PopupCloseMode.Cancel);
            };
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, Math.Max(1, list.Items.Count)));
            var host = new ToolStripControlHost(list) { AutoSize = false, Size = new Size(Width, rows * list.ItemHeight + 4), Margin = Padding.Empty, Padding = Padding.Empty };
            popup = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            popup.Items.Add(host);
            popup.Closed += (s, e) => { if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked && e.CloseReason != ToolStripDropDownCloseReason.CloseCalled) RaiseCloseUp(PopupCloseMode.Cancel); };
            Properties.RaisePopup(this);
            popup.Show(this, new Point(0, Height));
            list.Focus();
        }
        void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var state = (e.State & DrawItemState.Selected) != 0 ? DrawItemState.Selected : DrawItemState.None;
            var ap = new AppearanceObject(); ap.Assign(Properties.Appearance); ap.Font = e.Font;
            ap.ForeColor = state == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText;
            ap.BackColor = state == DrawItemState.Selected ? SystemColors.Highlight : SystemColors.Window;
            var args = new ListBoxDrawItemEventArgs(new GraphicsCache(e.Graphics), ap, e.Bounds, list.Items[e.Index], e.Index, state);
            Properties.RaiseDrawItem(this, args);
            if (args.Handled) return;
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, Convert.ToString(list.Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
        public void ClosePopup() { ClosePopup(PopupCloseMode.Normal); }
        void ClosePopup(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            var p = popup; popup = null;
            p.Close(ToolStripDropDownCloseReason.CloseCalled);
            RaiseCloseUp(mode, list);
            p.Dispose();
        }
        void RaiseCloseUp(PopupCloseMode mode, ListBox from = null)
        {
            object value = from != null && from.SelectedIndex >= 0 ? ItemValue(from.Items[from.SelectedIndex]) : EditValue;
            var args = new CloseUpEventArgs(value, mode != PopupCloseMode.Cancel, mode);
            Properties.RaiseCloseUp(this, args);
            if (args.AcceptValue && mode != PopupCloseMode.Cancel) EditValue = args.Value;
            if (popup != null) { popup.Dispose(); popup = null; }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!Properties.ReadOnly && Properties.Items.Count > 0 && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && !e.Alt)
            {
                int i = SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                if (i >= 0 && i < Properties.Items.Count) SelectedIndex = i;
                e.Handled = true; return;
            }
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; return; }
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// ImageIndex of the items is never drawn here, so the list shows descriptions only. DevExpress
    /// draws each item's image next to its text.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemImageComboBox(); }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)PropertiesCore; } }
        protected override object ItemValue(object item) { return item is ImageComboBoxItem i ? i.Value : item; }
        protected override int IndexOfValue(object value) { var i = Properties.Items.GetItem(value); return i == null ? -1 : Properties.Items.IndexOf(i); }
        public new ImageComboBoxItem SelectedItem { get { return Properties.Items.GetItem(EditValue); } set { EditValue = value?.Value; } }
    }

    /// <summary>A number editor (NumericUpDown inside) with Value, limits and EditValueChanging.</summary>
    public class SpinEdit : BaseEdit
    {
        readonly NumericUpDown spin;
        bool syncing;
        public SpinEdit()
        {
            spin = new NumericUpDown { Dock = DockStyle.Fill, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
            spin.ValueChanged += Spin_ValueChanged;
            Controls.Add(spin);
            HookInner(spin);
            base.EditValue = 0m;
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)PropertiesCore; } }
        public event EventHandler ValueChanged { add { Properties.ValueChanged += value; } remove { Properties.ValueChanged -= value; } }
        void Spin_ValueChanged(object sender, EventArgs e)
        {
            if (syncing) return;
            if (!SetEditValue(Properties.CheckValue(spin.Value), true)) UpdateView();
        }
        public decimal Value
        {
            get { return ToDecimal(EditValue); }
            set { EditValue = value; }
        }
        public override object EditValue
        {
            get { return base.EditValue; }
            set { SetEditValue(value == null ? null : (object)Properties.CheckValue(ToDecimal(value)), true); }
        }
        static decimal ToDecimal(object v) { try { return v == null || v is DBNull ? 0m : Convert.ToDecimal(v); } catch (FormatException) { return 0m; } }
        protected override void OnEditValueChanged() { Properties.RaiseValueChanged(this); }
        protected override void UpdateView()
        {
            syncing = true;
            try { spin.Value = Value; } finally { syncing = false; }
        }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return spin.Text; } set { decimal d; if (decimal.TryParse(value, out d)) Value = d; } }
        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            spin.Increment = p.Increment;
            spin.DecimalPlaces = p.IsFloatValue ? DecimalPlacesOf(p.Mask.EditMask) : 0;
            spin.ReadOnly = p.ReadOnly; spin.InterceptArrowKeys = !p.ReadOnly;
            var v = p.CheckValue(Value);
            if (v != Value) EditValue = v; else UpdateView();
        }
        static int DecimalPlacesOf(string mask)
        {
            if (!string.IsNullOrEmpty(mask) && mask.Length > 1 && (mask[0] == 'n' || mask[0] == 'f' || mask[0] == 'N' || mask[0] == 'F')) { int d; if (int.TryParse(mask.Substring(1), out d)) return d; }
            return 2;
        }
        public override void EndInit() { OnPropertiesChanged(); }
    }

    /// <summary>A date editor (DateTimePicker inside).</summary>
    public class DateEdit : BaseEdit
    {
        readonly DateTimePicker picker;
        bool syncing;
        /// <summary>
        /// No popup is shown through Properties here, so its Popup, QueryPopUp and CloseUp events
        /// never fire, and AllowNullInput has no effect. In DevExpress the calendar drop-down
        /// raises these events.
        /// </summary>
        public DateEdit()
        {
            picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };
            picker.ValueChanged += (s, e) => { if (!syncing) SetEditValue(Clamp(picker.Value.Date), true); };
            Controls.Add(picker);
            HookInner(picker);
            base.EditValue = null;
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)PropertiesCore; } }
        public DateTime DateTime
        {
            get { return EditValue is DateTime d ? d : DateTime.MinValue; }
            set { EditValue = value; }
        }
        public override object EditValue
        {
            get { return base.EditValue; }
            set { SetEditValue(value is DateTime d ? (object)Clamp(d) : value == null || value is DBNull ? null : (object)Clamp(Convert.ToDateTime(value)), true); }
        }
        DateTime Clamp(DateTime d)
        {
            if (Properties.MinValue != DateTime.MinValue && d < Properties.MinValue) d = Properties.MinValue;
            if (Properties.MaxValue != DateTime.MinValue && d > Properties.MaxValue) d = Properties.MaxValue;
            return d;
        }
        protected override void UpdateView()
        {
            syncing = true;
            try
            {
                picker.MinDate = Properties.MinValue > DateTimePicker.MinimumDateTime ? Properties.MinValue : DateTimePicker.MinimumDateTime;
                picker.MaxDate = Properties.MaxValue != DateTime.MinValue && Properties.MaxValue < DateTimePicker.MaximumDateTime ? Properties.MaxValue : DateTimePicker.MaximumDateTime;
                if (EditValue is DateTime d && d >= picker.MinDate && d <= picker.MaxDate) picker.Value = d;
            }
            finally { syncing = false; }
        }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return EditValue is DateTime d ? d.ToShortDateString() : ""; } set { DateTime d; if (DateTime.TryParse(value, out d)) DateTime = d; else EditValue = null; } }
        protected override void OnPropertiesChanged() { picker.Enabled = !Properties.ReadOnly; UpdateView(); }
        public override void EndInit() { OnPropertiesChanged(); }
    }

    /// <summary>A colour editor: shows the colour and picks another with a ColorDialog.</summary>
    public class ColorEdit : ButtonEdit
    {
        public ColorEdit() { base.EditValue = Color.Empty; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemColorEdit(); }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)PropertiesCore; } }
        protected override ButtonPredefines DefaultButtonKind { get { return ButtonPredefines.Combo; } }
        public Color Color { get { return EditValue is Color c ? c : EditValue is int i ? Color.FromArgb(i) : Color.Empty; } set { EditValue = value; } }
        public override string GetDisplayText() { var c = Color; return c.IsEmpty ? "" : c.IsNamedColor ? c.Name : string.Format("{0}, {1}, {2}", c.R, c.G, c.B); }
        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (Properties.ReadOnly) return;
            // A modal ColorDialog opens here, and Popup, QueryPopUp and CloseUp are not raised.
            // DevExpress shows its own colour drop-down and raises those events.
            using (var d = new ColorDialog { Color = Color })
                if (d.ShowDialog(FindForm()) == DialogResult.OK) Color = d.Color;
        }
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; box.BackColor = value; } }
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; box.ForeColor = value; } }
    }

    /// <summary>A check box whose caption and settings are in Properties; check boxes sharing a RadioGroupIndex in one parent act as radio buttons.</summary>
    public class CheckEdit : CheckBox, ISupportInitialize
    {
        RepositoryItemCheckEdit properties;
        bool syncing;
        public CheckEdit() { UseProperties(new RepositoryItemCheckEdit()); }
        internal void UseProperties(RepositoryItemCheckEdit item)
        {
            if (properties != null) properties.PropertiesChanged -= Properties_Changed;
            properties = item; properties.PropertiesChanged += Properties_Changed; Properties_Changed(null, EventArgs.Empty);
        }
        public RepositoryItemCheckEdit Properties { get { return properties; } }
        public UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        public bool AutoSizeInLayoutControl { get; set; }
        public object MenuManager { get; set; }
        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }
        public bool EnterMoveNextControl { get; set; }
        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }
        void Properties_Changed(object sender, EventArgs e)
        {
            if (syncing) return;
            syncing = true;
            try { base.Text = properties.Caption; AutoCheck = !properties.ReadOnly && properties.RadioGroupIndex < 0; }
            finally { syncing = false; }
        }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; if (!syncing) { syncing = true; try { properties.Caption = value; } finally { syncing = false; } } } }
        public object EditValue
        {
            get { return CheckState == CheckState.Indeterminate ? properties.ValueGrayed : Checked ? properties.ValueChecked : properties.ValueUnchecked; }
            set
            {
                if (Equals(value, properties.ValueChecked) || (value is bool b && b)) Checked = true;
                else if (value == null || value is DBNull) CheckState = properties.NullStyle == StyleIndeterminate.Checked ? CheckState.Checked : properties.NullStyle == StyleIndeterminate.Unchecked ? CheckState.Unchecked : CheckState.Indeterminate;
                else Checked = false;
            }
        }
        protected override void OnClick(EventArgs e)
        {
            // A radio-group member is checked by a click and never unchecked by one.
            if (properties.RadioGroupIndex >= 0 && !properties.ReadOnly && !Checked) Checked = true;
            base.OnClick(e);
        }
        bool reverting;
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (reverting) return;
            var args = new ChangingEventArgs(Checked ? properties.ValueUnchecked : properties.ValueChecked, EditValue);
            properties.RaiseEditValueChanging(this, args);
            if (args.Cancel) { reverting = true; try { Checked = !Checked; } finally { reverting = false; } return; }
            if (Checked && properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckEdit other && other.properties.RadioGroupIndex == properties.RadioGroupIndex && other.Checked) other.Checked = false;
            base.OnCheckedChanged(e);
            properties.RaiseCheckedChanged(this);
            properties.RaiseEditValueChanged(this);
        }
        public void BeginInit() { }
        public void EndInit() { Properties_Changed(null, EventArgs.Empty); }
    }

    /// <summary>A progress bar with Position and Properties.Minimum/Maximum/Step.</summary>
    public class ProgressBarControl : ProgressBar, ISupportInitialize
    {
        readonly RepositoryItemProgressBar properties;
        public ProgressBarControl() : this(new RepositoryItemProgressBar()) { }
        protected ProgressBarControl(RepositoryItemProgressBar item) { properties = item; properties.PropertiesChanged += (s, e) => Sync(); Sync(); }
        public RepositoryItemProgressBar Properties { get { return properties; } }
        public UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        void Sync()
        {
            int pos = Value;
            // ShowTitle has no effect here, and no text is drawn over the bar. DevExpress shows
            // the position text on the bar when ShowTitle is true.
            base.Minimum = Math.Min(properties.Minimum, properties.Maximum); base.Maximum = Math.Max(properties.Minimum, properties.Maximum); base.Step = properties.Step;
            Value = Math.Max(base.Minimum, Math.Min(base.Maximum, pos));
        }
        public int Position
        {
            get { return Value; }
            set { int v = Math.Max(base.Minimum, Math.Min(base.Maximum, value)); if (v != Value) { Value = v; PositionChanged?.Invoke(this, EventArgs.Empty); } }
        }
        public object EditValue { get { return Position; } set { Position = Convert.ToInt32(value); } }
        public event EventHandler PositionChanged;
        public new void PerformStep() { Position += properties.Step; }
        public new void Increment(int value) { Position += value; }
        public void BeginInit() { }
        public void EndInit() { Sync(); }
    }

    public class MarqueeProgressBarControl : ProgressBarControl
    {
        public MarqueeProgressBarControl() : base(new RepositoryItemMarqueeProgressBar()) { Style = ProgressBarStyle.Marquee; }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        public string Text { get; set; }
    }

    /// <summary>A picture box whose EditValue is its image.</summary>
    public class PictureEdit : PictureBox, ISupportInitialize
    {
        public PictureEdit() { Properties.PropertiesChanged += (s, e) => SizeMode = ToSizeMode(Properties.SizeMode); }
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
        public UserLookAndFeel LookAndFeel { get { return Properties.LookAndFeel; } }
        public object MenuManager { get; set; }
        /// <summary>
        /// A value that is not an Image, such as a byte array, gives an empty picture here.
        /// DevExpress loads images from byte arrays as well.
        /// </summary>
        public object EditValue { get { return Image; } set { Image = value as Image; EditValueChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler EditValueChanged;
        static PictureBoxSizeMode ToSizeMode(PictureSizeMode m)
        {
            // Clip, StretchHorizontal and StretchVertical all fall to Normal here. Squeeze becomes
            // Zoom, which also enlarges small images. DevExpress stretches along one axis for the
            // two Stretch modes, and shows images smaller than the control at actual size under
            // Squeeze.
            switch (m)
            {
                case PictureSizeMode.Stretch: return PictureBoxSizeMode.StretchImage;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: return PictureBoxSizeMode.Zoom;
                default: return PictureBoxSizeMode.Normal;
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A link: clicking raises OpenLink and, unless handled, opens the address.</summary>
    public class HyperLinkEdit : BaseEdit
    {
        readonly LinkLabel link;
        public HyperLinkEdit()
        {
            link = new LinkLabel { Dock = DockStyle.Fill, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            link.LinkClicked += (s, e) => ShowBrowser(EditValue);
            Controls.Add(link);
            HookInner(link);
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemHyperLinkEdit(); }
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)PropertiesCore; } }
        public event OpenLinkEventHandler OpenLink { add { Properties.OpenLink += value; } remove { Properties.OpenLink -= value; } }
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return Convert.ToString(EditValue); } set { EditValue = value; } }
        protected override void UpdateView() { link.Text = Properties.Caption.Length > 0 ? Properties.Caption : Convert.ToString(EditValue); link.LinkColor = Properties.LinkColor; }
        protected override void OnPropertiesChanged() { UpdateView(); }
        public void ShowBrowser(object link)
        {
            var e = new OpenLinkEventArgs(link);
            Properties.RaiseOpenLink(this, e);
            if (!e.Handled && e.EditValue != null) System.Diagnostics.Process.Start(e.EditValue.ToString());
        }
    }

    public class ListBoxControl : ListBox
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class CheckedListBoxControl : CheckedListBox
    {
        public CheckedListBoxControl() { CheckOnClick = true; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void CheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, true); }
    }

    /// <summary>Message boxes: shown with the WinForms MessageBox.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
        /// <summary>
        /// lookAndFeel is ignored here and the plain WinForms box is shown. DevExpress paints its
        /// message box with that look and feel.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class CheckInfoArgs
    {
        public DevExpress.Utils.Drawing.ObjectState State { get; set; }
        public CheckState CheckState { get; set; }
    }

    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; private set; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }
        public DevExpress.Utils.Drawing.ObjectState State { get; set; }
    }

    /// <summary>How a check cell is drawn: CheckInfo.State Disabled draws it greyed.</summary>
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItem item) : base(item) { CheckInfo = new CheckInfoArgs(); }
        public CheckInfoArgs CheckInfo { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Container
{
    /// <summary>Base of controls that host in-place editors (the TreeList).</summary>
    public class EditorContainer : Control
    {
        public EditorContainer() { ToolTipController = null; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }
    }
}
