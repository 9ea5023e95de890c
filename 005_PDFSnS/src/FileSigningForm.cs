using System.Windows.Forms;
using NLog;

namespace PDFSnS
{
    /// <summary>
    /// Signs or seals files of any kind into a signed (.sgn) or sealed (.sec) file. Declared for
    /// its callers; issue 11 completes it.
    /// </summary>
    public class FileSigningForm : Form
    {
        private Logger _logger;

        public FileSigningForm(Logger logger)
        {
            _logger = logger;
        }
    }
}
