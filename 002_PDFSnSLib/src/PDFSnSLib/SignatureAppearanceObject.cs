/*
 * Abstract base for the items drawn in a signature appearance; subclasses implement the border,
 * border rectangle, bounds and colour properties, and the protected fields are there to hold them.
 */
using System.Drawing;

namespace PDFSnSLib
{
    /// <summary>A text or image drawn inside a signature appearance.</summary>
    public abstract class SignatureAppearanceObject
    {
        protected bool border;
        protected RectangleF border_rect;
        protected RectangleF rect;
        protected Color border_color;

        public abstract bool Border { get; set; }

        public abstract RectangleF BorderRect { get; set; }

        public abstract RectangleF Bounds { get; set; }

        public abstract Color BoderColor { get; set; }
    }
}
