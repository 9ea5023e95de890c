using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>
    /// Members the code calls on iTextSharp types that iTextSharp.LGPLv2.Core lacks, built on its
    /// public API.
    /// </summary>
    internal static class AnnotationExtensions
    {
        /// <summary>
        /// The annotation that <c>Create</c> makes: the port keeps an annotation's writer in a
        /// protected field only, so a subclass lets the <c>writer</c> property set it.
        /// </summary>
        private sealed class WritableAnnotation : iTextSharp.text.pdf.PdfAnnotation
        {
            internal WritableAnnotation() : base(null, null)
            {
                // AnnotationMapper.ReadAnnotations skips dictionaries typed other than /Annot.
                Put(PdfName.TYPE, PdfName.Annot);
            }

            internal PdfWriter AnnotationWriter
            {
                get { return Writer; }
                set { Writer = value; }
            }
        }

        extension(iTextSharp.text.pdf.PdfAnnotation)
        {
            /// <summary>Stands for the parameterless constructor: no writer and no rectangle yet.</summary>
            public static iTextSharp.text.pdf.PdfAnnotation Create()
            {
                return new WritableAnnotation();
            }

            /// <summary>
            /// Stands for the constructor from a dictionary: the annotation holds the dictionary's
            /// entries, copied, so changes to it do not reach the dictionary.
            /// </summary>
            public static iTextSharp.text.pdf.PdfAnnotation Create(PdfDictionary dic)
            {
                WritableAnnotation annot = new WritableAnnotation();
                annot.Merge(dic);
                return annot;
            }
        }

        extension(iTextSharp.text.pdf.PdfAnnotation annot)
        {
            /// <summary>The writer; only for annotations made by <c>Create</c>.</summary>
            public PdfWriter writer
            {
                get { return ((WritableAnnotation)annot).AnnotationWriter; }
                set { ((WritableAnnotation)annot).AnnotationWriter = value; }
            }

            public iTextSharp.text.Rectangle Rect
            {
                get { return PdfReader.GetNormalizedRectangle(annot.GetAsArray(PdfName.Rect)); }
                set { annot.Put(PdfName.Rect, new PdfRectangle(value)); }
            }

            /// <summary>
            /// The title's getter: the port's Title has a setter only, and an extension property
            /// cannot add an accessor to it.
            /// </summary>
            public string GetTitle()
            {
                return GetText(annot, PdfName.T);
            }

            public string Subject
            {
                get { return GetText(annot, Subj); }
                set { SetText(annot, Subj, value); }
            }

            public string Contents
            {
                get { return GetText(annot, PdfName.Contents); }
                set { SetText(annot, PdfName.Contents, value); }
            }
        }

        extension(iTextSharp.text.Image)
        {
            /// <summary>
            /// The image from a System.Drawing image, through PNG so that its alpha becomes a soft
            /// mask. Only a null colour (no colour standing for transparency) is supported.
            /// </summary>
            public static iTextSharp.text.Image GetInstance(System.Drawing.Image image, BaseColor color)
            {
                if (color != null)
                    throw new System.NotSupportedException();
                using (MemoryStream png = new MemoryStream())
                {
                    image.Save(png, ImageFormat.Png);
                    return iTextSharp.text.Image.GetInstance(png.ToArray());
                }
            }
        }

        /// <summary>The annotation's subject key; the port names no such PdfName.</summary>
        private static readonly PdfName Subj = new PdfName("Subj");

        private static string GetText(PdfDictionary dic, PdfName key)
        {
            PdfString text = dic.GetAsString(key);
            return text == null ? null : text.ToUnicodeString();
        }

        /// <summary>As the port's Title setter does: a null value removes the key.</summary>
        private static void SetText(PdfDictionary dic, PdfName key, string value)
        {
            if (value == null)
                dic.Remove(key);
            else
                dic.Put(key, new PdfString(value, PdfObject.TEXT_UNICODE));
        }
    }
}
