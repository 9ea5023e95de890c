/*
 * Checks signing certificates against a PolicyCheckingInfo. For the signer it checks certificate
 * policy OIDs, that the signer is not a CA, and key usage bits; for a chain it also checks the
 * issuing certificates' CA status, keyCertSign usage and policies. Both DoPolicyChecking overloads
 * parse the .NET X509Certificate2 raw data into BouncyCastle certificates and then run the private
 * helpers. The single-certificate overload returns the first failing result. The chain overload
 * returns one result per chain entry and stops at the first failure, so at most one entry differs
 * from Successful.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

using PDFSnSLib.Policy;
using Licensing;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    public class CertificatePolicyChecker
    {
        static bool match(DerObjectIdentifier Id, string[] policOIDs)
        {
            foreach (string s in policOIDs)
            {
                if (s == Id.Id)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A null or empty acceptable list accepts any certificate, even one without the policies
        /// extension. Otherwise the certificate needs a certificatePolicies extension containing at
        /// least one PolicyInformation whose identifier is in the list; policy qualifiers are
        /// ignored.
        /// </summary>
        static bool acceptablePolicyOids(Org.BouncyCastle.X509.X509Certificate cert, string[] policOIDs)
        {
            if ((policOIDs == null) || (policOIDs.Length == 0))
            {
                return true;
            }
            Asn1OctetString certificatePolicies = cert.GetExtensionValue(X509Extensions.CertificatePolicies);
            if (certificatePolicies == null)
            {
                return false;
            }
            Asn1Object obj = Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(certificatePolicies);
            Asn1Sequence asn1Seq = (Asn1Sequence)obj;
            if (asn1Seq.Count == 0)
            {
                return false;
            }
            // The typed foreach casts each element to Asn1Sequence, so an element of another ASN.1
            // type throws InvalidCastException instead of being skipped.
            foreach (Asn1Sequence seq in asn1Seq)
            {
                PolicyInformation policyInformation = PolicyInformation.GetInstance(seq);
                if (match(policyInformation.PolicyIdentifier, policOIDs))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Key usage bit 1 is nonRepudiation. GetKeyUsage returns null when the certificate has no
        /// key usage extension, and that case passes.
        /// </summary>
        static bool nonRepudiationGood(Org.BouncyCastle.X509.X509Certificate cert)
        {
            bool[] keyUsage = cert.GetKeyUsage();
            if (keyUsage == null)
            {
                return true;
            }
            if (!keyUsage[1])
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Bit 0 is digitalSignature; as above, a missing extension passes.
        /// </summary>
        static bool digitalSignatureGood(Org.BouncyCastle.X509.X509Certificate cert)
        {
            bool[] keyUsage = cert.GetKeyUsage();
            if (keyUsage == null)
            {
                return true;
            }
            if (!keyUsage[0])
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Bit 5 is keyCertSign. Unlike the two checks above, a missing key usage extension fails
        /// here.
        /// </summary>
        static bool keyCertSign(Org.BouncyCastle.X509.X509Certificate cert)
        {
            bool[] keyUsage = cert.GetKeyUsage();
            if (keyUsage == null
                || (!keyUsage[5]))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Do certificate policy checking in end entity certificate
        /// </summary>
        /// <param name="signerCert">The target certificate</param>
        /// <param name="certpolicyInfo">Target certificate policy information</param>
        /// <returns>Certificate policy checking result for end entity certificate</returns>
        public static PolicyCheckingResult DoPolicyChecking(X509Certificate2 signerCert, PolicyCheckingInfo certpolicyInfo)
        {
            // The BouncyCastle parser reads the DER bytes of the .NET certificate so the extension
            // helpers can work on it.
            Org.BouncyCastle.X509.X509CertificateParser xcp = new Org.BouncyCastle.X509.X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate endEntityCert = xcp.ReadCertificate(signerCert.RawData);

            // Checks run in a fixed order and return on the first failure, so a certificate
            // failing several checks reports only the earliest one.
            if (!acceptablePolicyOids(endEntityCert, certpolicyInfo.AcceptablePolicyOids))
            {
                return PolicyCheckingResult.CertificatePolicyNotAcceptable;
            }
            if (PdfHelpers.IsCertificateAuthority(endEntityCert))
            {
                return PolicyCheckingResult.SignerNotEndEntity;
            }
            // Mode 1 accepts nonRepudiation or digitalSignature and fails only when both are
            // missing. Mode 2 needs both and checks nonRepudiation first. Any other value skips
            // key usage checks. For example, a certificate with only digitalSignature set passes
            // mode 1 but fails mode 2 with NonRepudiationUsageNotInEndEntity.
            switch (certpolicyInfo.CheckEEKeyUsageSetforSigning)
            {
                case 1:
                    if (!nonRepudiationGood(endEntityCert))
                    {
                        if (!digitalSignatureGood(endEntityCert))
                        {
                            return PolicyCheckingResult.NonRepudiationUsageNotInEndEntity;
                        }
                    }
                    break;
                case 2:
                    if (!nonRepudiationGood(endEntityCert))
                    {
                        return PolicyCheckingResult.NonRepudiationUsageNotInEndEntity;
                    }
                    if (!digitalSignatureGood(endEntityCert))
                    {
                        return PolicyCheckingResult.DigitalSignatureUsageNotInEndEntity;
                    }
                    break;
                default:
                    break;
            }
            return PolicyCheckingResult.Successful;
        }
        /// <summary>
        /// Do certificate policy checking in the whole chain
        /// </summary>
        /// <param name="chain">The target certificate chain</param>
        /// <param name="certpolicyInfo">Target certificate policy information</param>
        /// <returns>Certificate policy checking result for certificates in the chain</returns>
        public static List<PolicyCheckingResult> DoPolicyChecking(List<X509Certificate2> chain, PolicyCheckingInfo certpolicyInfo)
        {
            Org.BouncyCastle.X509.X509CertificateParser xcp = new Org.BouncyCastle.X509.X509CertificateParser();
            List<Org.BouncyCastle.X509.X509Certificate> certs = new List<Org.BouncyCastle.X509.X509Certificate>(chain.Count);
            List<PolicyCheckingResult> results = new List<PolicyCheckingResult>(chain.Count);
            // Every slot starts as Successful, so the returned list always has one entry per chain
            // certificate. Index 0 must be the end-entity certificate; an empty chain throws
            // ArgumentOutOfRangeException at certs[0].
            foreach (X509Certificate2 cert in chain)
            {
                results.Add(PolicyCheckingResult.Successful);
                certs.Add(xcp.ReadCertificate(cert.RawData));
            }
            /*目标证书校验*/
            Org.BouncyCastle.X509.X509Certificate endEntityCert = certs[0];
            if (!acceptablePolicyOids(endEntityCert, certpolicyInfo.AcceptablePolicyOids))
            {
                results[0] = PolicyCheckingResult.CertificatePolicyNotAcceptable;
                return results;
            }
            if (PdfHelpers.IsCertificateAuthority(endEntityCert))
            {
                results[0] = PolicyCheckingResult.SignerNotEndEntity;
                return results;
            }
            // These are the same key usage modes as the single-certificate overload, with the
            // failure stored in results[0].
            switch (certpolicyInfo.CheckEEKeyUsageSetforSigning)
            {
                case 1:
                    if (!nonRepudiationGood(endEntityCert))
                    {
                        if (!digitalSignatureGood(endEntityCert))
                        {
                            results[0] = PolicyCheckingResult.NonRepudiationUsageNotInEndEntity;
                            return results;
                        }
                    }
                    break;
                case 2:
                    if (!nonRepudiationGood(endEntityCert))
                    {
                        results[0] = PolicyCheckingResult.NonRepudiationUsageNotInEndEntity;
                        return results;
                    }
                    if (!digitalSignatureGood(endEntityCert))
                    {
                        results[0] = PolicyCheckingResult.DigitalSignatureUsageNotInEndEntity;
                        return results;
                    }
                    break;
                default:
                    break;
            }
            /*对证书链除目标证书外的证书进行校验*/
            certs.RemoveAt(0);
            int i = 0;
            foreach (var cert in certs)
            {
                ++i;
                // Certificates for which PdfHelpers.IsSelfIssued returns true skip all CA checks
                // and stay Successful.
                if (!PdfHelpers.IsSelfIssued(cert))
                {
                    if (certpolicyInfo.CheckSubCABasicConstraintSet)
                    {
                        if (!PdfHelpers.IsCertificateAuthority(cert))
                        {
                            results[i] = PolicyCheckingResult.KeyCertSignUsageNotInCA;
                            return results;
                        }
                    }
                    if (certpolicyInfo.CheckSubCAKeyUsageSetforCertandCRL)
                    {
                        if (!keyCertSign(cert))
                        {
                            results[i] = PolicyCheckingResult.KeyCertSignUsageNotInCA;
                            return results;
                        }
                    }
                    // Unlike the two optional CA checks above, the policy check always runs for
                    // these certificates, but it passes whenever the acceptable list is null or
                    // empty.
                    if (!acceptablePolicyOids(cert, certpolicyInfo.AcceptablePolicyOids))
                    {
                        results[i] = PolicyCheckingResult.CertificatePolicyNotAcceptable;
                        return results;
                    }
                }
            }

            return results;
        }
    }
}
