using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's check box on a page panel.
    /// </summary>
    public class CheckBoxControl : CheckBoxAdapter
    {
    }
}
