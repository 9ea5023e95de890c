using System;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	public class FileAttachmentAnnotation : MarkupAnnotation
	{
		public byte[] FileBytes
		{
			get;
			set;
		}

		public string Filename
		{
			get;
			set;
		}

		public FileAttachmentAnnotation()
		{
		}

		/// <summary>
		/// The type argument is ignored; the subtype is always a file attachment, and no popup is
		/// created.
		/// </summary>
		public FileAttachmentAnnotation(string annotationType) : base()
		{
			this.wrappedAnnotation = new iTextSharp.text.pdf.PdfAnnotation();
			this.wrappedAnnotation.Put(PdfName.SUBTYPE, PdfName.FILEATTACHMENT);
			this.Name = Guid.NewGuid().ToString();
		}
	}
}
