namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PDFSnS.XML;
    using Size = System.Drawing.Size;

    /// <summary>
    /// An image field (a logo, a picture of a handwritten signature) placed on a signature
    /// appearance. Declared for its callers; issue 9 completes it.
    /// </summary>
    public class ImageObject : GraphicObject
    {
        public ImageObject()
        {
        }

        public ImageObject(GraphicObject graphicObject)
        {
            throw new NotImplementedException("issue 9");
        }

        public ImageObject(Field field)
        {
            throw new NotImplementedException("issue 9");
        }

        /// <summary>
        /// The image file: a path while it is chosen, the bare file name once it is kept in the
        /// settings folder.
        /// </summary>
        public string ImageName { get; set; }

        public override Point Location { get; set; }

        public override Size Size { get; set; }

        public override bool ShowBorders { get; set; }

        public override Control Control { get; set; }

        public override bool Visible { get; set; }

        public override Field GetXMLEncoded()
        {
            throw new NotImplementedException("issue 9");
        }

        public override string ToXMLName()
        {
            throw new NotImplementedException("issue 9");
        }

        public override string ToXMLLabelValue()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
