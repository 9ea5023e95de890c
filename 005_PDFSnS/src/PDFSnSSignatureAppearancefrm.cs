using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The list of signature appearances, to pick, add, edit and remove them. Declared for its
    /// callers; issue 9 completes it.
    /// </summary>
    public class PDFSnSSignatureAppearancefrm : Form
    {
        public SignatureAppearances signatureAppearances { get; set; }

        public SignatureAppearance SelectedAppearance { get; set; }

        public string DefaultReason { get; set; }
    }
}
