using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// A link annotation's area on a page panel; its Tag is the LinkAnnotation.
    /// </summary>
    public class LinkControl : Control
    {
    }
}
