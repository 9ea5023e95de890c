/*
 * Declares P/Invoke entry points into Crypt32.dll for checking certificate revocation and for
 * producing PKCS#7 signed messages, along with structs that the marshaler lays out sequentially to
 * match the native parameter blocks. Callers fill a parameter struct, set its Size field to
 * Marshal.SizeOf of that struct, pass it by ref, and read the results from the by-ref status or
 * output arguments. Because SetLastError is set, the reason for a false return can be read through
 * Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace App.Verification
{
    internal sealed class Crypt32Interop
    {
        /// <summary>
        /// The two encoding constants are OR-ed together when a native call takes one encoding type
        /// that covers both certificates and messages.
        /// </summary>
        internal const uint X509AsnEncoding = 0x00000001;
        internal const uint Pkcs7AsnEncoding = 0x00010000;
        internal const uint CertContextRevocationType = 0x00000001;
        /// <summary>
        /// With this flag, CertVerifyRevocation treats each context in the array as issued by the
        /// next one.
        /// </summary>
        internal const uint CertVerifyRevChainFlag = 0x00000001;

        internal struct RevocationHeader
        {
            internal uint Size;
            internal uint Flags;
        }

        internal struct RevocationParameters
        {
            /// <summary>
            /// Field order and types must stay as they are, because the marshaler copies them in
            /// declaration order into the native block; a bool field travels as a 4-byte value.
            /// </summary>
            internal int Size;
            internal IntPtr IssuerCertificate;
            internal uint CertStoreCount;
            internal IntPtr CertStores;
            internal IntPtr CrlStore;
            internal IntPtr TimeToUse;
            internal uint UrlRetrievalTimeout;
            internal bool CheckFreshnessTime;
            internal uint FreshnessTime;
            internal IntPtr CurrentTime;
            internal IntPtr CrlInfo;
        }

        internal struct CertRevocationStatus
        {
            internal int Size;
            /// <summary>
            /// After a failed check, Index identifies the first context in rgpvContext that could
            /// not be confirmed as unrevoked, and Error holds its error code.
            /// </summary>
            internal uint Index;
            internal uint Error;
            internal uint Reason;
            internal bool HasFreshnessTime;
            internal uint FreshnessTime;
        }

        internal struct CryptoBlob
        {
            internal uint Length;
            internal IntPtr Data;
        }

        internal struct AlgorithmIdentifier
        {
            internal string ObjectId;
            internal CryptoBlob Parameters;
        }

        internal struct CryptAttribute
        {
            internal string ObjectId;
            internal int ValueCount;
            internal IntPtr Values;
        }

        internal struct SignMessageParameters
        {
            internal int Size;
            internal uint MessageEncodingType;
            internal IntPtr SigningCertificate;
            internal AlgorithmIdentifier HashAlgorithm;
            internal IntPtr HashAuxInfo;
            internal int MessageCertificateCount;
            internal IntPtr MessageCertificates;
            internal uint MessageCrlCount;
            internal IntPtr MessageCrls;
            internal uint AuthAttributeCount;
            internal IntPtr AuthAttributes;
            internal uint UnauthAttributeCount;
            internal IntPtr UnauthAttributes;
            internal uint Flags;
            internal uint InnerContentType;
            internal AlgorithmIdentifier HashEncryptionAlgorithm;
            internal IntPtr HashEncryptionAuxInfo;
        }

        [DllImport("Crypt32.dll", EntryPoint = "CertVerifyRevocation", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern bool CertVerifyRevocation([In] uint dwEncodingType, [In] uint dwRevType, [In] uint cContext, [In]  IntPtr[] rgpvContext, [In] uint dwFlags, [In][Optional()]ref  RevocationParameters pRevPara, [In][Out]ref  CertRevocationStatus pRevStatus);

        /// <summary>
        /// Callers usually call this twice: first with pbSignedBlob null so that pcbSignedBlob
        /// receives the needed size, then with a buffer of that size. rgpbToBeSigned and
        /// rgcbToBeSigned are parallel arrays of cToBeSigned pointers and lengths.
        /// </summary>
        [DllImport("Crypt32.dll", EntryPoint = "CryptSignMessage", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern bool CryptSignMessage([In] ref  SignMessageParameters pSignPara, bool fDetachedSignature,   uint cToBeSigned, [In][MarshalAs(UnmanagedType.LPArray)] IntPtr[] rgpbToBeSigned, int[] rgcbToBeSigned, [Out] byte[] pbSignedBlob, ref int pcbSignedBlob);
    }
}
