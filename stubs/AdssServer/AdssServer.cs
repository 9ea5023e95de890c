// Stands in for the ADSS signing server that Dallanix.ADSS.Client talks to: SOAP over HTTP POST.
// Each answer is computed from the request: a SignRequest is signed into the PDF with the server's
// test key; a HashRequest prepares a signature (adbe.pkcs7.sha1) and returns the SHA-1 of its byte
// range, which an AssemblyRequest then fills with the client's CMS; an EmptySigFieldRequest adds an
// empty signature field; a CertificateRequest gets a certificate from the test CA for the subject
// named in it; a VerifyRequest checks certificates (CV) or a signed PDF's signatures (SV) against
// the test CA. Anything else, or a request that can't be read, gets a SOAP:Fault (with HTTP 200,
// which is where the client looks for it).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using RevocationServers;

namespace AdssServer
{
    public sealed class AdssServer : HttpStandIn
    {
        private const string SigningNs = "http://www.dallanix.com/products/adss/module/signing";
        private const string CertificationNs = "http://www.dallanix.com/products/adss/protocol/shared/certification/xml";
        private static readonly SecureRandom Random = new SecureRandom();
        private readonly TestAuthority authority;
        private readonly AsymmetricCipherKeyPair signerKey = NewKey();
        private readonly X509Certificate signer;
        private readonly ConcurrentDictionary<string, PdfSignatureAppearance> pending = new ConcurrentDictionary<string, PdfSignatureAppearance>();
        private readonly ConcurrentDictionary<string, MemoryStream> outputs = new ConcurrentDictionary<string, MemoryStream>();

        public AdssServer(TestAuthority authority, int port = 0) : base(port)
        {
            this.authority = authority;
            signer = Issue("CN=ADSS Test Signer", signerKey.Public, authority.Certificate.SubjectDN, authority.Key, false, 1);
        }

        /// <summary>The certificate of the key that the server signs with.</summary>
        public X509Certificate Signer => signer;

        protected override int Answer(string method, string contentType, byte[] body, out string replyType, out byte[] reply)
        {
            replyType = "text/xml; charset=utf-8";
            string answer;
            try
            {
                XmlDocument request = new XmlDocument();
                request.LoadXml(Encoding.UTF8.GetString(body));
                XmlElement message = (XmlElement)Find(request, "Body").FirstChild;
                switch (message.LocalName)
                {
                    case "SignRequest": answer = Sign(message); break;
                    case "HashRequest": answer = Hash(message); break;
                    case "AssemblyRequest": answer = Assemble(message); break;
                    case "EmptySigFieldRequest": answer = EmptyField(message); break;
                    case "CertificateRequest": answer = Certify(message); break;
                    case "VerifyRequest": answer = Verify(message); break;
                    default: throw new InvalidDataException("unknown request " + message.Name);
                }
            }
            catch (Exception ex)
            {
                answer = "<SOAP:Fault><faultcode>SOAP:Client</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></SOAP:Fault>";
            }
            reply = Encoding.UTF8.GetBytes("<SOAP:Envelope xmlns:SOAP=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP:Header/><SOAP:Body>" +
                answer + "</SOAP:Body></SOAP:Envelope>");
            return 200;
        }

        private string Sign(XmlElement request)
        {
            PdfReader reader = new PdfReader(Convert.FromBase64String(Find(request, "Base64Data").InnerText));
            MemoryStream output = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
            stamper.SignatureAppearance.SetCrypto(signerKey.Private, new[] { signer, authority.Certificate }, null, PdfSignatureAppearance.WincerSigned);
            stamper.Close();
            string signed = Convert.ToBase64String(output.ToArray());
            return "<SignResponse Profile=\"" + request.GetAttribute("Profile") + "\" RequestID=\"" + request.GetAttribute("RequestID") + "\">" +
                "<Result><ResultMajor>Success</ResultMajor><ResultMinor/><ResultMessage/></Result>" +
                "<OptionalOutputs><DocumentWithSignature><Document><Base64Data>" + signed + "</Base64Data></Document></DocumentWithSignature></OptionalOutputs>" +
                "<SignatureObject><Signature Type=\"PDF\">" + signed + "</Signature></SignatureObject></SignResponse>";
        }

