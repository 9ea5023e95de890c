/*
 * Starts up the main ribbon window and builds its signature-field menus. The constructors prepare
 * a shared StringBuilder that collects a timestamped line for each startup step, then build the
 * designer controls and read the application settings. The Load handler restores theme, position,
 * size and language. The Shown handler then sets ribbon texts, writes a system-info header into
 * the NLog file target, creates the license manager, loads history and recent files, opens any
 * paths in PdfFiles and finally logs the collected startup lines. LoadSignatureFields turns saved
 * fixed and preferred signature positions into menu buttons that create blank fields in the active
 * document.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using Size = System.Drawing.Size;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using PDFSnS.XML;
using PDFSnSBizRules;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using PDFSnSLib;
using System.Xml.Schema;
using System.Security.Permissions;
using System.Diagnostics;
using DevComponents.DotNetBar.Controls;
using NLog;
using NLog.Config;
using NLog.Targets;
using PDFSnS.MelvoraIntegration;

namespace PDFSnS
{
    public partial class MainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Members

        /// <summary>
        /// Singleton used through its indexer to look up display strings by key, as in the message
        /// boxes, menu texts and tooltip footers below.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        /// <summary>
        /// Shared branding singleton; the Shown handler also reads BrandingInfo.Instance directly
        /// for the ribbon logos and the free certificate link.
        /// </summary>
        private BrandingInfo _brandingInfo = BrandingInfo.Instance;

        ButtonItem requestLanguageItem = new ButtonItem();

        private eStyle m_BaseStyle = eStyle.Office2007;

        #endregion Members

        #region Constructor
        /// <summary>
        /// Runs once for the type, before any instance exists, so every MainForm shares one class
        /// logger, which is also handed to PDFSnSManager as its internal logger.
        /// </summary>
        static MainForm()
        {
            try
            {
                // Any exception here is caught and dropped, so a logging setup failure does not
                // make the type itself fail to load.
                _logger = NLog.LogManager.GetCurrentClassLogger();     
                PDFSnSManager.InternalLogger = _logger;
            }
            catch(Exception ex)
            {
            }       
        }

        /// <summary>
        /// Constructor that receives the startup info which is written to the log file once loading is complete
        /// </summary>
        /// <param name="startUpInfoLog"></param>

        public MainForm(StringBuilder startUpInfoLog)
        {
            // Keeps the caller's builder, so lines already written before the form existed stay in
            // front of the lines added during form startup.
            _startUpInfoLog = startUpInfoLog;

            IntializeMainForm();
        }

        /// <summary>
        /// This is the Default constructor used when there is no parameter passed with the application
        /// </summary>
        public MainForm()
        {
            // With no caller-supplied log, startup lines collect in a fresh, empty builder.
            _startUpInfoLog = new StringBuilder();
            IntializeMainForm();
        }

        /// <summary>
        /// Intialize the main form variables from the configuration
        /// </summary>
        private void IntializeMainForm()
        {
            // Every startup step writes a line like "2024-01-05 03:07:09:1234" followed by a tab
            // and the step name; the whole builder is logged once at the end of MainForm_Shown.
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tInitializing Component");
            // Designer controls must exist before the Load and Shown handlers touch the ribbon
            // buttons, status bar and tab strip.
            InitializeComponent();

            /// Intialize the local variables
            strFileNames = new StringCollection();

            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tDeserializing Application settings");
            // Settings come from Configurations\AppSettings.xml under the application data path;
            // the Load handler, Shown handler and ApplicationSettings all read this object, so it
            // has to be built here in construction.
            _appSettings = new AppSettings(PDFSnSUtils.PDFSnSAppDataPath + @"Configurations\AppSettings.xml");
            
        }

        /// <summary>
        /// Runs before the form is first shown: restores the saved window placement and language,
        /// while the heavier ribbon and license work waits for MainForm_Shown.
        /// </summary>
        private void Mainfrm_Load(object sender, EventArgs e)
        {
            /// Do not show the oneclick signing snf security PDF from scan on 64-Bit operating system
            btnCreatePDFFromScan.Visible = !PDFUtils.Is64Bit();

            // The preference upgrade runs on the operation background worker, so the rest of Load
            // carries on without waiting for it.
            PSSOperationsParam param = new PSSOperationsParam();
            param.Operation = PSSOperation.UpgradePreference;
            PSSOperationWorker.RunWorkerAsync(param);
            
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading theme");
            LoadTheme();

            /// Set the main form dispaly location
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tSetting the display location");
            // A saved X or Y below -4 falls back to the top-left corner; for example (-8, 100)
            // becomes (0, 0), while (-4, 100) is kept as saved.
            Point locationOnScreen = _appSettings.DisplayLocation;
            if (locationOnScreen.X < -4 || _appSettings.DisplayLocation.Y < -4)
            {
                this.Location = new Point(0, 0);
            }
            else
            {
                this.Location = _appSettings.DisplayLocation;
            }

            /// Set the main form dispaly size/state
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tSetting the display size");
            // A saved size of 0 by 0 means no size was stored, so the form opens maximized; any
            // other size is applied with a normal window state.
            Size locationSize = _appSettings.DisplaySize;
            if (locationSize.Height == 0 && _appSettings.DisplaySize.Width == 0)
            {
                /// As default maximize the main form
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.Size = _appSettings.DisplaySize;
                this.WindowState = FormWindowState.Normal;
            }

            // terminate the splash screen of application (when run through Process start)
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tTerminating splash");
            // The splash is ended before the first-launch language dialog, which is shown modally.
            Program.TerminateSplash();

            // The flag is cleared only after the language dialog closes, so it appears on the
            // first start only.
            if (_appSettings.FirstLaunch)
            {
                LanguageSelectionForm langSelection = new LanguageSelectionForm();
                langSelection.ShowDialog();
                _appSettings.FirstLaunch = false;
            }

            // Load languages at (client) run-time, add as Buttons
            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Langauges");
            // Languages are loaded after the first-launch choice, so the language list is built
            // after the user has picked one.
            LoadLanguages();

            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Main screen text");
            // Load text in various forms
            SetMainScreenText();
        }

        /// <summary>
        /// Runs once the form is on screen. Each step is logged in order, and any exception that
        /// escapes is shown in a message box without closing the application.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            try
            {
                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tMainForm is shown");

                // load the status of the ribbon controls (check or not check) from the property settings
                LoadRibbonStatus();

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading View ribbon text");
                // The view, security, tools, help, forms-toolbar and collaboration texts are set
                // in turn; only some of these steps write their own startup log line.
                SetViewRibbonText();

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Security ribbon text");
                SetSecurityRibbonText();

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Tools ribbon text");
                SetToolsRibbonText();

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Help ribbon text");
                SetHelpMenuText();

                SetFormToolbarText();
                
                SetCollaborateText();

                // The quick access toolbar state is loaded after the ribbon texts are set, and the
                // home tab is then selected before the ribbon layout is recalculated.
                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Quick access tool bar");
                // Load the quick access toolbar status from the property settings
                LoadQATStatus();

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tRecalculating ribbon bars");
                // select the home ribbon tab
                ribbonTabItmHome.Select();

                // recalc the ribbon bars layout
                RecalcLayoutRibbonsBars();

                // set this form as the parent of for the tabstrip control. 
                // This will keep track of all the MDI child forms associated with this MDI form.
                tabStrpMain.MdiForm = this;

                // All five ribbon logo picture boxes share the single company logo image from the
                // branding singleton.
                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading and setting dallanix logo on ribbon");
                pbHelpLogo.Image = pbHomeLogo.Image = pbViewLogo.Image = pbCollaborationLogo.Image = pbFormsLogo.Image = BrandingInfo.Instance.CompanyLogo;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading logging configurations");
                // The file target named "file" in the current NLog configuration gets its header
                // built step by step below; the code assumes that target exists and is a
                // FileTarget.
                LoggingConfiguration _loggerConfig = LogManager.Configuration;
                FileTarget _fileTransfer = _loggerConfig.FindTargetByName("file") as FileTarget;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading version and build number");
                String _version;
                String _buildNo;
                PDFSnSUtils.GetVersionIfo(out _version, out _buildNo);
                // The header starts with three blank lines and a separator row, so each session's
                // block stands apart in the shared log file.
                _fileTransfer.Header = Environment.NewLine + Environment.NewLine + Environment.NewLine + "=====================================================================================================" + Environment.NewLine;
                _fileTransfer.Header += "PDF Sign&Seal ( Version: " + _version + " Build: " + _buildNo + ")" + Environment.NewLine;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading OS info");
                _fileTransfer.Header += "OS: " + PDFSnSUtils.OperatingSystem + " - ";
                _fileTransfer.Header += (PDFUtils.Is64Bit() ? "64-bit" : "32-bit") + Environment.NewLine;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading Runtime info");
                _fileTransfer.Header += "Runtime: " + PDFSnSUtils.Runtime + Environment.NewLine;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading CPU info");
                // One header line per CPU, numbered from 1, for example "CPU1: name" and "CPU2:
                // name" on a two-entry array; names are trimmed.
                String[] _cpuNames = PDFSnSUtils.CpuName;
                int _count = 1;
                foreach (String cpu_name in _cpuNames)
                {
                    _fileTransfer.Header += "CPU" + _count + ": " + cpu_name.Trim() + Environment.NewLine;
                    _count++;
                }

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading RAM info");
                _fileTransfer.Header += "RAM: " + PDFSnSUtils.RamSize + Environment.NewLine;

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading OFFICE info");
                // Adds one line each for the installed Word, Excel and PowerPoint versions, then a
                // closing separator row.
                _fileTransfer.Header += "Microsoft Office Word " + PDFSnSUtils.GetOfficeApplicationVersion(PDFSnSUtils.OfficeApp.Word) + Environment.NewLine;
                _fileTransfer.Header += "Microsoft Office Excel " + PDFSnSUtils.GetOfficeApplicationVersion(PDFSnSUtils.OfficeApp.Excel) + Environment.NewLine;
                _fileTransfer.Header += "Microsoft Office PowerPoint " + PDFSnSUtils.GetOfficeApplicationVersion(PDFSnSUtils.OfficeApp.PowerPoint) + Environment.NewLine;
                _fileTransfer.Header += "=====================================================================================================" + Environment.NewLine;

                // The log file is set to logs\logfile.txt under the application data path after
                // the header is built.
                _fileTransfer.FileName = PDFSnSUtils.PDFSnSAppDataPath + @"logs\logfile.txt";

                /// Intialize the license manager
                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tCreating License Manager");
                // The license manager receives the same logging configuration whose header and
                // file name were just set.
                _license_mgr = new PDFSnSBizRules.PDFSnSLicenseManager(_loggerConfig);

                /// If user has not passed the PDF files as the parameters to the main form
                if (PdfFiles.Length == 0)
                {
                    // License work runs only when no PDF paths were passed to the form; validation
                    // starts on its worker only if that worker is not already running.
                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tValidating License");
                    if (!LicenseValidationWorker.IsBusy)
                    {
                        LicenseValidationWorker.RunWorkerAsync();
                    }
                    
                    // The license buttons depend on evaluation mode: activate is enabled only in
                    // evaluation, while deactivate and check-for-updates are enabled only outside
                    // it; each ribbon button has a paired copy set the same way.
                    MDIChildForm.LicenseValidated = true;
                    btnActivateLicense1.Enabled = btnActivateLicense.Enabled = _license_mgr.IsEvaluation;
                    btnDeactivateLicense1.Enabled = btnDeactivateLicense.Enabled = !_license_mgr.IsEvaluation;
                    btnCheckforUpdates1.Enabled = btnCheckforUpdates.Enabled = !_license_mgr.IsEvaluation;
                    
                    /// By default show the Create file SIgn and seal dialog.
                    if (PreferencesSingleton.Instance.Preferences.IsFileSignSealDialogDefault)
                    {
                        // The file sign-and-seal dialog opens through its click handler with null
                        // sender and arguments when the preference makes it the default.
                        this.btnCreateFileSign_Click(null, null);
                    }
                }

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tAdding test cert");
                // Done outside the inner try, so a failure here goes to the outer catch and only
                // shows a message.
                AddTestCert();

                // A failure while creating the progress window or loading history, recent files or
                // PDFs shows the localized error text plus the exception message and exits the
                // application.
                try
                {   
                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tCreating progress bar form");
                    // ShowProgressBar(String) and ShowProgressBar() use this window, so they
                    // depend on this step having run.
                    _progressBar = new ShowProgressBarForm();

                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading history");
                    _historyItems = History.Load(PDFSnSUtils.PDFSnSAppDataPath + @"History\History_2007.xml");

                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tCreating MRU manager");
                    MRUManger = new MRUManager();

                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading MRU files");
                    // Recent-file entries are read from Configurations\MRU.xml and handed to
                    // LoadMRU for display.
                    LoadMRU(MRUManger.Load(PDFSnSUtils.PDFSnSAppDataPath + @"Configurations\MRU.xml"));

                    _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tSetting menu status");
                    // This function stop showing the menu when the mainform is initializing.
                    SetMenuStatus(false);

                    // If the application is opend by PDF preview.
                    foreach (string pdfFile in PdfFiles)
                    {
                        // Null or empty entries in PdfFiles are skipped; every other entry is
                        // opened in turn.
                        if (!String.IsNullOrEmpty(pdfFile))
                        {
                            _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tOpening pdf");
                            _openPDF(pdfFile);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_KEY_FILES_ERROR"]
                        + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _logger.Debug(ex.StackTrace);
                    Application.Exit();
                }

                // this is done to load the signature appearances for one click
                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading signature appearances for oneclick signing");
                // Calling the popup handler with null arguments loads the signature appearances
                // for one-click signing ahead of the first real popup.
                this.btnOneClickSign_PopupOpen(null, null);

                _startUpInfoLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffff") + "\tLoading of application is complete");
                // The whole collected startup log is written in one Info entry, after the file
                // target's header and file name were set above.
                _logger.Info("Startup info for the application\r\n" + _startUpInfoLog.ToString());
            }
            catch (System.Exception ex)
            {
                // Only the exception message is shown; the form stays open.
                System.Windows.Forms.MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// With show true, the status bar's progress item takes the text and replaces labelItem6,
        /// and document properties is disabled. With show false the label returns, document
        /// properties is enabled and signature verification is turned back on.
        /// </summary>
        public void ShowProgressBar(Boolean show, String text)
        {
            if (show)
            {
                progressBarItem1.Text = text;
                labelItem6.Visible = false;
                progressBarItem1.Visible = true;
                this.statusBar.RecalcLayout();
                this.btnDocProperties.Enabled = false;

            }
            else
            {
                progressBarItem1.Visible = false;
                labelItem6.Visible = true;
                this.statusBar.RecalcLayout();
                this.btnDocProperties.Enabled = true;
                this.EnableSignatureVerification();
            }
        }

        /// <summary>Shows or hides the status bar's progress bar without a text.</summary>
        public void ShowProgressBar(Boolean show)
        {
            ShowProgressBar(show, null);
        }

        /// <summary>Shows the progress window with a text, over this window, while a document is fetched.</summary>
        public void ShowProgressBar(String text)
        {
            // The label is updated on every call, but the window is shown, owned by this form,
            // only when it is not already visible, so repeated calls just change the text.
            _progressBar.LabelText = text;
            if (!_progressBar.Visible)
                _progressBar.Show(this);
        }

        /// <summary>Hides the progress window.</summary>
        public void ShowProgressBar()
        {
            // Hides the progress window without disposing it, so the next ShowProgressBar(String)
            // can show it again.
            _progressBar.Hide();
        }

        /// <summary>The window of a shared document; the collaboration browser opens it here.</summary>
        public Form OpenMelvoraPdf(byte[] pdfBytes, MelvoraDocumentInformation docInfo, SettingsToRestore restoreVals)
        {
            try
            {
                // The child gets the document bytes, its information and the settings to restore;
                // ShowDocument adds it as a document window.
                MDIMelvoraChildForm child = new MDIMelvoraChildForm(pdfBytes, docInfo, restoreVals);
                ShowDocument(child);
                RecalcLayoutRibbonsBars();
                return child;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown, and null is returned, so callers must
                // check the result before using it.
                _logger.DebugException("Opening a shared document failed", ex);
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>A child other than a document (the collaboration browser) closes: the window resets as a closed tab does.</summary>
        public void OnMdiChildClose()
        {
            // Reuses the tab strip's close handler with null event arguments.
            tabStrpMain_TabItemClose(this, null);
        }

        /// <summary>
        /// Wraps the single component in a one-element array and passes it to the array overload
        /// with the same header and body texts.
        /// </summary>
        private void SetSuperToolTip(System.ComponentModel.IComponent component, string headerText, string bodyText)
        {
            SetSuperToolTip(new System.ComponentModel.IComponent[] { component }, headerText, bodyText);
        }
        #endregion Constructor   
        #region Private functions

        /// <summary>
        /// Only when the setting allows it and the current user's personal certificate store holds
        /// no certificates, offers a dialog to add the bundled test certificate.
        /// </summary>
        private void AddTestCert()
        {
            if (!_appSettings.ShowAddTestCert)
            {
                return;
            }

            // The store is opened for writing because its handle is passed to the dialog below.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);

            if (store.Certificates.Count == 0)
            {
                GetCertificateForm getCertForm = new GetCertificateForm();
                getCertForm.StoreHandle = store.StoreHandle;
                // The test certificate file is looked for in the Test data folder under the
                // install path.
                getCertForm.TestCertPath = PDFSnSUtils.InstallPath + @"\Test data\Test Cert.pfx";
                getCertForm.TestCertPassword = "password";
                getCertForm.DemoCALink = BrandingInfo.Instance.FreeCertficate;

                getCertForm.ShowDialog();
                // Ticking the dialog's do-not-show-again box turns this offer off for later starts
                // through the saved setting.
                _appSettings.ShowAddTestCert = !getCertForm.DontShowDialogAgain;
            }
            store.Close();

        }

        /// <summary>
        /// Click handler for each saved blank-field menu button. Its Tag holds either a
        /// PreferredSignature or a FixedSignature, which is turned into a SignaturePosition for the
        /// active document; with no active MDIChildForm nothing happens.
        /// </summary>
        private void btnApplySavedBlankField_Click(object sender, EventArgs e)
        {
            MDIChildForm child = ActiveMdiChild as MDIChildForm;
            if (child == null)
            {
                return;
            }

            ButtonItem none = sender as ButtonItem;
            SignaturePosition position;
            PreferredSignature pref = none.Tag as PreferredSignature;
            if (pref == null)
            {
                FixedSignature fixedPref = none.Tag as FixedSignature;
                // Fixed positions are converted from their name, pages and fixed size; preferred
                // ones from their stored position rectangle and pages.
                position = ConvertUtils.ToFixedSigPosition(fixedPref.Name, fixedPref.SignOnPages, fixedPref.FixedSize);
            }
            else
            {
                position = ConvertUtils.ToPrefSigPosition(pref.Position, pref.SignOnPages);
            }
            child.CreateSavedBlankSigField(position);
        }
               

        /// <summary>
        /// The tooltip is placed at a point 200 pixels to the left of the form's right edge, at the
        /// height of the tab strip's bottom edge.
        /// </summary>
        private void superTooltipSigField_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
        {
            e.Location = this.PointToScreen(new Point(this.Right - 200, tabStrpMain.Location.Y + tabStrpMain.Height));
        }
        
        /// <summary>
        /// Adds the signature fileds to the quick access tool bar.
        /// </summary>
        public void LoadSignatureFields()
        {
            // Both arrays come from the create-new-field signing preferences; the button array is
            // sized for their combined count.
            PreferredSignature[] prefSignatures = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.PreferredSignatures;
            FixedSignature[] fixedSignatures = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.FixedSignatures;

            // Fixed positions come first in the menu, followed by the preferred ones in their
            // saved order.
            ButtonItem[] buttons = new ButtonItem[prefSignatures.Length + fixedSignatures.Length];
            int _index = 0;
            string text;
            foreach (FixedSignature fixedSign in fixedSignatures)
            {
                switch (fixedSign.Name)
                {
                    case FixedSignatureName.BOTTOM_LEFT:
                        text = PLM["PREF_SD_LVI_BOTTOM_LEFT"];
                        break;
                    case FixedSignatureName.BOTTOM_RIGHT:
                        text = PLM["PREF_SD_LVI_BOTTOM_RIGHT"];
                        break;
                    case FixedSignatureName.CENTER:
                        text = PLM["PREF_SD_LVI_CENTER"];
                        break;
                    case FixedSignatureName.TOP_LEFT:
                        text = PLM["PREF_SD_LVI_TOP_LEFT"];
                        break;
                    case FixedSignatureName.TOP_RIGHT:
                        text = PLM["PREF_SD_LVI_TOP_RIGHT"];
                        break;
                    default:
                        // A fixed name outside the five known positions gets no button and takes
                        // no slot, so later buttons shift forward.
                        continue;
                }
                ButtonItem item = new ButtonItem();
                item.MouseHover += new EventHandler(SignatureField_MouseHover);
                item.Click += new EventHandler(btnApplySavedBlankField_Click);
                item.Text = text;
                item.Tag = fixedSign;
                buttons[_index] = item;
                _index++;
            }
            foreach (PreferredSignature prefSign in prefSignatures)
            {
                ButtonItem item = new ButtonItem();
                item.MouseHover += new EventHandler(SignatureField_MouseHover);
                item.Click += new EventHandler(btnApplySavedBlankField_Click);
                // Preferred positions show their saved name, whereas fixed ones show a localized
                // position label.
                item.Text = prefSign.Name;
                item.Tag = prefSign;
                buttons[_index] = item;
                _index++;
            }
            // The submenu is cleared and rebuilt each time, so calling this again after
            // preferences change does not duplicate entries.
            btnApplySavedBlankField.SubItems.Clear();
            btnApplySavedBlankField.SubItems.AddRange(buttons);

            // If the add-field button is on the quick access toolbar, it is removed and added
            // again so the toolbar holds it after its sub-items changed.
            if (ribbonMain.QuickToolbarItems.Contains(btnAddSigField.Name))
            {
                ribbonMain.QuickToolbarItems.Remove(btnAddSigField.Name);
                ribbonMain.AddItemToQuickAccessToolbar(btnAddSigField);
            }
        }

        /// <summary>
        /// Builds the hover tooltip: a drawn preview of where the field falls on the page, plus a
        /// footer naming the pages it goes on.
        /// </summary>
        private void SignatureField_MouseHover(object sender, EventArgs e)
        {
            FixedSignature fixedSign = (sender as ButtonItem).Tag as FixedSignature;
            if (fixedSign != null)
            {
                SuperTooltipInfo ttInfo = new SuperTooltipInfo();
                ttInfo.BodyImage = GetSigFieldAppearance(fixedSign);
                ttInfo.FooterText = PLM["MF_TT_FOOTER_PAGES"] + " " + GetPagesInfo(fixedSign.SignOnPages);
                superTooltipSigField.SetSuperTooltip((ButtonItem)sender, ttInfo);
            }
            else
            {
                // Any Tag that is not a FixedSignature is treated as a PreferredSignature.
                PreferredSignature pref = (sender as ButtonItem).Tag as PreferredSignature;
                SuperTooltipInfo ttInfo = new SuperTooltipInfo();
                ttInfo.BodyImage = GetSigFieldAppearance(pref);
                ttInfo.FooterText = PLM["MF_TT_FOOTER_PAGES"] + " " + GetPagesInfo(pref.SignOnPages);
                superTooltipSigField.SetSuperTooltip((ButtonItem)sender, ttInfo);
            }
            superTooltipSigField.ShowTooltip((ButtonItem)sender);
        }

        /// <summary>
        /// Turns the page choice into display text: a localized word for first, last or
        /// first-and-last, or the page list itself for specific pages; any other page type returns
        /// null.
        /// </summary>
        private string GetPagesInfo(SignOnPages signOnPages)
        {
            String pages = null;
            switch (signOnPages.PageType)
            {
                case PageType.FIRST:
                    pages = PLM["RB_DLG_PDF_SIGNING_First"];
                    break;
                case PageType.LAST:
                    pages = PLM["RB_DLG_PDF_SIGNING_Last"];
                    break;
                case PageType.FIRST_LAST:
                    pages = PLM["RB_DLG_PDF_SIGNING_All"];
                    break;
                case PageType.SPECIFIC:
                    // Page lists longer than 18 characters are split into 18-character lines, each
                    // followed by 14 spaces. For 40 characters, len is 2, so the pieces are
                    // characters 0-17 and 18-35, then the last 4; a list of exactly 36 ends with
                    // an empty line.
                    if (signOnPages.PageNos.Length > 18)
                    {
                        StringBuilder sb = new StringBuilder();
                        int len = signOnPages.PageNos.Length / 18;
                        for(int index = 0; index < len; index++)
                        {
                            sb.AppendLine(signOnPages.PageNos.Substring(index * 18, 18));
                            sb.AppendFormat("{0, 14}", "");
                        }
                        sb.AppendLine(signOnPages.PageNos.Substring(len * 18));
                        pages = sb.ToString();
                    }
                    else
                    {
                        pages = signOnPages.PageNos;
                    }
                    break;
            }
            return pages;
        }


        /// <summary>
        /// Draws a 150 by 195 white page with a black border and a blue rectangle marking the
        /// field.
        /// </summary>
        private Image GetSigFieldAppearance(Object sigLocation)
        {
            Size size = new Size(50, 35);
            Bitmap bitmap = new Bitmap(150, 195);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.FillRectangle(Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
            graphics.DrawRectangle(new Pen(Color.Black), 0, 0, bitmap.Width - 1, bitmap.Height - 1);

            if (sigLocation is PreferredSignature)
            {
                PreferredSignature pref = sigLocation as PreferredSignature;
                // Preferred positions are scaled from a 612 by 792 page to the bitmap. For example
                // X 306 and width 153 give x = 150 × 0.5 = 75 and width = 150 × 0.25 = 37.5, cut
                // to 37 when cast.
                decimal yRatio = pref.Position.Height / new decimal(792);
                decimal xRatio = pref.Position.Width / new decimal(612);
                decimal width = bitmap.Width * xRatio;
                decimal height = bitmap.Height * yRatio;

                decimal relativeX = pref.Position.X / new decimal(612);
                decimal relativeY = pref.Position.Y / new decimal(792);
                decimal x = bitmap.Width * relativeX;
                decimal y = bitmap.Height * relativeY;
                graphics.DrawRectangle(new Pen(Color.Blue), (int)x, (int)y, (int)width, (int)height);
            }
            else
            {
                FixedSignature fixedSign = sigLocation as FixedSignature;
                switch (fixedSign.Name)
                {
                    case FixedSignatureName.BOTTOM_LEFT:
                        // Fixed positions use a 50 by 35 box inset 2 pixels from the chosen edges.
                        // Bottom-left starts at (2, 195 − 39 = 156), right-hand boxes start at x =
                        // 150 − 54 = 96, and the center box starts at (75 − 25, 97 − 17) = (50,
                        // 80) with integer division.
                        graphics.DrawRectangle(new Pen(Color.Blue), 2, bitmap.Height - (size.Height + 2 + 2), size.Width, size.Height);
                        break;
                    case FixedSignatureName.BOTTOM_RIGHT:
                        graphics.DrawRectangle(new Pen(Color.Blue), bitmap.Width - (size.Width + 2 + 2), bitmap.Height - (size.Height + 2 + 2), size.Width, size.Height);
                        break;
                    case FixedSignatureName.CENTER:
                        graphics.DrawRectangle(new Pen(Color.Blue), bitmap.Width / 2 - size.Width / 2, bitmap.Height / 2 - size.Height / 2, size.Width, size.Height);
                        break;
                    case FixedSignatureName.TOP_LEFT:
                        graphics.DrawRectangle(new Pen(Color.Blue), 2, 2, size.Width, size.Height);
                        break;
                    case FixedSignatureName.TOP_RIGHT:
                        graphics.DrawRectangle(new Pen(Color.Blue), bitmap.Width - (size.Width + 2 + 2), 2, size.Width, size.Height);
                        break;
                }
            }
            return bitmap;
        }


        #endregion Private Functions

        #region Private Members

        #region properties
        /// <summary>
        /// Gets/Sets the string array of pdf files which is passed to application as the arugments
        /// </summary>
        public String[] PdfFiles
        {
            // Paths passed to the form; MainForm_Shown reads Length and opens each non-empty
            // entry, so it must be set before the form is shown.
            get { return _PdfFiles; }
            set { _PdfFiles = value; }
        }
        /// <summary>
        /// Gets/Sets the MRU manager object 
        /// </summary>
        public MRUManager MRUManger
        {
            // Created and loaded in MainForm_Shown; it is null until then.
            get { return _MRUManger; }
            set { _MRUManger = value; }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Loads the rbbon item(check unchecked) of various ribbon controls from file
        /// </summary>
        private void LoadRibbonStatus()
        {
            // load the status of the ribbon controls (check or not check) from the property settings
            this.chkSignature.Checked = ApplicationSettings.Signatures;
            // Signature, thumbnail and bookmark check states come from the application settings
            // loaded in the constructor.
            this.chkThumbnails.Checked = ApplicationSettings.Thumbnails;
            this.chkBookmarks.Checked = ApplicationSettings.Bookmarks;
        }
        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// Set in MainForm_Shown when the license manager is created.
        /// </summary>
        internal PDFSnSLicenseManager LicenseMgr
        {
            get { return _license_mgr; }
            set { _license_mgr = value; }
        }

        /// <summary>
        /// Plain accessor over the stored last-open path; nothing in this code sets it.
        /// </summary>
        internal String LastOpenFilePath
        {
            get { return _lastOpenFilePath; }
            set { _lastOpenFilePath = value; }
        }

        #endregion Properties

        #region Private Members

        /// <summary>
        /// Gets/Sets the Application settings object
        /// </summary>
        public AppSettings ApplicationSettings
        {
            // Returns the settings read in the constructor; setting it replaces the object that
            // every later settings read uses.
            get { return _appSettings; }
            set { _appSettings = value; }
        }

        public static bool IsMSOfficeInstall
        {
            get
            {
                // Office is taken as installed unless the Word version lookup returns exactly "Not
                // Found" after trimming; the lookup runs again on every read.
                String officeApp = PDFSnSUtils.GetOfficeApplicationVersion(PDFSnSUtils.OfficeApp.Word);
                if (officeApp.Trim().Equals("Not Found"))
                {
                    return false;
                }

                return true;
            }
        }

        #endregion Private Members
    }
}
