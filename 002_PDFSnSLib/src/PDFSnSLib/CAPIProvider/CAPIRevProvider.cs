/*
 * Asks Windows CryptoAPI, through CertVerifyRevocation, whether the target certificate has been
 * revoked by its issuer, optionally as of a given verification time, and maps the native status
 * onto a RevocationDetail. The parameter and status structures are sized and filled, and the call
 * is made with a one-element context array. Any unmanaged time buffer is freed before returning.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using PDFSnSLib.Utility;
using PDFSnSLib.StarterUI;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace PDFSnSLib.CAPIProvider
{
    internal sealed class CAPIRevProvider : IRevProvider
    {

        public RevocationDetail CheckRevocation(RevArgs RevArgs)
        {
            NativeWrapper.CERT_REVOCATION_STATUS status = new NativeWrapper.CERT_REVOCATION_STATUS();
            // cbSize must hold the marshaled size of each structure so the native side knows which
            // fields it may read and write.
            status.cbSize = Marshal.SizeOf(status);
            NativeWrapper.CERT_REVOCATION_PARA RevocationPara = new NativeWrapper.CERT_REVOCATION_PARA();
            RevocationPara.cbSize = Marshal.SizeOf(RevocationPara);
            if (RevArgs.VerificationTime != null)
            {
                // The 8 bytes hold the 64-bit UTC file time, and this unmanaged buffer is released
                // after the native call.
                RevocationPara.pftTimeToUse = Marshal.AllocHGlobal(8);//FileTime
                Marshal.StructureToPtr(RevArgs.VerificationTime.Value.ToFileTimeUtc(), RevocationPara.pftTimeToUse, false);
            }
            IntPtr[] CertArr = new IntPtr[1];
            CertArr[0] = RevArgs.TargetCert.Handle;
            RevocationPara.pIssuerCert = RevArgs.IssuerCert.Handle;
            RevocationDetail RevocationDetail;
            
            // The third argument is the context count, and its value of 1 matches the
            // single-handle array; the handles are only borrowed and stay owned by the certificate
            // objects.
            bool result = NativeWrapper.CertVerifyRevocation(
                NativeWrapper.X509_ASN_ENCODING,
                NativeWrapper.CERT_CONTEXT_REVOCATION_TYPE,
                NativeWrapper.CERT_CONTEXT_REVOCATION_TYPE,
                CertArr,
                0,
                ref RevocationPara,
                ref status);
            if (result)
            {
                RevocationDetail = new RevocationDetail();
                RevocationDetail.RevStatus = RevocationStatus.Good;
            }
            else
            {
                RevocationDetail = new RevocationDetail();
                // On failure the native status explains why, and any code other than the two
                // handled ones is reported as Unknown with the text of the thread's last Win32
                // error.
                switch (status.dwError)
                {
                    //revocation check succeeded, our cert is not revoked.
                    case 0:
                        RevocationDetail.RevStatus = RevocationStatus.Good;
                        break;
                    //our cert is revoked, RevocationReason available.
                    case 0x80092010:
                        // Both the status and the reason are set in this branch.
                        RevocationDetail.RevStatus = RevocationStatus.Revoked;
                        RevocationDetail.RevocationReason = (RevocationReason)status.dwReason;
                        break;
                    //our revocation check has failed.Reasons may vary from nework error to certificate profile issues
                    default:
                        RevocationDetail.RevStatus = RevocationStatus.Unknown;
                        RevocationDetail.ErrorMessage = new Win32Exception(Marshal.GetLastWin32Error()).Message;
                        break;
                }
            }
            //Free up the pointer
            if (RevocationPara.pftTimeToUse != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(RevocationPara.pftTimeToUse);
            }

            return RevocationDetail;
        }

    }
}
