using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's combo box on a page panel.
    /// </summary>
    public class ComboBoxControl : ComboBoxAdapter
    {
    }
}
