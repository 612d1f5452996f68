namespace AddinExpress.AddIns.XLSplitNames.Classes
{
    using System.Timers;
    using System.Windows.Forms;

    #region Interface IProgressControl
    /// <summary>
    /// Interface IProgressControl defines the contract for progress bar control.
    /// </summary>
    internal interface IProgressControl
    {
        /// <summary>
        /// This internal copy is a separate type, so an implementation of another IProgressControl
        /// does not satisfy it.
        /// </summary>
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }
    #endregion
}
