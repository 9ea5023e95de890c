namespace PDFSnSLib.Policy
{
	/// <summary>
	/// Signing reason text page element
	/// </summary>
	public class SigningReasonTextObject : TextObject
	{
        /// <summary>
        /// Creates a SigningReasonTextObject
        /// </summary>
		public SigningReasonTextObject(System.Drawing.RectangleF rect, string text)
			: base(rect, text)
		{
		}
	}
}
