// Stands in for DevExpress.XtraEditors.Repository (editor settings shared by an editor and by in-place editors of a TreeList column).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings and events of an editor; the editor's own events are those of its Properties.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        internal event EventHandler PropertiesChanged;
        public RepositoryItem()
        {
            Appearance = new AppearanceObject(); AppearanceReadOnly = new AppearanceObject(); AppearanceDisabled = new AppearanceObject(); AppearanceFocused = new AppearanceObject();
            LookAndFeel = new UserLookAndFeel(this); DisplayFormat = new FormatInfo(); EditFormat = new FormatInfo(); Mask = new DevExpress.XtraEditors.Mask.MaskProperties();
        }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; private set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public string Name { get; set; } = "";
        public BorderStyles BorderStyle { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Buffered is stored but has no effect here, so EditValueChanged always fires at once. In
        /// DevExpress, Buffered delays the event until the user pauses.
        /// </summary>
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public virtual string EditorTypeName { get { return "TextEdit"; } }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); }
        protected internal void OnPropertiesChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Items that don't override this method get a TextEdit here. That covers the check,
        /// progress bar and picture items. DevExpress creates the matching editor for each item.
        /// </summary>
        public virtual BaseEdit CreateEditor() { var e = new TextEdit(); e.UseProperties(this); return e; }
        public virtual string GetDisplayText(object editValue) { return DisplayFormat.GetDisplayText(editValue); }
        public virtual void BeginInit() { }
        public virtual void EndInit() { OnPropertiesChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; char passwordChar;
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get; set; }
        public override BaseEdit CreateEditor() { var e = new TextEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public override BaseEdit CreateEditor() { var e = new MemoEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); Buttons.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        /// <summary>
        /// Both events fire on the click here, ButtonPressed first. In DevExpress, ButtonPressed
        /// fires when the mouse button goes down and ButtonClick when it is released over the
        /// button.
        /// </summary>
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonPressed?.Invoke(sender, e); ButtonClick?.Invoke(sender, e); }
        public override BaseEdit CreateEditor() { var e = new ButtonEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public bool ShowDropDown { get; set; } = true;
        public event CloseUpEventHandler CloseUp;
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp;
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { CloseUp?.Invoke(sender, e); }
        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }
        internal bool RaiseQueryPopUp(object sender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(sender, e); return !e.Cancel; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items = CreateItems(); Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        protected virtual ComboBoxItemCollection CreateItems() { return new ComboBoxItemCollection(); }
        public ComboBoxItemCollection Items { get; private set; }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        /// <summary>
        /// ImmediatePopup, AutoComplete, Sorted and DropDownItemHeight are stored but ComboBoxEdit
        /// never reads them here. In DevExpress they open the list on typing, complete typed text,
        /// sort the list and set the row height.
        /// </summary>
        public bool ImmediatePopup { get; set; }
        public bool AutoComplete { get; set; } = true;
        public bool Sorted { get; set; }
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public event ListBoxDrawItemEventHandler DrawItem;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal bool HasDrawItem { get { return DrawItem != null; } }
        internal void RaiseDrawItem(object sender, ListBoxDrawItemEventArgs e) { DrawItem?.Invoke(sender, e); }
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        public override BaseEdit CreateEditor() { var e = new ComboBoxEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        protected override ComboBoxItemCollection CreateItems() { return new ImageComboBoxItemCollection(); }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public override string GetDisplayText(object editValue) { var i = Items.GetItem(editValue); return i != null ? i.Description : base.GetDisplayText(editValue); }
        public override BaseEdit CreateEditor() { var e = new ImageComboBoxEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal minValue, maxValue, increment = 1; bool isFloatValue = true;
        public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get { return increment; } set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnPropertiesChanged(); } }
        public override string EditorTypeName { get { return "SpinEdit"; } }
        public event EventHandler ValueChanged;
        internal void RaiseValueChanged(object sender) { ValueChanged?.Invoke(sender, EventArgs.Empty); }
        /// <summary>Value limited to MinValue..MaxValue (no limit when both are 0) and to whole numbers unless IsFloatValue.</summary>
        internal decimal CheckValue(decimal v)
        {
            if (!isFloatValue) v = Math.Round(v);
            if (minValue != 0 || maxValue != 0) { if (v < minValue) v = minValue; if (v > maxValue) v = maxValue; }
            return v;
        }
        public override BaseEdit CreateEditor() { var e = new SpinEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        DateTime minValue = DateTime.MinValue, maxValue = DateTime.MinValue;
        public DateTime MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public DateTime MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public override string EditorTypeName { get { return "DateEdit"; } }
        public override BaseEdit CreateEditor() { var e = new DateEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public override BaseEdit CreateEditor() { var e = new ColorEdit(); e.UseProperties(this); return e; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = ""; int radioGroupIndex = -1; CheckStyles checkStyle;
        public string Caption { get { return caption; } set { caption = value ?? ""; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get { return radioGroupIndex; } set { radioGroupIndex = value; OnPropertiesChanged(); } }
        public StyleIndeterminate NullStyle { get; set; }
        public bool AutoWidth { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public override string EditorTypeName { get { return "CheckEdit"; } }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); CheckStateChanged?.Invoke(sender, EventArgs.Empty); }
        public override string GetDisplayText(object editValue) { return ""; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100, step = 10;
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return step; } set { step = value; OnPropertiesChanged(); } }
        public bool ShowTitle { get; set; }
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemProgressBar
    {
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
        public override string EditorTypeName { get { return "PictureEdit"; } }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public Color LinkColor { get; set; } = Color.Blue;
        public string Caption { get; set; } = "";
        public event OpenLinkEventHandler OpenLink;
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); }
        public override string EditorTypeName { get { return "HyperLinkEdit"; } }
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public int Add(RepositoryItem item) { return List.Add(item); }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}
