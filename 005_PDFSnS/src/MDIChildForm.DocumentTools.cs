/*
 * Supplies the document-level actions of an MDI child PDF window: deleting comments, following
 * links, rotating, submitting forms, exporting page images and reporting form and signature status
 * in a top message bar. Long operations run on background workers while a progress form is shown,
 * and their completion handlers reload the view. Annotation deletion is split across
 * DeleteAnnotation, which starts deleteAnnotationWorker and shows the modal progress form, DoWork,
 * which removes the annotation from the document, and RunWorkerCompleted, which closes that form
 * and reopens the file. Signature status comes from GetSignatureFieldProperties, which builds a
 * verification policy from the current preferences for each field it is asked about.
 */
namespace PDFSnS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using NLog;


    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;

    using PDFSnSBizRules;
    using PDFSnSLib;

    public partial class MDIChildForm : Office2007Form, ITabForm
    {
        protected static Logger _logger = LogManager.GetCurrentClassLogger();

        public delegate void PageChanged(int pageNumber);

        public delegate void AutoHideChangedEventHandler();

        public delegate void VisiblePageChangedEventHandler();

        public delegate string PasswordRetrievalDelegate();

        protected delegate void SaveFormDelegate(string filename);

        protected void tsbtnDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a comment node is selected and its Tag holds a PdfAnnotation.
            Node selectedCommentNode = this.advtreeComments.SelectedNode;
            if (selectedCommentNode == null)
            {
                return;
            }

            PdfAnnotation annotation = selectedCommentNode.Tag as PdfAnnotation;

            if (annotation == null)
            {
                return;
            }

            // Annotations marked Existing go through DeleteAnnotation's background removal and
            // file reload; any other annotation only needs its on-page control and its entry in
            // Annotations removed, then the comments pane is rebuilt grouped by page.
            if (annotation.Existing)
            {
                this.DeleteAnnotation(annotation);
            }
            else
            {
                this.pnlPDFViewer.RemoveAnnotationControl(pnlPDFViewer.GetAnnotationControl(annotation));
                this.PdfDocument.Annotations.Remove(annotation);
                this.PopulateCommentsPane(CommentsGrouper.GroupingStyle.ByPage);
            }
        }

        public void DeleteAnnotation(PdfAnnotation annotation)
        {
            try
            {
                // Pending edits must be dealt with first: Yes saves through the parent MainForm
                // and returns without deleting, so the user has to delete again after the save;
                // Cancel aborts; No carries on and deletes.
                if (_pdf_document.AnnotationEdited || _pdf_document.IsDocumentEdited)
                {
                    DialogResult r =
                        MessageBox.Show(
                            LanguageMgr["CF_MSG_ON_DEL_ANOT_CONFIRM_SAVE_CHANGE"],
                            PDFUtils.ApplicationName,
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question);

                    if (r == DialogResult.Yes)
                    {
                        // The form's parent's parent is cast directly to MainForm, so this path
                        // needs that container layout.
                        MainForm mf = ((MainForm)this.Parent.Parent);
                        mf.btnSave_Click(null, null);
                        return;
                    }
                    else if (r == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // When GetUpdatedAnnotation returns null, the annotation from the tree node is
                // used as it is.
                PdfAnnotation updated = PdfDocument.GetUpdatedAnnotation(annotation);
                if (updated != null)
                {
                    annotation = updated;
                }

                // RunWorkerAsync throws InvalidOperationException while the worker is still busy,
                // so a second delete during a running one is logged and skipped without opening
                // another progress dialog.
                this.deleteAnnotationWorker.RunWorkerAsync(annotation);
            }
            catch (InvalidOperationException ex)
            {
                _logger.Warn("DeleteAnnotation not started: " + ex.Message);
                return;
            }

            // The dialog is shown after the worker starts. RunWorkerCompleted, which closes it, is
            // raised on the UI thread and so cannot run until ShowDialog's message loop is
            // pumping, which keeps _progressBar set by the time it is closed.
            this._progressBar = new ShowProgressBarForm();
            this._progressBar.LabelText = this.LanguageMgr["CF_MSG_PROG_BAR_DELETE_COMMENT"];
            this._progressBar.ShowDialog(this);
        }

        protected void deleteAnnotationWorker_DoWork(
            object sender,
            DoWorkEventArgs e)
        {
            // Runs on a worker thread and takes the annotation passed to RunWorkerAsync; an
            // exception here reaches RunWorkerCompleted as e.Error.
            PdfAnnotation annotation = (PdfAnnotation)e.Argument;
            this.PdfDocument.RemoveAnnotation(annotation);
        }

        protected virtual void deleteAnnotationWorker_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            // The progress form is closed first in both the success and the error case, which ends
            // the modal ShowDialog in DeleteAnnotation.
            this._progressBar.Close();
            if (e.Error != null)
            {
                MessageBox.Show(
                    this.LanguageMgr["CF_MSG_ERR_DELETE_COMMENT_FAILED"] + ": " + e.Error.Message,
                    PDFSnSUtils.ApplicationName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                // After a successful removal the file is reopened so the view shows the saved
                // state. _useCurrentZoomFactor is set before PopulateControls so that
                // GetZoomFactor returns the zoom already in use instead of a width-based default.
                this.OpenFile();
                this._useCurrentZoomFactor = true;
                this.PopulateControls();
            }
        }

        public void linkControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks on a LinkControl whose Tag holds a LinkAnnotation are handled;
            // other actions and right clicks are ignored.
            if (e.Button != MouseButtons.Left)
                return;

            LinkControl lc = sender as LinkControl;

            if (lc == null)
                return;

            LinkAnnotation annotation = (LinkAnnotation)lc.Tag;

            if (annotation == null)
                return;

            switch (annotation.Action)
            {
                case "GoTo":
                    // PageDestination counts from 1 and CurrentPage from 0, so a link to page 3
                    // sets CurrentPage to 2 before showing it and raising the visible-page
                    // notification.
                    CurrentPage = annotation.PageDestination - 1;
                    pnlPDFViewer.ShowPage(CurrentPage);
                    _visiblePageChanged();
                    break;
                case "URI":
                    Uri linkUri;
                    // Only absolute http, https or mailto URIs are passed to the shell. A relative
                    // or unparsable URI, or any other scheme such as file, is dropped without a
                    // message.
                    if (Uri.TryCreate(annotation.URI, UriKind.Absolute, out linkUri)
                        && (linkUri.Scheme == Uri.UriSchemeHttp
                            || linkUri.Scheme == Uri.UriSchemeHttps
                            || linkUri.Scheme == Uri.UriSchemeMailto))
                    {
                        System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
                    }
                    break;
            }
        }

        public void RotatePDF(int angle)
        {
            // Builds an operation parameter whose policy carries only the rotation angle and whose
            // input is the renderer's current file, then runs it on the shared
            // PSSOperationsWorker.
            PSSOperationsParam paramRotation = new PSSOperationsParam();

            PDFSnSLib.PDFSnSPolicy policy = new PDFSnSLib.PDFSnSPolicy();

            PDFSnSLib.RotationInfo rotate = new PDFSnSLib.RotationInfo();
            rotate.RotationAngle = angle;
            policy.RotationInfo = rotate;

            paramRotation.Policy = policy;

            paramRotation.InputPath = PDFRenderer.FileName;
            paramRotation.Operation = PSSOperation.Rotation;
            PSSOperationsWorker.RunWorkerAsync(paramRotation);
            ShowProgressBar(LanguageMgr["MDI_ROTATING_PDF"]);
            // bOperationSuccess is read once ShowProgressBar returns; the debug line is written
            // only when it is true.
            if (!bOperationSuccess)
                return;
            _logger.Debug("Doucment successfully rotated");
        }

        protected virtual void SaveNewFormFields(string filename)
        {
            // Without a FormManager there are no new form fields to write.
            if (pnlPDFViewer.FormManager == null)
                return;

            // The fields are saved with the document credentials and the PDF/A preference, and
            // Fields is cleared afterwards so the same fields are not saved again.
            pnlPDFViewer.FormManager.Save(filename, GetCredentials(), PreferencesSingleton.Instance.Preferences.MiscSettings.EnablePDFA);
            pnlPDFViewer.FormManager.Fields = null;
        }

        public void GetCurrentPageText()
        {
            string text = pnlPDFViewer.GetCurrentPageText();

            // The text goes to a fixed file in the user's Personal folder, and each call
            // overwrites the previous one.
            System.IO.File.WriteAllText(
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CurrentPageText.txt"),
                text);
        }

        public void ExportPdfToImages(string sImagesDirectory)
        {
            string sOutFilePath;
            string sFilename = System.IO.Path.GetFileNameWithoutExtension(pnlPDFViewer.PDFRenderer.FileName);

            _logger.Info(
                "ExportPdfToImages [" + pnlPDFViewer.PDFRenderer.PageCount + " pages] - toDir: " + sImagesDirectory);

            // The progress maximum is the page count, and the worker reports i + 1 after each
            // page, so the bar is full once the last page is saved.
            AsyncProgressForm asyncProgressForm = new AsyncProgressForm();
            asyncProgressForm.Title = PDFSnSUtils.ApplicationName;
            asyncProgressForm.Description = LanguageMgr["MDICHILD_EXPORT_PDF_TO_IMAGES_DLG_PROGRESSBAR_DESC"];
            asyncProgressForm.ProgressMaxValue = pnlPDFViewer.PDFRenderer.PageCount;
            asyncProgressForm.Start(
                delegate(object sender, DoWorkEventArgs doWorkArgs)
                    {
                        BackgroundWorker worker = sender as BackgroundWorker;
                        if (worker == null)
                            return;

                        // Pages are rendered one at a time and each image is disposed after
                        // saving, so only one rendered page is held at a time; a cancel request is
                        // checked before each page and stops the export with the pages written so
                        // far left on disk.
                        doWorkArgs.Result = null;
                        for (int i = 0; i < pnlPDFViewer.PDFRenderer.PageCount; ++i)
                        {
                            if (worker.CancellationPending)
                            {
                                doWorkArgs.Cancel = true;
                                return;
                            }

                            System.Drawing.Image imageSrc = pnlPDFViewer.PDFRenderer.RenderPage(i);
                            // Names follow base_<localized page word>_NN.jpg, where {0:00} pads to
                            // at least two digits: for report.pdf page 3 gives report_..._03.jpg
                            // and page 123 gives ..._123.jpg. Existing files with the same name
                            // are overwritten.
                            sOutFilePath = System.IO.Path.Combine(
                                sImagesDirectory,
                                sFilename + "_" + LanguageMgr["MF_RB_BTN_PAGE"] + "_"
                                + string.Format("{0:00}", i + 1) + ".jpg");
                            _logger.Info("Saving image file: " + sOutFilePath);
                            imageSrc.Save(sOutFilePath, ImageFormat.Jpeg);
                            imageSrc.Dispose();

                            worker.ReportProgress(i + 1);
                        }
                    });
        }

        protected void ShowDocumentMessageBar()
        {
            String sMessage = "";
            String sMessageSignatures = "";

            bool bNewPanel = false;

            // The bar is skipped when the ShowInformationPanel preference is off or the document
            // has neither signatures nor fillable form fields. The two flags start true and are
            // ANDed, so each ends up equal to its check.
            bool bToShow = PreferencesSingleton.Instance.Preferences.MiscSettings.ShowInformationPanel;

            bool bIsFillableForm = true;
            bool bHasSignatures = true;

            bHasSignatures &= containsSignatures();
            bIsFillableForm &= containsFillableForms();

            if ((!bHasSignatures && !bIsFillableForm) || !bToShow)
                return;

            // One panel is created per form and reused on later calls; bNewPanel makes sure it is
            // added to Controls only once, at the end.
            if (oMessageBarPanel == null)
            {
                oMessageBarPanel = new DocumentMessageBarControl();
                oMessageBarPanel.Size = new System.Drawing.Size(Width, oMessageBarPanel.Size.Height);
                oMessageBarPanel.Location = new System.Drawing.Point(0, 0);
                oMessageBarPanel.Dock = DockStyle.Top;
                oMessageBarPanel.Visible = true;

                bNewPanel = true;
            }

            if (bIsFillableForm)
            {
                oMessageBarPanel.PanelBackground = System.Drawing.Color.FromArgb(209, 165, 245);
                oMessageBarPanel.PanelBackground2 = System.Drawing.Color.FromArgb(200, 146, 243);
                sMessage = LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_FILLABLE_FORMS"];
                oMessageBarPanel.Button2.Visible = true;

                // The toggle handler is attached only when IsButton2Used returns false. Each click
                // flips the button's Checked state and sets the highlight colour to a mostly
                // opaque light blue when on, or to fully transparent white (alpha 0) when off,
                // before telling the viewer to highlight or not.
                if (!oMessageBarPanel.IsButton2Used())
                {
                    oMessageBarPanel.onButton2Click += delegate(object o, EventArgs ea)
                                                           {
                                                               ButtonX sender = (ButtonX)o;
                                                               sender.Checked = !sender.Checked;
                                                               if (sender.Checked)
                                                                   pnlPDFViewer.FormFieldHighlightColor = System.Drawing.Color.FromArgb(240, 219, 227, 255);
                                                               else
                                                                   pnlPDFViewer.FormFieldHighlightColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
                                                               
                                                               pnlPDFViewer.HighlightFormFields(sender.Checked);
                    
                                                           };
                }
            }
            else
                oMessageBarPanel.Button2.Visible = false;

            if (bHasSignatures)
            {
                

                /***** MESSAGE FOR THE SIGNATURES*/
                DocumentMessageBarControl.OnButton1Click showPropertiesHandler = null;
                SignatureFieldProperties certSigField = null;

                bool bIsVisibleSignature = false;
                bool bIsInVisibleSignature = false;

                // Only filled signature fields are inspected. The first one whose document certify
                // level is anything other than NotCertified is taken as the certifying signature
                // and ends the loop; before that, each uncertified field marks whether visible or
                // invisible signatures are present.
                foreach (SignatureField field in _pdf_document.SignatureFields)
                {
                    if (field is FilledSignatureField)
                    {
                        SignatureFieldProperties fieldProperties = GetSignatureFieldProperties(field.Name);
                        
                        if (fieldProperties.Document.CertifyLevel != PDFSnSLib.CertifyLevel.NotCertified)
                        {
                            certSigField = fieldProperties;
                            break;
                        }
                        
                        if (fieldProperties.Document.CertifyLevel == PDFSnSLib.CertifyLevel.NotCertified)
                        {
                            if (fieldProperties.Invisible)
                            {
                                bIsInVisibleSignature = true;
                            }
                            else
                            {
                                bIsVisibleSignature = true;
                            }
                        }
                    }
                }

                if (certSigField != null)
                {
                    // The message names the signer and the CN of the issuer of the first
                    // certificate in the signer's chain, so the chain must have at least one
                    // entry. The icon and colours then override the form colours set above.
                    X500DistinguisedNameParser issuerParser = new X500DistinguisedNameParser(certSigField.Signer.CertificateChain[0].IssuerName.Name, ",");
                    sMessageSignatures = LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_CERTIFIED_SIGNATURE_1"] + " " + certSigField.Signer.Name + " " + LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_CERTIFIED_SIGNATURE_2"] + issuerParser["CN"] + ". ";
                    oMessageBarPanel.IconImage = GetSignatureStatusIcon(certSigField);
                    oMessageBarPanel.PanelBackground = System.Drawing.Color.FromArgb(161, 197, 216);
                    oMessageBarPanel.PanelBackground2 = System.Drawing.Color.FromArgb(161, 197, 216);
                    oMessageBarPanel.Button1.Visible = true;

                    // The properties handler is attached only when IsButton1Used returns false,
                    // and it opens the dialog for the certifying field's name.
                    if (!oMessageBarPanel.IsButton1Used())
                        oMessageBarPanel.onButton1Click += showPropertiesHandler =
                                                           delegate
                                                               {
                                                                   ShowSignaturePropertiesDialog(certSigField.Name);
                                                               };
                }
                else
                {
                    oMessageBarPanel.Button1.Visible = false;
                    // Without a certifying signature the message says whether only invisible, only
                    // visible or both kinds of signature were found, and Button1 is hidden.
                    if (bIsInVisibleSignature && !bIsVisibleSignature)
                        sMessageSignatures = LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_ONLY_INVISIBLE_SIGNATURES"];
                    else if (!bIsInVisibleSignature && bIsVisibleSignature)
                        sMessageSignatures = LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_ONLY_VISIBLE_SIGNATURES"];
                    else
                        sMessageSignatures = LanguageMgr["DOCUMENT_MESSAGE_BAR_MSG_BOTH_TYPE_OF_SIGNATURES"];

                    sMessageSignatures += ". ";
                }
            }
            else
                oMessageBarPanel.Button1.Visible = false;

            // Signature text comes before the form text, so a signed fillable form shows both
            // messages in one bar.
            oMessageBarPanel.Message = sMessageSignatures + sMessage;

            if (bNewPanel == true)
                Controls.Add(oMessageBarPanel);
        }

        protected bool containsFillableForms()
        {
            // True when at least one fillable form field is counted.
            if (_pdf_document.PDFFormFieldsCount.FillableFormFieldsCount() > 0)
                return true;
            else
                return false;
        }

        protected bool containsCertifiedSignature()
        {
            // Any level other than NotCertified counts as certified.
            if (_pdf_document.CertificationLevel == PdfDocument.CertifyLevel.NotCertified)
                return false;
            else
                return true;
        }

        protected bool containsSignatures()
        {
            return _pdf_document.HasSignatures;
        }

        public virtual void ShowSignaturePropertiesDialog(string signatureName)
        {
            SignaturePropertiesForm dlgSigProperties = new SignaturePropertiesForm();

            DialogResult dlgRes = DialogResult.Retry;

            // Each pass verifies the signature again with the current preferences and shows the
            // same dialog instance with the new result; the loop repeats while the dialog returns
            // Retry, for example after the user changes verification settings.
            do
            {
                SignatureFieldProperties signatureProperties = GetSignatureFieldProperties(signatureName);
                
                // The viewer and the signed-field click handler are given the fresh result before
                // the dialog opens, so the page display matches what the dialog reports.
                pnlPDFViewer.SignatureVerified(signatureProperties);
                PnlPDFViewer_SignedSigFieldClicked(signatureProperties);
                
                dlgSigProperties.Signature = signatureProperties;
                dlgSigProperties.Preferences = PreferencesSingleton.Instance.Preferences;

                dlgRes = dlgSigProperties.ShowDialog(this);
            } while (dlgRes == DialogResult.Retry);
        }

        protected virtual SignatureFieldProperties GetSignatureFieldProperties(string signatureName)
        {
            // Builds a verification policy from the current preferences: ARP servers,
            // verification, revocation and policy-checking settings, connection settings, the
            // logger, the verification ID and the document credentials, then verifies the named
            // signature against the document's filename.
            SigningInfo si = new SigningInfo();
            si.ARPServers = ConvertUtils.ToARPServerInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification.ARPServerList);
            si.Verification = ConvertUtils.ToVerificationInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification);
            ConvertUtils.ToRevInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification, ref si);
            si.PolicyCheckingInfo =
                ConvertUtils.ToPolicyCheckingInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PolicyChecking);

            PDFSnSPolicy policy = new PDFSnSPolicy();
            policy.Signing = si;
            policy.Connection = ConvertUtils.ToConnectionInfo(PreferencesSingleton.Instance.Preferences.ConnectionSettings);
            policy.Logger = _logger;
            policy.VerificationID = PDFSnSUtils.PSSVerificationID;
            policy.Credentials = GetCredentials();

            return PDFSnSManager.Verify(PdfDocument.Filename, signatureName, policy);
        }

        public void FormField_Click(object sender, EventArgs e)
        {
            // Only ButtonAdapter senders that carry at least one field action start a submit;
            // clicks on other form fields do nothing here.
            if (sender is ButtonAdapter)
            {
                List<FormFieldAction> actions = ((ButtonAdapter)sender).Actions;
                if (actions == null)
                    return;
                if (actions.Count <= 0)
                    return;
                
                // The submit policy carries the connection settings, logger and the button's
                // actions, and runs on PSSOperationsWorker with the current file as input, like
                // RotatePDF.
                PSSOperationsParam paramSubmitForm = new PSSOperationsParam();
                paramSubmitForm.Policy = new PDFSnSLib.PDFSnSPolicy();
                paramSubmitForm.Policy.Connection = ConvertUtils.ToConnectionInfo(PreferencesSingleton.Instance.Preferences.ConnectionSettings);
                paramSubmitForm.Policy.Logger = _logger;
                paramSubmitForm.Policy.FieldActions = actions;

                paramSubmitForm.InputPath = PDFRenderer.FileName;
                paramSubmitForm.Operation = PSSOperation.SubmitForm;
                PSSOperationsWorker.RunWorkerAsync(paramSubmitForm);
                ShowProgressBar(LanguageMgr["MSG_FORM_SUBMIT"]);
                if (!bOperationSuccess)
                    return;
                _logger.Debug("Form Fields successfully submited");
            }
        }

        public void UpdateForFullscreen(bool bIsFullscreen)
        {
            // In full screen both side bars are hidden and AutoHide is turned off; leaving full
            // screen shows them again and turns AutoHide back on.
            if (bIsFullscreen)
            {
                barThumbnails.Hide();
                barThumbnails.AutoHide = false;
                barSignatures.Hide();
                barSignatures.AutoHide = false;
            }
            else
            {
                barSignatures.Show();
                barSignatures.AutoHide = true;
                barThumbnails.Show();
                barThumbnails.AutoHide = true;
            }
        }

        public int GetZoomFactor()
        {
            // After a reload that should keep the zoom, the stored factor is returned truncated to
            // an int.
            if (_useCurrentZoomFactor)
            {
                return (int)this._zoomFactor;
            }

            // Otherwise the zoom is chosen from the current page's width, in 100-unit bands, and
            // from whether the primary screen is wider than 1160 pixels. A page 612 wide falls in
            // the up-to-700 band and gives 80 on a 1280-wide screen or 45 on a 1024-wide one.
            int currentScreenResolution = Screen.PrimaryScreen.Bounds.Width;

            System.Drawing.SizeF sizePage = this._pdf_renderer.GetPageSize(this.CurrentPage);

            if (sizePage.Width <= 500)
            {
                if (currentScreenResolution > 1160)
                    return 120;
                else
                    return 80;
            }
            else if (sizePage.Width <= 600)
            {
                if (currentScreenResolution > 1160)
                    return 100;
                else
                    return 60;
            }
            else if (sizePage.Width <= 700)
            {
                if (currentScreenResolution > 1160)
                    return 80;
                else
                    return 45;
            }
            else if (sizePage.Width <= 800)
            {
                if (currentScreenResolution > 1160)
                    return 50;
                else
                    return 30;
            }
            else if (sizePage.Width <= 900)
            {
                if (currentScreenResolution > 1160)
                    return 30;
                else
                    return 15;
            }
            else if (sizePage.Width <= 1000)
            {
                if (currentScreenResolution > 1160)
                    return 10;
                else
                    return 0;
            }

            // Pages wider than 1000, and pages 901 to 1000 wide on screens 1160 pixels or
            // narrower, get 0.
            return 0;
        }
    }
}
