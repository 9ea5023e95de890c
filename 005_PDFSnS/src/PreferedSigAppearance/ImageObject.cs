namespace PDFSnS.PreferedSigAppearance
{
    using System;
    using System.Drawing;
    using System.IO;
    using PDFSnS.XML;

    /// <summary>
    /// An image field (a logo, a picture of a handwritten signature) placed on a signature
    /// appearance.
    /// </summary>
    public class ImageObject : GraphicObject
    {
        private string _imageName;

        public ImageObject()
        {
        }

        public ImageObject(GraphicObject graphicObject) : base(graphicObject)
        {
            ImageObject imageObject = graphicObject as ImageObject;
            if (imageObject != null)
                _imageName = imageObject.ImageName;
        }

        /// <summary>
        /// The picture comes from the field's Value (base64); a field that names a file instead
        /// reads it from the settings folder.
        /// </summary>
        public ImageObject(Field field) : base(field)
        {
            _imageName = field.ImageName ?? field.Name;
            byte[] bytes = string.IsNullOrEmpty(field.Value)
                ? File.ReadAllBytes(PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\Appearances\\" + field.ImageName)
                : Convert.FromBase64String(field.Value);
            Image = Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// The image file: a path while it is chosen, the bare file name once it is kept in the
        /// settings folder. Setting a path shows its picture.
        /// </summary>
        public string ImageName
        {
            get { return _imageName; }
            set
            {
                _imageName = value;
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(value)))
                    Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(value)));
            }
        }

        public override string ToXMLName()
        {
            return "COMPANY_LOGO";
        }

        public override string ToXMLLabelValue()
        {
            return "Image";
        }

        public override string ToString()
        {
            return ToXMLLabelValue();
        }
    }
}
