using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Shows the signature of a signed or sealed file and the files it holds. Declared for its
    /// callers; issue 11 completes it.
    /// </summary>
    public class SignedFileDetailForm : Form
    {
        private SignatureFieldProperties _signature;

        public SignedFileDetailForm(SignatureFieldProperties signature)
        {
            _signature = signature;
        }

        public string FileName { get; set; }
    }
}
