using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Runs a long job on a background worker while it shows the job's progress. Declared for its
    /// callers; issue 11 completes it.
    /// </summary>
    public class AsyncProgressForm : Form
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public int ProgressMaxValue { get; set; }

        public void Start(DoWorkEventHandler doWork)
        {
            throw new NotImplementedException("issue 11");
        }
    }
}
