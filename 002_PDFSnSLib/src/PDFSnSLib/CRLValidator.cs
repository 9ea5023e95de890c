/*
 * Checks a BouncyCastle CRL before use: its version, whether it is current at a verification time,
 * and whether its signature verifies under a certificate found by the CRL's issuer name, whose own
 * trust path is then built. ValidateCRL is the entry point, and its flags pick which checks run.
 * Each failed check throws CRLValidationException instead of returning false. The path is built
 * from the certificate whose key verified the signature, so signature verification has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using System.Security.Cryptography;
using Org.BouncyCastle.X509.Extension;
using NLog;
using Org.BouncyCastle.Utilities.Date;
using Org.BouncyCastle.X509.Store;

namespace PDFSnSLib
{
    internal class CRLValidator
    {
        [Flags]
        internal enum CRLValidations
        {
            Version = 0x00000001,
            TimeCheck = 0x00000002,
            SigVerification = 0x00000004,
            /// <summary>
            /// Covers every bit tested in ValidateCRL, so passing ALL runs all three checks.
            /// </summary>
            ALL = 0x0000000f
        };

        //verificationTime will be latest time at which the signature has to be verified.
        internal static List<X509Certificate2> ValidateCRL(CRLValidations validations, X509Crl crl, DateTimeObject verificationTime, Logger logger)
        {
            if ((validations & CRLValidations.Version) == CRLValidations.Version)
            {
                ValidateCRLVersion(crl);
            }

            if ((validations & CRLValidations.TimeCheck) == CRLValidations.TimeCheck)
            {
                ValidateTime(crl, verificationTime);
            }

            // Stays null, and is returned as null, when SigVerification is not requested.
            List<X509Certificate2> lstCRLIssuerPath = null;
            if ((validations & CRLValidations.SigVerification) == CRLValidations.SigVerification)
            {
                //1. Try to verify signatue with any certificate which name matches with CRL issuer.
                X509Certificate2 issuer = ValidateSignature(crl);
                //2. Validate the certificate by building a path.
                lstCRLIssuerPath = ValidateCRLIssuer(issuer, verificationTime, logger);
            }
            return lstCRLIssuerPath;
        }


        static bool ValidateCRLVersion(X509Crl crl)
        {
            int crlVersion = crl.Version;
            // Only 1 and 2 pass; a reported version of 0 or 3 throws.
            if (crlVersion < 1 || crlVersion > 2)
            {
                throw new CRLValidationException("Unsupported version of CRL. Only version 1 and 2 CRLs are supported.");
            }
            return true;
        }

        static bool ValidateTime(X509Crl crl, DateTimeObject verificationTime)
        {
            // A null verification time falls back to the current local time, so CRL times are
            // converted to local time before comparing.
            DateTime validationTime = (verificationTime != null) ? verificationTime.Value : DateTime.Now;
            if (!(crl.ThisUpdate.ToLocalTime() <= validationTime))
            {
                throw new CRLValidationException("CRL is not yet valid.");
            }

            DateTimeObject nextUpdate = crl.NextUpdate;
            // NextUpdate is optional, and without it no expiry check is made. The boundaries
            // differ: a ThisUpdate equal to the validation time passes, while a NextUpdate equal
            // to it counts as expired.
            if (nextUpdate != null && nextUpdate.Value.ToLocalTime() <= validationTime)
            {
                throw new CRLValidationException("CRL is expired.");
            }
            return true;
        }

        internal static List<X509Certificate2> ValidateCRLIssuer(X509Certificate2 crlIssuer, DateTimeObject verificationTime, Logger logger)
        {
            List<X509Certificate2> chain;
            X509ChainStatus[] status;
            TrustStatus trustStatus = PathBuilder.BuildPath(crlIssuer, null, verificationTime, out chain, out status);
            // Only an Untrusted result aborts; any other trust status lets the chain be returned.
            if (trustStatus == TrustStatus.Untrusted)
            {
                throw new CRLValidationException("Unable to build path of CRL issuer. " + status[0].StatusInformation + ".");
            }
            string certChain = null;
            // Joins simple names in chain order, so certificates named X, Y and Z are logged as "X
            // <- Y <- Z".
            for (int i = 0; i < chain.Count; i++)
            {
                certChain = certChain + chain[i].GetNameInfo(X509NameType.SimpleName, false);
                if (i + 1 < chain.Count)
                    certChain = certChain + " <- ";
            }
            logger.Info("CRL issuer certificate path is successfully built and the chain is: " + certChain);
            return chain;
        }

        //By this method we order to collect all the certificates whose namemsee is matching the crl issuier and try the to verify the signatue
        //withe these certificate as the wrost of the case we may not ne able to verify the signaute.
        static X509Certificate2 ValidateSignature(X509Crl crl)
        {
            // Re-encodes the BouncyCastle issuer name through DER so the .NET store lookup
            // compares the same encoded name.
            X500DistinguishedName x500CRLIssuer = new X500DistinguishedName(crl.IssuerDN.GetDerEncoded());
            X509Certificate2Collection certCollection = Utils.FindIssuerCertByDN(x500CRLIssuer);
            if (certCollection.Count == 0)
            {
                throw new CRLValidationException("CRL Issuer " + x500CRLIssuer.Name + " not found in windows keystore.");
            }
            X509CertificateParser parser = new X509CertificateParser();
            X509Certificate2 matchingCertificate = null;
            // Several certificates can share the issuer's name, so each candidate's public key is
            // tried in turn. The first one that verifies is kept.
            foreach (X509Certificate2 certificate in certCollection)
            {
                Org.BouncyCastle.X509.X509Certificate cert = parser.ReadCertificate(certificate.GetRawCertData());
                try
                {
                    crl.Verify(cert.GetPublicKey());
                    matchingCertificate = certificate;
                    break;
                }
                catch (Org.BouncyCastle.Security.Certificates.CrlException)
                {
                    continue;
                }
                catch (Org.BouncyCastle.Security.SignatureException)
                {
                    continue;
                }
            }

            // Reached with null when no candidate key verified the signature.
            if (matchingCertificate == null)
            {
                throw new CRLValidationException("CRL signature verification failed.");
            }
            return matchingCertificate;
        }
    }
}
