/*
 * Shows a modal progress dialog while long work runs, in two ways. DialogExecute opens the dialog
 * on the calling thread and runs the work from its first Activated event, so the dialog repaints
 * only when the work calls SetProgressValue, which pumps messages. DialogExecuteThread shows the
 * dialog on a new thread and runs the work on the caller, which updates it by posting the
 * registered message to CurrentHandle. Cancellation is a static flag shared by both threads and
 * read through Cancel.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace AddinExpress.FuzzyDuplicateFinder
{
	public class ProgressForm : Form
	{
		/// <summary>
		/// Registered window message carrying a ProgressCommand in WParam; senders post it to
		/// CurrentHandle.
		/// </summary>
		internal static WinAPI.CustomAPIMessage MsgProgressCommand = new WinAPI.CustomAPIMessage("WM_FDF_PROGRESSCOMMAND");
		/// <summary>
		/// Handle of the live dialog, zero when none; DialogExecuteThread polls it to learn that
		/// the dialog thread is ready.
		/// </summary>
		internal static IntPtr CurrentHandle = IntPtr.Zero;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.ProgressBarControl progressBar;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		internal DevExpress.XtraEditors.LabelControl lblHint;

		ProgressMethod OnProgressMethod;
		private bool activated;
		static private Thread thread = null;
		/// <summary>
		/// Held by a dialog thread for its whole life, so a new threaded dialog cannot start until
		/// the previous one has closed.
		/// </summary>
		static private Mutex mutex = new Mutex(false);
		static private bool cancel = false;

		internal static bool Cancel
		{
			get { return cancel; }
		}


		#region Конструктор
		public ProgressForm()
		{
			InitializeComponent();
		}

		protected override CreateParams CreateParams
		{

			get
			{
				// Centres the form on the foreground window: a parent spanning x 100 to 700 and a
				// form 320 wide gives X = 100 + (600 - 320) / 2 = 240.
				CreateParams cp = base.CreateParams;
				IntPtr hForegroundWnd = WinAPI.GetForegroundWindow();
				if (hForegroundWnd != IntPtr.Zero)
				{
					WinAPI.RECT rcParent;
					WinAPI.GetWindowRect(hForegroundWnd, out rcParent);
					cp.X = (int)rcParent.Left + (((int)(rcParent.Right - rcParent.Left) - cp.Width) / 2);
					cp.Y = (int)rcParent.Top + (((int)(rcParent.Bottom - rcParent.Top) - cp.Height) / 2);
				}
				return cp;
			}
		}



		public ProgressForm(ProgressMethod progressMethod)
		{
			InitializeComponent();
			Text = Consts.txtProcessForm;
			activated = false;
			this.Activated += new EventHandler(OnProgressFormActivated);
			if (progressMethod != null)
			{
				this.OnProgressMethod = progressMethod;
			}
		}
		#endregion


		/// <summary>
		/// Without a dialog the work runs directly with arguments that have no form, and the result
		/// is always OK; otherwise the result is whatever closes the dialog.
		/// </summary>
		public static DialogResult DialogExecute(ProgressMethod progressMethod, bool showProgressDialog)
		{
			ProgressForm.CurrentHandle = IntPtr.Zero;
			ProgressForm.cancel = false;

			DialogResult result;
			if (showProgressDialog == false)
			{
				if (progressMethod != null)
				{
					using (ProgressValueArgs e = new ProgressValueArgs(null))
					{
						progressMethod(e);
					}
				}
				return DialogResult.OK;
			}
			else
			{
				ProgressForm progressForm = new ProgressForm(progressMethod);
				result = progressForm.ShowDialog();
				progressForm.Dispose();
				return result;
			}
		}

		public static DialogResult DialogExecuteThread(ProgressMethod progressMethod, bool showProgressDialog)
		{
			ProgressForm.CurrentHandle = IntPtr.Zero;
			ProgressForm.cancel = false;

			if (showProgressDialog == false)
			{
				if (progressMethod != null)
				{
					using (ProgressValueArgs e = new ProgressValueArgs(null))
					{
						progressMethod(e);
					}
				}
				return DialogResult.OK;
			}

			// Blocks while an earlier dialog thread still holds the mutex.
			mutex.WaitOne();
			thread = new Thread(new ParameterizedThreadStart(ProgressForm.OnThreadStart));
			thread.Priority = System.Threading.ThreadPriority.Normal;
			mutex.ReleaseMutex();
			thread.Start();

			if (progressMethod != null)
			{
				using (ProgressValueArgs e = new ProgressValueArgs(null))
				{
					progressMethod(e);
				}
			}

			// Waits until the dialog thread has a handle or has ended, so the terminate message
			// has a target.
			while (thread.IsAlive && ProgressForm.CurrentHandle == IntPtr.Zero)
				Thread.Sleep(1);
			if (thread.IsAlive)
			{
				// Closes the dialog thread once the work ends, after its form has been created.
				MsgProgressCommand.PostMessage(ProgressForm.CurrentHandle, (IntPtr)(int)ProgressCommand.cmdTerminateThread, (IntPtr)0);
			}
			thread = null;

			if (!cancel)
				return DialogResult.OK;
			else
				return DialogResult.Cancel;

		}

		/// <summary>
		/// Runs on the dialog thread. Reading Handle creates the window, so CurrentHandle is valid
		/// before ShowDialog.
		/// </summary>
		private static void OnThreadStart(object obj)
		{
			mutex.WaitOne();
			ProgressForm.cancel = false;
			ProgressForm progressForm = new ProgressForm(null);
			ProgressForm.CurrentHandle = progressForm.Handle;
			progressForm.TopMost = true;
			progressForm.ShowDialog();
			ProgressForm.CurrentHandle = IntPtr.Zero;
			progressForm.Dispose();
			mutex.ReleaseMutex();
		}

		/// <summary>
		/// DoEvents lets the dialog repaint and react to Cancel while the work runs on the same
		/// thread.
		/// </summary>
		internal void SetProgressValue(int pValue, int maxValue)
		{
			if (progressBar.Properties.Maximum != maxValue)
			{
				progressBar.Properties.Maximum = maxValue;
			}
			this.progressBar.Position = pValue;
			Application.DoEvents();
		}

		private void OnProgressFormActivated(object sender, System.EventArgs e)
		{
			ProgressForm.CurrentHandle = this.Handle;
			// Activated can fire again after focus changes, so the flag makes the work run once;
			// setting DialogResult afterwards closes the modal dialog.
			if (OnProgressMethod != null && !activated)
			{
				activated = true;
				Application.DoEvents();
				using (ProgressValueArgs progressArgs = new ProgressValueArgs(this))
				{
					OnProgressMethod(progressArgs);
				}
				this.DialogResult = cancel ? DialogResult.Cancel : DialogResult.OK;
			}
		}

		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			// Only sets the flag; the button's own DialogResult of Cancel closes the dialog.
			cancel = true;
		}

		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{

				cancel = true;
				this.DialogResult = DialogResult.Cancel;
			}
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == MsgProgressCommand)
			{
				switch ((ProgressCommand)(int)m.WParam)
				{
					case ProgressCommand.cmdParamChanged:
						if (m.LParam != IntPtr.Zero)
						{
							// The sender allocates these parameters in unmanaged memory and they
							// are freed here, so the sender must not free them. Empty text and
							// zero or negative numbers leave the current values.
							ProgressValueParams pValueParams = (ProgressValueParams)Marshal.PtrToStructure(m.LParam, typeof(ProgressValueParams));
							string pText = pValueParams.Text;
							if (pText != string.Empty)
							{
								this.lblHint.Text = pText;
							}
							if (pValueParams.MaxValue > 0)
							{
								this.progressBar.Properties.Maximum = pValueParams.MaxValue;
							}
							if (pValueParams.Position > 0)
							{
								this.progressBar.Position = pValueParams.Position;
							}


							Marshal.FreeHGlobal(m.LParam);
						}
						break;
					case ProgressCommand.cmdTerminateThread:
						// Closes the dialog so OnThreadStart can release the mutex.
						this.DialogResult = DialogResult.OK;
						break;
				}
			}
		}
		/// <summary>
		/// Closes the shared mutex; threaded dialogs cannot be shown afterwards.
		/// </summary>
		public static void FreeResource()
		{
			if (mutex != null)
				mutex.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// KeyPreview is enabled so OnFormKeyDown sees Escape before the focused control does.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.lblHint = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(12, 25);
			this.progressBar.Name = "progressBar";
			this.progressBar.Properties.LookAndFeel.SkinName = "Blue";
			this.progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.progressBar.Properties.ShowTitle = true;
			this.progressBar.Size = new System.Drawing.Size(279, 18);
			this.progressBar.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(106, 53);
			this.cancelButton.LookAndFeel.SkinName = "Blue";
			this.cancelButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(84, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// lblHint
			// 
			this.lblHint.Location = new System.Drawing.Point(14, 10);
			this.lblHint.LookAndFeel.SkinName = "Blue";
			this.lblHint.Name = "lblHint";
			this.lblHint.Size = new System.Drawing.Size(12, 13);
			this.lblHint.TabIndex = 2;
			this.lblHint.Text = "...";
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(303, 85);
			this.ControlBox = false;
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "ProgressForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
			((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
