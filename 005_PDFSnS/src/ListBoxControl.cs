using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's list box on a page panel.
    /// </summary>
    public class ListBoxControl : ListBoxAdapter
    {
    }
}
