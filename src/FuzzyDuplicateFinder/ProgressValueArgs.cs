/*
 * Carries progress position, maximum and hint text to a progress display. When built with a
 * ProgressForm it updates that form directly; otherwise it copies the values into unmanaged memory
 * and posts them, with command 1, to the window held in ProgressForm.CurrentHandle, skipping the
 * post when that handle is zero.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AddinExpress.FuzzyDuplicateFinder
{
	public class ProgressValueArgs : EventArgs, IDisposable 
	{
		int position;
		int maxValue;
		string text = string.Empty;
		private ProgressForm owner;

		internal ProgressValueArgs(ProgressForm AOwner)
		{
			this.owner = AOwner;
		}
		
		internal int MaxValue
		{
			get {return this.maxValue;}
			set 
			{
				this.maxValue = value;
				// A new maximum restarts the count at zero.
				this.position = 0;
				if (owner != null)
					this.owner.SetProgressValue(position, maxValue);
				else
					SendParam();
			}
		}

		internal string Text
		{
			get {return this.text;}
			set 
			{
				text = value;
				if (owner != null)
					this.owner.lblHint.Text = text;
				else
					SendParam();
			}
		}

		private void SendParam()
		{
			if (ProgressForm.CurrentHandle != IntPtr.Zero)
			{
				//send value
				ProgressValueParams par;
				par = new ProgressValueParams();
				par.Position = this.position;
				par.MaxValue = this.maxValue;
				par.Text = this.text;
				IntPtr param = Marshal.AllocHGlobal(Marshal.SizeOf(par));
				Marshal.StructureToPtr(par, param, false);
				ProgressForm.MsgProgressCommand.PostMessage(ProgressForm.CurrentHandle,
					(IntPtr)1, //Command
					param);
			}
		}

		internal bool Cancel 
		{
			get
			{
				return ProgressForm.Cancel;
			}
		}

		internal void UpdatePosition()
		{
			if (owner != null)
				owner.SetProgressValue(position, maxValue);
				else
					SendParam();
			// The position is reported before it is incremented, so the first call after MaxValue
			// is set shows 0.
			this.position++;
		}

		internal void UpdatePosition(int aPosition)
		{
			position = aPosition;
			// Positions above the maximum are clamped: with MaxValue 10, passing 12 reports 10.
			if (aPosition > maxValue)
				position = maxValue;

			if (owner != null)
				owner.SetProgressValue(position, maxValue);
			else
				SendParam();

		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
		}

		#endregion
	}
}
