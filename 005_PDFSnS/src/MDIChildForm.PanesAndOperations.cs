using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;

namespace PDFSnS
{
    /// <summary>
    /// The members of the document window that its other parts and its designer name: the event
    /// fields, viewing, signing, sealing and verifying, and the comments pane.
    /// </summary>
    public partial class MDIChildForm
    {
        /// <summary>
        /// The handlers of PageChangedEventHandler, VisiblePageChanged and AutoHideChanged.
        /// </summary>
        private PageChanged _pageChanged;
        private VisiblePageChangedEventHandler _visiblePageChanged;
        private AutoHideChangedEventHandler _autoHideChanged;

        #region Viewing

        public void SetLanguageSpecificData()
        {
            dockConBookMarks.Text = LanguageMgr["CF_DOCK_PANEL_BOOKMARKS"];
            dockConSignatures.Text = LanguageMgr["CF_DOCK_PANEL_SIGNATURES"] + " (" + lstSignatures.Items.Count + ")";
        }

        /// <summary>
        /// Lists the document's filled signature fields by name, before they are verified.
        /// </summary>
        protected virtual void PopulateSignatureNames()
        {
            lstSignatures.BeginUpdate();
            lstSignatures.Items.Clear();
            foreach (FilledSignatureField field in PdfDocument.SignatureFields.OfType<FilledSignatureField>())
            {
                ListViewItem item = new ListViewItem(string.Empty);
                item.Name = field.Name;
                item.SubItems.Add(field.SignedBy);
                item.SubItems.Add(field.Time.ToString());
                lstSignatures.Items.Add(item);
            }
            lstSignatures.EndUpdate();
            UpdateList();
        }

        /// <summary>
        /// Lists the document's blank signature fields by name.
        /// </summary>
        protected virtual void PopulateBlankSignatureFields()
        {
            tvBlankSigFields.Nodes.Clear();
            foreach (SignatureField field in PdfDocument.SignatureFields)
                if (!(field is FilledSignatureField))
                    tvBlankSigFields.Nodes.Add(new TreeNode(field.Name) { Name = field.Name, Tag = field.Name });
        }

        /// <summary>
        /// Lists the document's comments (its annotations other than links) under a node per group:
        /// per page, date, author or type.
        /// </summary>
        protected virtual void PopulateCommentsPane(CommentsGrouper.GroupingStyle groupingStyle)
        {
            advtreeComments.Nodes.Clear();
            tsbtnDelete.Enabled = false;
            if (PdfDocument.Annotations == null)
                return;
            foreach (IGrouping<string, PdfAnnotation> group in CommentsGrouper.Group(PdfDocument.Annotations.Where(a => !(a is LinkAnnotation)), groupingStyle))
            {
                Node groupNode = new Node(group.Key);
                foreach (PdfAnnotation annotation in group)
                    groupNode.Nodes.Add(new Node(annotation.Contents ?? annotation.SubType) { Tag = annotation });
                advtreeComments.Nodes.Add(groupNode);
            }
        }

        protected virtual void bars_DockChanged(object sender, EventArgs e)
        {
            DockThumbnails = !barThumbnails.AutoHide;
            DockSignatures = !barSignatures.AutoHide;
        }

        /// <summary>
        /// Releases the document's renderers when the window closes.
        /// </summary>
        protected virtual void MDIChildfrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormClosingCanceled = false;
            if (_pdf_renderer != null)
                _pdf_renderer.Dispose();
            if (lstThumbnails.PDFRenderer != null)
                lstThumbnails.PDFRenderer.Dispose();
        }

        #endregion

        #region Signing, sealing and verifying

        /// <summary>
        /// The operation that the worker runs, for its error message.
        /// </summary>
        private PSSOperation _runningOperation;

