using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The watermark dialog: text or image, where it goes and on which pages, with a preview of
    /// the current page. Declared for its callers; issue 10 completes it.
    /// </summary>
    public class WatermarkFrom : Form
    {
        public PDFRenderer PdfRenderer { get; set; }

        public PDFSnSPreferences Preferences { get; set; }

        public int CurrentPage { get; set; }

        public WatermarkSetting WaternarkSetting { get; set; }
    }
}
