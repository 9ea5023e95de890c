// Stands in for the certificate authority behind the stand-in TSA, OCSP responder, CRL source and
// ARP server: the caller's CA certificate and key and its list of revoked serial numbers, from
// which every answer is computed.
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace RevocationServers
{
    /// <summary>A CA with its revoked serials (revoked at <see cref="RevokedAt"/>, for key compromise).</summary>
    public sealed class TestAuthority
    {
        private static readonly SecureRandom Random = new SecureRandom();
        private int crlNumber;

        public X509Certificate Certificate { get; }
        public AsymmetricKeyParameter Key { get; }
        public ISet<BigInteger> Revoked { get; }
        public DateTime RevokedAt { get; } = DateTime.UtcNow.AddMinutes(-10);

        public TestAuthority(X509Certificate certificate, AsymmetricKeyParameter key, IEnumerable<BigInteger> revoked = null)
        {
            Certificate = certificate;
            Key = key;
            Revoked = new HashSet<BigInteger>(revoked ?? new BigInteger[0]);
        }

        /// <summary>Whether the CA issued the certificate: its issuer name and signature are the CA's.</summary>
        public bool Issued(X509Certificate certificate)
        {
            if (!certificate.IssuerDN.Equivalent(Certificate.SubjectDN))
                return false;
            try
            {
                certificate.Verify(Certificate.GetPublicKey());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The CA's current CRL, listing every revoked serial.</summary>
        public X509Crl Crl()
        {
            X509V2CrlGenerator generator = new X509V2CrlGenerator();
            generator.SetIssuerDN(Certificate.SubjectDN);
            generator.SetThisUpdate(DateTime.UtcNow.AddMinutes(-1));
            generator.SetNextUpdate(DateTime.UtcNow.AddDays(1));
            lock (Revoked)
                foreach (BigInteger serial in Revoked)
                    generator.AddCrlEntry(serial, RevokedAt, CrlReason.KeyCompromise);
            generator.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf(++crlNumber)));
            generator.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, X509ExtensionUtilities.CreateAuthorityKeyIdentifier(Certificate));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", Key, Random));
        }

        /// <summary>A new key pair and a certificate for it, issued by the CA for one extended key usage.</summary>
        internal X509Certificate IssueServerCertificate(string subject, KeyPurposeID purpose, out AsymmetricKeyParameter privateKey)
        {
            RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(Random, 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            privateKey = pair.Private;

            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetIssuerDN(Certificate.SubjectDN);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(Certificate.NotAfter);
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            // RFC 3161 wants a TSA's key usage critical; an OCSP responder's stays non-critical, as is usual
            bool tsa = purpose.Equals(KeyPurposeID.id_kp_timeStamping);
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, tsa, new ExtendedKeyUsage(purpose));
            if (!tsa)
                generator.AddExtension(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspNocheck, false, Org.BouncyCastle.Asn1.DerNull.Instance);
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", Key, Random));
        }
    }
}
