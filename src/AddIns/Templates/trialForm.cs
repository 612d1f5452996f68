using System.Windows.Forms;
using AddinExpress.AddIns.Templates.Forms;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Tells the trial state read from the licence helper. OK (Continue) lets the caller go on and
    /// is offered only while the product is registered or has trial days left; Close is Cancel.
    /// </summary>
    public class trialForm : Form
    {
        public trialForm(RegistratorInfo ri)
        {
            FlowLayoutPanel rows = DialogLayout.Dialog(this, ri.ProductName, 380, 150);
            DialogLayout.Line(rows, "lblProduct", ri.ProductName, true);
            DialogLayout.Line(rows, "lblState", ri.LicenceState);
            DialogLayout.Link(rows, "lnkBuy", "Buy now", ri.BuyUrl);
            CancelButton = DialogLayout.Button(this, "btnClose", "Close", DialogResult.Cancel);
            Button btnContinue = DialogLayout.Button(this, "btnContinue", "Continue", DialogResult.OK);
            btnContinue.Enabled = ri.MayContinue;
            if (btnContinue.Enabled)
                AcceptButton = btnContinue;
        }
    }
}
