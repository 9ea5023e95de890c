/*
 * Asks the Windows CryptoAPI, through CertVerifyRevocation, whether the target certificate in
 * RevArgs is revoked, optionally as of a given time, and turns the outcome into a
 * RevocationDetail. The issuer certificate and the optional time travel in the revocation
 * parameters. The time sits in a temporary unmanaged buffer, which is freed before either return.
 */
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
            Crypt32Interop.CertRevocationStatus revocationStatus = new Crypt32Interop.CertRevocationStatus();
            // Each structure carries its own byte size, which the API reads before it uses the
            // remaining fields.
            revocationStatus.Size = Marshal.SizeOf(revocationStatus);
            Crypt32Interop.RevocationParameters revocationParameters = new Crypt32Interop.RevocationParameters();
            revocationParameters.Size = Marshal.SizeOf(revocationParameters);
            if (revArgs.VerificationTime != null)
            {
                revocationParameters.TimeToUse = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(long)));
                // The time is written as a UTC FILETIME, a 64-bit count of 100-nanosecond
                // intervals since 1601.
                Marshal.StructureToPtr(revArgs.VerificationTime.Value.ToFileTimeUtc(), revocationParameters.TimeToUse, false);
            }
            revocationParameters.IssuerCertificate = revArgs.IssuerCert.Handle;
            // Checks a single certificate context with no flags. A true result alone is reported
            // as Good.
            bool result = Crypt32Interop.CertVerifyRevocation(
            Crypt32Interop.X509AsnEncoding
            , Crypt32Interop.CertContextRevocationType
            , 1U
            , new IntPtr[] { revArgs.TargetCert.Handle }
            , 0U
            , ref revocationParameters
            , ref revocationStatus
            );

            if (!result)
            {
                RevocationDetail revocationDetail = new RevocationDetail();
                uint dwError = revocationStatus.Error;
                // On failure the Error field decides the result. Zero still maps to Good. One
                // specific code maps to Revoked, with the reason the API reported. Any other code
                // maps to Unknown, with the system message for the last Win32 error.
                if (dwError == 0)
                    revocationDetail.RevStatus = RevocationStatus.Good;
                else if ((int)dwError == -2146885616)
                {
                    revocationDetail.RevStatus = RevocationStatus.Revoked;
                    revocationDetail.RevocationReason = (RevocationReason)revocationStatus.Reason;
                }
                else
                {
                    revocationDetail.RevStatus = RevocationStatus.Unknown;
                    revocationDetail.ErrorMessage = new Win32Exception(Marshal.GetLastWin32Error()).Message;
                }

                if (revocationParameters.TimeToUse != IntPtr.Zero)
                    Marshal.FreeHGlobal(revocationParameters.TimeToUse);
                return revocationDetail;
            }
            else
            {
                RevocationDetail revocationDetail = new RevocationDetail()
                {
                    RevStatus = RevocationStatus.Good,
                };
            
                if (revocationParameters.TimeToUse != IntPtr.Zero)
                    Marshal.FreeHGlobal(revocationParameters.TimeToUse);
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
