/*
 * Bundles a signature's appearance and its position into one value type.
 */
namespace Helpers.Signing
{
    using PDFSnSLib;
    using System.Runtime.CompilerServices;

    public struct SignatureLayout
    {
        public SignatureAppearance signatureAppearance;
        public SignaturePosition signaturePosition;
    }
}
