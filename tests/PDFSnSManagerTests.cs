using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using NLog;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class PDFSnSManagerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pdfsns-" + Guid.NewGuid().ToString("N"));

        public PDFSnSManagerTests()
        {
            Directory.CreateDirectory(_folder);
            // The constructor and Dispose both restore the licence, because one test switches it
            // off.
            TestPki.Licensed();
        }

        public void Dispose()
        {
            TestPki.Licensed();
            Directory.Delete(_folder, true);
        }

        private static PDFSnSPolicy Policy(params SignatureField[] fields)
        {
            PDFSnSPolicy policy = new PDFSnSPolicy();
            policy.Logger = LogManager.GetLogger("test");
            policy.VerificationID = "YOUR_VERIFICATION_ID";
            policy.ConformanceCheckInfo = new PDFSnSLib.Policy.PDFConformanceCheckInfo();
            policy.Signing = new SigningInfo();
            policy.Signing.Signer = new WindowsSigner(TestPki.SignerName);
            policy.Signing.Signatures = new List<SignatureField>(fields);
            policy.Signing.Verification = new VerificationInfo(RevocationProvider.PSS, SignatureVerificationTime.CurrentTime);
            return policy;
        }

        private static FilledSignatureField Visible(string reason, string location)
        {
            SignaturePosition position = new SignaturePosition(SignaturePosition.PageType.First, null);
            position.Position = SignaturePosition.DefaultSignaturePosition.Custom;
            // RectangleF is x, y, width, height: a 200 × 80 box at (50, 50).
            position.Rect = new RectangleF(50, 50, 200, 80);
            // The text keeps a 5-unit inset: 5 + 190 = 195, which stays inside the 200-wide
            // border.
            TextObject text = new TextObject(new RectangleF(5, 5, 190, 30), "Signed") { Font = new Font(FontFamily.GenericSansSerif, 10), Color = Color.Black, BorderRect = new RectangleF(0, 0, 200, 80) };
            FilledSignatureField field = new FilledSignatureField(new SignatureAppearance(position.Rect, new List<SignatureAppearanceObject> { text }), position);
            field.Reason = reason;
            field.Location = location;
            return field;
        }

        private string Signed(params SignatureField[] fields)
        {
            // Every call writes the same path, so a test here signs only once.
            string output = Path.Combine(_folder, "signed.pdf");
            PDFSnSManager.Sign(TestPki.MakePdf(_folder), output, Policy(fields));
            return output;
        }

        [Fact]
        public void Sign_PutsInvisibleVisibleAndCertifyingSignaturesInPlace()
        {
            FilledSignatureField certified = new FilledSignatureField { Certify = true, CertifyLevel = CertifyLevel.FormFillingAndAnnotations };
            // The field order sets the signature order. names[0] is the certifying signature and
            // names[1] the visible one.
            string output = Signed(certified, Visible("Approved", "Berlin"), new FilledSignatureField());

            PdfReader reader = new PdfReader(output);
            IList<string> names = reader.AcroFields.GetSignatureNames();
            Assert.Equal(3, names.Count);
            foreach (string name in names)
                Assert.True(reader.AcroFields.VerifySignature(name).Verify(), name);
            // Level 3 is iText's certification level for form filling and annotations.
            Assert.Equal(3, new SignatureDictionary(reader.AcroFields.GetSignatureDictionary(names[0])).GetCertificationLevel());
            PdfPkcs7 visible = reader.AcroFields.VerifySignature(names[1]);
            Assert.Equal("Approved", visible.Reason);
            Assert.Equal("Berlin", visible.Location);
            // The positions are page, llx, lly, urx, ury. urx > llx means the visible field has a
            // nonzero width.
            Assert.True(reader.AcroFields.GetFieldPositions(names[1])[3] > reader.AcroFields.GetFieldPositions(names[1])[1]);
        }

        [Fact]
        public void Verify_ValidUntilTheDocumentIsChanged()
        {
            string output = Signed(new FilledSignatureField());

            Assert.Equal(SignatureStatus.Valid, PDFSnSManager.Verify(output, Policy()).Single().Status);

            byte[] bytes = File.ReadAllBytes(output);
            // This relies on the /Producer string appearing as literal text in the signed file.
            int at = Encoding.ASCII.GetString(bytes).IndexOf("/Producer(", StringComparison.Ordinal) + "/Producer(".Length;
            // Flipping the lowest bit changes one character inside the signed byte range.
            bytes[at] ^= 1;
            File.WriteAllBytes(output, bytes);

            Assert.Equal(SignatureStatus.Invalid, PDFSnSManager.Verify(output, Policy()).Single().Status);
        }

        [Fact]
        public void Sign_InFrontOfTheLicenceCheck_FailsWithTheLicenceMessage()
        {
            // Signing must fail before any output is written.
            TestPki.Licensed(false);

            Exception error = Assert.ThrowsAny<Exception>(() => Signed(new FilledSignatureField()));

            Assert.Equal("Invalid License FilePath", error.Message);
            Assert.False(File.Exists(Path.Combine(_folder, "signed.pdf")));
        }

        [Fact]
        public void Sign_MissingInputFile_Throws()
        {
            Assert.ThrowsAny<IOException>(() => PDFSnSManager.Sign(Path.Combine(_folder, "none.pdf"), Path.Combine(_folder, "out.pdf"), Policy(new FilledSignatureField())));
        }

        [Fact]
        public void PdfDocument_WrongPassword_ThrowsInvalidPassword()
        {
            string sealedPath = Path.Combine(_folder, "sealed.pdf");
            // "open" is the user password and "owner" the owner password. true selects the
            // stronger key, and only printing is allowed.
            using (FileStream stream = new FileStream(sealedPath, FileMode.Create))
                PdfEncryptor.Encrypt(new PdfReader(TestPki.MakePdf(_folder)), stream, true, "open", "owner", PdfWriter.ALLOW_PRINTING);

            Assert.Throws<PDFSnSLib.InvalidPasswordException>(() => new PDFSnSLib.PdfDocument(sealedPath, "wrong"));
            Assert.Equal(1, new PDFSnSLib.PdfDocument(sealedPath, "open").NumberOfPages);
        }
    }
}
