/*
 * Runs the ADSS client's request types against a local ADSS server and checks what comes back.
 * xUnit builds a new instance for each test, so the constructor gives every test its own server,
 * started on a fresh authority, and its own empty temporary folder. Dispose stops that server and
 * deletes the folder with anything written into it. Each test builds a request, sends it to
 * server.Url and casts the reply to the matching response type, and signed PDFs come back base64
 * encoded and are checked with iTextSharp. Some tests also use the current user's personal
 * certificate store, either to find a signer already in it or to add certificates and remove them
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Dallanix.ADSS.Client;
using iTextSharp.text.pdf;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>The ADSS client's jobs against the stand-in ADSS server (stubs/AdssServer) on 127.0.0.1.</summary>
    public class AdssClientTests : IDisposable
    {
        private readonly AdssServer.AdssServer server = new AdssServer.AdssServer(AdssServer.Program.NewAuthority());
        /// <summary>
        /// The Guid's N format gives 32 hex digits without hyphens, so each test instance gets a
        /// folder name of its own.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "adss-" + Guid.NewGuid().ToString("N"));

        public AdssClientTests()
        {
            Directory.CreateDirectory(folder);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Decodes a base64 PDF from a response and opens its form fields, where the signatures and
        /// blank signature fields are read.
        /// </summary>
        private static AcroFields Fields(string base64)
        {
            return new PdfReader(Convert.FromBase64String(base64)).AcroFields;
        }

        [Fact]
        public void SigningRequest_SignsThePdfOnTheServer()
        {
            SigningRequest request = new SigningRequest("client", "signer", TestPki.MakePdf(folder), SigningRequest.ContentMimeType.PDF) { ProfileID = "adss:signing:profile:001" };
            SigningResponse response = (SigningResponse)request.Send(server.Url);

            AcroFields fields = Fields(response.Document);
            // Takes the first signature field and checks that the signature matches the bytes it
            // covers before comparing its certificate with the server's signer.
            PdfPkcs7 signature = fields.VerifySignature(fields.GetSignatureNames()[0]);
            Assert.True(signature.Verify());
            Assert.Equal(server.Signer, signature.SigningCertificate);
        }

        [Fact]
        public void HashThenAssemble_SignsWithTheStoreCertificateFoundByFilter()
        {
            string pdf = TestPki.MakePdf(folder);
            // The signer is looked up in the current user's personal store by subject and expiry
            // date, and the first match is used, so the test needs a certificate for
            // TestPki.SignerName there.
            CertificateFilter filter = new CertificateFilter();
            filter.Add(CertificateFilter.FilterType.SubjectDN, new DistinguishedName("CN=" + TestPki.SignerName));
            filter.Add(CertificateFilter.FilterType.ExpiryDate, new DateTimeObject());
            KeyManager keys = new KeyManager();
            X509Certificate2 signer = keys.GetCertificates(StoreName.My, filter)[0];

            // Hash-then-assemble takes two round trips: the server prepares the PDF for the
            // signer's certificate and returns a document id with the hash to sign, then the
            // client signs that hash locally and sends the signature back under the same id, and
            // the server returns the signed PDF.
            DocumentHashingRequest hashing = new DocumentHashingRequest("client", "adss:signing:profile:002") { Document = Convert.ToBase64String(File.ReadAllBytes(pdf)) };
            hashing.AddUserCertificateIntoChain(Convert.ToBase64String(signer.RawData));
            DocumentHashingResponse hash = (DocumentHashingResponse)hashing.Send(server.Url);
            SignatureAssemblyRequest assembly = new SignatureAssemblyRequest("client", hash.DocumentID) { Signature = Convert.ToBase64String(keys.Sign(Convert.FromBase64String(hash.Hash), signer)) };
            SignatureAssemblyResponse assembled = (SignatureAssemblyResponse)assembly.Send(server.Url);

            AcroFields fields = Fields(assembled.Document);
            PdfPkcs7 signature = fields.VerifySignature(fields.GetSignatureNames()[0]);
            Assert.True(signature.Verify());
            // The server's certificate is re-encoded into an X509Certificate2 so that its
            // thumbprint can be compared with the store certificate's.
            Assert.Equal(signer.Thumbprint, new X509Certificate2(signature.SigningCertificate.GetEncoded()).Thumbprint);
            // The replies, kept as XML, are read again as they came from the server.
            Assert.Equal(hash.Hash, ((DocumentHashingResponse)hashing.ParseResponse(hash.ToXml().OuterXml)).Hash);
            Assert.Equal(assembled.Document, ((SignatureAssemblyResponse)assembly.ParseResponse(assembled.ToXml().OuterXml)).Document);
        }

        [Fact]
        public void GetCertificates_PolicyFilter_KeepsOnlyTheCertificateNamingThePolicy()
        {
            // One key pair serves both certificates, so they differ only in subject and policy,
            // and the policy filter alone decides which one is kept.
            Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair key = TestPki.NewKey();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // The first certificate names no policy (its subject says none), the second names
            // 1.2.3.4.5, and both share O=PDFSnS Policy Test, which the subject filter matches.
            foreach (string policy in new[] { null, "1.2.3.4.5" })
                store.Add(new X509Certificate2(TestPki.Issue("CN=PDFSnS Policy " + (policy ?? "none") + ", O=PDFSnS Policy Test", key.Public, "CN=PDFSnS Policy Test", key.Private, false, policy: policy).GetEncoded()));
            store.Close();
            // The finally removes the added certificates even when the assertion fails, so later
            // runs do not find extra matches in the store.
            try
            {
                CertificateFilter filter = new CertificateFilter();
                filter.Add(CertificateFilter.FilterType.SubjectDN, new DistinguishedName("O=PDFSnS Policy Test"));
                filter.Add(CertificateFilter.FilterType.PolicyOID, new Oid("1.2.3.4.5"));

                // Assert.Single fails on zero or on two matches, so this checks both that the
                // policy certificate is found and that the one without a policy is left out.
                Assert.Contains("CN=PDFSnS Policy 1.2.3.4.5", Assert.Single(new KeyManager().GetCertificates(StoreName.My, filter).Cast<X509Certificate2>()).Subject);
            }
            finally
            {
                TestPki.Remove(StoreName.My, "PDFSnS Policy");
            }
        }

        [Fact]
        public void DistinguishedName_ReadsTheTextItWrites()
        {
            DistinguishedName name = new DistinguishedName("CN=Jane Roe, O=Dallanix");

            // A name written out by ToString and parsed again must still contain every RDN of the
            // first one.
            Assert.True(new DistinguishedName(name.ToString()).ContainsRDNs(name));
        }

        [Fact]
        public void EmptySignatureFieldRequest_AddsAField()
        {
            EmptySignatureFieldRequest request = new EmptySignatureFieldRequest("client", "adss:signing:profile:003") { document = Convert.ToBase64String(File.ReadAllBytes(TestPki.MakePdf(folder))) };
            EmptySignatureFieldResponse response = (EmptySignatureFieldResponse)request.Send(server.Url);

            // The expected list is exactly Signature1, so the PDF must come back with that one
            // blank field and no other.
            Assert.Equal(new[] { "Signature1" }, Fields(response.Document).GetBlankSignatureNames());
        }

        [Fact]
        public void CertificationRequest_IssuesACertificateForTheSubject()
        {
            CertificationRequest request = new CertificationRequest("client", CertificationRequest.CertificationRequestTypeEnum.CREATE);
            // The subject's CN is overridden to Jane Roe, and the response is asked for both the
            // certificate and its expiry date.
            request.AddProfileAttributeToOverride(new CertificationProfileAttribute { AttributeID = CertificationProfileAttribute.AttributeIDEnum.SUBJECT_DN, RDN = CertificationProfileAttribute.RDNEnum.CN, RDNValue = "Jane Roe" });
            request.AddRespondWithItem(CertificationRequest.CertificationRespondWithItemsEnum.CERTIFICATE);
            request.AddRespondWithItem(CertificationRequest.CertificationRespondWithItemsEnum.EXPIRY_DATE);
            CertificationResponse response = (CertificationResponse)request.Send(server.Url);

            X509Certificate2 issued = new X509Certificate2(response.Certificate);
            Assert.Equal("CN=Jane Roe", issued.Subject);
            // Comparing the ToString texts matches the two times to the second in the current
            // culture's format, so a fraction of a second does not count.
            Assert.Equal(issued.NotAfter.ToString(), response.ExpiryDate.ToString());
        }

        [Fact]
        public void Verification_ChecksACertificateAndASignature()
        {
            CertificationRequest certification = new CertificationRequest("client", CertificationRequest.CertificationRequestTypeEnum.CREATE);
            certification.AddProfileAttributeToOverride(new CertificationProfileAttribute { AttributeID = CertificationProfileAttribute.AttributeIDEnum.SUBJECT_DN, RDN = CertificationProfileAttribute.RDNEnum.CN, RDNValue = "Jane Roe" });
            certification.AddRespondWithItem(CertificationRequest.CertificationRespondWithItemsEnum.CERTIFICATE);
            CertificateValidationRequest cv = new CertificateValidationRequest("tx1", "1.0", "client", DateTime.Now);
            cv.AddKeyUsage(ADSSUtils.KeyUsageEnum.digitalSignature);
            // The certificate to validate is first issued through a certification request on the
            // same server, then sent base64 encoded and asked to report its validity information.
            CertificateInfo certificate = new CertificateInfo("c1") { Certificate = Convert.ToBase64String(((CertificationResponse)certification.Send(server.Url)).Certificate) };
            certificate.AddRespondWithValue("CertificateValidityInfo");
            cv.AddCertificateInfo(certificate);
            VerificationResponse validity = (VerificationResponse)cv.Send(server.Url);

            SigningRequest signing = new SigningRequest("client", "signer", TestPki.MakePdf(folder), SigningRequest.ContentMimeType.PDF);
            SignatureVerificationRequest sv = new SignatureVerificationRequest("tx2", "1.0", "clïent", DateTime.Now);
            sv.AddKeyUsage(ADSSUtils.KeyUsageEnum.nonRepudiation);
            // The signature to verify comes from signing a new PDF on the server and is sent as
            // the whole base64 signed document.
            sv.AddSignatureInfo(new SignatureInfo("s1") { SignedDocumentType = SignatureInfo.SignedDocumentTypeEnum.PDF, SignatureType = SignatureInfo.SignatureTypeEnum.Base64Value, Base64Signature = ((SigningResponse)signing.Send(server.Url)).Document });
            VerificationResponse verified = (VerificationResponse)sv.Send(server.Url);

            // Each response is checked for its type (CV or SV), its overall status and the status
            // of its first VerifyInfo entry.
            Assert.Equal(new[] { "CV", "Trusted", "Valid" }, new[] { validity.ResponseType, validity.OverallAssertionStatus, ((VerifyInfo)validity.GetVerifyInfoList()[0]).AssertionStatus });
            Assert.Equal(new[] { "SV", "Trusted", "Valid" }, new[] { verified.ResponseType, verified.OverallAssertionStatus, ((VerifyInfo)verified.GetVerifyInfoList()[0]).AssertionStatus });
        }

        [Fact]
        public void SoapFault_SurfacesAsTheRequestsException()
        {
            // No document was hashed under this id, so the server has nothing to assemble and
            // answers with a SOAP fault, which Send raises as a SignatureAssemblyException.
            SignatureAssemblyRequest request = new SignatureAssemblyRequest("client", "no-such-document") { Signature = "AAAA" };

            Assert.Equal("SOAP:Fault response", Assert.Throws<SignatureAssemblyException>(() => request.Send(server.Url)).Message);
        }
    }
}
