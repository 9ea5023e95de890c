/*
 * Decides whether a certificate is revoked by trying OCSP first and falling back to CRLs only when
 * OCSP leaves the status NotSet. The OCSP path reads responder URLs from the certificate's
 * authority information access extension. The CRL path tries a CRL cached under the issuer's
 * thumbprint, then downloads from the certificate's distribution points and caches what passes
 * checking. When OCSP responder revocation checking is enabled, ValidateChain re-enters
 * CheckRevocation for each certificate in the responder's chain. Results come back as a
 * RevocationDetail carrying status, optional reason, per-subject evidence in RevocationSummary and
 * signing chains in CertChainSummary.
 */
namespace Licensing
{
    using NLog;
    using Org.BouncyCastle.Asn1;
    using Org.BouncyCastle.Asn1.Ocsp;
    using Org.BouncyCastle.Asn1.X509;
    using Org.BouncyCastle.Security.Certificates;
    using Org.BouncyCastle.X509;
    using Org.BouncyCastle.X509.Extension;
    using PDFSnSLib;
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;

    internal sealed partial class OcspCrlRevocationChecker : IRevocationChecker
    {
        /// <summary>
        /// Returns the OCSP result unchanged unless its status is NotSet; only then is the CRL
        /// fallback run, and its result replaces the OCSP one entirely.
        /// </summary>
        public RevocationDetail CheckRevocation(RevArgs arg)
        {
            arg.Logger.Info(StringLookup.auh("バ"));
            arg.Logger.Info(StringLookup.auh("ビ") + arg.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
            arg.Logger.Info(StringLookup.auh("ボ"));
            arg.Logger.Info(StringLookup.auh("ポ"));
            arg.Logger.Info(StringLookup.auh("マ"), true);
            arg.Logger.Info(StringLookup.auh("ミ"));
            RevocationDetail revocationDetail = this.CheckPrimary(arg);
            RevocationStatus revStatus = revocationDetail.RevStatus;
            // Good, Revoked and Unknown from OCSP all end the check here, so an Unknown answer
            // from a responder does not lead to a CRL lookup.
            if (revStatus == RevocationStatus.NotSet)
            {
                arg.Logger.Info(StringLookup.auh("ム"));
                Logger logger = arg.Logger;
                string message = StringLookup.auh("バ");
                bool argument = true;
                logger.Info(message, argument);
                arg.Logger.Info(StringLookup.auh("モ"));
                revocationDetail = this.CheckCrlFallback(arg);
            }
            return revocationDetail;
        }

        /// <summary>
        /// Checks every certificate of an OCSP responder's chain, adding evidence to revSummary
        /// under each certificate's subject DN. Returns false at the first certificate whose status
        /// is not Good; entries added before that point stay in revSummary.
        /// </summary>
        private bool ValidateChain(RevArgs arg, List<X509Certificate2> chainCerts, MultiMap<X500DN, RevocationInfo> revSummary)
        {
            X509CertificateParser certParser = new X509CertificateParser();
            for (int index = 0; index < chainCerts.Count; index++)
            {
                X500DN dn = new X500DN(chainCerts[index].SubjectName);
                Org.BouncyCastle.X509.X509Certificate bouncyCert = certParser.ReadCertificate(chainCerts[index].RawData);
                // A certificate carrying the id-pkix-ocsp-nocheck extension is recorded as Good
                // without any query, as that extension marks a responder certificate that needs no
                // revocation checking.
                Asn1OctetString octs = bouncyCert.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck);
                if (octs != null)
                {
                    arg.Logger.Info(chainCerts[index].GetNameInfo(X509NameType.SimpleName, false) + StringLookup.auh("メ"));
                    RevocationInfo revocationInfo = new RevocationInfo();
                    revocationInfo.SourceAddress = StringLookup.auh("モ");
                    revocationInfo.RevocationProvider = StringLookup.auh("モ");
                    revocationInfo.RevStatus = RevocationStatus.Good;
                    revSummary.Add(dn, revocationInfo);
                    continue;
                }
                // A self-issued CA certificate, such as a root, has no separate issuer to ask, so
                // it is also recorded as Good without a query.
                if (PdfHelpers.IsCertificateAuthority(bouncyCert) && PdfHelpers.IsSelfIssued(bouncyCert))
                {
                    arg.Logger.Info(chainCerts[index].GetNameInfo(X509NameType.SimpleName, false) + StringLookup.auh("ヤ"));
                    RevocationInfo revocationInfo = new RevocationInfo();
                    revocationInfo.SourceAddress = StringLookup.auh("モ");
                    revocationInfo.RevocationProvider = StringLookup.auh("モ");
                    revocationInfo.RevStatus = RevocationStatus.Good;
                    revSummary.Add(dn, revocationInfo);
                    continue;
                }
                // The nested arguments share the caller's connection, OCSP and CRL settings,
                // verification time and logger, but target this chain entry.
                RevArgs issuerArgs = new RevArgs();
                issuerArgs.ConnectionInfo = arg.ConnectionInfo;
                issuerArgs.OCSPRevInfo = arg.OCSPRevInfo;
                issuerArgs.VerificationTime = arg.VerificationTime;
                issuerArgs.Logger = arg.Logger;
                issuerArgs.CRLRevInfo = arg.CRLRevInfo;
                issuerArgs.TargetCert = chainCerts[index];
                // The next list entry is taken as the issuer, so chainCerts must run from leaf
                // towards root; the last entry is passed as its own issuer. For [responder,
                // intermediate, root], the responder is checked against the intermediate.
                issuerArgs.IssuerCert = ((index + 1) != chainCerts.Count) ? chainCerts[index + 1] : chainCerts[index];
                // A full recursive check, OCSP then CRL fallback; if that certificate's own
                // responder is checked too, ValidateChain is entered again one level deeper.
                RevocationDetail detail = this.CheckRevocation(issuerArgs);
                RevocationStatus revStatus = detail.RevStatus;
                if (revStatus != RevocationStatus.Good)
                {
                    return false;
                }
                // All evidence of the nested check is filed under this chain certificate's DN, not
                // under the keys the nested check used.
                foreach (KeyValuePair<X500DN, IList<RevocationInfo>> entry in detail.RevocationSummary)
                {
                    revSummary.Add(dn, entry.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Queries each OCSP URL from the authority information access extension in order and stops
        /// at the first answer whose status is not NotSet.
        /// </summary>
        private RevocationDetail CheckOcsp(RevArgs arg)
        {
            arg.Logger.Info(StringLookup.auh("メ"));
            arg.Logger.Info(StringLookup.auh("モ"), true);
            arg.Logger.Info(StringLookup.auh("メ"));
            X509CertificateParser certParser = new X509CertificateParser();
            // The .NET certificate is re-parsed from its DER bytes so BouncyCastle can read its
            // extensions.
            Org.BouncyCastle.X509.X509Certificate targetCert = certParser.ReadCertificate(arg.TargetCert.GetRawCertData());
            Asn1OctetString extensionValue = targetCert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (extensionValue == null)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), targetCert);
            }
            // FromExtensionValue unwraps the octet string into the SEQUENCE of AccessDescription
            // entries.
            Asn1Sequence accessDescriptions = Asn1Sequence.GetInstance(X509ExtensionUtilities.FromExtensionValue(extensionValue));
            if (accessDescriptions.Count == 0)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), targetCert);
            }
            RevocationDetail detail = null;
            // The issuer certificate is needed to build the OCSP CertID, which holds hashes of the
            // issuer's name and key.
            Org.BouncyCastle.X509.X509Certificate issuerCert = certParser.ReadCertificate(arg.IssuerCert.GetRawCertData());
            foreach (Asn1Sequence accessSequence in accessDescriptions)
            {
                AccessDescription accessDescription = AccessDescription.GetInstance(accessSequence);
                // Entries with other access methods, such as caIssuers, are skipped.
                if (!accessDescription.AccessMethod.Equals(AccessDescription.IdADOcsp))
                {
                    continue;
                }
                string ocspUrl = PdfHelpers.GetGeneralName(accessDescription.AccessLocation);
                detail = this.QueryOcspResponder(arg, ocspUrl, targetCert, issuerCert);
                RevocationStatus revStatus = detail.RevStatus;
                // If every responder gives NotSet, detail holds the last responder's result; with
                // two URLs both NotSet, the second one's detail is returned.
                if (revStatus != RevocationStatus.NotSet)
                {
                    break;
                }
            }
            // detail is still null only when no access description used the OCSP method.
            if (detail == null)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                detail = PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), targetCert);
            }
            return detail;
        }

        /// <summary>
        /// Builds and sends an OCSP request, validates the response, optionally checks the
        /// responder's chain, then maps the matching single response to a RevocationStatus. Build,
        /// send and validation failures become a detail built from the exception message instead of
        /// being thrown.
        /// </summary>
        private RevocationDetail QueryOcspResponder(RevArgs arg, string url, Org.BouncyCastle.X509.X509Certificate target, Org.BouncyCastle.X509.X509Certificate issuer)
        {
            RevocationDetail detail = new RevocationDetail();
            Org.BouncyCastle.Ocsp.OcspReq request;
            Org.BouncyCastle.Ocsp.OcspResp response;
            try
            {
                // Request signing data and the nonce setting come from OCSPRevInfo.
                request = PdfHelpers.CreateOcspRequest(target, issuer, arg.OCSPRevInfo.OCSPSignerInfo, arg.OCSPRevInfo.nonce, arg.Logger);
                response = WebRequestHelper.SendOcspRequest(request.GetEncoded(), url, arg.ConnectionInfo, arg.Logger);
            }
            catch (Org.BouncyCastle.Ocsp.OcspException ex)
            {
                arg.Logger.Error(ex);
                return PdfHelpers.CreateRevocationDetail(ex.Message, target);
            }
            List<X509Certificate2> responderChain;
            try
            {
                // With CheckResponderAuthority off, only the RespondersAuthority bit is cleared
                // from ALL, so every other check still runs.
                OcspValidator.CheckFlags checkFlags = arg.OCSPRevInfo.CheckResponderAuthority ? OcspValidator.CheckFlags.ALL : (OcspValidator.CheckFlags.ALL & ~OcspValidator.CheckFlags.RespondersAuthority);
                // The returned responder chain is used below both for ValidateChain and as the
                // CertChainSummary entry.
                responderChain = OcspValidator.ValidateResponse(response, checkFlags, request, target, arg.VerificationTime, arg.Logger, arg.OCSPRevInfo.OCSPRespTolerenceInfo);
            }
            catch (Exception ex)
            {
                arg.Logger.Debug("OCSP response validation failed: ", ex);
                return PdfHelpers.CreateRevocationDetail(ex.Message, target);
            }
            Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse = (Org.BouncyCastle.Ocsp.BasicOcspResp)response.GetResponseObject();
            Org.BouncyCastle.X509.X509Certificate responderCert = PdfHelpers.FindOcspSignerCertificate(basicResponse);
            // A response signed by the target itself is refused, so responder checking cannot recurse on it
            if (target.Equals(responderCert))
            {
                // Unlike the failures above, this is thrown rather than returned as a detail, so
                // it leaves CheckRevocation and reaches its caller.
                throw new ResponderCertException("Target certificate and responder certificate are same");
            }
            // ValidateChain writes the responder chain's evidence into this detail's
            // RevocationSummary before the target's own entry is added below.
            if (arg.OCSPRevInfo.CheckResponderRevocation && !this.ValidateChain(arg, responderChain, detail.RevocationSummary))
            {
                return PdfHelpers.CreateRevocationDetail("Failed to validate Responder", target);
            }
            // BouncyCastle represents a good status as null, so null maps to Good; the single
            // response chosen is the one matching the request's CertID.
            object certStatus = OcspValidator.FindMatchingSingleResp(basicResponse.Responses, request).GetCertStatus();
            if (certStatus == null)
            {
                detail.RevStatus = RevocationStatus.Good;
            }
            else if (certStatus is Org.BouncyCastle.Ocsp.RevokedStatus)
            {
                detail.RevStatus = RevocationStatus.Revoked;
                if (((Org.BouncyCastle.Ocsp.RevokedStatus)certStatus).HasRevocationReason)
                {
                    // The numeric CRLReason code is cast directly, so RevocationReason members
                    // must carry the same numeric values.
                    detail.RevocationReason = (RevocationReason)((Org.BouncyCastle.Ocsp.RevokedStatus)certStatus).RevocationReason;
                }
            }
            else if (certStatus is Org.BouncyCastle.Ocsp.UnknownStatus)
            {
                // Any other status type leaves RevStatus at the value a new RevocationDetail
                // starts with.
                detail.RevStatus = RevocationStatus.Unknown;
            }
            RevocationInfo revocationInfo = new RevocationInfo();
            // The encoded OCSP response is kept as evidence alongside its URL and the responder's
            // subject.
            revocationInfo.RevocationObject = new RevocationInfo.RevocationDS(response.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
            revocationInfo.SourceAddress = url;
            revocationInfo.RevocationProvider = responderCert.SubjectDN.ToString();
            revocationInfo.RevStatus = detail.RevStatus;
            revocationInfo.RevocationReason = detail.RevocationReason;
            // The target's subject is re-encoded as an X500DistinguishedName so the key matches
            // the X500DN form used elsewhere.
            detail.RevocationSummary.Add(new X500DN(new X500DistinguishedName(target.SubjectDN.GetDerEncoded())), revocationInfo);
            // The responder chain is filed under the responder certificate's subject.
            detail.CertChainSummary.Add(new X500DN(new X509Certificate2(responderCert.GetEncoded()).SubjectName), responderChain.ToArray());
            return detail;
        }

        /// <summary>
        /// The primary method is OCSP; CheckRevocation treats a NotSet result from here as the cue
        /// for CRLs.
        /// </summary>
        private RevocationDetail CheckPrimary(RevArgs arg)
        {
            return this.CheckOcsp(arg);
        }

        /// <summary>
        /// Tries the cached CRL first; any exception from that path is only logged and treated like
        /// having no result. Distribution points are consulted when the cache gives null or a
        /// NotSet status.
        /// </summary>
        private RevocationDetail CheckCrlFallback(RevArgs arg)
        {
            RevocationDetail detail = null;
            try
            {
                arg.Logger.Info(StringLookup.auh(""));
                arg.Logger.Info(StringLookup.auh(""), true);
                arg.Logger.Info(StringLookup.auh(""));
                detail = this.CheckCrlDatabase(arg);
            }
            catch (Exception ex)
            {
                arg.Logger.Debug(StringLookup.auh(""), ex);
            }
            RevocationDetail databaseDetail = detail;
            // A Good, Revoked or Unknown status from the cache ends the fallback without any
            // download.
            if ((databaseDetail == null) || (databaseDetail.RevStatus == RevocationStatus.NotSet))
            {
                arg.Logger.Info(StringLookup.auh(""));
                arg.Logger.Info(StringLookup.auh(""), true);
                arg.Logger.Info(StringLookup.auh(""));
                detail = this.CheckCrlDistributionPoints(arg);
            }
            return detail;
        }

        /// <summary>
        /// Looks up the issuer's CRL in the database at CacheAddress, time-checks it against
        /// VerificationTime, and then checks the target against it.
        /// </summary>
        private RevocationDetail CheckCrlDatabase(RevArgs arg)
        {
            RevocationDetail detail = new RevocationDetail();

            X509CertificateParser certParser = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCert = certParser.ReadCertificate(arg.TargetCert.GetRawCertData());
            // With no cache address configured, a message detail is returned without touching any
            // database.
            if (string.IsNullOrEmpty(arg.CRLRevInfo.CacheAddress))
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), targetCert);
            }

            arg.Logger.Info(StringLookup.auh("サ") + arg.CRLRevInfo.CacheAddress);
            CrlDatabase crlCache = new CrlDatabase(arg.CRLRevInfo.CacheAddress, arg.Logger);
            arg.Logger.Info(StringLookup.auh("ス") + arg.IssuerCert.GetNameInfo(X509NameType.SimpleName, false));
            // The issuer's thumbprint is the key, so the cache holds one CRL per issuer;
            // CheckCrlDistributionPoints saves under the same key.
            X509Crl cachedCrl = crlCache.GetCRLFromDB(arg.IssuerCert.Thumbprint);

            // get from DB, could be null
            X509Crl crl = cachedCrl;
            if (crl == null)
            {
                arg.Logger.Info(StringLookup.auh("メ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("メ"), targetCert);
            }

            try
            {
                // Only the time check runs here, against VerificationTime, and the returned chain
                // is not kept; CheckCrl then runs the full checks.
                CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.TimeCheck, cachedCrl, arg.VerificationTime, arg.Logger);
            }
            catch (CRLValidationException ex)
            {
                arg.Logger.Info(StringLookup.auh("ケ"));
                // A CRL that fails the time check is removed from the cache so it is not reused.
                crlCache.DeleteCRLFromDB(arg.IssuerCert.Thumbprint);
                return PdfHelpers.CreateRevocationDetail(ex.Message, targetCert);
            }
            try
            {
                detail = CheckCrl(targetCert, cachedCrl, arg.Logger);
            }
            catch (CRLValidationException ex)
            {
                arg.Logger.Error(StringLookup.auh("メ"), ex);
                detail = PdfHelpers.CreateRevocationDetail(ex.Message, targetCert);
            }
            return detail;
        }

        /// <summary>
        /// Walks each distribution point's names, downloading and checking CRLs until one passes,
        /// then caches that CRL under the issuer's thumbprint. If every attempt fails, the detail
        /// from the last failure is returned.
        /// </summary>
        private RevocationDetail CheckCrlDistributionPoints(RevArgs arg)
        {
            X509CertificateParser certParser = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCert = certParser.ReadCertificate(arg.TargetCert.GetRawCertData());
            Asn1OctetString extensionValue = targetCert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (extensionValue == null)
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), targetCert);
            }
            Asn1Sequence distributionPoints = Asn1Sequence.GetInstance(X509ExtensionUtilities.FromExtensionValue(extensionValue));
            if (distributionPoints.Count == 0)
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), targetCert);
            }
            RevocationDetail detail = new RevocationDetail();
            bool verified = false;
            foreach (Asn1Sequence distributionSequence in distributionPoints)
            {
                DistributionPoint distributionPoint = DistributionPoint.GetInstance(distributionSequence);
                // The distribution point name is read as a list of general names, each a possible
                // CRL location.
                GeneralNames generalNames = GeneralNames.GetInstance(distributionPoint.DistributionPointName.Name);
                foreach (GeneralName generalName in generalNames.GetNames())
                {
                    string crlUrl = PdfHelpers.GetGeneralName(generalName);
                    // Names that yield no string are skipped without an attempt.
                    if (string.IsNullOrEmpty(crlUrl))
                    {
                        continue;
                    }
                    arg.Logger.Info(StringLookup.auh("") + crlUrl);
                    try
                    {
                        X509Crl crl = WebRequestHelper.GetCRL(crlUrl, arg.ConnectionInfo, arg.Logger);
                        detail = this.CheckCrl(targetCert, crl, arg.Logger);
                        // The cache is written only after CheckCrl accepted the CRL, since a
                        // validation failure throws before this point, so a rejected CRL is never
                        // stored.
                        if (detail != null)
                        {
                            CrlDatabase crlCache = new CrlDatabase(arg.CRLRevInfo.CacheAddress, arg.Logger);
                            arg.Logger.Info(StringLookup.auh(""));
                            crlCache.SaveCRLInDB(arg.IssuerCert.Thumbprint, crl.GetEncoded());
                        }
                        verified = true;
                        // verified together with the outer check ends both loops at the first CRL
                        // that checks successfully.
                        break;
                    }
                    catch (CrlException ex)
                    {
                        arg.Logger.Error(StringLookup.auh(""), ex.InnerException.Message);
                        // A download failure is recorded and the loop moves on to the next name,
                        // so a later success overwrites this detail.
                        detail = PdfHelpers.CreateRevocationDetail(ex.Message, targetCert);
                    }
                    catch (CRLValidationException ex)
                    {
                        arg.Logger.DebugException(StringLookup.auh(""), ex);
                        detail = PdfHelpers.CreateRevocationDetail(ex.Message, targetCert);
                    }
                }
                if (verified)
                {
                    break;
                }
            }
            return detail;
        }

        /// <summary>
        /// Fully validates the CRL with all checks, then sets Good or Revoked and records the CRL
        /// as evidence. Validation failures are thrown as CRLValidationException for the callers to
        /// catch.
        /// </summary>
        private RevocationDetail CheckCrl(Org.BouncyCastle.X509.X509Certificate cert, X509Crl crl, Logger passedLogger)
        {
            // No verification time is passed here, unlike the cached path; crlChain[0] is used
            // below, so the chain must hold at least one certificate.
            List<X509Certificate2> crlChain = CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.ALL, crl, null, passedLogger);
            RevocationDetail detail = new RevocationDetail();
            if (crl.IsRevoked(cert))
            {
                detail.RevStatus = RevocationStatus.Revoked;
                X509CrlEntry crlEntry = crl.GetRevokedCertificate(cert.SerialNumber);
                // The revocation reason is optional; a missing entry or reason extension leaves
                // RevocationReason unset.
                Asn1OctetString extensionValue = crlEntry != null ? crlEntry.GetExtensionValue(X509Extensions.ReasonCode) : null;
                passedLogger.Info(StringLookup.auh("リ"));
                if (extensionValue != null)
                {
                    Asn1Object reasonObject = X509ExtensionUtilities.FromExtensionValue(extensionValue);
                    DerEnumerated reasonCode = (DerEnumerated)reasonObject;
                    // The enumerated value is parsed from its number text, so a code of 1 becomes
                    // the RevocationReason member with value 1.
                    detail.RevocationReason = (RevocationReason)Enum.Parse(typeof(RevocationReason), reasonCode.Value.ToString());
                    passedLogger.Info(StringLookup.auh("ヌ") + detail.RevocationReason);
                }
            }
            else
            {
                detail.RevStatus = RevocationStatus.Good;
                passedLogger.Info(StringLookup.auh("リ"));
            }
            RevocationInfo revocationInfo = new RevocationInfo();
            revocationInfo.RevocationObject = new RevocationInfo.RevocationDS(crl.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
            revocationInfo.SourceAddress = StringLookup.auh("ル");
            revocationInfo.RevocationProvider = crl.IssuerDN.ToString();
            revocationInfo.RevStatus = detail.RevStatus;
            revocationInfo.RevocationReason = detail.RevocationReason;
            // Evidence is filed under the checked certificate's subject DN.
            detail.RevocationSummary.Add(new X500DN(new X500DistinguishedName(cert.SubjectDN.GetEncoded())), revocationInfo);
            // The CRL's signing chain is filed under the subject of its first certificate.
            detail.CertChainSummary.Add(new X500DN(crlChain[0].SubjectName), crlChain.ToArray());
            return detail;
        }
    }
}
