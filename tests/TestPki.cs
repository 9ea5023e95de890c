/*
 * Builds a throwaway certificate authority and one signer for tests, and places both in the
 * current user's certificate stores: the CA goes in Root and the signer, with its private key, in
 * My. The static constructor runs the whole setup once, before any member is first used. It
 * creates a self-signed CA, clears the old signer, replaces the trusted CA and then installs a new
 * signer issued by that CA. The other members generate RSA keys and certificates, write small test
 * PDFs, and set the library's private licence fields through reflection. One SecureRandom is
 * shared by all of them.
 */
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
        /// <summary>
        /// Shared by key generation, serial numbers, certificate signing and the PFX encryption.
        /// </summary>
        public static readonly SecureRandom Random = new SecureRandom();

        public const string SignerName = "PDFSnS Test Signer";

        static TestPki()
        {
            // The CA certificate is self-signed: its subject and issuer are the same name, and it
            // is signed with its own private key.
            AsymmetricCipherKeyPair caKey = NewKey();
            Org.BouncyCastle.X509.X509Certificate caCert = Issue("CN=PDFSnS Test CA", caKey.Public, "CN=PDFSnS Test CA", caKey.Private, true);
            // The old signer is removed first so that Install finds nothing usable and issues a
            // new signer under this run's CA key. A leftover signer would still pass Usable, but
            // it would chain to a CA that Trust has just replaced.
            Remove(StoreName.My, SignerName);
            Trust(caCert);
            Install(SignerName, key => Issue("CN=" + SignerName, key.Public, "CN=PDFSnS Test CA", caKey.Private, false));
        }

        /// <summary>Takes out what earlier runs left in a store.</summary>
        public static void Remove(StoreName name, string subject)
        {
            // The search uses validOnly false, so expired or untrusted leftovers are matched and
            // removed as well.
            X509Store store = new X509Store(name, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectName, subject, false));
            store.Close();
        }

        /// <summary>Makes a CA trusted, in place of what earlier runs left under its name.</summary>
        public static void Trust(Org.BouncyCastle.X509.X509Certificate ca)
        {
            // Only the first CN value of the subject is used as the name to clear from Root.
            Remove(StoreName.Root, ca.SubjectDN.GetValueList(X509Name.CN)[0].ToString());
            X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            root.Open(OpenFlags.ReadWrite);
            root.Add(new X509Certificate2(ca.GetEncoded()));
            root.Close();
        }

        /// <summary>
        /// Puts a signer with its private key into the current user's My store, as Mono's certificate manager
        /// adds a PFX. Mono's store now and then keeps a private key that it can't read back (a few in a
        /// hundred): such a signer is made anew.
        /// </summary>
        public static void Install(string name, Func<AsymmetricCipherKeyPair, Org.BouncyCastle.X509.X509Certificate> issue)
        {
            // Usable is checked before each attempt, so a signer that already works gets no new
            // attempt. After five failed attempts the method returns without an error.
            for (int attempt = 0; attempt < 5 && !Usable(name); attempt++)
            {
                Remove(StoreName.My, name);
                AsymmetricCipherKeyPair key = NewKey();
                // The PFX holds one key entry with a single-certificate chain. It is DER-encoded
                // and protected with the password that certmgr is given below.
                Pkcs12Store pfx = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
                pfx.SetKeyEntry("signer", new AsymmetricKeyEntry(key.Private), new[] { new X509CertificateEntry(issue(key)) });
                string path = Path.Combine(Path.GetTempPath(), "pdfsns-signer.pfx");
                using (FileStream stream = new FileStream(path, FileMode.Create))
                    pfx.Save(stream, "test".ToCharArray(), Random);
                // WaitForExit is needed so that the next Usable check sees the certificate that
                // certmgr has just added.
                Process.Start(new ProcessStartInfo("certmgr", "-add -c -p test My \"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            }
        }

        private static bool Usable(string name)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectName, name, false);
            store.Close();
            try
            {
                // Usable only when exactly one certificate matches and its private key can be read
                // as RSA with the private exponent present. A missing key, a key that isn't RSA or
                // a failed export throws, and the catch turns that into false.
                return found.Count == 1 && ((System.Security.Cryptography.RSA)found[0].PrivateKey).ExportParameters(true).D != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static AsymmetricCipherKeyPair NewKey()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            // Every key is a new 2048-bit RSA pair.
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        /// <summary>A certificate; its AIA, CRL distribution point and Adobe timestamp extensions point at the URLs given, its policies extension names the policy given.</summary>
        public static Org.BouncyCastle.X509.X509Certificate Issue(string subject, AsymmetricKeyParameter key, string issuer, AsymmetricKeyParameter issuerKey, bool ca,
            string ocspUrl = null, string crlUrl = null, string tsaUrl = null, string policy = null)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // A random 64-bit probable prime is positive and gives each certificate a different
            // serial, including ones issued again for the same subject.
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetIssuerDN(new X509Name(issuer));
            // The validity window opens a day in the past and closes a year ahead.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(key);
            // Basic constraints and key usage are both critical. A CA may only sign certificates
            // and CRLs, while a signer gets digital signature, non-repudiation and key
            // encipherment.
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(ca));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(ca
                ? KeyUsage.KeyCertSign | KeyUsage.CrlSign
                : KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment));
            if (ocspUrl != null)
            {
                // The authority information access entry names the OCSP responder as a URI.
                generator.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
                    new AccessDescription(AccessDescription.IdADOcsp, new GeneralName(GeneralName.UniformResourceIdentifier, ocspUrl))));
                generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(
                    new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, crlUrl))), null, null) }));
            }
            if (policy != null)
                generator.AddExtension(X509Extensions.CertificatePolicies, false, new CertificatePolicies(new PolicyInformation(new Org.BouncyCastle.Asn1.DerObjectIdentifier(policy))));
            if (tsaUrl != null)
                generator.AddExtension("1.2.840.113583.1.1.9.1", false, new Org.BouncyCastle.Asn1.DerSequence(new Org.BouncyCastle.Asn1.DerInteger(1), new GeneralName(GeneralName.UniformResourceIdentifier, tsaUrl)));
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", issuerKey, Random));
        }

        /// <summary>A PDF of the given number of pages, its text uncompressed.</summary>
        public static string MakePdf(string folder, int pages = 1)
        {
            // A random GUID name, so repeated calls never overwrite each other in the same folder.
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".pdf");
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                // With compression off, each page's text sits as plain bytes in the file.
                PdfWriter.GetInstance(document, stream).CompressionLevel = PdfStream.NO_COMPRESSION;
                document.Open();
                for (int page = 1; page <= pages; page++)
                {
                    // The first page exists once the document is opened; each later page needs
                    // NewPage before its paragraph.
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
            // Both fields are enums, and each name is parsed into its field's own enum type.
            SetStatic("_licStat", licensed ? "Activated" : "NotSet");
            SetStatic("_licUsage", licensed ? "Desktop" : "NotSet");
        }

        private static void SetStatic(string name, string value)
        {
            // GetField returns null when no private static field has this name, and SetValue then
            // throws.
            FieldInfo field = typeof(PDFSnSManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            field.SetValue(null, Enum.Parse(field.FieldType, value));
        }
    }
}
