// Stands in for DevExpress.Utils, DevExpress.LookAndFeel, DevExpress.Skins, DevExpress.UserSkins and DevExpress.Data (appearance, look-and-feel and skin registration keep what they are given).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
    }

    /// <summary>Style of a control part: colours, font and text layout, kept as given.</summary>
    public class AppearanceObject
    {
        Font font;
        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }
        public event EventHandler Changed;
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// Only the Font setter raises Changed here; in DevExpress, changes to the other appearance
        /// properties raise it too.
        /// </summary>
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; Options.UseFont = value != null; Changed?.Invoke(this, EventArgs.Empty); } }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        /// <summary>
        /// TextOptions.Trimming, Options.UseBorderColor, UseTextOptions and UseImage are not copied
        /// here, unlike DevExpress, whose Assign copies the whole appearance.
        /// </summary>
        public void Assign(AppearanceObject source)
        {
            BackColor = source.BackColor; BackColor2 = source.BackColor2; ForeColor = source.ForeColor; BorderColor = source.BorderColor;
            font = source.font; Image = source.Image; GradientMode = source.GradientMode;
            Options.UseBackColor = source.Options.UseBackColor; Options.UseForeColor = source.Options.UseForeColor; Options.UseFont = source.Options.UseFont;
            TextOptions.HAlignment = source.TextOptions.HAlignment; TextOptions.VAlignment = source.TextOptions.VAlignment; TextOptions.WordWrap = source.TextOptions.WordWrap;
        }
        public StringFormat GetStringFormat()
        {
            var f = new StringFormat();
            f.Alignment = TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            f.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (TextOptions.WordWrap != WordWrap.Wrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            // Trimming is always ellipsis-by-character here, whatever TextOptions.Trimming holds;
            // DevExpress follows that setting.
            f.Trimming = StringTrimming.EllipsisCharacter;
            return f;
        }
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            cache.DrawString(text, Font, cache.GetSolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor), bounds, GetStringFormat());
        }
        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            if (!BackColor.IsEmpty) cache.FillRectangle(cache.GetSolidBrush(BackColor), bounds);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    /// <summary>Drawing helper handed to custom-draw handlers.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; private set; }
        /// <summary>
        /// Each call makes a new brush that is never disposed, and Dispose below does nothing; the
        /// DevExpress cache keeps its brushes and frees them when it is disposed.
        /// </summary>
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
        public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
        public void FillRectangle(Color color, Rectangle r) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen pen, Rectangle r) { Graphics.DrawRectangle(pen, r); }
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat format) { Graphics.DrawString(s, font, brush, r, format); }
        public void DrawString(string s, Font font, Brush brush, RectangleF r, StringFormat format) { Graphics.DrawString(s, font, brush, r, format); }
        public void Dispose() { }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public string GetDisplayText(object value)
        {
            if (value == null) return "";
            if (FormatString.Length > 0 && value is IFormattable f) return f.ToString(FormatString, null);
            return value.ToString();
        }
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return Key == Keys.None ? "" : Key.ToString(); }
    }

    public class ImageCollection : Component
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public System.Collections.Generic.List<Image> Images { get; } = new System.Collections.Generic.List<Image>();
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
    }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTip
    {
        public System.Collections.Generic.List<ToolTipItem> Items { get; } = new System.Collections.Generic.List<ToolTipItem>();
        public override string ToString() { return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text)); }
    }

    /// <summary>Shows tool tips for controls through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        /// <summary>
        /// This appearance is kept but never applied to the tips shown, unlike DevExpress's
        /// controller, which styles its tips with it.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void SetToolTip(Control control, string text) { tip.SetToolTip(control, text); }
        public string GetToolTip(Control control) { return tip.GetToolTip(control); }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}

namespace DevExpress.Utils.Win
{
    /// <summary>A control that owns a drop-down window.</summary>
    public interface IPopupControl
    {
        Control PopupWindow { get; }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>Look and feel of a control; keeps skin and style, and follows the default one while UseDefaultLookAndFeel.</summary>
    public class UserLookAndFeel
    {
        static UserLookAndFeel defaultLookAndFeel;
        string skinName = "DevExpress Style";
        LookAndFeelStyle style = LookAndFeelStyle.Skin;
        bool useDefault = true;
        readonly UserLookAndFeel parent;

        public UserLookAndFeel(object owner) { Owner = owner; if (owner != null) parent = Default; if (parent != null) parent.StyleChanged += (s, e) => { if (useDefault) OnStyleChanged(); }; }
        public static UserLookAndFeel Default { get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null)); } }
        public object Owner { get; private set; }
        public event EventHandler StyleChanged;
        public string SkinName { get { return skinName; } set { if (skinName != value) { skinName = value; OnStyleChanged(); } } }
        public LookAndFeelStyle Style { get { return style; } set { if (style != value) { style = value; OnStyleChanged(); } } }
        public bool UseDefaultLookAndFeel { get { return useDefault; } set { if (useDefault != value) { useDefault = value; OnStyleChanged(); } } }
        public bool UseWindowsXPTheme { get; set; }
        public string ActiveSkinName { get { return useDefault && parent != null ? parent.ActiveSkinName : skinName; } }
        public LookAndFeelStyle ActiveStyle { get { return useDefault && parent != null ? parent.ActiveStyle : style; } }
        public void SetSkinStyle(string skinName) { style = LookAndFeelStyle.Skin; useDefault = false; SkinName = skinName; }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName)
        {
            this.style = style; UseWindowsXPTheme = useWindowsXPTheme; useDefault = useDefaultLookAndFeel; this.skinName = skinName; OnStyleChanged();
        }
        public void Assign(UserLookAndFeel source) { SetStyle(source.style, source.UseWindowsXPTheme, source.useDefault, source.skinName); }
        protected virtual void OnStyleChanged() { StyleChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Component whose LookAndFeel is the application's default look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}

namespace DevExpress.Skins
{
    /// <summary>Keeps the skin assemblies registered.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        /// <summary>
        /// Does nothing here; in DevExpress it lets forms take the skin.
        /// </summary>
        public static void EnableFormSkins() { }
        public System.Collections.Generic.List<Assembly> RegisteredAssemblies { get; } = new System.Collections.Generic.List<Assembly>();
        public void RegisterAssembly(Assembly assembly) { if (!RegisteredAssemblies.Contains(assembly)) RegisteredAssemblies.Add(assembly); }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { return new Skin(lookAndFeel.ActiveSkinName); }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>The skin library type: its assembly is the one registered with the skin manager.</summary>
    public class IxnenexSP { }
}

// A namespace the add-ins import but take nothing from: it is seen only through a type in it.
namespace DevExpress.Data { internal static class NamespaceDoc { } }
