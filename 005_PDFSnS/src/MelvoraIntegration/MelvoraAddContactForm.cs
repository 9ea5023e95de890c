using System.Windows.Forms;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// Asks for a new collaboration contact's name and e-mail address. Declared for its callers;
    /// issue 14 completes it.
    /// </summary>
    public class MelvoraAddContactForm : Form
    {
        public string ContactName { get; set; }

        public string EmailAddress { get; set; }
    }
}