        /// <summary>
        /// Whether the library can sign and seal the document's PDF version (up to 1.7); it says
        /// so when it can't.
        /// </summary>
        protected virtual bool VersionCheck()
        {
            if (PdfDocument.PDFVersion <= 7)
                return true;
            MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_PDF_VERSION"], PDFSnSUtils.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// The credentials that open the document (its password), or null.
        /// </summary>
        protected virtual PDFCredentials GetCredentials()
        {
            return string.IsNullOrEmpty(PdfDocument.Password) ? null : new PasswordCredentials(PdfDocument.Password);
        }

        /// <summary>
        /// The output file that the "if the same output file is found" setting gives for the
        /// document: the document itself (OVERWRITE or no setting), the next free "name_N.pdf"
        /// beside it (VERSION), or, with ASK, what the user answers (null when cancelled).
        /// </summary>
        protected virtual string ApplyOverWriteFileSetting()
        {
            string setting = PreferencesSingleton.Instance.Preferences.FileSettings.IfSameOutputFileFound;
            if (string.Compare(setting, "ASK", true) == 0)
            {
                DialogResult answer = MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_OUTPUT_FILE_EXISTS"], PDFSnSUtils.ApplicationName,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                    return null;
                setting = answer == DialogResult.Yes ? "OVERWRITE" : "VERSION";
            }
            if (string.Compare(setting, "VERSION", true) != 0)
                return PdfDocument.Filename;
            string name = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(PdfDocument.Filename),
                System.IO.Path.GetFileNameWithoutExtension(PdfDocument.Filename));
            int version = 1;
            while (System.IO.File.Exists(name + "_" + version + ".pdf"))
                version++;
            return name + "_" + version + ".pdf";
        }

