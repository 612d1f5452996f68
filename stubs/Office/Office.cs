// Stand-in for the Office core type library (Microsoft.Office.Core): command bars, language settings, enums.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID { msoLanguageIDInstall = 1, msoLanguageIDUI = 2, msoLanguageIDHelp = 3, msoLanguageIDExeMode = 4, msoLanguageIDUIPrevious = 5 }

    /// <summary>The host's language settings: the install and UI languages are the user's cultures.</summary>
    public class LanguageSettings
    {
        public int get_LanguageID(MsoAppLanguageID id)
        {
            return id == MsoAppLanguageID.msoLanguageIDInstall ? CultureInfo.InstalledUICulture.LCID : CultureInfo.CurrentUICulture.LCID;
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControls parent;
        public int Id { get; set; }
        public string Tag { get; set; } = "";
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public void Delete(object Temporary) { parent?.Remove(this); }
    }

    public class CommandBarButton : CommandBarControl { }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup() { Controls = new CommandBarControls(); }
        public CommandBarControls Controls { get; }
    }

    /// <summary>Controls of a bar or popup; indexed 1-based or by caption, as in Office.</summary>
    public class CommandBarControls : System.Collections.IEnumerable
    {
        readonly List<CommandBarControl> items = new List<CommandBarControl>();
        public int Count { get { return items.Count; } }
        public CommandBarControl this[object index]
        {
            get
            {
                if (index is string s) return items.Find(c => c.Caption.Replace("&", "") == s.Replace("&", "")) ?? throw new ArgumentException(s);
                return items[Convert.ToInt32(index) - 1];
            }
        }
        public CommandBarControl Add(CommandBarControl control) { control.parent = this; items.Add(control); return control; }
        internal void Remove(CommandBarControl control) { items.Remove(control); control.parent = null; }
        public System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal CommandBarControl Find(object Id, object Tag, bool recursive)
        {
            foreach (var c in items)
            {
                if ((Id == null || Id == Type.Missing || Convert.ToInt32(Id) == c.Id) && (Tag == null || Tag == Type.Missing || (string)Tag == c.Tag))
                    return c;
                if (recursive && c is CommandBarPopup p && p.Controls.Find(Id, Tag, true) is CommandBarControl found)
                    return found;
            }
            return null;
        }
    }

    public class CommandBar
    {
        internal CommandBars parent;
        public CommandBar(string name) { Name = name; Controls = new CommandBarControls(); }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public CommandBarControls Controls { get; }
        public void Delete() { parent?.Remove(this); }

        /// <summary>First control matching the given id and tag (Type.Missing matches any).</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            return Controls.Find(Id, Tag, Recursive is bool r && r);
        }
    }

    public interface _CommandBars : System.Collections.IEnumerable
    {
        int Count { get; }
        CommandBar this[object index] { get; }
        CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
    }

    /// <summary>The host's command bars, found by name (or 1-based index); a missing name throws, as in Office.</summary>
    public class CommandBars : _CommandBars
    {
        readonly List<CommandBar> bars = new List<CommandBar>();
        public int Count { get { return bars.Count; } }
        public CommandBar this[object index]
        {
            get
            {
                if (index is string s) return bars.Find(b => b.Name == s) ?? throw new ArgumentException("Invalid command bar name: " + s);
                return bars[Convert.ToInt32(index) - 1];
            }
        }
        /// <summary>
        /// Position, MenuBar and Temporary are ignored here; in Office they place the bar and make
        /// it temporary or the menu bar.
        /// </summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            var bar = new CommandBar(Name as string ?? "Custom " + (bars.Count + 1)) { parent = this };
            bars.Add(bar);
            return bar;
        }
        internal void Remove(CommandBar bar) { bars.Remove(bar); bar.parent = null; }
        public System.Collections.IEnumerator GetEnumerator() { return bars.GetEnumerator(); }
    }
}
