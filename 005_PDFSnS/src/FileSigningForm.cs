using System.Windows.Forms;
using NLog;

namespace PDFSnS
{
    /// <summary>
    /// Signs or seals files of any kind into a signed (.sgn) or sealed (.sec) file. Declared for
    /// its callers; issue 11 completes it.
    /// </summary>
    public enum SigningOption { NormalSigning, SignAndEncrypt }

    public class FileSigningForm : Form
    {
        public SigningOption SignOperation { get; set; }

        public string[] Files { get; set; }

        private Logger _logger;

        public FileSigningForm(Logger logger)
        {
            _logger = logger;
        }
    }
}
