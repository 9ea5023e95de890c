using System;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The sealing dialog: password or certificate encryption and where the sealed file goes.
    /// Declared for its callers; issue 9 completes it.
    /// </summary>
    public class PDFSnSSealingfrm : Form
    {
        public PDFSnSSealingfrm()
        {
        }

        public PDFSnSSealingfrm(bool sealMultiplePDFs)
        {
            SealMultiplePDFs = sealMultiplePDFs;
        }

        public bool SealMultiplePDFs { get; set; }

        public SealingSettings sealingSettings { get; set; }

        public string DestLocation { get; set; }

        public string SameOutputFileFound { get; set; }

        public bool OverWrite { get; set; }

        public string NewLocation { get; set; }

        public void ShowSaveAsButton(bool show)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
