/*
 * TextObject is a signature appearance element that holds text, font, colour and an optional
 * label, and it maps the inherited border and bounds properties onto fields of its base class.
 * SignedByTextObject is the same text element with an extra SignByType value.
 */
using System.Drawing;

namespace PDFSnSLib
{
    public class TextObject : SignatureAppearanceObject
    {
        bool show_labels;
        Font font;
        Color color;
        protected string text;
        private string _label;

        public bool ShowLabels
        {
            set { this.show_labels = value; }
            get { return this.show_labels; }
        }

        public Font Font
        {
            set { font = value; }
            get { return font; }
        }

        public Color Color
        {
            set { color = value; }
            get { return color; }
        }

        public string Text
        {
            set { this.text = value; }
            get { return this.text; }
        }

        /// <summary>
        /// These overrides only read and write the protected base fields border, border_rect, rect
        /// and border_color, with no added logic.
        /// </summary>
        public override bool Border
        {
            set { this.border = value; }
            get { return this.border; }
        }

        public override RectangleF BorderRect
        {
            set { this.border_rect = value; }
            get { return this.border_rect; }
        }

        public override RectangleF Bounds
        {
            set { this.rect = value; }
            get { return this.rect; }
        }

        public override Color BoderColor
        {
            set { this.border_color = value; }
            get { return this.border_color; }
        }

        public string Label
        {
            get
            {
                return _label;
            }

            set
            {
                _label = value;
            }
        }

        public TextObject()
        {

        }

        /// <summary>
        /// Sets only the area and the text. Font stays null and Color stays Color.Empty until they
        /// are assigned.
        /// </summary>
        public TextObject(RectangleF view_area, string text)
        {
            this.rect = view_area;
            this.text = text;
        }
    }
}

namespace PDFSnSLib.Policy
{
    public class SignedByTextObject : TextObject
    {
        private SignByType signbyType;

        public SignByType SignbyType
        {
            get
            {
                return signbyType;
            }

            set
            {
                signbyType = value;
            }
        }

        /// <summary>
        /// The area and text pass through the TextObject constructor, and only the signer type is
        /// stored here.
        /// </summary>
        public SignedByTextObject(RectangleF view_area, string text, SignByType signbyType) : base(view_area, text)
        {
            this.signbyType = signbyType;
        }
    }
}
