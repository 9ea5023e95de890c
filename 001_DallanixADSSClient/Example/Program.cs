// Calls each job of Dallanix.ADSS.Client against an ADSS server (e.g. stubs/AdssServer):
//   AdssClientExample.exe URL PDF [STORE-SIGNER]
// Writes PDF.signed.pdf, PDF.field.pdf and, with a signer's subject name from CurrentUser\My,
// PDF.assembled.pdf next to the PDF.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Dallanix.ADSS.Client;

/// <summary>
/// Every request below goes to the same server URL, and each Send result is cast to the response
/// type of its job. The first document's signed output is reused later to check signature
/// verification.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // At least two arguments are needed: with fewer, indexing args throws before any request
        // is sent.
        string url = args[0], pdf = args[1];

        // This request takes the PDF by path, and the response's Document comes back as Base64, so
        // it is decoded before writing. The signed Base64 is kept in signed for the signature
        // verification step.
        SigningResponse signed = (SigningResponse)new SigningRequest("example", "signer", pdf, SigningRequest.ContentMimeType.PDF).Send(url);
        File.WriteAllBytes(pdf + ".signed.pdf", Convert.FromBase64String(signed.Document));
        Console.WriteLine("signed on the server: " + pdf + ".signed.pdf");

        // Unlike the signing request, this one gets the PDF as Base64 that the caller reads and
        // encodes itself.
        EmptySignatureFieldRequest field = new EmptySignatureFieldRequest("example", "profile") { document = Convert.ToBase64String(File.ReadAllBytes(pdf)) };
        File.WriteAllBytes(pdf + ".field.pdf", Convert.FromBase64String(((EmptySignatureFieldResponse)field.Send(url)).Document));
        Console.WriteLine("empty signature field: " + pdf + ".field.pdf");

        CertificationRequest certification = new CertificationRequest("example", CertificationRequest.CertificationRequestTypeEnum.CREATE);
        certification.AddProfileAttributeToOverride(new CertificationProfileAttribute { RDN = CertificationProfileAttribute.RDNEnum.CN, RDNValue = "Example User" });
        // The certificate and expiry date that are printed below are the two items asked for here.
        certification.AddRespondWithItem(CertificationRequest.CertificationRespondWithItemsEnum.CERTIFICATE);
        certification.AddRespondWithItem(CertificationRequest.CertificationRespondWithItemsEnum.EXPIRY_DATE);
        // Certificate is used as raw bytes: it goes straight into X509Certificate2 and is
        // Base64-encoded for validation.
        CertificationResponse certificate = (CertificationResponse)certification.Send(url);
        Console.WriteLine("certificate issued: " + new X509Certificate2(certificate.Certificate).Subject + ", expires " + certificate.ExpiryDate);

        CertificateValidationRequest cv = new CertificateValidationRequest("cv", "1.0", "example", DateTime.Now);
        // CertificateInfo takes the certificate as a Base64 string, so the issued bytes are
        // encoded again.
        cv.AddCertificateInfo(new CertificateInfo("c1") { Certificate = Convert.ToBase64String(certificate.Certificate) });
        Console.WriteLine("certificate validation: " + ((VerificationResponse)cv.Send(url)).OverallAssertionStatus);

        SignatureVerificationRequest sv = new SignatureVerificationRequest("sv", "1.0", "example", DateTime.Now);
        // The Base64 signed document from the first step is passed unchanged as the signature, so
        // the server verifies what it signed itself.
        sv.AddSignatureInfo(new SignatureInfo("s1") { SignatureType = SignatureInfo.SignatureTypeEnum.Base64Value, Base64Signature = signed.Document });
        Console.WriteLine("signature verification: " + ((VerificationResponse)sv.Send(url)).OverallAssertionStatus);

        if (args.Length > 2)
        {
            WindowsSigner signer = new WindowsSigner(args[2]);
            DocumentHashingRequest hashing = new DocumentHashingRequest("example", "profile") { Document = Convert.ToBase64String(File.ReadAllBytes(pdf)) };
            // The signer's certificate is sent as Base64 of its raw bytes, in the chain of the
            // hashing request.
            hashing.AddUserCertificateIntoChain(Convert.ToBase64String(signer.SignerCert.RawData));
            DocumentHashingResponse hash = (DocumentHashingResponse)hashing.Send(url);
            // Assembly depends on hashing: DocumentID links it to the hashed document. The
            // returned hash is decoded, signed locally with the store key and re-encoded as the
            // Signature.
            SignatureAssemblyRequest assembly = new SignatureAssemblyRequest("example", hash.DocumentID) { Signature = Convert.ToBase64String(signer.Sign(Convert.FromBase64String(hash.Hash))) };
            File.WriteAllBytes(pdf + ".assembled.pdf", Convert.FromBase64String(((SignatureAssemblyResponse)assembly.Send(url)).Document));
            Console.WriteLine("hashed, signed with " + signer.SignerCert.Subject + " and assembled: " + pdf + ".assembled.pdf");
        }

        try
        {
            // The "unknown" document ID and the short dummy signature are meant to fail. Only
            // SignatureAssemblyException is caught, so any other exception ends the program.
            new SignatureAssemblyRequest("example", "unknown") { Signature = "AAAA" }.Send(url);
        }
        catch (SignatureAssemblyException ex)
        {
            Console.WriteLine("a bad request gives the server's fault: " + ex.Message);
        }
    }
}
