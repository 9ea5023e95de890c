using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	/* 
	 * MaskedTextBoxAdapter shows a PDF text field that has a special format (phone, number, ...).
	*/
	public class MaskedTextBoxAdapter : MaskedTextBox
	{
		private TextField m_textField;

		public int PageNumber { get; set; }

		public string Tooltip { get; set; }

		public MaskedTextBoxAdapter(string name, TextField textField, AcroFields acroFields)
		{
			this.Name = name;
			m_textField = textField;
		}
	}
}
