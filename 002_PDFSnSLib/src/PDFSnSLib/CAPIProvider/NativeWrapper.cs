/*
 * Declares the Crypt32 constants, sequentially laid out structures and P/Invoke entry points used
 * for revocation checks and message signing. Each structure mirrors its native counterpart field
 * by field, so field order and types decide the memory layout the native functions read. Callers
 * fill the structures, set their size fields and call the imported functions. SetLastError lets
 * them read the native error code afterwards through Marshal.GetLastWin32Error.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PDFSnSLib.Utility;
using PDFSnSLib.StarterUI;

namespace PDFSnSLib.CAPIProvider
{
    internal sealed class NativeWrapper
    {
        #region constants
        internal const uint X509_ASN_ENCODING = 0x00000001;
        internal const uint PKCS_7_ASN_ENCODING = 0x00010000;
        internal const uint CERT_CONTEXT_REVOCATION_TYPE = 1;
        internal const uint CERT_VERIFY_REV_CHAIN_FLAG = 0x00000001;
        #endregion

        #region structure Definition
        /// <summary>
        /// Field order must match the native layout exactly, because removing or reordering any
        /// field shifts the offset of every later field, such as pftTimeToUse.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct CERT_REVOCATION_PARA
        {
            internal int cbSize;
            internal IntPtr pIssuerCert;
            internal uint cCertStore;
            internal IntPtr rgCertStore;
            internal IntPtr hCrlStore;
            internal IntPtr pftTimeToUse;
            internal uint dwUrlRetrievalTimeout;
            /// <summary>
            /// Inside a structure a bool marshals by default as a four-byte Win32 BOOL, which
            /// matches the native field width.
            /// </summary>
            internal bool fCheckFreshnessTime;
            internal uint dwFreshnessTime;
            internal IntPtr pftCurrentTime;
            internal IntPtr pCrlInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct CERT_REVOCATION_STATUS
        {
            internal int cbSize;
            internal uint dwIndex;
            internal uint dwError;
            internal uint dwReason;
            internal bool fHasFreshnessTime;
            internal uint dwFreshnessTime;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct CRYPTOAPI_BLOB
        {
            internal uint cbData;
            internal IntPtr pbData;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct CRYPT_ALGORITHM_IDENTIFIER
        {
            /// <summary>
            /// The object identifier is marshaled as an ANSI string pointer, which is the form the
            /// native structure expects.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string pszObjId;
            internal CRYPTOAPI_BLOB Parameters;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct CRYPT_ATTRIBUTE
        {
            [MarshalAs(UnmanagedType.LPStr)]
            internal string pszObjId;
            internal int cValue;
            internal IntPtr rgValue;
        }


        [StructLayout(LayoutKind.Sequential)]
        internal struct CRYPT_SIGN_MESSAGE_PARA
        {
            internal int cbSize;
            internal uint dwMsgEncodingType;
            internal IntPtr pSigningCert;
            internal CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
            internal IntPtr pvHashAuxInfo;
            internal int cMsgCert;
            internal IntPtr rgpMsgCert;
            internal uint cMsgCrl;
            internal IntPtr rgpMsgCrl;
            internal uint cAuthAttr;
            internal IntPtr rgAuthAttr;
            internal uint cUnauthAttr;
            internal IntPtr rgUnauthAttr;
            internal uint dwFlags;
            internal uint dwInnerContentType;
            internal CRYPT_ALGORITHM_IDENTIFIER HashEncryptionAlgorithm;
            internal IntPtr pvHashEncryptionAuxInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct FILETIME
        {
            internal uint dwLowDateTime;
            internal uint dwHighDateTime;
        }


        #endregion

        #region Win32 api imports
        /// <summary>
        /// Returns false when the certificate cannot be confirmed as not revoked, including when it
        /// is revoked, and the cause is then in pRevStatus and the last Win32 error.
        /// </summary>
        [DllImport("Crypt32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CertVerifyRevocation(
            [In] uint dwEncodingType,
            [In] uint dwRevType,
            [In] uint cContext,
            [In] IntPtr[] rgpvContext,
            [In] uint dwFlags,
            [In, Optional] ref CERT_REVOCATION_PARA pRevPara,
            [In, Out] ref CERT_REVOCATION_STATUS pRevStatus
            );




        /// <summary>
        /// pcbSignedBlob is both input and output: it passes in the buffer size and returns the
        /// number of bytes written, so a caller can first pass a null buffer to learn the size it
        /// needs.
        /// </summary>
        [DllImport("Crypt32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CryptSignMessage(
            [In] ref CRYPT_SIGN_MESSAGE_PARA pSignPara,
            bool fDetachedSignature,
            uint cToBeSigned,
            [In, MarshalAs(UnmanagedType.LPArray)] IntPtr[] rgpbToBeSigned,
            int[] rgcbToBeSigned,
            [Out] byte[] pbSignedBlob,
            ref int pcbSignedBlob);
        #endregion
    }
}
