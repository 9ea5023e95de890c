// Stand-in for the ribbon of DevComponents DotNetBar: a row holding the application button, the quick access toolbar and the tabs, over one panel of ribbon bars per tab.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>The texts of the ribbon's own menus.</summary>
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; } = "Maximize the Ribbon";
        public string MinimizeRibbonText { get; set; } = "Minimize the Ribbon";
        public string QatCustomizeMenuLabel { get; set; } = "Customize Quick Access Toolbar";
        public string QatCustomizeText { get; set; } = "Customize Quick Access Toolbar...";
        public string QatDialogAddButton { get; set; } = "Add >>";
        public string QatDialogCancelButton { get; set; } = "Cancel";
        public string QatDialogCaption { get; set; } = "Customize Quick Access Toolbar";
        public string QatDialogCategoriesLabel { get; set; } = "Categories:";
        public string QatDialogOkButton { get; set; } = "OK";
        public string QatDialogPlacementCheckbox { get; set; } = "Place Quick Access Toolbar below the Ribbon";
        public string QatDialogRemoveButton { get; set; } = "Remove";
        public string QatPlaceAboveRibbonText { get; set; } = "Place Quick Access Toolbar above the Ribbon";
        public string QatPlaceBelowRibbonText { get; set; } = "Place Quick Access Toolbar below the Ribbon";
        public string QatAddItemText { get; set; } = "Add to Quick Access Toolbar";
        public string QatRemoveItemText { get; set; } = "Remove from Quick Access Toolbar";
    }

    /// <summary>
    /// Docked at the top. Its Items are the tabs (RibbonTabItem, each naming its RibbonPanel)
    /// and the application button (Office2007StartButton); the RibbonPanels are added to
    /// Controls, and only the selected tab's panel shows.
    /// </summary>
    public class RibbonControl : Control
    {
        private const int RowHeight = 28;
        private readonly FlowLayoutPanel _row;
        private RibbonTabItem _selected;

        public RibbonControl()
        {
            _row = new RibbonRow { WrapContents = false, BackColor = SystemColors.ControlLight, Padding = new Padding(2, 1, 2, 0) };
            Items = new SubItemsCollection(FillRow);
            QuickToolbarItems = new SubItemsCollection(FillRow);
            SystemText = new RibbonSystemText();
            Controls.Add(_row);
            Dock = DockStyle.Top;
            Size = new Size(600, 150);
        }

        public SubItemsCollection Items { get; private set; }
        public SubItemsCollection QuickToolbarItems { get; private set; }
        public RibbonSystemText SystemText { get; private set; }

        internal RibbonTabItem SelectedTab { get { return _selected; } }

        internal static RibbonControl Of(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is RibbonControl) return (RibbonControl)c;
            return null;
        }

        public void AddItemToQuickAccessToolbar(BaseItem item)
        {
            if (!QuickToolbarItems.Contains(item)) QuickToolbarItems.Add(item);
        }

        public void RecalcLayout()
        {
            PerformLayout();
            foreach (Control panel in Controls) panel.PerformLayout();
        }

        internal void Select(RibbonTabItem tab)
        {
            _selected = tab;
            foreach (RibbonTabItem t in Items.OfType<RibbonTabItem>()) t.RefreshViews();
            PerformLayout();
        }

        /// <summary>The row: application button, quick access toolbar, tabs, then any other items.</summary>
        private void FillRow()
        {
            List<BaseItem> row = new List<BaseItem>();
            row.AddRange(Items.OfType<Office2007StartButton>());
            row.AddRange(QuickToolbarItems.Where(i => !row.Contains(i) && !(i is QatCustomizeItem)));
            row.AddRange(QuickToolbarItems.OfType<QatCustomizeItem>());
            foreach (RibbonTabItem tab in Items.OfType<RibbonTabItem>())
            {
                tab.Ribbon = this;
                row.Add(tab);
            }
            row.AddRange(Items.Where(i => !row.Contains(i)));
            ItemHost.Fill(_row, row);
            PerformLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            _row.Bounds = new Rectangle(0, 0, Width, RowHeight);
            if (_selected == null || !Items.Contains(_selected))
                _selected = Items.OfType<RibbonTabItem>().FirstOrDefault(t => t.Visible);
            foreach (Control c in Controls)
            {
                if (!(c is RibbonPanel)) continue;
                c.Bounds = new Rectangle(0, RowHeight, Width, Math.Max(0, Height - RowHeight));
                bool shown = _selected != null && _selected.Panel == c;
                if (c.Visible != shown) c.Visible = shown;
            }
        }

        /// <summary>Right click on an item (add or remove it) or the toolbar's arrow (item null: remove any).</summary>
        internal void ShowQatMenu(BaseItem item, Control at, Point location)
        {
            // Only add and remove entries are offered here. The placement, customize-dialog and
            // minimize texts in RibbonSystemText never appear in any menu of this stub, unlike the
            // DotNetBar ribbon, whose quick access toolbar menu also offers those choices.
            ContextMenuStrip menu = new ContextMenuStrip();
            if (item != null && QuickToolbarItems.Contains(item))
                menu.Items.Add(SystemText.QatRemoveItemText, null, delegate { QuickToolbarItems.Remove(item); });
            else if (item != null)
                menu.Items.Add(SystemText.QatAddItemText, null, delegate { AddItemToQuickAccessToolbar(item); });
            else
            {
                menu.Items.Add(new ToolStripLabel(SystemText.QatCustomizeMenuLabel) { ForeColor = SystemColors.GrayText });
                foreach (BaseItem qat in QuickToolbarItems.Where(i => i.CanCustomize && !(i is QatCustomizeItem)).ToArray())
                    menu.Items.Add(SystemText.QatRemoveItemText + ": " + qat.Text.Replace("&&", "&"), null, delegate { QuickToolbarItems.Remove(qat); });
            }
            menu.Show(at, location);
        }
    }

    /// <summary>The ribbon's top row; buttons in it show small.</summary>
    internal class RibbonRow : FlowLayoutPanel
    {
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            BaseItem item = e.Control.Tag as BaseItem;
            if (item != null) item.UpdateView(e.Control);
        }
    }

    /// <summary>A tab of the ribbon; selecting it shows its Panel.</summary>
    public class RibbonTabItem : BaseItem
    {
        private static readonly Font BoldFont = new Font(Control.DefaultFont, FontStyle.Bold);
        internal RibbonControl Ribbon;

        public RibbonPanel Panel { get; set; }

        public void Select()
        {
            if (Ribbon != null) Ribbon.Select(this);
        }

        public void RecalcSize()
        {
            RefreshViews();
        }

        protected override Control CreateView()
        {
            Button button = new Button { FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(1, 1, 1, 0) };
            button.FlatAppearance.BorderSize = 0;
            button.Click += delegate { Select(); };
            return button;
        }

        internal override void UpdateView(Control view)
        {
            base.UpdateView(view);
            bool selected = Ribbon != null && Ribbon.SelectedTab == this;
            view.BackColor = selected ? SystemColors.Window : Color.Empty;
            view.Font = selected ? BoldFont : null;
        }
    }

    /// <summary>The page of one tab; ribbon bars docked Left in it stand side by side, scrolled sideways where they pass its width.</summary>
    public class RibbonPanel : Panel
    {
        public RibbonPanel()
        {
            AutoScroll = true;
        }

        /// <summary>Other controls (a logo placed at the right) stay behind the bars and, anchored right, out of the scrolled width.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            foreach (Control c in Controls.Cast<Control>().Where(c => !(c is RibbonBar)).ToArray())
            {
                c.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                c.SendToBack();
            }
        }
    }

    /// <summary>A titled group: its items as flat buttons in a row, the Text under them.</summary>
    public class RibbonBar : Control
    {
        private const int TitleHeight = 18;
        private readonly FlowLayoutPanel _content;
        private readonly Label _title;

        public RibbonBar()
        {
            _content = new FlowLayoutPanel { WrapContents = false, Margin = new Padding(0) };
            _title = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText, UseMnemonic = false };
            Items = new SubItemsCollection(delegate { ItemHost.Fill(_content, Items); PerformLayout(); });
            _content.Layout += delegate { PerformLayout(); };
            Controls.Add(_content);
            Controls.Add(_title);
            Dock = DockStyle.Left;
        }

        public SubItemsCollection Items { get; private set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _title.Text = Text;
            PerformLayout();
        }

        public void RecalcLayout()
        {
            _content.PerformLayout();
            PerformLayout();
            Invalidate();
        }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout(true);
            Invalidate(true);
        }

        /// <summary>As wide as its items (or its title), unless docked across.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            int contentHeight = Math.Max(0, Height - TitleHeight - 2);
            if (Dock != DockStyle.Top && Dock != DockStyle.Bottom && Dock != DockStyle.Fill)
            {
                int width = Math.Max(_content.GetPreferredSize(new Size(0, contentHeight)).Width, _title.PreferredWidth) + 8;
                if (Width != width) Width = width;
            }
            _content.Bounds = new Rectangle(3, 2, Math.Max(0, Width - 6), contentHeight);
            _title.Bounds = new Rectangle(0, Height - TitleHeight, Width, TitleHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 4, Width - 1, Height - 4);
        }
    }
}
