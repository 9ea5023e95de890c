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
        public RevocationDetail CheckRevocation(RevArgs arg)
        {
            arg.Logger.Info(StringLookup.auh("バ"));
            arg.Logger.Info(StringLookup.auh("ビ") + arg.TargetCert.GetNameInfo(X509NameType.SimpleName, false));
            arg.Logger.Info(StringLookup.auh("ボ"));
            arg.Logger.Info(StringLookup.auh("ポ"));
            arg.Logger.Info(StringLookup.auh("マ"), true);
            arg.Logger.Info(StringLookup.auh("ミ"));
            RevocationDetail revocationDetail1 = this.CheckPrimary(arg);
            RevocationStatus item = revocationDetail1.RevStatus;
            if (item == RevocationStatus.NotSet)
            {
                arg.Logger.Info(StringLookup.auh("ム"));
                Logger logger1 = arg.Logger;
                string text1 = StringLookup.auh("バ");
                bool flag1 = true;
                logger1.Info(text1, flag1);
                arg.Logger.Info(StringLookup.auh("モ"));
                revocationDetail1 = this.CheckCrlFallback(arg);
            }
            return revocationDetail1;
        }

        private bool ValidateChain(RevArgs arg, List<X509Certificate2> chainCerts, MultiMap<X500DN, RevocationInfo> revSummary)
        {
            X509CertificateParser parser1 = new X509CertificateParser();
            for (int item = 0; item < chainCerts.Count; item++)
            {
                X500DN dn = new X500DN(chainCerts[item].SubjectName);
                Org.BouncyCastle.X509.X509Certificate bouncyCert = parser1.ReadCertificate(chainCerts[item].RawData);
                Asn1OctetString octs = bouncyCert.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck);
                if (octs != null)
                {
                    arg.Logger.Info(chainCerts[item].GetNameInfo(X509NameType.SimpleName, false) + StringLookup.auh("メ"));
                    RevocationInfo info1 = new RevocationInfo();
                    info1.SourceAddress = StringLookup.auh("モ");
                    info1.RevocationProvider = StringLookup.auh("モ");
                    info1.RevStatus = RevocationStatus.Good;
                    revSummary.Add(dn, info1);
                    return true;
                }
                if (PdfHelpers.IsCertificateAuthority(bouncyCert) && PdfHelpers.IsSelfIssued(bouncyCert))
                {
                    arg.Logger.Info(chainCerts[item].GetNameInfo(X509NameType.SimpleName, false) + StringLookup.auh("ヤ"));
                    RevocationInfo info2 = new RevocationInfo();
                    info2.SourceAddress = StringLookup.auh("モ");
                    info2.RevocationProvider = StringLookup.auh("モ");
                    info2.RevStatus = RevocationStatus.Good;
                    revSummary.Add(dn, info2);
                    continue;
                }
                RevArgs args1 = new RevArgs();
                args1.ConnectionInfo = arg.ConnectionInfo;
                args1.OCSPRevInfo = arg.OCSPRevInfo;
                args1.VerificationTime = arg.VerificationTime;
                args1.Logger = arg.Logger;
                args1.CRLRevInfo = arg.CRLRevInfo;
                args1.TargetCert = chainCerts[item];
                args1.IssuerCert = ((item + 1) != chainCerts.Count) ? chainCerts[item + 1] : chainCerts[item];
                RevocationDetail detail1 = this.CheckRevocation(args1);
                RevocationStatus item2 = detail1.RevStatus;
                if (item2 != RevocationStatus.Good)
                {
                    return false;
                }
                foreach (KeyValuePair<X500DN, IList<RevocationInfo>> pair1 in detail1.RevocationSummary)
                {
                    revSummary.Add(dn, pair1.Value);
                }
            }
            return true;
        }

        private RevocationDetail CheckOcsp(RevArgs arg)
        {
            arg.Logger.Info(StringLookup.auh("メ"));
            arg.Logger.Info(StringLookup.auh("モ"), true);
            arg.Logger.Info(StringLookup.auh("メ"));
            X509CertificateParser parser1 = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate certificate1 = parser1.ReadCertificate(arg.TargetCert.GetRawCertData());
            Asn1OctetString octs1 = certificate1.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (octs1 == null)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), certificate1);
            }
            Asn1Sequence sequence1 = Asn1Sequence.GetInstance(X509ExtensionUtilities.FromExtensionValue(octs1));
            if (sequence1.Count == 0)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), certificate1);
            }
            RevocationDetail detail1 = null;
            Org.BouncyCastle.X509.X509Certificate certificate2 = parser1.ReadCertificate(arg.IssuerCert.GetRawCertData());
            foreach (Asn1Sequence sequence2 in sequence1)
            {
                AccessDescription description1 = AccessDescription.GetInstance(sequence2);
                if (!description1.AccessMethod.Equals(AccessDescription.IdADOcsp))
                {
                    continue;
                }
                string text1 = PdfHelpers.GetGeneralName(description1.AccessLocation);
                detail1 = this.QueryOcspResponder(arg, text1, certificate1, certificate2);
                RevocationStatus item1 = detail1.RevStatus;
                if (item1 != RevocationStatus.NotSet)
                {
                    break;
                }
            }
            if (detail1 == null)
            {
                arg.Logger.Info(StringLookup.auh("モ"));
                detail1 = PdfHelpers.CreateRevocationDetail(StringLookup.auh("モ"), certificate1);
            }
            return detail1;
        }

        private RevocationDetail QueryOcspResponder(RevArgs arg, string url, Org.BouncyCastle.X509.X509Certificate target, Org.BouncyCastle.X509.X509Certificate issuer)
        {
            RevocationDetail detail1 = new RevocationDetail();
            Org.BouncyCastle.Ocsp.OcspReq req1;
            Org.BouncyCastle.Ocsp.OcspResp resp1;
            try
            {
                req1 = PdfHelpers.CreateOcspRequest(target, issuer, arg.OCSPRevInfo.OCSPSignerInfo, arg.OCSPRevInfo.nonce, arg.Logger);
                resp1 = WebRequestHelper.SendOcspRequest(req1.GetEncoded(), url, arg.ConnectionInfo, arg.Logger);
            }
            catch (Org.BouncyCastle.Ocsp.OcspException ex)
            {
                arg.Logger.Error(ex);
                return PdfHelpers.CreateRevocationDetail(ex.Message, target);
            }
            List<X509Certificate2> list1;
            try
            {
                OcspValidator.CheckFlags flags1 = arg.OCSPRevInfo.CheckResponderAuthority ? OcspValidator.CheckFlags.ALL : (OcspValidator.CheckFlags.ALL & ~OcspValidator.CheckFlags.RespondersAuthority);
                list1 = OcspValidator.ValidateResponse(resp1, flags1, req1, target, arg.VerificationTime, arg.Logger, arg.OCSPRevInfo.OCSPRespTolerenceInfo);
            }
            catch (Exception ex)
            {
                arg.Logger.Debug("OCSP response validation failed: ", ex);
                return PdfHelpers.CreateRevocationDetail(ex.Message, target);
            }
            Org.BouncyCastle.Ocsp.BasicOcspResp basic1 = (Org.BouncyCastle.Ocsp.BasicOcspResp)resp1.GetResponseObject();
            Org.BouncyCastle.X509.X509Certificate responder1 = PdfHelpers.FindOcspSignerCertificate(basic1);
            // A response signed by the target itself is refused, so responder checking cannot recurse on it
            if (target.Equals(responder1))
            {
                throw new ResponderCertException("Target certificate and responder certificate are same");
            }
            if (arg.OCSPRevInfo.CheckResponderRevocation && !this.ValidateChain(arg, list1, detail1.RevocationSummary))
            {
                return PdfHelpers.CreateRevocationDetail("Failed to validate Responder", target);
            }
            object status1 = OcspValidator.FindMatchingSingleResp(basic1.Responses, req1).GetCertStatus();
            if (status1 == null)
            {
                detail1.RevStatus = RevocationStatus.Good;
            }
            else if (status1 is Org.BouncyCastle.Ocsp.RevokedStatus)
            {
                detail1.RevStatus = RevocationStatus.Revoked;
                if (((Org.BouncyCastle.Ocsp.RevokedStatus)status1).HasRevocationReason)
                {
                    detail1.RevocationReason = (RevocationReason)((Org.BouncyCastle.Ocsp.RevokedStatus)status1).RevocationReason;
                }
            }
            else if (status1 is Org.BouncyCastle.Ocsp.UnknownStatus)
            {
                detail1.RevStatus = RevocationStatus.Unknown;
            }
            RevocationInfo info1 = new RevocationInfo();
            info1.RevocationObject = new RevocationInfo.RevocationDS(resp1.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
            info1.SourceAddress = url;
            info1.RevocationProvider = responder1.SubjectDN.ToString();
            info1.RevStatus = detail1.RevStatus;
            info1.RevocationReason = detail1.RevocationReason;
            detail1.RevocationSummary.Add(new X500DN(new X500DistinguishedName(target.SubjectDN.GetDerEncoded())), info1);
            detail1.CertChainSummary.Add(new X500DN(new X509Certificate2(responder1.GetEncoded()).SubjectName), list1.ToArray());
            return detail1;
        }

        private RevocationDetail CheckPrimary(RevArgs arg)
        {
            return this.CheckOcsp(arg);
        }

        private RevocationDetail CheckCrlFallback(RevArgs arg)
        {
            RevocationDetail detail1 = null;
            try
            {
                arg.Logger.Info(StringLookup.auh(""));
                arg.Logger.Info(StringLookup.auh(""), true);
                arg.Logger.Info(StringLookup.auh(""));
                detail1 = this.CheckCrlDatabase(arg);
            }
            catch (Exception exception1)
            {
                arg.Logger.Debug(StringLookup.auh(""), exception1);
            }
            RevocationDetail detail2 = detail1;
            if ((detail2 == null) || (detail2.RevStatus == RevocationStatus.NotSet))
            {
                arg.Logger.Info(StringLookup.auh(""));
                arg.Logger.Info(StringLookup.auh(""), true);
                arg.Logger.Info(StringLookup.auh(""));
                detail1 = this.CheckCrlDistributionPoints(arg);
            }
            return detail1;
        }

        private RevocationDetail CheckCrlDatabase(RevArgs arg)
        {
            RevocationDetail detail2 = new RevocationDetail();

            X509CertificateParser certParser1 = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate cert1 = certParser1.ReadCertificate(arg.TargetCert.GetRawCertData());
            if (string.IsNullOrEmpty(arg.CRLRevInfo.CacheAddress))
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), cert1);
            }

            arg.Logger.Info(StringLookup.auh("サ") + arg.CRLRevInfo.CacheAddress);
            CrlDatabase cacheHelper1 = new CrlDatabase(arg.CRLRevInfo.CacheAddress, arg.Logger);
            arg.Logger.Info(StringLookup.auh("ス") + arg.IssuerCert.GetNameInfo(X509NameType.SimpleName, false));
            X509Crl optionalCrl1 = cacheHelper1.GetCRLFromDB(arg.IssuerCert.Thumbprint);

            // get from DB, could be null
            X509Crl crl1 = optionalCrl1;
            if (crl1 == null)
            {
                arg.Logger.Info(StringLookup.auh("メ"));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh("メ"), cert1);
            }

            try
            {
                CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.TimeCheck, optionalCrl1, arg.VerificationTime, arg.Logger);
            }
            catch (CRLValidationException ex)
            {
                arg.Logger.Info(StringLookup.auh("ケ"));
                cacheHelper1.DeleteCRLFromDB(arg.IssuerCert.Thumbprint);
                return PdfHelpers.CreateRevocationDetail(ex.Message, cert1);
            }
            try
            {
                detail2 = CheckCrl(cert1, optionalCrl1, arg.Logger);
            }
            catch (CRLValidationException ex)
            {
                arg.Logger.Error(StringLookup.auh("メ"), ex);
                detail2 = PdfHelpers.CreateRevocationDetail(ex.Message, cert1);
            }
            return detail2;
        }

        private RevocationDetail CheckCrlDistributionPoints(RevArgs arg)
        {
            X509CertificateParser parser1 = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate certificate1 = parser1.ReadCertificate(arg.TargetCert.GetRawCertData());
            Asn1OctetString octs1 = certificate1.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (octs1 == null)
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), certificate1);
            }
            Asn1Sequence sequence1 = Asn1Sequence.GetInstance(X509ExtensionUtilities.FromExtensionValue(octs1));
            if (sequence1.Count == 0)
            {
                arg.Logger.Info(StringLookup.auh(""));
                return PdfHelpers.CreateRevocationDetail(StringLookup.auh(""), certificate1);
            }
            RevocationDetail detail1 = new RevocationDetail();
            bool flag1 = false;
            foreach (Asn1Sequence sequence2 in sequence1)
            {
                DistributionPoint point1 = DistributionPoint.GetInstance(sequence2);
                GeneralNames names1 = GeneralNames.GetInstance(point1.DistributionPointName.Name);
                foreach (GeneralName name1 in names1.GetNames())
                {
                    string text1 = PdfHelpers.GetGeneralName(name1);
                    if (string.IsNullOrEmpty(text1))
                    {
                        continue;
                    }
                    arg.Logger.Info(StringLookup.auh("") + text1);
                    try
                    {
                        X509Crl crl1 = WebRequestHelper.GetCRL(text1, arg.ConnectionInfo, arg.Logger);
                        detail1 = this.CheckCrl(certificate1, crl1, arg.Logger);
                        if (detail1 != null)
                        {
                            CrlDatabase cacheHelper1 = new CrlDatabase(arg.CRLRevInfo.CacheAddress, arg.Logger);
                            arg.Logger.Info(StringLookup.auh(""));
                            cacheHelper1.SaveCRLInDB(arg.IssuerCert.Thumbprint, crl1.GetEncoded());
                        }
                        flag1 = true;
                        break;
                    }
                    catch (CrlException ex)
                    {
                        arg.Logger.Error(StringLookup.auh(""), ex.InnerException.Message);
                        detail1 = PdfHelpers.CreateRevocationDetail(ex.Message, certificate1);
                    }
                    catch (CRLValidationException ex)
                    {
                        arg.Logger.DebugException(StringLookup.auh(""), ex);
                        detail1 = PdfHelpers.CreateRevocationDetail(ex.Message, certificate1);
                    }
                }
                if (flag1)
                {
                    break;
                }
            }
            return detail1;
        }

        private RevocationDetail CheckCrl(Org.BouncyCastle.X509.X509Certificate cert, X509Crl crl, Logger passedLogger)
        {
            List<X509Certificate2> list1 = CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.ALL, crl, null, passedLogger);
            RevocationDetail detail1 = new RevocationDetail();
            if (crl.IsRevoked(cert))
            {
                detail1.RevStatus = RevocationStatus.Revoked;
                X509CrlEntry entry1 = crl.GetRevokedCertificate(cert.SerialNumber);
                Asn1OctetString octs1 = entry1 != null ? entry1.GetExtensionValue(X509Extensions.ReasonCode) : null;
                passedLogger.Info(StringLookup.auh("リ"));
                if (octs1 != null)
                {
                    Asn1Object obj1 = X509ExtensionUtilities.FromExtensionValue(octs1);
                    DerEnumerated enumerated1 = (DerEnumerated)obj1;
                    detail1.RevocationReason = (RevocationReason)Enum.Parse(typeof(RevocationReason), enumerated1.Value.ToString());
                    passedLogger.Info(StringLookup.auh("ヌ") + detail1.RevocationReason);
                }
            }
            else
            {
                detail1.RevStatus = RevocationStatus.Good;
                passedLogger.Info(StringLookup.auh("リ"));
            }
            RevocationInfo info1 = new RevocationInfo();
            info1.RevocationObject = new RevocationInfo.RevocationDS(crl.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
            info1.SourceAddress = StringLookup.auh("ル");
            info1.RevocationProvider = crl.IssuerDN.ToString();
            info1.RevStatus = detail1.RevStatus;
            info1.RevocationReason = detail1.RevocationReason;
            detail1.RevocationSummary.Add(new X500DN(new X500DistinguishedName(cert.SubjectDN.GetEncoded())), info1);
            detail1.CertChainSummary.Add(new X500DN(list1[0].SubjectName), list1.ToArray());
            return detail1;
        }
    }
}
