using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Runs a long job on a background worker while it shows the job's progress.
    /// </summary>
    public class AsyncProgressForm : Form
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public int ProgressMaxValue { get; set; }

        /// <summary>
        /// Runs doWork on a worker that reports progress and may be cancelled, and shows the
        /// progress until the worker ends.
        /// </summary>
        public void Start(DoWorkEventHandler doWork)
        {
            Text = Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 70);
            ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Maximum = ProgressMaxValue };
            Controls.Add(bar);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = Description });
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += doWork;
            worker.ProgressChanged += (sender, e) => bar.Value = Math.Min(bar.Maximum, e.ProgressPercentage);
            worker.RunWorkerCompleted += (sender, e) => Close();
            worker.RunWorkerAsync();
            ShowDialog();
        }
    }
}
