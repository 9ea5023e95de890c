/*
 * Tests signing and verification against local timestamp, OCSP, CRL and ARP servers run by a test
 * CA. RevocationPki is an xUnit class fixture: one instance is built for all RevocationTests,
 * starting the servers, trusting the CA and installing four signers whose extensions point at
 * them. Each test builds a policy with Policy, signs a fresh PDF through Sign, then verifies the
 * output, often under a second policy that chooses the revocation provider or server. It then
 * checks the status, where the revocation detail came from, or which clock dated the signature.
 * The fixture's Dispose stops every server, while each test's Dispose deletes only that test's
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using NLog;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using PDFSnSLib;
using PDFSnSLib.Policy;
using RevocationServers;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// A test CA with the stand-in TSA, OCSP responder, CRL source and ARP server on 127.0.0.1, a
    /// listener that never answers, and signers in the current user's My store whose AIA/CDP
    /// extensions point at them: one good, one revoked, one whose servers don't answer, and one that
    /// also names the TSA in its Adobe timestamp extension.
    /// </summary>
    public sealed class RevocationPki : IDisposable
    {
        public const string Good = "PDFSnS Revocation Good", Revoked = "PDFSnS Revocation Revoked", Unanswered = "PDFSnS Revocation Unanswered", Stamped = "PDFSnS Revocation Stamped";

        public readonly TestAuthority Authority;
        public readonly TimestampServer Tsa;
        public readonly OcspResponder Ocsp;
        public readonly CrlServer Crl;
        public readonly ArpServer Arp;
        /// <summary>
        /// Port 0 lets the operating system pick a free port, which SilentUrl reads back from
        /// LocalEndpoint once Start has run in the constructor.
        /// </summary>
        public readonly TcpListener Silent = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>Serves ARP over TLS with a certificate that no one trusts.</summary>
        public readonly ArpServer UntrustedArp;
        public string SilentUrl => "http://127.0.0.1:" + ((IPEndPoint)Silent.LocalEndpoint).Port + "/";

        public RevocationPki()
        {
            AsymmetricCipherKeyPair caKey = TestPki.NewKey();
            // The CA certificate is self-issued: subject and issuer are the same name and it is
            // signed with its own private key.
            Authority = new TestAuthority(TestPki.Issue("CN=PDFSnS Revocation CA", caKey.Public, "CN=PDFSnS Revocation CA", caKey.Private, true), caKey.Private);
            Tsa = (TimestampServer)new TimestampServer(Authority).Start();
            Ocsp = (OcspResponder)new OcspResponder(Authority).Start();
            Crl = (CrlServer)new CrlServer(Authority).Start();
            Arp = new ArpServer(Authority).Start();
            Silent.Start();
            // This TLS certificate is self-issued and never passed to Trust, unlike the CA, so
            // clients of UntrustedArp cannot build a chain for it.
            AsymmetricCipherKeyPair tlsKey = TestPki.NewKey();
            Pkcs12Store pfx = new Pkcs12StoreBuilder().Build();
            pfx.SetKeyEntry("tls", new AsymmetricKeyEntry(tlsKey.Private), new[] { new X509CertificateEntry(TestPki.Issue("CN=127.0.0.1", tlsKey.Public, "CN=127.0.0.1", tlsKey.Private, false)) });
            MemoryStream pfxBytes = new MemoryStream();
            // The PKCS#12 round trip yields an X509Certificate2 that carries the private key; the
            // password given to Save and to the constructor must match.
            pfx.Save(pfxBytes, "test".ToCharArray(), TestPki.Random);
            UntrustedArp = new ArpServer(Authority, 0, new X509Certificate2(pfxBytes.ToArray(), "test")).Start();

            TestPki.Remove(StoreName.My, "PDFSnS Revocation");
            // Trusting the CA before the signers are installed lets their chains end at a trusted
            // root.
            TestPki.Trust(Authority.Certificate);
            Install(Good, Ocsp.Url, Crl.Url, false);
            Install(Revoked, Ocsp.Url, Crl.Url, true);
            // Both revocation addresses of this signer point at the silent listener, so its
            // lookups only succeed when a policy names other responders.
            Install(Unanswered, SilentUrl, SilentUrl, false);
            // Only this signer gets a TSA address, which ends up in its Adobe timestamp extension.
            Install(Stamped, Ocsp.Url, Crl.Url, false, Tsa.Url);
            // Like a CA in use, it has revoked many others: its CRL is some 40 KB
            for (int i = 0; i < 1000; i++)
                Authority.Revoked.Add(new BigInteger(64, TestPki.Random));
        }

        /// <summary>
        /// Each signer is issued under the CA's subject name and key; a revoked signer's serial
        /// joins Authority.Revoked inside the callback, before any OCSP or CRL request can be made.
        /// </summary>
        private void Install(string name, string ocspUrl, string crlUrl, bool revoked, string tsaUrl = null)
        {
            TestPki.Install(name, key =>
            {
                Org.BouncyCastle.X509.X509Certificate cert = TestPki.Issue("CN=" + name, key.Public, Authority.Certificate.SubjectDN.ToString(), Authority.Key, false, ocspUrl, crlUrl, tsaUrl);
                if (revoked)
                    Authority.Revoked.Add(cert.SerialNumber);
                return cert;
            });
        }

        public void Dispose()
        {
            Tsa.Dispose();
            Ocsp.Dispose();
            Crl.Dispose();
            Arp.Dispose();
            Silent.Stop();
            UntrustedArp.Dispose();
        }
    }

    /// <summary>
    /// The constructor runs once per test, so every test gets its own folder while sharing the
    /// fixture's servers and signers.
    /// </summary>
    public class RevocationTests : IClassFixture<RevocationPki>, IDisposable
    {
        private readonly RevocationPki _pki;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-" + Guid.NewGuid().ToString("N"));

        public RevocationTests(RevocationPki pki)
        {
            _pki = pki;
            Directory.CreateDirectory(_folder);
            TestPki.Licensed();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// With arpPort left at 0 the fixture's ARP server is used; for example, Verify(Good, ARP,
        /// silentPort) points the ARP client at the silent listener instead.
        /// </summary>
        private PDFSnSPolicy Policy(string signer, RevocationProvider provider = RevocationProvider.PSS, int arpPort = 0, bool arpSsl = false)
        {
            PDFSnSPolicy policy = new PDFSnSPolicy();
            policy.Logger = LogManager.GetLogger("test");
            policy.VerificationID = "YOUR_VERIFICATION_ID";
            policy.ConformanceCheckInfo = new PDFConformanceCheckInfo();
            // The short timeout keeps the tests that talk to the silent listener from waiting
            // long.
            policy.Connection = new ConnectionInfo { Timeout = 2 };
            policy.Signing = new SigningInfo();
            policy.Signing.Signer = new WindowsSigner(signer);
            policy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField() };
            // Revocation checking is switched on, which is what lets Revoked and Unknown appear as
            // statuses.
            policy.Signing.Verification = new VerificationInfo(provider, SignatureVerificationTime.CurrentTime) { ToCheckRevocation = true };
            OCSPRevInfo ocsp = new OCSPRevInfo { nonce = true, OCSPSignerInfo = new OCSPSignerInfo() };
            ocsp.OCSPRespTolerenceInfo = new OCSPRespTolerenceInfo { ProducedAt = 60, ThisUpdate = 60 };
            policy.Signing.PSSRevProviderInfo = new PSSRevProviderInfo(new CRLRevInfo(), ocsp);
            // The policy names exactly one ARP server, so the ARP tests succeed or fail on that
            // single host and port.
            policy.Signing.ARPServers = new List<ARPServerInfo> { new ARPServerInfo("127.0.0.1", arpPort == 0 ? _pki.Arp.Port : arpPort, arpSsl) };
            return policy;
        }

        private string Sign(PDFSnSPolicy policy)
        {
            // A GUID name keeps the outputs of different tests from colliding in the folder.
            string output = Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".pdf");
            PDFSnSManager.Sign(TestPki.MakePdf(_folder), output, policy);
            return output;
        }

        private SignatureFieldProperties Verify(string signer, RevocationProvider provider, int arpPort = 0, bool arpSsl = false)
        {
            // Signing always uses the default PSS policy; only the verifying policy varies. Single
            // holds because the policy adds exactly one FilledSignatureField.
            return PDFSnSManager.Verify(Sign(Policy(signer)), Policy(signer, provider, arpPort, arpSsl)).Single();
        }

        private static TimestampingAuthorityInfo Authority(string url)
        {
            return new TimestampingAuthorityInfo(url) { AskForTSACert = true, AddNonce = true };
        }

        [Fact]
        public void Sign_WithTimestamp_TokenVerifiesAgainstTheTsaCertificate()
        {
            PDFSnSPolicy policy = Policy(RevocationPki.Good);
            policy.Signing.LongTerm = new LongTermSigningInfo(true, new List<TimestampingAuthorityInfo> { Authority(_pki.Tsa.Url) }) { AbortSigningOnTSAFailure = true };
            string output = Sign(policy);

            iTextSharp.text.pdf.AcroFields fields = new iTextSharp.text.pdf.PdfReader(output).AcroFields;
            iTextSharp.text.pdf.PdfPkcs7 signature = fields.VerifySignature(fields.GetSignatureNames()[0]);
            // Validate throws if the token was not signed by the TSA's certificate, failing the
            // test; the imprint check ties the token to this signature.
            signature.TimeStampToken.Validate(_pki.Tsa.Certificate);
            Assert.True(signature.VerifyTimestampImprint());
            Assert.Equal(SignatureClock.TSAClock, PDFSnSManager.Verify(output, policy).Single().DateTime.DateTimeFrom);
        }

        [Fact]
        public void Sign_WithRevocationData_EmbedsTheResponderAnswer()
        {
            PDFSnSPolicy policy = Policy(RevocationPki.Good);
            // Revocation data is fetched at signing time, so verifying under a plain policy
            // reports the embedded source rather than a live lookup.
            policy.Signing.LongTerm = new LongTermSigningInfo { EmbedSignerRevInfo = true };
            string output = Sign(policy);

            SignatureFieldProperties verified = PDFSnSManager.Verify(output, Policy(RevocationPki.Good)).Single();
            Assert.Equal(RevocationDetailSource.Embedded, verified.Signer.RevocationDetailFrom);
            Assert.Equal(SignatureStatus.Valid, verified.Status);
        }

        [Fact]
        public void Sign_WithACertificateNamingItsTsa_IsStampedAndCarriesItsOcspAnswer()
        {
            // The signing policy has no LongTerm settings, so the TSA clock can only come from the
            // timestamp address in the certificate's own extension.
            SignatureFieldProperties verified = Verify(RevocationPki.Stamped, RevocationProvider.PSS);
            Assert.Equal(SignatureClock.TSAClock, verified.DateTime.DateTimeFrom);
            Assert.Equal(RevocationDetailSource.Embedded, verified.Signer.RevocationDetailFrom);
            Assert.Equal(SignatureStatus.Valid, verified.Status);
        }

        [Fact]
        public void Verify_ThroughOcsp_GoodIsValidAndRevokedIsRevoked()
        {
            Assert.Equal(SignatureStatus.Valid, Verify(RevocationPki.Good, RevocationProvider.PSS).Status);
            SignatureFieldProperties revoked = Verify(RevocationPki.Revoked, RevocationProvider.PSS);
            Assert.Equal(SignatureStatus.Revoked, revoked.Status);
            // Only the entry whose status is Revoked is checked; other entries in
            // RevocationDetails are not inspected.
            Assert.Equal(RevocationReason.keyCompromise, revoked.Signer.RevocationDetails.Values.First(d => d.RevStatus == RevocationStatus.Revoked).RevocationReason);
        }

        [Fact]
        public void Verify_ThroughConfiguredResponders_TheFirstAnswerStandsAndEmptyAddressesAreSkipped()
        {
            PDFSnSPolicy policy = Policy(RevocationPki.Unanswered);
            // Traced: the empty address is skipped, the real responder answers Good, so the status
            // is Valid even though the certificate's own addresses point at the silent listener,
            // which is never needed.
            policy.Signing.PSSRevProviderInfo.OCSPRevInfo.HWAddresses = new List<string> { "", _pki.Ocsp.Url, _pki.SilentUrl };
            Assert.Equal(SignatureStatus.Valid, PDFSnSManager.Verify(Sign(Policy(RevocationPki.Unanswered)), policy).Single().Status);

            policy = Policy(RevocationPki.Good);
            // With no usable configured address the Good signer still verifies as Valid.
            policy.Signing.PSSRevProviderInfo.OCSPRevInfo.HWAddresses = new List<string> { "" };
            Assert.Equal(SignatureStatus.Valid, PDFSnSManager.Verify(Sign(Policy(RevocationPki.Good)), policy).Single().Status);
        }

        [Fact]
        public void Verify_ThroughArp_GoodIsValidAndRevokedIsRevoked()
        {
            SignatureFieldProperties good = Verify(RevocationPki.Good, RevocationProvider.ARP);
            Assert.Equal(SignatureStatus.Valid, good.Status);
            // The source proves the answer came from the ARP server and not from embedded data.
            Assert.Equal(RevocationDetailSource.ARP, good.Signer.RevocationDetailFrom);
            Assert.Equal(SignatureStatus.Revoked, Verify(RevocationPki.Revoked, RevocationProvider.ARP).Status);
        }

        [Fact]
        public void ServersThatDontAnswer_LeaveTheStatusUnknownAndTheSignatureUnstamped()
        {
            // The silent listener's port is reused as an ARP port, so the ARP client connects but
            // gets no reply.
            int silentPort = ((IPEndPoint)_pki.Silent.LocalEndpoint).Port;
            Assert.Equal(SignatureStatus.Unknown, Verify(RevocationPki.Unanswered, RevocationProvider.PSS).Status);
            Assert.Equal(SignatureStatus.Unknown, Verify(RevocationPki.Good, RevocationProvider.ARP, silentPort).Status);
            // With SSL on, the ARP client meets the untrusted certificate, and the result is
            // Unknown as with a silent server.
            Assert.Equal(SignatureStatus.Unknown, Verify(RevocationPki.Good, RevocationProvider.ARP, _pki.UntrustedArp.Port, true).Status);

            PDFSnSPolicy policy = Policy(RevocationPki.Good);
            policy.Signing.LongTerm = new LongTermSigningInfo(true, new List<TimestampingAuthorityInfo> { Authority(_pki.SilentUrl) });
            // Without AbortSigningOnTSAFailure, signing goes on when the TSA is silent and the
            // signature is dated by the signer's clock.
            Assert.Equal(SignatureClock.SignerClock, PDFSnSManager.Verify(Sign(policy), policy).Single().DateTime.DateTimeFrom);
            policy.Signing.LongTerm.AbortSigningOnTSAFailure = true;
            // Setting the flag on the same policy turns the same silent TSA into a failed signing.
            Assert.Throws<TSPValidationException>(() => Sign(policy));
        }
    }
}
