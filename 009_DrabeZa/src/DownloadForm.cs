/*
 * Dialog that downloads one URL into the temporary folder under the file name of the URL's path.
 * The download starts when the form is first shown, and its progress drives the bar. On
 * completion, DialogResult becomes OK only if there was no error and no cancellation, and setting
 * it closes the dialog. Closing the form any other way cancels the download.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace DrabeZa
{
    /// <summary>Downloads a file to the temporary folder and shows the progress</summary>
    public class DownloadForm : Form
    {
        private readonly string _url;
        private readonly WebClient _client = new WebClient();
        private ProgressBar progressBar;

        /// <summary>The path the file is downloaded to</summary>
        public string DestinationPath { get; private set; }

        public DownloadForm(string url)
        {
            _url = url;
            // The query string is not part of LocalPath, so it never reaches the file name. A file
            // already at that path is overwritten.
            DestinationPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(url).LocalPath));

            progressBar = new ProgressBar { Dock = DockStyle.Fill };
            Controls.Add(progressBar);
            ClientSize = new System.Drawing.Size(360, 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Downloading...";

            // The download starts on the UI thread in OnShown, so WebClient raises these events
            // there and the bar can be set directly.
            _client.DownloadProgressChanged += (s, e) => progressBar.Value = e.ProgressPercentage;
            _client.DownloadFileCompleted += Client_DownloadFileCompleted;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _client.DownloadFileAsync(new Uri(_url), DestinationPath);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DialogResult = e.Error == null && !e.Cancelled ? DialogResult.OK : DialogResult.Cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _client.CancelAsync();
            base.OnFormClosing(e);
        }
    }
}
