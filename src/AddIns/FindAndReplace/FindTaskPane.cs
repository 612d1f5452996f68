using System;
using System.Drawing;
using AddinExpress.XL;

namespace AddinExpress.AddIns.FindAndReplace
{
    public partial class FindTaskPane
    {
        /// <summary>
        /// The pane itself holds no controls: FindPanel is created when the pane is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(320, 640);
            this.Name = "FindTaskPane";
            this.Text = "Advanced Find and Replace";
            this.ADXBeforeTaskPaneShow += new ADXBeforeTaskPaneShowEventHandler(this.FindTaskPane_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ADXAfterTaskPaneHideEventHandler(this.FindTaskPane_ADXAfterTaskPaneHide);
            this.ADXSplitterMove += new ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.FindTaskPane_ADXSplitterMove);
            this.ADXCloseButtonClick += new ADXCloseButtonClickEventHandler(this.FindTaskPane_ADXCloseButtonClick);
            this.ADXBeforeCellEdit += new ADXBeforeCellEditEventHandler(this.FindTaskPane_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new ADXAfterCellEditEventHandler(this.FindTaskPane_ADXAfterCellEdit);
            this.Activated += new EventHandler(this.FindTaskPane_Activated);
            this.Load += new EventHandler(this.FindTaskPane_Load);
            this.Resize += new EventHandler(this.FindTaskPane_Resize);
            this.ResumeLayout(false);
        }
    }
}
