// Stand-in for the add-in framework's ribbon components (tabs, groups, buttons, combo boxes) and their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonOnActionChange_EventHandler(object sender, IRibbonControl control, string selectedId);

    /// <summary>The control a ribbon callback is about.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public interface IADXRibbonComponent
    {
        string Id { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
    }

    /// <summary>A list of items where Add keeps the item in any other list it is in (items may be shared).</summary>
    public class ADXCollection<T> : IEnumerable<T>, IEnumerable where T : class
    {
        readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public int Add(T item) { items.Add(item); OnAdded(item); return items.Count - 1; }
        public void AddRange(IEnumerable<T> range) { foreach (T item in range) Add(item); }
        public void Insert(int index, T item) { items.Insert(index, item); OnAdded(item); }
        public bool Remove(T item) { return items.Remove(item); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public bool Contains(T item) { return items.Contains(item); }
        public int IndexOf(T item) { return items.IndexOf(item); }
        protected virtual void OnAdded(T item) { }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ADXRibbonControls : ADXCollection<ADXRibbonCustomControl> { }

    public class ADXRibbonItems : ADXCollection<ADXRibbonItem> { }

    /// <summary>Common base of the ribbon components: identity, state, look and child controls.</summary>
    public class ADXRibbonCustomControl : Component, IADXRibbonComponent, IRibbonControl
    {
        public ADXRibbonCustomControl() { Id = GetType().Name + "_" + Guid.NewGuid().ToString("N"); }
        public ADXRibbonCustomControl(IContainer container) : this() { container.Add(this); }

        public string Id { get; set; }
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public ADXRibbons Ribbons { get; set; }
        public bool Shared { get; set; }
        public string ScreenTip { get; set; } = "";
        public string SuperTip { get; set; } = "";
        public ADXRibbonXControlSize Size { get; set; }
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public Image Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public string Tag { get; set; } = "";
        /// <summary>
        /// Context is always null in this stub, whereas in Office the control passed to a ribbon
        /// callback gives the window the control was used in.
        /// </summary>
        public object Context { get { return null; } }
        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();

        public ADXRibbonButton AsRibbonButton { get { return this as ADXRibbonButton; } }
        public ADXRibbonComboBox AsRibbonComboBox { get { return this as ADXRibbonComboBox; } }
        public ADXRibbonGroup AsRibbonGroup { get { return this as ADXRibbonGroup; } }

        /// <summary>The image shown for the control: Glyph, else ImageList[Image].</summary>
        public Image GetImage()
        {
            if (Glyph != null) return Glyph;
            return ImageList != null && Image >= 0 && Image < ImageList.Images.Count ? ImageList.Images[Image] : null;
        }

        internal ADXRibbonCustomControl Find(string id)
        {
            if (Id == id) return this;
            foreach (ADXRibbonCustomControl c in Controls)
            {
                ADXRibbonCustomControl found = c.Find(id);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class ADXRibbonTab : ADXRibbonCustomControl
    {
        public ADXRibbonTab() { }
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonCustomControl
    {
        public ADXRibbonGroup() { }
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonCustomControl
    {
        public ADXRibbonButton() { }
        public ADXRibbonButton(IContainer container) : base(container) { }

        public bool Pressed { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>A click from the host: OnClick runs with the control and its pressed state.</summary>
        public void RaiseClick() { ADXEvents.Raise(OnClick, this, this, Pressed); }
    }

    public class ADXRibbonItem : Component
    {
        public ADXRibbonItem() { Id = "adxRibbonItem_" + Guid.NewGuid().ToString("N"); }
        public ADXRibbonItem(IContainer container) : this() { container.Add(this); }
        public string Id { get; set; }
        public string Caption { get; set; } = "";
        public object Tag { get; set; }
    }

    public class ADXRibbonComboBox : ADXRibbonCustomControl
    {
        public ADXRibbonComboBox() { }
        public ADXRibbonComboBox(IContainer container) : base(container) { }

        public string Text { get; set; } = "";
        public string SizeString { get; set; }
        public ADXRibbonItems Items { get; } = new ADXRibbonItems();
        public event ADXRibbonOnActionChange_EventHandler OnChange;

        /// <summary>The user typed or picked text in the host: Text is set, then OnChange runs with it.</summary>
        public void RaiseChange(string text)
        {
            Text = text;
            ADXEvents.Raise(OnChange, this, this, text);
        }
    }
}
