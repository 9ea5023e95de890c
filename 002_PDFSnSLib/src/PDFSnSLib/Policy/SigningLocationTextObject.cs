namespace PDFSnSLib.Policy
{
	/// <summary>
	/// Signing location text page element
	/// </summary>
	public class SigningLocationTextObject : TextObject
	{
        /// <summary>
        /// Creates a SigningLocationTextObject
        /// </summary>
		public SigningLocationTextObject(System.Drawing.RectangleF rect, string text)
			: base(rect, text)
		{
		}
	}
}
