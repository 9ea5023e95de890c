// Stand-in for the bars and docking of DevComponents DotNetBar (Bar, DockSite, DotNetBarManager, ...): side panes as plain docked panels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Holds the dock sites of a form; the sites themselves are docked panels.</summary>
    public class DotNetBarManager : Component
    {
        public DotNetBarManager()
        {
        }

        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public bool AlwaysShowFullMenus { get; set; }
        /// <summary>Shortcuts left to the focused control; this stand-in takes no shortcuts at all.</summary>
        public List<eShortcut> AutoDispatchShortcuts { get; } = new List<eShortcut>();
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite TopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string LicenseKey { get; set; }
    }

    /// <summary>A docked panel as wide (docked Left/Right) or high (Top/Bottom) as the bars in it.</summary>
    public class DockSite : Panel
    {
        /// <summary>
        /// Only held: the site's size comes from FitToBars, not from this container, unlike the
        /// real DockSite, whose layout follows its DocumentDockContainer.
        /// </summary>
        public DocumentDockContainer DocumentDockContainer { get; set; }

        internal void FitToBars()
        {
            bool across = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int extent = 0;
            foreach (Control c in Controls)
            {
                Bar bar = c as Bar;
                if (bar != null && !bar.Shown) continue;
                extent = Math.Max(extent, across ? c.Width : c.Height);
            }
            if (across) Width = extent;
            else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = extent;
        }
    }

    public abstract class DocumentBaseContainer
    {
    }

    /// <summary>The docked sizes come from the bars themselves; this only names the bar.</summary>
    public class DocumentBarContainer : DocumentBaseContainer
    {
        /// <summary>
        /// All three arguments are ignored, whereas the real DotNetBar container keeps the bar and
        /// uses the width and height as its docked size.
        /// </summary>
        public DocumentBarContainer(Bar bar, int width, int height)
        {
        }
    }

    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer()
        {
        }

        /// <summary>
        /// Both arguments are ignored, whereas the real container holds these documents and lays
        /// them out in the given orientation.
        /// </summary>
        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation)
        {
        }
    }

    /// <summary>A page of a dock bar: its Control shows while its tab is selected.</summary>
    public class DockContainerItem : BaseItem
    {
        internal Bar Bar;

        public Control Control { get; set; }
        public bool GlobalItem { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (Bar != null) Bar.Invalidate(true);
            }
        }
    }

    /// <summary>A panel that a DockContainerItem shows; the style objects only hold their settings.</summary>
    public class PanelDockContainer : Panel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public PanelStyle Style { get; } = new PanelStyle();
        public PanelStyle StyleMouseDown { get; } = new PanelStyle();
        public PanelStyle StyleMouseOver { get; } = new PanelStyle();
    }

    public class PanelStyle
    {
        public StringAlignment Alignment { get; set; }
        public StyleColor BackColor1 { get; } = new StyleColor();
        public StyleColor BackColor2 { get; } = new StyleColor();
        public StyleColor BorderColor { get; } = new StyleColor();
        public StyleColor ForeColor { get; } = new StyleColor();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    public class StyleColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>
    /// Either a row of items (a tool or status bar) or, when its Items are DockContainerItems,
    /// a dock window: a caption of tabs over the selected item's Control. AutoHide folds a dock
    /// window to its caption; a click on a tab unfolds it until the tab is clicked again.
    /// </summary>
    public class Bar : Control, ISupportInitialize
    {
        internal const int CaptionSize = 22;
        private readonly BarCaption _caption;
        private readonly FlowLayoutPanel _itemsPanel;
        private bool _autoHide;
        private bool _popped;
        private bool _shown = true;
        private int _expandedExtent;
        private int _selectedDockTab;

        public Bar()
        {
            _caption = new BarCaption(this);
            _itemsPanel = new FlowLayoutPanel { WrapContents = false };
            Items = new SubItemsCollection(OnItemsChanged);
            Controls.Add(_caption);
            Controls.Add(_itemsPanel);
        }

        public SubItemsCollection Items { get; private set; }

        public event EventHandler AutoHideChanged;

        // Settings of the real bar's look and docking rules; they only hold their values.
        public bool AutoSyncBarCaption { get; set; }
        public int AutoHideAnimationTime { get; set; }
        public eBarType BarType { get; set; }
        public bool CanCustomize { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CanUndock { get; set; }
        public bool CloseSingleTab { get; set; }
        public bool DisplayMoreItemsOnMenu { get; set; }
        public eOrientation DockOrientation { get; set; }
        public eTabStripAlignment DockTabAlignment { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eLayoutType LayoutType { get; set; }
        public bool MenuBar { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool TabNavigation { get; set; }

        internal DockContainerItem[] Tabs { get { return Items.OfType<DockContainerItem>().ToArray(); } }
        private bool IsDockWindow { get { return Tabs.Length > 0; } }
        internal bool Shown { get { return _shown; } }
        internal bool Collapsed { get { return _autoHide && !_popped; } }

        /// <summary>Docked at the left or right: then it folds to a vertical strip.</summary>
        internal bool Upright
        {
            get
            {
                DockStyle dock = Dock != DockStyle.None || Parent == null ? Dock : Parent.Dock;
                return dock == DockStyle.Left || dock == DockStyle.Right;
            }
        }

        public int SelectedDockTab
        {
            get { return _selectedDockTab; }
            set
            {
                _selectedDockTab = value;
                PerformLayout();
                _caption.Invalidate();
            }
        }

        public bool AutoHide
        {
            get { return _autoHide; }
            set
            {
                if (_autoHide == value) return;
                if (value && !Collapsed) _expandedExtent = Upright ? Width : Height;
                _autoHide = value;
                _popped = false;
                // The bar only resizes in place and has no animation. The real DotNetBar moves an
                // auto-hidden bar to a tab strip at the form's edge and slides it out when the
                // mouse is over that tab.
                ApplyExtent();
                if (AutoHideChanged != null) AutoHideChanged(this, EventArgs.Empty);
            }
        }

        public void RecalcLayout()
        {
            _itemsPanel.PerformLayout();
            PerformLayout();
            Invalidate(true);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { PerformLayout(); }

        private void OnItemsChanged()
        {
            foreach (DockContainerItem tab in Tabs) tab.Bar = this;
            ItemHost.Fill(_itemsPanel, IsDockWindow ? new BaseItem[0] : (IEnumerable<BaseItem>)Items);
            PerformLayout();
        }

        private void ApplyExtent()
        {
            if (!IsDockWindow) return;
            int extent = Collapsed ? CaptionSize : Math.Max(_expandedExtent, 4 * CaptionSize);
            if (Upright) Width = extent;
            else Height = extent;
            PerformLayout();
            _caption.Invalidate();
        }

        /// <summary>A click on tab index (or on the caption, -1).</summary>
        internal void CaptionClicked(int tab)
        {
            if (Collapsed)
            {
                _popped = true;
                if (tab >= 0) _selectedDockTab = tab;
                ApplyExtent();
            }
            else if (_autoHide && (tab < 0 || tab == _selectedDockTab))
            {
                _popped = false;
                ApplyExtent();
            }
            else if (tab >= 0)
            {
                SelectedDockTab = tab;
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            _shown = value;
            base.SetVisibleCore(value);
            DockSite site = Parent as DockSite;
            if (site != null) site.FitToBars();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            DockSite site = Parent as DockSite;
            if (site != null) site.FitToBars();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _caption.Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (!IsDockWindow)
            {
                _caption.Visible = false;
                _itemsPanel.Visible = true;
                _itemsPanel.Bounds = ClientRectangle;
                return;
            }
            _itemsPanel.Visible = false;
            _caption.Visible = true;
            _caption.Bounds = Collapsed && Upright ? new Rectangle(0, 0, CaptionSize, Height) : new Rectangle(0, 0, Width, CaptionSize);
            DockContainerItem[] tabs = Tabs;
            int selected = Math.Max(0, Math.Min(_selectedDockTab, tabs.Length - 1));
            for (int i = 0; i < tabs.Length; i++)
            {
                Control page = tabs[i].Control;
                if (page == null || page.Parent != this) continue;
                page.Bounds = new Rectangle(0, CaptionSize, Width, Math.Max(0, Height - CaptionSize));
                bool show = !Collapsed && i == selected;
                if (page.Visible != show) page.Visible = show;
            }
        }
    }

    /// <summary>The caption of a dock window: one tab per DockContainerItem, upright when folded at a side.</summary>
    internal class BarCaption : Control
    {
        private readonly Bar _bar;

        internal BarCaption(Bar bar)
        {
            _bar = bar;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.ControlLight;
        }

        private bool UprightStrip { get { return _bar.Collapsed && _bar.Upright; } }

        private Rectangle[] TabRects(Graphics g)
        {
            DockContainerItem[] tabs = _bar.Tabs;
            Rectangle[] rects = new Rectangle[tabs.Length];
            int at = 2;
            for (int i = 0; i < tabs.Length; i++)
            {
                int length = TextRenderer.MeasureText(g, tabs[i].Text, Font).Width + 12;
                // The tabs always sit in the caption at the top, or down the folded strip,
                // whatever DockTabAlignment says. In the real DotNetBar that setting decides where
                // the tab strip goes.
                rects[i] = UprightStrip ? new Rectangle(1, at, Bar.CaptionSize - 2, length) : new Rectangle(at, 1, length, Bar.CaptionSize - 2);
                at += length + 2;
            }
            return rects;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DockContainerItem[] tabs = _bar.Tabs;
            Rectangle[] rects = TabRects(g);
            int selected = Math.Max(0, Math.Min(_bar.SelectedDockTab, tabs.Length - 1));
            for (int i = 0; i < tabs.Length; i++)
            {
                Rectangle r = rects[i];
                if (i == selected && !_bar.Collapsed) g.FillRectangle(SystemBrushes.Window, r);
                g.DrawRectangle(SystemPens.ControlDark, r);
                if (UprightStrip)
                {
                    var state = g.Save();
                    g.TranslateTransform(r.Right - 3, r.Top + 6);
                    g.RotateTransform(90);
                    g.DrawString(tabs[i].Text, Font, SystemBrushes.ControlText, 0, 0);
                    g.Restore(state);
                }
                else
                {
                    TextRenderer.DrawText(g, tabs[i].Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            using (Graphics g = CreateGraphics())
            {
                Rectangle[] rects = TabRects(g);
                int tab = Array.FindIndex(rects, r => r.Contains(e.Location));
                _bar.CaptionClicked(tab);
            }
        }
    }
}
