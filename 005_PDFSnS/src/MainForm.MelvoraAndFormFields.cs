using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Net.Mail;
using DevComponents.DotNetBar;
using NLog;
using PDFSnS.MelvoraIntegration;
using PDFSnSBizRules;

using Microsoft.Win32;
using System.Security.AccessControl;
using PDFSnSBizRules.FileSignSeal;
using PDFSnSLib;


namespace PDFSnS
{
    public partial class MainForm :DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Delegate

        private delegate void NewProgressBarDelegate();

        #endregion

        #region Private Members

        /// <summary>
        /// Runs whenever an MDI child is activated, but does nothing unless that child is an MELVORA
        /// document window. The steps run in order: defaults, then encryption or certification
        /// limits, then the licence check, then the MELVORA workflow status. Each later step
        /// overwrites what the earlier ones set.
        /// </summary>
        private void Mainfrm_MdiMelvoraChildActivate(object sender, EventArgs e)
        {
            PDFSnS.MelvoraIntegration.MDIMelvoraChildForm mdiMelvoraChild = this.ActiveMdiChild as PDFSnS.MelvoraIntegration.MDIMelvoraChildForm;

            if (mdiMelvoraChild == null)
            {
                return;
            }
            // Disable sign seal  button when melvora child window activate 
            btnOneClickSign.Enabled = false;
            // Disable Document properties when open pdf from adocwindow
            btnDocProperties.Visible = false;
            // disable refresh adoc document button
            btnRefreshMelvora.Enabled = false;

            btnApplySavedBlankField.Visible = false;

            // Menus stay disabled while only the page status is filled in. They are re-enabled
            // further down only once a PdfDocument is known to exist.
            SetMenuStatus(false);

            int pageCount = mdiMelvoraChild.PDFRenderer.PageCount;
            // Set status information
            lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (mdiMelvoraChild.CurrentPage + 1) + "/" + pageCount;

            sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
            sbTextPageStatus.TextBox.ForeColor = System.Drawing.Color.Black;

            sbTextPageStatus.TextBox.ReadOnly = true;
            sbTextPageStatus.TextBox.Enabled = true;
            sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (mdiMelvoraChild.CurrentPage + 1) + "/" + pageCount;

            // Set zoom and page navigation buttons enabled status
            if (mdiMelvoraChild.PdfDocument == null)
                return;
            SetMenuStatus(true);
            // CurrentPage is zero-based, so on page index 4 of a 5-page document 4 + 1 == 5 and
            // Next is disabled. Back is disabled on index 0.
            sbBtnNext.Enabled = btnNext.Enabled = ((mdiMelvoraChild.CurrentPage + 1) == pageCount ? false : true);
            sbBtnBack.Enabled = btnBack.Enabled = ((mdiMelvoraChild.CurrentPage + 1) == 1 ? false : true);
            // zoomFactor is an offset from 100%: -90 is 10% (the lowest step) and 1500 is 1600%,
            // above which Zoom In stays off.
            btnZoomIn.Enabled = ((mdiMelvoraChild.zoomFactor < 1500) ? true : false);
            btnZoomOut.Enabled = ((mdiMelvoraChild.zoomFactor == -90) ? false : true);
            // The slider works in percent, so a zoomFactor of 50 puts it at 150.
            if (sbZoomSlider.Value != (int)mdiMelvoraChild.zoomFactor + 100)
            {
                sbZoomSlider.Value = (int)mdiMelvoraChild.zoomFactor + 100;
            }
            sbZoomSlider.Enabled = true;

            // Set menu disability for encripted pdf documents
            bool IsEncrypted = mdiMelvoraChild.PdfDocument.EncryptionType != PdfDocument.EncryptType.NotEncrypted;
            // Check whether the pdf document is encrepted
            if (IsEncrypted)
            {
                // For 40 and 128 bit encription if no change-attachments and no change editing and no fill-filling permissions then disable signature field,
                // sign and free text commenting buttons                                                    
                if ((mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowFillIn) == 0 && (mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowModifyAnnotations) == 0 &&
                        (mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowModifyContents) == 0 || mdiMelvoraChild.PdfDocument.EncryptionType == PdfDocument.EncryptType.PasswordEncrypted || mdiMelvoraChild.PdfDocument.CertificationLevel == PdfDocument.CertifyLevel.NoChangesAllowed)
                {
                    // && binds tighter than ||, so password encryption or a NoChangesAllowed
                    // certification disables signing on its own. The three permission bits only
                    // matter for the other encryption types. Per the PDF permission flags, 8 is
                    // modify contents, 32 is annotations and form filling, and 256 is form
                    // filling.
                    btnAddSigField.Enabled = btnSigField.Enabled = false; //signature filed create button
                    btnSign.Enabled = false;  // sign button
                    btnOneClickSign.Enabled = false;
                }

                // Disable rotate left, right and sign+seal since its not supported for encrypted pdfs
                btnRotateLeft.Enabled = btnRotateRight.Enabled = btnSignSeal.Enabled = btnSeal.Enabled = !IsEncrypted;


                // Print is allowed only if either printing or assembly bits are set (128 bit encryption cannot have printing only
                // 40 bit will have them always set)
                if ((mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowPrinting) == PdfDocument.AllowPrinting || (mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowDegradedPrinting) == PdfDocument.AllowDegradedPrinting)
                {
                    // 4 is the PDF print bit and 2048 is high-quality print. Either test passing
                    // enables both print controls.
                    btnPrint.Enabled = true;
                    btnMnuPrint.Enabled = true;
                }
                else
                {
                    btnPrint.Enabled = false;
                    btnMnuPrint.Enabled = false;
                }

                // No editing buttons 
                if ((mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowModifyAnnotations) != PdfDocument.AllowModifyAnnotations)
                {
                    // Without the annotations bit (32), no annotation, attachment, watermark or
                    // form-field tool may add content.
                    btnStickyNote.Enabled = false;
                    btnStamp.Enabled = false;
                    btnAddInkStamp.Enabled = false;
                    btnAttachFile.Enabled = false;
                    btnWatermark.Enabled = false;
                    btnTextField.Enabled = false;
                    btnRadiobox.Enabled = false;
                    btnCheckBox.Enabled = false;
                    btnListBox.Enabled = false;
                    btnComboBox.Enabled = false;
                    btnSubmitButton.Enabled = false;
                }

                // No copy permission, disable export
                if ((mdiMelvoraChild.PdfDocument.Permissions & PdfDocument.AllowCopy) != PdfDocument.AllowCopy)
                {
                    // 16 is the PDF copy/extract bit. Exporting pages as images counts as
                    // extraction.
                    btnExportPdfAsImages.Enabled = false;
                }
            }
            else
            // pdf is not encrypted, check if there is an existing signature
            // Each certification signature could have allow only field fillingin and signing
            // so in that case disable all free text comment button and rotate                        
                if (mdiMelvoraChild.PdfDocument.HasSignatures)
            {
                // Reached only for unencrypted documents that already carry signatures. A
                // certification level not listed below leaves the buttons as set earlier.
                switch (mdiMelvoraChild.PdfDocument.CertificationLevel)
                {
                    // HasSignatures is always true here, so this case always disables rotation,
                    // Sign+Seal and Seal.
                    case PdfDocument.CertifyLevel.NotCertified:
                        // Disable rotate left, right and sign+seal since its not supported for pdfs with signatures
                        btnRotateLeft.Enabled = btnRotateRight.Enabled = btnSignSeal.Enabled = btnSeal.Enabled = !mdiMelvoraChild.PdfDocument.HasSignatures;
                        break;
                    // Nothing may change the document, so saving is blocked as well as every
                    // signing and editing tool.
                    case PdfDocument.CertifyLevel.NoChangesAllowed:

                        btnSign.Enabled = false;
                        btnSeal.Enabled = false;
                        btnOneClickSign.Enabled = false;
                        btnSignSeal.Enabled = false;
                        btnAddSigField.Enabled = btnSigField.Enabled = false;
                        btnMnuSave.Enabled = false;
                        buttonSave.Enabled = false;
                        btnSave.Enabled = false;

                        btnSaveAs.Enabled = false;
                        btnStickyNote.Enabled = false;
                        btnStamp.Enabled = false;
                        btnAddInkStamp.Enabled = false;
                        btnTextField.Enabled = false;
                        btnRadiobox.Enabled = false;
                        btnCheckBox.Enabled = false;
                        btnListBox.Enabled = false;
                        btnComboBox.Enabled = false;
                        btnSubmitButton.Enabled = false;
                        btnAttachFile.Enabled = false;
                        btnWatermark.Enabled = false;
                        btnRotateLeft.Enabled = false;
                        btnRotateRight.Enabled = false;

                        break;
                    // New signature fields cannot be added, so Sign is offered only when blank
                    // signature fields already exist to fill.
                    case PdfDocument.CertifyLevel.FormFilling:

                        btnSign.Enabled = mdiMelvoraChild.PdfDocument.HasBlankSignatureFields;
                        btnOneClickSign.Enabled = false;
                        btnSeal.Enabled = false;
                        btnSignSeal.Enabled = false;
                        btnAddSigField.Enabled = btnSigField.Enabled = false;
                        btnSave.Enabled = true;
                        btnSaveAs.Enabled = true;

                        btnStickyNote.Enabled = false;
                        btnStamp.Enabled = false;
                        btnAddInkStamp.Enabled = false;
                        btnTextField.Enabled = false;
                        btnRadiobox.Enabled = false;
                        btnCheckBox.Enabled = false;
                        btnListBox.Enabled = false;
                        btnComboBox.Enabled = false;
                        btnSubmitButton.Enabled = false;
                        btnAttachFile.Enabled = false;
                        btnWatermark.Enabled = false;
                        btnRotateLeft.Enabled = false;
                        btnRotateRight.Enabled = false;

                        break;

                    // Unlike the case above, annotation and form-field tools keep their earlier
                    // state. Only watermark and rotation are blocked.
                    case PdfDocument.CertifyLevel.FormFillingAndAnnotations:
                        btnSign.Enabled = mdiMelvoraChild.PdfDocument.HasBlankSignatureFields;
                        btnOneClickSign.Enabled = false;
                        btnSeal.Enabled = false;
                        btnSignSeal.Enabled = false;
                        btnAddSigField.Enabled = btnSigField.Enabled = false;
                        btnSave.Enabled = true;
                        btnSaveAs.Enabled = true;

                        btnWatermark.Enabled = false;
                        btnRotateLeft.Enabled = false;
                        btnRotateRight.Enabled = false;
                        break;
                }
            }

            // Enable verify signature option only if there are signatures in the document
            btnVerifySig.Enabled = mdiMelvoraChild.PdfDocument.HasSignatures;

            // Set zoom combo text and check/uncheck color, thumbnails and bookmarks menu
            btnCustomZoom.Text = ((mdiMelvoraChild.zoomFactor + 100f).ToString() + "%");
            // These check boxes mirror the saved application settings, not the state of this
            // document.
            chkSignature.Checked = ApplicationSettings.Signatures;
            chkThumbnails.Checked = ApplicationSettings.Thumbnails;
            chkBookmarks.Checked = ApplicationSettings.Bookmarks;

            SetCheckZoomButtons(false);
            // Takes a percent value, e.g. a zoomFactor of 0 checks the 100% button.
            CheckZoomButton((int)(mdiMelvoraChild.zoomFactor + 100));
            // License checking
            if (!MDIChildForm.LicenseValidated)
            {
                // Unlicensed use forces every listed control off, whatever the document
                // permissions allowed above.
                btnSeal.Enabled = MDIChildForm.LicenseValidated;
                btnSignSeal.Enabled = MDIChildForm.LicenseValidated;
                btnSign.Enabled = MDIChildForm.LicenseValidated;
                btnSeal.Enabled = MDIChildForm.LicenseValidated;
                btnSave.Enabled = btnSaveAs.Enabled = btnMnuSave.Enabled = MDIChildForm.LicenseValidated;
                btnAddSigField.Enabled = btnSigField.Enabled = MDIChildForm.LicenseValidated;
                btnPreferences.Enabled = MDIChildForm.LicenseValidated;
                btnEmail.Enabled = MDIChildForm.LicenseValidated;
                btnPrint.Enabled = MDIChildForm.LicenseValidated;
                btnMnuPrint.Enabled = MDIChildForm.LicenseValidated;
                btnWatermark.Enabled = MDIChildForm.LicenseValidated;
                btnRotateLeft.Enabled = MDIChildForm.LicenseValidated;
                btnRotateRight.Enabled = MDIChildForm.LicenseValidated;
                btnRadiobox.Enabled = MDIChildForm.LicenseValidated;
                btnCheckBox.Enabled = MDIChildForm.LicenseValidated;
                btnSubmitButton.Enabled = MDIChildForm.LicenseValidated;
                btnListBox.Enabled = MDIChildForm.LicenseValidated;
                btnComboBox.Enabled = MDIChildForm.LicenseValidated;
                btnTextField.Enabled = MDIChildForm.LicenseValidated;
            }
            // The pdf document which was opened fro MELVORA
            UpdateMainFormUIForMelvoraPdf(mdiMelvoraChild.MelvoraDocInfo.DocumentStatus);

            RecalcLayoutRibbonsBars();
        }

