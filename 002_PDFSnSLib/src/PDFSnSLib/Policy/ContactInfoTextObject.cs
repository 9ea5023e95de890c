using iTextSharp.text;

namespace PDFSnSLib.Policy
{
	/// <summary>
	/// Contact info text page element
	/// </summary>
	public class ContactInfoTextObject : TextObject
	{
        /// <summary>
        /// Creates an ContactInfoTextObject
        /// </summary>
		public ContactInfoTextObject(System.Drawing.RectangleF rect, string text)
			: base(rect, text)
		{
		}
	}
}
