// Stands in for Excel's add-in host: opens workbooks and connects add-in modules as Excel does (used by the window and by tests).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class HostSession
    {
        public Excel.Application App { get; }
        public List<ADXAddinModule> Modules { get; } = new List<ADXAddinModule>();

        public HostSession()
        {
            Win32Shim.NativeBridge.Install();
            App = new Excel.Application();
        }

        public Excel.Workbook Open(string path) => App.Workbooks.Open(Path.GetFullPath(path));

        public Excel.Workbook NewWorkbook() => App.Workbooks.Add();

        /// <summary>Connects the module as Excel does when it loads an add-in.</summary>
        public ADXAddinModule Load(ADXAddinModule module)
        {
            Modules.Add(module);
            module.ConnectToHost(App);
            return module;
        }

        /// <summary>Creates the add-in module of an assembly (the COM-visible one first, as Excel registers it) and connects it.</summary>
        public ADXAddinModule LoadAssembly(string path)
        {
            Type type = Assembly.LoadFrom(Path.GetFullPath(path)).GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ADXAddinModule)) && !t.IsAbstract)
                .OrderBy(t => t.GetCustomAttribute<ComVisibleAttribute>()?.Value == false).First();
            return Load((ADXAddinModule)Activator.CreateInstance(type));
        }

        public IEnumerable<IComponent> Components => Modules.SelectMany(m => m.HostComponents);

        public IEnumerable<ADXRibbonTab> RibbonTabs => Components.OfType<ADXRibbonTab>();

        public IEnumerable<ADXKeyboardShortcut> Shortcuts => Components.OfType<ADXKeyboardShortcut>();

        /// <summary>Finds a ribbon control by Id in the loaded modules.</summary>
        public object FindControl(string id) =>
            Modules.Select(m => m.FindRibbonControl(id)).FirstOrDefault(c => c != null)
            ?? throw new ArgumentException("No ribbon control " + id);

        public void Click(string ribbonId) => ((ADXRibbonButton)FindControl(ribbonId)).RaiseClick();

        /// <summary>Raises the Action of the shortcut with this text (e.g. "Ctrl+Shift+M").</summary>
        public void Press(string shortcutText) => Shortcuts.First(s => s.ShortcutText == shortcutText).RaiseAction();

        public void Shutdown()
        {
            for (int i = Modules.Count - 1; i >= 0; i--)
                Modules[i].DisconnectFromHost();
            Modules.Clear();
        }
    }
}
