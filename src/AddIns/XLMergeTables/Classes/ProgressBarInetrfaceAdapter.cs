/*
 * Lets progress-reporting code drive a DevExpress ProgressBarControl through the IProgressControl
 * interface without depending on the control type. Minimum, Maximum and Step are read and written
 * on the control's Properties object, while Position and PerformStep go to the control itself, so
 * no value is cached here and the control stays the single source of truth.
 */
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.XLMergeTables.Classes {
    internal class ProgressBarInetrfaceAdapter : IProgressControl {

        private ProgressBarControl progressBar;

        /// <summary>
        /// The control is stored as given and is not null-checked, so with a null argument the
        /// first member access throws.
        /// </summary>
        public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar) {
            this.progressBar = AProgressBar;
        }
 
        #region IProgressControl Members

        public int Minimum {
            get {
                return this.progressBar.Properties.Minimum;
            }
            set {
                this.progressBar.Properties.Minimum = value;
            }
        }

        public int Maximum {
            get {
                return this.progressBar.Properties.Maximum;
            }
            set {
                this.progressBar.Properties.Maximum = value;
            }
        }

        public int Position {
            get {
                return this.progressBar.Position;
            }
            set {
                this.progressBar.Position = value;
            }
        }

        public int Step {
            get {
                return this.progressBar.Properties.Step;
            }
            set {
                this.progressBar.Properties.Step = value;
            }
        }

        public void PerformStep() {
            this.progressBar.PerformStep();
        }

        #endregion
    }
}
