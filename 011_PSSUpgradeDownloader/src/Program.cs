using System;
using System.Windows.Forms;

namespace PSSUpgradeDownloader
{
    static class Program
    {
        /// <summary>
        /// Started by the upgrade form of PDF Sign&amp;Seal with the download URL and the upgrade id:
        /// downloads the upgrade and, once it is downloaded, offers to install it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PSSUpgradeDownloadProgressForm progressForm = new PSSUpgradeDownloadProgressForm();
            progressForm.UpgradeDownloadUrl = args[0];
            progressForm.UpgradeID = long.Parse(args[1]);
            progressForm.ShowDialog();

            if (progressForm.IsDownloaded)
            {
                PSSUpgradeDownloadedForm downloadedForm = new PSSUpgradeDownloadedForm();
                downloadedForm.UpgradeID = progressForm.UpgradeID;
                downloadedForm.DownloadedZIPFilePath = progressForm.DownloadedZIPFilePath;
                downloadedForm.ShowDialog();
            }
        }
    }
}
