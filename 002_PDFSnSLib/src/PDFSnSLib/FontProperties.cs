using System.Text;

namespace PDFSnSLib
{
	/// <summary>
	/// Plain holder for the requested font name, type and encoding next to the actual font and
	/// type; no property validates or links them.
	/// </summary>
	public class FontProperties
	{
		#region Interface

		/// <summary>
		/// Specifies font type (Type1, Truetype...)
		/// </summary>
		private string m_fontType;

		/// <summary>
		/// Font encoding
		/// </summary>
		private string m_fontEncoding;		

		/// <summary>
		/// Specifies name of the font
		/// </summary>
		public string ActualFont
		{
			get { return m_actualFont; }
			set { m_actualFont = value; }
		}

		/// <summary>
		/// Specifies what font type has been resolved.
		/// </summary>
		public string ActualFontType
		{
			get { return m_actualFontType; }
			set { m_actualFontType = value; }
		}

		/// <summary>
		/// Specifies the font we are describe with this object
		/// </summary>
		public string FontName
		{
			get { return m_fontName; }
			set { m_fontName = value; }
		}

		/// <summary>
		/// Specifies font type (Type1, Truetype...)
		/// </summary>
		public string FontType
		{
			get { return m_fontType; }
			set { m_fontType = value; }
		}

		/// <summary>
		/// Specifies font encoding for the font
		/// </summary>
		public string Encoding
		{
			get { return m_fontEncoding; }
			set { m_fontEncoding = value; }
		}

		#endregion

		#region Implementation
		/// <summary>
		/// Backing fields for ActualFont, ActualFontType and FontName; FontType and Encoding use
		/// the fields declared above.
		/// </summary>
		private string m_actualFont;
		private string m_actualFontType;
		private string m_fontName;
		#endregion

		public FontProperties()
		{
		}
	}
}
