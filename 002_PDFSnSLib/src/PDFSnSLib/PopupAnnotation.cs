using System;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	public class PopupAnnotation : PdfAnnotation
	{
		private PdfAnnotation m_parent;

		/// <summary>
		/// Gets or sets the parent field for this popup
		/// </summary>
		public PdfAnnotation Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

        /// <summary>
        /// Creates an PopupAnnotation
        /// </summary>
		public PopupAnnotation()
		{			
		}

		/// <summary>
		/// Creates an PopupAnnotation
		/// </summary>
		public PopupAnnotation(string popupText) : base()
		{			
			// Only this constructor creates the wrapped annotation and marks it Subtype /Popup.
			// Name gets a fresh GUID so each popup differs.
			this.wrappedAnnotation = iTextSharp.text.pdf.PdfAnnotation.Create();
			this.wrappedAnnotation.Put(PdfName.Subtype, PdfName.Popup);
			this.Name = Guid.NewGuid().ToString();
		}
	}
}
