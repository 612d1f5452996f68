using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// The frame of every add-in pane: a top row with the caption and the Logo, About, Help,
    /// Support, Options and Activate buttons, the header panel the add-in puts its range box in,
    /// the inner panel, and the bar manager the add-in's bars and menus use.
    /// </summary>
    public class TaskPaneTemplate : HeaderButtonsTemplate
    {
        public BarManager addinBarManager;
        private readonly PanelControl headerPanel = new PanelControl { Name = "Header", Dock = DockStyle.Top, Height = 34 };
        private readonly Label caption = new Label { Name = "lblCaption", AutoSize = true, Visible = false };

        public TaskPaneTemplate() : this(null) { }

        public TaskPaneTemplate(IContainer container)
        {
            addinBarManager = container != null ? new BarManager(container) : new BarManager();
            Controls.Add(headerPanel);
            Controls.SetChildIndex(headerPanel, 1); // docked below the button row, above the inner panel
            HeaderRow.Controls.Add(caption);
        }

        public BarManager AddinBarManager => addinBarManager;
        public PanelControl HeaderPanel => headerPanel;

        /// <summary>Shows the pane's caption (its form's text) in the top row.</summary>
        public bool AdxShowCaption
        {
            get { return caption.Visible; }
            set { caption.Visible = value; }
        }

        public Font AdxCaptionFont
        {
            get { return caption.Font; }
            set { caption.Font = value; }
        }

        /// <summary>The glyph of the Activate button.</summary>
        public Image AdxBlinkGlyph
        {
            get { return Button("Activate").Image; }
            set { Button("Activate").Image = value; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            caption.Text = FindForm()?.Text;
        }
    }
}
