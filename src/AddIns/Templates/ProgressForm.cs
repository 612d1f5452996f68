using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
    public delegate void ProgressMethod(ProgressValueArgs e);

    /// <summary>
    /// What a job run by ProgressForm.DialogExecuteThread sees: the data it was given, the Stop
    /// request (which the job may set too) and the progress it reports.
    /// </summary>
    public class ProgressValueArgs : EventArgs
    {
        private readonly ProgressForm form;
        private volatile bool cancel;
        private int position;
        private int maxValue;
        private string text = string.Empty;

        internal ProgressValueArgs(ProgressForm form, object data)
        {
            this.form = form;
            DataObj = data;
        }

        public object DataObj { get; }

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

        /// <summary>A new maximum restarts the position at 0.</summary>
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; position = 0; form?.Changed(); }
        }

        public string Text
        {
            get { return text; }
            set { text = value; form?.Changed(); }
        }

        internal int Position => position;

        /// <summary>One more step done.</summary>
        public void UpdatePosition()
        {
            position++;
            form?.Changed();
        }
    }

    /// <summary>
    /// Runs a job with a progress window: the job on a worker thread, the window with its Stop
    /// button on the calling thread, which keeps handling its messages until the job ends.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly ProgressBar progressBar = new ProgressBar { Name = "progressBar", Location = new Point(12, 30), Size = new Size(300, 18) };
        private readonly Label lblHint = new Label { Name = "lblHint", Location = new Point(12, 8), Size = new Size(300, 18), Text = "Please wait..." };
        private readonly Button btnStop = new Button { Name = "btnStop", Location = new Point(122, 58), Size = new Size(80, 24), Text = "Stop" };
        private ProgressValueArgs args;
        private int redrawPosted;

        private ProgressForm()
        {
            Text = "Processing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(324, 92);
            Controls.AddRange(new Control[] { lblHint, progressBar, btnStop });
            btnStop.Click += (s, e) => { args.Cancel = true; btnStop.Enabled = false; };
        }

        /// <summary>
        /// Runs progressMethod with data in DataObj and returns when it ends; an exception of the
        /// job is thrown here. Without the window the job runs on the calling thread, so it may use
        /// the caller's controls as it likes.
        /// </summary>
        public static void DialogExecuteThread(ProgressMethod progressMethod, bool showProgressDialog, object data)
        {
            if (!showProgressDialog)
            {
                progressMethod(new ProgressValueArgs(null, data));
                return;
            }
            using (ProgressForm form = new ProgressForm())
            {
                form.args = new ProgressValueArgs(form, data);
                Exception error = null;
                Thread worker = new Thread(() =>
                {
                    try { progressMethod(form.args); }
                    catch (Exception ex) { error = ex; }
                });
                worker.SetApartmentState(ApartmentState.STA);
                // Not modal: a modal window disables the caller's forms, and a disabled form
                // ignores the Close a job may call at its end.
                form.Show();
                worker.Start();
                while (!worker.Join(15))
                    Application.DoEvents();
                Application.DoEvents();
                if (error != null)
                    ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Called by the job's thread; the window redraws on its own thread, once per batch of changes.</summary>
        internal void Changed()
        {
            if (Interlocked.Exchange(ref redrawPosted, 1) == 0)
                BeginInvoke((MethodInvoker)Redraw);
        }

        private void Redraw()
        {
            redrawPosted = 0;
            progressBar.Maximum = Math.Max(args.MaxValue, 1);
            progressBar.Value = Math.Max(0, Math.Min(args.Position, progressBar.Maximum));
            if (args.Text != string.Empty)
                lblHint.Text = args.Text;
        }
    }
}
