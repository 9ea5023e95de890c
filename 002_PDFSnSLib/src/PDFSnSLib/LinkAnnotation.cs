namespace PDFSnSLib
{
	/// <summary>A link: a GoTo, URI, GoToR or Launch action.</summary>
	public class LinkAnnotation : PdfAnnotation
	{
		public string Action { get; set; }

		public int PageDestination { get; set; }

		public string NamedDestination { get; set; }

		public string File { get; set; }

		public string URI { get; set; }
	}
}
