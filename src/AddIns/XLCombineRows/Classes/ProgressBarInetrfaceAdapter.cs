/*
 * Adapts a DevExpress ProgressBarControl to IProgressControl by forwarding every member to the
 * wrapped control. Minimum, Maximum and Step read and write the control's Properties object, while
 * Position goes to the control itself. The adapter stores nothing but the control reference, so
 * every value read back is whatever the control currently holds.
 */
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.XLCombineRows.Classes {
  public class ProgressBarInetrfaceAdapter : IProgressControl {
    /// <summary>
    /// The wrapped control; every member dereferences it, so it must be set before any member is
    /// used.
    /// </summary>
    DevExpress.XtraEditors.ProgressBarControl progressBar;
    public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar) {
      progressBar = AProgressBar;
    }
    public int Minimum {
      get {
        return progressBar.Properties.Minimum;
      }
      set {
        progressBar.Properties.Minimum = value;
      }
    }
    public int Maximum {
      get {
        return progressBar.Properties.Maximum;
      }
      set {
        progressBar.Properties.Maximum = value;
      }
    }


    #region IProgressControl Members


    /// <summary>
    /// Unlike the other members, Position lives on the control itself rather than on its Properties
    /// object.
    /// </summary>
    public int Position {
      get {
        return progressBar.Position;
      }
      set {
        progressBar.Position = value;
      }
    }

    public int Step {
      get {
        return progressBar.Properties.Step;
      }
      set {
        progressBar.Properties.Step = value;
      }
    }

    #endregion

    #region IProgressControl Members

    /// <summary>
    /// Forwards directly; the adapter adds no stepping logic of its own.
    /// </summary>
    public void PerformStep() {
      progressBar.PerformStep();
    }

    #endregion
  }
}
