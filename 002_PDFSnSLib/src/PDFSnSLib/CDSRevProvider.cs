/*
 * Works out whether a certificate is revoked by asking live sources. It first tries the OCSP
 * responder URLs in the certificate's Authority Information Access extension. Only if OCSP leaves
 * the status NotSet does it fall back to CRLs: it tries a local cache keyed by the issuer's
 * thumbprint, then downloads from the CRL Distribution Points. When responder checking is enabled,
 * each OCSP answer's responder chain is checked by calling back into CheckRevocation for every
 * certificate in it that isn't exempt, so the check can recurse up through responders. Results go
 * into a RevocationDetail whose RevocationSummary maps subject names to RevocationInfo entries and
 * whose CertChainSummary holds the chain built for the responder or CRL signer.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using NLog;

namespace PDFSnSLib
{
    /// <summary>
    /// Has no fields, so every call works only from the RevArgs it is given, and nested calls made
    /// for responder certificates share no state beyond that object's contents.
    /// </summary>
    internal sealed class CDSRevProvider : IRevProvider
    {
        /// <summary>
        /// Checks revocation and returns revocation detail
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        public RevocationDetail CheckRevocation(RevArgs revArgs)
        {
            revArgs.Logger.Info("================================================");
            revArgs.Logger.Info("START CHECKING REVOCATION for " + revArgs.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
            revArgs.Logger.Info("================================================");

            // The OCSP path always runs first, and CRLs are only a fallback for it.
            revArgs.Logger.Info("#################################");
            revArgs.Logger.Info("Revocation mechanism: OCSP", true);
            revArgs.Logger.Info("#################################");
            //try OCSP responders identified from cert itself
            RevocationDetail revDetail = CheckOCSPBasedRevocation(revArgs);

            //check CRL if some valid response is not found from the responder
            if (revDetail.RevStatus == RevocationStatus.NotSet)
            {
                revArgs.Logger.Info("#################################");
                revArgs.Logger.Info("Revocation mechanism: CRL", true);
                revArgs.Logger.Info("#################################");
                // Only a NotSet OCSP result reaches here. An OCSP answer of Good, Revoked or
                // Unknown is returned without consulting CRLs, and whatever the CRL path returns,
                // including an error detail, becomes the final result.
                revDetail = CheckCRLBasedRevocation(revArgs);
            }

            return revDetail;
        }

        /// <summary>
        /// Walks the responder chain built during OCSP validation from index 0 upward and appends
        /// entries to the caller's revocationSummary. Returns true only if every certificate is
        /// either exempt or comes back Good from its own recursive check. The first non-Good result
        /// returns false at once, leaving the entries already added for earlier certificates in
        /// place. An empty chain returns true.
        /// </summary>
        private bool CheckOCSPResponderRevocation(RevArgs revArgs, List<X509Certificate2> responderChain, MultiMap<X500DN, RevocationInfo> revocationSummary)
        {
            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();

            for (int currentPosition = 0; currentPosition < responderChain.Count; currentPosition++)
            {
                X500DN responderCertSubject = new X500DN(responderChain[currentPosition].SubjectName);

                // The .NET certificate is re-parsed from its raw bytes so BouncyCastle's extension
                // lookup by OID can be used.
                Org.BouncyCastle.X509.X509Certificate responderCertBC = certParser.ReadCertificate(responderChain[currentPosition].RawData);

                #region Check for OCSP revocation
                // A responder certificate carrying the OCSP no-check extension is recorded as Good
                // under the "NoCheck" provider without any query, and the loop moves on to the
                // next certificate.
                Org.BouncyCastle.Asn1.Asn1OctetString noCheckExtEncoded = responderCertBC.GetExtensionValue(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspNocheck);
                if (noCheckExtEncoded != null)
                {
                    revArgs.Logger.Info(responderChain[currentPosition].GetNameInfo(X509NameType.SimpleName, false) 
                        + " Revocation will NOT be checked as NoCheck extension is found");

                    RevocationInfo rInfo = new RevocationInfo();
                    rInfo.SourceAddress = "PSS Built-In Revocation provider";
                    rInfo.RevocationProvider = "NoCheck";
                    rInfo.RevStatus = RevocationStatus.Good;
                    revocationSummary.Add(responderCertSubject, rInfo);
                    continue;
                }
                #endregion

                #region Check whether cert is CA and self-signed
                //no need to go for revocation check as if cert is self-signed and CA then no need to check revocation
                if (Utils.IsCA(responderCertBC) && Utils.IsSelfSigned(responderCertBC))
                {
                    revArgs.Logger.Info(responderChain[currentPosition].GetNameInfo(X509NameType.SimpleName, false) 
                                                        + " is a self signed CA Cert so no need to check");
                    // A certificate that is both a CA and self-signed is recorded as a trust
                    // anchor with status Good. Both tests are needed: a self-signed certificate
                    // that is not a CA still goes through the recursive check below.
                    RevocationInfo rInfo = new RevocationInfo();
                    rInfo.SourceAddress = "PSS Built-In Revocation provider";
                    rInfo.RevocationProvider = "Trust Anchor";
                    rInfo.RevStatus = RevocationStatus.Good;
                    revocationSummary.Add(responderCertSubject, rInfo);
                    continue;
                }
                #endregion

                #region Recursively check for revocation
                // The nested arguments copy the connection, OCSP and CRL settings, verification
                // time and logger, so the recursive check follows the same policy and only the
                // target and issuer change.
                RevArgs rArgs = new RevArgs();
                rArgs.ConnectionInfo = revArgs.ConnectionInfo;
                rArgs.OCSPRevInfo = revArgs.OCSPRevInfo;
                rArgs.VerificationTime = revArgs.VerificationTime;
                rArgs.Logger = revArgs.Logger;
                rArgs.CRLRevInfo = revArgs.CRLRevInfo;
                rArgs.TargetCert = responderChain[currentPosition];
                // The issuer is taken to be the next certificate in the chain, and the last
                // certificate is passed as its own issuer. Example: for a chain [responder,
                // intermediate, root], index 0 gets the intermediate as issuer and index 2 gets
                // itself.
                rArgs.IssuerCert = (currentPosition + 1 == responderChain.Count) ? responderChain[currentPosition] : responderChain[currentPosition + 1];

                // This calls the public CheckRevocation, which may reach GetRevDetailUsingOCSP and
                // this method again for the responder's own responder, so the depth of recursion
                // follows the depth of responder chains.
                RevocationDetail responderCertrevDetail = CheckRevocation(rArgs);
                // Any status other than Good stops the walk and makes this return false.
                if (responderCertrevDetail.RevStatus != RevocationStatus.Good)
                {
                    //no proper response received
                    return false;
                }

                // Every entry from the nested result is filed under this responder certificate's
                // subject, whatever subject it was keyed by in the nested summary, so all evidence
                // gathered for one chain certificate sits under one key.
                foreach (var rInfo in responderCertrevDetail.RevocationSummary)
                {
                    revocationSummary.Add(responderCertSubject, rInfo.Value);
                }
                #endregion
            }

            return true;
        }

        /// <summary>
        /// Generates a revocation detail by contacting the OCSP responder at the provided address
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        /// <param name="responderAddress">Webaddress of the OCSP responder</param>
        /// <param name="targetCert">certificate to check for revocation</param>
        /// <param name="issuerCert">issuer certificate of the target certificate</param>
        /// <returns>Revocation detail object consisting all the information relating to revocation</returns>
        private RevocationDetail GetRevDetailUsingOCSP(RevArgs revArgs, string responderAddress, Org.BouncyCastle.X509.X509Certificate targetCert
                            , Org.BouncyCastle.X509.X509Certificate issuerCert)
        {
            // revDetail first collects entries for the responder chain. The target's own status
            // and entry are added later, so the summary lists responder entries before the
            // target's.
            RevocationDetail revDetail = new RevocationDetail();
            Org.BouncyCastle.Ocsp.OcspReq ocspReq;
            Org.BouncyCastle.Ocsp.OcspResp ocspResp;

            // Only OcspException is caught around request building and the network call. Any other
            // exception from these two steps propagates out of this method.
            try
            {
                #region Preparing and sending OCSP request
                //Creates a OCSP request based on the general parameters as described in the PDF Reference (OCSP)
                ocspReq = Utils.PrepareOCSPRequest(targetCert, issuerCert, revArgs.OCSPRevInfo.OCSPSignerInfo, revArgs.OCSPRevInfo.nonce, revArgs.Logger);
                //Obtain a response from the OCSP responder and do a basic response validation (nonce check)
                ocspResp = CommunicationManager.GetOCSPResponse(ocspReq.GetEncoded(), responderAddress, revArgs.ConnectionInfo, revArgs.Logger);
                revArgs.Logger.Info("OCSP Response received and nonce checked");
                #endregion
            }
            catch (Org.BouncyCastle.Ocsp.OcspException ocspEx)
            {
                revArgs.Logger.Error(ocspEx);
                // A failed request becomes an error detail. CheckOCSPRevocationUsingAIA then looks
                // at that detail's status to decide whether to try the next responder URL.
                return Utils.GetErrorRevDetail(ocspEx.Message, targetCert);
            }

            revArgs.Logger.Debug("Validating OCSP response");
            try
            {
                #region Validate response
                List<X509Certificate2> builtResponderChain;
                try
                {
                    // CheckResponderAuthority only decides whether the responder-authority check
                    // is included; the other validations selected by either value always run.
                    OCSPValidator.OCSPValidations basicRespValidations = revArgs.OCSPRevInfo.CheckResponderAuthority ? OCSPValidator.OCSPValidations.ALL : OCSPValidator.OCSPValidations.ALL_EXCEPT_RESPONDER_AUTHORITY;
                    // The validator returns the chain it built for the responder certificate. That
                    // chain drives the recursive responder check and is stored in
                    // CertChainSummary.
                    builtResponderChain = PDFSnSLib.OCSPValidator.ValidateOCSPResponse(ocspResp
                                                                            , basicRespValidations, ocspReq
                                                                            , targetCert, revArgs.VerificationTime, revArgs.Logger
                                                                            , revArgs.OCSPRevInfo.OCSPRespTolerenceInfo);
                }
                catch (Exception valEx)
                {
                    // An exception of any type during validation is turned into an error detail,
                    // so an unvalidated response never reaches the status decoding below.
                    revArgs.Logger.DebugException("Failed to validate OCSP response: ", valEx);
                    return Utils.GetErrorRevDetail(valEx.Message, targetCert);
                }
                #endregion

            
                Org.BouncyCastle.Ocsp.BasicOcspResp basicOcspResp = (Org.BouncyCastle.Ocsp.BasicOcspResp)ocspResp.GetResponseObject();

                #region Recursively check for revocation of responder's certificate
                Org.BouncyCastle.X509.X509Certificate responderCert = Utils.GetResponderCert(basicOcspResp);
                // A response whose responder certificate equals the target certificate is rejected
                // by throwing ResponderCertException. This method's own catch handles only
                // OcspException, so the throw leaves the method unless that type is an
                // OcspException.
                if (targetCert.Equals(responderCert) == false)
                {
                    // When responder checking is turned off, the responder chain is still stored
                    // in CertChainSummary, but its certificates get no RevocationSummary entries.
                    if (revArgs.OCSPRevInfo.CheckResponderRevocation)
                    {
                        // Entries for the responder chain are written directly into
                        // revDetail.RevocationSummary, so they end up in the same result as the
                        // target's entry.
                        if (CheckOCSPResponderRevocation(revArgs, builtResponderChain, revDetail.RevocationSummary) == false)
                        {
                            revDetail.ErrorMessage = "Failed to validate Responder";
                            // A failed responder check returns a newly built error detail, so
                            // entries gathered for the responder chain are not carried into the
                            // result.
                            return Utils.GetErrorRevDetail("Failed to validate Responder", targetCert);
                        }
                    }
                }
                else
                {
                    throw new ResponderCertException("Target certificate and responder certificate are same");
                }
                #endregion


                #region Identifying revocation status
                // Only the first SingleResp in the response is read.
                Org.BouncyCastle.Ocsp.SingleResp singResp = basicOcspResp.Responses[0];
                Object cStatus = singResp.GetCertStatus();

                // BouncyCastle represents a good certificate status as a null status object, which
                // is why null maps to Good.
                if (cStatus == null)
                {
                    revDetail.RevStatus = RevocationStatus.Good;
                }

                else if (cStatus is Org.BouncyCastle.Ocsp.RevokedStatus)
                {
                    revDetail.RevStatus = RevocationStatus.Revoked;
                    Org.BouncyCastle.Ocsp.RevokedStatus rs = (Org.BouncyCastle.Ocsp.RevokedStatus)cStatus;

                    if (rs.HasRevocationReason)
                    {
                        // The OCSP reason code integer is cast straight to RevocationReason, so
                        // each enum member is matched by its numeric reason code.
                        revDetail.RevocationReason = (RevocationReason)rs.RevocationReason;
                    }

                    revArgs.Logger.Info("Revocation status for target certificate: Revoked");
                    revArgs.Logger.Info("Revocation reason for target certificate: " + revDetail.RevocationReason);
                }
                else if (cStatus is Org.BouncyCastle.Ocsp.UnknownStatus)
                {
                    revArgs.Logger.Info("Revocation status for target certificate: Unknown");
                    // A status object of any other type leaves RevStatus at whatever value the new
                    // RevocationDetail started with.
                    revDetail.RevStatus = RevocationStatus.Unknown;
                }
                #endregion

                revArgs.Logger.Debug("Building Revocation Info for the target cert");

                #region Storing revocation info
                RevocationInfo revInfo = new RevocationInfo();
                // The BouncyCastle subject DN is re-encoded into a .NET X500DistinguishedName so
                // the summary key has the same X500DN form that CheckOCSPResponderRevocation uses.
                X500DN targetCertSubject = new X500DN(new X500DistinguishedName(targetCert.SubjectDN.GetDerEncoded()));
                X509Certificate2 responderCertDotNetNew = new X509Certificate2(responderCert.GetEncoded());
                
                // The complete encoded OCSP response is kept as the revocation evidence, together
                // with the status and reason derived from it.
                revInfo.RevocationObject = new RevocationInfo.RevocationDS(ocspResp.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
                revInfo.SourceAddress = "PSS Built-In Revocation provider";
                revInfo.RevocationProvider = responderCert.SubjectDN.ToString();
                revInfo.RevStatus = revDetail.RevStatus;
                revInfo.RevocationReason = revDetail.RevocationReason;

                revDetail.RevocationSummary.Add(targetCertSubject, revInfo);
                // CertChainSummary is keyed by the responder's subject, with the validated
                // responder chain as the value.
                revDetail.CertChainSummary.Add(new X500DN(responderCertDotNetNew.SubjectName), builtResponderChain.ToArray());
                #endregion
            }
            catch (Org.BouncyCastle.Ocsp.OcspException ocspEx)
            {
                revArgs.Logger.Debug("Error occurred while checking revocation", ocspEx);
                // An OcspException raised during decoding or re-encoding replaces the partial
                // result, including any responder entries, with an error detail.
                revDetail = Utils.GetErrorRevDetail(ocspEx.Message, targetCert);
            }
            
            return revDetail;
        }
        
        /// <summary>
        /// Checks revocation status using OCSP mechanism extracting OCSP details
        /// from the AIA of the target certificate
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        /// <returns>Revocation detail marking revocation status of the target certificate</returns>        
        private RevocationDetail CheckOCSPRevocationUsingAIA(RevArgs revArgs)
        {
            revArgs.Logger.Info("----------------------------------------------");
            revArgs.Logger.Info("Checking AIA", true);
            revArgs.Logger.Info("----------------------------------------------");

            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCertBC = certParser.ReadCertificate(revArgs.TargetCert.GetRawCertData());
            // GetExtensionValue returns null when the certificate has no Authority Information
            // Access extension, which the next check relies on.
            Org.BouncyCastle.Asn1.Asn1OctetString aiaEncoded = (Org.BouncyCastle.Asn1.Asn1OctetString)targetCertBC.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.AuthorityInfoAccess);
            
            if (aiaEncoded == null)
            {
                revArgs.Logger.Info("No AIA extension found in the target cert");
                return Utils.GetErrorRevDetail("No AIA extension found in the target cert", targetCertBC);
            }

            // FromExtensionValue unwraps the octet string. The AIA value is a sequence of
            // AccessDescription entries, each of which is a sequence itself.
            Org.BouncyCastle.Asn1.Asn1Sequence aiaDecoded = (Org.BouncyCastle.Asn1.Asn1Sequence)(
                         Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(aiaEncoded));

            if (aiaDecoded.Count == 0)
            {
                revArgs.Logger.Info("No OCSP responder URL found in Authority Information Access extension in the target cert");
                return Utils.GetErrorRevDetail("No OCSP responder URL found in Authority Information Access extension in the target cert", targetCertBC);
            }

            RevocationDetail revDetail = null;
            // The issuer certificate is parsed once here because every OCSP request needs it to
            // build the CertificateID.
            Org.BouncyCastle.X509.X509Certificate iCertBC = certParser.ReadCertificate(revArgs.IssuerCert.GetRawCertData());

            // Responder URLs are tried in extension order. The first one that yields any status
            // other than NotSet wins, even if that status is Revoked or Unknown. If every attempt
            // ends in NotSet, the detail from the last attempt is returned.
            foreach (Org.BouncyCastle.Asn1.Asn1Sequence seq in aiaDecoded)
            {
                Org.BouncyCastle.Asn1.X509.AccessDescription ad = Org.BouncyCastle.Asn1.X509.AccessDescription.GetInstance(seq);

                //check for OCSP responder
                if (ad.AccessMethod.Equals(Org.BouncyCastle.Asn1.X509.AccessDescription.IdADOcsp))
                {
                    // Access descriptions with a method other than OCSP, such as CA issuer
                    // locations, are skipped by the test above.
                    string responderAddress = Utils.GetGeneralNameValue(ad.AccessLocation);

                    revDetail = GetRevDetailUsingOCSP(revArgs, responderAddress, targetCertBC, iCertBC);

                    if (revDetail.RevStatus != RevocationStatus.NotSet)
                    {
                        break;
                    }
                }
            }

            // revDetail stays null only when no access description named an OCSP responder,
            // because every OCSP entry assigns it.
            if (revDetail == null)
            {
                revArgs.Logger.Info("No OCSP responder URL found in AIA extension in the target cert");
                revDetail = Utils.GetErrorRevDetail("No OCSP responder URL found in Authority Information Access extension in the target cert", targetCertBC);
            }

            return revDetail;
        }

        /// <summary>
        /// check revocation through OCSP
        /// </summary>
        /// <returns>Revocation Detail</returns>
        private RevocationDetail CheckOCSPBasedRevocation(RevArgs revArgs)
        {
            // OCSP checking uses only the AIA extension, and this wrapper is the single OCSP entry
            // point that CheckRevocation calls.
            return CheckOCSPRevocationUsingAIA(revArgs);
        }

        /// <summary>
        /// Starts CRL based checking. Checks the cache first.
        /// If valid CRL is not found from the cache then downloads the CRL 
        /// and checks the status
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        /// <returns></returns>
        private RevocationDetail CheckCRLBasedRevocation(RevArgs revArgs)
        {
            RevocationDetail revDetail = null;

            // An exception of any type thrown during the cache lookup is logged and treated as a
            // cache miss, so a broken cache does not stop the download path.
            try
            {
                revArgs.Logger.Info("----------------------------------------------");
                revArgs.Logger.Info("Checking CACHE", true);
                revArgs.Logger.Info("----------------------------------------------");

                revDetail = CheckCRLBasedRevocationUsingCache(revArgs);
            }
            catch (Exception ex)
            {
                revArgs.Logger.Debug("Error occurred while checking revocation", ex);
            }

            // A null detail from an exception in the cache lookup, or an explicit NotSet, falls
            // through to the download.
            if (revDetail == null || revDetail.RevStatus == RevocationStatus.NotSet)
            {
                // The download runs when the cache step threw (leaving revDetail null) or returned
                // NotSet. Any other cache result is returned as it is.
                revArgs.Logger.Info("----------------------------------------------");
                revArgs.Logger.Info("Checking CDP", true);
                revArgs.Logger.Info("----------------------------------------------");

                //did not find in cache so gettting from CDP
                revDetail = CheckCRLBasedRevocationUsingCDP(revArgs);
            }


            return revDetail;
        }

        /// <summary>
        /// Checks CRL based revocation using the cache
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        /// <returns></returns>
        private RevocationDetail CheckCRLBasedRevocationUsingCache(RevArgs revArgs)
        {
            RevocationDetail revDetail=new RevocationDetail();

            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCertBC = certParser.ReadCertificate(revArgs.TargetCert.GetRawCertData());

            // Without a cache address this returns an error detail. Whether the download then runs
            // depends on the status that GetErrorRevDetail gives that detail.
            if (string.IsNullOrEmpty(revArgs.CRLRevInfo.CacheAddress))
            {
                revArgs.Logger.Info("No cache address found");
                return Utils.GetErrorRevDetail("No cache address found", targetCertBC);
            }

            revArgs.Logger.Info("Creating cache object from location: " + revArgs.CRLRevInfo.CacheAddress);
            DBManager dbObj = new DBManager(revArgs.CRLRevInfo.CacheAddress, revArgs.Logger);

            revArgs.Logger.Info("Searching CRL from cache with issuer: " + revArgs.IssuerCert.GetNameInfo(X509NameType.SimpleName, false));
            // Cached CRLs are keyed by the issuer certificate's thumbprint, matching the key that
            // CheckCRLBasedRevocationUsingCDP saves them under.
            Org.BouncyCastle.X509.X509Crl crlNew = dbObj.GetCRLFromDB(revArgs.IssuerCert.Thumbprint);

            if (crlNew == null)
            {
                revArgs.Logger.Info("No CRL found in CACHE");
                return Utils.GetErrorRevDetail("No CRL found in CACHE", targetCertBC);
            }

            //verify validity of CRL
            try
            {
                Org.BouncyCastle.X509.X509Certificate issuerCertBC = certParser.ReadCertificate(revArgs.IssuerCert.GetRawCertData());
                // A cached CRL must verify against the issuer's public key and pass the TimeCheck
                // validation at VerificationTime. If it fails either test it is deleted, so a
                // later run downloads a fresh copy.
                VerifyCRLSignature(crlNew, issuerCertBC);
                PDFSnSLib.CRLValidator.ValidateCRL(CRLValidator.CRLValidations.TimeCheck, crlNew, revArgs.VerificationTime, revArgs.Logger);
            }
            catch (CRLValidationException crlValEx)
            {
                revArgs.Logger.Info("CRL is not valid so removing it from CACHE");
                dbObj.DeleteCRLFromDB(revArgs.IssuerCert.Thumbprint);
                return Utils.GetErrorRevDetail(crlValEx.Message, targetCertBC);
            }

            try
            {
                // GetRevDetailUsingCRL validates the CRL again, this time with every check, and
                // then reads the target's status from it.
                revDetail = GetRevDetailUsingCRL(targetCertBC, crlNew, revArgs.Logger);

            }
            catch (CRLValidationException crlValEx)
            {
                revArgs.Logger.Error("Error occurred while getting revocation detail", crlValEx);
                Utils.GetErrorRevDetail(crlValEx.Message, targetCertBC);
            }

            return revDetail;
        }
        /// <summary>
        /// Check CRL based revocation using CDP extension of the certificate
        /// </summary>
        /// <param name="revArgs">Object containing various arguments for checking revocation</param>
        /// <returns></returns>
        private RevocationDetail CheckCRLBasedRevocationUsingCDP(RevArgs revArgs)
        {
            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCertBC = certParser.ReadCertificate(revArgs.TargetCert.GetRawCertData());
            Org.BouncyCastle.Asn1.Asn1OctetString cdpEncoded = (Org.BouncyCastle.Asn1.Asn1OctetString)targetCertBC.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.CrlDistributionPoints);

            if (cdpEncoded == null)
            {
                revArgs.Logger.Info("No CDP extension found in the target cert");
                return Utils.GetErrorRevDetail("No CDP extension found in the target cert", targetCertBC);
            }

            // The CDP value is a sequence of DistributionPoint structures, decoded in the same way
            // as the AIA above.
            Org.BouncyCastle.Asn1.Asn1Sequence cdpDecoded = (Org.BouncyCastle.Asn1.Asn1Sequence)(Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(cdpEncoded));

            //if no CDP found in the certificate then return
            if (cdpDecoded.Count == 0)
            {
                revArgs.Logger.Info("No CRL distribution point found in CDP extension in the target cert");
                return Utils.GetErrorRevDetail("No CRL distribution point found in CDP extension in the target cert", targetCertBC);
            }

            // If no distribution point name yields a usable address, this empty new detail is what
            // gets returned.
            RevocationDetail revDetail = new RevocationDetail();
            bool isDownloaded = false;
            Org.BouncyCastle.X509.X509Certificate issuerCertBC = certParser.ReadCertificate(revArgs.IssuerCert.GetRawCertData());

            //go for all the cdp available in the extension
            foreach (Org.BouncyCastle.Asn1.Asn1Sequence row in cdpDecoded)
            {
                // The distribution point name is read as GeneralNames, which is its full-name
                // form, and each name in it is tried in turn.
                Org.BouncyCastle.Asn1.X509.DistributionPoint dp = Org.BouncyCastle.Asn1.X509.DistributionPoint.GetInstance(row);
                Org.BouncyCastle.Asn1.X509.GeneralNames gns = Org.BouncyCastle.Asn1.X509.GeneralNames.GetInstance(dp.DistributionPointName.Name);

                foreach (Org.BouncyCastle.Asn1.X509.GeneralName gn in gns.GetNames())
                {
                    // Names that produce no address string are skipped without changing revDetail.
                    string cdpAddress = Utils.GetGeneralNameValue(gn);
                    if (string.IsNullOrEmpty(cdpAddress) == false)
                    {
                        revArgs.Logger.Info("Getting CRL from the address: " + cdpAddress);
                        try
                        {
                            // Download, signature check and status evaluation share one try block.
                            // A CrlException or CRLValidationException records an error detail and
                            // moves on to the next name, so the last failure is kept if nothing
                            // succeeds.
                            Org.BouncyCastle.X509.X509Crl crlNew = CommunicationManager.GetCRL(cdpAddress, revArgs.ConnectionInfo, revArgs.Logger);

                            //verify the signature to make sure it belongs to issuer only
                            VerifyCRLSignature(crlNew, issuerCertBC);
                            
                            revDetail = GetRevDetailUsingCRL(targetCertBC, crlNew, revArgs.Logger);

                            #region Storing CRL to cache
                            // The downloaded CRL is stored under the issuer's thumbprint, where
                            // the cache lookup will find it next time. This step uses CacheAddress
                            // without the empty check that the cache path performs.
                            if (revDetail != null)
                            {
                                DBManager dbObj = new DBManager(revArgs.CRLRevInfo.CacheAddress, revArgs.Logger);
                                revArgs.Logger.Info("Saving CRL in CACHE");
                                dbObj.SaveCRLInDB(revArgs.IssuerCert.Thumbprint, crlNew.GetEncoded());
                            }
                            #endregion
                            // The first CRL that downloads, verifies and evaluates without an
                            // exception ends both loops.
                            isDownloaded = true;
                            break;
                        }
                        catch (Org.BouncyCastle.Security.Certificates.CrlException crlEx)
                        {
                            revArgs.Logger.Error("Error occurred while downloading CRL", crlEx.InnerException.Message);
                            revDetail = Utils.GetErrorRevDetail(crlEx.Message, targetCertBC);
                            continue;
                        }
                        catch (CRLValidationException crlValEx)
                        {
                            revArgs.Logger.DebugException("Error occurred while validating CRL", crlValEx);
                            revDetail = Utils.GetErrorRevDetail(crlValEx.Message, targetCertBC);
                            continue;
                        }
                    }
                }

                //if crl has been downloaded and checked then no need to go for other cdps
                if (isDownloaded)
                {
                    break;
                }
            }

            return revDetail;
        }

        /// <summary>
        /// Confirms that the CRL was signed with the issuer's public key. Both BouncyCastle failure
        /// types are rethrown as CRLValidationException, so callers handle a CRL from the wrong
        /// issuer like any other invalid CRL.
        /// </summary>
        private static void VerifyCRLSignature(Org.BouncyCastle.X509.X509Crl crl, Org.BouncyCastle.X509.X509Certificate issuerCert)
        {
            try
            {
                crl.Verify(issuerCert.GetPublicKey());
            }
            catch (Org.BouncyCastle.Security.Certificates.CrlException cEx)
            {
                throw new CRLValidationException("No matching CRL found for this certificate.", cEx);
            }
            catch (Org.BouncyCastle.Security.SignatureException sEx)
            {
                throw new CRLValidationException("No matching CRL found for this certificate.", sEx);
            }
        }

        /// <summary>
        /// Runs every CRL validation with a null verification time, then marks the target Revoked
        /// or Good. ValidateCRL must return at least one certificate, because element 0 of its
        /// chain keys CertChainSummary.
        /// </summary>
        private RevocationDetail GetRevDetailUsingCRL(Org.BouncyCastle.X509.X509Certificate targetCert
                                , Org.BouncyCastle.X509.X509Crl crl, NLog.Logger logger)
        {
            List<X509Certificate2> crlResponderChain = CRLValidator.ValidateCRL(CRLValidator.CRLValidations.ALL, crl, null, logger);

            RevocationDetail revDetail = new RevocationDetail();

            #region Checking CRL for Revocation
            if (crl.IsRevoked(targetCert))
            {
                revDetail.RevStatus = RevocationStatus.Revoked;
                // The reason is looked up with crl.GetExtensionValue. When that lookup returns
                // null, RevocationReason keeps its initial value.
                Org.BouncyCastle.Asn1.Asn1OctetString revReasonEncoded = (Org.BouncyCastle.Asn1.Asn1OctetString)crl.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.ReasonCode);

                logger.Info("Certificate status for the target cert: REVOKED");

                if (revReasonEncoded != null)
                {
                    Org.BouncyCastle.Asn1.DerEnumerated de = (Org.BouncyCastle.Asn1.DerEnumerated)Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(revReasonEncoded);
                    // The DER ENUMERATED reason code is cast to RevocationReason by its numeric
                    // value.
                    revDetail.RevocationReason = (RevocationReason)de.Value.IntValue;
                    logger.Info("Revocation reason: " + revDetail.RevocationReason);
                }
            }
            else
            {
                revDetail.RevStatus = RevocationStatus.Good;
                logger.Info("Certificate status for the target cert: GOOD");
            }
            #endregion

            #region Storing revocation info
            RevocationInfo revInfo = new RevocationInfo();
            // The whole encoded CRL is stored as the revocation evidence, with the CRL issuer's DN
            // recorded as the provider.
            revInfo.RevocationObject = new RevocationInfo.RevocationDS(crl.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
            revInfo.SourceAddress = "PSS Built-In Revocation provider";
            revInfo.RevocationProvider = crl.IssuerDN.ToString();
            revInfo.RevStatus = revDetail.RevStatus;
            revInfo.RevocationReason = revDetail.RevocationReason;
            revDetail.RevocationSummary.Add(new X500DN(new X500DistinguishedName(targetCert.SubjectDN.GetEncoded())), revInfo);

            revDetail.CertChainSummary.Add(new X500DN(crlResponderChain[0].SubjectName), crlResponderChain.ToArray());
            #endregion

            return revDetail;
        }
    }
}
