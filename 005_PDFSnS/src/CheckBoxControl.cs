using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's check box on a page panel. Declared for its callers; issue 8 (viewing PDFs)
    /// completes it.
    /// </summary>
    public class CheckBoxControl : CheckBoxAdapter
    {
    }
}
