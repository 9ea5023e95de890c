using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace App.Verification
{
    internal sealed class Crypt32Interop
    {
        internal const uint CertRevocationEndCert = 0x00000001;
        internal const uint CertRevocationChainFlag = 0x00010000;
        internal const uint CertRevocationIssuerCert = 0x00000001;
        internal const uint CertRevocationTypeCrl = 0x00000001;

        internal struct RevocationHeader
        {
            internal uint Size;
            internal uint Flags;
        }

        internal struct RevocationParameters
        {
            internal int Size;
            internal IntPtr IssuerCertificate;
            internal uint CertStoreCount;
            internal IntPtr CertStores;
            internal IntPtr RevocationTime;
            internal IntPtr CrlStoreHandle;
            internal uint CheckFlags;
            internal bool UseCache;
            internal uint TimeoutMs;
            internal IntPtr ReservedHandle;
            internal IntPtr ExtraData;
        }

        internal struct RevocationStatus2
        {
            internal int Size;
            internal uint Reason;
            internal uint Status;
            internal uint ChainFlags;
            internal bool IsRevoked;
            internal uint Timestamp;
        }

        internal struct StoreReference
        {
            internal uint Count;
            internal IntPtr Handle;
        }

        internal struct CertificateReference
        {
            internal string Name;
            internal StoreReference StoreInfo;
        }

        internal struct ProviderInfo
        {
            internal string Identifier;
            internal int Flags;
            internal IntPtr Handle;
        }

        internal struct SignMessageParameters
        {
            internal int Size;
            internal uint EncodingType;
            internal IntPtr SigningCertificate;
            internal CertificateReference SigningCertificateInfo;
            internal IntPtr HashAlgorithm;
            internal int Flags;
            internal IntPtr ChainStores;
            internal uint ChainFlags;
            internal IntPtr ExtraCertificates;
            internal uint ExtraCertificateCount;
            internal IntPtr AuthAttributes;
            internal uint AuthAttributeCount;
            internal IntPtr UnauthAttributes;
            internal uint UnauthAttributeCount;
            internal uint Reserved;
            internal CertificateReference SignerReference;
            internal IntPtr SignatureData;
        }

        [DllImport("Crypt32.dll", EntryPoint = "CertVerifyRevocation", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern bool CertVerifyRevocation([In] uint dwEncodingType, [In] uint dwRevType, [In] uint cContext, [In]  IntPtr[] rgpvContext, [In] uint dwFlags, [In][Optional()]ref  RevocationParameters pRevPara, [In][Out]ref  RevocationStatus2 pRevStatus);

        [DllImport("Crypt32.dll", EntryPoint = "CryptSignMessage", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern bool CryptSignMessage([In] ref  SignMessageParameters pSignPara, bool fDetachedSignature,   uint cToBeSigned, [In][MarshalAs(UnmanagedType.LPArray)] IntPtr[] rgpbToBeSigned, int[] rgcbToBeSigned, [Out] byte[] pbSignedBlob, ref int pcbSignedBlob);
    }
}