        private string Hash(XmlElement request)
        {
            X509CertificateParser parser = new X509CertificateParser();
            List<X509Certificate> chain = new List<X509Certificate>();
            foreach (XmlNode certificate in request.SelectNodes(".//*[local-name()='X509Certificate']"))
                chain.Add(parser.ReadCertificate(Convert.FromBase64String(certificate.InnerText)));
            PdfReader reader = new PdfReader(Convert.FromBase64String(Find(request, "Document").InnerText));
            MemoryStream output = new MemoryStream();
            PdfSignatureAppearance sap = PdfStamper.CreateSignature(reader, output, '\0', null, true).SignatureAppearance;
            sap.SetCrypto(null, chain.ToArray(), null, null);
            sap.CryptoDictionary = new PdfSignature(PdfName.AdobePpkms, PdfName.AdbePkcs7Sha1) { Date = new PdfDate(DateTime.Now) };
            System.util.NullValueDictionary<PdfName, int> exclusions = new System.util.NullValueDictionary<PdfName, int>();
            exclusions[PdfName.Contents] = 0x4000 * 2 + 2;
            sap.PreClose(exclusions);
            byte[] hash = SHA1.Create().ComputeHash(sap.RangeStream);
            string id = Guid.NewGuid().ToString("N");
            pending[id] = sap;
            outputs[id] = output;
            return Reply("HashResponse", request, "<Message>Success</Message><Hash>" + Convert.ToBase64String(hash) + "</Hash><DocumentID>" + id + "</DocumentID>");
        }

        private string Assemble(XmlElement request)
        {
            string id = Find(request, "DocumentID").InnerText;
            PdfSignatureAppearance sap;
            MemoryStream output;
            if (!pending.TryRemove(id, out sap) || !outputs.TryRemove(id, out output))
                throw new InvalidDataException("unknown document " + id);
            byte[] contents = new byte[0x4000];
            byte[] signature = Convert.FromBase64String(Find(request, "Signature").InnerText);
            Array.Copy(signature, contents, signature.Length);
            PdfDictionary update = new PdfDictionary();
            update.Put(PdfName.Contents, new PdfString(contents).SetHexWriting(true));
            sap.Close(update);
            return Reply("AssemblyResponse", request, "<Message>Success</Message><Document>" + Convert.ToBase64String(output.ToArray()) + "</Document>");
        }

        private string EmptyField(XmlElement request)
        {
            PdfReader reader = new PdfReader(Convert.FromBase64String(Find(request, "Document").InnerText));
            MemoryStream output = new MemoryStream();
            PdfStamper stamper = new PdfStamper(reader, output, '\0', true);
            PdfFormField field = PdfFormField.CreateSignature(stamper.Writer);
            field.FieldName = "Signature" + (reader.AcroFields.GetBlankSignatureNames().Count + reader.AcroFields.GetSignatureNames().Count + 1);
            field.SetWidget(new Rectangle(36, 36, 236, 96), PdfAnnotation.HighlightInvert);
            field.Flags = PdfAnnotation.FLAGS_PRINT;
            stamper.AddAnnotation(field, 1);
            stamper.Close();
            return Reply("EmptySigFieldResponse", request, "<Message>Success</Message><Document>" + Convert.ToBase64String(output.ToArray()) + "</Document>");
        }

        /// <summary>The signing module's reply: its attributes, prefixed, copy the request's.</summary>
        private static string Reply(string name, XmlElement request, string children)
        {
            return "<ns4:" + name + " xmlns:ns4=\"" + SigningNs + "\" ns4:ProfileID=\"" + request.GetAttribute("ProfileID", SigningNs) +
                "\" ns4:ResponseStatus=\"Success\" ns4:RequestID=\"" + request.GetAttribute("RequestID", SigningNs) + "\">" + children + "</ns4:" + name + ">";
        }

