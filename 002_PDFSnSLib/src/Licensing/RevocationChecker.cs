using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using PDFSnSLib;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;

namespace Licensing
{
    internal sealed partial class RevocationChecker : IRevocationChecker
    {
        bool CheckChain(PDFSnSLib.RevArgs arguments, List<X509Certificate2> chain, MultiMap<X500DN, RevocationInfo> revocationSummary)
        {
            X509CertificateParser parser = new X509CertificateParser();
			for (int x = 0; x < chain.Count; x++)
			{
				X500DN dn = new X500DN(chain[x].SubjectName);
				Org.BouncyCastle.X509.X509Certificate cert = parser.ReadCertificate(chain[x].RawData);

				// Check to see if we should query revocation information
				Org.BouncyCastle.Asn1.Asn1OctetString noCheck = cert.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck);
				if (noCheck != null)
				{
					arguments.Logger.Info(chain[x].GetNameInfo(X509NameType.SimpleName, false) + "Found the ocspNoCheck extension for the certificate: ");
					RevocationInfo revInfo = new RevocationInfo();
					revInfo.SourceAddress = "";
					revInfo.RevocationProvider = "";
					revInfo.RevStatus = RevocationStatus.Good;
					revocationSummary.Add(dn, revInfo);
					return true;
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
				revArgs.ConnectionInfo = arguments.ConnectionInfo;
				revArgs.OCSPRevInfo = arguments.OCSPRevInfo;
				revArgs.VerificationTime = arguments.VerificationTime;
				revArgs.Logger = arguments.Logger;
				revArgs.CRLRevInfo = arguments.CRLRevInfo;
				revArgs.TargetCert = chain[x];
				revArgs.IssuerCert = x + 1 < chain.Count ? chain[x + 1] : chain[x];

				RevocationDetail revDetails = CheckRevocation(revArgs);

				if (revDetails.RevStatus == RevocationStatus.Bad)
				{
					return false;
				}

				foreach (KeyValuePair<X500DN, IList<RevocationInfo>> rev in revDetails.RevocationSummary)
				{
					revocationSummary.Add(dn, rev.Value);
				}
			}

			return true;
        }
	}
}
