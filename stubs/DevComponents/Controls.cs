// Stand-in for the forms, plain controls, tooltips and styles of DevComponents DotNetBar (Office2007Form, ButtonX, SuperTooltip, StyleManager, ...).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// An ordinary Form; the real Office2007Form draws its own Office-styled caption and border.
    /// </summary>
    public class Office2007Form : Form
    {
    }

    public class Office2007RibbonForm : Office2007Form
    {
    }

    /// <summary>Holds the application's style; a change only records it.</summary>
    public static class StyleManager
    {
        public static eStyle Style { get; set; }

        /// <summary>
        /// blendColor is ignored and no control changes its look, whereas the real
        /// StyleManager.ChangeStyle applies the new style and blend color to the application's
        /// controls.
        /// </summary>
        public static void ChangeStyle(eStyle newStyle, Color blendColor)
        {
            Style = newStyle;
        }
    }

    /// <summary>A flat button; Checked shows it pressed; with SubItems, its arrow at the right opens them as a menu.</summary>
    public class ButtonX : Button
    {
        private bool _checked;
        private int _downX = -1;
        private eButtonTextAlignment _textAlignment;

        public ButtonX()
        {
            FlatStyle = FlatStyle.Flat;
            SubItems = new SubItemsCollection(Invalidate);
        }

        public SubItemsCollection SubItems { get; private set; }
        /// <summary>
        /// Only held: the colors here depend on Checked alone, whereas the real ButtonX paints
        /// itself from this color table.
        /// </summary>
        public eButtonColor ColorTable { get; set; }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                BackColor = value ? Color.LightSteelBlue : Color.Empty;
            }
        }

        public eButtonTextAlignment TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _downX = e.X;
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            bool onArrow = _downX >= Width - 16;
            _downX = -1;
            if (onArrow && SubItems.Count > 0)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                ItemHost.AddMenuEntries(menu.Items, SubItems);
                menu.Show(this, new Point(0, Height));
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SubItems.Count > 0)
                TextRenderer.DrawText(e.Graphics, "\u25BE", Font, new Rectangle(Width - 16, 0, 14, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }
    }

    public class PanelEx : Panel
    {
    }

    /// <summary>A style: it only holds its settings.</summary>
    public class ElementStyle
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public Color TextColor { get; set; }
        public eCornerType CornerType { get; set; }
    }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo()
        {
        }

        public string HeaderText { get; set; }
        public string BodyText { get; set; }
        public string FooterText { get; set; }
        public Image BodyImage { get; set; }
    }

    public delegate void SuperTooltipEventHandler(object sender, SuperTooltipEventArgs e);

    public class SuperTooltipEventArgs : EventArgs
    {
        /// <summary>Screen point where the tooltip will show; a handler may move it.</summary>
        public Point Location { get; set; }
    }

    /// <summary>
    /// Shows a component's tooltip (header, body and footer text, and the body image) in a
    /// ToolTip: on hover over the controls of a control or item, or at once by ShowTooltip.
    /// </summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip _tip = new ToolTip { OwnerDraw = true };
        private readonly Dictionary<IComponent, SuperTooltipInfo> _infos = new Dictionary<IComponent, SuperTooltipInfo>();
        private readonly Dictionary<Control, SuperTooltipInfo> _shown = new Dictionary<Control, SuperTooltipInfo>();

        public SuperTooltip()
        {
            _tip.Popup += OnPopup;
            _tip.Draw += OnDraw;
        }

        public string LicenseKey { get; set; }

        public event SuperTooltipEventHandler BeforeTooltipDisplay;

        public void SetSuperTooltip(IComponent component, SuperTooltipInfo info)
        {
            if (info == null) _infos.Remove(component);
            else _infos[component] = info;
            BaseItem item = component as BaseItem;
            Control control = component as Control;
            if (item != null)
            {
                item.Tooltip = this;
                item.RefreshViews();
            }
            else if (control != null)
            {
                Apply(control, control);
            }
        }

        private SuperTooltipInfo InfoOf(object component)
        {
            SuperTooltipInfo info;
            IComponent key = component as IComponent;
            return key != null && _infos.TryGetValue(key, out info) ? info : null;
        }

        private static string TextOf(SuperTooltipInfo info)
        {
            if (info == null) return null;
            // The header, body and footer become plain lines of one text. The real SuperTooltip
            // lays them out as separate, styled parts.
            string[] parts = { info.HeaderText, info.BodyText, info.FooterText };
            string text = string.Join("\n", parts.Where(p => !string.IsNullOrEmpty(p)));
            return text.Length > 0 || info.BodyImage != null ? text + " " : null;
        }

        internal string TextOf(BaseItem item)
        {
            return TextOf(InfoOf(item));
        }

        internal void Apply(IComponent component, Control view)
        {
            SuperTooltipInfo info = InfoOf(component);
            _shown[view] = info;
            _tip.SetToolTip(view, TextOf(info));
        }

        /// <summary>Shows the tooltip of a control or item now, below the mouse unless BeforeTooltipDisplay moves it.</summary>
        public void ShowTooltip(object component)
        {
            SuperTooltipInfo info = InfoOf(component);
            if (TextOf(info) == null) return;
            Control anchor = component as Control;
            BaseItem item = component as BaseItem;
            if (anchor == null && item != null) anchor = item.Views.FirstOrDefault(v => v.Visible && v.IsHandleCreated);
            Form owner = anchor != null ? anchor.FindForm() : Form.ActiveForm;
            if (owner == null) return;
            SuperTooltipEventArgs e = new SuperTooltipEventArgs { Location = Cursor.Position + new Size(0, 20) };
            if (BeforeTooltipDisplay != null) BeforeTooltipDisplay(this, e);
            _shown[owner] = info;
            _tip.Show(TextOf(info), owner, owner.PointToClient(e.Location), 5000);
        }

        private SuperTooltipInfo ShownInfo(Control control)
        {
            SuperTooltipInfo info;
            return control != null && _shown.TryGetValue(control, out info) ? info : null;
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            SuperTooltipInfo info = ShownInfo(e.AssociatedControl);
            if (info == null) return;
            Size text = TextRenderer.MeasureText(TextOf(info), SystemFonts.DefaultFont);
            Size image = info.BodyImage == null ? Size.Empty : info.BodyImage.Size;
            e.ToolTipSize = new Size(Math.Max(text.Width, image.Width) + 8, text.Height + image.Height + 8);
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            SuperTooltipInfo info = ShownInfo(e.AssociatedControl);
            int y = 4;
            if (info != null && info.BodyImage != null)
            {
                e.Graphics.DrawImage(info.BodyImage, 4, y, info.BodyImage.Width, info.BodyImage.Height);
                y += info.BodyImage.Height;
            }
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, SystemFonts.DefaultFont, new Point(4, y), SystemColors.InfoText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _tip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A TextBox whose Border style only holds its settings.</summary>
    public class TextBoxX : TextBox
    {
        public DevComponents.DotNetBar.ElementStyle Border { get; } = new DevComponents.DotNetBar.ElementStyle();
    }
}

// Namespaces that the callers import and use nothing from.
namespace DevComponents.DotNetBar.Metro { internal static class NamespaceMarker { } }
namespace DevComponents.DotNetBar.Rendering { internal static class NamespaceMarker { } }
namespace DevComponents.DotNetBar.Ribbon { internal static class NamespaceMarker { } }
namespace DevComponents.Editors { internal static class NamespaceMarker { } }
namespace DevComponents.Editors.DateTimeAdv { internal static class NamespaceMarker { } }
namespace DevComponents.Editors.Rich.Commands { internal static class NamespaceMarker { } }
