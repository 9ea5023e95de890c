/*
 * Dialog that shows the upgrade the service offers. Download starts PSSUpgradeDownloader.exe from
 * the program's folder with the download URL and upgrade id, then closes the dialog with OK.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace PDFSnSBizRules.Upgrade
{
    /// <summary>Shows the upgrade that the service offers; Download starts the upgrade downloader with its URL and id.</summary>
    public class PSSUpgradeForm : Form
    {
        /// <summary>
        /// Read-only and scrollable, so a long service message can be read but not edited.
        /// </summary>
        private readonly TextBox message = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Left = 12, Top = 12, Width = 396, Height = 120 };

        public string UpgradeMessage { get { return message.Text; } set { message.Text = value; } }
        public string DownloadURL { get; set; }
        public long UpgradeID { get; set; }

        public PSSUpgradeForm()
        {
            Text = PDFUtils.ApplicationName;
            ClientSize = new System.Drawing.Size(420, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Button download = new Button { Text = "Download", Left = 252, Top = 145 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 333, Top = 145 };
            download.Click += Download_Click;
            Controls.AddRange(new Control[] { message, download, cancel });
            // Enter triggers Download and Escape triggers Cancel.
            AcceptButton = download;
            CancelButton = cancel;
        }

        private void Download_Click(object sender, EventArgs e)
        {
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSUpgradeDownloader.exe"), "\"" + DownloadURL + "\" " + UpgradeID);
            DialogResult = DialogResult.OK;
        }
    }
}
