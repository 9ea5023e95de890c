/*
 * Downloads an upgrade package asynchronously and shows its progress in a small dialog. The
 * constructor reads the proxy configuration from the preferences XML and localizes the captions.
 * Load builds the destination path under the install folder and applies any proxy from
 * GetProxyServerDetails to a WebClient before starting the download. WebClient events then drive
 * the progress bar, and the completion handler records success or failure in two flags. Those
 * flags decide whether FormClosing asks the user to confirm cancelling. Callers set
 * UpgradeDownloadUrl before showing the form and read IsDownloaded and DownloadedZIPFilePath after
 * it closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

namespace PSSUpgradeDownloader
{
    public partial class PSSUpgradeDownloadProgressForm : Form
    {
        #region Member variables
        /// <summary>
        /// Static, but reassigned by every constructor call.
        /// </summary>
        private static NLog.Logger _logger;
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;
        private string _Downaloded = "";
        private bool _DownloadCompleted;
        private bool _ErrorOccurred;
        /// <summary>
        /// Deserialized once in the constructor; GetProxyServerDetails reads it later.
        /// </summary>
        private PDFSnS.XML.ConnectionSettings _connection_settings;
        #endregion

        #region Properties
        /// <summary>
        /// True only when the completion handler saw neither an error nor a cancellation.
        /// </summary>
        public bool IsDownloaded { get { return _DownloadCompleted; } }
        #endregion

        #region Input Properties
        private string _UpgradeDownloadUrl;
        public string UpgradeDownloadUrl { get { return _UpgradeDownloadUrl; } set { _UpgradeDownloadUrl = value; } }

        private long _UpgradeID;
        public long UpgradeID { get { return _UpgradeID; } set { _UpgradeID = value; } }
        #endregion

        #region Output Properties
        private string _DestinationPath;
        /// <summary>
        /// Filled in by Load, so it holds the real target path only after the form has been shown.
        /// </summary>
        public string DownloadedZIPFilePath { get { return _DestinationPath; } set { _DestinationPath = value; } }
        #endregion

        private WebClient _WebClient;

        #region Ctor
        public PSSUpgradeDownloadProgressForm()
        {
            InitializeComponent();

            _logger = NLog.LogManager.GetCurrentClassLogger();

            _DownloadCompleted = false;
            _ErrorOccurred = false;

            //Load proxy settings
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(PDFSnS.XML.ConnectionSettings));
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The preferences file and its /PDFSnSPreferences/ConnectionSettings node must exist,
            // or construction of the form fails.
            doc.Load(PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");

            _connection_settings = (PDFSnS.XML.ConnectionSettings)ser.Deserialize(new System.Xml.XmlNodeReader(doc.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));

            _Downaloded = PLM["TTL_PUD_DOWNLOAD"];

            this.Text = "PDF Sign&Seal - 0%" + _Downaloded;

            lblDownloading.Text = PLM["LBL_PUD_DOWNLOADING"];
            // The leading '&' makes the first character of the localized text the Alt-key
            // mnemonic.
            btnMinimize.Text = "&" + PLM["BTN_PUD_MINIMIZE"];
            btnCancel.Text = "&" + PLM["BTN_CANCEL"];
        }
        #endregion

        #region Events
        private void PSSUpgradeDownloadProgressForm_Load(object sender, EventArgs e)
        {
            // The URL goes to the log only as the Base64 text of its encrypted bytes.
            _logger.Info("Upgrade download URL: " + Convert.ToBase64String(PDFSnSLib.Policy.EncryptUtils.Encrypt(_UpgradeDownloadUrl)));

            // The file name is the last segment of the URL, so a URL ending in "/PSSUpgrade_5.zip"
            // is saved as InstallPath\Upgrade\PSSUpgrade_5.zip.
            _DestinationPath = PDFSnSBizRules.PDFUtils.InstallPath + "\\Upgrade\\" + System.IO.Path.GetFileName(_UpgradeDownloadUrl);
            _logger.Info("Upgrade to be download at: " + _DestinationPath);
            // WebClient does not create missing folders, so the Upgrade folder is created first;
            // this does nothing if it already exists.
            System.IO.Directory.CreateDirectory(PDFSnSBizRules.PDFUtils.InstallPath + "\\Upgrade");

            _WebClient = new WebClient();
            _WebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            _WebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);


            int port;
            bool bProxy;
            bool bbyPass;
            bool bAuth;
            string host;
            string username;
            string password;

            // If bProxy comes back false, no proxy is set here and the WebClient keeps its default
            // proxy.
            GetProxyServerDetails(out bProxy, out host, out port, out bbyPass, out bAuth, out username, out password);

            if (bProxy)
            {
                WebProxy proxy = new WebProxy(host, port);
                proxy.BypassProxyOnLocal = bbyPass;

                if (bAuth)
                {
                    NetworkCredential credentials = new NetworkCredential(username, password);
                    proxy.UseDefaultCredentials = false;
                    proxy.Credentials = credentials;
                }

                _WebClient.Proxy = proxy;
            }

            Uri uri = new Uri(_UpgradeDownloadUrl);
            // Because the download is started from Load on the UI thread, the progress and
            // completion events are raised back on that thread, so the handlers can touch controls
            // directly.
            _WebClient.DownloadFileAsync(uri, _DestinationPath);

        }

        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches the progress bar's default
            // Maximum. For example, 42 gives the caption "PDF Sign&Seal - 42% " followed by the
            // localized suffix.
            prgDownload.Value = e.ProgressPercentage;
            this.Text = "PDF Sign&Seal - " + e.ProgressPercentage.ToString() + "% " + _Downaloded;
        }

        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // The flags must be set before each Close call, because Close runs FormClosing, which
            // reads them.
            _DownloadCompleted = false;
            if (e.Error != null)
            {
                _logger.Error("Error occurred while downloading the upgrade: " + e.Error.Message);

                MessageBox.Show(PLM["MSG_PU_ERROR_DOWNLOADING_UPGRADE"] + "[215]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting this before Close makes FormClosing skip the cancel prompt after an
                // error.
                _ErrorOccurred = true;
                Close();
                return;
            }

            if (e.Cancelled)
            {
                _logger.Warn("User canceled the upgrade downloading process.");
                Close();
                return;
            }

            // Marking the download complete before Close lets the form close without the
            // confirmation prompt.
            _DownloadCompleted = true;
            _logger.Info("Successfully downloaded the PSS Upgrade.");
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs for the Cancel button, the title-bar close button and the Close calls in the
        /// completion handler. If the user answers anything but Yes while the download is
        /// unfinished, the form stays open. A Yes stops the transfer through CancelAsync.
        /// </summary>
        private void PSSUpgradeDownloadProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_ErrorOccurred)
                return;

            if (!_DownloadCompleted)
            {
                if (MessageBox.Show(PLM["MSG_PUD_CANCEL_DOWNLOAD"], PLM["MSG_TITLE"], MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }

                _WebClient.CancelAsync();
                _DownloadCompleted = false;
            }
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// All outputs start empty or false, so a caller gets usable values even when no proxy is
        /// configured.
        /// </summary>
        private void GetProxyServerDetails(out bool bUseProxy, out string szHost, out int nPort, out bool bByPass, out bool bAuthentication, out string szUsername, out string szPassword)
        {
            szUsername = szPassword = szHost = "";
            nPort = 0;
            bAuthentication = false;
            bByPass = false;

            bUseProxy = _connection_settings.UseProxy;
            if (!bUseProxy)
                return;

            // The SYSTEM type reads the operating system's default proxy; any other type uses the
            // host, port, bypass flag and credentials stored in the custom settings.
            if (_connection_settings.Proxy.Type == PDFSnS.XML.ProxyType.SYSTEM)
            {
                System.Net.IWebProxy sysProxy = System.Net.WebRequest.DefaultWebProxy;
                System.Uri testUri = new System.Uri("http://www.proxytest.example");
                // GetProxy returns the destination URI itself when no proxy applies, so a
                // different URI means a system proxy is configured.
                System.Uri sysProxyUrl = sysProxy.GetProxy(testUri);
                if (sysProxyUrl != testUri)
                {
                    // System proxy server is configured.
                    szHost = sysProxyUrl.Host;
                    nPort = sysProxyUrl.Port;

                    bByPass = sysProxy.IsBypassed(testUri) ? true : false;

                    if (sysProxy.Credentials != null)
                    {
                        // Only credentials that the system proxy offers for Basic authentication
                        // are taken; otherwise bAuthentication stays false.
                        System.Net.NetworkCredential credential = sysProxy.Credentials.GetCredential(testUri, "Basic");
                        if (credential != null)
                        {
                            bAuthentication = true;
                            szUsername = credential.UserName;
                            szPassword = credential.Password;
                        }
                    }
                }
            }
            else
            {
                szHost = _connection_settings.Proxy.CustomSettings.Address;
                nPort = _connection_settings.Proxy.CustomSettings.Port;

                bByPass = _connection_settings.Proxy.CustomSettings.ByPassProxy;
                bAuthentication = _connection_settings.Proxy.CustomSettings.Authentication.Enabled;
                szUsername = _connection_settings.Proxy.CustomSettings.Authentication.UserId;
                szPassword = _connection_settings.Proxy.CustomSettings.Authentication.Password;
            }
        }
        #endregion


    }
}