        /// <summary>
        /// Shows the navigation and zoom controls.
        /// </summary>
        /// <param name="EnableAll">if set to <c>true</c> shows all menus, otherwise disables all controls.</param>
        private void ShowNavigationAndZoomControls(bool EnableAll)
        {
            // Back and the zoom slider are disabled whatever EnableAll says. Only the active
            // child's page state can enable them.
            btnNext.Enabled =
             sbBtnNext.Enabled = EnableAll;
            btnBack.Enabled =
            sbBtnBack.Enabled = false;
            btnZoomIn.Enabled = EnableAll;
            btnZoomOut.Enabled = EnableAll;
            sbZoomSlider.Enabled = false;
            btnCustomZoom.Enabled = EnableAll;
            btnActualSize.Enabled =
            btnFullscreen.Enabled =
            sbBtnActualSize.Enabled =
            btnRotateLeft.Enabled =
            btnRotateRight.Enabled = EnableAll;
        }

        /// <summary>
        /// Shows the save and print controls.
        /// </summary>
        /// <param name="EnableAll">if set to <c>true</c> shows all menus, otherwise disables all controls.</param>
        private void ShowSaveAndPrintControls(bool EnableAll)
        {
            // The Close menu item follows the same flag as saving and printing.
            buttonSave.Enabled = btnMnuSave.Enabled = btnSaveAs.Enabled = btnSave.Enabled = btnSaveAs.Enabled = btnMnuClose.Enabled =
                    btnMnuPrint.Enabled = btnPrint.Enabled = EnableAll;
        }

