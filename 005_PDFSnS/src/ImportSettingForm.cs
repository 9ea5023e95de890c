using System.Windows.Forms;
using NLog;

namespace PDFSnS
{
    /// <summary>
    /// Imports preferences from an exported file. Declared for its callers; issue 11 completes it.
    /// </summary>
    public class ImportSettingForm : Form
    {
        public Logger Loger { get; set; }
    }
}
