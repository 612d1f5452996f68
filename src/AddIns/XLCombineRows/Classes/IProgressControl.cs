namespace AddinExpress.AddIns.XLCombineRows.Classes
{
    using System.Timers;
    using System.Windows.Forms;

    #region Interface IProgressControl
    /// <summary>
    /// Interface IProgressControl defines the contract for progress bar control.
    /// </summary>
    public interface IProgressControl
    {
        /// <summary>
        /// This is public, unlike the internal copies in other namespaces, so assemblies outside
        /// this one can implement it.
        /// </summary>
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }
    #endregion
}
