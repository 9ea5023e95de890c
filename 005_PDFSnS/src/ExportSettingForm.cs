using System.Windows.Forms;
using NLog;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Exports the preferences to a file. Declared for its callers; issue 11 completes it.
    /// </summary>
    public class ExportSettingForm : Form
    {
        public Logger Loger { get; set; }

        public PDFSnSPreferences Preferences { get; set; }
    }
}
