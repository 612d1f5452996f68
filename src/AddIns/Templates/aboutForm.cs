using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.Templates.Forms;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// The about box: product name, version, registration state from the licence helper, and
    /// links to the home page, the buy page and the support mail.
    /// </summary>
    public class aboutForm : Form
    {
        private readonly Control centerIn;

        public aboutForm(RegistratorInfo ri) : this(ri, null) { }

        public aboutForm(RegistratorInfo ri, Control centerIn)
        {
            // With no control to center in, the form keeps its default start position.
            this.centerIn = centerIn;
            FlowLayoutPanel rows = DialogLayout.Dialog(this, "About " + ri.ProductName, 380, 210);
            DialogLayout.Line(rows, "lblProduct", ri.ProductName, true);
            DialogLayout.Line(rows, "lblVersion", "Version " + ri.Version);
            DialogLayout.Line(rows, "lblState", ri.LicenceState);
            DialogLayout.Link(rows, "lnkHome", "Home page", ri.HomeUrl);
            // The buy link is shown only while the product is unregistered.
            if (!ri.Registered)
                DialogLayout.Link(rows, "lnkBuy", "Buy now", ri.BuyUrl);
            DialogLayout.Link(rows, "lnkSupport", "Contact support", ri.SupportMail);
            // OK is both the accept and the cancel button, so Enter and Esc both close the form.
            AcceptButton = CancelButton = DialogLayout.Button(this, "btnOK", "OK", DialogResult.OK);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (centerIn != null)
            {
                Rectangle area = centerIn.RectangleToScreen(centerIn.ClientRectangle);
                // The form is centered on the control's client area in screen coordinates. For
                // example, a 400×200 form over an area at (100, 50) sized 800×600 is placed at
                // (300, 250).
                Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
            }
        }
    }
}
