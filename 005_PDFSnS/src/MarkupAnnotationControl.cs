using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Base of the controls that show a markup annotation (a stamp, a note) on a page panel, with
    /// the popup note that opens under it. Declared for its callers; issue 8 (viewing PDFs)
    /// completes it.
    /// </summary>
    public class MarkupAnnotationControl : UserControl
    {
        public virtual MarkupAnnotation Annotation { get; set; }

        public PopupNoteControl PopupNote { get; set; }
    }
}
