/*
 * Declares an internal progress-control contract: minimum, maximum, position and step properties,
 * plus a PerformStep call.
 */
namespace AddinExpress.AddIns.XLDupRemover.Classes
{
    using System.Timers;
    using System.Windows.Forms;

    internal interface IProgressControl
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }
}
