/*
 * Checks that PDFWatermarkManager.AddWatermark stamps text and image watermarks only on pages
 * FromPage through ToPage, through both its path and byte-array overloads, and that a missing file
 * is left alone. Each test works in its own temporary folder, created in the constructor and
 * deleted with its contents in Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class WatermarkTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix gives each test instance a folder of its own, so tests never share
        /// files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-" + Guid.NewGuid().ToString("N"));

        public WatermarkTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static WatermarkInfo Info(int from, int to)
        {
            return new WatermarkInfo { FromPage = from, ToPage = to, Opacity = 50, WatermarkBounds = new RectangleF(10, 10, 100, 50), ContainerBounds = new RectangleF(0, 0, 400, 600) };
        }

        [Fact]
        public void AddWatermark_PutsTextAndImageOnTheNamedPagesOnly()
        {
            string path = TestPki.MakePdf(_folder, 3);
            WatermarkInfo text = Info(2, 3);
            text.Text = "CONFIDENTIAL";
            text.Font = new Font("Helvetica", 20);
            text.TextColor = Color.Red;
            PDFWatermarkManager.AddWatermark(path, text);

            string png = Path.Combine(_folder, "mark.png");
            using (Bitmap bitmap = new Bitmap(8, 8))
                bitmap.Save(png, ImageFormat.Png);
            WatermarkInfo image = Info(1, 1);
            image.IsImage = true;
            image.ImagePath = png;
            image.Under = true;
            // The image goes onto a byte copy, so the file on disk holds only the text mark while
            // the checks below read both.
            byte[] bytes = File.ReadAllBytes(path);
            PDFWatermarkManager.AddWatermark(ref bytes, image);

            PdfReader reader = new PdfReader(bytes);
            for (int page = 1; page <= 3; page++)
            {
                // Expected on pages 2 and 3 only: the text appears as a literal show-text operator
                // in the page content.
                Assert.Equal(page > 1, Encoding.ASCII.GetString(reader.GetPageContent(page)).Contains("(CONFIDENTIAL)Tj"));
                PdfDictionary xobjects = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                // Expected on page 1 only: the image watermark adds an XObject resource to its
                // page.
                Assert.Equal(page == 1, xobjects != null && xobjects.Size > 0);
            }
        }

        [Fact]
        public void AddWatermark_MissingFile_DoesNothing()
        {
            string path = Path.Combine(_folder, "none.pdf");

            PDFWatermarkManager.AddWatermark(path, Info(1, 1));

            // The call must neither throw nor create the file.
            Assert.False(File.Exists(path));
        }
    }
}
