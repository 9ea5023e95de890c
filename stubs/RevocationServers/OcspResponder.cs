// Stands in for an OCSP responder (RFC 6960 over HTTP POST): it answers each certificate of the
// request from the test CA's revoked list, signed with a responder certificate that the CA issues
// to it, and echoes the request's nonce.
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;

namespace RevocationServers
{
    public sealed class OcspResponder : HttpStandIn
    {
        private readonly TestAuthority authority;
        private readonly AsymmetricKeyParameter key;

        /// <summary>The responder's certificate (OCSP signing, id-pkix-ocsp-nocheck), issued by the test CA.</summary>
        public X509Certificate Certificate { get; }

        public OcspResponder(TestAuthority authority, int port = 0) : base(port)
        {
            this.authority = authority;
            Certificate = authority.IssueServerCertificate("CN=Stand-in OCSP Responder", KeyPurposeID.id_kp_OCSPSigning, out key);
        }

        /// <summary>
        /// Only a POST is answered in this stub; RFC 6960 also lets a client send the request by
        /// GET, base64 encoded in the URL, which gets 415 here.
        /// </summary>
        protected override int Answer(string method, string contentType, byte[] body, out string replyType, out byte[] reply)
        {
            replyType = null;
            reply = null;
            // RFC 6960 appendix A.1: a POST carries application/ocsp-request
            if (method != "POST" || contentType != "application/ocsp-request")
                return 415;

            replyType = "application/ocsp-response";
            OcspReq request;
            try
            {
                request = new OcspReq(body);
            }
            catch (Exception)
            {
                reply = new OCSPRespGenerator().Generate(OCSPRespGenerator.MalformedRequest, null).GetEncoded();
                return 200;
            }

            BasicOcspRespGenerator generator = new BasicOcspRespGenerator(new RespID(Certificate.SubjectDN));
            DateTime now = DateTime.UtcNow;
            foreach (Req single in request.GetRequestList())
            {
                CertificateID id = single.GetCertID();
                CertificateStatus status;
                // Every revoked serial is reported with the authority's one RevokedAt time and the
                // reason key compromise.
                if (!id.MatchesIssuer(authority.Certificate))
                    status = new UnknownStatus();
                else
                    lock (authority.Revoked)
                        status = authority.Revoked.Contains(id.SerialNumber) ? new RevokedStatus(authority.RevokedAt, CrlReason.KeyCompromise) : CertificateStatus.Good;
                generator.AddResponse(id, status, now.AddMinutes(-1), now.AddDays(1), null);
            }

            X509Extension nonce = request.RequestExtensions?.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if (nonce != null)
                generator.SetResponseExtensions(new X509Extensions(new Dictionary<DerObjectIdentifier, X509Extension> { { OcspObjectIdentifiers.PkixOcspNonce, nonce } }));

            BasicOcspResp basic = generator.Generate("SHA256WITHRSA", key, new[] { Certificate }, now);
            reply = new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
            return 200;
        }
    }
}
