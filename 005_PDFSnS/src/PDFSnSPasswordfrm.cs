using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Asks for the password that opens a document. Declared for its callers; issue 8 (viewing
    /// PDFs) completes it.
    /// </summary>
    public class PDFSnSPasswordfrm : Form
    {
        public string Password { get; set; }
    }
}
