namespace PDFSnSLib.XML
{
	/// <summary>How ObjectXMLSerializer writes an object.</summary>
	public enum SerializedFormat
	{
		/// <summary>Binary serialization.</summary>
		Binary,

		/// <summary>An XML document.</summary>
		Document
	}
}
