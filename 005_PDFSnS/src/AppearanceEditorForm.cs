using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// The editor of one signature appearance. Declared for its callers; issue 9 completes it.
    /// </summary>
    public class AppearanceEditorForm : Form
    {
        public AppearanceEditorForm()
        {
        }

        public AppearanceEditorForm(PreferedSigAppearance.SignatureAppearance signatureAppearance)
        {
            SignatureAppearance = signatureAppearance;
        }

        public PreferedSigAppearance.SignatureAppearance SignatureAppearance { get; set; }
    }
}
