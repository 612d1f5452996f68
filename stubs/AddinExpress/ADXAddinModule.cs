// Stand-in for the add-in framework's module (AddinExpress.MSO.ADXAddinModule) and its host connection.
//
// Host API (what Excel does through IDTExtensibility2, and what the host window needs):
//   module.ConnectToHost(object application)  sets the host fields (hostVersion "14.0", applicationType Excel),
//       connects the ADXExcelAppEvents components of module.GetContainer() to the Application's events, then
//       raises AddinInitialize, OnRibbonBeforeLoad, AddinStartupComplete.
//   module.DisconnectFromHost()               raises AddinBeginShutdown, disposes the created task panes,
//       raises AddinFinalize and stops forwarding Excel events.
//   module.HostComponents                     the components of module.GetContainer() (every module overrides
//       GetContainer to return its own `components`): ADXRibbonTab (Controls: groups, their Controls: buttons,
//       combo boxes...), ADXCommandBar (Controls), ADXKeyboardShortcut, ADXExcelTaskPanesCollectionItem.
//       The root module sites every merged control in its own container, so the host lists the root only.
//   module.FindRibbonControl(id)              the ribbon control with that Id (tabs > groups > controls).
//   Ribbon controls: Id, Caption, Visible, Enabled, Pressed (buttons), GetImage() (Glyph or ImageList[Image]);
//   command bar controls: Caption, ControlTag, Visible, Enabled; shortcuts: ShortcutText (e.g. "Ctrl+Shift+F"), Enabled.
//   ADXRibbonButton.RaiseClick()               raises OnClick(sender, control, Pressed);
//   ADXRibbonComboBox.RaiseChange(text)        sets Text, raises OnChange;
//   ADXCommandBarButton.RaiseClick(), ADXCommandBarComboBox.RaiseChange(text), ADXKeyboardShortcut.RaiseAction().
//   ADXExcelTaskPanesCollectionItem.ShowTaskPane() (an enabled item creates its pane unless the manager's
//       ADXBeforeTaskPaneInstanceCreate cancels, then shows and activates it), HideTaskPane(), TaskPaneInstance, Position;
//   ADXExcelTaskPane.HostDock (static Action<ADXExcelTaskPane,bool>): called with true before a pane is first
//       shown (the host docks the form in its window) and with false when it is disposed;
//   ADXExcelTaskPane.RaiseCloseButtonClick() (pane header's close button), RaiseSplitterMove(Size) (false when
//       cancelled), static RaiseCellEdit(bool before) (the grid starts/ends editing a cell).
//   Module.SendMessage and ADXExcelTaskPane.ADXPostMessage are delivered later when a message loop runs, else at once.
// Each handler of a raised event runs on its own: an exception in one is written to Console.Error and the
// others still run (ADXEvents.Raise).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXUninstallControls_EventHandler(object sender, ADXOfficeHostApp hostApp, object hostAppObj);
    public delegate void OfficeColorSchemeChanged_EventHandler(object sender, OfficeColorScheme theme);
    public delegate void ADXRibbonBeforeLoad_EventHandler(object sender, ADXRibbonBeforeLoadEventArgs e);
    public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);

    public class ADXRibbonBeforeLoadEventArgs : EventArgs { }

    public class ADXSendMessageEventArgs : EventArgs
    {
        public ADXSendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam) { Message = message; WParam = wParam; LParam = lParam; }
        public int Message { get; }
        public IntPtr WParam { get; }
        public IntPtr LParam { get; }
    }

    /// <summary>Raises an event one handler at a time; a failing handler is reported and skipped.</summary>
    public static class ADXEvents
    {
        public static void Raise(Delegate handlers, params object[] args)
        {
            if (handlers == null) return;
            foreach (Delegate d in handlers.GetInvocationList())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { Console.Error.WriteLine(ex.InnerException ?? ex); }
            }
        }

        /// <summary>Runs the action later on the UI thread when a message loop runs, else at once (as a posted message would).</summary>
        internal static void Post(Action action)
        {
            SynchronizationContext ctx = SynchronizationContext.Current;
            if (Application.MessageLoop && ctx != null) ctx.Post(_ => action(), null);
            else action();
        }
    }

    /// <summary>Routes SendMessage of a module to the OnSendMessage of the module that owns the window.</summary>
    internal sealed class ADXMessageWindow
    {
        internal ADXMessageWindow(ADXAddinModule owner) { Owner = owner; }
        internal readonly ADXAddinModule Owner;
    }

    public class ADXAddinModule : Component
    {
        // Host state; the root module copies these into its sub-modules by reflection.
        private object applicationObject;
        private string hostVersion;
        private ADXOfficeHostApp applicationType;
        private object nativeWindow;
        private OfficeColorScheme msoColorScheme = OfficeColorScheme.Silver;

        private static ADXAddinModule currentInstance;

        public ADXAddinModule()
        {
            nativeWindow = new ADXMessageWindow(this);
            if (currentInstance == null) currentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get { return currentInstance; } }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXEvents_EventHandler AddinFinalize;
        public event ADXSendMessage_EventHandler OnSendMessage;
        public event OfficeColorSchemeChanged_EventHandler OfficeColorSchemeChanged;
        public event ADXRibbonBeforeLoad_EventHandler OnRibbonBeforeLoad;
        public event ADXUninstallControls_EventHandler AfterUninstallControls;

        public string AddinName { get; set; }
        public string Description { get; set; }
        public bool HandleShortcuts { get; set; }
        public string Namespace { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public ADXLoadBehavior LoadBehavior { get; set; }

        /// <summary>The module's own key under HKEY_CURRENT_USER, distinct per module.</summary>
        public string RegistryKey { get { return @"Software\" + (AddinName ?? GetType().FullName); } }

        public object HostApplication { get { return applicationObject; } }
        public string HostVersion { get { return hostVersion; } }
        public ADXOfficeHostApp HostType { get { return applicationType; } }
        public int HostMajorVersion
        {
            get { return string.IsNullOrEmpty(hostVersion) ? 0 : int.Parse(hostVersion.Split('.')[0]); }
        }
        public OfficeColorScheme OfficeColorScheme { get { return msoColorScheme; } }

        /// <summary>The container holding the module's components (modules override this to return their own).</summary>
        public virtual IContainer GetContainer()
        {
            return Container;
        }

        /// <summary>The components the host shows and drives: those of GetContainer().</summary>
        public IEnumerable<IComponent> HostComponents
        {
            get
            {
                IContainer c = GetContainer();
                return c == null ? Enumerable.Empty<IComponent>() : c.Components.Cast<IComponent>().ToList();
            }
        }

        public virtual void UninstallControls() { }

        public static void ADXRegister(Type t) { }
        public static void ADXUnregister(Type t) { }

        /// <summary>The ribbon control with the given Id, searched through the module's tabs, groups and their controls.</summary>
        public object FindRibbonControl(string id)
        {
            foreach (IComponent c in HostComponents)
            {
                if (c is ADXRibbonCustomControl rc)
                {
                    ADXRibbonCustomControl found = rc.Find(id);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>Posts a message to the module's window; it arrives as OnSendMessage of the window's owner.</summary>
        public void SendMessage(int message, IntPtr wParam, IntPtr lParam)
        {
            ADXAddinModule owner = (nativeWindow as ADXMessageWindow)?.Owner ?? this;
            var args = new ADXSendMessageEventArgs(message, wParam, lParam);
            ADXEvents.Post(() => ADXEvents.Raise(owner.OnSendMessage, owner, args));
        }

        /// <summary>The host's connection: what Excel does when it loads the add-in.</summary>
        public void ConnectToHost(object application)
        {
            applicationObject = application;
            hostVersion = "14.0";
            applicationType = ADXOfficeHostApp.ohaExcel;
            currentInstance = this;
            foreach (IComponent c in HostComponents)
                if (c is ADXExcelAppEvents events) events.Connect(application);
            ADXEvents.Raise(AddinInitialize, this, EventArgs.Empty);
            ADXEvents.Raise(OnRibbonBeforeLoad, this, new ADXRibbonBeforeLoadEventArgs());
            ADXEvents.Raise(AddinStartupComplete, this, EventArgs.Empty);
        }

        /// <summary>The host's disconnection when Excel closes.</summary>
        public void DisconnectFromHost()
        {
            ADXEvents.Raise(AddinBeginShutdown, this, EventArgs.Empty);
            foreach (IComponent c in HostComponents)
            {
                if (c is AddinExpress.XL.ADXExcelTaskPanesCollectionItem item) item.DisposePane();
                if (c is ADXExcelAppEvents events) events.Connect(null);
            }
            ADXEvents.Raise(AddinFinalize, this, EventArgs.Empty);
        }
    }
}
