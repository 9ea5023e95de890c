using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// A link annotation's area on a page panel; its Tag is the LinkAnnotation. Declared for its
    /// callers; issue 8 (viewing PDFs) completes it.
    /// </summary>
    public class LinkControl : Control
    {
    }
}
