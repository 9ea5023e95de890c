using Licensing;
using PDFSnSLib;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace App.Verification
{
    internal sealed class CryptoApiRevocationChecker : IRevocationChecker
    {
        public RevocationDetail CheckRevocation(RevArgs revArgs)
        {
            Crypt32Interop.RevocationStatus2 certChainStatus = new Crypt32Interop.RevocationStatus2();
            certChainStatus.Size = Marshal.SizeOf(certChainStatus);
            Crypt32Interop.RevocationParameters certChainInfo = new Crypt32Interop.RevocationParameters();
            certChainInfo.Size = Marshal.SizeOf(certChainInfo);
            if (revArgs.VerificationTime != null)
            {
                certChainInfo.CrlStoreHandle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(long)));
                Marshal.StructureToPtr(revArgs.VerificationTime.Value.ToFileTimeUtc(), certChainInfo.CrlStoreHandle, false);
            }
            certChainInfo.IssuerCertificate = revArgs.IssuerCert.Handle;
            bool result = Crypt32Interop.CertVerifyRevocation(
            1U
            , 1U
            , 1U
            , new IntPtr[] { revArgs.TargetCert.Handle }
            , 0U
            , ref certChainInfo
            , ref certChainStatus
            );

            if (!result)
            {
                RevocationDetail revocationDetail = new RevocationDetail();
                uint dwError = certChainStatus.Status;
                if (dwError == 0)
                    revocationDetail.RevStatus = RevocationStatus.Good;
                else if ((int)dwError == -2146885616)
                {
                    revocationDetail.RevStatus = RevocationStatus.Revoked;
                    revocationDetail.RevocationReason = (RevocationReason)certChainStatus.ChainFlags;
                }
                else
                {
                    revocationDetail.RevStatus = RevocationStatus.Unknown;
                    revocationDetail.ErrorMessage = new Win32Exception(Marshal.GetLastWin32Error()).Message;
                }

                if (certChainInfo.CrlStoreHandle != IntPtr.Zero)
                    Marshal.FreeHGlobal(certChainInfo.CrlStoreHandle);
                return revocationDetail;
            }
            else
            {
                RevocationDetail revocationDetail = new RevocationDetail()
                {
                    RevStatus = RevocationStatus.Good,
                };
            
                if (certChainInfo.CrlStoreHandle != IntPtr.Zero)
                    Marshal.FreeHGlobal(certChainInfo.CrlStoreHandle);
                return revocationDetail;
            }
        }

        #region Constructors and Destructors

        public CryptoApiRevocationChecker()
        {
        }

        #endregion Constructors and Destructors
    }
}
