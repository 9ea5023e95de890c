/*
 * A WinForms list box standing for a PDF list field: the constructor names the control and keeps
 * the iTextSharp TextField, and page number, tooltip and read-only state sit beside it.
 */
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
	/* 
	 * ListBoxAdapter shows a PDF list field.
	*/
	public class ListBoxAdapter : ListBox
	{
		private TextField m_textField;

		public bool ReadOnly { get; set; }

		public int PageNumber { get; set; }

		public string Tooltip { get; set; }

		public ListBoxAdapter()
		{
		}

		public ListBoxAdapter(string name, TextField textField, AcroFields acroFields)
		{
			this.Name = name;
			m_textField = textField;
		}
	}
}
