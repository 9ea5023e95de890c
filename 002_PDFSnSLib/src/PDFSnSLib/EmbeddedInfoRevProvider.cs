/*
 * Works out revocation status from OCSP responses and CRLs that are already supplied in RevArgs
 * rather than fetched. It tries each embedded OCSP response in turn and stops at the first one
 * that validates; only if none does does it try each embedded CRL the same way. A validation
 * failure records an Unknown detail carrying the error message and moves on, so the result is the
 * first accepted answer, the last failure, or null when both lists are null or empty. Responder
 * certificates are checked by recursing through CheckRevocation with the same embedded data, and
 * entries are tagged "Embedded" as their source.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    /// <summary>
    /// Validates the OCSP and CRL response enclosed within the PDF itself
    /// </summary>
    internal sealed class EmbeddedInfoRevProvider : IRevProvider
    {
        /// <summary>
        /// checks revocation through OCSP and if returns some status
        /// then checks for OCSP responder
        /// </summary>
        /// <param name="RevArgs">Object containing various arguments for checking revocation</param>
        /// <returns>detail of the revocation message</returns>
        public RevocationDetail CheckRevocation(RevArgs RevArgs)
        {
            // Remains null only when no OCSP response and no CRL is examined, because every loop
            // iteration assigns it.
            RevocationDetail revDetail = null;

            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate targetCertBC = certParser.ReadCertificate(RevArgs.TargetCert.RawData);
            Org.BouncyCastle.X509.X509Certificate issuerCertBC = certParser.ReadCertificate(RevArgs.IssuerCert.RawData);

            RevArgs.Logger.Info("================================================");
            RevArgs.Logger.Info("START CHECKING REVOCATION for " + RevArgs.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
            RevArgs.Logger.Info("================================================");
            // All entries for the target are keyed by its .NET subject name.
            X500DN certSubject = new X500DN(RevArgs.TargetCert.SubjectName);
            
            bool isRevCheckDone = false;

            if (RevArgs.OCSPRevInfo.OcspResponses != null)
            {
                RevArgs.Logger.Info("#################################");
                RevArgs.Logger.Info("Revocation mechanism: OCSP", true);
                RevArgs.Logger.Info("#################################");
                RevArgs.Logger.Info(RevArgs.OCSPRevInfo.OcspResponses.Length.ToString() + " OCSP responses found");

                foreach (Org.BouncyCastle.Asn1.Ocsp.OcspResponse oResp in RevArgs.OCSPRevInfo.OcspResponses)
                {
                    try
                    {
                        revDetail = new RevocationDetail();

                        Org.BouncyCastle.Ocsp.OcspResp ocspResp = new Org.BouncyCastle.Ocsp.OcspResp(oResp);
                        // A request for the target, with a SHA-1 CertificateID built from the
                        // issuer and the target's serial number, is generated locally so the
                        // validator has a request to compare the embedded response with.
                        Org.BouncyCastle.Ocsp.OcspReqGenerator ocspReqGenerator = new Org.BouncyCastle.Ocsp.OcspReqGenerator();

                        ocspReqGenerator.AddRequest(new Org.BouncyCastle.Ocsp.CertificateID(Org.BouncyCastle.Ocsp.CertificateID.HashSha1, issuerCertBC
                            , targetCertBC.SerialNumber));
                        // Embedded responses always get the full set of validations, including
                        // responder authority, regardless of CheckResponderAuthority.
                        List<X509Certificate2> builtResponderChain = PDFSnSLib.OCSPValidator.ValidateOCSPResponse(ocspResp
                                                                                , OCSPValidator.OCSPValidations.ALL
                                                                                , ocspReqGenerator.Generate(), targetCertBC
                                                                                , RevArgs.VerificationTime, RevArgs.Logger
                                                                                , RevArgs.OCSPRevInfo.OCSPRespTolerenceInfo);
                        
                        Org.BouncyCastle.Ocsp.BasicOcspResp basicOcspResp = (Org.BouncyCastle.Ocsp.BasicOcspResp)ocspResp.GetResponseObject();

                        //Check whether the reveiwer certificate is not the same as the responder's certificate.
                        //if they are then donot check for revocation of responder
                        Org.BouncyCastle.X509.X509Certificate responderCert = Utils.GetResponderCert(basicOcspResp);
                        // The && chain means the recursive responder check runs only when the
                        // response was not signed by the target itself and responder checking is
                        // enabled. A response signed by the target is accepted here, whereas the
                        // network provider throws for it.
                        if (targetCertBC.Equals(responderCert) == false 
                            && RevArgs.OCSPRevInfo.CheckResponderRevocation
                            && CheckOCSPResponderRevocation(RevArgs, builtResponderChain, revDetail.RevocationSummary) == false)
                        {
                            revDetail.ErrorMessage = "Failed to validate Responder";
                            return Utils.GetErrorRevDetail("Failed to validate Responder", targetCertBC);
                        }

                        // Only the first SingleResp is read. A null status means Good in
                        // BouncyCastle, as in the network provider.
                        Org.BouncyCastle.Ocsp.SingleResp singResp = basicOcspResp.Responses[0];
                        Object cStatus = singResp.GetCertStatus();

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
                                revDetail.RevocationReason = (RevocationReason)rs.RevocationReason;
                            }
                        }
                        else if (cStatus is Org.BouncyCastle.Ocsp.UnknownStatus)
                        {
                            revDetail.RevStatus = RevocationStatus.Unknown;
                        }

                        #region Adding Revocation Info
                        RevocationInfo rInfo = new RevocationInfo();
                        X509Certificate2 responderCertNet = new X509Certificate2(responderCert.GetEncoded());
                        rInfo.RevocationObject = new RevocationInfo.RevocationDS(ocspResp.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
                        rInfo.SourceAddress = "Embedded";
                        rInfo.RevocationProvider = responderCert.SubjectDN.ToString();
                        rInfo.RevStatus = revDetail.RevStatus;
                        rInfo.RevocationReason = revDetail.RevocationReason;
                        revDetail.RevocationSummary.Add(certSubject, rInfo);
                        revDetail.CertChainSummary.Add(new X500DN(responderCertNet.SubjectName), builtResponderChain.ToArray());
                        #endregion
                        // The first response that validates ends the loop, whatever status it
                        // reports, and also blocks the CRL pass.
                        isRevCheckDone = true;
                        break;
                    }
                    catch (OCSPValidationException ex)
                    {
                        // Only OCSPValidationException is handled. Any other exception escapes
                        // CheckRevocation and aborts the check.
                        revDetail = new RevocationDetail();
                        revDetail.RevStatus = RevocationStatus.Unknown;
                        revDetail.ErrorMessage = ex.Message;
                        RevArgs.Logger.Debug(ex.Message);
                        continue;
                    }
                }
            }
            
            //dont go for CRL if OCSP revocation checking is completed
            if (isRevCheckDone == false && RevArgs.CRLRevInfo.Crls != null)
            {
                // CRLs are consulted only when no OCSP response was accepted. Otherwise the last
                // OCSP failure detail, or null, is returned.
                RevArgs.Logger.Info("#################################");
                RevArgs.Logger.Info("Revocation mechanism: CRL", true);
                RevArgs.Logger.Info("#################################");
                foreach (Org.BouncyCastle.Asn1.X509.CertificateList certList in RevArgs.CRLRevInfo.Crls)
                {
                    try
                    {
                        Org.BouncyCastle.X509.X509Crl crl = new Org.BouncyCastle.X509.X509Crl(certList);

                        //verify the signature to make sure it belongs to issuer only
                        try
                        {
                            // Verification against the issuer key is done inline, mapping both
                            // BouncyCastle failure types to CRLValidationException just as the
                            // network provider's VerifyCRLSignature does.
                            crl.Verify(issuerCertBC.GetPublicKey());
                        }
                        catch (Org.BouncyCastle.Security.Certificates.CrlException cEx)
                        {
                            throw new CRLValidationException("No matching CRL found for this certificate.", cEx);
                        }
                        catch (Org.BouncyCastle.Security.SignatureException sEx)
                        {
                            throw new CRLValidationException("No matching CRL found for this certificate.", sEx);
                        }

                        // Here full validation uses VerificationTime, whereas the network provider
                        // passes null to its full check.
                        List<X509Certificate2> builtChain = PDFSnSLib.CRLValidator.ValidateCRL(CRLValidator.CRLValidations.ALL
                                                                                                , crl, RevArgs.VerificationTime, RevArgs.Logger);

                        revDetail = new RevocationDetail();

                        #region Checking CRL for Revocation
                        if (crl.IsRevoked(targetCertBC))
                        {
                            revDetail.RevStatus = RevocationStatus.Revoked;
                            // When the ReasonCode lookup returns null, RevocationReason keeps its
                            // initial value.
                            Org.BouncyCastle.Asn1.Asn1OctetString revReasonEncoded = crl.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.ReasonCode);

                            if (revReasonEncoded != null)
                            {
                                Org.BouncyCastle.Asn1.DerEnumerated de = (Org.BouncyCastle.Asn1.DerEnumerated)Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(revReasonEncoded);
                                revDetail.RevocationReason = (RevocationReason)de.Value.IntValue;
                                RevArgs.Logger.Info("Revocation reason: " + revDetail.RevocationReason);
                            }
                        }
                        else
                        {
                            revDetail.RevStatus = RevocationStatus.Good;
                            RevArgs.Logger.Info("Certificate status for the target cert: GOOD");
                        }
                        #endregion

                        #region Adding Revocation Info
                        RevocationInfo rInfo = new RevocationInfo();
                        // The original CertificateList encoding is stored as the evidence.
                        rInfo.RevocationObject = new RevocationInfo.RevocationDS(certList.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
                        rInfo.SourceAddress = "Embedded";
                        rInfo.RevocationProvider = crl.IssuerDN.ToString();
                        rInfo.RevStatus = revDetail.RevStatus;
                        rInfo.RevocationReason = revDetail.RevocationReason;
                        revDetail.RevocationSummary.Add(certSubject, rInfo);
                        revDetail.CertChainSummary.Add(new X500DN(builtChain[0].SubjectName), builtChain.ToArray());
                        #endregion

                        // The first CRL that verifies and validates ends the loop.
                        isRevCheckDone = true;
                        break;
                    }
                    catch (CRLValidationException ex)
                    {
                        // A failed CRL replaces whatever failure detail came before, including the
                        // one left by the OCSP pass.
                        revDetail = new RevocationDetail();
                        revDetail.RevStatus = RevocationStatus.Unknown;
                        revDetail.ErrorMessage = ex.Message;
                        RevArgs.Logger.Debug(ex.Message);
                        continue;
                    }
                }
            }
            return revDetail;
        }

        /// <summary>
        /// Performs the same chain walk as the network provider's version. The difference is that
        /// the recursive call goes to this class's CheckRevocation, so responder certificates are
        /// also judged only from embedded responses and CRLs.
        /// </summary>
        private bool CheckOCSPResponderRevocation(RevArgs revArgs, List<X509Certificate2> responderChain, MultiMap<X500DN, RevocationInfo> revocationSummary)
        {
            Org.BouncyCastle.X509.X509CertificateParser certParser = new Org.BouncyCastle.X509.X509CertificateParser();

            for (int currentPosition = 0; currentPosition < responderChain.Count; currentPosition++)
            {
                X500DN responderCertSubject = new X500DN(responderChain[currentPosition].SubjectName);

                Org.BouncyCastle.X509.X509Certificate responderCertBC = certParser.ReadCertificate(responderChain[currentPosition].RawData);

                #region Check for OCSP revocation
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
                    RevocationInfo rInfo = new RevocationInfo();
                    rInfo.SourceAddress = "PSS Built-In Revocation provider";
                    rInfo.RevocationProvider = "Trust Anchor";
                    rInfo.RevStatus = RevocationStatus.Good;
                    revocationSummary.Add(responderCertSubject, rInfo);
                    continue;
                }
                #endregion

                #region Recursively check for revocation
                RevArgs rArgs = new RevArgs();
                rArgs.ConnectionInfo = revArgs.ConnectionInfo;
                rArgs.OCSPRevInfo = revArgs.OCSPRevInfo;
                rArgs.VerificationTime = revArgs.VerificationTime;
                rArgs.Logger = revArgs.Logger;
                rArgs.CRLRevInfo = revArgs.CRLRevInfo;
                rArgs.TargetCert = responderChain[currentPosition];
                // The next certificate in the chain is used as the issuer, and the last
                // certificate is passed as its own issuer.
                rArgs.IssuerCert = (currentPosition + 1 == responderChain.Count) ? responderChain[currentPosition] : responderChain[currentPosition + 1];
                
                RevocationDetail responderCertrevDetail = CheckRevocation(rArgs);

                // Any status other than Good counts as failure, so a Revoked, Unknown or NotSet
                // result for a responder certificate ends the walk.
                if(responderCertrevDetail.RevStatus != RevocationStatus.Good)
                {
                    //no proper response received
                    return false;
                }

                // Nested entries are re-keyed under this responder certificate's subject.
                foreach (var rInfo in responderCertrevDetail.RevocationSummary)
                {
                    revocationSummary.Add(responderCertSubject, rInfo.Value);
                }
                #endregion
            }
            
            return true;
        }
    }
}
