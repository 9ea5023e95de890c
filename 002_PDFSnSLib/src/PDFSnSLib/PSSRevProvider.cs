/*
 * Decides whether a certificate is revoked, asking OCSP first and using CRLs only when OCSP gives
 * no answer. CheckRevocation tries the OCSP addresses from the settings, then the responders named
 * in the certificate's AIA extension, then a CRL cached in the local database, then the
 * certificate's CRL distribution points. At every stage a RevStatus of NotSet means "no usable
 * answer yet" and moves control to the next source. When the settings ask for it, an OCSP answer
 * is accepted only after the responder's own chain passes the same check through a recursive call
 * to CheckRevocation. Each result carries a RevocationSummary keyed by subject DN and a
 * CertChainSummary holding the chain that vouched for the answer.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using NLog;
using Org.BouncyCastle.Security.Certificates;
using Licensing;

namespace PDFSnSLib
{
    public partial class PSSRevProvider : IRevocationChecker
    {
        /// <summary>
        /// Public entry point and also the target of recursion from
        /// FetchCertificateChainOCSPResponse. TargetCert and IssuerCert must both be set, because
        /// every later step reads their raw data.
        /// </summary>
        public RevocationDetail CheckRevocation(RevArgs revargs)
        {
            revargs.Logger.Info("CheckRevocation : Method Start");
            revargs.Logger.Info("CheckRevocation : Checking Revocation of " + revargs.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
            revargs.Logger.Info("CheckRevocation : Revocation is checked with OCSP first and CRL next");
            revargs.Logger.Info("CheckRevocation : Step 1, OCSP");
            revargs.Logger.Info("CheckRevocation : Checking using OCSP Responder", true);
            revargs.Logger.Info("CheckRevocation : Step 1A, FetchOCSPResponse");
            RevocationDetail revocationDetail = FetchOCSPResponse(revargs);
            // Only NotSet triggers the CRL path. A Good, Revoked or Unknown OCSP answer is
            // returned as is, even when a CRL could say otherwise.
            if (revocationDetail.RevStatus == RevocationStatus.NotSet)
            {
                revargs.Logger.Info("No valid OCSP response found. Proceed with CRL");
                revargs.Logger.Info("CheckRevocation : Checking using CRL", true);
                revargs.Logger.Info("CheckRevocation : Step 2A, FetchCRLResponse");
                // The OCSP result is discarded here, so its error message is lost once the CRL
                // path runs.
                revocationDetail = FetchCRLResponse(revargs);
            }
            revargs.Logger.Info("CheckRevocation : Revocation check completed");
            revargs.Logger.Info("CheckRevocation : Returning revocation detail");
            revargs.Logger.Info("CheckRevocation : Method End");
            return revocationDetail;
        }

        /// <summary>
        /// Runs the two OCSP sources in order: configured addresses first, then the AIA responders
        /// in the certificate.
        /// </summary>
        private RevocationDetail FetchOCSPResponse(RevArgs revargs)
        {
            revargs.Logger.Info("FetchOCSPResponse : Method Start");
            revargs.Logger.Info("FetchOCSPResponse : Checking OCSP Database", true);
            revargs.Logger.Info("FetchOCSPResponse : Step 3, FetchOCSPAddressFromCertificateB");
            RevocationDetail revocationDetail = FetchOCSPAddressFromCertificateB(revargs);
            if (revocationDetail.RevStatus == RevocationStatus.NotSet)
            {
                revargs.Logger.Info("No valid OCSP source found in the database");
                revargs.Logger.Info("FetchOCSPResponse : No valid database OCSP response found trying certificate information", true);
                revargs.Logger.Info("FetchOCSPResponse : Step 4, FetchOCSPAddressFromCertificateA");
                revocationDetail = FetchOCSPAddressFromCertificateA(revargs);
            }
            return revocationDetail;
        }

        /// <summary>
        /// Fetch the OCSP response using the OCSP addresses provided in the revocation settings.
        /// </summary>
        private RevocationDetail FetchOCSPAddressFromCertificateB(RevArgs revargs)
        {
            // Returned only for a null or empty address list. A list that holds only empty strings
            // falls through to the null-coalescing return further down.
            var r = new RevocationDetail();
            if (revargs.OCSPRevInfo.HWAddresses == null || revargs.OCSPRevInfo.HWAddresses.Count == 0)
            {
                revargs.Logger.Info("FetchOCSPResponseFromDatabase : No OCSP record found in the cached location");
                r.ErrorMessage = "No OCSP record found in database";
                r.RevStatus = RevocationStatus.NotSet;
                return r;
            }

            // Both certificates are converted to BouncyCastle objects once, outside the loop,
            // because every OCSP request built for these addresses needs the target and its
            // issuer.
            var certParser = new X509CertificateParser();
            var bCTargetCert = certParser.ReadCertificate(revargs.TargetCert.GetRawCertData());
            var bCIssuerCert = certParser.ReadCertificate(revargs.IssuerCert.GetRawCertData());

            RevocationDetail revocationDetail = null;
            // Addresses are tried in list order, and the first one giving a status other than
            // NotSet wins. Failed answers from earlier addresses are overwritten and not kept.
            foreach (var ocspUri in revargs.OCSPRevInfo.HWAddresses)
            {
                if (string.IsNullOrEmpty(ocspUri))
                    continue;

                revocationDetail = FetchOCSPResponseFromUri(revargs, ocspUri, bCTargetCert, bCIssuerCert);
                if (revocationDetail.RevStatus != RevocationStatus.NotSet)
                    break;
            }

            // Only empty addresses count as none: the certificate's own responders are asked next.
            return revocationDetail ?? PdfHelpers.CreateRevocationDetail("No OCSP record found in database", bCTargetCert);
        }

        /// <summary>
        /// Fetch the OCSP response using the AIA information from the target certificate.
        /// </summary>
        private RevocationDetail FetchOCSPAddressFromCertificateA(RevArgs revargs)
        {
            var certificateParser = new X509CertificateParser();
            var bCTargetCert = certificateParser.ReadCertificate(revargs.TargetCert.GetRawCertData());
            // Reads the Authority Information Access extension. Without it the certificate names
            // no responder, so a failure detail is returned at once.
            var extensionValue = bCTargetCert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (extensionValue == null)
            {
                revargs.Logger.Info("TGD- FetchOCSPAddressFromCertificateA No AIA value found in the target certificate");
                return PdfHelpers.CreateRevocationDetail("No AIA value found in the target certificate", bCTargetCert);
            }
            // FromExtensionValue unwraps the extension's octet string. The cast expects the AIA
            // value to be a SEQUENCE of AccessDescription entries.
            var asn1Sequence = (Asn1Sequence)X509ExtensionUtilities.FromExtensionValue(extensionValue);
            if (asn1Sequence.Count == 0)
            {
                revargs.Logger.Info("TGD- FetchOCSPAddressFromCertificateA No AIA extensions found in the certificate");
                return PdfHelpers.CreateRevocationDetail("No AIA extensions found in the certificate", bCTargetCert);
            }

            RevocationDetail revocationDetail = null;
            // The issuer is parsed only after the AIA checks pass, so certificates without
            // responders skip this work.
            Org.BouncyCastle.X509.X509Certificate bcIssuerCert = certificateParser.ReadCertificate(revargs.IssuerCert.GetRawCertData());
            foreach (Asn1Sequence accessSequence in asn1Sequence)
            {
                var accessDescription = AccessDescription.GetInstance(accessSequence);
                // Only id-ad-ocsp entries are used, and other access methods in the same extension
                // are skipped. For example, AIA with [caIssuers, ocsp] makes exactly one request.
                if (accessDescription.AccessMethod.Equals(AccessDescription.IdADOcsp))
                {
                    var accessLocation = PdfHelpers.GetGeneralName(accessDescription.AccessLocation);
                    revocationDetail = FetchOCSPResponseFromUri(revargs, accessLocation, bCTargetCert, bcIssuerCert);
                    if (revocationDetail.RevStatus != RevocationStatus.NotSet)
                        break;
                }
            }

            // Still null only when no entry in the sequence was an OCSP entry. A responder that
            // was reached but failed leaves its own failure detail instead.
            if (revocationDetail == null)
            {
                revargs.Logger.Debug("No OCSP Service extensions are found in the certificate. Cannot process.");
                return PdfHelpers.CreateRevocationDetail("No OCSP Service extensions are found in the certificate", bCTargetCert);
            }

            return revocationDetail;
        }

        /// <summary>
        /// Queries the OCSP responder at the given address about the target certificate and validates the response.
        /// </summary>
        private RevocationDetail FetchOCSPResponseFromUri(RevArgs revargs, string ocspUri, Org.BouncyCastle.X509.X509Certificate bCTargetCert, Org.BouncyCastle.X509.X509Certificate bCIssuerCert)
        {
            Org.BouncyCastle.Ocsp.OcspReq ocspRequest;
            Org.BouncyCastle.Ocsp.OcspResp ocspResponse;
            try
            {
                // The request covers the target certificate as issued by the issuer. It may be
                // signed using OCSPSignerInfo and may carry the configured nonce, which the
                // validator can later match against the response.
                ocspRequest = PdfHelpers.CreateOcspRequest(bCTargetCert, bCIssuerCert, revargs.OCSPRevInfo.OCSPSignerInfo, revargs.OCSPRevInfo.nonce, revargs.Logger);
                ocspResponse = WebRequestHelper.SendOcspRequest(ocspRequest.GetEncoded(), ocspUri, revargs.ConnectionInfo, revargs.Logger);
                revargs.Logger.Info("FetchOCSPResponseFromUri : OCSP response received");
            }
            catch (Org.BouncyCastle.Ocsp.OcspException ocspException)
            {
                revargs.Logger.Error(ocspException);
                return PdfHelpers.CreateRevocationDetail(ocspException.Message, bCTargetCert);
            }

            List<X509Certificate2> responderChain;
            try
            {
                // CheckFlags is a bit set. When CheckResponderAuthority is off, the
                // RespondersAuthority bit is cleared so every other check still runs.
                var checks = revargs.OCSPRevInfo.CheckResponderAuthority ? OcspValidator.CheckFlags.ALL : OcspValidator.CheckFlags.ALL & ~OcspValidator.CheckFlags.RespondersAuthority;
                // Any validation failure throws, and the catch below turns it into a failure
                // detail for this address. On success the responder's certificate chain comes back
                // for the later chain check.
                responderChain = OcspValidator.ValidateResponse(ocspResponse, checks, ocspRequest, bCTargetCert, revargs.VerificationTime, revargs.Logger, revargs.OCSPRevInfo.OCSPRespTolerenceInfo);
            }
            catch (Exception ex)
            {
                revargs.Logger.DebugException("FetchOCSPResponseFromUri : OCSP response validation failed. ", ex);
                return PdfHelpers.CreateRevocationDetail(ex.Message, bCTargetCert);
            }

            // The cast assumes a basic OCSP response, which the validation above has already
            // accepted.
            var basicResponse = (Org.BouncyCastle.Ocsp.BasicOcspResp)ocspResponse.GetResponseObject();
            var responderCert = PdfHelpers.FindOcspSignerCertificate(basicResponse);
            // Thrown rather than returned as a detail, so this exception is not caught in this
            // file and leaves through CheckRevocation to its caller.
            if (bCTargetCert.Equals(responderCert))
                throw new ResponderCertException("Target certificate and responder certificate are same");

            var revocationDetail = new RevocationDetail();
            // The && short-circuits, so the responder chain is walked only when
            // CheckResponderRevocation is set. Its per-certificate results are written straight
            // into this detail's RevocationSummary.
            if (revargs.OCSPRevInfo.CheckResponderRevocation && !FetchCertificateChainOCSPResponse(revargs, responderChain, revocationDetail.RevocationSummary))
                return PdfHelpers.CreateRevocationDetail("Failed to validate Responder", bCTargetCert);

            // Picks the single response that matches the request's certificate ID, since a basic
            // response may cover several certificates.
            var certStatus = OcspValidator.FindMatchingSingleResp(basicResponse.Responses, ocspRequest).GetCertStatus();
            // In BouncyCastle a null CertificateStatus means good.
            if (certStatus == null)
                revocationDetail.RevStatus = RevocationStatus.Good;
            else if (certStatus is Org.BouncyCastle.Ocsp.RevokedStatus revokedStatus)
            {
                revocationDetail.RevStatus = RevocationStatus.Revoked;
                if (revokedStatus.HasRevocationReason)
                    revocationDetail.RevocationReason = (RevocationReason)revokedStatus.RevocationReason;
                revargs.Logger.Info("Revocation reason : " + revocationDetail.RevocationReason);
            }
            else if (certStatus is Org.BouncyCastle.Ocsp.UnknownStatus)
                revocationDetail.RevStatus = RevocationStatus.Unknown;

            var revocationInfo = new RevocationInfo();
            // The full encoded OCSP response is kept with the result, along with where it came
            // from and who signed it.
            revocationInfo.RevocationObject = new RevocationInfo.RevocationDS(ocspResponse.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
            revocationInfo.SourceAddress = ocspUri;
            revocationInfo.RevocationProvider = responderCert.SubjectDN.ToString();
            revocationInfo.RevStatus = revocationDetail.RevStatus;
            revocationInfo.RevocationReason = revocationDetail.RevocationReason;
            // Keyed by the target's subject DN, rebuilt from the BouncyCastle DER encoding into a
            // .NET distinguished name.
            revocationDetail.RevocationSummary.Add(new X500DN(new X500DistinguishedName(bCTargetCert.SubjectDN.GetDerEncoded())), revocationInfo);
            // Keyed by the responder's subject, so a caller can see which chain backs this OCSP
            // answer.
            revocationDetail.CertChainSummary.Add(new X500DN(new X509Certificate2(responderCert.GetEncoded()).SubjectName), responderChain.ToArray());
            return revocationDetail;
        }

        /// <summary>
        /// Walks the responder chain from its first element, adding one or more results per
        /// certificate to the caller's map. A certificate with the OCSP noCheck extension, or a
        /// self-issued CA, is marked Good without a query. Every other certificate is checked
        /// through CheckRevocation with the next chain element as its issuer. For a chain
        /// [responder, intermediate, root], the responder is checked against the intermediate, the
        /// intermediate against the root, and the root counts as Good. The first status other than
        /// Good returns false at once, and entries already added stay in the map.
        /// </summary>
        private bool FetchCertificateChainOCSPResponse(RevArgs revargs, List<X509Certificate2> targetcertchain, MultiMap<X500DN, RevocationInfo> revocationDetail)
        {
            var x509CertificateParser = new X509CertificateParser();
            int index = 0;
            while (index < targetcertchain.Count)
            {
                var certDN = new X500DN(targetcertchain[index].SubjectName);
                var certObj = x509CertificateParser.ReadCertificate(targetcertchain[index].RawData);
                var pkixNo = certObj.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck);
                if (pkixNo != null)
                {
                    revargs.Logger.Info(targetcertchain[index].GetNameInfo(X509NameType.SimpleName, false) + " has noCheck extension set. Set its status to Good.");
                    var revocationInfo = new RevocationInfo();
                    revocationInfo.SourceAddress = "";
                    revocationInfo.RevocationProvider = "";
                    revocationInfo.RevStatus = RevocationStatus.Good;
                    revocationDetail.Add(certDN, revocationInfo);
                }
                else if (PdfHelpers.IsCertificateAuthority(certObj) && PdfHelpers.IsSelfIssued(certObj))
                {
                    revargs.Logger.Info(targetcertchain[index].GetNameInfo(X509NameType.SimpleName, false) + " is a self signed root certificate. Set its status to Good.");
                    var revocationInfo = new RevocationInfo();
                    revocationInfo.SourceAddress = "";
                    revocationInfo.RevocationProvider = "";
                    revocationInfo.RevStatus = RevocationStatus.Good;
                    revocationDetail.Add(certDN, revocationInfo);
                }
                else
                {
                    var issuerArgs = new RevArgs();
                    issuerArgs.ConnectionInfo = revargs.ConnectionInfo;
                    issuerArgs.OCSPRevInfo = revargs.OCSPRevInfo;
                    issuerArgs.VerificationTime = revargs.VerificationTime;
                    issuerArgs.Logger = revargs.Logger;
                    issuerArgs.CRLRevInfo = revargs.CRLRevInfo;
                    issuerArgs.TargetCert = targetcertchain[index];
                    // The last element has no successor, so it is passed as its own issuer.
                    issuerArgs.IssuerCert = index + 1 != targetcertchain.Count ? targetcertchain[index + 1] : targetcertchain[index];
                    // Recursive call. If the checked certificate is in turn answered by OCSP with
                    // responder checking on, its responder's chain is walked as well.
                    var chainDetail = CheckRevocation(issuerArgs);
                    if (chainDetail.RevStatus != RevocationStatus.Good)
                    {
                        return false;
                    }

                    // Every summary entry from the nested check is stored under this chain
                    // certificate's DN, whatever key it had in the nested result.
                    foreach (var entry in chainDetail.RevocationSummary)
                    {
                        revocationDetail.Add(certDN, entry.Value);
                    }
                }
                ++index;
            }
            return true;
        }

        private RevocationDetail FetchCRLResponse(RevArgs revargs)
        {
            RevocationDetail revocationDetailX509 = null;
            // Any exception from the database path is logged and treated like having no cached
            // CRL, so the distribution points are still tried.
            try
            {
                revargs.Logger.Info("FetchCRLResponse : Method Start");
                revargs.Logger.Info("FetchCRLResponse : Checking CRL Database", true);
                revargs.Logger.Info("FetchCRLResponse : Step 3, FetchCRLAddressFromDatabase");
                revocationDetailX509 = FetchCRLAddressFromDatabase(revargs);
            }
            catch (Exception ex)
            {
                revargs.Logger.ErrorException("Step 3, FetchCRLAddressFromDatabase: An exception occured while fetching CRL response from database", ex);
            }
            // Null covers the exception case, and NotSet covers the case where nothing usable was
            // found in the cache.
            if (revocationDetailX509 == null || revocationDetailX509.RevStatus == RevocationStatus.NotSet)
            {
                revargs.Logger.Info("FetchCRLResponse : No valid database CRL response found trying certificate information");
                revargs.Logger.Info("FetchCRLResponse : Checking CRL distribution points", true);
                revargs.Logger.Info("FetchCRLResponse : Step 4, FetchCRLAddressFromCertificate");
                revocationDetailX509 = FetchCRLAddressFromCertificate(revargs);
            }
            return revocationDetailX509;
        }

        private RevocationDetail FetchCRLAddressFromDatabase(RevArgs revargs)
        {
            var certParser = new X509CertificateParser();
            var bCTargetCert = certParser.ReadCertificate(revargs.TargetCert.GetRawCertData());

            // An empty cache address means no database is set up, so this source is skipped.
            if (string.IsNullOrEmpty(revargs.CRLRevInfo.CacheAddress))
            {
                revargs.Logger.Info("No CRL record found in the cached location");
                return PdfHelpers.CreateRevocationDetail("No CRL record found in the cached location", bCTargetCert);
            }

            revargs.Logger.Info("No CRL database to search for Issuer Certificate: " + revargs.IssuerCert.GetNameInfo(X509NameType.SimpleName, false));
            var crlController = new CrlDatabase(revargs.CRLRevInfo.CacheAddress, revargs.Logger);
            revargs.Logger.Info("Getting CRL from database for Issuer Certificate: " + revargs.IssuerCert.GetNameInfo(X509NameType.SimpleName, false));
            // Cached CRLs are stored under the issuer's thumbprint, the same key SaveCRLInDB uses
            // in FetchCRLAddressFromCertificate.
            var crlFromDB = crlController.GetCRLFromDB(revargs.IssuerCert.Thumbprint);
            if (crlFromDB == null)
            {
                revargs.Logger.Info("No CRL database entry is found");
                return PdfHelpers.CreateRevocationDetail("No CRL found in the local memory", bCTargetCert);
            }

            try
            {
                // Only the time check runs here, against the verification time. A stale cached CRL
                // is deleted, so the next lookup downloads a fresh one.
                CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.TimeCheck, crlFromDB, revargs.VerificationTime, revargs.Logger);
            }
            catch (CRLValidationException ex)
            {
                revargs.Logger.Info("Deleting the saved CRL from database for the Issuer certificate");
                crlController.DeleteCRLFromDB(revargs.IssuerCert.Thumbprint);
                return PdfHelpers.CreateRevocationDetail(ex.Message, bCTargetCert);
            }

            RevocationDetail revocationDetail;
            try
            {
                // Checks the target against the cached CRL. A validation failure becomes a failure
                // detail, not an exception.
                revocationDetail = VerifyRetrievedCRL(bCTargetCert, crlFromDB, revargs.Logger);
            }
            catch (CRLValidationException ex)
            {
                revargs.Logger.Error("Step 3, FetchCRLAddressFromDatabase : Error while verifying the target certificate in database CRL", ex);
                revocationDetail = PdfHelpers.CreateRevocationDetail(ex.Message, bCTargetCert);
            }
            return revocationDetail;
        }

        private RevocationDetail FetchCRLAddressFromCertificate(RevArgs revargs)
        {
            var certificateParser = new X509CertificateParser();
            var bCTargetCert = certificateParser.ReadCertificate(revargs.TargetCert.GetRawCertData());
            // Reads the CRL Distribution Points extension. Without it there is nothing to
            // download.
            var extensionValue = bCTargetCert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (extensionValue == null)
            {
                revargs.Logger.Info("No CRL extension found in the target certificate");
                return PdfHelpers.CreateRevocationDetail("No CRL extension found in the target certificate", bCTargetCert);
            }
            var asn1Sequence = (Asn1Sequence)X509ExtensionUtilities.FromExtensionValue(extensionValue);
            if (asn1Sequence.Count == 0)
            {
                revargs.Logger.Info("No CRL extensions found in the certificate");
                return PdfHelpers.CreateRevocationDetail("No CRL extensions found in the certificate", bCTargetCert);
            }

            // Holds the result of the most recent address tried. If no address is usable, this
            // empty detail is what gets returned.
            var emptyRevocationDetail = new RevocationDetail();
            var verified = false;
            foreach (Asn1Sequence distributionSequence in asn1Sequence)
            {
                var instance = DistributionPoint.GetInstance(distributionSequence);
                // Each distribution point's full name is read as a list of general names, and each
                // name is tried as a download address.
                var generalNames = GeneralNames.GetInstance(instance.DistributionPointName.Name);
                foreach (var generalName in generalNames.GetNames())
                {
                    var crlAddress = PdfHelpers.GetGeneralName(generalName);
                    // Names that give no usable address string are skipped.
                    if (string.IsNullOrEmpty(crlAddress))
                        continue;

                    revargs.Logger.Info("CRL extension found " + crlAddress);
                    try
                    {
                        // A download or parse failure raises CrlException, which is caught below
                        // so the next address can be tried.
                        var crl = WebRequestHelper.GetCRL(crlAddress, revargs.ConnectionInfo, revargs.Logger);
                        revargs.Logger.Info("CRL retrieved from server. Verifying the target certificate in the crls");
                        emptyRevocationDetail = VerifyRetrievedCRL(bCTargetCert, crl, revargs.Logger);
                        if (emptyRevocationDetail != null)
                        {
                            // The downloaded CRL is cached under the issuer thumbprint, where
                            // FetchCRLAddressFromDatabase looks it up on later checks.
                            new CrlDatabase(revargs.CRLRevInfo.CacheAddress, revargs.Logger).SaveCRLInDB(revargs.IssuerCert.Thumbprint, crl.GetEncoded());
                        }
                        // The first CRL that downloads and verifies ends both loops, whether it
                        // reports Good or Revoked.
                        verified = true;
                        break;
                    }
                    catch (CrlException crlException)
                    {
                        // Records the failure and goes on to the next name. A later success
                        // overwrites this detail.
                        revargs.Logger.Debug("CRL not fetched from server. ", crlException.InnerException.Message);
                        emptyRevocationDetail = PdfHelpers.CreateRevocationDetail(crlException.Message, bCTargetCert);
                    }
                    catch (CRLValidationException crlvalException)
                    {
                        revargs.Logger.DebugException("CRL Validation failed. ", crlvalException);
                        emptyRevocationDetail = PdfHelpers.CreateRevocationDetail(crlvalException.Message, bCTargetCert);
                    }
                }
                if (verified)
                    break;
            }
            return emptyRevocationDetail;
        }

        /// <summary>
        /// Helper function to search CRL for target
        /// </summary>
        private RevocationDetail VerifyRetrievedCRL(Org.BouncyCastle.X509.X509Certificate bcTargetCert, Org.BouncyCastle.X509.X509Crl crl, Logger log)
        {
            // Runs every CRL check with a null time and resolves the chain that signed the CRL. A
            // failure throws CRLValidationException, which each caller catches.
            var targetCertChain = CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.ALL, crl, null, log);

            var revocationDetail = new RevocationDetail();
            // Looks for the target's serial number among the CRL's entries.
            if (crl.IsRevoked(bcTargetCert))
            {
                revocationDetail.RevStatus = RevocationStatus.Revoked;
                var extensionValue = crl.GetExtensionValue(X509Extensions.ReasonCode);
                log.Debug("This certificate is revoked");
                if (extensionValue != null)
                {
                    // The ReasonCode value is decoded as a DER ENUMERATED and its integer is cast
                    // to RevocationReason.
                    revocationDetail.RevocationReason = (RevocationReason)((DerEnumerated)X509ExtensionUtilities.FromExtensionValue(extensionValue)).Value.IntValue;
                    log.Info("Revocation reason : " + revocationDetail.RevocationReason);
                }
            }
            else
                revocationDetail.RevStatus = RevocationStatus.Good;

            var revocationInfo = new RevocationInfo();
            revocationInfo.RevocationObject = new RevocationInfo.RevocationDS(crl.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
            // The source address is left empty here, and the provider is set to the CRL issuer's
            // name.
            revocationInfo.SourceAddress = "";
            revocationInfo.RevocationProvider = crl.IssuerDN.ToString();
            revocationInfo.RevStatus = revocationDetail.RevStatus;
            revocationInfo.RevocationReason = revocationDetail.RevocationReason;

            // Keyed by the target's subject DN, the same way the OCSP path keys its result.
            revocationDetail.RevocationSummary.Add(new X500DN(
                new X500DistinguishedName(bcTargetCert.SubjectDN.GetEncoded())),
                revocationInfo);

            // The CRL signer chain is stored under the subject of its first certificate.
            revocationDetail.CertChainSummary.Add(new X500DN(targetCertChain[0].SubjectName), targetCertChain.ToArray());

            return revocationDetail;
        }
    }
}
