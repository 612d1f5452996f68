// Test helper: answers modal forms and message boxes the way a user would, from inside their modal loops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
    /// <summary>Texts of the message boxes closed so far.</summary>
    public static readonly List<string> Messages = new List<string>();
    /// <summary>The button a message box is answered with (its first button when it has none such).</summary>
    public static DialogResult MessageAnswer = DialogResult.OK;

    static Timer boxes;

    /// <summary>Runs <paramref name="action"/> on the first open form of type T once it is visible.</summary>
    public static void When<T>(Action<T> action) where T : Form
    {
        Start();
        // One timer a step: a busy timer does not fire again, and a step may open a form that a later step answers.
        var step = new Timer { Interval = 50 };
        step.Tick += delegate
        {
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null) return;
            step.Dispose();
            action(form);
        };
        step.Start();
    }

    /// <summary>Runs the message loop until <paramref name="done"/> holds or the time is up.</summary>
    public static bool Pump(Func<bool> done, int milliseconds = 10000)
    {
        Start();
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>Reads a field of the add-ins' code by name, public or not.</summary>
    public static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>Calls a method of the add-ins' code by name, public or not.</summary>
    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    /// <summary>Shows a window standing for Excel's main window (class XLMAIN) in front, as the wizards require.</summary>
    public static Form ExcelInFront()
    {
        var excel = new Form();
        Win32Shim.NativeBridge.MainWindow = excel;
        excel.Show();
        excel.Activate();
        return excel;
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    static void Start()
    {
        if (boxes != null) return;
        boxes = new Timer { Interval = 50 };
        boxes.Tick += delegate
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                Answer(box);
        };
        boxes.Start();
    }

    static void Answer(Form box)
    {
        var type = box.GetType();
        Messages.Add((string)type.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
        var buttons = ((Button[])type.GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).Where(b => b != null).ToList();
        (buttons.FirstOrDefault(b => b.DialogResult == MessageAnswer) ?? buttons.First()).PerformClick();
    }
}
