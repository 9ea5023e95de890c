using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using PDFSnSLib;

namespace PDFSnS.Tests
{
    /// <summary>A test CA and signer, installed in the current user's stores, and test PDFs.</summary>
    public static class TestPki
    {
        private static readonly SecureRandom Random = new SecureRandom();
        private static AsymmetricCipherKeyPair caKey;
        private static Org.BouncyCastle.X509.X509Certificate caCert;

        public const string SignerName = "PDFSnS Test Signer";

        /// <summary>The signer's certificate with its private key; the CA is trusted.</summary>
        public static X509Certificate2 Signer { get; private set; }

        static TestPki()
        {
            caKey = NewKey();
            caCert = Issue("CN=PDFSnS Test CA", caKey, "CN=PDFSnS Test CA", caKey.Private, true);
            AsymmetricCipherKeyPair signerKey = NewKey();
            Org.BouncyCastle.X509.X509Certificate signerCert = Issue("CN=" + SignerName, signerKey, "CN=PDFSnS Test CA", caKey.Private, false);

            Pkcs12Store pfx = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
            pfx.SetKeyEntry("signer", new AsymmetricKeyEntry(signerKey.Private), new[] { new X509CertificateEntry(signerCert) });
            string pfxPath = Path.Combine(Path.GetTempPath(), "pdfsns-signer.pfx");
            using (FileStream stream = new FileStream(pfxPath, FileMode.Create))
                pfx.Save(stream, "test".ToCharArray(), Random);
            Signer = new X509Certificate2(pfxPath, "test", X509KeyStorageFlags.Exportable);

            Remove(StoreName.My, SignerName);
            Remove(StoreName.Root, "PDFSnS Test CA");
            // Mono keeps a store certificate's private key only when its certificate manager adds it.
            Process.Start(new ProcessStartInfo("certmgr", "-add -c -p test My \"" + pfxPath + "\"") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            root.Open(OpenFlags.ReadWrite);
            root.Add(new X509Certificate2(caCert.GetEncoded()));
            root.Close();
        }

        /// <summary>Takes out what earlier runs left in a store.</summary>
        private static void Remove(StoreName name, string subject)
        {
            X509Store store = new X509Store(name, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectName, subject, false));
            store.Close();
        }

        private static AsymmetricCipherKeyPair NewKey()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        private static Org.BouncyCastle.X509.X509Certificate Issue(string subject, AsymmetricCipherKeyPair key, string issuer, AsymmetricKeyParameter issuerKey, bool ca)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetIssuerDN(new X509Name(issuer));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(key.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(ca));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(ca
                ? KeyUsage.KeyCertSign | KeyUsage.CrlSign
                : KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", issuerKey, Random));
        }

        /// <summary>A PDF of the given number of pages, its text uncompressed.</summary>
        public static string MakePdf(string folder, int pages = 1)
        {
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".pdf");
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream).CompressionLevel = PdfStream.NO_COMPRESSION;
                document.Open();
                for (int page = 1; page <= pages; page++)
                {
                    if (page > 1)
                        document.NewPage();
                    document.Add(new Paragraph("Hello page " + page));
                }
                document.Close();
            }
            return path;
        }

        /// <summary>Sets the library's licence state as an activated licence check leaves it.</summary>
        public static void Licensed(bool licensed = true)
        {
            SetStatic("_licStat", licensed ? "Activated" : "NotSet");
            SetStatic("_licUsage", licensed ? "Desktop" : "NotSet");
        }

        private static void SetStatic(string name, string value)
        {
            FieldInfo field = typeof(PDFSnSManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            field.SetValue(null, Enum.Parse(field.FieldType, value));
        }
    }
}
