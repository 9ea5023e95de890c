using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The preferences dialog. Declared for its callers; issue 11 completes it.
    /// </summary>
    public class PreferencesForm : Form
    {
        public PDFSnSPreferences Preferences { get; set; }
    }
}
