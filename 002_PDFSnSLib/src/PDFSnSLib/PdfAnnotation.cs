using System;
using System.Drawing;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	/// <summary>
	/// An annotation of a page as the programs show it: it wraps the iTextSharp annotation and
	/// keeps its place on the screen.
	/// </summary>
	public class PdfAnnotation
	{
		internal iTextSharp.text.pdf.PdfAnnotation wrappedAnnotation;

		/// <summary>The reference of the annotation in the file it was read from.</summary>
		internal PdfIndirectReference fileSpecReference;

		/// <summary>The annotation's /NM.</summary>
		public string Name
		{
			get
			{
				PdfString nm = this.wrappedAnnotation.GetAsString(PdfName.Nm);
				return nm == null ? null : nm.ToUnicodeString();
			}
			set { this.wrappedAnnotation.Name = value; }
		}

		public int PageNo { get; set; }

		/// <summary>Bounds in screen coordinates of the page.</summary>
		public RectangleF Bounds { get; set; }

		public string Contents
		{
			get { return this.wrappedAnnotation.Contents; }
			set { this.wrappedAnnotation.Contents = value; }
		}

		/// <summary>The wrapped annotation's /Subtype without its slash, as "Text" or "Stamp".</summary>
		public string SubType
		{
			get
			{
				PdfName subType = this.wrappedAnnotation.GetAsName(PdfName.Subtype);
				return subType == null ? null : PdfName.DecodeName(subType.ToString());
			}
		}

		/// <summary>The annotation's colour, /C; Color.Empty when it has none.</summary>
		public Color BackColor
		{
			get
			{
				PdfArray c = this.wrappedAnnotation.GetAsArray(PdfName.C);
				if (c == null || c.Size != 3)
					return Color.Empty;
				return Color.FromArgb((int)(c.GetAsNumber(0).FloatValue * 255), (int)(c.GetAsNumber(1).FloatValue * 255), (int)(c.GetAsNumber(2).FloatValue * 255));
			}
			set { this.wrappedAnnotation.Color = new iTextSharp.text.BaseColor(value.ToArgb()); }
		}

		/// <summary>The annotation's /M; DateTime.MinValue when it has none.</summary>
		public DateTime ModificationDate
		{
			get
			{
				PdfString m = this.wrappedAnnotation.GetAsString(PdfName.M);
				return m == null ? DateTime.MinValue : PdfDate.Decode(m.ToString());
			}
			set { this.wrappedAnnotation.Put(PdfName.M, new PdfDate(value)); }
		}

		/// <summary>True when the annotation was read from the document.</summary>
		public bool Existing
		{
			get { return this.fileSpecReference != null; }
		}
	}
}
