// Stands in for DevExpress.XtraEditors.Controls (editor buttons, item collections, editor event args and enums).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Search, Clear, Separator }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2 }
    public enum StyleIndeterminate { Grayed, Unchecked, Checked, Inactive, InactiveChecked }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    /// <summary>A button shown at the side of a ButtonEdit.</summary>
    public class EditorButton
    {
        string caption = ""; bool enabled = true, visible = true;
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Width = -1; Shortcut = KeyShortcut.Empty; Appearance = new AppearanceObject(); ToolTip = ""; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
            Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip)
            : this(kind)
        {
            this.caption = caption ?? ""; Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageLocation = imageLocation;
            Image = image; Shortcut = shortcut ?? KeyShortcut.Empty; if (appearance != null) Appearance = appearance; ToolTip = toolTip ?? ""; Tag = tag; SuperTip = superTip;
        }
        internal event EventHandler Changed;
        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Only Caption, Enabled and Visible raise Changed. Setting Kind, Width, Image, IsLeft or
        /// Shortcut on a button already in a collection doesn't update a shown ButtonEdit here
        /// until some other change rebuilds its buttons. In DevExpress every button property
        /// updates the editor.
        /// </summary>
        public ButtonPredefines Kind { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public int Width { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool IsLeft { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public Image Image { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
        internal EditorButtonCollection Collection;
    }

    public class EditorButtonCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
        public int Add(EditorButton button) { return List.Add(button); }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) List.Add(b); }
        public void Insert(int index, EditorButton button) { List.Insert(index, button); }
        public int IndexOf(EditorButton button) { return List.IndexOf(button); }
        public void Remove(EditorButton button) { List.Remove(button); }
        public bool Contains(EditorButton button) { return List.Contains(button); }
        protected override void OnInsertComplete(int index, object value) { ((EditorButton)value).Collection = this; ((EditorButton)value).Changed += Item_Changed; Item_Changed(null, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Collection = null; ((EditorButton)value).Changed -= Item_Changed; Item_Changed(null, EventArgs.Empty); }
        protected override void OnClearComplete() { Item_Changed(null, EventArgs.Empty); }
        void Item_Changed(object sender, EventArgs e) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Items of a combo box editor; tells its owners when it changes.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        int updating;
        public event EventHandler CollectionChanged;
        public virtual object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public void AddRange(ICollection items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public bool Contains(object item) { return List.Contains(item); }
        public void Remove(object item) { List.Remove(item); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (--updating == 0) OnChanged(); }
        protected void OnChanged() { if (updating == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int index, object value) { OnChanged(); }
        protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { OnChanged(); }
        protected override void OnClearComplete() { OnChanged(); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this("", null, -1) { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } set { List[index] = value; } }
        public int Add(ImageComboBoxItem item) { return List.Add(item); }
        public ImageComboBoxItem GetItem(object value) { foreach (ImageComboBoxItem i in List) if (Equals(i.Value, value)) return i; return null; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) : this(value, true, PopupCloseMode.Normal) { }
        public CloseUpEventArgs(object value, bool acceptValue, PopupCloseMode closeMode) { Value = value; AcceptValue = acceptValue; CloseMode = closeMode; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
}
