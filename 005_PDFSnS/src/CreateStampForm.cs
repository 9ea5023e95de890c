using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Makes a custom stamp from an image. Declared for its callers; issue 10 completes it.
    /// </summary>
    public class CreateStampForm : Form
    {
        public Stamp Stamp { get; set; }
    }
}
