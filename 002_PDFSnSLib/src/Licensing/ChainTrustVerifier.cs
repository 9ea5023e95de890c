/*
 * Builds a Windows certificate chain for a signer certificate and reduces the outcome to a trust
 * status, without checking revocation. The extra certificates only help the builder find
 * intermediates. Validation runs at the signature timestamp when one is given, and otherwise at
 * the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Utilities.Date;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509.Extension;

namespace Licensing
{
    internal class ChainTrustVerifier {
        internal static PDFSnSLib.TrustStatus VerifyChainTrust(X509Certificate2 signerCert , X509Certificate2[] extraCertificates ,DateTime? signatureTimestamp, out List<X509Certificate2> chainCertificates, out X509ChainStatus[] chainStatuses)
        {
            // chainStatuses stays null when the chain builds, so callers get status details only
            // on failure.
            chainStatuses = null;
            PDFSnSLib.TrustStatus status;
            X509Chain chain = new X509Chain();
            if (extraCertificates != null) {
                chain.ChainPolicy.ExtraStore.AddRange(extraCertificates);
            }
            // Revocation is not consulted, so a chain that is otherwise valid counts as trusted
            // even if a certificate in it is revoked.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            if (signatureTimestamp != null)
            {
                chain.ChainPolicy.VerificationTime = signatureTimestamp.Value;
            }
            bool build = chain.Build(signerCert);
            if (build)
            {
                status = PDFSnSLib.TrustStatus.Trusted;
            }
            else
            {
                chainStatuses = chain.ChainStatus;
                status = PDFSnSLib.TrustStatus.NotTrusted;
            }
            // The elements are copied even when building fails, so the list may hold a partial
            // chain that stops short of a trusted root.
            chainCertificates = new List<X509Certificate2>(chain.ChainElements.Count);
            foreach (X509ChainElement chainElement in chain.ChainElements)
            {
                chainCertificates.Add(chainElement.Certificate);
            }
            return status;
        }
    }
}
