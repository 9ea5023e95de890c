// Stand-in for the TabStrip of DevComponents DotNetBar: a row of tabs, one per child of an MDI form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void TabStripActionEventHandler(object sender, TabStripActionEventArgs e);

    public class TabStripActionEventArgs : EventArgs
    {
        public TabStripActionEventArgs(TabItem tabItem)
        {
            TabItem = tabItem;
        }

        public TabItem TabItem { get; private set; }
    }

    /// <summary>A tab: a button that activates its form and a small button that closes it.</summary>
    public class TabItem : BaseItem
    {
        internal TabStrip Strip;
        internal Form Form;

        protected override Control CreateView()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(1, 2, 1, 0) };
            Button tab = new Button { FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0) };
            tab.FlatAppearance.BorderSize = 0;
            tab.Click += delegate { if (Form != null && !Form.IsDisposed) Form.Activate(); };
            Button close = new Button { FlatStyle = FlatStyle.Flat, Text = "\u00D7", Size = new Size(20, 20), Margin = new Padding(0, 2, 2, 0) };
            close.FlatAppearance.BorderSize = 0;
            close.Click += delegate { if (Strip != null) Strip.CloseTab(this); };
            panel.Controls.Add(tab);
            panel.Controls.Add(close);
            return panel;
        }

        internal override void UpdateView(Control view)
        {
            view.Enabled = Enabled;
            view.Visible = Visible;
            view.Controls[0].Text = Text;
            bool active = Strip != null && Strip.MdiForm != null && Form != null && Strip.MdiForm.ActiveMdiChild == Form;
            view.BackColor = active ? SystemColors.Window : SystemColors.ControlLight;
        }
    }

    /// <summary>
    /// Given an MdiForm, it lists the form's children: a tab comes with each new child
    /// (raising TabItemOpen, the TabItem as sender), goes when the child closes, and shows
    /// which child is active. A tab's close button closes its child and raises TabItemClose.
    /// </summary>
    public class TabStrip : Control
    {
        private readonly FlowLayoutPanel _row;
        private readonly List<TabItem> _tabs = new List<TabItem>();
        private Form _mdiForm;

        public TabStrip()
        {
            _row = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            Controls.Add(_row);
            Dock = DockStyle.Top;
            Height = 26;
            BackColor = SystemColors.ControlLight;
        }

        public eTabStripStyle Style { get; set; }

        public event TabStripActionEventHandler TabItemClose;
        public event EventHandler TabItemOpen;

        public Form MdiForm
        {
            get { return _mdiForm; }
            set
            {
                if (_mdiForm != null) _mdiForm.MdiChildActivate -= OnMdiChildActivate;
                _mdiForm = value;
                if (_mdiForm != null) _mdiForm.MdiChildActivate += OnMdiChildActivate;
                Sync();
            }
        }

        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            Sync();
        }

        private void Sync()
        {
            Form[] children = _mdiForm == null ? new Form[0] : _mdiForm.MdiChildren;
            foreach (TabItem tab in _tabs.Where(t => !children.Contains(t.Form)).ToArray()) RemoveTab(tab);
            foreach (Form child in children.Where(f => !_tabs.Any(t => t.Form == f))) AddTab(child);
            foreach (TabItem tab in _tabs) tab.RefreshViews();
        }

        private void AddTab(Form child)
        {
            TabItem tab = new TabItem { Strip = this, Form = child, Text = child.Text, Name = child.Name };
            _tabs.Add(tab);
            child.TextChanged += delegate { tab.Text = child.Text; };
            child.FormClosed += delegate { RemoveTab(tab); };
            _row.Controls.Add(tab.GetView());
            if (TabItemOpen != null) TabItemOpen(tab, EventArgs.Empty);
        }

        private void RemoveTab(TabItem tab)
        {
            if (!_tabs.Remove(tab)) return;
            foreach (Control view in tab.Views.ToArray()) view.Dispose();
            tab.Dispose();
        }

        /// <summary>Closes the tab's form; if it closed, drops the tab and raises TabItemClose.</summary>
        internal void CloseTab(TabItem tab)
        {
            tab.Form.Close();
            if (!tab.Form.IsDisposed && _mdiForm.MdiChildren.Contains(tab.Form)) return;
            RemoveTab(tab);
            if (TabItemClose != null) TabItemClose(this, new TabStripActionEventArgs(tab));
        }
    }
}
