// Stand-in for the add-in framework's Excel task panes (AddinExpress.XL) and its form base (AddinExpress.Extensions.ADXForm).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.Extensions
{
    /// <summary>A form the framework shows in the host; Active tells whether it is the shown, current one.</summary>
    public class ADXForm : Form
    {
        bool active;
        public bool Active { get { return active && Visible; } }

        /// <summary>A pane docked in the host is not a top-level window, so the framework raises its Activated event itself.</summary>
        public new void Activate()
        {
            active = true;
            if (TopLevel) base.Activate(); else { Focus(); OnActivated(EventArgs.Empty); }
        }

        protected override void SetVisibleCore(bool value)
        {
            active = value;
            base.SetVisibleCore(value);
        }
    }
}

namespace AddinExpress.XL
{
    public delegate void ADXBeforeTaskPaneInstanceCreateEventHandler(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e);
    public delegate void ADXBeforeTaskPaneShowEventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);
    public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);
    public delegate void ADXAfterTaskPaneHideEventHandler(object sender, ADXAfterTaskPaneHideEventArgs e);
    public delegate void ADXCloseButtonClickEventHandler(object sender, ADXCloseButtonClickEventArgs e);
    public delegate void ADXPostMessageReceivedEventHandler(object sender, ADXPostMessageReceivedEventArgs e);
    public delegate void ADXBeforeCellEditEventHandler(object sender, ADXBeforeCellEditEventArgs e);
    public delegate void ADXAfterCellEditEventHandler(object sender, ADXAfterCellEditEventArgs e);
    public delegate void ADXKeyFilterEventHandler(object sender, ADXKeyFilterEventArgs e);

    [Flags]
    public enum ADXExcelAllowedDropPositions
    {
        Top = 1, Bottom = 2, Left = 4, Right = 8, Floating = 16,
        tdpTop = Top, tdpBottom = Bottom, tdpLeft = Left, tdpRight = Right, tdpFloating = Floating,
        adxdpLeft = Left, adxdpRight = Right, adxadpLeft = Left, adxadpRight = Right,
        adxExcelAllowedDropOnLeft = Left, adxExcelAllowedDropOnRight = Right, DropLeft = Left, DropRight = Right,
    }

    public enum ADXExcelTaskPanePosition
    {
        Right = 0, Left = 1, Top = 2, Bottom = 3, Floating = 4,
        adxExcelTaskPaneRight = Right, adxtpLeft = Left, adxpLeft = Left, tdpFloating = Floating,
    }

    public enum ADXExcelSplitter { Standard = 0, None = 1, tdsSplitterBar = Standard, adxsNone = None }

    public enum ADXRegionBorderStyle { Standard = 0, None = 1 }

    public enum ADXKeyFilterAction { Default = 0, Disable = 1 }

    public class ADXBeforeTaskPaneInstanceCreateEventArgs : EventArgs
    {
        public ADXBeforeTaskPaneInstanceCreateEventArgs(ADXExcelTaskPanesCollectionItem item) { Item = item; }
        public ADXExcelTaskPanesCollectionItem Item { get; }
        public bool Cancel { get; set; }
    }

    public class ADXBeforeTaskPaneShowEventArgs : EventArgs { }
    public class ADXAfterTaskPaneShowEventArgs : EventArgs { }
    public class ADXAfterTaskPaneHideEventArgs : EventArgs { }
    public class ADXCloseButtonClickEventArgs : EventArgs { public bool CloseForm { get; set; } = true; }
    public class ADXBeforeCellEditEventArgs : EventArgs { }
    public class ADXAfterCellEditEventArgs : EventArgs { }

    public class ADXPostMessageReceivedEventArgs : EventArgs
    {
        public ADXPostMessageReceivedEventArgs(IntPtr wParam, IntPtr lParam) { WParam = wParam; LParam = lParam; }
        public IntPtr WParam { get; }
        public IntPtr LParam { get; }
    }

    public class ADXKeyFilterEventArgs : EventArgs
    {
        public ADXKeyFilterEventArgs(Keys keyData) { KeyCode = keyData & Keys.KeyCode; Control = (keyData & Keys.Control) != 0; Alt = (keyData & Keys.Alt) != 0; Shift = (keyData & Keys.Shift) != 0; }
        public Keys KeyCode { get; }
        public bool Control { get; }
        public bool Alt { get; }
        public bool Shift { get; }
        public ADXKeyFilterAction Action { get; set; }
    }

    /// <summary>The task panes of a module; its ADXBeforeTaskPaneInstanceCreate may cancel the automatic creation of a pane.</summary>
    public class ADXExcelTaskPanesManager : Component
    {
        public ADXExcelTaskPanesManager() { Items = new ADXExcelTaskPanesCollection(this); }
        public ADXExcelTaskPanesManager(IContainer container) : this() { container.Add(this); }

        public event ADXBeforeTaskPaneInstanceCreateEventHandler ADXBeforeTaskPaneInstanceCreate;

        public ADXExcelTaskPanesCollection Items { get; }
        public ADXAddinModule Owner { get; private set; }
        public void SetOwner(ADXAddinModule owner) { Owner = owner; }

        internal bool BeforeInstanceCreate(ADXExcelTaskPanesCollectionItem item)
        {
            var e = new ADXBeforeTaskPaneInstanceCreateEventArgs(item);
            ADXEvents.Raise(ADXBeforeTaskPaneInstanceCreate, this, e);
            return !e.Cancel;
        }
    }

    /// <summary>The items of a manager; an item belongs to the manager it was last added to.</summary>
    public class ADXExcelTaskPanesCollection : ADXCollection<ADXExcelTaskPanesCollectionItem>
    {
        readonly ADXExcelTaskPanesManager manager;
        internal ADXExcelTaskPanesCollection(ADXExcelTaskPanesManager manager) { this.manager = manager; }
        protected override void OnAdded(ADXExcelTaskPanesCollectionItem item) { item.Manager = manager; }
    }

    /// <summary>One task pane class of a module, and the pane created from it.</summary>
    public class ADXExcelTaskPanesCollectionItem : Component
    {
        public ADXExcelTaskPanesCollectionItem() { }
        public ADXExcelTaskPanesCollectionItem(IContainer container) { container.Add(this); }

        public string TaskPaneClassName { get; set; }
        public bool Enabled { get; set; } = true;
        public ADXExcelTaskPanePosition Position { get; set; }
        public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }
        public bool AlwaysShowHeader { get; set; }
        public bool CloseButton { get; set; }
        public bool IsDragDropAllowed { get; set; }
        public bool IsHiddenStateAllowed { get; set; }
        public bool UseOfficeThemeForBackground { get; set; }
        public ADXRegionBorderStyle RegionBorder { get; set; }
        public ADXExcelSplitter Splitter { get; set; }
        public bool RestoreFromMinimizedState { get; set; }
        public ADXExcelTaskPanesManager Manager { get; internal set; }

        /// <summary>The pane created for the host window, or null before it is created.</summary>
        public ADXExcelTaskPane TaskPaneInstance { get; private set; }

        /// <summary>Builds the pane from TaskPaneClassName (without asking ADXBeforeTaskPaneInstanceCreate).</summary>
        protected void CreateTaskPane()
        {
            if (TaskPaneInstance != null && !TaskPaneInstance.IsDisposed) return;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(TaskPaneClassName, false)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("Task pane class not found: " + TaskPaneClassName);
            ADXExcelTaskPane.creating = this;
            try { TaskPaneInstance = (ADXExcelTaskPane)Activator.CreateInstance(type); }
            finally { ADXExcelTaskPane.creating = null; }
        }

        /// <summary>Shows the pane as Excel does: an enabled item creates it unless ADXBeforeTaskPaneInstanceCreate cancels.</summary>
        public void ShowTaskPane()
        {
            if (!Enabled) return;
            if ((TaskPaneInstance == null || TaskPaneInstance.IsDisposed) && (Manager == null || Manager.BeforeInstanceCreate(this)))
                CreateTaskPane();
            if (TaskPaneInstance != null)
            {
                TaskPaneInstance.Show();
                TaskPaneInstance.Activate();
            }
        }

        public void HideTaskPane() { TaskPaneInstance?.Hide(); }

        internal void DisposePane()
        {
            if (TaskPaneInstance != null && !TaskPaneInstance.IsDisposed) TaskPaneInstance.Dispose();
            TaskPaneInstance = null;
        }
    }

    /// <summary>A task pane form; the host docks it in its window (HostDock), tests may just show it.</summary>
    public class ADXExcelTaskPane : AddinExpress.Extensions.ADXForm
    {
        public delegate void ADXSplitterMoveEventHandler(object sender, ADXSplitterMoveEventArgs e);

        /// <summary>The designer's other spelling of the splitter handler: converts to ADXSplitterMoveEventHandler.</summary>
        public sealed class ADXSplitterMoveEvent
        {
            readonly ADXSplitterMoveEventHandler handler;
            public ADXSplitterMoveEvent(ADXSplitterMoveEventHandler handler) { this.handler = handler; }
            public static implicit operator ADXSplitterMoveEventHandler(ADXSplitterMoveEvent e) { return e.handler; }
        }

        public class ADXSplitterMoveEventArgs : EventArgs
        {
            public ADXSplitterMoveEventArgs(Size newRegionSize) { NewRegionSize = newRegionSize; }
            public Size NewRegionSize { get; }
            public bool Cancel { get; set; }
        }

        /// <summary>Set by the host: docks (true) or undocks (false) a pane in its window.</summary>
        public static Action<ADXExcelTaskPane, bool> HostDock;

        [ThreadStatic] internal static ADXExcelTaskPanesCollectionItem creating;
        static readonly List<ADXExcelTaskPane> live = new List<ADXExcelTaskPane>();
        bool docked;

        public ADXExcelTaskPane()
        {
            Item = creating;
            live.Add(this);
        }

        public ADXExcelTaskPane(IContainer container) : this() { container?.Add(this); }

        public ADXExcelTaskPanesCollectionItem Item { get; }
        /// <summary>The host's Application, from the module owning the pane's manager.</summary>
        public object ExcelAppObj { get { return (Item?.Manager?.Owner ?? ADXAddinModule.CurrentInstance)?.HostApplication; } }
        public int AdxAutoSizeWidthPixels { get; set; }

        public event ADXBeforeTaskPaneShowEventHandler ADXBeforeTaskPaneShow;
        public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;
        public event ADXAfterTaskPaneHideEventHandler ADXAfterTaskPaneHide;
        public event ADXCloseButtonClickEventHandler ADXCloseButtonClick;
        public event ADXSplitterMoveEventHandler ADXSplitterMove;
        public event ADXPostMessageReceivedEventHandler ADXPostMessageReceived;
        public event ADXBeforeCellEditEventHandler ADXBeforeCellEdit;
        public event ADXAfterCellEditEventHandler ADXAfterCellEdit;
        public event ADXKeyFilterEventHandler ADXKeyFilter;

        bool? visibleInBeforeShow;

        /// <summary>Shown: ADXBeforeTaskPaneShow runs (Visible set by its handlers decides whether the pane shows), the host docks the pane (first time), ADXAfterTaskPaneShow runs; hidden: ADXAfterTaskPaneHide.</summary>
        protected override void SetVisibleCore(bool value)
        {
            if (visibleInBeforeShow.HasValue) { visibleInBeforeShow = value; return; }
            bool was = Visible;
            if (value && !was)
            {
                visibleInBeforeShow = true;
                try { ADXEvents.Raise(ADXBeforeTaskPaneShow, this, new ADXBeforeTaskPaneShowEventArgs()); }
                finally { value = visibleInBeforeShow.Value; visibleInBeforeShow = null; }
                if (!value) return;
                if (!docked && HostDock != null)
                {
                    docked = true;
                    HostDock(this, true);
                }
            }
            base.SetVisibleCore(value);
            if (value && !was) ADXEvents.Raise(ADXAfterTaskPaneShow, this, new ADXAfterTaskPaneShowEventArgs());
            else if (!value && was) ADXEvents.Raise(ADXAfterTaskPaneHide, this, new ADXAfterTaskPaneHideEventArgs());
        }

        /// <summary>Posts a message to the pane; it arrives as ADXPostMessageReceived.</summary>
        public void ADXPostMessage(IntPtr wParam, IntPtr lParam)
        {
            var e = new ADXPostMessageReceivedEventArgs(wParam, lParam);
            if (IsHandleCreated && Application.MessageLoop) BeginInvoke((Action)(() => ADXEvents.Raise(ADXPostMessageReceived, this, e)));
            else ADXEvents.Raise(ADXPostMessageReceived, this, e);
        }

        /// <summary>The pane header's close button: ADXCloseButtonClick runs, then the pane hides unless a handler cleared CloseForm.</summary>
        public void RaiseCloseButtonClick()
        {
            var e = new ADXCloseButtonClickEventArgs();
            ADXEvents.Raise(ADXCloseButtonClick, this, e);
            if (e.CloseForm) Hide();
        }

        /// <summary>The host's splitter was dragged to the given size; false when a handler cancelled it.</summary>
        public bool RaiseSplitterMove(Size newRegionSize)
        {
            var e = new ADXSplitterMoveEventArgs(newRegionSize);
            ADXEvents.Raise(ADXSplitterMove, this, e);
            return !e.Cancel;
        }

        /// <summary>Excel entered (before = true) or left cell edit mode: every live pane is told.</summary>
        public static void RaiseCellEdit(bool before)
        {
            foreach (ADXExcelTaskPane pane in live.ToArray())
            {
                if (before) ADXEvents.Raise(pane.ADXBeforeCellEdit, pane, new ADXBeforeCellEditEventArgs());
                else ADXEvents.Raise(pane.ADXAfterCellEdit, pane, new ADXAfterCellEditEventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            live.Remove(this);
            if (disposing && docked) HostDock?.Invoke(this, false);
            base.Dispose(disposing);
        }
    }
}