        /// <summary>
        /// Whether another program holds the file open (it can't be opened for writing alone).
        /// </summary>
        protected virtual bool FileInUse(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return false;
            try
            {
                using (new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                    return false;
            }
            catch (System.IO.IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// Signs the document without the signing dialog: a new visible field at the preferred or
        /// fixed position that the preferences name, with the given appearance, by the signer that
        /// the preferences hold. The output comes from ApplyOverWriteFileSetting.
        /// </summary>
        public bool OneClickSign(out string outPDFName, out string outPDFVersionedName, out HistoryItem historyItem, bool isTrial, SignatureAppearance appearance)
        {
            _logger.Info("USER WANTS TO SIGN THE PDF WITH ONE CLICK");
            outPDFName = PdfDocument.Filename;
            outPDFVersionedName = null;
            historyItem = new HistoryItem();
            _signing = true;
            if (!Permission() || !VersionCheck())
                return false;

            SigningSettings settings = PreferencesSingleton.Instance.Preferences.SigningSettings;
            if (string.IsNullOrEmpty(settings.Signer.DefaultSignerAlias.Value))
            {
                MessageBox.Show(LanguageMgr["SIGNFRM_MSG_NO_CERTIFICATE"], PDFSnSUtils.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            settings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = null;
            settings.PDFSignatureSettings.Signature.SignatureField.Type = SignatureFieldType.NewField;
            settings.PDFSignatureSettings.SignatureAppearances.Default = appearance.Name;
            CreateNewField newField = settings.PDFSignatureSettings.Signature.SignatureField.CreateNewField;
            foreach (FixedSignature fixedSignature in newField.FixedSignatures ?? new FixedSignature[0])
                if (fixedSignature.Name.ToString() == newField.Default)
                    fixedSignature.SignatureAppearanceName = appearance.Name;
            foreach (PreferredSignature preferred in newField.PreferredSignatures ?? new PreferredSignature[0])
                if (preferred.Name == newField.Default)
                    preferred.SignatureAppearanceName = appearance.Name;

            PDFSnSPolicy policy;
            try
            {
                outPDFVersionedName = ApplyOverWriteFileSetting();
                if (string.IsNullOrEmpty(outPDFVersionedName)
                    || (string.Compare(outPDFName, outPDFVersionedName) != 0 && FileInUse(outPDFVersionedName)))
                {
                    PreferencesSingleton.Instance.Load();
                    return false;
                }
                ConvertUtils.isValidationCall = false;
                policy = ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.Sign, false);
                policy.Signing.IsTrial = isTrial;
                policy.Logger = _logger;
                policy.Credentials = GetCredentials();
                policy.VerificationID = PDFSnSUtils.PSSVerificationID;
                historyItem.Action = HistoryItem.PDFSnSAction.Sign;
                historyItem.FileName = System.IO.Path.GetFileName(outPDFName);
                historyItem.FilePath = outPDFName;
                historyItem.OperationTime = DateTime.Now;
                historyItem.SignerName = settings.Signer.DefaultSignerAlias.ToCert().GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(_language_mgr["MDI_CHILD_LBL_SIGNING_ERROR"] + ex.Message,
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing one click signing", ex);
                PreferencesSingleton.Instance.Load();
                return false;
            }

            PSSOperationsWorker.RunWorkerAsync(new PSSOperationsParam(PSSOperation.Sign, outPDFName, outPDFVersionedName, policy));
            ShowProgressBar(_language_mgr["MDI_CHILD_LBL_SIGNING_PROGRESS"]);
            if (!bOperationSuccess)
            {
                PreferencesSingleton.Instance.Load();
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                return false;
            }
            historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;
            Tag = outPDFVersionedName;
            if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
            {
                Close();
                return true;
            }
            ReInitialize(string.Equals(PdfDocument.Filename, outPDFVersionedName) ? null : outPDFVersionedName, PdfDocument.Password);
            pnlPDFViewer.ShowDocument();
            ShowDocumentMessageBar();
            return true;
        }

        /// <summary>
        /// The notary service: the open document goes to the collaboration server's verify page
        /// (BaseUrl + RelativeVerifyDocUrl), whose answer is shown when it comes.
        /// </summary>
        public void DoOnlinePdfVerification()
        {
            if (verifyPdfOnlineWorker.IsBusy)
                return;
            verifyPdfOnlineWorker.RunWorkerAsync(PdfDocument.Filename);
            ShowProgressBar(LanguageMgr["MDI_CHILD_MSG_BOX_VERIFY_SIGNATURES"]);
        }

        /// <summary>
        /// Lists the signatures that the last verification found, each with its status.
        /// </summary>
        protected virtual void PopulateSignatures()
        {
            // The library verifies one document at a time: when the message bar's check ran
            // meanwhile, it gave no list, and the signatures are verified here one by one.
            if (_PDFSignatures == null)
                _PDFSignatures = PdfDocument.SignatureFields.OfType<FilledSignatureField>().Select(f => GetSignatureFieldProperties(f.Name)).ToList();
            lstSignatures.BeginUpdate();
            lstSignatures.Items.Clear();
            if (_PDFSignatures != null)
                foreach (SignatureFieldProperties signature in _PDFSignatures)
                    if (!signature.Blank)
                        lstSignatures.Items.Add(PopulateSigatureListItem(signature));
            lstSignatures.EndUpdate();
            UpdateList();
        }

        /// <summary>
        /// A row of the signature list, in the columns' order: status, signer, signing time, field
        /// name, reason, location, contact info, long-term (embedded revocation) and visible.
        /// </summary>
        protected virtual ListViewItem PopulateSigatureListItem(SignatureFieldProperties signatureFieldProperties)
        {
            int image;
            string status;
            switch (signatureFieldProperties.Status)
            {
                case SignatureStatus.Certified:
                    image = 4;
                    status = LanguageMgr["CF_SIG_STATUS_CERTIFIED"];
                    break;
                case SignatureStatus.Valid:
                    bool changed = signatureFieldProperties.Document != null && signatureFieldProperties.Document.DocumentModified
                                   && !signatureFieldProperties.Document.RevisionModified;
                    image = changed ? 3 : 0;
                    status = LanguageMgr[changed ? "CF_SIG_STATUS_VALID_CHANGED" : "CF_SIG_STATUS_VALID"];
                    break;
                case SignatureStatus.Invalid:
                    image = 1;
                    status = LanguageMgr["CF_SIG_STATUS_INVALID"];
                    break;
                case SignatureStatus.Revoked:
                    image = 1;
                    status = LanguageMgr["CF_SIG_STATUS_REVOKED"];
                    break;
                default:
                    image = 2;
                    status = LanguageMgr["CF_SIG_STATUS_UNKNOWN"];
                    break;
            }
            SignerProperties signer = signatureFieldProperties.Signer;
            ListViewItem item = new ListViewItem(status, image);
            item.Name = signatureFieldProperties.Name;
            item.Tag = signatureFieldProperties;
            item.SubItems.Add(signer != null ? signer.Name : string.Empty);
            item.SubItems.Add(signatureFieldProperties.DateTime != null ? signatureFieldProperties.DateTime.DateTime.ToString() : string.Empty);
            item.SubItems.Add(signatureFieldProperties.Name);
            item.SubItems.Add(signatureFieldProperties.Reason ?? string.Empty);
            item.SubItems.Add(signatureFieldProperties.Location ?? string.Empty);
            item.SubItems.Add(signer != null ? signer.ContactInfo ?? string.Empty : string.Empty);
            item.SubItems.Add(LanguageMgr[signer != null && signer.RevocationDetailFrom == RevocationDetailSource.Embedded ? "CF_SIG_YES" : "CF_SIG_NO"]);
            item.SubItems.Add(LanguageMgr[signatureFieldProperties.Invisible ? "CF_SIG_NO" : "CF_SIG_YES"]);
            return item;
        }

        /// <summary>
        /// Shows the number of listed signatures in the pane's caption.
        /// </summary>
        protected virtual void UpdateList()
        {
            dockConSignatures.Text = LanguageMgr["CF_DOCK_PANEL_SIGNATURES"] + " (" + lstSignatures.Items.Count + ")";
        }

        /// <summary>
        /// Runs the operation that the PSSOperationsParam names through the library, on the
        /// worker's thread.
        /// </summary>
        protected virtual void PSSOperationsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PSSOperationsParam param = (PSSOperationsParam)e.Argument;
            _runningOperation = param.Operation;
            switch (param.Operation)
            {
                case PSSOperation.Sign:
                    PDFSnSManager.Sign(param.InputPath, param.OutputPath, param.Policy);
                    break;
                case PSSOperation.Seal:
                    PDFSnSManager.Seal(param.InputPath, param.OutputPath, param.Policy);
                    break;
                case PSSOperation.SignSeal:
                    PDFSnSManager.SignSeal(param.InputPath, param.OutputPath, param.Policy);
                    break;
                case PSSOperation.CreateEmptySigField:
                    // Each field goes onto what the one before it wrote.
                    string input = param.InputPath;
                    foreach (EmptySignatureField field in param.EmptySignatureFields)
                    {
                        PDFSnSManager.CreateEmptySignatureField(input, param.OutputPath, field, GetCredentials(), PDFSnSUtils.PSSVerificationID);
                        input = param.OutputPath;
                    }
                    break;
                case PSSOperation.Watermark:
                    PDFWatermarkManager.AddWatermark(param.InputPath, param.WatermarkInfo);
                    break;
                case PSSOperation.Rotation:
                    PDFSnSManager.RotatePDF(param.InputPath, param.Policy.RotationInfo);
                    break;
                case PSSOperation.SubmitForm:
                    PDFFormFieldsManager.SubmitForm(param.InputPath, param.Policy);
                    break;
            }
        }

        /// <summary>
        /// Sets bOperationSuccess and closes the progress window, which lets the operation's
        /// caller go on; a failure is shown with the operation's message.
        /// </summary>
        protected virtual void PSSOperationsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bOperationSuccess = e.Error == null;
            if (_progressBar != null)
                _progressBar.Close();
            if (e.Error == null)
                return;
            _logger.DebugException("Exception occurred while performing " + _runningOperation, e.Error);
            string message;
            switch (_runningOperation)
            {
                case PSSOperation.Sign:
                    message = LanguageMgr["MDI_CHILD_MSG_BOX_SIGNING_ERROR"];
                    break;
                case PSSOperation.Seal:
                    message = LanguageMgr["MDI_CHILD_MSG_BOX_SEALING_ERROR"];
                    break;
                case PSSOperation.SignSeal:
                    message = LanguageMgr["MDI_CHILD_MSG_BOX_SIGN_SEAL_ERROR"];
                    break;
                case PSSOperation.CreateEmptySigField:
                    message = LanguageMgr["MDI_CHILD_MSG_BOX_BLANK_SIG_CREATE_ERROR"];
                    break;
                default:
                    message = string.Empty;
                    break;
            }
            MessageBox.Show(message + e.Error.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Posts the document's file (multipart/form-data) to the verify page; the result is the
        /// server's answer, a page.
        /// </summary>
        protected virtual void verifyPdfOnlineWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MelvoRaUrls urls = PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls;
            using (System.Net.WebClient client = new System.Net.WebClient())
                e.Result = client.UploadFile(urls.BaseUrl + urls.RelativeVerifyDocUrl, (string)e.Argument);
        }

        /// <summary>
        /// Shows the server's answer in the browser, as the program's web links are shown (the
        /// collaboration window's browser shows nothing under Mono); a server that doesn't answer
        /// gives the collaboration server's message with the system's reason.
        /// </summary>
        protected virtual void verifyPdfOnlineWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_progressBar != null)
                _progressBar.Close();
            if (e.Error != null)
            {
                _logger.DebugException("Online verification failed", e.Error);
                MessageBox.Show(LanguageMgr["MELVORA_MSG_NO_ANSWER"] + " " + e.Error.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string page = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(PdfDocument.Filename) + "_verification.html");
            System.IO.File.WriteAllBytes(page, (byte[])e.Result);
            MainForm.VisitLink(page);
        }

        /// <summary>
        /// A click on a visible signature's row shows its page.
        /// </summary>
        protected virtual void lstSignatures_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = lstSignatures.GetItemAt(e.X, e.Y);
            SignatureFieldProperties signature = item == null ? null : item.Tag as SignatureFieldProperties;
            if (signature == null || signature.Invisible || signature.PageNo < 1)
                return;
            CurrentPage = signature.PageNo - 1;
            pnlPDFViewer.ShowPage(CurrentPage);
            pnlPDFViewer.Invalidate(true);
        }

        /// <summary>
        /// Sorts the list by the column clicked; a second click on it reverses the order.
        /// </summary>
        protected virtual void lstSignatures_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (signatureColumnSorter.Column == e.Column)
                signatureColumnSorter.Order = signatureColumnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
            {
                signatureColumnSorter.Column = e.Column;
                signatureColumnSorter.Order = SortOrder.Ascending;
            }
            lstSignatures.Sort();
        }

        /// <summary>
        /// The status column stays first.
        /// </summary>
        protected virtual void lstSignatures_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            if (e.OldDisplayIndex == 0 || e.NewDisplayIndex == 0)
                e.Cancel = true;
        }

