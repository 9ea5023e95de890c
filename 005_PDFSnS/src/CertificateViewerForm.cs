using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PDFSnSLib;
using TrustStatus = PDFSnSLib.TrustStatus;

namespace PDFSnS
{
    /// <summary>
    /// Shows a certificate chain with its trust, policy and revocation results. Declared for its
    /// callers; issue 9 completes it.
    /// </summary>
    public class CertificateViewerForm : Form
    {
        public TrustStatus TrustStatus { get; set; }

        /// <summary>
        /// The chain from the root down to the certificate.
        /// </summary>
        public List<X509Certificate2> CertChain { get; set; }

        public X509ChainStatus[] ChainStatus { get; set; }

        public PolicyCheckingResult[] PolicyCheckingResults { get; set; }

        /// <summary>
        /// The time at which the chain was validated.
        /// </summary>
        public DateTime DateTime { get; set; }

        public SignatureClock DateTimeFrom { get; set; }

        public RevocationDetailSource RevocationDetailFrom { get; set; }

        public Dictionary<X500DN, RevocationDetail> RevDetails { get; set; }
    }
}
