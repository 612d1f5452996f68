using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// The frame of the options dialogs: the inner panel and, at the bottom, the panel with OK and
    /// Cancel. OK sets the form's DialogResult to OK before it raises AdxOkClick; Cancel sets Cancel.
    /// </summary>
    public class OptionsTemplate : TemplateControl
    {
        private readonly FlowLayoutPanel buttomPanel;

        public OptionsTemplate()
        {
            Panel strip = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            Controls.Add(strip);
            buttomPanel = AddButtonRow(DockStyle.Fill, FlowDirection.RightToLeft, "Cancel", "OK");
            buttomPanel.Name = "BPanel";
            strip.Controls.Add(buttomPanel);
            Button("OK").DialogResult = DialogResult.OK;
            Button("Cancel").DialogResult = DialogResult.Cancel;
        }

        public FlowLayoutPanel ButtomPanel => buttomPanel;
    }
}
