/*
 * Adapts a DevExpress ProgressBarControl to IProgressControl, so code written against that
 * interface can drive this control. Each member forwards directly to the wrapped control.
 */
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.XLDupRemover.Classes
{
    internal class ProgressBarInetrfaceAdapter:IProgressControl
    {
        /// <summary>
        /// The adapter keeps no state of its own, so the wrapped control must outlive it.
        /// </summary>
        private ProgressBarControl progressBar;
        public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
        {
            progressBar = AProgressBar;
        }
        #region IProgressControl Members

        public int Minimum
        {
            get { return progressBar.Properties.Minimum; }
            set { progressBar.Properties.Minimum = value; }
        }

        public int Maximum
        {
            get { return progressBar.Properties.Maximum; }
            set { progressBar.Properties.Maximum = value; }
        }

        public int Position
        {
            // Position lives on the control itself, while Minimum, Maximum and Step are read from
            // and written to its Properties object.
            get { return progressBar.Position; }
            set { progressBar.Position = value; }
        }

        public int Step
        {
            get { return progressBar.Properties.Step; }
            set { progressBar.Properties.Step = value; }
        }

        /// <summary>
        /// Advances the position by the current Step value.
        /// </summary>
        public void PerformStep()
        {
            progressBar.PerformStep();
        }

        #endregion
    }
}
