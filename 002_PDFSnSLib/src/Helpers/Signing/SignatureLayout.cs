namespace Helpers.Signing
{
    using PDFSnSLib;
    using System.Runtime.CompilerServices;

    internal struct SignatureLayout
    {
        public SignatureAppearance signatureAppearance;
        public SignaturePosition signaturePosition;
    }
}
