/*
 * Runs a login and inbox session with a web server and opens the server's documents in the main
 * window. With a browser engine, the page navigation events drive it: the login URL is tagged with
 * a user-agent query marker, arriving at Inbox.aspx after a login counts as success, the ASP.NET
 * session cookie is then read and the workflow file fetched, and a click on an inbox row becomes a
 * DownloadDocumentTransaction whose result opens in an MDI child form. That child reports back
 * through OnMDIMelvoraChildClose, which either reopens a document or shows this form again on the
 * inbox. Under Mono the constructor builds a panel that does the same login, inbox, open and
 * logout steps with plain HTTP requests. The session cookie, login flag, current document id and
 * last downloaded bytes are static, so every instance shares them.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PDFSnS.MelvoraIntegration.MelvoraTransactions;
using PDFSnS.MelvoraIntegration;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using System.IO;
using Microsoft.Win32;
using PDFSnSBizRules;

namespace PDFSnS.MelvoraIntegration
{
    public partial class MelvoraBrowserForm : Office2007Form
    {
        /// <summary>
        /// Native call that sets a process-wide option for URL requests; ChangeUserAgent passes the
        /// user-agent option together with the new string.
        /// </summary>
        [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
        private static extern int UrlMkSetSessionOption(int dwOption, string
                    pBuffer, int dwBufferLength, int dwReserved);
        const int URLMON_OPTION_USERAGENT = 0x10000001;

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);
        const int INTERNET_OPTION_END_BROWSER_SESSION = 42;

        public void ChangeUserAgent(string Agent)
        {
            // A null Agent throws here when Length is read, before any native call is made.
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, Agent, Agent.Length, 0);
        }

        /// <summary>
        /// Singleton language manager; its indexer turns resource keys into the texts used for the
        /// title, the progress messages and the panel labels.
        /// </summary>
        PSSLanguageManager PLM = PSSLanguageManager.Instance;
        public MelvoraBrowserForm()
        {
            InitializeComponent();
            this.Text = PLM["MELVORA_BROW_FRM_TITLE"];
            
            if (!Directory.Exists(_logsDirectoryPath))
            {
                Directory.CreateDirectory(_logsDirectoryPath);
            }

            // _logger is static, so only the first form built sets up the logging; setting
            // LogManager.Configuration replaces the whole NLog configuration of the process.
            if (_logger == null)
            {
                try
                {
                    LoggingConfiguration loggingConfiguration = new LoggingConfiguration();
                    FileTarget fileTarget = new FileTarget();

                    loggingConfiguration.AddTarget("adocsfile", fileTarget);

                    fileTarget.FileName = "${specialfolder:ApplicationData}/" + PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/Melvora/melvoraLog.log";
                    fileTarget.Layout = "${longdate}> ${logger}> ${level} >>>>> ${message}";

                    // This rule only matches the logger named "MelvoraBrowserForm" at Debug level
                    // or higher, which is the one obtained below.
                    LoggingRule fileLoggingRule = new LoggingRule("MelvoraBrowserForm", LogLevel.Debug, fileTarget);
                    loggingConfiguration.LoggingRules.Add(fileLoggingRule);

                    LogManager.Configuration = loggingConfiguration;

                    _logger = LogManager.GetLogger("MelvoraBrowserForm");
                }
                catch (System.Exception e)
                {
                    MessageBox.Show(e.Message);
                    // The error is shown and then rethrown, so the form is not constructed.
                    throw e;
                }
            }

            _currentWebPagePointer = CurrentWebPagePointer.None;
            // Under Mono the browser control stays hidden and the panel built here takes its
            // place.
            if (!BrowserEngineAvailable)
                BuildLoginPanel();
            _logger.Debug("MelvoraBrowserForm constructor finished successfully.");
        }

        private bool _firstRun = true;
        /// <summary>
        /// Runs before each page load and can cancel it; this is where login state, the Share page
        /// exit and inbox row clicks are recognised.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            MainForm mf = this.ParentForm as MainForm;
            if (mf != null)
                mf.ShowProgressBar(true, PLM["MELVORA_BROW_PROG_MSG_LOAD"]);

            // A login URL without the marker is reloaded with it: ".../Login.aspx" becomes
            // ".../Login.aspx?UserAgent=PSS-Agent" and ".../Login.aspx?a=1" becomes
            // ".../Login.aspx?a=1&UserAgent=PSS-Agent". The unmarked load is cancelled, and the
            // marked one passes through to set _bLoginInProgress. The path is compared in lower
            // case but the marker is case-sensitive.
            if (e.Url.AbsolutePath.ToLower().Contains("/webpages/login.aspx") &&
                (!e.Url.AbsoluteUri.Contains("UserAgent=PSS-Agent")))
            {
                if (e.Url.AbsoluteUri.Contains("?"))
                    this.GotoURL(e.Url + "&UserAgent=PSS-Agent");
                else
                    this.GotoURL(e.Url + "?UserAgent=PSS-Agent");
                e.Cancel = true;
                return;
            }
            else if (e.Url.AbsolutePath.ToLower().Contains("/webpages/login.aspx"))
                _bLoginInProgress = true;

            // Script links reach this handler as URLs whose path holds the script text, so the
            // script's function names are searched for in AbsolutePath.
            if (e.Url.AbsolutePath.Contains("WebForm_PostBackOptions") && e.Url.AbsolutePath.Contains("LoginValidations"))
            {
                _bLoginInProgress = true;
                _logger.Debug("Login process started.");
                if (mf != null)
                    mf.ShowProgressBar(true, PLM["MELVORA_BROW_PROG_MSG_LOGIN"]);
            }

            // Leaving the Share page for a document brings back the open document form instead of
            // loading the page; the Share state is set only by GotoSharePage.
            if (e.Url.AbsolutePath.Contains("/WebPages/OpenDocument.aspx") && _currentWebPagePointer == CurrentWebPagePointer.Share)
            {
                _logger.Debug("Going from Share page back to Inbox.");
                if(mf != null)
                    mf.ShowProgressBar(false);
                this.Visible = false;
                _melvoraPdfForm.Visible = true;
                e.Cancel = true;
                return;
            }

            try
            {
                // An inbox row click is a __doPostBack script link: the navigation is cancelled
                // and the document id is read from the current page's HTML.
                if (e.Url.AbsolutePath.Contains("__doPostBack('gridInbox$ctl00"))
                {
                    e.Cancel = true;
                    string body = this.webBrowser1.DocumentText;
                    int indexOfLink = body.IndexOf(e.Url.AbsolutePath);

                    if (indexOfLink >= 0)
                    {
                        StringBuilder bldr = new StringBuilder();
                        bool found = false;
                        // Walks backward from the link: it first skips to the nearest ')' and then
                        // collects characters until a ':', inserting at the front so the id keeps
                        // its order. For "id:abc12)<a
                        // href=\"javascript:__doPostBack('gridInbox$ctl00" the id is "abc12". With
                        // no ')' before the link, nothing is downloaded.
                        for (; (indexOfLink >= 0) && (indexOfLink < body.Length); indexOfLink--)
                        {
                            if (found)
                            {
                                if (body[indexOfLink] == ':')
                                    break;
                                bldr.Insert(0, body[indexOfLink]);
                            }
                            else if (body[indexOfLink] == ')')
                                found = true;
                        }

                        if (found)
                        {
                            // Only one document form is tracked, so the previous one is closed
                            // before the next download starts.
                            if (_melvoraPdfForm != null)
                                _melvoraPdfForm.Close();

                            _currentDocId = bldr.ToString();

                            DownloadDocumentTransaction trans = new DownloadDocumentTransaction(_logger, _currentDocId);
                            trans.SessionCookie = sessionCookie;
                            // Completion goes to downloadDocumentFinished, which opens the
                            // downloaded PDF.
                            trans.SendReceiveFinished += downloadDocumentFinished;
                            trans.SendReceive(true);
                            (this.MdiParent as MainForm).ShowProgressBar(PLM["MELVORA_BROW_PROG_MSG_DOWNLOAD"]);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
                (this.MdiParent as MainForm).ShowProgressBar();
            }
        }

        /// <summary>
        /// Runs after a page has loaded: it repeats the marker check for a login page that arrived
        /// without it, and decides whether a login that is in progress succeeded.
        /// </summary>
        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            MainForm mf = this.ParentForm as MainForm;
            if (mf != null)
            {
                mf.ShowProgressBar(false);
                mf.ShowProgressBar();
            }

            if (e.Url.AbsolutePath.ToLower().Contains("/webpages/login.aspx") &&
                (!e.Url.AbsoluteUri.Contains("UserAgent=PSS-Agent")))
            {
                if (e.Url.AbsoluteUri.Contains("?"))
                    this.GotoURL(e.Url + "&UserAgent=PSS-Agent");
                else
                    this.GotoURL(e.Url + "?UserAgent=PSS-Agent");
                return;
            }
            else if (_bLoginInProgress)
            {
                if (mf != null)
                    mf.ShowProgressBar(false);

                if (e.Url.AbsolutePath.Contains("Inbox.aspx"))
                {
                    _logger.Debug("Login successful.");

                    _currentWebPagePointer = CurrentWebPagePointer.Inbox;

                    this.ExtractSessionCookie();
                    // On this path the flag stays set and no workflow file is fetched.
                    if (string.IsNullOrEmpty(sessionCookie))
                    {
                        MessageBox.Show("No session cookie available.");
                        return;
                    }
                    // The cookie must already be set, because DownloadWorkflowFile hands
                    // sessionCookie to its transaction.
                    this.DownloadWorkflowFile();
                    _bLoginInProgress = false;
                }
                else
                    _logger.Debug("Login unsuccessful.");
            }
        }

        internal delegate void GotoURLDelegate(string url);
        /// <summary>
        /// Starts a worker thread that runs GotoURL on the browser's UI thread through Invoke; the
        /// progress bar is shown at once on the calling thread, without waiting for that
        /// navigation.
        /// </summary>
        internal void GotoURLAsync(string url, string progressString)
        {
            // Without a browser engine no page can show: the inbox list is read anew instead.
            if (!BrowserEngineAvailable)
            {
                RefreshInbox();
                return;
            }
            Thread thread = new Thread(
                () =>
                {
                    if (this.webBrowser1.InvokeRequired)
                    {
                        _logger.Debug("GotoURLAsync - Invoke required");
                        GotoURLDelegate gotoURLAsyncDelegate = new GotoURLDelegate(this.GotoURL);
                        this.webBrowser1.Invoke(gotoURLAsyncDelegate, new object[] { url });
                        return;
                    }

                    _logger.Debug("GotoURLAsync - Invoke NOT required");
                    this.GotoURL(url);
                }
                );
            thread.Start();
            (this.MdiParent as MainForm).ShowProgressBar(progressString);
        }

        /// <summary>
        /// Inbox and Share pages have their cache entry deleted first, and the no-store header asks
        /// for a fresh copy; an empty or null URL reloads the current page completely.
        /// </summary>
        private void GotoURL(string url)
        {
            if (!String.IsNullOrEmpty(url))
            {
                if (url.ToLower().Contains("/webpages/inbox.aspx") || (url.ToLower().Contains("/webpages/sharedocument.aspx")))
                    WebBrowserHelper.DeleteUrlCacheEntry(url);

                webBrowser1.Navigate(url, null, null, "Cache-Control:no-store\r\n");
            }
            else
                webBrowser1.Refresh(WebBrowserRefreshOption.Completely);
        }

        /// <summary>
        /// Reloads the page without using the cache, whereas RefreshBrowser only reloads if the
        /// cached copy has expired.
        /// </summary>
        public void RefreshBrowserControl()
        {
            webBrowser1.Refresh(WebBrowserRefreshOption.Completely);
        }

        /// <summary>
        /// Reads the page's cookie string: for "a=1; ASP.NET_SessionId=xyz; b=2" it skips past the
        /// first '=' after the name and takes characters up to ';', giving "xyz"; a last cookie
        /// runs to the end of the string.
        /// </summary>
        private void ExtractSessionCookie()
        {
            string cookieVal = webBrowser1.Document.Cookie;

            int index = -1;
            if ((index = cookieVal.IndexOf("ASP.NET_SessionId=")) >= 0)
            {   
                StringBuilder bldr = new StringBuilder();
                bool found = false;
                for (int i = index; i < cookieVal.Length; i++)
                {
                    if (!found)
                    {
                        if (cookieVal[i] == '=')
                            found = true;
                        continue;
                    }

                    if (cookieVal[i] == ';')
                        break;
                    bldr.Append(cookieVal[i]);
                }

                sessionCookie = bldr.ToString();
                _logger.Debug("Session present: " + sessionCookie);
            }
            else
            {
                sessionCookie = null;
                _logger.Debug("Session not present");
            }

        }

        /// <summary>
        /// Adds the session to any Cookie header already on the request: "a=1" becomes
        /// "a=1;ASP.NET_SessionId=xyz". Without a session the request is left as it is.
        /// </summary>
        public void AddSessionCookieToWebRequest(HttpWebRequest request)
        {
            if (string.IsNullOrEmpty(sessionCookie))
                return;

            string cookie = request.Headers.Get("Cookie");
            if (string.IsNullOrEmpty(cookie))
                cookie = "ASP.NET_SessionId=" + sessionCookie;
            else
                cookie = cookie + ";ASP.NET_SessionId=" + sessionCookie;

            request.Headers.Set("Cookie", cookie);
        }

        /// <summary>
        /// Builds a name from the local time (abbreviated month, day, hours, minutes, seconds), the
        /// current document id and the given name, joined by '_'; a null name leaves the result
        /// ending in '_'.
        /// </summary>
        private static string _createLogFileName(string userFileName)
        {
            string strTemp = (userFileName == null) ? string.Empty : userFileName;

            return System.DateTime.Now.ToString("MMMdd_HHmmss_") + _currentDocId + "_" + strTemp;
        }

        /// <summary>
        /// Does nothing unless both the bytes and the info are present; otherwise the main window
        /// opens the document and this form is hidden, even when no form comes back.
        /// </summary>
        private void OpenMelvoraPDF(byte[] pdfBytes, MelvoraDocumentInformation docInfo, SettingsToRestore restoreVals)
        {
            if ((pdfBytes == null) || (docInfo == null))
                return;

            (this.MdiParent as MainForm).ShowProgressBar(false);
            Form form = (this.MdiParent as MainForm).OpenMelvoraPdf(pdfBytes, docInfo, restoreVals);
            if (form != null)
            {
                _melvoraPdfForm = form as MDIMelvoraChildForm;
                // The child keeps a reference to this form so it can report back through
                // OnMDIMelvoraChildClose.
                _melvoraPdfForm.MelvoraBrowserRef = this;
            }

            this.Visible = false;
        }

        /// <summary>
        /// Null bytes mean the document form closed for good: it is forgotten, this form is shown
        /// again and the inbox is reloaded. Other bytes reopen the document with the given
        /// settings.
        /// </summary>
        public void OnMDIMelvoraChildClose(byte[] pdfBytes, MelvoraDocumentInformation docInfo, SettingsToRestore restoreVals)
        {
            if (pdfBytes == null)
            {
                _melvoraPdfForm = null;
                this.Visible = true;
                this.GotoURLAsync(MelvoraURLManager.InboxURLAbsolute, PLM["MELVORA_BROW_PROG_MSG_REFRESH"]);
            }
            else OpenMelvoraPDF(pdfBytes, docInfo, restoreVals);
        }

        public void RefreshBrowser()
        {
            this.webBrowser1.Refresh(WebBrowserRefreshOption.IfExpired);
        }

        /// <summary>
        /// Needs an open document whose info carries a user email; the Share state set here lets
        /// the Navigating handler return to that document when the Share page links to one.
        /// </summary>
        public void GotoSharePage()
        {
            if ((_melvoraPdfForm == null) || (string.IsNullOrEmpty(_melvoraPdfForm.MelvoraDocInfo.UserEmail)))
                return;

            _currentWebPagePointer = CurrentWebPagePointer.Share;
            this.Visible = true;

            this.WindowState = FormWindowState.Maximized;
            this.GotoURLAsync(MelvoraURLManager.ShareURLAbsolute(_melvoraPdfForm.MelvoraDocInfo.DocumentID), "Loading Share ... ");
        }

        /// <summary>
        /// Only document downloads are handled: on success the bytes are kept in the shared field
        /// and opened, and a failure with a message shows an error box; a failure without a message
        /// shows nothing.
        /// </summary>
        private void downloadDocumentFinished(MelvoraTransaction transObj)
        {
            DownloadDocumentTransaction transaction = transObj as DownloadDocumentTransaction;
            if (transaction != null)
            {
                (this.MdiParent as MainForm).ShowProgressBar();
                (this.MdiParent as MainForm).ShowProgressBar(false);
                if (transaction.ResultMajor)
                {
                    _synchronisedMelvoraPDFBytes = transaction.PDFBytes;
                    OpenMelvoraPDF(_synchronisedMelvoraPDFBytes, transaction.DocumentInfo, null);
                }
                else if (!string.IsNullOrEmpty(transaction.ResultMessage))
                {
                    MessageBox.Show(transaction.ResultMessage, PDFSnSUtils.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Static, so every instance shares the logger, the session cookie, the login flag, the
        /// current id and the last document.
        /// </summary>
        private static Logger _logger = null;
        private static String sessionCookie = null;
        private static bool _bLoginInProgress = false;
        private static string _currentDocId = "";
        private static byte[] _synchronisedMelvoraPDFBytes = null;
        private static string _rawDocumentInfo = null;

        private static string _logsDirectoryPath = PDFUtils.PDFSnSAppDataPath + @"Logs\Melvora\";

        /// <summary>
        /// Closing this form also closes the document form it opened and tells the main window that
        /// the MDI child has gone.
        /// </summary>
        private void MelvoraBrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_melvoraPdfForm != null)
                _melvoraPdfForm.Close();
            (this.ParentForm as MainForm).ShowProgressBar(false);
            (this.ParentForm as MainForm).OnMdiChildClose();
        }

        /// <summary>
        /// No completion handler is attached, so the result of this transaction is not used here.
        /// </summary>
        private void DownloadWorkflowFile()
        {
            DownloadWorkflowTransaction trans = new DownloadWorkflowTransaction(_logger);
            trans.SessionCookie = sessionCookie;
            trans.SendReceive(false);
        }

        public CurrentWebPagePointer CurrentWebPage
        {
            get { return _currentWebPagePointer; }
            set { _currentWebPagePointer = value; }
        }
        private CurrentWebPagePointer _currentWebPagePointer;
        private MDIMelvoraChildForm _melvoraPdfForm;

        public string SessionCookie
        {
            get { return sessionCookie; }
            set { sessionCookie = value; }
        }

        public byte[] SynchronisedMelvoraPDFBytes
        {
            get { return _synchronisedMelvoraPDFBytes; }
            set { _synchronisedMelvoraPDFBytes = value; }
        }

        /// <summary>
        /// The first page is the login page; the Navigating handler then adds the user-agent
        /// marker.
        /// </summary>
        private void MelvoraBrowserForm_Load(object sender, EventArgs e)
        {
            GotoURL(MelvoraURLManager.LoginURLAbsolute);
        }

        #region Without a browser engine

        // Mono's WebBrowser has no engine on Linux: it shows nothing and raises no navigation
        // events. There the form shows a panel of its own in its place: the login fields, then the
        // inbox's documents. It reaches what the pages reach: the session cookie (from the login
        // page's reply), the workflow file, and an inbox document opened through the same
        // DownloadDocumentTransaction as a click on an inbox row.
        private Panel _panel;
        private TextBox _txtUser, _txtPassword;
        private Label _lblMessage;
        private ListBox _lstInbox;
        private Button _btnLogin, _btnOpen, _btnLogout;
        /// <summary>
        /// Matches _lstInbox item for item: entry i is the id of list row i. ListInbox fills both
        /// together and every clear empties both, so a selected index can be used here directly.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _inboxDocumentIds = new System.Collections.Generic.List<string>();

        /// <summary>False under Mono, whose WebBrowser can't show the server's pages.</summary>
        public static bool BrowserEngineAvailable
        {
            // The Mono.Runtime type exists only under Mono, so its absence means the normal .NET
            // runtime and its browser engine.
            get { return Type.GetType("Mono.Runtime") == null; }
        }

        /// <summary>The ids of the documents that the inbox page lists, in its order.</summary>
        public System.Collections.Generic.List<string> InboxDocumentIds
        {
            get { return _inboxDocumentIds; }
        }

        /// <summary>What the login panel says: the server's or the program's message after a failure.</summary>
        public string Message
        {
            get { return _lblMessage == null ? null : _lblMessage.Text; }
        }

        /// <summary>
        /// Lays the controls out at fixed pixel positions over the hidden browser, wires the
        /// buttons and the list's double click, and starts in the logged-out state.
        /// </summary>
        private void BuildLoginPanel()
        {
            webBrowser1.Visible = false;
            _panel = new Panel { Dock = DockStyle.Fill };
            _txtUser = new TextBox();
            _txtPassword = new TextBox { UseSystemPasswordChar = true };
            _btnLogin = new Button { Text = PLM["MF_COLLAB_BTN_LOGIN"] };
            _btnOpen = new Button { Text = PLM["MELVORA_BROW_BTN_OPEN"] };
            _btnLogout = new Button { Text = PLM["MELVORA_BROW_BTN_LOGOUT"] };
            _lblMessage = new Label { AutoSize = true, ForeColor = System.Drawing.Color.DarkRed };
            _lstInbox = new ListBox();
            Label lblUser = new Label { Text = PLM["MELVORA_BROW_LBL_EMAIL"], AutoSize = true };
            Label lblPassword = new Label { Text = PLM["MELVORA_BROW_LBL_PASSWORD"], AutoSize = true };
            lblUser.Location = new System.Drawing.Point(20, 23);
            lblPassword.Location = new System.Drawing.Point(20, 53);
            _txtUser.SetBounds(130, 20, 250, 20);
            _txtPassword.SetBounds(130, 50, 250, 20);
            _btnLogin.SetBounds(130, 80, 100, 25);
            _btnLogout.SetBounds(400, 20, 100, 25);
            _lblMessage.Location = new System.Drawing.Point(20, 115);
            _lstInbox.SetBounds(20, 140, 480, 250);
            _btnOpen.SetBounds(400, 395, 100, 25);
            _btnLogin.Click += delegate { Login(_txtUser.Text, _txtPassword.Text); };
            _btnOpen.Click += delegate
            {
                // SelectedIndex is -1 when no row is selected, so nothing is opened.
                if (_lstInbox.SelectedIndex >= 0)
                    OpenInboxDocument(_inboxDocumentIds[_lstInbox.SelectedIndex]);
            };
            _lstInbox.DoubleClick += delegate
            {
                if (_lstInbox.SelectedIndex >= 0)
                    OpenInboxDocument(_inboxDocumentIds[_lstInbox.SelectedIndex]);
            };
            _btnLogout.Click += delegate { Logout(); };
            _panel.Controls.AddRange(new Control[] { lblUser, _txtUser, lblPassword, _txtPassword, _btnLogin, _btnLogout, _lblMessage, _lstInbox, _btnOpen });
            Controls.Add(_panel);
            _panel.BringToFront();
            ShowLoggedIn(false);
        }

        private void ShowLoggedIn(bool loggedIn)
        {
            // In browser mode there is no panel, so there is nothing to switch.
            if (_panel == null)
                return;
            // Once logged in, the login fields are disabled and the inbox, Open and Logout
            // controls are shown; logging out reverses this.
            _txtUser.Enabled = _txtPassword.Enabled = _btnLogin.Enabled = !loggedIn;
            _lstInbox.Visible = _btnOpen.Visible = _btnLogout.Visible = loggedIn;
        }

        /// <summary>
        /// Logs in as the login page does (its form posted with UserName and Password): reaching the
        /// inbox is success, as in webBrowser1_Navigated. Then the session cookie and the workflow
        /// file are taken and the inbox's documents listed. False, with Message set, on failure.
        /// </summary>
        public bool Login(string userName, string password)
        {
            _lblMessage.Text = "";
            try
            {
                // The container keeps the cookies the server sets along any redirects, so the
                // session is read from it below rather than from a page's cookie string.
                CookieContainer cookies = new CookieContainer();
                string login = MelvoraURLManager.LoginURLAbsolute + "?UserAgent=PSS-Agent";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(login);
                request.CookieContainer = cookies;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // Both values are URL-escaped, so "a b&c" is sent as "a%20b%26c"; null values are
                // sent empty.
                byte[] form = Encoding.UTF8.GetBytes("UserName=" + Uri.EscapeDataString(userName ?? "") + "&Password=" + Uri.EscapeDataString(password ?? ""));
                using (Stream s = request.GetRequestStream())
                    s.Write(form, 0, form.Length);
                string page;
                Uri reached;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    page = reader.ReadToEnd();
                    // Redirects are followed, so ResponseUri is the final page reached, which
                    // decides success.
                    reached = response.ResponseUri;
                }
                if (!reached.AbsolutePath.Contains("Inbox.aspx"))
                {
                    _logger.Debug("Login unsuccessful.");
                    // The page's tags are replaced with spaces and the first run of text between
                    // double spaces is shown: "<html><title>Login failed</title>..." shows "Login
                    // failed".
                    _lblMessage.Text = System.Text.RegularExpressions.Regex.Replace(page, "<[^>]*>", " ").Trim().Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries)[0];
                    return false;
                }
                _logger.Debug("Login successful.");
                _currentWebPagePointer = CurrentWebPagePointer.Inbox;
                // Looks up the session cookie that the container holds for the final URL.
                Cookie session = cookies.GetCookies(reached)["ASP.NET_SessionId"];
                sessionCookie = session == null ? null : session.Value;
                if (string.IsNullOrEmpty(sessionCookie))
                {
                    _lblMessage.Text = "No session cookie available.";
                    return false;
                }
                // The same order as the browser path: cookie, then workflow file, then the inbox
                // list taken from the page the login reached.
                this.DownloadWorkflowFile();
                ListInbox(page);
                ShowLoggedIn(true);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("Login failed: " + ex.Message);
                // GetResponse throws for error status codes as well as for network failures, so
                // both end here with the message shown.
                _lblMessage.Text = PLM["MELVORA_MSG_NO_ANSWER"] + " " + ex.Message;
                return false;
            }
        }

        // Each inbox row's document id is the text between the nearest ':' and ')' before its link,
        // as webBrowser1_Navigating reads it.
        private void ListInbox(string page)
        {
            _inboxDocumentIds.Clear();
            _lstInbox.Items.Clear();
            // Each row link is found in turn; the id lies between the last ':' and the last ')'
            // before it, and the row text runs from the last '>' before that ':' up to and
            // including the ')'. For "<td>id:abc12)</td>...__doPostBack('gridInbox$ctl00" the id
            // is "abc12" and the row reads "id:abc12)". A link with no ':' before it adds no row,
            // so both lists stay aligned.
            int link = page.IndexOf("__doPostBack('gridInbox$ctl00");
            while (link >= 0)
            {
                int close = page.LastIndexOf(')', link);
                int colon = close < 0 ? -1 : page.LastIndexOf(':', close);
                if (colon >= 0)
                {
                    _inboxDocumentIds.Add(page.Substring(colon + 1, close - colon - 1));
                    int cell = page.LastIndexOf('>', colon);
                    _lstInbox.Items.Add(page.Substring(cell + 1, close + 1 - cell - 1));
                }
                link = page.IndexOf("__doPostBack('gridInbox$ctl00", link + 1);
            }
        }

        private void RefreshInbox()
        {
            // Only used when logged in through the panel; a failed request leaves the previous
            // list in place and shows the error.
            if (string.IsNullOrEmpty(sessionCookie) || _lstInbox == null)
                return;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(MelvoraURLManager.InboxURLAbsolute);
                AddSessionCookieToWebRequest(request);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    ListInbox(reader.ReadToEnd());
            }
            catch (Exception ex)
            {
                _lblMessage.Text = PLM["MELVORA_MSG_NO_ANSWER"] + " " + ex.Message;
            }
        }

        /// <summary>Opens an inbox document as a click on its row does: downloaded, then shown in a tab.</summary>
        public void OpenInboxDocument(string docId)
        {
            // Follows the same steps as an inbox row click in the browser, with the completion
            // going to downloadDocumentFinished.
            if (_melvoraPdfForm != null)
                _melvoraPdfForm.Close();
            _currentDocId = docId;
            DownloadDocumentTransaction trans = new DownloadDocumentTransaction(_logger, _currentDocId);
            trans.SessionCookie = sessionCookie;
            trans.SendReceiveFinished += downloadDocumentFinished;
            trans.SendReceive(true);
            if (this.MdiParent is MainForm)
                (this.MdiParent as MainForm).ShowProgressBar(PLM["MELVORA_BROW_PROG_MSG_DOWNLOAD"]);
        }

        /// <summary>Ends the session on the server (its logout page) and shows the login fields again.</summary>
        public void Logout()
        {
            try
            {
                // The logout URL is the login URL with "Login.aspx" replaced, which is
                // case-sensitive. A failed request is only logged, and the local session state is
                // cleared anyway.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(MelvoraURLManager.LoginURLAbsolute.Replace("Login.aspx", "Logout.aspx"));
                AddSessionCookieToWebRequest(request);
                request.GetResponse().Close();
            }
            catch (Exception ex)
            {
                _logger.Debug("Logout failed: " + ex.Message);
            }
            if (_melvoraPdfForm != null)
                _melvoraPdfForm.Close();
            sessionCookie = null;
            _inboxDocumentIds.Clear();
            if (_lstInbox != null)
                _lstInbox.Items.Clear();
            ShowLoggedIn(false);
        }

        #endregion

        /// <summary>
        /// Starts the program registered as the default http handler with the given path or URL,
        /// which is wrapped in exactly one pair of quotes. Its command replaces %1 with that
        /// argument or gets it appended, and is then split into program and arguments:
        /// `"C:\app\b.exe" %1` with x gives program `"C:\app\b.exe"` and arguments `"x"`. An
        /// unquoted command is split at its first space. Nothing starts if no command is registered
        /// or the program file doesn't exist.
        /// </summary>
        public static void OpenInDefaultBrowser(string pathOrUrl)
        {
            if (string.IsNullOrEmpty(pathOrUrl))
                return;
            pathOrUrl = '\"' + pathOrUrl.Trim(new char[] { '\"' }) + '\"';
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command");
            if ((key != null) && (key.ValueCount > 0) && (key.GetValue("") != null))
            {
                string command = (string)key.GetValue("");
                if (command.Contains("%1"))
                    command = command.Replace("%1", pathOrUrl);
                else command = command + " " + pathOrUrl;

                string exePath, arguments;
                if (command[0] == '\"')
                {
                    exePath = command.Substring(0, command.Substring(1).IndexOf('\"') + 2).Trim();
                    // TrimStart with an empty array trims whitespace, dropping the space left
                    // after the program's closing quote.
                    arguments = command.Substring(command.Substring(1).IndexOf('\"') + 2).TrimStart(new char[] { });
                }
                else
                {
                    exePath = command.Substring(0, command.IndexOf(" ")).Trim();
                    arguments = command.Substring(command.IndexOf(" ")).Trim();
                }

                if ((new FileInfo(exePath.Trim(new char[] { '\"' }))).Exists)
                    System.Diagnostics.Process.Start(exePath, arguments);
            }
        }
    }
}
