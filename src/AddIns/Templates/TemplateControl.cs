using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// What the pane, dialog and options templates share: the inner panel the add-in fills, the
    /// look and feel, and the buttons (About, Help, Support, Options, Activate, Logo, OK, Cancel)
    /// that raise the Adx...Click events.
    /// </summary>
    public class TemplateControl : UserControl
    {
        public delegate void ClickEventHandler(object sender, EventArgs e);

        public event ClickEventHandler AdxAboutClick;
        public event ClickEventHandler AdxHelpClick;
        public event ClickEventHandler AdxSupportClick;
        public event ClickEventHandler AdxOptionsClick;
        public event ClickEventHandler AdxActivateClick;
        public event ClickEventHandler AdxLogoClick;
        public event ClickEventHandler AdxOkClick;
        public event ClickEventHandler AdxCancelClick;

        private readonly Dictionary<string, SimpleButton> buttons = new Dictionary<string, SimpleButton>();
        private readonly PanelControl innerPanel = new PanelControl { Name = "Panel", Dock = DockStyle.Fill };

        public TemplateControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Controls.Add(innerPanel);
        }

        public PanelControl InnerPanel => innerPanel;
        public UserLookAndFeel LookAndFeel { get; }

        /// <summary>A row of buttons named btnAbout, btnHelp... whose clicks raise the matching events.</summary>
        protected FlowLayoutPanel AddButtonRow(DockStyle dock, FlowDirection direction, params string[] names)
        {
            FlowLayoutPanel row = new FlowLayoutPanel { Dock = dock, FlowDirection = direction, AutoSize = true };
            foreach (string name in names)
            {
                SimpleButton button = new SimpleButton { Name = "btn" + name, Text = name == "Logo" ? "Home" : name, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Tag = BarItemVisibility.Always };
                buttons[name] = button;
                button.Click += (s, e) => OnButtonClick(name);
                row.Controls.Add(button);
            }
            Controls.Add(row);
            return row;
        }

        protected virtual void OnButtonClick(string name)
        {
            ClickEventHandler handler =
                name == "About" ? AdxAboutClick : name == "Help" ? AdxHelpClick : name == "Support" ? AdxSupportClick :
                name == "Options" ? AdxOptionsClick : name == "Activate" ? AdxActivateClick : name == "Logo" ? AdxLogoClick :
                name == "OK" ? AdxOkClick : AdxCancelClick;
            handler?.Invoke(this, EventArgs.Empty);
        }

        protected SimpleButton Button(string name) => buttons[name];

        protected BarItemVisibility GetVisibility(string name) => (BarItemVisibility)buttons[name].Tag;

        protected void SetVisibility(string name, BarItemVisibility value)
        {
            SimpleButton button = buttons[name];
            button.Tag = value;
            button.Visible = value != BarItemVisibility.Never;
        }
    }

    /// <summary>
    /// A template with the top row of Logo, About, Help, Support, Options and Activate buttons:
    /// the base of the pane and dialog templates.
    /// </summary>
    public class HeaderButtonsTemplate : TemplateControl
    {
        public HeaderButtonsTemplate()
        {
            HeaderRow = AddButtonRow(DockStyle.Top, FlowDirection.LeftToRight, "Logo", "About", "Help", "Support", "Options", "Activate");
        }

        protected FlowLayoutPanel HeaderRow { get; }

        public BarItemVisibility ShowActivateButton
        {
            get { return GetVisibility("Activate"); }
            set { SetVisibility("Activate", value); }
        }

        public BarItemVisibility ShowOptionsButton
        {
            get { return GetVisibility("Options"); }
            set { SetVisibility("Options", value); }
        }
    }
}
