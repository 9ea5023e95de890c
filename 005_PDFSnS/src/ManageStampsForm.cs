using System.Collections.Generic;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Lists the custom stamps, to rename and remove them. Declared for its callers; issue 10
    /// completes it.
    /// </summary>
    public class ManageStampsForm : Form
    {
        public List<Stamp> Stamps { get; set; }
    }
}