        /// <summary>
        /// Shows the security controls.
        /// </summary>
        /// <param name="EnableAll">if set to <c>true</c> shows all menus, otherwise disables all controls.</param>
        private void ShowSecurityControls(bool EnableAll)
        {
            // The enabled state follows EnableAll, but the Signatures check state is always
            // reloaded from settings.
            btnSigField.Enabled = btnVerifySig.Enabled = btnSign.Enabled =
            btnSeal.Enabled = btnSignSeal.Enabled = btnNotaryService.Enabled = chkSignature.Enabled = btnApplySavedBlankField.Enabled =
            btnManualDrawField.Enabled = btnOneClickSign.Enabled = EnableAll;
            chkSignature.Checked = ApplicationSettings.Signatures;
        }

        /// <summary>
        /// Shows the editing controls.
        /// </summary>
        /// <param name="EnableAll">if set to <c>true</c> shows all menus, otherwise disables all controls.</param>
        private void ShowEditingControls(bool EnableAll)
        {
            btnStickyNote.Enabled =
            btnStamp.Enabled =
            btnAddInkStamp.Enabled =
            btnTextField.Enabled =
            btnRadiobox.Enabled =
            btnCheckBox.Enabled =
            btnListBox.Enabled =
            btnComboBox.Enabled =
            btnSubmitButton.Enabled =
            btnAttachFile.Enabled =
            btnWatermark.Enabled = EnableAll;
        }

