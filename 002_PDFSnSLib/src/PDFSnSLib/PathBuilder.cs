/*
 * Builds and validates a certificate chain for one certificate with the platform X509Chain,
 * optionally using extra certificates and a fixed verification time. The trust result and the
 * chain's certificates are returned whether or not validation succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Utilities.Date;

namespace PDFSnSLib
{
    class PathBuilder
    {
        /// <summary>
        /// chainStatus stays null when the chain validates and is set only on failure, so callers
        /// can read it to learn why trust failed.
        /// </summary>
        internal static TrustStatus BuildPath(X509Certificate2 cert, X509Certificate2[] additionalCerts, DateTimeObject verificationTime, out List<X509Certificate2> certChain, out X509ChainStatus[] chainStatus)
        {
            chainStatus = null;
            TrustStatus ret;

            X509Chain chain = new X509Chain();
            if (additionalCerts != null)
            {
                chain.ChainPolicy.ExtraStore.AddRange(additionalCerts);
            }
            // Revocation is not checked here but by the revocation providers (the OCSP responder's own when
            // CheckResponderRevocation is set).
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            // When no time is given, the chain is checked against the current time.
            if (verificationTime != null)
            {
                chain.ChainPolicy.VerificationTime = verificationTime.Value;
            }
            if (chain.Build(cert))
            {
                ret = TrustStatus.Trusted;
            }
            else
            {
                chainStatus = chain.ChainStatus;
                ret = TrustStatus.NotTrusted;
            }

            // The certificates are copied in chain order, from the checked certificate toward the
            // root, even on failure.
            certChain = new List<X509Certificate2>(chain.ChainElements.Count);
            foreach (X509ChainElement element in chain.ChainElements)
            {
                certChain.Add(element.Certificate);
            }

            return ret;
        }
    }
}
