/*
 * Wraps an iText annotation as a markup annotation. Author and Subject read and write straight
 * through to the wrapped object, while the stamp, colour and popup values are kept only on this
 * class.
 */
using System;
using System.Drawing;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	public class MarkupAnnotation : PdfAnnotation
	{
		public string DefaultStampName
		{
			get;
			set;
		}

		public Image CustomStampImage
		{
			get;
			set;
		}

		public Color FillColor
		{
			get;
			set;
		}

		public Color StrokeColor
		{
			get;
			set;
		}

		public string Author
		{
			get
			{
				// Author maps to the annotation's Title entry, not to a separate author key.
				return this.wrappedAnnotation.GetTitle();
			}
			set
			{
				this.wrappedAnnotation.Title = value;
			}
		}

		public string Subject
		{
			get
			{
				return this.wrappedAnnotation.Subject;
			}
			set
			{
				this.wrappedAnnotation.Subject = value;
			}
		}

		public PopupAnnotation Popup
		{
			get;
			set;
		}

		public MarkupAnnotation()
		{
		}

		public MarkupAnnotation(string annotationType)
		{
			this.wrappedAnnotation = iTextSharp.text.pdf.PdfAnnotation.Create();
			// A null type, or one that matches neither looked-up name, leaves Subtype unset. The
			// Name and Popup are still assigned.
			if (annotationType != null)
			{
				if (annotationType == StringLookup.auh("PŦɺ͵"))
				{
					this.wrappedAnnotation.Put(PdfName.Subtype, PdfName.Text);
				}
				else if (annotationType == StringLookup.auh("VŰɢͯѱ"))
				{
					this.wrappedAnnotation.Put(PdfName.Subtype, PdfName.Stamp);
				}
			}
			this.Name = Guid.NewGuid().ToString();
			// The popup is built from the same type string and linked back to this annotation, so
			// the two reference each other.
			this.Popup = new PopupAnnotation(annotationType);
			this.Popup.Parent = this;
		}
	}
}
