/*
 * Describes an image placed in a signature appearance. The constructor sets only its bounds and
 * image. Each overridden property reads or writes a field of the SignatureAppearanceObject base,
 * so the border settings keep whatever the base gives them until they are set.
 */
using System;
using System.Drawing;



namespace PDFSnSLib
{
    public class ImageObject : SignatureAppearanceObject
    {
        private Image m_Img;

        public Image Image
        {
            get { return m_Img; }

            set { m_Img = value; }
        }


        public override Boolean Border
        {
            get { return border; }
            set { border = value; }

        }


        public override RectangleF BorderRect
        {
            get
            {
                return border_rect;
            }

            set
            {
                border_rect = value;
            }
        }


        public override RectangleF Bounds
        {
            get
            {
                return rect;
            }

            set
            {
                rect = value;
            }
        }


        /// <summary>
        /// Spelled BoderColor because it overrides a base member of that name; it maps to
        /// border_color.
        /// </summary>
        public override Color BoderColor
        {
            get
            {
                return border_color;
            }
            set
            {
                border_color = value;
            }
        }

        public ImageObject(RectangleF rect, Image img)
        {
            this.rect = rect;
            m_Img = img;
        }
    }
}
