/*
 * Holds an object identifier that is used across the library.
 */
namespace PDFSnSLib
{
    internal static class Constants
    {
        /// <summary>PKCS #7 enveloped data.</summary>
        internal const string EnvelopedData = "1.2.840.113549.1.7.3";
    }
}
