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

		public string Name { get; set; }

		public int PageNo { get; set; }

		/// <summary>Bounds in screen coordinates of the page.</summary>
		public RectangleF Bounds { get; set; }

		public string Contents { get; set; }

		public string SubType { get; set; }

		public Color BackColor { get; set; }

		/// <summary>True when the annotation was read from the document.</summary>
		public bool Existing { get; set; }
	}
}
