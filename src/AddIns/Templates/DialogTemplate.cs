using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// The frame of the add-ins' dialogs: the Logo, About, Help, Support, Options and Activate
    /// buttons at the top, the inner panel, and OK (DialogResult OK) and Cancel (DialogResult
    /// Cancel) at the bottom right; each button raises its Adx...Click event.
    /// </summary>
    public class DialogTemplate : HeaderButtonsTemplate
    {
        public SimpleButton btnCancel;

        public DialogTemplate()
        {
            // The add-ins lay their controls out in an inner panel at (6, 6), 12 narrower and 38 lower than
            // the template: the header buttons share the bottom strip with OK and Cancel, as small glyph buttons.
            Padding = new Padding(6, 6, 6, 0);
            Panel strip = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            Controls.Add(strip);
            strip.Controls.Add(AddButtonRow(DockStyle.Right, FlowDirection.RightToLeft, "Cancel", "OK"));
            HeaderRow.Dock = DockStyle.Left;
            strip.Controls.Add(HeaderRow);
            string[] glyphs = { "H", "i", "?", "@", "O", "K" };
            for (int i = 0; i < HeaderRow.Controls.Count; i++)
            {
                SimpleButton button = (SimpleButton)HeaderRow.Controls[i];
                button.ToolTip = button.Text;
                button.Text = glyphs[i];
                button.AutoSize = false;
                button.Size = new System.Drawing.Size(23, 23);
                button.Margin = new Padding(0, 3, 1, 3);
            }
            ButtonOK.DialogResult = DialogResult.OK;
            btnCancel = Button("Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
        }

        public SimpleButton ButtonOK => Button("OK");
        public SimpleButton ButtonCancel => btnCancel;

        public bool EnableOkButton
        {
            get { return ButtonOK.Enabled; }
            set { ButtonOK.Enabled = value; }
        }

        public string TextOkButton
        {
            get { return ButtonOK.Text; }
            set { ButtonOK.Text = value; }
        }

        public BarItemVisibility ShowSupportButton
        {
            get { return GetVisibility("Support"); }
            set { SetVisibility("Support", value); }
        }
    }
}
