using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's text box on a page panel.
    /// </summary>
    public class TextBoxControl : TextBoxAdapter
    {
    }
}
