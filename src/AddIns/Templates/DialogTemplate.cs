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
            AddButtonRow(DockStyle.Bottom, FlowDirection.RightToLeft, "Cancel", "OK");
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
