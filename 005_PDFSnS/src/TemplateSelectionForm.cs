using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Picks the template that a new document starts from. Declared for its callers; issue 10
    /// completes it.
    /// </summary>
    public class TemplateSelectionForm : Form
    {
        /// <summary>
        /// The template's name, without folder and extension.
        /// </summary>
        public string SelectedFile { get; set; }
    }
}
