using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFSnS.XML;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// The signing dialog: signing settings, certification, pages and where the signed file goes.
    /// Declared for its callers; issue 9 completes it.
    /// </summary>
    public class PDFSnSSigningfrm : Form
    {
        public PDFSnSSigningfrm(SigningSettings signingSettings)
        {
            SigningSettings = signingSettings;
        }

        public PDFSnSSigningfrm(SigningSettings signingSettings, bool isSignNSeal)
            : this(signingSettings)
        {
            IsSignNSeal = isSignNSeal;
        }

        public SigningSettings SigningSettings { get; set; }

        public bool IsSignNSeal { get; set; }

        public bool SignMultiplePDFs { get; set; }

        public string FileName { get; set; }

        public bool AllowCertify { get; set; }

        public PdfDocument.CertifyLevel CertifyLevel { get; set; }

        public int PageCount { get; set; }

        public List<SignatureField> sigFields { get; set; }

        public string DestLocation { get; set; }

        public string SameOutputFileFound { get; set; }

        public bool OverWrite { get; set; }

        public string NewLocation { get; set; }

        public void ShowOpenPDFButton(bool show)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
