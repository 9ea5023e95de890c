/*
 * Opens a PDF file in an MDI child window, loads its full document model in the background, and
 * runs the signing and blank-signature-field operations on it. The filename constructor tags the
 * signature-list columns and menu items, sets up the password callback, and calls OpenFile.
 * OpenFile keeps building renderers until a password works or the user cancels. The Load event
 * calls PopulateControls, which starts pdfLoadWorker; its completion handler fills the panes and
 * does the license check. Sign, SignSavedField and CreateSavedBlankSigField each start
 * PSSOperationsWorker, show a progress bar, read bOperationSuccess, and then reload the viewer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.ComponentModel;
using PDFSnSLib;
using PDFSnSBizRules;
using System.Security.Cryptography.X509Certificates;
using NLog;
using System.Security.Cryptography;

namespace PDFSnS
{
    public partial class MDIChildForm : Office2007Form, ITabForm
    {
        #region protected properties
        /// <summary>
        /// Starts as the shared language manager instance; the LanguageMgr property can swap it for
        /// this form.
        /// </summary>
        protected PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;
        /// <summary>
        /// The password that last opened the file. OpenFile starts with it empty, so an unprotected
        /// file opens without a prompt, and it keeps whatever password finally worked.
        /// </summary>
        protected string _password = string.Empty;
        #endregion

        #region Public properties

        public bool UseCurrentZoomFactor
        {
            get { return _useCurrentZoomFactor; }
            set { _useCurrentZoomFactor = value; }
        }

        /// <summary>
        /// Static, so one successful license check covers every child form for the rest of the
        /// process.
        /// </summary>
        public static bool LicenseValidated
        {
            get { return licenseValidated; }
            set { licenseValidated = value; }
        }
        public float zoomFactor
        {
            set { _zoomFactor = value; }
            get { return _zoomFactor; }
        }
        public float Zoom
        {
            set { _Zoom = value; }
            get { return _Zoom; }
        }
        public int CurrentPage
        {
            set { _CurrentPage = value; }
            get { return _CurrentPage; }
        }
        public bool DockThumbnails
        {
            set { _dockThumbnails = value; }
            get { return _dockThumbnails; }
        }
        public bool DockSignatures
        {
            set { _dockSignatures = value; }
            get { return _dockSignatures; }
        }
        public bool DockBookmarks
        {
            set { _dockBookmarks = value; }
            get { return _dockBookmarks; }
        }
        public PSSLanguageManager LanguageMgr
        {
            set { _language_mgr = value; }
            get { return _language_mgr; }
        }
        /// <summary>
        /// The <see cref="PDFSnSLib.PdfDocument"/> associated with this MdiChild
        /// </summary>
        public PdfDocument PdfDocument
        {
            set { _pdf_document = value; }
            get { return _pdf_document; }
        }
        /// <summary>
        /// The <see cref="PDFRenderer"/> associated with this MdiChild
        /// </summary>
        public PDFRenderer PDFRenderer
        {
            set { _pdf_renderer = value; }
            get { return _pdf_renderer; }
        }
        public bool SaveAsClicked
        {
            get { return _saveAsClicked; }
            set { _saveAsClicked = value; }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// This event fires when Current Page is changed
        /// </summary>
        public event PageChanged PageChangedEventHandler
        {
            add { _pageChanged += value; }
            remove { _pageChanged -= value; }
        }
        /// <summary>
        /// This event occurs when the visible page of the document
        /// displayed on the PDFViewer has been changed.
        /// </summary>
        [Category("Action")]
        public event VisiblePageChangedEventHandler VisiblePageChanged
        {
            add { _visiblePageChanged += value; }
            remove { _visiblePageChanged -= value; }
        }
        public event AutoHideChangedEventHandler AutoHideChanged
        {
            add { _autoHideChanged += value; }
            remove { _autoHideChanged -= value; }
        }
        #endregion public Events

        /// <summary>
        /// Returns the signature list's live column collection, so a caller that changes it changes
        /// the pane itself.
        /// </summary>
        public ListView.ColumnHeaderCollection SignaturePaneColumns
        {
            get
            {
                return lstSignatures.Columns;
            }

        }

        #region other methods

        /// <summary>
        /// Retrieves password needed to Open the PDFDocument
        /// </summary>
        protected string GetPassword()
        {
            string pwd = null;
            // The password dialog must run on the UI thread, so a call from another thread is
            // marshalled through Invoke and gets back that call's result.
            if (InvokeRequired)
            {
                pwd = (string)Invoke(new PasswordRetrievalDelegate(GetPassword), null);
            }
            else
            {
                PDFSnSPasswordfrm PPass = new PDFSnSPasswordfrm();
                // Cancel returns null, and OpenFile treats null as the user abandoning the open.
                if (PPass.ShowDialog(this) == DialogResult.Cancel)
                {
                    return pwd;
                }
                pwd = PPass.Password;
            }
            return pwd;
        }

        /// <summary>
        /// Loops until a renderer opens the file. Each InvalidPasswordException asks for a password
        /// through passRetrievalCallbak. A null answer throws, and that exception goes out of the
        /// constructor. The loop ends when _pdf_renderer is set.
        /// </summary>
        protected virtual void OpenFile()
        {
            do
            {
                try
                {
                    // Both renderers use the same file and password. A wrong password throws here,
                    // before _pdf_renderer is assigned, so the loop runs again.
                    _pdf_renderer = new PDFRenderer(_filename, _password);
                    // The thumbnail list gets its own renderer instance and does not share the
                    // viewer's.
                    lstThumbnails.PDFRenderer = new PDFRenderer(_filename, _password);
                }
                catch (InvalidPasswordException)
                {
                    // The first try uses an empty password, so no error box appears then. The
                    // message shows only after a password the user actually typed fails.
                    if (_password != null && _password != string.Empty)
                    {
                        MessageBox.Show(PSSLanguageManager.Instance["DOCPASS_MSG_BOX_INVALID_PASSWORD"],
                            PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    _password = passRetrievalCallbak();
                    // Null means the dialog was cancelled. Throwing stops the retry loop, which
                    // would otherwise ask again forever.
                    if (_password == null)
                    {
                        throw new Exception("Cancelled by user");
                    }
                }
            }
            while (_pdf_renderer == null);
            // Set only after the loop, so the viewer never sees a renderer that failed to open.
            pnlPDFViewer.PDFRenderer = _pdf_renderer;
        }

        #endregion

        #region Constructors

        public MDIChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the form and opens the file at once, so a cancelled password prompt makes this
        /// constructor throw and no form is created.
        /// </summary>
        public MDIChildForm(string filename)
            : this()
        {
            _filename = filename;
            signatureColumnSorter = new SignatureColumnSorter();
            lstSignatures.ListViewItemSorter = signatureColumnSorter;
            _progressBar = new ShowProgressBarForm();

            //Assign Tag to Menu Item
            colhdSigner.Tag = 1;	// 1 for the coloumn Name
            colhdDateTime.Tag = 2;	// 2 for the coloumn Signing Time
            colhdRevocationInfoEmbedded.Tag = 3;	// 3 for the coloumn Revocation Info Embedded
            colhdSignatureName.Tag = 4;		// 4 for the coloumn Field name
            colhdSigningReason.Tag = 5;		// 5 for the coloumn Signing Reason
            colhdSigningLocation.Tag = 6;		// 6 for the coloumn Signing Location
            colhdContactInfo.Tag = 7;		// 7 for the coloumn Contact Info

            // Each menu item carries the column header it controls, and each header carries the
            // number set just above, so column menu handlers can go from item to column to index.
            miSignerName.Tag = colhdSigner;
            miSigningTime.Tag = colhdDateTime;
            miRevStatusEmbedded.Tag = colhdRevocationInfoEmbedded;
            miFieldName.Tag = colhdSignatureName;
            miSigningReason.Tag = colhdSigningReason;
            miSigningLocation.Tag = colhdSigningLocation;
            miContactInfo.Tag = colhdContactInfo;

            //Assign method delegate
            passRetrievalCallbak = new PasswordRetrievalDelegate(GetPassword);

            // Runs last, after passRetrievalCallbak is set, because OpenFile calls that callback
            // on a wrong password.
            OpenFile();
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread. It reads the file name and password from the renderer that
        /// OpenFile created, so it needs that renderer to have opened successfully.
        /// </summary>
        protected virtual void pdfLoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Whatever is stored in Result here becomes e.Result in
            // pdfLoadWorker_RunWorkerCompleted. An exception thrown here becomes e.Error instead.
            e.Result = new PdfDocument(PDFRenderer.FileName, PDFRenderer.Password);
        }
        protected virtual void pdfLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With no parent form there is no MainForm to update, so the loaded result is dropped.
            if (ParentForm == null)
            {
                return;
            }
            MainForm mainForm = ParentForm as MainForm;
            // The bar is hidden before the error check, so it closes on both success and failure.
            mainForm.ShowProgressBar(false, null);

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The same document object goes to both the viewer and this form's PdfDocument
            // property.
            pnlPDFViewer.PdfDocument = PdfDocument = e.Result as PdfDocument;
            // The license is checked only the first time any child finishes loading. A failed
            // check exits the application instead of just closing this window.
            if (!licenseValidated)
            {
                if (!mainForm.LicenseMgr.ValidateLicense())
                {
                    Application.Exit();
                    return;
                }
                else
                {
                    licenseValidated = true;
                }
            }

            //bring MdiChild to focus, Enable/Disable Tool Bar button and Menu items
            mainForm.Mainfrm_MdiChildActivate(null, null);
            // These steps need the PdfDocument just assigned, so they must stay after that
            // assignment.
            PopulateSignatureNames();
            PopulateBlankSignatureFields();
            PopulateCommentsPane(CommentsGrouper.GroupingStyle.ByPage);
            ShowThumbnails();
            ShowBookMarks();
            // The thumbnails bar takes its caption from the bookmarks dock container.
            barThumbnails.Text = dockConBookMarks.Text;
            pnlPDFViewer.LoadAnnotations();
            pnlPDFViewer.ShowDocument();
            // Signatures are verified on open only when the document has some and the matching
            // signing preference is turned on.
            if (PdfDocument.HasSignatures &&
                PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.VerifySignatureOnPDFOpen)
            {
                VerifySignatures();
            }
            ShowDocumentMessageBar();
        }

        /// <summary>
        /// Shows the document using only the renderer, then starts the background load of the full
        /// PdfDocument. The title and the progress bar are set up before the worker starts.
        /// </summary>
        protected virtual void PopulateControls()
        {
            // Name holds the full path and Text holds just the file name. SetNewFileName keeps the
            // same pattern after a Save As.
            Name = _pdf_renderer.FileName;
            Text = System.IO.Path.GetFileName(_pdf_renderer.FileName);
            barSignatures.AutoHide = true;
            barThumbnails.AutoHide = true;

            pnlPDFViewer.ShowDocument();

            MainForm mainForm = ParentForm as MainForm;
            mainForm.ShowProgressBar(true, LanguageMgr["CF_MSG_PROG_BAR_LOAD_PDF"]);
            // Returns at once. The rest of the setup happens in pdfLoadWorker_RunWorkerCompleted
            // when the worker finishes.
            pdfLoadWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets the language specific data, subscribes to page changes
        /// of the viewer and starts loading the PDFDocument
        /// </summary>
        protected virtual void MDIChildForm_Load(object sender, EventArgs e)
        {
            // Skips setup while a load is still running. That keeps the page handler from being
            // attached twice and the busy worker from being started again.
            if (pdfLoadWorker == null || !pdfLoadWorker.IsBusy)
            {
                SetLanguageSpecificData();

                pnlPDFViewer.PageChangedEventHandler += new PDFViewer.PageChanged(pnlPDFViewer_PageChangedEventHandler);

                PopulateControls();
            }
        }

        /// <summary>
        /// After Save As, set new file name to current MDI child,
        /// update tag.
        /// </summary>
        /// <param name="newfilename">Full path of file to be saved</param>
        public void SetNewFileName(string newfilename)
        {
            // Updates the document, the window name, the caption and the Tag, so later operations
            // and lookups by Tag use the new path.
            PdfDocument.Filename = newfilename;
            this.Name = newfilename;
            this.Text = Path.GetFileName(newfilename);
            this.Tag = newfilename;
        }

        /// <summary>
        /// Signs the current document into the path picked by the overwrite setting, without
        /// showing the signing dialog. It returns false if that file is in use, if building the
        /// policy fails, or if the operation fails. On success it reloads the signed file.
        /// </summary>
        public bool SignSavedField(out string InputPath, out string OutputPath, out HistoryItem historyItem, bool IsTrial)
        {
            _logger.Debug("Initializing to perform Signing operation");
            // Cleared before the policy is built from the preferences, so no additional info from
            // an earlier signing goes into this signature.
            PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = null;
            InputPath = PdfDocument.Filename;
            OutputPath = this.ApplyOverWriteFileSetting();
            historyItem = new HistoryItem();
            PDFSnSPolicy policy;
            try
            {
                // The in-use check runs only when writing to a different file than the one open
                // here.
                if (string.Compare(PdfDocument.Filename, OutputPath) != 0 && FileInUse(OutputPath))
                {
                    return false;
                }

                _logger.Debug("Initializing policy settings");
                // The policy is built from the current global preferences, so the signing settings
                // in effect right now decide how the file is signed.
                policy = ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.Sign,false);
                policy.Signing.IsTrial = IsTrial;
                policy.Logger = _logger;
                policy.VerificationID = PDFSnSUtils.PSSVerificationID; // Should be done just before starting the PSSOperationsWorker 
                historyItem.Action = HistoryItem.PDFSnSAction.Sign;
                historyItem.FileName = Path.GetFileName(InputPath);
                historyItem.FilePath = InputPath;
                historyItem.OperationTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                MessageBox.Show(_language_mgr["MDI_CHILD_LBL_SIGNING_ERROR"] + ex.Message,
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing signing operation", ex);
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }
            _logger.Debug("Starting signing operation on file: " + InputPath);
            PSSOperationsParam operationParam =
                new PSSOperationsParam(PSSOperation.Sign, InputPath, OutputPath, policy);
            try
            {
                // InvalidOperationException, which BackgroundWorker throws if it is already busy,
                // is swallowed. Execution then goes on to the progress bar and the success flag.
                PSSOperationsWorker.RunWorkerAsync(operationParam);
            }
            catch (System.InvalidOperationException) { }
            ShowProgressBar(_language_mgr["MDI_CHILD_LBL_SIGNING_PROGRESS"]);
            // The success flag is read as soon as ShowProgressBar returns.
            if (bOperationSuccess == false)
            {
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }
            _logger.Debug("Successfully signed");
            // The signer's name for the history entry comes from the default signer certificate's
            // simple name, not from the signed file.
            X509Certificate2 cert = PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.ToCert();
            historyItem.SignerName = cert.GetNameInfo(X509NameType.SimpleName, false);
            historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;

            _logger.Debug("Signing operation successfully completed");
            // Passes null when the output overwrote the open file, and otherwise passes the new
            // path for the viewer to switch to. The current password is kept in both cases.
            ReInitialize(string.Equals(PdfDocument.Filename, OutputPath) ? null : OutputPath, PdfDocument.Password);
            pnlPDFViewer.ShowDocument();
            return true;
        }

        /// <summary>
        /// Adds one empty signature field to the open file, in place, at the given position. It
        /// then reloads the view and tells the main form. Errors are logged and shown, not thrown.
        /// </summary>
        public void CreateSavedBlankSigField(SignaturePosition signaturePosition)
        {
            try
            {
                // just ensure that PDFDoc exist
                string InputPath = PdfDocument.Filename;

                // Names fields by count. A document with 2 signature fields gets "Signature - 3".
                string fieldName = "Signature - " + (_pdf_document.SignatureFields.Count + 1);
                EmptySignatureField field = new EmptySignatureField();
                field.Name = fieldName;
                field.Position = signaturePosition;
                //Apply On All Pages
                int[] Pages = PDFSnSUtils.GetPagesSelectedForSignig(signaturePosition, _pdf_document.NumberOfPages);
                // Drops page numbers past the end of the document. In a 5-page file, pages 1, 3
                // and 7 become 1 and 3.
                List<int> SelectedPages = new List<int>();
                foreach (int pg in Pages)
                    if (pg <= _pdf_document.NumberOfPages)
                        SelectedPages.Add(pg);
                field.Position.Pages = SelectedPages.ToArray();

                if (string.Compare(PdfDocument.Filename, InputPath) != 0 && FileInUse(InputPath))
                {
                    pnlPDFViewer.ShowDocument();
                    return;
                }

                _logger.Debug("Creating BlankSignature Field");
                List<EmptySignatureField> fields = new List<EmptySignatureField>();
                fields.Add(field);
                PSSOperationsParam operationParam =
                    new PSSOperationsParam(PSSOperation.CreateEmptySigField, PdfDocument.Filename, InputPath, fields);
                PSSOperationsWorker.RunWorkerAsync(operationParam);
                ShowProgressBar(_language_mgr["MDI_CHILD_MSG_BOX_CREATE_BLANK_SIG_FIELD"]);
                if (bOperationSuccess == false)
                {
                    pnlPDFViewer.ShowDocument();
                    return;
                }
                _logger.Debug("BlankSignature Field successfully created");
                // do post sigen activities if main form is in context
                _logger.Debug("Performing post operation");
                MainForm mainForm = ParentForm as MainForm;
                if (mainForm != null)
                {
                    _updatedPages = field.Position.Pages; //This will be used in creating Edit Sig failed licenses message
                    // Null keeps the same file name, so the viewer reloads the file that was just
                    // changed.
                    ReInitialize(null, PdfDocument.Password);
                    if (string.Compare(PdfDocument.Filename, InputPath) != 0)
                    {
                        pnlPDFViewer.ShowDocument();
                    }
                    // The main form gets the paths and this form after the reload, and then
                    // reloads its list of signature fields.
                    mainForm.PostOperationSettings(PdfDocument.Filename, InputPath, this);
                    mainForm.LoadSignatureFields();
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Exception occurred while creating blank signature field", ex);
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_BLANK_SIG_CREATE_ERROR"] + ex.Message,
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after success and after a caught exception, so the viewer is always redrawn
            // when this method ends.
            pnlPDFViewer.ShowDocument();
        }
        /// <summary>
        /// Signs through one of two routes. Instant Operation takes the output path from the
        /// overwrite setting. Otherwise the signing dialog sets the settings and the destination.
        /// It then builds the policy, runs PSSOperationsWorker, and fills historyItem. It returns
        /// false on any cancel or failure.
        /// </summary>
        public bool Sign(out string InputPath, out string OutputPath, out HistoryItem historyItem, bool IsTrial)
        {
            _logger.Info("================================================");
            _logger.Info("USER WANTS TO SIGN THE PDF");
            _logger.Info("================================================");

            _logger.Debug("Initializing to perform Signing operation");
            PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = null;
            // Both are null until one route fills them. An early return hands back nulls.
            InputPath = null;
            OutputPath = null;  // the filepath that will be generated
            _signing = true;
            historyItem = new HistoryItem();
            //Check for Signing rights
            if (!VersionCheck())
            {
                return false;
            }
            // The existing signature fields are read before either route, so the dialog can be
            // given them.
            List<SignatureField> fields = PDFSnSManager.EnumerateSignatueFields(PdfDocument.Filename, GetCredentials());
            // Following Code is for all the cases regarding Instant Operation
            PDFSnSSigningfrm sigForm;
            try
            {
                // Instant Operation skips the dialog and uses the signing settings already stored
                // in the preferences.
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    //initialize Output file name to this document name for Instant Operations
                    if (!InstantSigningManger.CheckForIntstantOperation(Operation.Sign,
                        PreferencesSingleton.Instance.Preferences, _pdf_document.NumberOfPages))
                    {
                        return false;
                    }
                    InputPath = OutputPath = PdfDocument.Filename;
                    // Uses the overwrite setting, which may give a different file name. An empty
                    // result means the user cancelled.
                    OutputPath = this.ApplyOverWriteFileSetting();
                    if (string.IsNullOrEmpty(OutputPath))
                    {
                        // user chose to cancel the operation
                        return false;
                    }
                }
                else // Instant Operation is Disabled, show form
                {
                    _logger.Debug("Instant Operation is disabled");
                    try
                    {
                        // A failure building the dialog is shown and ends the signing. It does not
                        // reach the SigningException handler.
                        sigForm = new PDFSnSSigningfrm(PreferencesSingleton.Instance.Preferences.SigningSettings, false);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_SIGNING_ERROR"] + ex.Message,
                            PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Certifying is offered only when the document has no signatures yet.
                    sigForm.AllowCertify = !PdfDocument.HasSignatures;
                    sigForm.CertifyLevel = PdfDocument.CertificationLevel;
                    sigForm.PageCount = PdfDocument.NumberOfPages;
                    // An absolute default destination is used as it is. A relative one, such as a
                    // subfolder name, is resolved against the folder of the open document.
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                        {
                            sigForm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        }
                        else
                        {
                            sigForm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                        }
                    }
                    else if (!string.IsNullOrEmpty(InputPath))
                    {
                        sigForm.DestLocation = Path.GetDirectoryName(InputPath);
                    }
                    else
                    {
                        sigForm.DestLocation = "";
                    }
                    // Tag carries InputPath to the dialog. At this point it is still null.
                    sigForm.Tag = InputPath;

                    // DestLocation is set a second time here, so this block's value is the one the
                    // dialog shows.
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                        {
                            sigForm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        }
                        else
                        {
                            sigForm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                        }
                    }
                    else
                    {
                        sigForm.DestLocation = Path.GetDirectoryName(InputPath);
                    }
                    sigForm.Tag = InputPath;

                    sigForm.SameOutputFileFound = PreferencesSingleton.Instance.Preferences.FileSettings.IfSameOutputFileFound;
                    //existing signature fields
                    sigForm.sigFields = fields;
                    sigForm.ShowOpenPDFButton(false);
                    if (sigForm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Debug("Signing operation cancelled");
                        // Cancelling calls Load on the preferences singleton before returning, so
                        // the preferences are read back again.
                        PreferencesSingleton.Instance.Load();
                        return false;
                    }
                    // The dialog's settings replace the stored signing settings. ToPolicy reads
                    // them below.
                    PreferencesSingleton.Instance.Preferences.SigningSettings = sigForm.SigningSettings;
                    InputPath = PdfDocument.Filename;
                    // If Out put file is overrriting 
                    if (sigForm.OverWrite)
                    {
                        OutputPath = PdfDocument.Filename;
                        // Even when overwriting, the overwrite setting may change the path. An
                        // empty result cancels the signing.
                        OutputPath = this.ApplyOverWriteFileSetting();

                        if (string.IsNullOrEmpty(OutputPath))
                        {
                            // user chose to cancel the signing operation
                            return false;
                        }
                    }
                    else
                    {
                        // Without overwrite, the path the user chose in the dialog is used.
                        OutputPath = sigForm.NewLocation;
                    }
                    _logger.Debug("Signing settings initialized");
                }
            }
            catch (SigningException ex)
            {
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_SIGNING_ERROR"] + ex.Message,
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing signing operation", ex);
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }
            PDFSnSPolicy policy;
            try
            {
                // The in-use check covers only a separate output file. Writing over the open file
                // skips it.
                if (string.Compare(PdfDocument.Filename, OutputPath) != 0 && FileInUse(OutputPath))
                {
                    return false;
                }
                // This static flag is cleared right before ToPolicy is called.
                ConvertUtils.isValidationCall = false;
                policy = ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.Sign,false);
                _logger.Debug("Policy settings initialized");
                policy.Signing.IsTrial = IsTrial;
                policy.Logger = _logger;
                // Unlike SignSavedField, this path also puts the credentials into the policy.
                policy.Credentials = GetCredentials();
                policy.VerificationID = PDFSnSUtils.PSSVerificationID; // Should be done just before starting the PSSOperationsWorker 
                historyItem.Action = HistoryItem.PDFSnSAction.Sign;
                historyItem.FileName = Path.GetFileName(InputPath);
                historyItem.FilePath = InputPath;
                historyItem.OperationTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                MessageBox.Show(_language_mgr["MDI_CHILD_LBL_SIGNING_ERROR"] + ex.Message,
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing signing operation", ex);
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }

            _logger.Info("Starting signing operation on file: " + InputPath);
            PSSOperationsParam operationParam =
                new PSSOperationsParam(PSSOperation.Sign, InputPath, OutputPath, policy);
            try
            {
                // BackgroundWorker throws InvalidOperationException if it is already busy. That is
                // swallowed, and the result comes only from bOperationSuccess after the progress
                // bar.
                PSSOperationsWorker.RunWorkerAsync(operationParam);
            }
            catch (System.InvalidOperationException) { }
            ShowProgressBar(_language_mgr["MDI_CHILD_LBL_SIGNING_PROGRESS"]);
            if (bOperationSuccess == false)
            {
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }
            _logger.Debug("Successfully created the signature");
            X509Certificate2 cert = PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.ToCert();
            historyItem.SignerName = cert.GetNameInfo(X509NameType.SimpleName, false);
            historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;

            // On success the Tag is moved to the output path, including when it is a new file.
            if (!string.IsNullOrEmpty(OutputPath))
            {
                this.Tag = OutputPath;
            }

            _logger.Debug("Signing operation successfully completed");
            // With auto-close on, the form closes and returns true without reloading the signed
            // file.
            if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
            {
                this.Close();
                return true;
            }
            // The same reload rule as SignSavedField: null for an overwrite, the new path for a
            // separate output. The message bar is then refreshed for the reloaded document.
            ReInitialize(string.Equals(PdfDocument.Filename, OutputPath) ? null : OutputPath, PdfDocument.Password);
            pnlPDFViewer.ShowDocument();
            ShowDocumentMessageBar();
            return true;
        }
    }
}