        /// <summary>
        /// Shows the misc controls.
        /// </summary>
        /// <param name="EnableAll">if set to <c>true</c> shows all menus, otherwise disables all controls.</param>
        private void ShowMiscControls(bool EnableAll)
        {
            chkThumbnails.Enabled =
            chkBookmarks.Enabled =
            btnDocProperties.Enabled =
            btnExportPdfAsImages.Enabled =
            btnEmail.Enabled = EnableAll;
            chkThumbnails.Checked = ApplicationSettings.Thumbnails;
            chkBookmarks.Checked = ApplicationSettings.Bookmarks;
        }
        /// <summary>
        /// Updates the MainForm UI for the pdf which was opened from Adobe MELVORA
        /// Adobe Melvora has 6 different state for document. Each PDF document downloaded from
        /// Adobe MELVORA should show menu adhering to those states. Check for AdobeMelvoraDocument status
        /// </summary>
        /// <param name="status">Adobe Adoc Document status.</param>
        private void UpdateMainFormUIForMelvoraPdf(MelvoraDocumentInformation.DocumentType status)
        {
            // A status with no case here leaves every control as the earlier steps set it.
            switch (status)
            {
                case MelvoraDocumentInformation.DocumentType.Draft:
                    // Drafts may still be signed and edited, only sealing is blocked.
                    btnSeal.Enabled = false;
                    btnSignSeal.Enabled = false;
                    break;
                // No roles can perform any action for these four states. So disable all remaining controls
                case MelvoraDocumentInformation.DocumentType.IHaveApproved:
                    // This status and the next two are terminal for the user, so every editing and
                    // security tool is turned off.
                    ShowEditingControls(false);
                    ShowSecurityControls(false);

                    break;
                case MelvoraDocumentInformation.DocumentType.Completed:
                    ShowEditingControls(false);
                    ShowSecurityControls(false);
                    break;
                case MelvoraDocumentInformation.DocumentType.WaitingExternalApproval:
                    ShowEditingControls(false);
                    ShowSecurityControls(false);
                    break;
                // For these two documents, its the user role which makes this document to appear in the inbox
                // so there is not separate document role. So Disable all controls except for save button
                case MelvoraDocumentInformation.DocumentType.WaitingMyApproval:

                    // Enable save button and click events of this button will upload changed document to the repository
                    ShowEditingControls(true);
                    // Editing tools are switched back on here even if encryption, certification or
                    // licence checks disabled them earlier. Signing and sealing stay off.
                    ShowSecurityControls(false);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The form-field buttons act only on an MDIChildForm. Any other active child, or none,
        /// makes the click do nothing.
        /// </summary>
        private void btnCheckBox_Click(object sender, EventArgs e)
        {
            MDIChildForm mdiChild = this.ActiveMdiChild as MDIChildForm;
            if (mdiChild == null)
            {
                return;
            }
            mdiChild.DrawFormField(FormFieldType.CheckBox);
        }

        private void btnRadiobox_Click(object sender, EventArgs e)
        {
            MDIChildForm mdiChild = this.ActiveMdiChild as MDIChildForm;
            if (mdiChild == null)
            {
                return;
            }
            mdiChild.DrawFormField(FormFieldType.RadioBox);
        }

        private void btnComboBox_Click(object sender, EventArgs e)
        {
            MDIChildForm mdiChild = this.ActiveMdiChild as MDIChildForm;
            if (mdiChild == null)
            {
                return;
            }
            mdiChild.DrawFormField(FormFieldType.ComboBoix);
        }

        private void btnListBox_Click(object sender, EventArgs e)
        {
            MDIChildForm mdiChild = this.ActiveMdiChild as MDIChildForm;
            if (mdiChild == null)
            {
                return;
            }
            mdiChild.DrawFormField(FormFieldType.ListBox);
        }

        private void btnButton_Click(object sender, EventArgs e)
        {
            MDIChildForm mdiChild = this.ActiveMdiChild as MDIChildForm;
            if (mdiChild == null)
            {
                return;
            }
            mdiChild.DrawFormField(FormFieldType.Button);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            TemplateSelectionForm selTemplate = new TemplateSelectionForm();
            if (selTemplate.ShowDialog() == DialogResult.OK)
            {
                // PDFSnSAppDataPath is joined by plain concatenation, so it must end with a path
                // separator.
                string path = PDFSnSUtils.PDFSnSAppDataPath + "Template\\" + selTemplate.SelectedFile + ".pdf";

                // The document opened is a copy in the temp folder, so edits never touch the
                // template. For template "Invoice" the copy is %TEMP%\Invoice.pdf.
                string tempFile = System.IO.Path.GetTempPath() + selTemplate.SelectedFile + ".pdf";
                if (File.Exists(tempFile))
                {
                    try
                    {
                        // File.Copy below does not overwrite, so a leftover copy is removed first.
                        // A failed delete, e.g. while that file is still open, is ignored.
                        File.Delete(tempFile);
                    }
                    catch { }
                }
                if (File.Exists(tempFile))
                {
                    // The old copy could not be removed, so a GUID name keeps the copy from
                    // colliding with it.
                    tempFile = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
                }

                try
                {
                    File.Copy(path, tempFile);
                    _openPDF(tempFile);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException("Error occurred while creating new file", ex);
                    MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private void btnRefreshMelvora_Click(object sender, EventArgs e)
        {

            // Refresh applies only to the MELVORA browser window. Other active children ignore the
            // click.
            if (this.ActiveMdiChild is MelvoraBrowserForm)
            {
                ((MelvoraBrowserForm)this.ActiveMdiChild).RefreshBrowserControl();
            }

        }

        private void btnCreateFileSign_Click(object sender, EventArgs e)
        {
            FileSigningForm frm = new FileSigningForm(_logger);
            frm.ShowDialog();
        }

        private void btnOpenFileSign_Click(object sender, EventArgs e)
        {
            // .sgn files hold signed content. .sec files are additionally encrypted and must be
            // decrypted before verification.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.sgn,*.sec|*.sgn;*.sec|All files (*.*)|*.*";
            ofd.Title = PLM["FILE_SIG_SEAL_OPEN_FILE"];
            ofd.Multiselect = false;
            if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Enabled)
            {
                ofd.InitialDirectory = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Value;
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                byte[] dataBytes = File.ReadAllBytes(ofd.FileName);
                SigningInfo signingInfo = new SigningInfo();
                VerificationInfo verificationInfo = new VerificationInfo();
                // The zero value of the enum is used for the verification time.
                verificationInfo.VerifySignatureAt = default(SignatureVerificationTime);
                signingInfo.Verification = verificationInfo;
                PDFSnSPolicy pssPolicy = new PDFSnSPolicy();
                pssPolicy.Signing = signingInfo;
                pssPolicy.Logger = _logger;
                pssPolicy.VerificationID = PDFSnSUtils.PSSVerificationID;
                try
                {
                    string ext = System.IO.Path.GetExtension(ofd.FileName);
                    // Stripping the outer extension gives the name of the signed file, e.g.
                    // "report.pdf.sgn" becomes "report.pdf".
                    string fileName = ofd.FileName.Replace(ext, "");
                    if (System.IO.Path.GetExtension(fileName).Trim().Equals(string.Empty))
                    {
                        // For "data.sgn" the stripped name "data" has no extension of its own, so
                        // the full file name is kept instead.
                        fileName = ofd.FileName;
                    }
                    if (ext.Equals(".sec"))
                    {
                        try
                        {
                            dataBytes = FileSnSManager.Decrypt(dataBytes);
                            // An empty result is treated the same as a decryption exception: the
                            // user is told the archive is not meant for them.
                            if (dataBytes == null || dataBytes.Length <= 0)
                            {
                                throw new Exception("return byte after decryption are null");
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.ErrorException("Failed to decrypt", ex);
                            MessageBox.Show(PLM["FILE_SIG_SEAL_MSG_ARCHIVE_NOT_FOR_YOU"], "",
                                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    // Any verification failure falls through to the outer catch and shows the
                    // generic open-failure message.
                    SignatureFieldProperties fieldProperty = FileSnSManager.Verify(dataBytes, pssPolicy);

                    // For a signed .zip, the signed revision bytes are the archive itself, so its
                    // entries are listed individually.
                    if (System.IO.Path.GetExtension(fileName).Equals(".zip"))
                    {

                        using (MemoryStream ms = new MemoryStream(fieldProperty.Document.Revision))
                        {
                            fieldProperty.SigndFiles = ZipManager.GetZipEntries(ms);
                        }
                    }
                    else
                    {
                        FileInfo info = new FileInfo(fileName);
                        fieldProperty.SigndFiles = new List<FileEntry>();
                        // A single signed file is listed as one entry whose size is the byte
                        // length of the signed revision, e.g. "2048".
                        fieldProperty.SigndFiles.Add(new FileEntry(info.Name, PDFUtils.GetFileType(info.Extension), fieldProperty.Document.Revision.Length.ToString()));

                    }
                    SignedFileDetailForm frm = new SignedFileDetailForm(fieldProperty);
                    frm.FileName = fileName;
                    frm.ShowDialog();

                }

                catch (Exception)
                {
                    MessageBox.Show(PLM["FILE_SIG_SEAL_OPEN_FAIL"], "", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                }
            }

        }


        /// <summary>
        /// recent files button cliceked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecentFiles_Click(object sender, EventArgs e)
        {
            // Clicking these buttons only opens their drop-down list. The items inside carry the
            // actions.
            btnRecentFiles.Expanded = true;
        }
        private void btnSignatureAppearance_Click(object sender, EventArgs e)
        {
            btnSignatureAppearance.Expanded = true;
        }

        private void btnStamp_Click(object sender, EventArgs e)
        {
            btnStamp.Expanded = true;
        }

    }
}
