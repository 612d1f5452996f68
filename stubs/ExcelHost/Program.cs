// Stands in for Excel.exe's start: Excel.exe [--addin X.dll]... [book.xlsx]
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ExcelHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // An exception that escapes an add-in's handler is shown, as .NET's dialog shows it in Excel, and the host goes on.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "Microsoft Excel");
            var addins = new List<string>();
            string book = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--addin" && i + 1 < args.Length)
                    addins.Add(args[++i]);
                else
                    book = args[i];
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_ExcelCollection.dll");
            if (addins.Count == 0 && File.Exists(root))
                addins.Add(root);

            var session = new HostSession();
            var form = new HostForm(session);
            foreach (string addin in addins)
                Try(() => session.LoadAssembly(addin));
            Try(() => { if (book != null) session.Open(book); else session.NewWorkbook(); });
            form.BuildRibbon();
            Application.Run(form);
        }

        /// <summary>A failing start step is shown, as Excel reports an add-in or a file it could not load, and the start goes on.</summary>
        static void Try(Action step)
        {
            try { step(); }
            catch (Exception e) { MessageBox.Show(e.ToString(), "Microsoft Excel"); }
        }
    }
}
