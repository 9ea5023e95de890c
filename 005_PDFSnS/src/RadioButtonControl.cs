using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A form field's radio button on a page panel.
    /// </summary>
    public class RadioButtonControl : RadioButtonAdapter
    {
    }
}
