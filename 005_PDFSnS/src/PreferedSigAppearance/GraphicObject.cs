namespace PDFSnS.PreferedSigAppearance
{
    using System.Drawing;
    using System.Windows.Forms;
    using PDFSnS.XML;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Base of the picture fields placed on a signature appearance (an image, a handwritten
    /// signature): a picture box on the editor's canvas, saved as an IMAGE field.
    /// </summary>
    public abstract class GraphicObject : ApperanceObject
    {
        private PictureBox _picture;
        private bool _showBorders;

        protected GraphicObject()
        {
            _picture = new PictureBox();
            _picture.SizeMode = PictureBoxSizeMode.StretchImage;
            _picture.Size = new Size(100, 50);
            _picture.Paint += _picture_Paint;
        }

        /// <summary>
        /// Restores the bounds and flags that GetXMLEncoded wrote.
        /// </summary>
        protected GraphicObject(Field field) : this()
        {
            _picture.SetBounds((int)field.Position.X, (int)field.Position.Y, (int)field.Position.Width, (int)field.Position.Height);
            Visible = field.Visible;
            ShowBorders = field.Border;
        }

        /// <summary>
        /// Used to replicate a field; the copy starts at the origin, as a copied text field does.
        /// </summary>
        protected GraphicObject(GraphicObject graphicObject) : this()
        {
            Size = graphicObject.Size;
            ShowBorders = graphicObject.ShowBorders;
            Image = graphicObject.Image;
        }

        /// <summary>
        /// The picture shown, and saved with the field.
        /// </summary>
        public Image Image
        {
            get { return _picture.Image; }
            set { _picture.Image = value; }
        }

        public override Point Location
        {
            get { return _picture.Location; }
            set { _picture.Location = value; }
        }

        public override Size Size
        {
            get { return _picture.Size; }
            set { _picture.Size = value; }
        }

        public override bool ShowBorders
        {
            get { return _showBorders; }
            set
            {
                _showBorders = value;
                _picture.Invalidate();
            }
        }

        public override Control Control
        {
            get { return _picture; }
            set { _picture = (PictureBox)value; }
        }

        public override bool Visible
        {
            get { return _picture.Visible; }
            set { _picture.Visible = value; }
        }

        /// <summary>
        /// An IMAGE field with the picture as base64 PNG in Value, which the library's policy
        /// conversion reads when the field names no image file.
        /// </summary>
        public override Field GetXMLEncoded()
        {
            Field field = new Field();
            field.Type = FieldType.IMAGE;
            field.Name = ToXMLName();
            field.LabelValue = ToXMLLabelValue();
            field.Visible = Visible;
            field.Border = ShowBorders;
            field.Position = new Position();
            field.Position.X = Location.X;
            field.Position.Y = Location.Y;
            field.Position.Width = Size.Width;
            field.Position.Height = Size.Height;
            field.BorderPosition = new BorderPosition();
            field.BorderPosition.X = Location.X;
            field.BorderPosition.Y = Location.Y;
            field.BorderPosition.Width = Size.Width;
            field.BorderPosition.Height = Size.Height;
            // The border colour of an image field is read from its font colour.
            field.Font = new PDFSnS.XML.Font();
            field.Font.Colour = new Colour();
            if (Image != null)
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    Image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    field.Value = System.Convert.ToBase64String(stream.ToArray());
                }
            return field;
        }

        private void _picture_Paint(object sender, PaintEventArgs e)
        {
            if (ShowBorders)
                e.Graphics.DrawRectangle(Pens.Black, 0, 0, _picture.Width - 1, _picture.Height - 1);
        }
    }
}
