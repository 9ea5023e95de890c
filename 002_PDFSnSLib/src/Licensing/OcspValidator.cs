/*
 * Checks an OCSP response against the request that produced it and the certificate being checked,
 * and runs only the checks selected by a flag set. ValidateResponse runs the steps in a fixed
 * order: status, extraction of the basic response, matching a single response to a requested
 * certificate ID, trust of the responder chain, the signer's EKU, the response times and the
 * nonce. Each check reports failure by throwing, so a check that returns always returns true. The
 * EKU step reads the signer certificate that the chain step sets, so it depends on that step
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Utilities.Date;
using PDFSnSLib;
using PDFSnSLib.Policy;
using NLog;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Licensing
{
    internal class OcspValidator
    {

        /// <summary>
        /// Bit flags that select checks and can be combined with OR; ALL is the union of the six
        /// single flags.
        /// </summary>
        [Flags]
        internal enum CheckFlags
        {
            ExtendedKeyUsage = 0x1,
            RespondersAuthority = 0x2,
            ResponseStatus = 0x4,
            ResponseForSameCert = 0x8,
            ResponseSignature = 0x10,
            ResponseTime = 0x20,

            ALL = ExtendedKeyUsage | RespondersAuthority | ResponseStatus | ResponseForSameCert | ResponseSignature | ResponseTime,
        }

        /// <summary>
        /// Returns the trusted responder chain, or null when the ResponseSignature flag is clear,
        /// and throws OCSPValidationException at the first failed check.
        /// </summary>
        internal static List<X509Certificate2> ValidateResponse(
            OcspResp response,
            CheckFlags checkings,
            OcspReq   request,
            X509Certificate cert,
            DateTime? verificationTime,
            NLog.Logger logger,
            OCSPRespTolerenceInfo timeTolerenceInfo)
        {

            // The status is checked before the body is read, so an error response is reported by
            // its status code.
            if ((checkings & CheckFlags.ResponseStatus) == CheckFlags.ResponseStatus)
                CheckResponseStatus(response);

            // The explicit cast throws InvalidCastException if the response object is not a basic
            // OCSP response.
            BasicOcspResp ocspResp = (BasicOcspResp)response.GetResponseObject();

            if (ocspResp == null)
            {
                throw new OCSPValidationException("OCSP response object is invalid");
            }

            // Matching runs whatever the flags are, and it throws when no single response carries
            // a requested certificate ID.
            SingleResp single = FindMatchingSingleResp(ocspResp.Responses, request);    



            X509Certificate signerCert = null;
            List<X509Certificate2> repaths = null;
            if((checkings & CheckFlags.ResponseSignature) == CheckFlags.ResponseSignature)
            {
                logger.Debug("");
                // Besides the chain, this call sets signerCert, which the EKU check below uses.
                repaths = BuildResponderChain(ocspResp, verificationTime, logger, out signerCert);
            }
            if ((checkings & CheckFlags.ExtendedKeyUsage) == CheckFlags.ExtendedKeyUsage)
                CheckEKU(signerCert);

            if ((checkings & CheckFlags.ResponseTime) == CheckFlags.ResponseTime) { 
                // The response's ProducedAt time is what CheckResponseTimes compares against its
                // tolerance.
                System.DateTime testDate = ocspResp.ProducedAt;
                CheckResponseTimes(single, testDate, verificationTime, timeTolerenceInfo, logger);
            }

            // The nonce is compared only when a request is supplied.
            if (request != null) 
            {
                CheckReqResNonce(ocspResp, request);
            }

            return repaths;
        }

        /// <summary>
        /// Adds a reason to the message prefix for each known error status; any other
        /// non-successful status throws with the bare prefix.
        /// </summary>
        internal static bool CheckResponseStatus(OcspResp response)
        {
            string errMsg = "OCSP response status error: ";
            switch (response.Status)
            {
                case OcspRespStatus.Successful:
                    break;
                case OcspRespStatus.MalformedRequest:
                    errMsg += "Malformed request";
                    break;
                case OcspRespStatus.InternalError:
                    errMsg += "Internal error";
                    break;
                case OcspRespStatus.TryLater:
                    errMsg += "Lated try";
                    break;
                case OcspRespStatus.SigRequired:
                    errMsg += "Signature required";
                    break;
                case OcspRespStatus.Unauthorized:
                    errMsg += "Unauthorized request";
                    break;
                default:
                    break;
            }
            if (response.Status != OcspRespStatus.Successful)
            {
                throw new OCSPValidationException(errMsg);
            }
            return true;
        }

        /// <summary>
        /// Locates the signing certificate in the response and offers the response's other
        /// certificates as chain candidates. It then asks ChainTrustVerifier to trust the signer at
        /// signingDate. The method throws unless the result is Trusted, and it returns the chain
        /// that was built.
        /// </summary>
        internal static List<X509Certificate2> BuildResponderChain(
            BasicOcspResp         response,
            DateTime?        signingDate,
            NLog.Logger logger,
            out X509Certificate   signerCert)
        {
            signerCert = PdfHelpers.FindOcspSignerCertificate(response);
            X509Certificate2 ocspSigner = new X509Certificate2(signerCert.GetEncoded());
            List<X509Certificate2> resultSigners = new List<X509Certificate2>();
            X509Certificate[] allCerts = response.GetCerts();
            for (int i = 0; i< allCerts.Length; i++)
            {
                X509Certificate certificate = allCerts[i];
                // Self-issued certificates carried in the response are left out of the candidate
                // list.
                if (PdfHelpers.IsSelfIssued(certificate))
                    continue;
                resultSigners.Add(new X509Certificate2(certificate.GetEncoded()));
            }
            PDFSnSLib.TrustStatus status = ChainTrustVerifier.VerifyChainTrust(
                ocspSigner,
                resultSigners.ToArray(),
                signingDate,
                out List<X509Certificate2> chain,
                out X509ChainStatus[] chainStatus);
            if (status != PDFSnSLib.TrustStatus.Trusted)
                throw new OCSPValidationException("OCSP signer certificate is not trusted");
            string path = null;
            for (int i =0; i < chain.Count; i++)
            {
                // The simple names are joined with "->", so a chain of three gives "A->B->C".
                // Appending to the initial null string starts from an empty string.
                path += chain[i].GetNameInfo(X509NameType.SimpleName, false);
                if (i + 1 < chain.Count)
                    path += "->";
            }
            logger.Info("Responders authority is trusted, authefication path: " + path);
            return chain;
        }

        /// <summary>
        /// Passes as soon as one EKU equals id-kp-OCSPSigning. It throws when the extension is
        /// absent or when no listed purpose matches.
        /// </summary>
        private static bool CheckEKU(X509Certificate signerCert)
        {
            var ekus = signerCert.GetExtendedKeyUsage();
            if (ekus == null)
                throw new OCSPValidationException("Responder certificate doesn't have an ExtendedKeyUsage extension");
            foreach (Org.BouncyCastle.Asn1.DerObjectIdentifier eku in ekus)
            {
                if (eku.Id == KeyPurposeID.id_kp_OCSPSigning.Id)
                    return true;
            }
            throw new OCSPValidationException("Responder certificate doesn't have OCSP signing EKU");
        }

        /// <summary>
        /// Compares the issuer distinguished names of both certificates with Equivalent and throws
        /// OcspException, not OCSPValidationException, when they differ.
        /// </summary>
        private static bool CheckCertChain(
            X509Certificate signer,
            X509Certificate end)
        {
            //checked whether the chain is OK. Based on the principal's name
            var issuerFromOcspResp = end.IssuerDN;
            var issuerFromSigningCert = signer.IssuerDN;
            
            if (!issuerFromOcspResp.Equivalent(issuerFromSigningCert))
            {
                throw new OcspException("Issuers, from the OCSP response and the signing certificate, do not match");
            }
            return true;
        }

        /// <summary>
        /// The outer loop goes over requests in order, so the earliest request that has a match
        /// wins. For example, requests [A, B] with responses [B, A] return the response for A.
        /// </summary>
        internal static SingleResp FindMatchingSingleResp(
            SingleResp[]   responses,
            OcspReq        request)
        {
            Req[] requests = request.GetRequestList();
            for(int i =0; i < requests.Length; i++)
            {
                Req single = requests[i];
                CertificateID reqId = single.GetCertID();
                for (int j = 0; j < responses.Length; j++)
                {
                    SingleResp response = responses[j];
                    if (reqId.Equals(response.GetCertID()))
                        return response;
                }
            }
            throw new OCSPValidationException("OCSP Response doesn't have description to certificate");
        }

        /// <summary>
        /// All tolerances are in seconds around the reference time. ProducedAt and ThisUpdate may
        /// not be later than the reference time plus their tolerances. A NextUpdate that is present
        /// must be later than the reference time minus its tolerance.
        /// </summary>
        internal static bool CheckResponseTimes(SingleResp response, DateTime producedAt, DateTime? verificationTime, OCSPRespTolerenceInfo timeTolerance, NLog.Logger logger)
        {
            // With no verification time the check uses the local clock.
            DateTime now = verificationTime != null ? verificationTime.Value : DateTime.Now;
            logger.Info("Checking OCSP response time, time to check: " + producedAt.ToLocalTime().ToString("dd.MM.yyyy hh:mm:ss"));
            logger.Info("produce at + tolerance: " + timeTolerance.ProducedAt);
            logger.Info("produce at + tolerance: " + now.AddSeconds(timeTolerance.ProducedAt).ToString("dd.MM.yyyy hh:mm:ss"));
            if (producedAt.ToLocalTime() > now.AddSeconds(timeTolerance.ProducedAt))
                throw new OCSPValidationException("Too late OCSP response");
            
            logger.Info("This update + tolerance: " + response.ThisUpdate.ToLocalTime().ToString("dd.MM.yyyy hh:mm:ss"));
            logger.Info("This update + tolerance: " + timeTolerance.ThisUpdate);
            if (response.ThisUpdate.ToLocalTime() > now.AddSeconds(timeTolerance.ThisUpdate))
                throw new OCSPValidationException("Response timestamp is too late" + "");
            DateTime? nextUpdate = response.NextUpdate;
            if(nextUpdate != null)
            {
                logger.Info("Next update + tolerance: " + response.NextUpdate.Value.ToLocalTime().ToString("dd.MM.yyyy hh:mm:ss"));
                logger.Info("Next update + tolerance: " + timeTolerance.NextUpdate);
                // With a NextUpdate tolerance of 300 and a reference time of 12:00:00, a
                // NextUpdate of 11:56 passes and 11:55 fails, because equality is rejected.
                if (nextUpdate.Value.ToLocalTime() <= now.AddSeconds(-timeTolerance.NextUpdate))
                {
                    throw new OCSPValidationException("Response timestamp could not be validated" + "");
                }
            }
            return true;
        }

        /// <summary>
        /// Passes when the request has no extensions or no nonce; otherwise the request's nonce
        /// extension must equal the response's.
        /// </summary>
        private static bool CheckReqResNonce(BasicOcspResp response, OcspReq request)
        {
            var requestExtensions = request.RequestExtensions;
            if (requestExtensions == null)
                return true;
            var nonceExt = request.RequestExtensions.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if (nonceExt == null)
                return true;
            var responseNonce = response.ResponseExtensions.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if(nonceExt.Equals(responseNonce))
                return true;
            throw new OCSPValidationException("Res and Req");
        }

    }
}
