using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Shows a document's properties. Declared for its callers; issue 10 completes it.
    /// </summary>
    public class DocumentPropertiesForm : Form
    {
        private PdfDocument _pdfDocument;

        public DocumentPropertiesForm(PdfDocument pdfDocument)
        {
            _pdfDocument = pdfDocument;
        }
    }
}
