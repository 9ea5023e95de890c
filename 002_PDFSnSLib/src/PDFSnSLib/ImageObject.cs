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
            get { return m_Border; }
            set { m_Border = value; }

        }


        public override RectangleF BorderRect
        {
            get
            {
                return m_BorderRect;
            }

            set
            {
                m_BorderRect = value;
            }
        }


        public override RectangleF Bounds
        {
            get
            {
                return m_Rect;
            }

            set
            {
                m_Rect = value;
            }
        }


        public override Color BoderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                m_BorderColor = value;
            }
        }

        public ImageObject(RectangleF rect, Image img)
        {
            m_Rect = rect;
            m_Img = img;
        }
    }
}
