/*
 * PictureBox for watermark previews that, after each paint, cuts its width and height down to at
 * most those of MaxSize; the position part of MaxSize is not used.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PDFSnS.Watermark
{
    class WatermarkPreviewControl:PictureBox
    {
        private Rectangle maxSize = new Rectangle();

        public Rectangle MaxSize
        {
            get { return maxSize; }
            set { maxSize = value; }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.Width > maxSize.Width)
                this.Width = maxSize.Width;

            if (this.Height > maxSize.Height)
                this.Height = maxSize.Height;
        }
    }
}
