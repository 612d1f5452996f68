/*
 * Adapts a DevExpress ProgressBarControl to IProgressControl by forwarding every member to the
 * wrapped control. Minimum, Maximum and Step go through the control's Properties object, while
 * Position is read and written on the control itself. PerformStep advances by the current Step.
 * The adapter keeps no state beyond the control reference.
 */
namespace AddinExpress.AddIns.XLSplitNames.Classes
{
    class ProgressBarInetrfaceAdapter : IProgressControl
    {
        /// <summary>
        /// Stored exactly as passed in. A null control only fails at the first member access, with
        /// a NullReferenceException.
        /// </summary>
        DevExpress.XtraEditors.ProgressBarControl progressBar;
        public ProgressBarInetrfaceAdapter(DevExpress.XtraEditors.ProgressBarControl AProgressBar)
        {
            progressBar = AProgressBar;
        }
        #region IProgressControl Members

        public int Minimum
        {
            get { return progressBar.Properties.Minimum; }
            set {progressBar.Properties.Minimum = value; }
        }

        public int Maximum
        {
            get { return progressBar.Properties.Maximum; }
            set {  progressBar.Properties.Maximum = value; }
        }

        public int Position
        {
            get { return progressBar.Position; }
            set {  progressBar.Position = value; }
        }

        public int Step
        {
            get { return progressBar.Properties.Step; }
            set {  progressBar.Properties.Step = value; }
        }

        public void PerformStep()
        {
            progressBar.PerformStep();
        }

        #endregion
    }
}
