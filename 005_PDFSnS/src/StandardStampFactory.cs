/*
 * Renders the built-in stamps as bitmaps at two fixed sizes and gives the colours for each name.
 * Both image methods go through Draw, which takes its frame, fill and text colours from
 * GetStrokeColor and GetFillColor, so a name gets the same colours everywhere they are used. Each
 * call draws a new Bitmap, which the caller then owns and must dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFSnS
{
    /// <summary>
    /// The built-in stamps, by name: the image placed on the page, the smaller one of the stamp
    /// menu, and the colours of the annotation. Each is drawn as the saved stamp looks: the name in
    /// capitals in a rounded frame, red for the stamps that withhold, green for those that release,
    /// blue for the others.
    /// </summary>
    public static class StandardStampFactory
    {
        public static Image GetImage(string stampName)
        {
            return Draw(stampName, new Size(180, 45));
        }

        public static Image GetMeunImage(string stampName)
        {
            // This is the same drawing at 84 by 24 pixels, so the corners, pen and font all scale
            // with the smaller height.
            return Draw(stampName, new Size(84, 24));
        }

        public static Color GetFillColor(string stampName)
        {
            Color stroke = GetStrokeColor(stampName);
            // Lightens the stroke colour: each channel becomes 215 plus a 0 to 40 share of the
            // stroke's channel, so the fill stays between 215 and 255. For example, the red stroke
            // (190, 30, 30) gives (244, 219, 219).
            return Color.FromArgb(255, 215 + stroke.R * 40 / 255, 215 + stroke.G * 40 / 255, 215 + stroke.B * 40 / 255);
        }

        public static Color GetStrokeColor(string stampName)
        {
            // Names must match exactly, including case; any other name, null included, gets the
            // blue.
            switch (stampName)
            {
                case "Confidential":
                case "Not For Public Release":
                case "Void":
                    return Color.FromArgb(190, 30, 30);
                case "Approved":
                case "Completed":
                case "Final":
                case "For Public Release":
                    return Color.FromArgb(40, 130, 40);
                default:
                    return Color.FromArgb(30, 60, 160);
            }
        }

        private static Image Draw(string stampName, Size size)
        {
            Bitmap image = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(image))
            using (GraphicsPath frame = new GraphicsPath())
            using (Pen pen = new Pen(GetStrokeColor(stampName), Math.Max(1, size.Height / 15)))
            using (Brush fill = new SolidBrush(GetFillColor(stampName)))
            using (Brush text = new SolidBrush(GetStrokeColor(stampName)))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The corner arcs' diameter is a third of the height: 15 for the 45-pixel image
                // and 8 for the menu image.
                int r = size.Height / 3;
                // The frame runs from pixel 1 to Width - 2, which leaves a margin for the pen's
                // stroke.
                Rectangle box = new Rectangle(1, 1, size.Width - 3, size.Height - 3);
                // The four arcs go clockwise from the top-left corner, and CloseFigure joins them
                // with the straight sides.
                frame.AddArc(box.Left, box.Top, r, r, 180, 90);
                frame.AddArc(box.Right - r, box.Top, r, r, 270, 90);
                frame.AddArc(box.Right - r, box.Bottom - r, r, r, 0, 90);
                frame.AddArc(box.Left, box.Bottom - r, r, r, 90, 90);
                frame.CloseFigure();
                g.FillPath(fill, frame);
                g.DrawPath(pen, frame);
                // A null name draws an empty frame.
                string caption = (stampName ?? string.Empty).ToUpper();
                // Text starts at 45% of the height and is shrunk only when the measured caption is
                // wider than 90% of the width. For example, a caption measuring 300 pixels in the
                // 180-pixel image is scaled by 162 / 300 = 0.54.
                float em = size.Height * 0.45f;
                using (Font font = new Font(FontFamily.GenericSansSerif, em, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel))
                {
                    SizeF measured = g.MeasureString(caption, font);
                    float fit = Math.Min(1f, size.Width * 0.9f / Math.Max(1f, measured.Width));
                    using (Font fitted = new Font(font.FontFamily, em * fit, font.Style, GraphicsUnit.Pixel))
                        g.DrawString(caption, fitted, text, new RectangleF(0, 0, size.Width, size.Height), format);
                }
            }
            return image;
        }
    }
}
