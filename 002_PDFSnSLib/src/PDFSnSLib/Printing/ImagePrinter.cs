/*
 * Prints one image file on a named printer or the default one, scaled to fit the printable area
 * with its aspect ratio kept. PrintImage stores the path in imgName and hooks pd_PrintPage, which
 * PrintDocument calls during Print, so the field must be set before printing starts. HasMorePages
 * is never set, so one page is printed.
 */
using System;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

namespace PDFSnSLib.Printing
{
    public class ImagePrinter
    {
        private string imgName;
        private Image.GetThumbnailImageAbort abort = new Image.GetThumbnailImageAbort(ThumbnailCallback);

        public ImagePrinter() { }

        /// <summary>
        /// Returning false means GetThumbnailImage is never asked to abort.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }
        void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            Image img = Image.FromFile(imgName);
            double scale;
            RectangleF bounds = ev.Graphics.VisibleClipBounds;
            // The smaller ratio makes both sides fit: for an 800 by 1000 clip area and a 1600 by
            // 1000 image, scale is min(1.0, 0.5) = 0.5, giving 800 by 500.
            scale = Math.Min(bounds.Height / img.Height, bounds.Width / img.Width);
            // The image loaded from file is disposed once the resized copy exists, and the copy is
            // disposed after it is drawn at the top-left corner.
            using (Image source = img)
                img = source.GetThumbnailImage((int)(source.Width * scale), (int)(source.Height * scale), abort, IntPtr.Zero);
            using (img)
                ev.Graphics.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
        }

        /// <summary>
        /// Печать изображения на принтер.
        /// </summary>
        /// <param name="fileName">Путь к файлу.</param>
        /// <param name="printer">Имя принтера.(Можно оставить пустым)</param>
        public void PrintImage(string fileName, string printer)
        {
            imgName = fileName;
            PrintDocument pd = new PrintDocument();
            if (!string.IsNullOrEmpty(printer))
            {
                pd.PrinterSettings.PrinterName = printer;
            }
            pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
            if (pd.PrinterSettings.IsValid)
            {
                pd.Print();
            }
            else
            {
                // With no valid printer, nothing is printed and only a message box is shown.
                MessageBox.Show("Принтер не обнаружен!");
            }
        }
    }
}
