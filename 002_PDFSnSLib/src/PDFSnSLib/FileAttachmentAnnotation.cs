/*
 * Models a file-attachment markup annotation that holds the attached file's bytes and name. The
 * string constructor builds a fresh iText annotation with the FileAttachment subtype and a GUID
 * name.
 */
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
		/// The argument is not read. The Subtype is always FileAttachment, and each instance gets a
		/// new GUID string as Name.
		/// </summary>
		public FileAttachmentAnnotation(string annotationType) : base()
		{
			this.wrappedAnnotation = iTextSharp.text.pdf.PdfAnnotation.Create();
			this.wrappedAnnotation.Put(PdfName.Subtype, PdfName.Fileattachment);
			this.Name = Guid.NewGuid().ToString();
		}
	}
}
