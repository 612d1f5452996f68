using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using AddinExpress.AddIns.Templates;

namespace _ExcelCollection
{
  /// <summary>
  /// Options of the collection: a check box per add-in that switches it on or off. OK closes the dialog
  /// with DialogResult.OK; ListAddins then holds every add-in's name with the state of its box.
  /// </summary>
  public class OptionsDialog : XtraForm
  {
    private readonly OptionsTemplate optionsTemplate = new OptionsTemplate { Dock = DockStyle.Fill };
    private readonly List<CheckEdit> checks = new List<CheckEdit>();

    public OptionsDialog(Dictionary<string, bool> addinsActivity)
    {
      Text = "Options";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = MinimizeBox = ShowInTaskbar = false;
      AcceptButton = (IButtonControl)optionsTemplate.ButtomPanel.Controls["btnOK"];
      CancelButton = (IButtonControl)optionsTemplate.ButtomPanel.Controls["btnCancel"];
      FlowLayoutPanel list = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, Padding = new Padding(6) };
      list.Controls.Add(new Label { Text = "Turn the add-ins on or off:", AutoSize = true });
      foreach (KeyValuePair<string, bool> addin in addinsActivity ?? new Dictionary<string, bool>())
      {
        CheckEdit check = new CheckEdit { Name = addin.Key, Checked = addin.Value, AutoSize = true };
        check.Properties.Caption = addin.Key;
        checks.Add(check);
        list.Controls.Add(check);
      }
      optionsTemplate.InnerPanel.Controls.Add(list);
      Controls.Add(optionsTemplate);
      ClientSize = new System.Drawing.Size(420, 80 + 24 * checks.Count);
    }

    /// <summary>Every add-in's name with its on/off state as the boxes show it.</summary>
    public Dictionary<string, bool> ListAddins
    {
      get
      {
        Dictionary<string, bool> result = new Dictionary<string, bool>();
        foreach (CheckEdit check in checks)
          result.Add(check.Name, check.Checked);
        return result;
      }
    }
  }
}
