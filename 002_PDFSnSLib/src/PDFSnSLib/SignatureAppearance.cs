using System.Collections.Generic;
using System.Drawing;

namespace PDFSnSLib
{
    /// <summary>The look of a visible signature: its rectangle and the objects drawn in it.</summary>
    public class SignatureAppearance
    {
        public RectangleF Location { get; set; }

        public List<SignatureAppearanceObject> Objects { get; set; }

        public Color BorderColor { get; set; }

        public SignatureAppearance(RectangleF location, List<SignatureAppearanceObject> objects)
        {
            Location = location;
            Objects = objects;
        }
    }
}
