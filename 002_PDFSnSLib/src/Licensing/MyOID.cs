/*
 * Holds dotted object identifiers for the basic constraints extension and the content encryption
 * algorithms, each algorithm with a short friendly name. CryptoOids builds its Oid objects from
 * these values.
 */
namespace Licensing
{
    /// <summary>Object identifiers, and the hash names that the callers pass.</summary>
    internal static class MyOID
    {
        internal const string X509V3Extensions_BasicConstraints = "2.5.29.19";

        /// <summary>
        /// These hash entries are algorithm names in the form callers pass them, not dotted
        /// identifiers.
        /// </summary>
        internal const string MD5 = "MD5";
        internal const string SHA_1 = "SHA1";
        internal const string SHA_256 = "SHA256";
        internal const string SHA_384 = "SHA384";
        internal const string SHA_512 = "SHA512";

        internal const string AES_CBC = "2.16.840.1.101.3.4.1.2";
        internal const string AES_CBC_FRIENDLY_NAME = "aes128";
        internal const string AES192_CBC = "2.16.840.1.101.3.4.1.22";
        internal const string AES192_CBC_FRIENDLY_NAME = "aes192";
        internal const string AES256_CBC = "2.16.840.1.101.3.4.1.42";
        internal const string AES256_CBC_FRIENDLY_NAME = "aes256";
        internal const string RSA_3DES = "1.2.840.113549.3.7";
        internal const string RSA_3DES_FRIENDLY_NAME = "3des";
    }
}
