// Stand-in for the items of DevComponents DotNetBar (BaseItem, ButtonItem, CheckBoxItem, ...): components that their container shows as plain Windows Forms controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);

    public class PopupOpenEventArgs : EventArgs
    {
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    public class CheckBoxChangeEventArgs : EventArgs
    {
        public CheckBoxChangeEventArgs(CheckBoxItem newChecked)
        {
            NewChecked = newChecked;
        }

        /// <summary>The item that the user toggled; its Checked is already the new state.</summary>
        public CheckBoxItem NewChecked { get; private set; }
    }

    /// <summary>An item's sub-items; every change tells the owner, which shows them again.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action _changed;

        internal SubItemsCollection(Action changed)
        {
            _changed = changed;
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Name == name) return i;
            return -1;
        }

        public bool Contains(string name) { return IndexOf(name) >= 0; }

        public void Remove(string name)
        {
            int i = IndexOf(name);
            if (i >= 0) RemoveAt(i);
        }

        /// <summary>Adds the items in order; null entries are no items and are skipped.</summary>
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                if (item != null) Items.Add(item);
            _changed();
        }

        public void RemoveRange(BaseItem[] items)
        {
            foreach (BaseItem item in items) Items.Remove(item);
            _changed();
        }

        protected override void InsertItem(int index, BaseItem item) { base.InsertItem(index, item); _changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _changed(); }
        protected override void SetItem(int index, BaseItem item) { base.SetItem(index, item); _changed(); }
        protected override void ClearItems() { base.ClearItems(); _changed(); }
    }

    /// <summary>
    /// An item: state and events only. Each container that shows it asks for a control of its
    /// own (a "view"); the item keeps its views in step with Text, Enabled, Visible and the rest.
    /// In a drop-down menu it shows as menu entries instead.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseItem : Component
    {
        private string _text = "";
        private bool _enabled = true;
        private bool _visible = true;
        internal readonly List<Control> Views = new List<Control>();
        internal SuperTooltip Tooltip;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(OnSubItemsChanged);
        }

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public bool CanCustomize { get; set; } = true;
        public SubItemsCollection SubItems { get; private set; }

        public virtual string Text
        {
            get { return _text; }
            set { _text = value ?? ""; RefreshViews(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; RefreshViews(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; RefreshViews(); }
        }

        public event EventHandler Click;
        public event EventHandler MouseHover;

        internal bool HasClickHandler { get { return Click != null; } }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }

        internal void PerformClick() { OnClick(EventArgs.Empty); }

        internal void PerformMouseHover()
        {
            if (MouseHover != null) MouseHover(this, EventArgs.Empty);
        }

        /// <summary>A new control showing the item, kept in step until it is disposed.</summary>
        internal Control GetView()
        {
            Control view = CreateView();
            view.Tag = this;
            if (!Views.Contains(view))
            {
                Views.Add(view);
                view.Disposed += delegate { Views.Remove(view); };
                view.MouseHover += delegate { PerformMouseHover(); };
            }
            UpdateView(view);
            return view;
        }

        protected virtual Control CreateView()
        {
            return new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(2, 5, 2, 4) };
        }

        internal virtual void UpdateView(Control view)
        {
            view.Text = Text;
            view.Enabled = Enabled;
            view.Visible = Visible;
            if (Tooltip != null) Tooltip.Apply(this, view);
        }

        /// <summary>Called when a container drops the view.</summary>
        internal virtual void ReleaseView(Control view)
        {
            view.Dispose();
        }

        internal void RefreshViews()
        {
            foreach (Control view in Views.ToArray()) UpdateView(view);
        }

        protected virtual void OnSubItemsChanged()
        {
            RefreshViews();
        }

        /// <summary>Adds the entries that show the item in a drop-down menu.</summary>
        internal virtual void AddMenuEntries(ToolStripItemCollection menu)
        {
            ToolStripMenuItem entry = new ToolStripMenuItem(Text) { Enabled = Enabled };
            entry.Click += delegate { PerformClick(); };
            menu.Add(entry);
        }
    }

    /// <summary>Shows items as controls in a host control, or as entries in a menu.</summary>
    internal static class ItemHost
    {
        internal static void Fill(Control host, IEnumerable<BaseItem> items)
        {
            host.SuspendLayout();
            foreach (Control old in host.Controls.Cast<Control>().ToArray())
            {
                host.Controls.Remove(old);
                BaseItem item = old.Tag as BaseItem;
                if (item != null) item.ReleaseView(old);
                else old.Dispose();
            }
            foreach (BaseItem item in items)
                host.Controls.Add(item.GetView());
            host.ResumeLayout();
        }

        internal static void AddMenuEntries(ToolStripItemCollection menu, IEnumerable<BaseItem> items)
        {
            foreach (BaseItem item in items)
                if (item.Visible) item.AddMenuEntries(menu);
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool _checked;
        private Image _image;
        private Image _smallImage;
        private Size _size;
        private ContextMenuStrip _popup;

        public ButtonItem()
        {
        }

        public ButtonItem(string name)
        {
            Name = name;
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; RefreshViews(); }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _smallImage = value == null ? null : new Bitmap(value, 16, 16);
                RefreshViews();
            }
        }

        /// <summary>A non-empty size fixes the size of the item's buttons.</summary>
        public Size Size
        {
            get { return _size; }
            set { _size = value; RefreshViews(); }
        }

        public Size FixedSize
        {
            get { return _size; }
            set { _size = value; RefreshViews(); }
        }

        public event PopupOpenEventHandler PopupOpen;

        /// <summary>True while the drop-down of sub-items is open; setting it opens or closes it.</summary>
        public bool Expanded
        {
            get { return _popup != null && _popup.Visible; }
            set
            {
                if (!value)
                {
                    if (_popup != null) _popup.Close();
                    return;
                }
                if (Expanded) return;
                Control at = Views.FirstOrDefault(v => v.Visible && v.IsHandleCreated && v.FindForm() != null);
                if (at != null) ShowPopup(at);
            }
        }

        private bool HasSubItems { get { return SubItems.Any(i => i.Visible); } }

        /// <summary>Sub-items to show, or a PopupOpen handler that may add them.</summary>
        private bool HasPopup { get { return HasSubItems || PopupOpen != null; } }

        internal void OnPopupOpen()
        {
            if (PopupOpen != null) PopupOpen(this, new PopupOpenEventArgs());
        }

        /// <summary>Raises PopupOpen, then shows the sub-items as a menu under the control.</summary>
        internal void ShowPopup(Control at)
        {
            OnPopupOpen();
            if (_popup != null) _popup.Dispose();
            _popup = new ContextMenuStrip { ShowItemToolTips = true };
            ItemHost.AddMenuEntries(_popup.Items, SubItems);
            if (_popup.Items.Count > 0) _popup.Show(at, new Point(0, at.Height));
        }

        protected override Control CreateView()
        {
            Button button = new Button { FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(1), UseVisualStyleBackColor = false };
            button.FlatAppearance.BorderColor = SystemColors.ControlDark;
            int downX = -1;
            button.MouseDown += (s, e) => downX = e.X;
            button.MouseUp += (s, e) =>
            {
                // Right button: add to or remove from the ribbon's quick access toolbar.
                RibbonControl ribbon = RibbonControl.Of(button);
                if (e.Button == MouseButtons.Right && ribbon != null && CanCustomize) ribbon.ShowQatMenu(this, button, e.Location);
            };
            button.Click += delegate
            {
                // The arrow at the right opens the sub-items, as does a click on a button with
                // sub-items and no Click handler; elsewhere the button raises Click.
                bool onArrow = downX >= button.Width - 16;
                downX = -1;
                if (HasPopup && (onArrow || !HasClickHandler)) ShowPopup(button);
                else PerformClick();
            };
            return button;
        }

        internal override void UpdateView(Control view)
        {
            base.UpdateView(view);
            Button button = (Button)view;
            if (HasPopup) button.Text += " \u25BE";
            button.Image = _image;
            button.TextImageRelation = _image != null && _image.Height >= 32 ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (button.Parent is RibbonRow && _image != null)
            {
                // In the ribbon's top row (the quick access toolbar) a button shows a small image only.
                button.Image = _smallImage;
                button.Text = "";
            }
            button.BackColor = _checked ? Color.LightSteelBlue : Color.Empty;
            button.AutoSize = _size.IsEmpty;
            if (!_size.IsEmpty) button.Size = _size;
        }

        internal override void AddMenuEntries(ToolStripItemCollection menu)
        {
            ToolStripMenuItem entry = new ToolStripMenuItem(Text, _image) { Enabled = Enabled, Checked = _checked, Name = Name };
            if (_image != null && !_size.IsEmpty) entry.ImageScaling = ToolStripItemImageScaling.None;
            if (Tooltip != null) entry.ToolTipText = Tooltip.TextOf(this);
            entry.MouseHover += delegate { PerformMouseHover(); };
            if (HasSubItems)
            {
                ItemHost.AddMenuEntries(entry.DropDownItems, SubItems);
                entry.DropDownOpening += delegate
                {
                    if (PopupOpen == null) return;
                    OnPopupOpen();
                    entry.DropDownItems.Clear();
                    ItemHost.AddMenuEntries(entry.DropDownItems, SubItems);
                };
            }
            else
            {
                entry.Click += delegate { PerformClick(); };
            }
            menu.Add(entry);
        }
    }

    /// <summary>The ribbon's application button: a button item whose sub-items are the application menu.</summary>
    public class Office2007StartButton : ButtonItem
    {
        public bool BackstageTabEnabled { get; set; }
    }

    public class ColorPickerDropDown : ButtonItem
    {
    }

    public class LabelItem : BaseItem
    {
        internal override void AddMenuEntries(ToolStripItemCollection menu)
        {
            menu.Add(new ToolStripLabel(Text) { ForeColor = SystemColors.GrayText });
        }
    }

    public class CheckBoxItem : BaseItem
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; RefreshViews(); }
        }

        /// <summary>Raised when the user toggles the box (not when code sets Checked).</summary>
        public event CheckBoxChangeEventHandler CheckedChanged;

        private void UserToggled(bool value)
        {
            Checked = value;
            if (CheckedChanged != null) CheckedChanged(this, new CheckBoxChangeEventArgs(this));
        }

        protected override Control CreateView()
        {
            CheckBox box = new CheckBox { AutoSize = true, Margin = new Padding(3, 4, 3, 3) };
            box.Click += delegate { UserToggled(box.Checked); };
            return box;
        }

        internal override void UpdateView(Control view)
        {
            base.UpdateView(view);
            ((CheckBox)view).Checked = _checked;
        }

        internal override void AddMenuEntries(ToolStripItemCollection menu)
        {
            ToolStripMenuItem entry = new ToolStripMenuItem(Text) { Enabled = Enabled, Checked = _checked };
            entry.Click += delegate { UserToggled(!_checked); };
            menu.Add(entry);
        }
    }

    /// <summary>An item holding one TextBox, shown where the item is placed.</summary>
    public class TextBoxItem : BaseItem
    {
        private TextBox _textBox;

        public TextBox TextBox
        {
            get
            {
                if (_textBox == null || _textBox.IsDisposed) _textBox = new TextBox { Width = 100, Margin = new Padding(3, 4, 3, 3) };
                return _textBox;
            }
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }

        protected override Control CreateView() { return TextBox; }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
        }

        internal override void ReleaseView(Control view)
        {
        }
    }

    /// <summary>A track bar with its Text beside it.</summary>
    public class SliderItem : BaseItem
    {
        private int _value;
        private bool _updating;

        public int Minimum { get; set; } = 0;
        public int Maximum { get; set; } = 100;

        /// <summary>Setting a new value raises ValueChanged, from code as from the track bar.</summary>
        public int Value
        {
            get { return _value; }
            set
            {
                if (value == _value) return;
                _value = value;
                RefreshViews();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        protected override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
            TrackBar bar = new TrackBar { AutoSize = false, Height = 24, Width = 120, TickStyle = TickStyle.None };
            bar.ValueChanged += delegate { if (!_updating) Value = bar.Value; };
            panel.Controls.Add(bar);
            panel.Controls.Add(new Label { AutoSize = true, Padding = new Padding(0, 5, 0, 0) });
            return panel;
        }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
            TrackBar bar = (TrackBar)view.Controls[0];
            _updating = true;
            try
            {
                bar.Minimum = Minimum;
                bar.Maximum = Maximum;
                bar.Value = Math.Max(Minimum, Math.Min(Maximum, _value));
            }
            finally
            {
                _updating = false;
            }
            view.Controls[1].Text = Text;
        }
    }

    /// <summary>A running progress bar with its Text beside it.</summary>
    public class ProgressBarItem : BaseItem
    {
        protected override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
            panel.Controls.Add(new Label { AutoSize = true, Padding = new Padding(0, 5, 0, 0) });
            panel.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Width = 100, Height = 16, Margin = new Padding(3, 5, 3, 3) });
            return panel;
        }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
            view.Controls[0].Text = Text;
        }
    }

    /// <summary>Lays out its sub-items in a row (or, Vertical, a column); in a menu, a section of entries.</summary>
    public class ItemContainer : BaseItem
    {
        private eOrientation _orientation;

        public eOrientation LayoutOrientation
        {
            get { return _orientation; }
            set { _orientation = value; OnSubItemsChanged(); }
        }

        public bool ResizeItemsToFit { get; set; }

        protected override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
            ItemHost.Fill(panel, SubItems);
            return panel;
        }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
            ((FlowLayoutPanel)view).FlowDirection = _orientation == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
        }

        protected override void OnSubItemsChanged()
        {
            foreach (Control view in Views.ToArray())
            {
                UpdateView(view);
                ItemHost.Fill(view, SubItems);
            }
        }

        internal override void ReleaseView(Control view)
        {
            ItemHost.Fill(view, new BaseItem[0]);
            view.Dispose();
        }

        internal override void AddMenuEntries(ToolStripItemCollection menu)
        {
            if (menu.Count > 0 && !(menu[menu.Count - 1] is ToolStripSeparator)) menu.Add(new ToolStripSeparator());
            ItemHost.AddMenuEntries(menu, SubItems);
        }
    }

    /// <summary>A container of (image) buttons, each of which may belong to a GalleryGroup.</summary>
    public class GalleryContainer : ItemContainer
    {
        private readonly Dictionary<BaseItem, GalleryGroup> _groups = new Dictionary<BaseItem, GalleryGroup>();

        public void SetGalleryGroup(BaseItem item, GalleryGroup group)
        {
            // This stub only records the group: nothing reads the dictionary, so gallery items
            // show as ungrouped buttons, whereas DotNetBar uses the group to gather the gallery's
            // items under group headings.
            _groups[item] = group;
        }
    }

    public class GalleryGroup : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    /// <summary>The quick access toolbar's drop-down: lists the toolbar's items to take them off.</summary>
    public class QatCustomizeItem : BaseItem
    {
        protected override Control CreateView()
        {
            Button button = new Button { FlatStyle = FlatStyle.Flat, Text = "\u25BE", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(1) };
            button.FlatAppearance.BorderSize = 0;
            button.Click += delegate
            {
                RibbonControl ribbon = RibbonControl.Of(button);
                if (ribbon != null) ribbon.ShowQatMenu(null, button, new Point(0, button.Height));
            };
            return button;
        }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
        }
    }
}
