using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates.Forms
{
    /// <summary>
    /// Builds the templates' small dialogs: lines and links top to bottom, buttons in a row at the
    /// bottom right.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Returns the panel that Line and Link add to.
        /// </summary>
        internal static FlowLayoutPanel Dialog(Form form, string caption, int width, int height)
        {
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(width, height);
            FlowLayoutPanel rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(12) };
            form.Controls.Add(rows);
            return rows;
        }

        internal static Label Line(FlowLayoutPanel rows, string name, string text, bool bold = false)
        {
            // The width limit is the form's client width less the 12-pixel padding on each side,
            // so long text wraps. A height of 0 means no height limit. This needs rows to be on a
            // form already, as Dialog arranges.
            Label label = new Label { Name = name, Text = text, AutoSize = true, MaximumSize = new Size(rows.Parent.ClientSize.Width - 24, 0), Margin = new Padding(3, 3, 3, 6) };
            if (bold)
                label.Font = new Font(label.Font, FontStyle.Bold);
            rows.Controls.Add(label);
            return label;
        }

        /// <summary>A link that opens its web or mail address.</summary>
        internal static LinkLabel Link(FlowLayoutPanel rows, string name, string text, string address)
        {
            LinkLabel link = new LinkLabel { Name = name, Text = text, AutoSize = true };
            link.LinkClicked += (s, e) => RegistratorInfo.Open(address);
            rows.Controls.Add(link);
            return link;
        }

        internal static Button Button(Form form, string name, string text, DialogResult result)
        {
            // The button row is found by its name. The first call creates it and later calls reuse
            // it. With RightToLeft, the first button added sits rightmost.
            FlowLayoutPanel buttons = form.Controls["buttons"] as FlowLayoutPanel;
            if (buttons == null)
            {
                buttons = new FlowLayoutPanel { Name = "buttons", Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(6, 3, 6, 3) };
                form.Controls.Add(buttons);
            }
            // Every button is 90 pixels wide whatever its text.
            Button button = new Button { Name = name, Text = text, DialogResult = result, Width = 90 };
            buttons.Controls.Add(button);
            return button;
        }
    }
}
