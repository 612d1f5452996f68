// Stands in for the window manager behind user32/gdi32: the native shims (native/*.c) call these on WinForms' state.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Win32Shim
{
    /// <summary>
    /// Window class names: "XLMAIN" for <see cref="MainWindow"/>, else a control's Name when it has one
    /// (a host names its sheet area "XLDESK", its range dialog "bosa_sdm_XL9"...), else its type name.
    /// </summary>
    public static class NativeBridge
    {
        /// <summary>The host's main window (Excel's window class XLMAIN).</summary>
        public static Form MainWindow { get; set; }

        enum Op { Active = 1, Class, Enable, SetFocus, GetFocus, Parent, Rect, Send, Post, KeyState, DevCaps, FindChild }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate IntPtr Bridge(int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c);
        static Bridge bridge;

        [DllImport("libuser32.so", EntryPoint = "Win32Shim_SetBridge")] static extern void SetUser32Bridge(Bridge f);
        [DllImport("libgdi32.so", EntryPoint = "Win32Shim_SetBridge")] static extern void SetGdi32Bridge(Bridge f);
        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);

        static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Registers the managed side with the native libraries, once. Loads them first from this
        /// assembly's own folder: a test runner's shadow copy of an assembly leaves them behind, and Mono's
        /// last try, the bare name, then finds them loaded.</summary>
        public static void Install()
        {
            lock (typeof(NativeBridge))
            {
                if (bridge != null) return;
                string dir = Path.GetDirectoryName(new Uri(typeof(NativeBridge).Assembly.CodeBase).LocalPath);
                foreach (string lib in new[] { "libuser32.so", "libkernel32.so", "libgdi32.so" })
                    dlopen(Path.Combine(dir, lib), 2); // RTLD_NOW
                Register();
                Shell.Install();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] // its imports bind only once the libraries are loaded
        static void Register()
        {
            bridge = Dispatch;
            SetUser32Bridge(bridge);
            SetGdi32Bridge(bridge);
        }

        /// <summary>An exception may not cross the native frames: it is written to standard error.</summary>
        static IntPtr Dispatch(int op, IntPtr h, IntPtr a, IntPtr b, IntPtr c)
        {
            try
            {
                return Run((Op)op, h, a, b, c);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return IntPtr.Zero;
            }
        }

        static IntPtr Run(Op op, IntPtr h, IntPtr a, IntPtr b, IntPtr c)
        {
            Control ctl = h == IntPtr.Zero ? null : Control.FromHandle(h);
            switch (op)
            {
                case Op.Active:
                    return HandleOf(ActiveForm());
                case Op.GetFocus:
                    return HandleOf(Application.OpenForms.Cast<Form>().Select(Focused).FirstOrDefault(f => f != null));
                case Op.SetFocus:
                    IntPtr old = Run(Op.GetFocus, IntPtr.Zero, a, b, c);
                    ctl?.Focus();
                    return old;
                case Op.Parent:
                    return HandleOf(ctl?.Parent ?? (ctl as Form)?.Owner);
                case Op.Enable:
                    if (ctl == null) return IntPtr.Zero;
                    bool wasDisabled = !ctl.Enabled;
                    ctl.Enabled = a != IntPtr.Zero;
                    return (IntPtr)(wasDisabled ? 1 : 0);
                case Op.Rect:
                    if (ctl == null) return IntPtr.Zero;
                    Rectangle r = ctl.Parent == null ? ctl.Bounds : ctl.Parent.RectangleToScreen(ctl.Bounds);
                    Marshal.Copy(new[] { r.Left, r.Top, r.Right, r.Bottom }, 0, a, 4);
                    return (IntPtr)1;
                case Op.Class:
                    if (ctl == null) return IntPtr.Zero;
                    string name = ClassName(ctl);
                    name = name.Substring(0, Math.Min(name.Length, (int)b - 1));
                    Marshal.Copy((name + "\0").ToCharArray(), 0, a, name.Length + 1);
                    return (IntPtr)name.Length;
                case Op.FindChild:
                    string cls = Marshal.PtrToStringAnsi(b), title = Marshal.PtrToStringAnsi(c);
                    var children = (h == IntPtr.Zero ? Application.OpenForms.Cast<Control>() : ctl?.Controls.Cast<Control>() ?? new Control[0])
                        .SkipWhile(x => a != IntPtr.Zero && !(x.IsHandleCreated && x.Handle == a)).Skip(a != IntPtr.Zero ? 1 : 0);
                    return HandleOf(children.FirstOrDefault(x => (cls == null || string.Equals(ClassName(x), cls, StringComparison.OrdinalIgnoreCase)) && (title == null || x.Text == title)));
                case Op.Send:
                case Op.Post:
                    if (ctl == null) return IntPtr.Zero;
                    Func<IntPtr> deliver = () =>
                    {
                        object[] args = { Message.Create(h, (int)a, b, c) };
                        wndProc.Invoke(ctl, args);
                        return ((Message)args[0]).Result;
                    };
                    if (op == Op.Post) { ctl.BeginInvoke(deliver); return (IntPtr)1; }
                    return ctl.InvokeRequired ? (IntPtr)ctl.Invoke(deliver) : deliver();
                case Op.KeyState:
                    return (IntPtr)(IsDown((int)h) ? unchecked((short)0x8000) : 0);
                case Op.DevCaps:
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                        return (IntPtr)((int)a == 88 ? (int)g.DpiX : (int)a == 90 ? (int)g.DpiY : 0); // LOGPIXELSX, LOGPIXELSY
            }
            return IntPtr.Zero;
        }

        /// <summary>The active form; without a window manager (Xvfb) WinForms knows none, so the topmost
        /// shown window: the last visible top-level form opened.</summary>
        static Form ActiveForm()
        {
            return Form.ActiveForm ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.TopLevel);
        }

        static string ClassName(Control c)
        {
            return c == MainWindow ? "XLMAIN" : string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name;
        }

        static Control Focused(Control c)
        {
            return c.Focused ? c : c.Controls.Cast<Control>().Select(Focused).FirstOrDefault(x => x != null);
        }

        static IntPtr HandleOf(Control c)
        {
            return c == null ? IntPtr.Zero : c.Handle;
        }

        static bool IsDown(int key)
        {
            switch (key)
            {
                case 0x01: return (Control.MouseButtons & MouseButtons.Left) != 0;
                case 0x02: return (Control.MouseButtons & MouseButtons.Right) != 0;
                case 0x04: return (Control.MouseButtons & MouseButtons.Middle) != 0;
                case 0x10: case 0xA0: case 0xA1: return (Control.ModifierKeys & Keys.Shift) != 0;
                case 0x11: case 0xA2: case 0xA3: return (Control.ModifierKeys & Keys.Control) != 0;
                case 0x12: case 0xA4: case 0xA5: return (Control.ModifierKeys & Keys.Alt) != 0;
            }
            return false;
        }
    }
}
