using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// A signature field location that the user keeps as preferred, with the appearance chosen
    /// for it.
    /// </summary>
    public class PrefferedSigLocInfo
    {
        public PreferredSignature preferredSignature;
        public SignatureAppearance signatureAppearance;
    }
}
