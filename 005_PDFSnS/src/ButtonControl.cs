using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's button on a page panel.
    /// </summary>
    public class ButtonControl : ButtonAdapter
    {
    }
}
