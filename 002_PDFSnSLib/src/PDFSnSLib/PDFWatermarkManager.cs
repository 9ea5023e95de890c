/*
 * Stamps a text or image watermark onto an inclusive range of PDF pages. The PDF comes either from
 * a file, which is rewritten in place, or from a byte array that is replaced by the stamped
 * output. Watermark bounds are given in the coordinates of a UI container. For each page they are
 * scaled to the page's rotated crop box and then flipped from a top-left origin to the bottom-left
 * origin that PDF uses. A single graphics state applies the opacity to every page.
 */
using System;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using System.IO;

namespace PDFSnSLib
{
    public class PDFWatermarkManager
    {
        /// <summary>
        /// Flips the vertical axis and truncates to whole units. With Left 0 and Top 792, a
        /// rectangle spanning x 50..250 and y 100..150 becomes (50, 642, 250, 692).
        /// </summary>
        private static iTextSharp.text.Rectangle ScreenRectToPDFRect(System.Drawing.RectangleF rect, iTextSharp.text.Rectangle stampBounds)
        {
            var result = new iTextSharp.text.Rectangle(
                 (int)(rect.Left + stampBounds.Left),
                 (int)(stampBounds.Top - rect.Bottom),
                 (int)(rect.Right + stampBounds.Left),
                 (int)(stampBounds.Top - rect.Top)
                 );

            return result;
        }

        /// <summary>
        /// Scales position and size by the page-to-container ratio. A 400x600 container with a
        /// watermark at (100,150) sized 200x60, on a 612x792 page, gives (153,198) sized 306x79.2.
        /// A zero-sized container yields infinity or NaN, because float division does not throw.
        /// </summary>
        private static System.Drawing.RectangleF CalculateRelativeWatermarkBounds(
           System.Drawing.RectangleF watermarkBounds, 
           System.Drawing.RectangleF uiScreenBounds, 
           iTextSharp.text.Rectangle pdfScreenBounds)
        {
            float relativeLocationX = watermarkBounds.Left / uiScreenBounds.Width * 100;
            float relativeLocationY = watermarkBounds.Top / uiScreenBounds.Height * 100;

            float pdfLocationX = relativeLocationX / 100 * pdfScreenBounds.Width;
            float pdfLocationY = relativeLocationY / 100 * pdfScreenBounds.Height;

            float relativeWidth = watermarkBounds.Width / uiScreenBounds.Width * 100;
            float relativeHeight = watermarkBounds.Height / uiScreenBounds.Height * 100;

            float pdfWidth = relativeWidth / 100 * pdfScreenBounds.Width;
            float pdfHeight = relativeHeight / 100 * pdfScreenBounds.Height;

            var pdfRect = new System.Drawing.RectangleF(pdfLocationX, pdfLocationY, pdfWidth, pdfHeight);

            return pdfRect;
        }

        /// <summary>
        /// Does nothing when the path is empty or the file is missing.
        /// </summary>
        public static void AddWatermark(string sourceFileName, WatermarkInfo wmi)
        {
            if (!string.IsNullOrEmpty(sourceFileName) && File.Exists(sourceFileName))
            {
                Byte[] watermarkFile = File.ReadAllBytes(sourceFileName);
                AddWatermark(ref watermarkFile, wmi);
                File.WriteAllBytes(sourceFileName, watermarkFile);
            }
        }

        public static void AddWatermark(ref Byte[] watermarkFile, WatermarkInfo wmi)
        {
            PdfReader reader = new PdfReader(watermarkFile);
            using (Stream os = new MemoryStream())
            {
                // The last argument turns on append mode, so the watermark is written as an
                // incremental update after the original bytes.
                PdfStamper stamper = new PdfStamper(reader, os, '\0', true);
                PdfGState gs = new PdfGState();
                // Opacity is a percentage, so 50 becomes a fill opacity of 0.5.
                gs.FillOpacity = wmi.Opacity / 100f;

                int fromPage = wmi.FromPage;
                // When FromPage is greater than ToPage, no page is stamped.
                while (fromPage <= wmi.ToPage)
                {
                    iTextSharp.text.Rectangle psize = reader.GetBoxSize(fromPage, "crop");
                    if (psize == null)
                        psize = reader.GetPageSize(fromPage);
                    int r = reader.GetPageRotation(fromPage);
                    // Each pass rotates the box by 90 degrees, so a page rotation of 270 swaps
                    // width and height three times.
                    while (r > 0)
                    {
                        psize = psize.Rotate();
                        r -= 90;
                    }
                    psize.Normalize();

                    // Under content is drawn beneath the existing page content, and over content
                    // is drawn on top of it.
                    PdfContentByte cb = wmi.Under ? stamper.GetUnderContent(fromPage) : stamper.GetOverContent(fromPage);

                    var relativePdfCoordinates = CalculateRelativeWatermarkBounds(
                        wmi.WatermarkBounds,
                        wmi.ContainerBounds,
                        psize);

                    var pdfRect = ScreenRectToPDFRect(relativePdfCoordinates, psize);

                    if (wmi.IsImage)
                    {
                        iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(wmi.ImagePath);
                        img.Alignment = iTextSharp.text.Image.UNDERLYING | iTextSharp.text.Image.MIDDLE_ALIGN;

                        img.SetAbsolutePosition(pdfRect.Left, pdfRect.Bottom);
                        img.ScaleAbsolute(pdfRect.Width, pdfRect.Height);

                        cb.SaveState();
                        cb.SetGState(gs);
                        cb.AddImage(img);
                        cb.RestoreState();
                    }
                    else
                    {
                        cb.BeginText();
                        // The font is loaded with the Cp1251 encoding and embedded in the PDF.
                        iTextSharp.text.Font f = iTextSharp.text.FontFactory.GetFont(wmi.Font.Name, "Cp1251", true, wmi.Font.Size);
                        var bf = f.GetCalculatedBaseFont(false);
                        cb.SetFontAndSize(bf, wmi.Font.Size);
                        iTextSharp.text.BaseColor c = new iTextSharp.text.BaseColor(wmi.TextColor);
                        cb.SetColorFill(c);
                        cb.SetGState(gs);


                        // The text starts at the rectangle's bottom-left corner, and only
                        // Font.Size sets its size, not the rectangle.
                        cb.SetTextMatrix(pdfRect.Left, pdfRect.Bottom);
                        cb.ShowText(wmi.Text);
                        cb.SaveState();
                        cb.RestoreState();
                        cb.EndText();
                    }

                    fromPage++;
                }
                // Closing the stamper writes the output, so the stream is read only after this
                // call.
                stamper.Close();
                watermarkFile = ((MemoryStream)os).ToArray();
            }
            reader.Close();
        }
    }
}
