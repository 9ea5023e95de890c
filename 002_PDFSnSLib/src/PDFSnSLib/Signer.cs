/*
 * Abstract signer: subclasses supply the signer certificate, its chain, and signed and unsigned
 * attributes as byte arrays keyed by string. Sign turns the data into a signature value under the
 * given algorithm.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    /// <summary>Makes the signature value with a signer's key.</summary>
    public abstract class Signer
    {
        protected X509Certificate2 m_signerCert;
        protected List<X509Certificate2> m_certChain;
        protected Dictionary<string, byte[]> m_SignedAtt;
        protected Dictionary<string, byte[]> m_UnsignedAtt;

        public abstract X509Certificate2 SignerCert { get; }

        public abstract List<X509Certificate2> CertChain { get; }

        public abstract Dictionary<string, byte[]> SignedAttributes { get; set; }

        public abstract Dictionary<string, byte[]> UnsignedAttributes { get; set; }

        public abstract byte[] Sign(byte[] data, SignatureAlgorithms sa);
    }
}
