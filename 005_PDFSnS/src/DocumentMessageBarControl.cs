/*
 * A docked bar that shows an icon, a message and two buttons over a vertical gradient between two
 * colours. Both buttons start hidden, and the owner shows them through Button1 and Button2. The
 * owner learns of clicks through the two events, which the constructor forwards from the buttons'
 * own Click. Changing either background colour repaints the bar.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace PDFSnS
{
    /// <summary>
    /// The bar above a document that says what it holds (signatures, a certification, fillable
    /// form fields), with a button for each: the first shows the signature's properties, the
    /// second highlights the form fields.
    /// </summary>
    public class DocumentMessageBarControl : UserControl
    {
        public delegate void OnButton1Click(object sender, EventArgs e);

        public delegate void OnButton2Click(object sender, EventArgs e);

        public event OnButton1Click onButton1Click;

        public event OnButton2Click onButton2Click;

        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private ButtonX _button1 = new ButtonX();
        private ButtonX _button2 = new ButtonX();
        private PictureBox _icon = new PictureBox();
        private Label _message = new Label();
        private Color _panelBackground;
        private Color _panelBackground2;

        public DocumentMessageBarControl()
        {
            Height = 30;
            // With both colours equal, the gradient is a flat Info background until the owner
            // changes one of them.
            _panelBackground = _panelBackground2 = SystemColors.Info;
            _icon.Dock = DockStyle.Left;
            _icon.Width = 30;
            _icon.SizeMode = PictureBoxSizeMode.Zoom;
            _icon.BackColor = Color.Transparent;
            _message.Dock = DockStyle.Fill;
            _message.TextAlign = ContentAlignment.MiddleLeft;
            _message.BackColor = Color.Transparent;
            _button1.Text = PLM["DOCUMENT_MESSAGE_BAR_BTN_SIGNATURE_PROPERTIES"];
            _button2.Text = PLM["DOCUMENT_MESSAGE_BAR_BTN_HIGHLIGHT_FIELDS"];
            foreach (ButtonX button in new[] { _button1, _button2 })
            {
                button.Dock = DockStyle.Right;
                button.AutoSize = true;
                // Hidden until the owner makes a button visible, so a bar with only a message
                // shows no empty buttons.
                button.Visible = false;
            }
            // The sender passed on is the ButtonX, not this bar; with no handler attached, a click
            // does nothing.
            _button1.Click += delegate(object sender, EventArgs e)
            {
                if (onButton1Click != null)
                    onButton1Click(sender, e);
            };
            _button2.Click += delegate(object sender, EventArgs e)
            {
                if (onButton2Click != null)
                    onButton2Click(sender, e);
            };
            // The message, which fills, is added first, so it gets the width left after the icon
            // on the left and the buttons on the right; Button2, added last, docks first and so
            // sits at the far right, with Button1 to its left.
            Controls.Add(_message);
            Controls.Add(_icon);
            Controls.Add(_button1);
            Controls.Add(_button2);
        }

        public ButtonX Button1
        {
            get { return _button1; }
        }

        public ButtonX Button2
        {
            get { return _button2; }
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public Image IconImage
        {
            get { return _icon.Image; }
            set { _icon.Image = value; }
        }

        public Color PanelBackground
        {
            get { return _panelBackground; }
            // Invalidate makes OnPaintBackground run again with the new colour.
            set { _panelBackground = value; Invalidate(); }
        }

        public Color PanelBackground2
        {
            get { return _panelBackground2; }
            set { _panelBackground2 = value; Invalidate(); }
        }

        /// <summary>
        /// Whether a handler is attached to the first button's click already.
        /// </summary>
        public bool IsButton1Used()
        {
            return onButton1Click != null;
        }

        public bool IsButton2Used()
        {
            return onButton2Click != null;
        }

        /// <summary>
        /// The 90-degree angle runs the gradient from PanelBackground at the top to
        /// PanelBackground2 at the bottom; the base background is not painted, so the transparent
        /// icon and label show the gradient.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush rejects an empty rectangle, so a bar of zero width or height
            // paints nothing.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, _panelBackground, _panelBackground2, 90f))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
