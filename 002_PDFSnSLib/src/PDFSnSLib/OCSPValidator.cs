 /*
  * Checks a BouncyCastle OCSP response against the request that produced it and the certificate
  * being checked, running only the steps chosen in a flag set. ValidateOCSPResponse runs them in
  * order: status, extracting the basic response, matching a single response to the request,
  * signature with a trust path for the responder, responder EKU and authority, timing against a
  * tolerance policy, then nonce. A failing check throws rather than returning false, so every
  * bool-returning check here either returns true or throws.
  */
 using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    class OCSPValidator
    {
        /// <summary>
        /// These are bit flags, so callers can combine checks with OR; ALL sets all six bits, which
        /// is the value 63.
        /// </summary>
        [Flags()]
        internal enum OCSPValidations
        {
            EKU = 1,
            RespondersAuthority = 2,
            ResponseStatus = 4,
            ResponseForSameCert = 8,
            ResponseSignature = 16,
            ResponseTime = 32,
            ALL = EKU | RespondersAuthority | ResponseStatus | ResponseForSameCert | ResponseSignature | ResponseTime
        }

        /// <summary>
        /// Returns the certificate path built for the responder when ResponseSignature is
        /// requested, and null otherwise. verificationTime may be null, and the time check then
        /// uses the current local time.
        /// </summary>
        internal static List<X509Certificate2> ValidateOCSPResponse(Org.BouncyCastle.Ocsp.OcspResp response, OCSPValidations validations, Org.BouncyCastle.Ocsp.OcspReq ocspReq,
            Org.BouncyCastle.X509.X509Certificate targetCert, Org.BouncyCastle.Utilities.Date.DateTimeObject verificationTime, NLog.Logger logger, Policy.OCSPRespTolerenceInfo toleranceInfo)
        {
            if ((validations & OCSPValidations.ResponseStatus) == OCSPValidations.ResponseStatus)
            {
                ValidateOCSPResponseStatus(response);
            }

            Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse = response.GetResponseObject() as Org.BouncyCastle.Ocsp.BasicOcspResp;
            if (basicResponse == null)
            {
                throw new OCSPValidationException("OCSP response does not contain BasicOCSPResponse.");
            }

            // This match runs whatever the flags say, and the SingleResp it returns is what the
            // time check below reads.
            Org.BouncyCastle.Ocsp.SingleResp sr = ValidateResponseForSameCert(basicResponse.Responses, ocspReq);
            Org.BouncyCastle.X509.X509Certificate responderCert = null;
            List<X509Certificate2> verifiedCertificateList = null;

            if ((validations & OCSPValidations.ResponseSignature) == OCSPValidations.ResponseSignature)
            {
                logger.Debug("Checking OCSP response signature");
                verifiedCertificateList = ValidateResponseSignature(basicResponse, verificationTime, logger, out responderCert);
            }

            // responderCert is assigned only by the signature step above. The authority step below
            // fetches the certificate itself when it is still null.
            if ((validations & OCSPValidations.EKU) == OCSPValidations.EKU)
            {
                VaidateExtendedKeyUsage(responderCert);
            }

            if ((validations & OCSPValidations.RespondersAuthority) == OCSPValidations.RespondersAuthority)
            {
                if (responderCert == null)
                {
                    responderCert = Utils.GetResponderCert(basicResponse);
                }
                VaidateResponderAuthority(targetCert, responderCert);
            }

            if ((validations & OCSPValidations.ResponseTime) == OCSPValidations.ResponseTime)
            {
                ValidateOCSPResponseTime(sr, basicResponse.ProducedAt, verificationTime, toleranceInfo, logger);
            }

            // The nonce check runs whenever a request is given and is not controlled by the flag
            // set.
            if (ocspReq != null)
            {
                VaidateNonce(basicResponse, ocspReq);
            }
            return verifiedCertificateList;
        }

        /// <summary>
        /// Status 0 passes. Any other code throws with a named reason; for example, 3 gives
        /// "OCSPResponse status: TryLater". Codes not listed, such as 4, leave only the prefix in
        /// the message.
        /// </summary>
        internal static bool ValidateOCSPResponseStatus(Org.BouncyCastle.Ocsp.OcspResp response)
        {
            if (response.Status != 0)
            {
                string exString = "OCSPResponse status: ";
                switch (response.Status)
                {
                    case 1:
                        exString += "MalformedRequest";
                        break;
                    case 2:
                        exString += "InternalError";
                        break;
                    case 3:
                        exString += "TryLater";
                        break;
                    case 5:
                        exString += "SignatureRequired";
                        break;
                    case 6:
                        exString += "Unauthorized";
                        break;
                }

                throw new OCSPValidationException(exString);
            }

            return true;
        }

        /// <summary>
        /// Verifies the response signature with the responder certificate's public key. It then
        /// builds a trust path for that certificate, offering every non-self-signed certificate
        /// carried in the response as an extra certificate. Any result other than
        /// TrustStatus.Trusted throws.
        /// </summary>
        internal static List<X509Certificate2> ValidateResponseSignature(Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse, Org.BouncyCastle.Utilities.Date.DateTimeObject verificationTime, NLog.Logger logger, out Org.BouncyCastle.X509.X509Certificate responderCert)
        {
            responderCert = Utils.GetResponderCert(basicResponse);
            if (!basicResponse.Verify(responderCert.GetPublicKey()))
            {
                throw new OCSPValidationException("OCSP response signature is not valid.");
            }
            X509Certificate2 x509ResponderCert = new X509Certificate2(responderCert.GetEncoded());
            List<X509Certificate2> others = new List<X509Certificate2>();
            foreach (Org.BouncyCastle.X509.X509Certificate retCert in basicResponse.GetCerts())
            {
                if (!Utils.IsSelfSigned(retCert))
                {
                    others.Add(new X509Certificate2(retCert.GetEncoded()));
                }
            }
            List<X509Certificate2> unTrustCerts;
            X509ChainStatus[] chainStatusArray;
            TrustStatus ret = PathBuilder.BuildPath(x509ResponderCert, others.ToArray(), verificationTime, out unTrustCerts, out chainStatusArray);
            if (ret != TrustStatus.Trusted)
            {
                throw new OCSPValidationException("Path building failed for the responder cert.");
            }
            string ocspSubject = null;
            // Joins the simple names on the path with " <- ". For example, two certificates A and
            // B log "A <- B". An empty list leaves ocspSubject null, so the log line ends right
            // after the colon.
            for (int i = 0; i < unTrustCerts.Count; i++)
            {
                ocspSubject += unTrustCerts[i].GetNameInfo(X509NameType.SimpleName, false);
                if(i + 1 < unTrustCerts.Count)
                {
                    ocspSubject += " <- ";
                }
            }
            logger.Info("OCSP is trusted : " + ocspSubject);
            return unTrustCerts;
        }

        /// <summary>
        /// Accepts the responder only if its EKU list contains the OCSP signing purpose. A
        /// certificate with no EKU extension throws instead of being accepted.
        /// </summary>
        private static bool VaidateExtendedKeyUsage(Org.BouncyCastle.X509.X509Certificate responderCert)
        {
            System.Collections.IList extendedKeyUsage = responderCert.GetExtendedKeyUsage();
            if (extendedKeyUsage == null)
            {
                throw new OCSPValidationException("Extended key usage field not found in OCSP responder certificate.");
            }

            foreach (var usage in extendedKeyUsage)
            {
                string ekuString = (string)usage;
                if (ekuString == "1.3.6.1.5.5.7.3.9")
                {
                    // OCSP signing extended key usage bit is found.
                    return true;
                }
            }

            throw new OCSPValidationException("OCSP responder certificate does not have OCSPSigning bit set within its ExtendedKeyUsage field.");
        }

        /// <summary>
        /// Passes when the responder is the target's issuer itself, meaning its subject matches the
        /// target's issuer name, or when it was issued by that same issuer. Names are compared with
        /// Equivalent. A null on either side fails. Unlike the other checks, this one throws
        /// BouncyCastle's OcspException, not OCSPValidationException.
        /// </summary>
        private static bool VaidateResponderAuthority(Org.BouncyCastle.X509.X509Certificate targetCert, Org.BouncyCastle.X509.X509Certificate responderCert)
        {
            if (targetCert != null && responderCert != null &&
                (responderCert.SubjectDN.Equivalent(targetCert.IssuerDN) || responderCert.IssuerDN.Equivalent(targetCert.IssuerDN)))
            {
                return true;
            }

            throw new Org.BouncyCastle.Ocsp.OcspException("OCSP Responder certificate is not issued by target certificate issuer.");
        }

        /// <summary>
        /// Returns the first SingleResp whose CertificateID equals one of the requested IDs,
        /// walking the requests in order. Single responses for other certificates are ignored.
        /// </summary>
        internal static Org.BouncyCastle.Ocsp.SingleResp ValidateResponseForSameCert(Org.BouncyCastle.Ocsp.SingleResp[] singleResps, Org.BouncyCastle.Ocsp.OcspReq ocspReq)
        {
            foreach (Org.BouncyCastle.Ocsp.Req req in ocspReq.GetRequestList())
            {
                Org.BouncyCastle.Ocsp.CertificateID requestCertID = req.GetCertID();
                foreach(Org.BouncyCastle.Ocsp.SingleResp singleResp in singleResps)
                {
                    if (requestCertID.Equals(singleResp.GetCertID()))
                    {
                        return singleResp;
                    }
                }
            }
            throw new OCSPValidationException("No matching OCSP response found for this certificate.");
        }

        /// <summary>
        /// Compares the response times with the verification time, or with DateTime.Now when none
        /// is given. Response times are converted to local time first. Each tolerance is in seconds
        /// and widens the accepted window.
        /// </summary>
        internal static bool ValidateOCSPResponseTime(Org.BouncyCastle.Ocsp.SingleResp singleResp, DateTime producedAt, Org.BouncyCastle.Utilities.Date.DateTimeObject verificationTime, Policy.OCSPRespTolerenceInfo toleranceInfo, NLog.Logger logger)
        {
            DateTime datetime = (verificationTime != null) ? verificationTime.Value : DateTime.Now;

            logger.Info("Response ProduceAT in Local Time: " + producedAt.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss tt"));
            logger.Info($"Tolerance in ProduceAT: {toleranceInfo.ProducedAt}");
            logger.Info("Verification Time after adding Tolerance " + datetime.AddSeconds(toleranceInfo.ProducedAt).ToString("yyyy/MM/dd hh:mm:ss tt"));

            // For example, a verification time of 10:00:00 with a ProducedAt tolerance of 60
            // accepts a producedAt up to 10:01:00. With a tolerance of 0, a response produced at
            // 10:00:30 throws.
            if (producedAt.ToLocalTime() > datetime.AddSeconds(toleranceInfo.ProducedAt))
            {
                throw new OCSPValidationException("OCSP Response is not yet valid.");
            }

            logger.Info("Response ThisUpdate in Local Time: " + singleResp.ThisUpdate.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss tt"));
            logger.Info($"Tolerance in ThisUpdate: {toleranceInfo.ThisUpdate}");

            // ThisUpdate follows the same rule as producedAt, with its own tolerance.
            if (singleResp.ThisUpdate.ToLocalTime() > datetime.AddSeconds(toleranceInfo.ThisUpdate))
            {
                throw new OCSPValidationException("OCSP Response is not yet valid.");
            }

            Org.BouncyCastle.Utilities.Date.DateTimeObject nextUpdate = singleResp.NextUpdate;
            // A response without NextUpdate is never treated as expired.
            if (nextUpdate != null)
            {
                logger.Info("Response NextUpdate in Local Time: " + singleResp.NextUpdate.Value.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss tt"));
                logger.Info($"Tolerance in NextUpdate: {toleranceInfo.NextUpdate}");

                // Here the tolerance is subtracted. A verification time of 10:00:00 with a
                // tolerance of 120 gives 09:58:00, so a NextUpdate of 09:59:00 passes and one of
                // 09:58:00 throws.
                if (nextUpdate.Value.ToLocalTime() <= datetime.AddSeconds(-toleranceInfo.NextUpdate))
                {
                    throw new OCSPValidationException("OCSP Response is expired.");
                }
            }
            return true;
        }

        /// <summary>
        /// The nonce check is skipped when the request carried no extensions or no nonce. Once a
        /// nonce was sent, the response must carry an equal nonce extension. If the response lacks
        /// one, noncebasic is null, Equals fails and the method throws.
        /// </summary>
        private static bool VaidateNonce(Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse, Org.BouncyCastle.Ocsp.OcspReq ocspReq)
        {
            if (ocspReq.RequestExtensions == null)
                return true;

            Org.BouncyCastle.Asn1.X509.X509Extension reqNonceExt = ocspReq.RequestExtensions.GetExtension(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspNonce);
            if (reqNonceExt == null)
            {
                return true;
            }

            if (basicResponse.ResponseExtensions == null)
            {
                throw new OCSPValidationException("Unable to validate nonce.");
            }

            Org.BouncyCastle.Asn1.X509.X509Extension noncebasic = basicResponse.ResponseExtensions.GetExtension(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspNonce);
            if (reqNonceExt.Equals(noncebasic))
            {
                return true;
            }

            throw new OCSPValidationException("Unable to validate nonce.");
        }
    }
}
