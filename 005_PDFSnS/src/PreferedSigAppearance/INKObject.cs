namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PDFSnS.XML;
    using Size = System.Drawing.Size;

    /// <summary>
    /// The handwritten signature field placed on a signature appearance. Declared for its callers; issue 9 completes it.
    /// </summary>
    public class INKObject : GraphicObject
    {
        public INKObject()
        {
        }

        public INKObject(GraphicObject graphicObject)
        {
            throw new NotImplementedException("issue 9");
        }

        public INKObject(Field field)
        {
            throw new NotImplementedException("issue 9");
        }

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
