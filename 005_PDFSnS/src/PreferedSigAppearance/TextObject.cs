/*
 * Wraps a transparent, auto-sizing WinForms Label as an editable text item of the signature
 * appearance. It exposes the label's position, size, font, colour, visibility and border flag, and
 * turns them into an XML Field and back. Position and size go straight to the label, while Value,
 * ShowLables and ShowBorders are kept in fields and shown through repaints. Subclasses override
 * Text, Value and the XML names to add captions and content. The constructors build the label
 * first, then copy state from another object or from a saved Field.
 */
namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Size = System.Drawing.Size;
    using System.Windows.Forms;
    using PDFSnS.XML;

    /// <summary>
    /// Base class to create a new stampable text object
    /// </summary>
    public class TextObject : ApperanceObject
    {
        private string _value;
        /// <summary>
        /// The label behind every property; it must exist before any property setter runs, since
        /// most setters touch it.
        /// </summary>
        private Label _txtObject;
        Color _borderColor;
        bool _showBorders;
        bool _showLables;
        /// <summary>
        /// Source of localized captions; subclasses look up their labels through it.
        /// </summary>
        public PSSLanguageManager PLM = PSSLanguageManager.Instance;
        /// <summary>
        /// This is a serializable value.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                _txtObject.Invalidate();
            }
        }

        /// <summary>
        /// This is a serilizable value.
        /// </summary>
        public bool ShowLables
        {
            get
            {
                return _showLables;
            }
            set
            {
                _showLables = value;
                Control.Invalidate();
                // Moves focus to the label after the change; it passes nulls because the handler
                // ignores both arguments.
                _txtObject_Click(null, null);
            }
        }
        public System.Drawing.Font Font
        {
            get
            {
                return _txtObject.Font;
            }
            set
            {
                _txtObject.Font = value;
            }
        }
        /// <summary>
        /// This is a serilizable value.
        /// </summary>
        public Color FontColor
        {
            get
            {
                return Control.ForeColor;
            }
            set
            {
                Control.ForeColor = value;
                Control.Invalidate();
            }
        }
        public override Point Location
        {
            get
            {
                return _txtObject.Location;
            }
            set
            {
                _txtObject.Location = value;
            }
        }
        /// <summary>
        /// This is a serilizable value.
        /// </summary>
        public override bool ShowBorders
        {
            get
            {
                return _showBorders;
            }
            set
            {
                _showBorders = value;
                Control.Invalidate();
            }
        }
        public override bool Visible
        {
            get
            {
                return _txtObject.Visible;
            }
            set
            {
                _txtObject.Visible = value;
            }
        }
        public override Size Size
        {
            get
            {
                return _txtObject.Size;
            }
            set
            {
                _txtObject.Size = value;
            }
        }
        /// <summary>
        /// This is a serilizable value.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return _txtObject.Text;
            }
            set
            {
                _txtObject.Text = value;
            }
        }

        [Browsable(false)]
        public override Control Control
        {
            get
            {
                return _txtObject;
            }
            set
            {
                // The cast throws InvalidCastException for any control that is not a Label.
                _txtObject = (Label)value;
            }
        }

        public override Field GetXMLEncoded()
        {
            Field field = new Field();
            field.Position = new Position();
            field.Font = new PDFSnS.XML.Font();
            field.Font.Colour = new Colour();
            field.BorderPosition = new BorderPosition();
            field.Type = FieldType.Normal;
            // Bounds and Location/Size describe the same rectangle here; both are written so that
            // BorderPosition and Position each carry the geometry, and the Field constructor
            // restores it from BorderPosition.
            field.BorderPosition.X = Control.Bounds.X;
            field.BorderPosition.Y = Control.Bounds.Y;
            field.BorderPosition.Width = Control.Bounds.Width;
            field.BorderPosition.Height = Control.Bounds.Height;
            field.LabelSpecified = this.ShowLables;
            field.Visible = this.Visible;
            field.Border = this.ShowBorders;
            field.Position.X = this.Control.Location.X;
            field.Position.Y = this.Control.Location.Y;
            field.Position.Height = this.Size.Height;
            field.Position.Width = this.Size.Width;
            field.Font.Name = this.Font.FontFamily.Name;
            field.Font.Size = this.Font.Size;
            // Only red, green and blue are stored, so on load FromArgb with three values gives
            // full opacity.
            field.Font.Colour.R = (short)this.FontColor.R;
            field.Font.Colour.G = (short)this.FontColor.G;
            field.Font.Colour.B = (short)this.FontColor.B;
            return field;
        }

        public override string ToXMLName()
        {
            return "";
        }

        public override string ToXMLLabelValue()
        {
            return "";
        }

        private void InitializeComponent()
        {
            _txtObject = new Label();
            _txtObject.Click += new EventHandler(_txtObject_Click);
            _txtObject.Paint += new PaintEventHandler(_txtObject_Paint);
            _txtObject.BackColor = Color.Transparent;
            _txtObject.AutoSize = true;
            ShowLables = true;
        }

        public TextObject()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used internally to replicate a field
        /// </summary>
        /// <param name="textObject"></param>
        public TextObject(TextObject textObject) : this()
        {
            // The copy is placed at the origin, not at the source's location; FontColor, Visible
            // and Value are not copied here.
            this.Location = new Point(0, 0);
            // Copies the source's displayed text, which may already have a caption prefix.
            this.Text = textObject.Text;
            this.Size = textObject.Control.Size;
            this.Font = textObject.Control.Font;
            ShowLables = textObject.ShowLables;
            ShowBorders = textObject.ShowBorders;
        }

        public TextObject(Field field)
            : this()
        {
            // Restores geometry from BorderPosition, cast to int; with AutoSize on, the label may
            // then resize to fit its text.
            Control.SetBounds((int)field.BorderPosition.X, (int)field.BorderPosition.Y, (int)field.BorderPosition.Width, (int)field.BorderPosition.Height);
            ShowLables = field.LabelSpecified;
            Visible = field.Visible;
            ShowBorders = field.Border;
            Font = new System.Drawing.Font(field.Font.Name, field.Font.Size);
            FontColor = System.Drawing.Color.FromArgb(field.Font.Colour.R, field.Font.Colour.G, field.Font.Colour.B);
            // Goes through the virtual Text so subclasses can reformat; _value is set directly so
            // an override such as DateObject's Value does not overwrite the label.
            Text = field.Value;
            _value = field.Value;
            _txtObject.AutoSize = true;
        }

        private void _txtObject_Paint(object sender, PaintEventArgs e)
        {
            if (this.ShowBorders)
            {
                using (Pen pen = new Pen(Color.Black))
                {
                    // Width - 1 and Height - 1 keep the one-pixel outline inside the label: for a
                    // 100 by 20 label it runs from (0,0) to (99,19).
                    e.Graphics.DrawRectangle(pen, 0, 0, Control.Width - 1, Control.Height - 1);
                }
            }
        }

        public void _txtObject_Click(object sender, EventArgs e)
        {
            _txtObject.Focus();
        }
    }
}
