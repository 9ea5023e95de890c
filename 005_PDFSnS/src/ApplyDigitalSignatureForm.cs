using System.Drawing;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The dialog that signs a blank signature field that the user clicked. Declared for its
    /// callers; issue 9 completes it.
    /// </summary>
    public class ApplyDigitalSignatureForm : Form
    {
        private SigningSettings _signingSettings;

        public ApplyDigitalSignatureForm(SigningSettings signingSettings)
        {
            _signingSettings = signingSettings;
        }

        public Rectangle ToBeSignedFieldBounds { get; set; }

        public string PDFPath { get; set; }

        public bool AllowCertify { get; set; }

        /// <summary>
        /// The name of the signature appearance chosen.
        /// </summary>
        public string SigAppearance { get; set; }

        public bool OverWrite { get; set; }

        public string NewLocation { get; set; }
    }
}
