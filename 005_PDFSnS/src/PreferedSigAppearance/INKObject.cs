namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.Drawing;
    using System.IO;
    using PDFSnS.XML;

    /// <summary>
    /// The handwritten signature field placed on a signature appearance: the picture of the
    /// handwritten signature that it holds, if any, is saved like an image field's.
    /// </summary>
    public class INKObject : GraphicObject
    {
        public INKObject()
        {
            ShowBorders = true;
        }

        public INKObject(GraphicObject graphicObject) : base(graphicObject)
        {
        }

        public INKObject(Field field) : base(field)
        {
            if (!string.IsNullOrEmpty(field.Value))
                Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(field.Value)));
        }

        public override string ToXMLName()
        {
            return "SIGNING_HAND_SIG";
        }

        public override string ToXMLLabelValue()
        {
            return "Handwritten Signature";
        }

        public override string ToString()
        {
            return ToXMLLabelValue();
        }
    }
}
