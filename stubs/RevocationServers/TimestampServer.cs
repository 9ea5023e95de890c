// Stands in for an RFC 3161 timestamping authority (TSA) reached over HTTP: it stamps the hash
// that the request carries, with a TSA certificate that the test CA issues to it.
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace RevocationServers
{
    public sealed class TimestampServer : HttpStandIn
    {
        private readonly TimeStampResponseGenerator generator;
        private long serial;

        /// <summary>The TSA's certificate, issued by the test CA for time stamping only.</summary>
        public X509Certificate Certificate { get; }

        public TimestampServer(TestAuthority authority, int port = 0) : base(port)
        {
            AsymmetricKeyParameter key;
            Certificate = authority.IssueServerCertificate("CN=Stand-in TSA", KeyPurposeID.id_kp_timeStamping, out key);
            TimeStampTokenGenerator tokens = new TimeStampTokenGenerator(key, Certificate, TspAlgorithms.Sha256, "1.3.6.1.4.1.99999.1");
            tokens.SetCertificates(CollectionUtilities.CreateStore(new List<X509Certificate> { Certificate, authority.Certificate }));
            generator = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);
        }

        protected override int Answer(string method, string contentType, byte[] body, out string replyType, out byte[] reply)
        {
            replyType = null;
            reply = null;
            // RFC 3161 section 3.4: a request over HTTP is a POST of application/timestamp-query
            if (method != "POST" || contentType != "application/timestamp-query")
                return 415;

            TimeStampResponse response = generator.Generate(new TimeStampRequest(body), BigInteger.ValueOf(++serial), DateTime.UtcNow);
            replyType = "application/timestamp-reply";
            reply = response.GetEncoded();
            return 200;
        }
    }
}
