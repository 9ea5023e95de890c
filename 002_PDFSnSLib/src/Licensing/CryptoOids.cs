/*
 * Each property builds a new Oid from a MyOID value on every read, so no caller shares or changes
 * another's instance.
 */
using System.Security.Cryptography;

namespace Licensing
{
    /// <summary>Content encryption algorithms for enveloped data.</summary>
    internal static class CryptoOids
    {
        internal static Oid RSA_ThreeDES { get { return new Oid(MyOID.RSA_3DES); } }
        internal static Oid AES128_CBC { get { return new Oid(MyOID.AES_CBC); } }
        internal static Oid AES192_CBC { get { return new Oid(MyOID.AES192_CBC); } }
        internal static Oid AES256_CBC { get { return new Oid(MyOID.AES256_CBC); } }
    }
}