        protected virtual void lstSignatures_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// The rows are drawn as the list draws them (on Mono an owner-drawn row that no handler
        /// draws stays blank).
        /// </summary>
        protected virtual void lstSignatures_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected virtual void lstSignatures_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Each column's menu item is checked while the column shows.
        /// </summary>
        protected virtual void cxtMenuSignatures_Opening(object sender, CancelEventArgs e)
        {
            foreach (ToolStripItem item in cxtMenuSignatures.Items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                System.Windows.Forms.ColumnHeader column = menuItem == null ? null : menuItem.Tag as System.Windows.Forms.ColumnHeader;
                if (column != null)
                    menuItem.Checked = column.Width > 0;
            }
        }

        /// <summary>
        /// Shows or hides the column of the menu item (its Tag).
        /// </summary>
        protected virtual void miSigningReason_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            System.Windows.Forms.ColumnHeader column = menuItem.Tag as System.Windows.Forms.ColumnHeader;
            if (column == null)
                return;
            if (!menuItem.Checked)
                column.Width = 0;
            else if (column.Width == 0)
                column.Width = 100;
        }

        /// <summary>
        /// The blank fields' list stays open.
        /// </summary>
        protected virtual void tvBlankSigFields_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// A click on a blank field shows its page.
        /// </summary>
        protected virtual void tvBlankSigFields_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            SignatureField field = PdfDocument.SignatureFields.Find(f => f.Name == e.Node.Name);
            if (field == null || field.Position == null || field.Position.Pages == null || field.Position.Pages.Length == 0)
                return;
            CurrentPage = field.Position.Pages[0] - 1;
            pnlPDFViewer.ShowPage(CurrentPage);
            pnlPDFViewer.Invalidate(true);
        }

        #endregion

        #region Comments pane

        /// <summary>
        /// The grouping that the pane's Group By menu chose last.
        /// </summary>
        private CommentsGrouper.GroupingStyle _commentsGrouping = CommentsGrouper.GroupingStyle.ByPage;

        /// <summary>
        /// A comment picked in the pane can be deleted; its page is shown.
        /// </summary>
        protected virtual void advtreeComments_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            PdfAnnotation annotation = e.Node == null ? null : e.Node.Tag as PdfAnnotation;
            tsbtnDelete.Enabled = annotation != null;
            if (annotation != null && annotation.PageNo - 1 != CurrentPage)
            {
                CurrentPage = annotation.PageNo - 1;
                pnlPDFViewer.ShowPage(CurrentPage);
                _visiblePageChanged();
            }
        }

        protected virtual void advtreeComments_AfterNodeDeselect(object sender, AdvTreeNodeEventArgs e)
        {
            tsbtnDelete.Enabled = false;
        }

        /// <summary>
        /// A click on a comment opens its popup note on the page.
        /// </summary>
        protected virtual void advtreeComments_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            PdfAnnotation annotation = e.Node == null ? null : e.Node.Tag as PdfAnnotation;
            MarkupAnnotationControl control = annotation == null ? null : pnlPDFViewer.GetAnnotationControl(annotation) as MarkupAnnotationControl;
            if (control == null || control.PopupNote == null)
                return;
            control.PopupNote.Location = new System.Drawing.Point(control.Location.X, control.Location.Y + control.Size.Height);
            control.PopupNote.Show();
            control.PopupNote.BringToFront();
        }

        protected virtual void tsbtnExpandAll_Click(object sender, EventArgs e)
        {
            advtreeComments.ExpandAll();
        }

        protected virtual void tsbtnCollapseAll_Click(object sender, EventArgs e)
        {
            foreach (Node node in advtreeComments.Nodes)
                node.Expanded = false;
        }

        protected virtual void tsmiDate_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByDate);
        }

        protected virtual void tsmiAuthor_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByAuthor);
        }

        protected virtual void tsmiPage_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByPage);
        }

        protected virtual void tsmiType_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByType);
        }

        private void GroupComments(CommentsGrouper.GroupingStyle groupingStyle)
        {
            _commentsGrouping = groupingStyle;
            tsmiDate.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByDate;
            tsmiAuthor.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByAuthor;
            tsmiPage.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByPage;
            tsmiType.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByType;
            PopulateCommentsPane(groupingStyle);
            advtreeComments.ExpandAll();
        }

        /// <summary>
        /// A click on a page while a sticky note, a stamp or a file attachment is chosen puts it
        /// there: the annotation joins the document (written when it is saved) and the comments
        /// pane; then the hand tool is back. A file attachment first asks for the file.
        /// </summary>
        internal virtual void PnlPDFViewer_PageClicked(PanelEx page, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !(pnlPDFViewer.StickyNoteClicked || pnlPDFViewer.StampClicked || pnlPDFViewer.FileAttachmentClicked))
                return;
            int pageIndex = (int)page.Tag;
            RectangleF defaultRect = pnlPDFViewer._defaultRectPages[pageIndex];
            MarkupAnnotationControl control;
            if (pnlPDFViewer.StampClicked)
            {
                Stamp stamp = pnlPDFViewer.ClickedStamp;
                control = new StampControl(stamp, pageIndex + 1);
                control.Location = e.Location;
                // At the zoom's size of its image, as the stamp cursor previews it.
                using (System.Drawing.Image image = string.IsNullOrEmpty(stamp.ImageFile) ? StandardStampFactory.GetImage(stamp.Name) : System.Drawing.Image.FromFile(stamp.ImageFile))
                    control.Size = pnlPDFViewer.GetSizeAccordingToZoomFactor(new RectangleF(0, 0, image.Width, image.Height), defaultRect, page).Size;
            }
            else
            {
                MarkupAnnotation annotation;
                System.Drawing.Image icon;
                if (pnlPDFViewer.StickyNoteClicked)
                {
                    annotation = new MarkupAnnotation("Text");
                    annotation.Subject = LanguageMgr["MF_RB_BTN_STICKY_NOTE"];
                    annotation.Contents = string.Empty;
                    icon = Properties.Resources.note;
                }
                else
                {
                    string file;
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            SetHandToolCursor();
                            return;
                        }
                        file = dialog.FileName;
                    }
                    FileAttachmentAnnotation attachment = new FileAttachmentAnnotation("FileAttachment");
                    attachment.Filename = System.IO.Path.GetFileName(file);
                    attachment.FileBytes = System.IO.File.ReadAllBytes(file);
                    attachment.Subject = LanguageMgr["MF_RB_BTN_ATTACH_FILE"];
                    attachment.Contents = attachment.Filename;
                    annotation = attachment;
                    icon = Properties.Resources.attachment_32x32;
                }
                annotation.Author = SystemInformation.UserName;
                annotation.ModificationDate = DateTime.Now;
                annotation.PageNo = pageIndex + 1;
                Rectangle at = PDFSnSUtils.GetBoundsAccordingToZoomFactor(new Rectangle(e.Location, System.Drawing.Size.Empty), defaultRect, page);
                annotation.Bounds = new RectangleF(at.X, at.Y, 32, 32);
                control = new MarkupAnnotationControl(annotation, icon);
                control.Bounds = pnlPDFViewer.GetSizeAccordingToZoomFactor(annotation.Bounds, defaultRect, page);
            }
            page.Controls.Add(control);
            control.BringToFront();
            // The control's bounds on the zoomed page, in the page's own coordinates.
            control.Annotation.Bounds = PDFSnSUtils.GetBoundsAccordingToZoomFactor(control.Bounds, defaultRect, page);
            control.Tag = control.Annotation;
            PdfDocument.Annotations.Add(control.Annotation);
            PdfDocument.IsDocumentEdited = true;
            SetHandToolCursor();
            PopulateCommentsPane(_commentsGrouping);
        }

        #endregion
    }
}