        private string Certify(XmlElement request)
        {
            List<string> rdns = new List<string>();
            foreach (XmlNode entry in request.SelectNodes(".//*[local-name()='RDNEntry']"))
                rdns.Add(Find(entry, "RDN").InnerText + "=" + Find(entry, "RDNValue").InnerText);
            if (rdns.Count == 0)
                throw new InvalidDataException("no subject");
            X509Certificate issued = Issue(string.Join(",", rdns), NewKey().Public, authority.Certificate.SubjectDN, authority.Key, false, 1);
            StringBuilder items = new StringBuilder();
            foreach (XmlNode item in request.SelectNodes(".//*[local-name()='ResponseItemID']"))
            {
                string value = item.InnerText == "CERTIFICATE" ? Convert.ToBase64String(issued.GetEncoded())
                    : item.InnerText == "EXPIRY_DATE" ? issued.NotAfter.ToLocalTime().ToString() : null;
                if (value != null)
                    items.Append("<ns2:ResponseItem><ns2:ResponseItemID>" + item.InnerText + "</ns2:ResponseItemID><ns2:Value><ns2:Data>" + value + "</ns2:Data></ns2:Value></ns2:ResponseItem>");
            }
            return "<ns2:CertificateResponse xmlns:ns2=\"" + CertificationNs + "\" ns2:ProfileID=\"" + request.GetAttribute("ProfileID") +
                "\" ns2:ResponseStatus=\"SUCCESS\"><ns2:Assertion>" + items + "</ns2:Assertion></ns2:CertificateResponse>";
        }

        private string Verify(XmlElement request)
        {
            bool cv = Find(request, "CV") != null;
            StringBuilder infos = new StringBuilder();
            bool allValid = true;
            X509CertificateParser parser = new X509CertificateParser();
            foreach (XmlNode item in request.SelectNodes(cv ? ".//*[local-name()='CertificateInfo']" : ".//*[local-name()='SignatureInfo']"))
            {
                bool valid;
                string id = Find(item, "Id").InnerText;
                if (cv)
                    valid = Trusted(parser.ReadCertificate(Convert.FromBase64String(Find(item, "Certificate").InnerText)));
                else
                {
                    AcroFields fields = new PdfReader(Convert.FromBase64String(Find(item, "Base64Value").InnerText)).AcroFields;
                    IList<string> names = fields.GetSignatureNames();
                    valid = names.Count > 0;
                    foreach (string name in names)
                    {
                        PdfPkcs7 pkcs7 = fields.VerifySignature(name);
                        valid &= pkcs7.Verify() && Trusted(pkcs7.SigningCertificate);
                    }
                }
                allValid &= valid;
                infos.Append("<VerifyInfo AssertionStatus=\"" + (valid ? "Valid" : "Invalid") + "\" Id=\"" + SecurityElement.Escape(id) + "\"/>");
            }
            return "<VerifyResponse ResponseID=\"" + Guid.NewGuid().ToString("N") + "\" ResponseType=\"" + (cv ? "CV" : "SV") + "\">" +
                "<ResultMajor>Success</ResultMajor><ResultMinor/><ErrorCode>0</ErrorCode><ContentsVerifyResult><ContentVerifyInfo OverallAssertionStatus=\"" +
                (allValid ? "Trusted" : "NotTrusted") + "\">" + infos + "</ContentVerifyInfo></ContentsVerifyResult></VerifyResponse>";
        }

        private bool Trusted(X509Certificate certificate)
        {
            return authority.Issued(certificate) && certificate.IsValidNow;
        }

        private static XmlElement Find(XmlNode node, string localName)
        {
            return (XmlElement)node.SelectSingleNode(".//*[local-name()='" + localName + "']");
        }

        public static AsymmetricCipherKeyPair NewKey()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        public static X509Certificate Issue(string subject, AsymmetricKeyParameter key, X509Name issuer, AsymmetricKeyParameter issuerKey, bool ca, int years)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetIssuerDN(issuer);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(years));
            generator.SetPublicKey(key);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(ca));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(ca ? KeyUsage.KeyCertSign | KeyUsage.CrlSign : KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", issuerKey, Random));
        }
    }
}
