/*
 * Exercises the library's calls for sealing, signing, blank fields, rotation, merging and document
 * inspection directly, with each test writing into its own temporary folder. Policy builds the
 * policy that each call takes, with a sealer from Passwords or ForRecipient (or none) and the
 * signature fields to place. Blank builds an empty field at a fixed rectangle. Results are checked
 * by reopening the output with a PDF reader, using the open or owner password or the recipient's
 * certificate and private key. The recipient's key pair and self-signed certificate are made once
 * per process and shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using NLog;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using PDFSnSLib;
using PDFSnSLib.Policy;
using Xunit;

namespace PDFSnS.Tests
{
    public class SealingTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, deleted with all its contents in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-seal-" + Guid.NewGuid().ToString("N"));

        public SealingTests()
        {
            Directory.CreateDirectory(_folder);
            TestPki.Licensed();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static PDFSnSPolicy Policy(Sealer sealer, params SignatureField[] fields)
        {
            PDFSnSPolicy policy = new PDFSnSPolicy();
            policy.Logger = LogManager.GetLogger("test");
            policy.VerificationID = "YOUR_VERIFICATION_ID";
            policy.ConformanceCheckInfo = new PDFConformanceCheckInfo();
            policy.Sealing = new SealingInfo { Sealer = sealer };
            policy.Signing = new SigningInfo();
            // Every signature is made with the test signer's certificate, found by its name.
            policy.Signing.Signer = new WindowsSigner(TestPki.SignerName);
            policy.Signing.Signatures = new List<SignatureField>(fields);
            // Verification uses the program's revocation provider, evaluated at the current time.
            policy.Signing.Verification = new VerificationInfo(RevocationProvider.PSS, SignatureVerificationTime.CurrentTime);
            return policy;
        }

        private static PasswordBasedSealer Passwords()
        {
            // Printing at high resolution and form filling are allowed and copying is left off;
            // the tests check this through the permission bits.
            Permissions permissions = new Permissions { AllowPrinting = true, PrintingResolution = Resolution.High, AllowFormFilling = true };
            // "open" opens the file with the allowed rights, and "owner" opens it with full
            // rights.
            return new PasswordBasedSealer(EncryptionAlgorithm.AES_128, "open", "owner", permissions);
        }

        /// <summary>
        /// Static readonly fields are initialized in textual order, so the key pair exists before
        /// RecipientCert below is made from it.
        /// </summary>
        private static readonly AsymmetricCipherKeyPair RecipientKey = NewKey();
        private static readonly Org.BouncyCastle.X509.X509Certificate RecipientCert = SelfSigned("CN=Recipient", RecipientKey);

        private static AsymmetricCipherKeyPair NewKey()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            return generator.GenerateKeyPair();
        }

        private static Org.BouncyCastle.X509.X509Certificate SelfSigned(string name, AsymmetricCipherKeyPair key)
        {
            Org.BouncyCastle.X509.X509V3CertificateGenerator generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            // Serial 1, with the issuer equal to the subject: the certificate is signed by its own
            // private key and is valid from one day back to one year ahead.
            generator.SetSerialNumber(BigInteger.One);
            generator.SetSubjectDN(new X509Name(name));
            generator.SetIssuerDN(new X509Name(name));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(key.Public);
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", key.Private));
        }

        private static CertificateBasedSealer ForRecipient()
        {
            // Only the DER encoding is passed, so the recipient carries the public key and no
            // private key.
            return new CertificateBasedSealer(EncryptionAlgorithm.AES_128, new[] { new Recipient(new X509Certificate2(RecipientCert.GetEncoded())) });
        }

        private static EmptySignatureField Blank(string name, params int[] pages)
        {
            // A custom position on the given pages with the rectangle (50,50,150,60), which a
            // later test reads back unchanged.
            SignaturePosition position = new SignaturePosition(SignaturePosition.PageType.Any, pages);
            position.Position = SignaturePosition.DefaultSignaturePosition.Custom;
            position.Rect = new RectangleF(50, 50, 150, 60);
            return new EmptySignatureField { Name = name, Position = position };
        }

        [Fact]
        public void Seal_WithPasswords_OpensWithTheOpenPasswordAndRefusesAWrongOne()
        {
            string output = Path.Combine(_folder, "sealed.pdf");
            PDFSnSManager.Seal(TestPki.MakePdf(_folder), output, Policy(Passwords()));

            PdfReader reader = new PdfReader(output, "open");
            Assert.True(reader.IsEncrypted());
            // Masking with the printing, fill-in and copy bits keeps only those three; the result
            // must hold the first two and lack copy.
            Assert.Equal(PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN, reader.Permissions & (PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_COPY));
            Assert.True(new PdfReader(output, "owner").IsOpenedWithFullPermissions);
            Assert.Throws<BadPasswordException>(() => new PdfReader(output, "wrong"));
        }

        [Fact]
        public void Seal_ForARecipient_OpensWithTheRecipientKeyOnly()
        {
            string output = Path.Combine(_folder, "sealed.pdf");
            PDFSnSManager.Seal(TestPki.MakePdf(_folder, 2), output, Policy(ForRecipient()));

            Assert.Equal(2, new PdfReader(output, RecipientCert, RecipientKey.Private).NumberOfPages);
            // Without the key the reader cannot open the file; ThrowsAny accepts any IOException
            // subtype.
            Assert.ThrowsAny<IOException>(() => new PdfReader(output));
        }

        [Fact]
        public void SignSeal_SignsAndSealsInOneCall()
        {
            string output = Path.Combine(_folder, "signsealed.pdf");
            // One call with both a sealer and a filled field; the output is read back with the
            // open password.
            PDFSnSManager.SignSeal(TestPki.MakePdf(_folder), output, Policy(Passwords(), new FilledSignatureField { Reason = "Sealed" }));

            PdfReader reader = new PdfReader(output, "open");
            Assert.True(reader.IsEncrypted());
            string name = reader.AcroFields.GetSignatureNames().Single();
            Assert.True(reader.AcroFields.VerifySignature(name).Verify());
            Assert.Equal("Sealed", reader.AcroFields.VerifySignature(name).Reason);
        }

        [Fact]
        public void CreateEmptySignatureField_AddsBlankFieldsThatEnumerateListsBesideTheSignedOnes()
        {
            string input = TestPki.MakePdf(_folder, 2), withBlank = Path.Combine(_folder, "blank.pdf");
            // The file overload adds Approver on page 2, and the byte overload then adds Witness
            // on page 1 to that output.
            PDFSnSManager.CreateEmptySignatureField(input, withBlank, Blank("Approver", 2), null, "YOUR_VERIFICATION_ID");
            byte[] bytes;
            PDFSnSManager.CreateEmptySignatureField(File.ReadAllBytes(withBlank), out bytes, Blank("Witness", 1), "YOUR_VERIFICATION_ID");

            List<SignatureField> fields = PDFSnSManager.EnumerateSignatueFields(bytes);
            // The names are sorted because the order of the listing is not what is being checked.
            Assert.Equal(new[] { "Approver", "Witness" }, fields.Select(f => f.Name).OrderBy(n => n));
            Assert.All(fields, f => Assert.IsType<EmptySignatureField>(f));
            Assert.Equal(2, fields.Single(f => f.Name == "Approver").Position.Pages.Single());
            Assert.Equal(new RectangleF(50, 50, 150, 60), fields.Single(f => f.Name == "Approver").Position.Rect);

            File.WriteAllBytes(withBlank, bytes);
            string signed = Path.Combine(_folder, "signed.pdf");
            // Signing with no sealer adds a filled signature and keeps both blank fields, so the
            // listing then holds two empty fields and one filled field.
            PDFSnSManager.Sign(withBlank, signed, Policy(null, new FilledSignatureField { Reason = "Approved" }));

            fields = PDFSnSManager.EnumerateSignatueFields(signed, null);
            Assert.Equal(2, fields.OfType<EmptySignatureField>().Count());
            FilledSignatureField filled = fields.OfType<FilledSignatureField>().Single();
            Assert.Equal("Approved", filled.Reason);
            Assert.Equal(TestPki.SignerName, filled.SignedBy);
        }

        [Fact]
        public void RotatePDF_TurnsEveryPageOfAFileAndOfBytes()
        {
            string path = TestPki.MakePdf(_folder, 2);
            // Rotation adds to a page's current angle: 90 on the file and then 180 on its bytes
            // gives 270 on both pages.
            PDFSnSManager.RotatePDF(path, new RotationInfo { RotationAngle = 90 });
            byte[] bytes = File.ReadAllBytes(path);
            PDFSnSManager.RotatePDF(ref bytes, new RotationInfo { RotationAngle = 180 });

            Assert.Equal(90, new PdfReader(path).GetPageRotation(2));
            PdfReader reader = new PdfReader(bytes);
            Assert.Equal(new[] { 270, 270 }, new[] { reader.GetPageRotation(1), reader.GetPageRotation(2) });
        }

        [Fact]
        public void MergeFiles_JoinsThePagesOfAllInputsInOrder()
        {
            string turned = TestPki.MakePdf(_folder);
            // -90 turns the single page to the left; merged after a two-page file, it becomes page
            // 3.
            PDFSnSManager.RotatePDF(turned, new RotationInfo { RotationAngle = -90 });
            MergingInfo merging = new MergingInfo { InputFiles = new List<string> { TestPki.MakePdf(_folder, 2), turned }, OutputFile = Path.Combine(_folder, "merged.pdf") };
            List<MergingInfo.ProgressState> states = new List<MergingInfo.ProgressState>();
            // Every progress state reported is kept, and the last one must be Stopping.
            merging.ProgressStatusEvent += (value, state) => states.Add(state);

            PDFSnSManager.MergeFiles(merging);

            PdfReader reader = new PdfReader(merging.OutputFile);
            Assert.Equal(3, reader.NumberOfPages);
            // Page 2 stands upright, taller than wide, while the turned page 3 is wider than tall.
            Assert.True(reader.GetPageSizeWithRotation(2).Height > reader.GetPageSizeWithRotation(2).Width);
            Assert.True(reader.GetPageSizeWithRotation(3).Width > reader.GetPageSizeWithRotation(3).Height);
            // The page turned left shows its top left corner at the bottom left, as a viewer showed it.
            Match cm = Regex.Match(Encoding.ASCII.GetString(reader.GetPageContent(3)), @"(\S+) (\S+) (\S+) (\S+) (\S+) (\S+) cm /Xf");
            float[] m = Enumerable.Range(1, 6).Select(g => float.Parse(cm.Groups[g].Value, CultureInfo.InvariantCulture)).ToArray();
            // The matrix maps (x,y) to (a·x + c·y + e, b·x + d·y + f); the source page's point
            // (36, 806) must land at (36, 36).
            Assert.Equal(new PointF(36, 36), new PointF(m[0] * 36 + m[2] * 806 + m[4], m[1] * 36 + m[3] * 806 + m[5]));
            Assert.Equal(MergingInfo.ProgressState.Stopping, states.Last());
        }

        [Fact]
        public void PdfDocument_ReportsPagesSealingCertificationSignaturesAndBlankFields()
        {
            string withBlank = Path.Combine(_folder, "blank.pdf"), output = Path.Combine(_folder, "signsealed.pdf");
            // The blank Witness field is placed on page 2 before the file is signed and sealed.
            PDFSnSManager.CreateEmptySignatureField(TestPki.MakePdf(_folder, 2), withBlank, Blank("Witness", 2), null, "YOUR_VERIFICATION_ID");
            // A certifying signature at the form-filling level, which the document reports back as
            // its certification level.
            FilledSignatureField certified = new FilledSignatureField { Certify = true, CertifyLevel = CertifyLevel.FormFilling };
            PDFSnSManager.SignSeal(withBlank, output, Policy(Passwords(), certified));

            // The document is opened with the open password.
            PDFSnSLib.PdfDocument document = new PDFSnSLib.PdfDocument(output, "open");

            Assert.Equal(2, document.NumberOfPages);
            Assert.Equal(PDFSnSLib.PdfDocument.EncryptType.PasswordEncrypted, document.EncryptionType);
            Assert.Equal(PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN, document.Permissions & (PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_COPY));
            Assert.Equal(PDFSnSLib.PdfDocument.CertifyLevel.FormFilling, document.CertificationLevel);
            Assert.True(document.HasSignatures);
            Assert.True(document.HasBlankSignatureFields);
            // The blank field is listed first and the certifying signature last.
            Assert.Equal("Witness", Assert.IsType<EmptySignatureField>(document.SignatureFields.First()).Name);
            Assert.Equal(TestPki.SignerName, Assert.IsType<FilledSignatureField>(document.SignatureFields.Last()).SignedBy);
        }
    
        [Fact]
        public void PdfDocument_SealedFileWithoutItsPasswordOrKey_IsRefused()
        {
            string withPassword = Path.Combine(_folder, "password.pdf"), forRecipient = Path.Combine(_folder, "recipient.pdf");
            PDFSnSManager.Seal(TestPki.MakePdf(_folder), withPassword, Policy(Passwords()));
            PDFSnSManager.Seal(TestPki.MakePdf(_folder), forRecipient, Policy(ForRecipient()));

            // A null password is refused for both files: the password file demands its password,
            // and the recipient file finds no private key for its certificate.
            Assert.Throws<PasswordRequiredException>(() => new PDFSnSLib.PdfDocument(withPassword, null));
            Assert.Throws<PrivateKeyNotFoundException>(() => new PDFSnSLib.PdfDocument(forRecipient, null));
        }
    }
}
