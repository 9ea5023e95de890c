/*
 * Checks a CRL in up to three stages chosen by flags: its version number, its validity window at a
 * given time or the current time, and its signature against issuer certificates found by subject
 * name. When the signature stage runs, the trust chain of the certificate that verified the
 * signature is built and returned; otherwise the result is null. Each failed check throws
 * CRLValidationException, so a normal return means every requested stage passed.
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
    internal class CrlValidator
    {

        [Flags]
        internal enum CrlCheckOptions
        {
            Version = 0x1,
            TimeCheck = 0x2,
            SigVerification = 0x4,
            /// <summary>
            /// ALL includes each of the three check bits, so it enables every stage.
            /// </summary>
            ALL = 0xf
        }

        /// <summary>
        /// The stages run in the order version, time, signature, so an earlier failure hides later
        /// ones. For example, flags Version | TimeCheck skip the signature stage and return null.
        /// </summary>
        internal static List<X509Certificate2> ResolveCrlCertificates(CrlCheckOptions flags, X509Crl crl, DateTime? atDateTime, Logger logger)
        {

            if ((flags & CrlCheckOptions.Version) == CrlCheckOptions.Version)
            {
                verifyVersion(crl);
            }
            if ((flags & CrlCheckOptions.TimeCheck) == CrlCheckOptions.TimeCheck)
            {
                verifyTime(crl, atDateTime);
            }
            List<X509Certificate2> chainCertificates = null;
            if ((flags & CrlCheckOptions.SigVerification) == CrlCheckOptions.SigVerification)
            {
                X509Certificate2 crlSigner = verifyCRLSigner(crl);
                chainCertificates = BuildIssuerChain(crlSigner, atDateTime, logger);
            }
            return chainCertificates;
        }

        private static bool verifyVersion(X509Crl baseCRL)
        {
            int ver = baseCRL.Version;
            // Only versions 1 and 2 pass; the caller ignores the true return value.
            if (ver <1 || ver>2)
            {
                throw new PDFSnSLib.CRLValidationException("CRL version is not valid");
            }
            return true;
        }

        private static bool verifyTime(X509Crl baseCRL, DateTime? atDateTime)
        {
            // Both CRL dates are converted to local time and compared with this instant, which is
            // used without conversion.
            DateTime now = (atDateTime == null) ? DateTime.Now : atDateTime.Value;
            if (baseCRL.ThisUpdate.ToLocalTime() > now)
            {
                throw new PDFSnSLib.CRLValidationException("ThisUpdate field is not valid");
            }
            DateTime? nextUpdate = baseCRL.NextUpdate;
            if (nextUpdate != null)
            {
                // NextUpdate must lie strictly after the check time: with NextUpdate at 17:00 and
                // a check time of exactly 17:00, the CRL is rejected. A missing NextUpdate skips
                // this test.
                if (nextUpdate.Value.ToLocalTime() <= now)
                {
                    throw new PDFSnSLib.CRLValidationException("NextUpdate field is not valid");
                }
            }
            return true;
        }

        internal static List<X509Certificate2> BuildIssuerChain(X509Certificate2 signer, DateTime? atDateTime, Logger logger)
        {
            List<X509Certificate2> chain;
            X509ChainStatus[] chainStatus;
            // No extra certificates are passed, so the chain builder must find the signer's
            // intermediates on its own.
            PDFSnSLib.TrustStatus condition = ChainTrustVerifier.VerifyChainTrust(signer, null, atDateTime, out chain, out chainStatus);
            switch (condition)
            {
                case PDFSnSLib.TrustStatus.NotTrusted:
                    {
                        // Only the first status entry is reported, even when the chain has several
                        // problems.
                        throw new PDFSnSLib.CRLValidationException("ChainStatus: " + chainStatus[0].StatusInformation + "\n");
                    }
                default:
                    {
                        // certs starts as null, and concatenating null yields an empty string, so
                        // the log line holds simple names separated by single spaces, e.g. "Valid
                        // trust chain:Leaf Issuing Root".
                        string certs = null;
                        for (int i = 0; i < chain.Count; i++)
                        {
                            certs = certs + chain[i].GetNameInfo(X509NameType.SimpleName, false);
                            if (i + 1 < chain.Count)
                            {
                                certs = certs + " ";
                            }
                        }
                        logger.Info("Valid trust chain:" + certs);
                        return chain; //trusted
                    }
            }
        }

        private static X509Certificate2 verifyCRLSigner(X509Crl crl)
        {
            // The BouncyCastle issuer name is passed through its DER encoding so that the .NET
            // lookup searches for the same name.
            X500DistinguishedName dn = new X500DistinguishedName(crl.IssuerDN.GetDerEncoded());
            X509Certificate2Collection certCollection = PdfHelpers.FindCertificatesBySubject(dn);
            if (certCollection.Count == 0)
            {
                throw new PDFSnSLib.CRLValidationException("CRL signer not found at local store with Name :" + dn.Name + " \n");
            }
            X509CertificateParser certParser = new X509CertificateParser();
            // Several certificates can share a subject, so each one is tried in turn and the first
            // whose public key verifies the CRL signature is returned. The three caught exceptions
            // move on to the next candidate, while any other exception escapes.
            foreach (X509Certificate2 cert2 in certCollection)
            {
                Org.BouncyCastle.X509.X509Certificate verCert = certParser.ReadCertificate(cert2.GetRawCertData());
                try
                {
                    crl.Verify(verCert.GetPublicKey()); // now if signature is not verified then it will raise an exception and if successfully verified then foll. code will be executed
                    return cert2;
                }
                catch (CrlException)           { continue; }
                catch (SignatureException)     { continue; }
                catch (InvalidKeyException)    { continue; }
            }
            throw new PDFSnSLib.CRLValidationException("CRL signature cannot be verified");      
        }
    }
}
