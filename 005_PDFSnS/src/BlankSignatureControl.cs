using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// A blank signature field drawn on a page panel. Declared for its callers; issue 8 (viewing
    /// PDFs) completes it.
    /// </summary>
    public class BlankSignatureControl : Control
    {
        public int PageNumber { get; set; }

        /// <summary>
        /// The pages that the field goes on, numbered from 1.
        /// </summary>
        public int[] Pages { get; set; }

        public SignaturePosition PositionInfo { get; set; }

        public bool IsPreffered { get; set; }

        public PrefferedSigLocInfo PrefferedSignatureInfo { get; set; }

        /// <summary>
        /// The choice of pages made in the dialog that added the field.
        /// </summary>
        public int PageOptionsIndex { get; set; }
    }
}
