/*
 * Exercises FileSnSManager's sign, sign-and-seal, decrypt and verify calls on a small ASCII byte
 * array. Each test instance makes its own temporary folder in the constructor, and Dispose deletes
 * it with everything written there. Policy builds the FileSnSPolicy that Sign and SignSeal take,
 * and VerifyPolicy builds the separate PDFSnSPolicy that Verify takes. Each round trip goes from
 * the data through Sign or SignSeal to a file on disk, then is read back, decrypted when sealed,
 * and verified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NLog;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class FileSnSManagerTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps the folders of separate test instances apart, since xUnit
        /// builds a new instance for each test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// ASCII gives one byte per character, so the tamper step can take the index of "plain" in
        /// the decoded string as a byte index.
        /// </summary>
        private readonly byte[] _data = Encoding.ASCII.GetBytes("a plain file to sign");

        public FileSnSManagerTests()
        {
            Directory.CreateDirectory(_folder);
            TestPki.Licensed();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>Signs with the test signer and seals for it as the one recipient.</summary>
        private static FileSnSPolicy Policy()
        {
            FileSnSPolicy policy = new FileSnSPolicy { Logger = LogManager.GetLogger("test"), Signing = new SigningInfo() };
            policy.Signing.Signer = new WindowsSigner(TestPki.SignerName);
            policy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField { SigningAlgorithm = SignatureAlgorithms.SHA256withRSAEncryption } };
            // The only recipient is built from the signer's own certificate, so the sealed output
            // is addressed to the same test identity that signs it.
            policy.Sealing = new SealingInfo { Sealer = new CertificateBasedSealer(EncryptionAlgorithm.AES_256, new[] { new Recipient(new WindowsSigner(TestPki.SignerName).SignerCert) }) };
            return policy;
        }

        /// <summary>The policy that the program gives Verify for a signed file.</summary>
        private static PDFSnSPolicy VerifyPolicy()
        {
            return new PDFSnSPolicy { Logger = LogManager.GetLogger("test"), VerificationID = "YOUR_VERIFICATION_ID", Signing = new SigningInfo { Verification = new VerificationInfo() } };
        }

        [Fact]
        public void Sign_VerifiesValidUntilTheContentIsChanged()
        {
            string output = Path.Combine(_folder, "data.txt.sgn");
            FileSnSManager.Sign(_data, output, Policy());

            byte[] signed = File.ReadAllBytes(output);
            // Verify gets the raw signed file and hands back the signer and the signed revision,
            // which must equal the original input byte for byte.
            SignatureFieldProperties result = FileSnSManager.Verify(signed, VerifyPolicy());
            Assert.Equal(SignatureStatus.Valid, result.Status);
            Assert.Equal(TestPki.SignerName, result.Signer.Name);
            Assert.Equal(_data, result.Document.Revision);

            // Finding "plain" by a text search works only because the content sits readable inside
            // the signed file; XOR with 1 turns its 'p' (0x70) into 'q' (0x71), and Verify must
            // then throw instead of returning a status.
            signed[Encoding.ASCII.GetString(signed).IndexOf("plain", StringComparison.Ordinal)] ^= 1;
            Assert.ThrowsAny<CryptographicException>(() => FileSnSManager.Verify(signed, VerifyPolicy()));
        }

        [Fact]
        public void SignSeal_OpensWithTheRecipientsKeyToTheSignedFile()
        {
            string output = Path.Combine(_folder, "data.txt.sec");
            FileSnSManager.SignSeal(_data, output, Policy());

            byte[] sealedBytes = File.ReadAllBytes(output);
            // The sealed bytes must not show the plaintext, and Decrypt has to run first because
            // Verify's input is the signed file held inside the seal.
            Assert.DoesNotContain("a plain file", Encoding.ASCII.GetString(sealedBytes));
            SignatureFieldProperties result = FileSnSManager.Verify(FileSnSManager.Decrypt(sealedBytes), VerifyPolicy());
            Assert.Equal(SignatureStatus.Valid, result.Status);
            Assert.Equal(_data, result.Document.Revision);
        }

        [Fact]
        public void Sign_BySignerWhoseChainIsItsOwnCertificate_EmbedsThatCertificate()
        {
            const string self = "PDFSnS Self-signed Signer";
            // The certificate is issued by its own name and signed with its own private key, then
            // trusted, so the signer's chain has just one member.
            TestPki.Install(self, key =>
            {
                Org.BouncyCastle.X509.X509Certificate cert = TestPki.Issue("CN=" + self, key.Public, "CN=" + self, key.Private, false);
                TestPki.Trust(cert);
                return cert;
            });
            FileSnSPolicy policy = Policy();
            policy.Signing.Signer = new WindowsSigner(self);
            Assert.Single(policy.Signing.Signer.CertChain);

            string output = Path.Combine(_folder, "data.txt.sgn");
            FileSnSManager.Sign(_data, output, policy);
            Assert.Equal(self, FileSnSManager.Verify(File.ReadAllBytes(output), VerifyPolicy()).Signer.Name);

            // The same self-signed signer also signs a PDF through PDFSnSManager, and its name
            // must come back from that verification too.
            PDFSnSPolicy pdfPolicy = VerifyPolicy();
            pdfPolicy.ConformanceCheckInfo = new PDFSnSLib.Policy.PDFConformanceCheckInfo();
            pdfPolicy.Signing.Signer = policy.Signing.Signer;
            pdfPolicy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField() };
            string pdf = Path.Combine(_folder, "signed.pdf");
            PDFSnSManager.Sign(TestPki.MakePdf(_folder), pdf, pdfPolicy);
            Assert.Equal(self, PDFSnSManager.Verify(pdf, pdfPolicy).Single().Signer.Name);
        }

        [Fact]
        public void EmptyDataAndUnsignedFiles_AreRefused()
        {
            string output = Path.Combine(_folder, "empty.sgn");

            // Assert.Throws matches the exact type, so empty input must raise the base Exception
            // itself, and neither call may leave an output file.
            Assert.Throws<Exception>(() => FileSnSManager.Sign(new byte[0], output, Policy()));
            Assert.Throws<Exception>(() => FileSnSManager.SignSeal(new byte[0], output, Policy()));
            Assert.False(File.Exists(output));
            // Plain unsigned bytes are refused with this exact message.
            Assert.Equal("Cannot decode the specified file", Assert.Throws<CryptographicException>(() => FileSnSManager.Verify(_data, VerifyPolicy())).Message);
        }
    }
}
