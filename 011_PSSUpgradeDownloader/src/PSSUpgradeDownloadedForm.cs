/*
 * Handles the step after a download: the upgrade is finalized by ID, and the user can then extract
 * and run the installer. Load reloads preferences and calls FinalizeUpgrade with UpgradeID,
 * logging any failure without stopping the form. Install now waits until no PDFSnS process is
 * running, extracts the ZIP from DownloadedZIPFilePath into a folder beside it, and starts the
 * installer found there. _AskForConfirmation decides whether closing the form first asks the user
 * to confirm cancelling.
 */
using System;
using System.Windows.Forms;

namespace PSSUpgradeDownloader
{
    public partial class PSSUpgradeDownloadedForm : Form
    {
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        NLog.Logger _logger;
        /// <summary>
        /// Cleared only on the Install now path, so that path closes without a prompt; every other
        /// close asks first.
        /// </summary>
        bool _AskForConfirmation = true;

        #region Input Properties
        private long _UpgradeID;
        public long UpgradeID { get { return _UpgradeID; } set { _UpgradeID = value; } }

        private string _DownloadedZIPFilePath;
        public string DownloadedZIPFilePath { get { return _DownloadedZIPFilePath; } set { _DownloadedZIPFilePath = value; } }

        private string _ExtractedFolder;
        public string ExtractedFolder { get { return _ExtractedFolder; } set { _ExtractedFolder = value; } }
        #endregion

        #region Ctor
        public PSSUpgradeDownloadedForm()
        {
            InitializeComponent();

            _logger = NLog.LogManager.GetCurrentClassLogger();

            this.Text = PLM["TTL_PUD_DOWNLOAD_COMPLETED"];

            lblDownloadCompleted.Text = PLM["LBL_PUD_DOWNLOAD_COMPLETED"];
            btnInstallNow.Text = "&" + PLM["BTN_PUD_INSTALL_NOW"];
            btnCancel.Text = "&" + PLM["BTN_CANCEL"];
        }
        #endregion

        #region Events
        private void btnInstallNow_Click(object sender, EventArgs e)
        {
            bool blnProcess = false;

            // Repeats for as long as a process named PDFSnS is found and the user acknowledges the
            // message. Any result other than OK abandons the click.
            do
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("PDFSnS");

                if (processes.Length > 0)
                {
                    if (MessageBox.Show(PLM["MSG_PUD_CLOSE_PSS"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    {
                        return;
                    }
                    blnProcess = true;
                }
                else
                {
                    blnProcess = false;
                }
            }
            while (blnProcess);

            //Extract the content of the downloaded ZIP file.
            try
            {
                // The folder takes the ZIP's name without its extension, so
                // ...\Upgrade\PSSUpgrade_5.zip is extracted into ...\Upgrade\PSSUpgrade_5.
                _ExtractedFolder = PDFSnSBizRules.PDFUtils.InstallPath + "\\Upgrade\\" + System.IO.Path.GetFileNameWithoutExtension(_DownloadedZIPFilePath);
                ICSharpCode.SharpZipLib.Zip.FastZip zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                zip.ExtractZip(_DownloadedZIPFilePath, _ExtractedFolder, "");
                _logger.Info("Successfully extracted the Upgrade ZIP file at: " + _ExtractedFolder);
            }
            catch (Exception exc)
            {
                _logger.DebugException("Error occurred while extracting the Upgrade ZIP file.", exc);

                MessageBox.Show(PLM["MSG_PU_DOWNLOADED_FILE_CORRUPT"] + "[216]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // After a failed extraction the form closes with only the warning, skipping the
                // cancel prompt.
                _AskForConfirmation = false;

                Close();
                return;
            }

            // The ExtractedFolder property returns the folder that was just set above.
            System.Diagnostics.Process.Start(ExtractedFolder + "\\PSSUpgradeInstaller.exe");
            _AskForConfirmation = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _AskForConfirmation = true;
            Close();
        }

        private void PSSUpgradeDownloadedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_AskForConfirmation)
                return;

            // Answering No keeps the form open so the user can still install.
            if (MessageBox.Show(PLM["MSG_PUD_CANCEL_INSTALL"], PLM["MSG_TITLE"], MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            _logger.Warn("User canceled the installation of PSS Upgrade.");
        }

        private void PSSUpgradeDownloadedForm_Load(object sender, EventArgs e)
        {
            //This is considered that the upgrade has been downloaded and installed successfully.
            //So lets finalize it.

            try
            {
                // FinalizeUpgrade runs here, on load, before the user chooses to install. It uses
                // the software update link from the freshly loaded preferences.
                PDFSnSBizRules.PreferencesSingleton.Instance.Load();
                PDFSnS.XML.PDFSnSPreferences prefs = PDFSnSBizRules.PreferencesSingleton.Instance.Preferences;

                PDFSnSBizRules.Upgrade.PSSUpgradeManager mngr = new PDFSnSBizRules.Upgrade.PSSUpgradeManager();
                mngr.UpgradeWebServiceLink = prefs.SoftwareUpdateService.Link;

                mngr.FinalizeUpgrade(_UpgradeID);

                _logger.Info("Successfully finalized the upgrade.");
            }
            catch (Exception exc)
            {
                // Failures are only logged at debug level, and the form still opens.
                _logger.DebugException("Exception occurred while finalizing the upgrade.", exc);
            }
        }
        #endregion
    }
}
