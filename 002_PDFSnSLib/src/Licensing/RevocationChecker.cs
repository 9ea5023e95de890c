/*
 * Determines a certificate's revocation status only from the OCSP responses and CRLs carried in
 * the arguments. It tries each OCSP response and then each CRL until one validates, and returns a
 * RevocationDetail holding the status, the reason, per-certificate RevocationInfo entries and the
 * chain of whoever signed the data. For OCSP, a request is rebuilt from the issuer and serial
 * number so the response can be matched and validated. When responder checking is on, CheckChain
 * walks the responder's chain and calls CheckRevocation for each of its certificates, so the two
 * methods recurse into each other. Failed candidates are recorded as Unknown and the search moves
 * on.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using PDFSnSLib;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Ocsp;

namespace Licensing
{
    internal sealed partial class RevocationChecker : IRevocationChecker
    {
        /// <summary>
        /// Checks the revocation data embedded in the document: the OCSP responses first, then the CRLs.
        /// Returns null when the document carries neither.
        /// </summary>
        public RevocationDetail CheckRevocation(RevArgs arguments)
        {
            // Stays null only when neither list has entries; after a failed OCSP response or CRL
            // it holds that failure's Unknown detail, which is what the method returns if nothing
            // later succeeds.
            RevocationDetail revDetails = null;
            X509CertificateParser parser = new X509CertificateParser();
            // Both certificates are reparsed into BouncyCastle form because the OCSP request, the
            // CRL signature check and the revocation lookup all use BouncyCastle types.
            Org.BouncyCastle.X509.X509Certificate target = parser.ReadCertificate(arguments.TargetCert.RawData);
            Org.BouncyCastle.X509.X509Certificate issuer = parser.ReadCertificate(arguments.IssuerCert.RawData);
            // Key under which the target's own entry is filed in RevocationSummary.
            X500DN dn = new X500DN(arguments.TargetCert.SubjectName);
			arguments.Logger.Info("Checking embedded revocation data for: " + arguments.TargetCert.GetNameInfo(X509NameType.SimpleName, false));

			if (arguments.OCSPRevInfo.OcspResponses != null)
			{
				foreach (OcspResponse embedded in arguments.OCSPRevInfo.OcspResponses)
				{
					try
					{
						// A fresh detail per response, so CheckChain below fills its
						// RevocationSummary with the responder chain's entries before the target's
						// own entry is added.
						revDetails = new RevocationDetail();
						OcspResp response = new OcspResp(embedded);

						// Rebuild the request for the target so the response can be matched against it
						OcspReqGenerator generator = new OcspReqGenerator();
						generator.AddRequest(new CertificateID(CertificateID.HashSha1, issuer, target.SerialNumber));
						OcspReq request = generator.Generate();
						// Only OCSPValidationException is caught below; any other exception from
						// validation or from the casts that follow leaves CheckRevocation
						// altogether.
						List<X509Certificate2> responderChain = OcspValidator.ValidateResponse(response, OcspValidator.CheckFlags.ALL, request, target,
							arguments.VerificationTime, arguments.Logger, arguments.OCSPRevInfo.OCSPRespTolerenceInfo);

						BasicOcspResp basic = (BasicOcspResp)response.GetResponseObject();
						Org.BouncyCastle.X509.X509Certificate responder = PdfHelpers.FindOcspSignerCertificate(basic);
						// A responder that is the target itself is not checked again (it would recurse on the same certificate)
						if (!target.Equals(responder) && arguments.OCSPRevInfo.CheckResponderRevocation
							&& !CheckChain(arguments, responderChain, revDetails.RevocationSummary))
						{
							// A failing responder chain ends the whole check at once; later
							// embedded responses and CRLs are not tried.
							return PdfHelpers.CreateRevocationDetail("Failed to validate Responder", target);
						}

						// BouncyCastle reports a good status as null, so null maps to Good; a
						// status of any other type leaves RevStatus at its default.
						object status = OcspValidator.FindMatchingSingleResp(basic.Responses, request).GetCertStatus();
						if (status == null)
						{
							revDetails.RevStatus = RevocationStatus.Good;
						}
						else if (status is RevokedStatus)
						{
							revDetails.RevStatus = RevocationStatus.Revoked;
							// The numeric reason code is cast directly onto RevocationReason with
							// no range check.
							if (((RevokedStatus)status).HasRevocationReason)
								revDetails.RevocationReason = (RevocationReason)((RevokedStatus)status).RevocationReason;
						}
						else if (status is UnknownStatus)
						{
							revDetails.RevStatus = RevocationStatus.Unknown;
						}

						RevocationInfo revInfo = new RevocationInfo();
						revInfo.RevocationObject = new RevocationInfo.RevocationDS(response.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse);
						revInfo.SourceAddress = "Embedded";
						revInfo.RevocationProvider = responder.SubjectDN.ToString();
						revInfo.RevStatus = revDetails.RevStatus;
						revInfo.RevocationReason = revDetails.RevocationReason;
						revDetails.RevocationSummary.Add(dn, revInfo);
						// Records the responder's validated chain under the responder's subject,
						// which is converted back to a .NET certificate to get its name.
						revDetails.CertChainSummary.Add(new X500DN(new X509Certificate2(responder.GetEncoded()).SubjectName), responderChain.ToArray());
						// The first response that validates decides the result.
						return revDetails;
					}
					catch (OCSPValidationException ex)
					{
						// Stands for this response unless a later response or CRL succeeds
						revDetails = new RevocationDetail();
						revDetails.RevStatus = RevocationStatus.Unknown;
						revDetails.ErrorMessage = ex.Message;
						arguments.Logger.Debug(ex.Message);
					}
				}
			}

			if (arguments.CRLRevInfo.Crls != null)
			{
				foreach (Org.BouncyCastle.Asn1.X509.CertificateList certList in arguments.CRLRevInfo.Crls)
				{
					try
					{
						X509Crl crl = new X509Crl(certList);
						// A CRL of another issuer is skipped before it is validated or searched
						try
						{
							// Verify throws when the signature does not match the issuer's key;
							// wrapping that as CRLValidationException lets the catch below record
							// it and move on to the next CRL.
							crl.Verify(issuer.GetPublicKey());
						}
						catch (Org.BouncyCastle.Security.GeneralSecurityException ex)
						{
							throw new CRLValidationException("No matching CRL found for this certificate.", ex);
						}
						// The CRL signer's chain is resolved and checked at the verification time;
						// its first element keys CertChainSummary below.
						List<X509Certificate2> crlChain = CrlValidator.ResolveCrlCertificates(CrlValidator.CrlCheckOptions.ALL, crl, arguments.VerificationTime, arguments.Logger);

						revDetails = new RevocationDetail();
						if (crl.IsRevoked(target))
						{
							revDetails.RevStatus = RevocationStatus.Revoked;
							X509CrlEntry entry = crl.GetRevokedCertificate(target.SerialNumber);
							// A revoked certificate with no entry, or with no reason-code
							// extension, leaves RevocationReason at its default.
							Asn1OctetString reason = entry != null ? entry.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.ReasonCode) : null;
							if (reason != null)
							{
								// The extension value is unwrapped from its octet string into a
								// DER enumerated, and its exact integer is cast onto
								// RevocationReason.
								revDetails.RevocationReason = (RevocationReason)((DerEnumerated)Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(reason)).IntValueExact;
								arguments.Logger.Info("Revocation reason: " + revDetails.RevocationReason);
							}
						}
						else
						{
							revDetails.RevStatus = RevocationStatus.Good;
						}

						RevocationInfo revInfo = new RevocationInfo();
						revInfo.RevocationObject = new RevocationInfo.RevocationDS(certList.GetEncoded(), RevocationInfo.RevocationDS.RevocationDSType.CRL);
						revInfo.SourceAddress = "Embedded";
						revInfo.RevocationProvider = crl.IssuerDN.ToString();
						revInfo.RevStatus = revDetails.RevStatus;
						revInfo.RevocationReason = revDetails.RevocationReason;
						revDetails.RevocationSummary.Add(dn, revInfo);
						revDetails.CertChainSummary.Add(new X500DN(crlChain[0].SubjectName), crlChain.ToArray());
						return revDetails;
					}
					catch (CRLValidationException ex)
					{
						// As in the OCSP case, this Unknown detail replaces any earlier one and is
						// returned only if no later CRL succeeds.
						revDetails = new RevocationDetail();
						revDetails.RevStatus = RevocationStatus.Unknown;
						revDetails.ErrorMessage = ex.Message;
						arguments.Logger.Debug(ex.Message);
					}
				}
			}

			// Null if both lists were null or empty, otherwise the detail of the last failure.
			return revDetails;
        }

        /// <summary>
        /// Each certificate's issuer is taken to be the next element, so the chain must run from
        /// the responder toward the root, and the last element serves as its own issuer. For
        /// [responder, intermediate, root], the responder is checked with the intermediate as
        /// issuer and the intermediate with the root, while the root is skipped when it is a
        /// self-issued CA. Returns false at the first certificate whose status is not Good, keeping
        /// whatever was already added to revocationSummary.
        /// </summary>
        bool CheckChain(PDFSnSLib.RevArgs arguments, List<X509Certificate2> chain, MultiMap<X500DN, RevocationInfo> revocationSummary)
        {
            X509CertificateParser parser = new X509CertificateParser();
			for (int x = 0; x < chain.Count; x++)
			{
				X500DN dn = new X500DN(chain[x].SubjectName);
				Org.BouncyCastle.X509.X509Certificate cert = parser.ReadCertificate(chain[x].RawData);

				// Check to see if we should query revocation information
				Org.BouncyCastle.Asn1.Asn1OctetString noCheck = cert.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck);
				// A certificate carrying the ocspNoCheck extension is recorded as Good, with no
				// source or provider, and is not queried.
				if (noCheck != null)
				{
					arguments.Logger.Info(chain[x].GetNameInfo(X509NameType.SimpleName, false) + "Found the ocspNoCheck extension for the certificate: ");
					RevocationInfo revInfo = new RevocationInfo();
					revInfo.SourceAddress = "";
					revInfo.RevocationProvider = "";
					revInfo.RevStatus = RevocationStatus.Good;
					revocationSummary.Add(dn, revInfo);
					continue;
				}

				// Check to see if this is a trusted CA certificate in the chain.
				if (PdfHelpers.IsCertificateAuthority(cert) && PdfHelpers.IsSelfIssued(cert))
				{
					arguments.Logger.Info(chain[x].GetNameInfo(X509NameType.SimpleName, false) + "Found trusted certificate: ");
					RevocationInfo revInfo = new RevocationInfo();
					revInfo.SourceAddress = "";
					revInfo.RevocationProvider = "";
					revInfo.RevStatus = RevocationStatus.Good;
					revocationSummary.Add(dn, revInfo);
					continue;
				}

				//Buffer the rev arguments.
				RevArgs revArgs = new PDFSnSLib.RevArgs();
				// A copy of the caller's settings with only the target and issuer changed, so the
				// nested check reads the same embedded OCSP responses and CRLs.
				revArgs.ConnectionInfo = arguments.ConnectionInfo;
				revArgs.OCSPRevInfo = arguments.OCSPRevInfo;
				revArgs.VerificationTime = arguments.VerificationTime;
				revArgs.Logger = arguments.Logger;
				revArgs.CRLRevInfo = arguments.CRLRevInfo;
				revArgs.TargetCert = chain[x];
				revArgs.IssuerCert = x + 1 < chain.Count ? chain[x + 1] : chain[x];

				// Recursion: CheckRevocation may call CheckChain again for this certificate's own
				// responder.
				RevocationDetail revDetails = CheckRevocation(revArgs);

				if (revDetails.RevStatus != RevocationStatus.Good)
				{
					return false;
				}

				// Every list from the nested summary, including entries about that nested check's
				// responder chain, is filed under this chain certificate's name instead of its
				// original key.
				foreach (KeyValuePair<X500DN, IList<RevocationInfo>> rev in revDetails.RevocationSummary)
				{
					revocationSummary.Add(dn, rev.Value);
				}
			}

			return true;
        }
	}
}
