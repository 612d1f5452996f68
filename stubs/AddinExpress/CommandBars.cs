// Stand-in for the add-in framework's command bars (toolbars, menus, their controls) and keyboard shortcuts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXChange_EventHandler(object sender);
    public delegate void ADXAction_EventHandler(object sender);

    public class ADXCommandBarControlCollection : ADXCollection<ADXCommandBarControl> { }

    public class ADXCommandBarPopupControlCollection : ADXCommandBarControlCollection { }

    /// <summary>A toolbar or menu bar of the host, holding command bar controls.</summary>
    public class ADXCommandBar : Component
    {
        public ADXCommandBar() { }
        public ADXCommandBar(IContainer container) { container.Add(this); }

        public string CommandBarName { get; set; } = "";
        public string CommandBarTag { get; set; } = "";
        public string Description { get; set; } = "";
        public ADXOfficeHostApp SupportedApps { get; set; }
        public ADXMsoBarPosition Position { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public ADXCommandBarControlCollection Controls { get; } = new ADXCommandBarPopupControlCollection();
    }

    public class ADXMainMenu : ADXCommandBar
    {
        public ADXMainMenu() { }
        public ADXMainMenu(IContainer container) : base(container) { }
        public ADXOfficeHostApp SupportedApp { get; set; }
    }

    /// <summary>Common base of command bar controls.</summary>
    public class ADXCommandBarControl : Component
    {
        public ADXCommandBarControl() { }
        public ADXCommandBarControl(IContainer container) { container.Add(this); }

        public string Caption { get; set; } = "";
        public string ControlTag { get; set; } = Guid.NewGuid().ToString();
        public string TooltipText { get; set; } = "";
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int UpdateCounter { get; set; }
        public int Width { get; set; }
        public object Tag { get; set; }
        public int AfterID { get; set; }
        public ADXOlExplorerItemTypes OlExplorerItemTypes { get; set; }
        public ADXOlInspectorItemTypes OlInspectorItemTypes { get; set; }

        public ADXCommandBarPopup AsPopup { get { return this as ADXCommandBarPopup; } }
        public ADXCommandBarButton AsButton { get { return this as ADXCommandBarButton; } }
        public ADXCommandBarComboBox AsComboBox { get { return this as ADXCommandBarComboBox; } }
        public ADXCommandBarDropDownList AsDropDownList { get { return this as ADXCommandBarDropDownList; } }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton() { }
        public ADXCommandBarButton(IContainer container) : base(container) { }

        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public Image Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public ADXMsoButtonState State { get; set; }
        public string ShortcutText { get; set; } = "";
        public event ADXClick_EventHandler Click;

        /// <summary>A click from the host raises Click.</summary>
        public void RaiseClick() { ADXEvents.Raise(Click, this); }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup() { }
        public ADXCommandBarPopup(IContainer container) : base(container) { }
        public ADXCommandBarPopupControlCollection Controls { get; } = new ADXCommandBarPopupControlCollection();
    }

    /// <summary>An editable combo box on a command bar.</summary>
    public class ADXCommandBarComboBox : ADXCommandBarControl
    {
        public ADXCommandBarComboBox() { }
        public ADXCommandBarComboBox(IContainer container) : base(container) { }

        public string Text { get; set; } = "";
        public ADXMsoComboStyle Style { get; set; }
        public System.Collections.Generic.List<string> Items { get; } = new System.Collections.Generic.List<string>();
        public event ADXChange_EventHandler Change;

        /// <summary>The user typed or picked text in the host: Text is set, then Change runs.</summary>
        public void RaiseChange(string text)
        {
            Text = text;
            ADXEvents.Raise(Change, this);
        }
    }

    /// <summary>A drop-down list on a command bar (a sibling of the combo box).</summary>
    public class ADXCommandBarDropDownList : ADXCommandBarControl
    {
        public ADXCommandBarDropDownList() { }
        public ADXCommandBarDropDownList(IContainer container) : base(container) { }
        public string Text { get; set; } = "";
        public System.Collections.Generic.List<string> Items { get; } = new System.Collections.Generic.List<string>();
    }

    /// <summary>A keyboard shortcut of the host (e.g. "Ctrl+Shift+F") that raises Action.</summary>
    public class ADXKeyboardShortcut : Component
    {
        public ADXKeyboardShortcut() { }
        public ADXKeyboardShortcut(IContainer container) { container.Add(this); }

        public string ShortcutText { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public ADXOfficeHostApp SupportedApps { get; set; }
        public event ADXAction_EventHandler Action;

        /// <summary>The host saw the keys: Action runs if the shortcut is enabled.</summary>
        public void RaiseAction()
        {
            if (Enabled) ADXEvents.Raise(Action, this);
        }
    }
}
