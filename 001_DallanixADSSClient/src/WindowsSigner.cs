/*
 * Finds a signing certificate in the current user's personal store, checks its key usage, builds
 * its chain without revocation checks and produces a CMS signature over supplied bytes. The two
 * constructors differ only in how they look up the certificate; both end with the signer
 * certificate, a chain that is null if the build fails, and empty attribute dictionaries. Sign
 * then reads that state, adds the caller's signed and unsigned attributes by OID, and returns the
 * encoded SignedCms with the input bytes attached as content.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;

namespace Dallanix.ADSS.Client
{
    public class WindowsSigner
    {
        private X509Certificate2 _signerCert;
        private List<X509Certificate2> _cert_chain;

        /// <summary>
        /// Keys are attribute OID strings and values are their encoded bytes; Sign wraps each pair
        /// in a Pkcs9AttributeObject.
        /// </summary>
        private Dictionary<string, byte[]> _signed_attributes;
        private Dictionary<string, byte[]> _unsigned_attributes;

        public X509Certificate2 SignerCert
        {
            get { return _signerCert; }
        }

        public List<X509Certificate2> CertChain
        {
            get { return _cert_chain; }
        }

        public Dictionary<string, byte[]> SignedAttributes
        {
            get { return _signed_attributes; }
            set { _signed_attributes = value; }
        }

        public Dictionary<string, byte[]> UnsignedAttributes
        {
            get { return _unsigned_attributes; }
            set { _unsigned_attributes = value; }
        }

        /// <summary>
        /// Only version 3 certificates are checked. They pass if key usage has non-repudiation or
        /// digital signature, and throw otherwise. Any other version returns true without a check,
        /// so the method either returns true or throws.
        /// </summary>
        private bool IsValid(X509Certificate2 cert)
        {
            //We only process cert v3
            if (3 == cert.Version)
            {
                // Looks up the key usage extension by its OID; if it is missing or not parsed as
                // an X509KeyUsageExtension, it counts as absent.
                X509KeyUsageExtension key_usage = cert.Extensions["2.5.29.15"] as X509KeyUsageExtension;
                if (key_usage == null)
                {
                    throw new CertificateValidationException("No keyUsage extension found.");
                }
                else if ((!((key_usage.KeyUsages & X509KeyUsageFlags.NonRepudiation) == X509KeyUsageFlags.None)) || (!((key_usage.KeyUsages & X509KeyUsageFlags.DigitalSignature) == X509KeyUsageFlags.None)))
                {
                    //We should be fine here
                }
                else
                {
                    throw new CertificateValidationException("KeyUsage does not contain non repudiation or digital signature.");
                }
            }

            // Never returns false, so the assignments guarded by this call always happen once it
            // returns.
            return true;
        }

        public WindowsSigner(String alias)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certcol = store.Certificates;

            //First by subject name
            certcol = certcol.Find(X509FindType.FindBySubjectName, alias, false);
            // Only when the subject-name search finds nothing is the alias tried again as a
            // thumbprint against the full store.
            if (certcol.Count == 0)
            {
                //Not found?
                //Attempt by thumbprint
                certcol = store.Certificates;
                certcol = certcol.Find(X509FindType.FindByThumbprint, alias, false);
                if (certcol.Count == 0)
                {
                    throw new SignerNotFoundException("Could not find a signer with this alias or thumbprint.");
                }
            }

            // When several certificates match, the first one in the collection is used.
            if (this.IsValid(certcol[0]))
            {
                _signerCert = certcol[0];
            }

            X509Chain chain = new X509Chain();
            // Revocation is not checked, so the chain can build without network access to
            // revocation data.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

            // If the build fails, _cert_chain stays null and Sign attaches only the signer
            // certificate.
            if (chain.Build(_signerCert))
            {
                _cert_chain = new List<X509Certificate2>();
                //The chain includes the signer cert
                foreach (X509ChainElement certelem in chain.ChainElements)
                {
                    _cert_chain.Add(certelem.Certificate);
                }
            }

            store.Close();
            _signed_attributes = new Dictionary<string, byte[]>();
            _unsigned_attributes = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Uses the given certificate only for its subject DN and signs with the first store
        /// certificate that has that DN, which may differ from the one passed in.
        /// </summary>
        public WindowsSigner(X509Certificate2 signerCert)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certcol = store.Certificates;

            //By subject distinguished name
            certcol = certcol.Find(X509FindType.FindBySubjectDistinguishedName, signerCert.Subject, false);
            if (certcol.Count == 0)
            {
                //Not found?
                throw new SignerNotFoundException("Could not find a signer.");
            }

            if (this.IsValid(certcol[0]))
            {
                _signerCert = certcol[0];
            }      

            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

            if (chain.Build(_signerCert))
            {
                _cert_chain = new List<X509Certificate2>();
                //The chain includes the signer cert
                foreach (X509ChainElement certelem in chain.ChainElements)
                {
                    _cert_chain.Add(certelem.Certificate);
                }
            }

            store.Close();
            _signed_attributes = new Dictionary<string, byte[]>();
            _unsigned_attributes = new Dictionary<string, byte[]>();
        }

        public byte[] Sign(byte[] hash)
        {
            // The bytes are embedded as the content of the message because the SignedCms is not
            // detached, so the encoded result carries them.
            ContentInfo ci = new ContentInfo(hash);
            SignedCms cms = new SignedCms(ci, false);
            CmsSigner cs = new CmsSigner(_signerCert);

            // The chain list is only a flag here: the include option decides which certificates
            // CmsSigner itself adds to the message.
            if (_cert_chain == null)
            {
                //At least attach the signer cert!
                cs.IncludeOption = X509IncludeOption.EndCertOnly;
            }
            else
            {
                //Don't add the root
                cs.IncludeOption = X509IncludeOption.ExcludeRoot;
            }

            if (_signed_attributes != null)
            {
                foreach (KeyValuePair<string, byte[]> pair in _signed_attributes)
                {
                    // Signed attributes are covered by the signature; unsigned ones are attached
                    // after signing and are not.
                    cs.SignedAttributes.Add(new Pkcs9AttributeObject(pair.Key, pair.Value));
                }
            }

            if (_unsigned_attributes != null)
            {
                foreach (KeyValuePair<string, byte[]> pair in _unsigned_attributes)
                {
                    cs.UnsignedAttributes.Add(new Pkcs9AttributeObject(pair.Key, pair.Value));
                }
            }

            // Passing false for silent lets the platform show prompts, such as a PIN dialog, if
            // the key needs one.
            cms.ComputeSignature(cs, false);
            return cms.Encode();
        }


    }
}
