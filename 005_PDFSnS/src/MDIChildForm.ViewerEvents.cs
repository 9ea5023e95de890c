/*
 * Handles the viewer-side events of a PDF document window: it keeps the thumbnail list, the
 * bookmark tree and the viewer panel on the same page, switches the viewer into annotation or
 * form-field placement modes, and signs or creates blank signature fields. Each page navigation
 * path sets CurrentPage, shows that page in pnlPDFViewer (except the panel's own page-change
 * event) and moves the thumbnail highlight to that zero-based index. Signing a blank field and
 * creating one both pass a PSSOperationsParam to PSSOperationsWorker, call ShowProgressBar, then
 * read bOperationSuccess and call ReInitialize to reload renderers, document, signature list and
 * thumbnails. ReInitialize calls UpdateSignatures while the old PdfDocument is still in place, so
 * it can compare old and new signatures before replacing it. Placement modes are flags on
 * pnlPDFViewer, and SetHandToolCursor clears all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NLog;
using PDFSnS.Properties;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using Stamp = PDFSnS.XML.Stamp;

namespace PDFSnS
{
    public partial class MDIChildForm : Office2007Form, ITabForm
    {
        /// <summary>
        /// Advances one page, shows it and moves the thumbnail highlight, returning false if any
        /// step throws, for example an index past the last thumbnail. The increment comes first and
        /// is not undone when a later step fails.
        /// </summary>
        public virtual bool SelectForwardPage()
        {
            try
            {
                CurrentPage++;
                pnlPDFViewer.ShowPage(CurrentPage);
                pnlPDFViewer.Invalidate(true);

                // Thumbnail indices are zero-based like CurrentPage. Clearing the neighbours on
                // both sides leaves a single highlight whether the user moved forward or back. For
                // example, on page 3, items 2 and 4 are cleared and item 3 is selected.
                if (CurrentPage > 0)
                {
                    lstThumbnails.Items[CurrentPage - 1].Selected = false;
                }
                // Scrolls the list before selecting, so the highlighted thumbnail is on screen.
                lstThumbnails.Items[CurrentPage].EnsureVisible();
                lstThumbnails.Items[CurrentPage].Selected = true;
                // The PageCount guard prevents indexing past the last item, so on the last page
                // only the previous neighbour is cleared.
                if (CurrentPage + 1 < PDFRenderer.PageCount)
                {
                    lstThumbnails.Items[CurrentPage + 1].Selected = false;
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Error occurred while selecting thumbnail", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs when the viewer panel reports a new page. It forwards the number to _pageChanged
        /// first, then stores it and highlights the thumbnail the same way SelectForwardPage does.
        /// Unlike the other navigation paths it does not call ShowPage. Thumbnail errors are only
        /// logged at debug level.
        /// </summary>
        protected virtual void pnlPDFViewer_PageChangedEventHandler(int pageNumber)
        {
            try
            {
                _pageChanged(pageNumber);
                CurrentPage = pageNumber;
                if(pageNumber > 0)
                {
                    lstThumbnails.Items[pageNumber - 1].Selected = false;
                }
                lstThumbnails.Items[pageNumber].EnsureVisible();
                lstThumbnails.Items[pageNumber].Selected = true;
                if (pageNumber+1 < PDFRenderer.PageCount)
                {
                    lstThumbnails.Items[pageNumber + 1].Selected = false;
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Error occurred while selecting thumbnail", ex);
            }
        }

        /// <summary>
        /// Nodes without a Tag have no page and are ignored. The Tag is the "Page" value stored by
        /// PopulateBookmarks; it is converted to int and used directly as CurrentPage and as the
        /// thumbnail index.
        /// </summary>
        protected void tvBookMarks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag == null)
            {
                return;
            }

            // Sets the selected icon to the node's own icon, so selecting a bookmark does not swap
            // its image.
            tvBookMarks.SelectedImageIndex = e.Node.ImageIndex;
            int page = Convert.ToInt32(e.Node.Tag);
            CurrentPage = page;
            pnlPDFViewer.ShowPage(CurrentPage);
            pnlPDFViewer.Invalidate(true);
            // Listeners are notified before the thumbnail update, so they run even if the
            // thumbnail code below throws.
            _visiblePageChanged();

            try
            {
                if (CurrentPage > 0)
                {
                    lstThumbnails.Items[CurrentPage - 1].Selected = false;
                }
                lstThumbnails.Items[CurrentPage].EnsureVisible();
                lstThumbnails.Items[CurrentPage].Selected = true;
                // Here the upper bound comes from the document's page count, not from the
                // renderer's.
                if (CurrentPage + 1 < PdfDocument.NumberOfPages)
                {
                    lstThumbnails.Items[CurrentPage + 1].Selected = false;
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Error occurred while selecting thumbnail", ex);
            }
        }
        
        /// <summary>
        /// Maps the click point to a thumbnail. A click on empty space yields null and is ignored.
        /// The item's index becomes the page; the list view handles the thumbnail selection itself.
        /// </summary>
        protected void lstThumbnails_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = lstThumbnails.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            CurrentPage = item.Index;
            pnlPDFViewer.ShowPage(CurrentPage);
            pnlPDFViewer.Invalidate(true);
            _visiblePageChanged();
        }

        /// <summary>
        /// Does nothing if no signature is selected.
        /// </summary>
        protected void lstSignature_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the first selected item is used. Its Name is the signature field name passed to
            // the properties dialog.
            ListViewItem item = lstSignatures.SelectedItems.Count > 0 ? lstSignatures.SelectedItems[0] : null;

            if (item == null)
            {
                return;
            }

            ShowSignaturePropertiesDialog(item.Name);
        }

        /// <summary>
        /// Prints a pdf file
        /// </summary>
        /// <returns>True is succesful, false otherwise</returns>
        public virtual bool PrintPDFFile()
        {
            // Any exception from the viewer's print call is swallowed and reported only through
            // the false return; nothing is logged.
            try
            {
                pnlPDFViewer.PrintPDFDocument();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public virtual void SaveFormFields(string filename)
        {
            // When called from a non-UI thread, the method re-invokes itself through Invoke, which
            // waits for completion. The save and the annotation refresh therefore run on the
            // thread that owns the controls.
            if (InvokeRequired)
            {
                SaveFormDelegate del = SaveFormFields;
                Invoke(del, new object[] { filename });
                return;
            }
            // The order matters: the document is saved to filename, the new form fields are
            // written to that same file, and then the viewer's annotations are refreshed.
            PdfDocument.Save(filename);
            SaveNewFormFields(filename);
            pnlPDFViewer.UpateAnots();

        }

        /// <summary>
        /// Clean up everything and set the hand tool as the cursor
        /// </summary>
        public void SetHandToolCursor()
        {
            // Returns the viewer to the hand tool and clears every placement flag, so a later
            // click is not taken as placing a note, stamp, attachment or form field.
            pnlPDFViewer.SetHandToolCursor();
            pnlPDFViewer.StickyNoteClicked = false;
            pnlPDFViewer.StampClicked = false;
            pnlPDFViewer.FileAttachmentClicked = false;
            pnlPDFViewer.CreateTextFieldClicked = false;
            pnlPDFViewer.CreateSigFieldClicked = false;
            pnlPDFViewer.CreateCheckBoxClicked = false;
            pnlPDFViewer.CreateRadioBoxClicked = false;
            pnlPDFViewer.CreateComboBoxClicked = false;
            pnlPDFViewer.CreateListBoxClicked = false;
            pnlPDFViewer.CreateButtonClicked = false;
            pnlPDFViewer.InsertSigFieldClicked = false;
        }

        /// <summary>
        /// Refuses only when the document is encrypted and its permission bits grant none of
        /// fill-in, annotation changes or content changes; any one of those bits allows the
        /// operation. It shows the error box itself, so callers just return on false.
        /// </summary>
        protected bool Permission()
        {
            if (_pdf_document.EncryptionType != PdfDocument.EncryptType.NotEncrypted && ((_pdf_document.Permissions & PdfDocument.AllowFillIn) == 0) 
                && ((_pdf_document.Permissions & PdfDocument.AllowModifyAnnotations) == 0) && ((_pdf_document.Permissions & PdfDocument.AllowModifyContents) == 0))
            {
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_CERTIFY_RES"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
            else return true;
        }

        #region Signing for Blank Signature Fields

        /// <summary>
        /// Signs an existing empty signature field that the user clicked. The checks run in order:
        /// permissions, VersionCheck, the parent being a MainForm, the licence, permissions again,
        /// and the certification level. The dialog then gathers appearance and output location, the
        /// signing preferences are aimed at this one field, and a sign operation runs on
        /// PSSOperationsWorker.
        /// </summary>
        internal virtual void PnlPDFViewer_BlankSigFieldClicked(string BlankSigFieldName, Rectangle sigBounds,int PageNumber)
        {
            if (!Permission()) return; 

            if (!VersionCheck())
                return;

            // Clears any additional info left from an earlier signing before the dialog reads the
            // settings.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = null;
            var mainForm = ParentForm as MainForm;
            if (mainForm == null)
                return;

            if (!mainForm.ValidateLicense())
            {
                return;
            }

            if (_pdf_document.EncryptionType != PdfDocument.EncryptType.NotEncrypted && ((_pdf_document.Permissions & PdfDocument.AllowFillIn) == 0) 
                && ((_pdf_document.Permissions & PdfDocument.AllowModifyAnnotations) == 0) && ((_pdf_document.Permissions & PdfDocument.AllowModifyContents) == 0))
            {
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_CERTIFY_RES"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            var certifyLevel = this.PdfDocument.CertificationLevel;

            // A document certified with no changes allowed cannot take another signature. Signing
            // stops here with the same message used for permission failures.
            if (certifyLevel == PdfDocument.CertifyLevel.NoChangesAllowed)
            {
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_CERTIFY_RES"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            ApplyDigitalSignatureForm oDigitalSignatureForm;
            
            try
            {
                // The dialog receives the field's rectangle. Errors while building it are shown in
                // a message box and end the operation.
                oDigitalSignatureForm = new ApplyDigitalSignatureForm(PreferencesSingleton.Instance.Preferences.SigningSettings);
                oDigitalSignatureForm.ToBeSignedFieldBounds = sigBounds;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            oDigitalSignatureForm.PDFPath = PdfDocument.Filename;

            // Certification is offered only when the document has no signatures yet. Without
            // signatures it is allowed at the not certified, form filling, and form filling and
            // annotations levels, and refused at any other level.
            if (PdfDocument.HasSignatures)
                oDigitalSignatureForm.AllowCertify = !PdfDocument.HasSignatures;
            else if (certifyLevel == PdfDocument.CertifyLevel.FormFilling
                     || certifyLevel == PdfDocument.CertifyLevel.FormFillingAndAnnotations
                     || certifyLevel == PdfDocument.CertifyLevel.NotCertified)
                oDigitalSignatureForm.AllowCertify = true;
            else
                oDigitalSignatureForm.AllowCertify = false;

            try
            {
                if (oDigitalSignatureForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    _logger.Debug("Blank field signing cancelled by the user");
                    return;
                }

                _signing = true;


                // Limits signing to this one existing field, matched by name, using the appearance
                // chosen in the dialog. These values go into the signing settings that
                // ConvertUtils.ToPolicy reads below.
                SignExistingField[] fieldids = new[] { new SignExistingField() {Value= BlankSigFieldName} };

                var tmp = PreferencesSingleton.Instance.Preferences.SigningSettings;
                tmp.PDFSignatureSettings.Signature.SignatureField.SignExistingFields = fieldids;
                tmp.PDFSignatureSettings.Signature.SignatureField.Type = SignatureFieldType.ExistingForms;
                tmp.PDFSignatureSettings.SignatureAppearances.Default = oDigitalSignatureForm.SigAppearance;               

                string targetName;

                // With overwrite chosen, the target path comes from ApplyOverWriteFileSetting, and
                // an empty result cancels silently. Otherwise the dialog's new location is used.
                if (oDigitalSignatureForm.OverWrite)
                {
                    targetName = ApplyOverWriteFileSetting();
                    if (string.IsNullOrEmpty(targetName))
                        return;
                }
                else
                {
                    targetName = oDigitalSignatureForm.NewLocation;
                }

                // The in-use check applies only when writing to a different path; signing into the
                // open file itself skips it.
                if (string.Compare(PdfDocument.Filename, targetName) != 0)
                {
                    if ( FileInUse( targetName ) )
                        return;
                }

                // The history entry is built before signing, and its status is filled in after the
                // result is known. The signer name is the simple name from the subject of the
                // default signer certificate.
                HistoryItem historyItem = new HistoryItem();
                historyItem.Action = HistoryItem.PDFSnSAction.Sign;
                historyItem.FileName = Path.GetFileName(targetName);
                historyItem.FilePath = targetName;
                var signer =
                    PDFSnSUtils.ToCert(
                        PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias);
                historyItem.SignerName = signer.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
                historyItem.OperationTime = DateTime.Now;

                // The policy is built from all preferences for a sign operation, then gets the
                // evaluation flag, credentials and verification ID. The worker reads the current
                // file and writes targetName.
                ConvertUtils.isValidationCall = false;
                PDFSnSPolicy policy = ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.Sign, false);
                policy.Logger = _logger;
                policy.Signing.IsTrial = mainForm.LicenseMgr.IsEvaluation;
                policy.Credentials = GetCredentials();
                policy.VerificationID = PDFSnSUtils.PSSVerificationID;

                PSSOperationsParam psparam = new PSSOperationsParam(PSSOperation.Sign, PdfDocument.Filename,
                                                                    targetName, policy);
                
                // RunWorkerAsync throws if the worker is still busy, and that case lands in the
                // general catch below.
                PSSOperationsWorker.RunWorkerAsync(psparam);

                ShowProgressBar(_language_mgr["MDI_CHILD_MSG_BOX_SIGN_BLANK_SIG_FIELD"]);

                // The outcome comes from bOperationSuccess, read after ShowProgressBar returns.
                // Success and failure both write a history entry.
                if (bOperationSuccess)
                {
                    historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;
                    mainForm.SaveHistoryItem(historyItem);
                    _logger.Info("Successfully signed blank signature field");

                    PreferencesSingleton.Instance.Preferences.SigningSettings = tmp;
                    // With auto-close on, the window closes and returns before the final
                    // ShowDocument. Otherwise a different target tells MainForm the old and new
                    // names and reloads from the target, while the same path reloads the current
                    // file.
                    if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
                    {
                        Close();
                        return;
                    }
                    else
                    {
                        if (string.Compare(PdfDocument.Filename, targetName) != 0)
                        {
                            mainForm.PostOperationSettings(PdfDocument.Filename, targetName, this);
                            ReInitialize(targetName, PdfDocument.Password);
                        }
                        else
                        {
                            ReInitialize(null, PdfDocument.Password);
                        }
                    }
                }
                else
                {
                    historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    mainForm.SaveHistoryItem(historyItem);
                }
                // Refreshes the main form's state as if this child had just been activated, after
                // both success and failure.
                mainForm.Mainfrm_MdiChildActivate(null, null);
            }
            catch (SigningSettingsException exp)
            {
                // Only this exact message text is shown. Other SigningSettingsException cases end
                // without a message box.
                if (exp.Message =="The Wacom tablet is not found – check the connection and try again")
                {
                    MessageBox.Show(exp.Message,PDFSnSUtils.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);    
                }
                
            }
            catch (Exception ex)
            {
                _logger.DebugException("Exception occurred while signing blank signature field", ex);
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_BLANK_SIG_SIGN_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached on every path that does not return early, including both catch blocks, so
            // the viewer is redrawn.
            pnlPDFViewer.ShowDocument();
        }

        /// <summary>
        /// Updates the Signature field in signature field list
        /// </summary>
        /// <param name="signatureFieldProperties"></param>
        internal virtual void PnlPDFViewer_SignedSigFieldClicked(SignatureFieldProperties signatureFieldProperties)
        {
            // Replaces the list entry whose Name matches the clicked field with a freshly built
            // item at the same position. Only the first match is replaced, and no match leaves the
            // list unchanged. BeginUpdate and EndUpdate prevent a redraw between the remove and
            // the insert.
            ListView.ListViewItemCollection items = lstSignatures.Items;
            foreach (ListViewItem item in items)
            {
                if (signatureFieldProperties.Name == item.Name)
                {
                    int index = item.Index;
                    lstSignatures.BeginUpdate();
                    lstSignatures.Items.RemoveAt(index);
                    lstSignatures.Items.Insert(index, PopulateSigatureListItem(signatureFieldProperties));
                    lstSignatures.EndUpdate();
                    break;
                }
            }
        }

        #endregion
        #region Markup methods

        /// <summary>
        /// Before the sticky note is in place, we need to clean thing up,
        /// and  make sure the properties set up correctly.
        /// </summary>
        public void StickyNoteClicked()
        {
            // Only the attachment and stamp flags are cleared here; the form-field creation flags
            // keep their values. The cursor hotspot is the image's top-left corner.
            pnlPDFViewer.FileAttachmentClicked = false;
            pnlPDFViewer.StampClicked = false;
            pnlPDFViewer.StickyNoteClicked = true;
            pnlPDFViewer.Cursor = MDIChildForm.CreateCursor(PDFSnS.Properties.Resources.sticky_notes_32x32, 0, 0);
        }

        /// <summary>
        /// Turns a bitmap into a cursor. It reads the icon info of an HICON made from the bitmap,
        /// sets the hotspot, and clears fIcon so CreateIconIndirect builds a cursor rather than an
        /// icon. A hotspot of (0,0) makes clicks register at the image's top-left corner.
        /// </summary>
        public static Cursor CreateCursor(Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            Win32.IconInfo tmp = new Win32.IconInfo();
            Win32.GetIconInfo(bmp.GetHicon(), ref tmp);
            tmp.xHotspot = xHotSpot;
            tmp.yHotspot = yHotSpot;
            tmp.fIcon = false;

            return new Cursor(Win32.CreateIconIndirect(ref tmp));
        }

        public void StampClicked(Stamp stamp)
        {
            pnlPDFViewer.FileAttachmentClicked = false;
            pnlPDFViewer.StickyNoteClicked = false;
            pnlPDFViewer.StampClicked = true;
            pnlPDFViewer.ClickedStamp = stamp;
            Image img = null;
            // Stamps without an image file use the built-in image for their name. Otherwise the
            // file is loaded and copied into a new Bitmap, because an image from Image.FromStream
            // needs its stream to stay open, and the copy allows the stream to be closed.
            if (string.IsNullOrEmpty(stamp.ImageFile))
            {
                img = StandardStampFactory.GetImage(stamp.Name);
            }
            else
            {
                System.IO.FileStream fs = new System.IO.FileStream(stamp.ImageFile, FileMode.Open, FileAccess.Read);
                img = new Bitmap(System.Drawing.Image.FromStream(fs));
                fs.Close();
            }
            // Scales the cursor to the size the stamp has on the current page at the current zoom,
            // so the preview matches what gets placed.
            Rectangle r = pnlPDFViewer.GetSizeAccordingToZoomFactor(new RectangleF(0, 0, img.Width, img.Height), pnlPDFViewer._defaultRectPages[pnlPDFViewer.currentPage], pnlPDFViewer._pnlPages[pnlPDFViewer.currentPage]);
            Bitmap resizedBitmap = new Bitmap(r.Width, r.Height);
            Graphics gr = Graphics.FromImage(resizedBitmap);
            gr.DrawImage(img, 0, 0, r.Width, r.Height);

            pnlPDFViewer.Cursor = MDIChildForm.CreateCursor(resizedBitmap, 0, 0);
        }

        /// <summary>
        /// Loads an image the same way as a stamp, but switches to text-field creation mode. With
        /// an empty fileName the mode flag is already set when it returns, and the cursor is left
        /// unchanged.
        /// </summary>
        public void SetCursor(string fileName)
        {
            pnlPDFViewer.FileAttachmentClicked = false;
            pnlPDFViewer.StickyNoteClicked = false;
            pnlPDFViewer.StampClicked = false;
            pnlPDFViewer.CreateTextFieldClicked = true;
            Image img = null;
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            System.IO.FileStream fs = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
            img = new Bitmap(System.Drawing.Image.FromStream(fs));
            fs.Close();
            Rectangle r = pnlPDFViewer.GetSizeAccordingToZoomFactor(new RectangleF(0, 0, img.Width, img.Height), pnlPDFViewer._defaultRectPages[pnlPDFViewer.currentPage], pnlPDFViewer._pnlPages[pnlPDFViewer.currentPage]);
            Bitmap resizedBitmap = new Bitmap(r.Width, r.Height);
            Graphics gr = Graphics.FromImage(resizedBitmap);
            gr.DrawImage(img, 0, 0, r.Width, r.Height);

            pnlPDFViewer.Cursor = MDIChildForm.CreateCursor(resizedBitmap, 0, 0);
        }

        public void FileAttachmentClicked()
        {
            pnlPDFViewer.StickyNoteClicked = false;
            pnlPDFViewer.StampClicked = false;
            pnlPDFViewer.FileAttachmentClicked = true;
            pnlPDFViewer.Cursor = MDIChildForm.CreateCursor(PDFSnS.Properties.Resources.attachment_32x32, 0, 0);
        }

        public void DrawBlankSigField()
        {
            // Clears all modes first, so the blank signature insert flag is the only one set, and
            // shows a crosshair.
            SetHandToolCursor();
            pnlPDFViewer.InsertSigFieldClicked = true;
            pnlPDFViewer.Cursor = Cursors.Cross;

        }

        /// <summary>
        /// Uses the same pattern for each form-field type: every flag is cleared, then only the
        /// flag for fieldType is set. A value not listed in the switch leaves every flag cleared
        /// with a crosshair cursor.
        /// </summary>
        public void DrawFormField(FormFieldType fieldType)
        {
            SetHandToolCursor();
            pnlPDFViewer.Cursor = Cursors.Cross;

            switch (fieldType)
            {
                case FormFieldType.TextBox:
                    pnlPDFViewer.CreateTextFieldClicked = true;
                    break;
                case FormFieldType.CheckBox:
                    pnlPDFViewer.CreateCheckBoxClicked = true;
                    break;
                case FormFieldType.RadioBox:
                    pnlPDFViewer.CreateRadioBoxClicked = true;
                    break;
                case FormFieldType.ListBox:
                    pnlPDFViewer.CreateListBoxClicked = true;
                    break;
                case FormFieldType.ComboBoix:
                    pnlPDFViewer.CreateComboBoxClicked = true;
                    break;
                case FormFieldType.Button:
                    pnlPDFViewer.CreateButtonClicked = true;
                    break;
                case FormFieldType.SigField:
                    pnlPDFViewer.CreateSigFieldClicked = true;
                    break;
            }
        }

        #endregion

        #region Create Blank Signature Fields

        /// <summary>
        /// Adds an empty signature field, with the drawn rectangle and the given page list, after
        /// the user draws it. The preferred location is saved first, so it is kept even if creation
        /// later fails.
        /// </summary>
        internal virtual void pnlPDFViewer_BlankSigCreated(int[] PageNumbers, string SignatureName, Rectangle BlankSigBounds, PrefferedSigLocInfo prefferedSigLocInfo)
        {
            if (!Permission()) return;
            _signing = false;

            SavePreferredLocation(prefferedSigLocInfo);

            try
            {
                // OldFileName is the open file's path, and it is passed below as both the source
                // and the output of the operation. This writes the new field into the open file.
                string OldFileName = PdfDocument.Filename;

                EmptySignatureField sigField = new EmptySignatureField
                                                   {
                                                       Name = SignatureName,
                                                       Position = new SignaturePosition
                                                                      {
                                                                          Rect = BlankSigBounds,
                                                                          Pages = PageNumbers,
                                                                          Page = SignaturePosition.PageType.Any,
                                                                          Position =
                                                                              SignaturePosition.
                                                                              DefaultSignaturePosition.
                                                                              Custom
                                                                      }
                                                   };
                if (string.Compare(PdfDocument.Filename, OldFileName) != 0)
                {
                    if (FileInUse(OldFileName))
                    {
                        pnlPDFViewer.ShowDocument();
                        return;                        
                    }
                }

                List<EmptySignatureField> emptySigFields = new List<EmptySignatureField> { sigField };
                PSSOperationsParam param2 = new PSSOperationsParam(PSSOperation.CreateEmptySigField, PdfDocument.Filename, OldFileName, emptySigFields);                
                PSSOperationsWorker.RunWorkerAsync(param2);

                ShowProgressBar(_language_mgr["MDI_CHILD_MSG_BOX_CREATE_BLANK_SIG_FIELD"]);

                // On failure the viewer is only redrawn; nothing is reloaded.
                if (!bOperationSuccess)
                {
                    pnlPDFViewer.ShowDocument();
                    return;
                }

                MainForm parent = ParentForm as MainForm;
                if (parent != null)
                {
                    // _updatedPages is set before ReInitialize so that only those page thumbnails
                    // are regenerated. LoadSignatureFields then refreshes the main form's
                    // signature field data.
                    _updatedPages = PageNumbers;
                    this.ReInitialize(null, PdfDocument.Password);
                    if (string.Compare(PdfDocument.Filename, OldFileName) != 0)
                        pnlPDFViewer.ShowDocument();
                    parent.PostOperationSettings(PdfDocument.Filename,OldFileName, this);
                    parent.LoadSignatureFields();
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Exception occurred while creating blank signature field", ex);
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_BLANK_SIG_CREATE_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
            // Final redraw, also reached after an error has been shown.
            pnlPDFViewer.ShowDocument();
        }




        /// <summary>
        /// Puts the new preferred location in front of the stored ones, so the newest comes first;
        /// for example, stored [A, B] becomes [N, A, B]. Null info returns silently, and a null
        /// inner signature is logged. If the stored array is null, reading its Length throws and
        /// the outer catch logs it.
        /// </summary>
        public void SavePreferredLocation(PrefferedSigLocInfo prefferedSigLocInfo)
        {
            try
            {
                if (prefferedSigLocInfo == null)
                {
                    return;
                }
                if (prefferedSigLocInfo.preferredSignature == null)
                {
                    _logger.Debug("Unable to save preffered signature location");
                    return;
                }

                var existingSLocations = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.PreferredSignatures;

                var newSLocations = new PreferredSignature[existingSLocations.Length + 1];
                newSLocations[0] = prefferedSigLocInfo.preferredSignature;
                int index = 1;
                foreach (var location in existingSLocations)
                {
                    newSLocations[index] = location;
                    index++;
                }

                PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.PreferredSignatures = newSLocations;

                // A failed save is only logged, so the in-memory preferences keep the new entry
                // even though the file does not.
                try
                {
                    PreferencesSingleton.Instance.Save();
                }
                catch (Exception exp)
                {
                    _logger.DebugException("Unable to save the new settings to file", exp);
                }
            }
            catch (Exception ex)
            {
                _logger.DebugException("Exception Occurred while trying to save PReffered signature location", ex);
            }
        }

        #endregion

        protected void ShowBookMarks()
        {
            // Clears the tree and rebuilds it from the renderer's bookmarks. A null list leaves
            // the tree empty.
            tvBookMarks.Nodes.Clear();
            PopulateBookmarks(_pdf_renderer.Bookmarks, null);
        }

        /// <summary>
        /// Dock Signature bar 
        /// </summary>
        /// <param name="dock">Should dock or not</param>
        public void DockSignaturesBar(bool dock)
        {
            // DockSignatures is read back from the bar, so it always mirrors the bar's docked
            // state.
            barSignatures.AutoHide = !dock;
            DockSignatures = !barSignatures.AutoHide;
        }

        /// <summary>
        /// Dock Thumbnails bar 
        /// </summary>
        /// <param name="dock">Should dock or not</param>
        public void DockThumbnailsBar(bool dock)
        {
            barThumbnails.AutoHide = !dock;
        }

        public void ActivateThumbs()
        {
            // Selects the first dock tab, and ActivateBookMarks selects the second; each repaints
            // the viewer afterwards.
            barThumbnails.SelectedDockTab = 0;
            pnlPDFViewer.Invalidate();
        }

        public void ActivateBookMarks()
        {
            barThumbnails.SelectedDockTab = 1;
            pnlPDFViewer.Invalidate();
        }

        #region PDF Bookmarks

        /// <summary>
        /// Populates the bookmarks controller.
        /// </summary>
        protected void PopulateBookmarks(ArrayList list, TreeNode parentNode)
        {
            // Each list element is a Hashtable with optional Title, Color, Page and Kids keys;
            // other keys are ignored. Kids are added recursively under the node being built,
            // depth-first. Top-level nodes are added and expanded, while children stay collapsed.
            // A node with no Page key has a null Tag, which tvBookMarks_AfterSelect ignores.
            if (list == null)
            {
                return;
            }
            else
            {
                foreach (Hashtable H in list)
                {
                    TreeNode Node = new TreeNode();

                    Node.ImageIndex = 0;
                    foreach (string Key in H.Keys)
                    {
                        // determine which piece of the bookmark has been read
                        // and assign it to the treenode
                        if (Key.Equals("Title"))
                            Node.Text = (string)H[Key];
                        else if (Key.Equals("Color"))
                            Node.ForeColor = (Color)H[Key];
                        else if (Key.Equals("Page"))
                            Node.Tag = H[Key];
                        else if (Key.Equals("Kids"))
                            PopulateBookmarks((ArrayList)H[Key], Node);
                    }

                    if (parentNode == null)
                    {
                        tvBookMarks.Nodes.Add(Node);
                        Node.Expand();
                    }
                    else
                        parentNode.Nodes.Add(Node);
                }
            }
        }
        #endregion

        public virtual void ReInitialize(string newfileName, string newpassword)
        {
            // Reloads from disk. An empty or null newfileName reuses the current renderer's file.
            // Two separate renderers are created, one for the viewer panel and one for the
            // thumbnail list.
            _filename = string.IsNullOrEmpty(newfileName) ? this.PDFRenderer.FileName : newfileName;
            _pdf_renderer = new PDFRenderer(string.IsNullOrEmpty(newfileName) ? this.PDFRenderer.FileName : newfileName, newpassword);
            lstThumbnails.PDFRenderer = new PDFRenderer(string.IsNullOrEmpty(newfileName) ? this.PDFRenderer.FileName : newfileName, newpassword);

            pnlPDFViewer.PDFRenderer = _pdf_renderer;
            var tmp = new PdfDocument(PDFRenderer.FileName, PDFRenderer.Password);

            // Must run before PdfDocument is replaced, because it compares the new document's
            // signatures with those of the document still held in PdfDocument.
            UpdateSignatures(tmp);

            pnlPDFViewer.PdfDocument = PdfDocument = tmp;
            PopulateBlankSignatureFields();
            PopulateCommentsPane(CommentsGrouper.GroupingStyle.ByPage);
            lstThumbnails.ShowThumbnails = true;

            // Only the listed pages' thumbnails are regenerated. This method does not clear
            // _updatedPages afterwards.
            if (_updatedPages != null)
                lstThumbnails.UpdateThumbnails(_updatedPages);

            // Only a new file updates the window: Name and Tag get the full path, and Text gets
            // the file name only.
            if (!string.IsNullOrEmpty(newfileName))
            {
                this.Name = newfileName;
                this.Text = Path.GetFileName(newfileName);
                this.Tag = newfileName;
            }


            pnlPDFViewer.ShowDocument();

            // The reload rebuilt the viewer's document, so form field highlighting is applied
            // again if the message bar toggle is checked.
            if (oMessageBarPanel != null && oMessageBarPanel.Button2.Checked == true)
            {
                pnlPDFViewer.HighlightFormFields(true);
            }
            PreferencesSingleton.Instance.Load();
        }

        /// <summary>
        /// Walks each page and matches the signed fields of the incoming document against those on
        /// the same page of the current PdfDocument by SignatureName. A match copies the status
        /// icon, so an existing signature is not verified again. An unmatched signature is
        /// verified, inserted at the top of the list, and counted in the dock title. FormFields is
        /// indexed by 1-based page number.
        /// </summary>
        protected void UpdateSignatures(PdfDocument pdfDocument)
        {
            UpdateList();

            for (int count = 0; count < PdfDocument.NumberOfPages; count++)
            {
                foreach (Control c in pdfDocument.FormFields[count + 1])
                {
                    SignatureAdapter sigAdapter = c as SignatureAdapter;
                    if (sigAdapter != null && !sigAdapter.IsBlank())
                    {
                        bool isfound = false;

                        foreach (Control c1 in PdfDocument.FormFields[count + 1])
                        {
                            SignatureAdapter sigAdapter1 = c1 as SignatureAdapter;
                            if (sigAdapter1 != null && !sigAdapter1.IsBlank())
                            {
                                // Every old signature scanned that still shows the full tick is
                                // changed to the exclamation tick. That icon means the document
                                // changed after signing, as in GetSignatureStatusIcon. A matching
                                // new field copies the changed icon.
                                if (Compare(sigAdapter1.StatusImage, Resources.big_tick_32x32))
                                {
                                    sigAdapter1.StatusImage = Resources.tick_excalmation_32x32;
                                }
                                if (string.Compare(sigAdapter1.SignatureName, sigAdapter.SignatureName) == 0)
                                {
                                    sigAdapter.StatusImage = sigAdapter1.StatusImage;
                                    isfound = true;
                                    break;
                                }
                            }
                        }
                        if (!isfound)
                        {

                            // The verification policy is built from the preferences for
                            // verification, ARP servers, revocation and policy checking, plus the
                            // connection settings. Password credentials are passed only when the
                            // document has a password.
                            SigningInfo sigInfo = new SigningInfo();
                            sigInfo.ARPServers = ConvertUtils.ToARPServerInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification.ARPServerList);
                            sigInfo.Verification = ConvertUtils.ToVerificationInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification);
                            ConvertUtils.ToRevInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification, ref sigInfo);
                            sigInfo.PolicyCheckingInfo = ConvertUtils.ToPolicyCheckingInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PolicyChecking);

                            PDFSnSPolicy policy = new PDFSnSPolicy();
                            policy.Signing = sigInfo;
                            policy.Connection = ConvertUtils.ToConnectionInfo(PreferencesSingleton.Instance.Preferences.ConnectionSettings);
                            policy.Logger = _logger;
                            policy.Credentials = string.IsNullOrEmpty(pdfDocument.Password) ? null : new PasswordCredentials(pdfDocument.Password);
                            policy.VerificationID = PDFSnSUtils.PSSVerificationID;

                            // Verifies by signature name against the file at pdfDocument.Filename.
                            // The result sets both the field's icon and the new list item.
                            SignatureFieldProperties signature = PDFSnSManager.Verify(pdfDocument.Filename, sigAdapter.SignatureName, policy);

                            sigAdapter.StatusImage = GetSignatureStatusIcon(signature);

                            //Insert in the signature list view
                            lstSignatures.BeginUpdate();
                            lstSignatures.Items.Insert(0, PopulateSigatureListItem(signature));
                            dockConSignatures.Text = LanguageMgr["CF_DOCK_PANEL_SIGNATURES"] + " (" +
                                                     lstSignatures.Items.Count + ")";
                            lstSignatures.EndUpdate();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps a verification result to a list icon. For Valid, the exclamation tick means the
        /// document was changed after signing while the signed revision itself was not. Any other
        /// Valid case gets the full tick. Unlisted statuses fall to the question mark.
        /// </summary>
        protected Image GetSignatureStatusIcon(SignatureFieldProperties signatureFieldProperties)
        {
            Image StatusImage;
            switch (signatureFieldProperties.Status)
            {
                case SignatureStatus.Certified:
                    StatusImage = Resources.ribbon_32x32;
                    break;
                case SignatureStatus.Invalid:
                case SignatureStatus.Revoked:
                    StatusImage = Resources.cross_32x32;
                    break;
                case SignatureStatus.Valid:
                    // The document state is read only for Valid signatures.
                    var document = signatureFieldProperties.Document;
                    if (document.DocumentModified && !document.RevisionModified)
                    {
                        StatusImage = Resources.tick_excalmation_32x32;
                    }
                    else
                    {
                        StatusImage = Resources.big_tick_32x32;
                    }
                    break;
                default:
                    StatusImage = Resources.question_mark_32x32;
                    break;
            }
            return StatusImage;
        }

        protected bool Compare(Image bmp1, Image bmp2)
        {
            // Images of different sizes never match, which skips the encoding work.
            if (bmp1.Size != bmp2.Size)
                return false;

            ImageConverter converter = new ImageConverter();

            // The one-byte arrays only supply the byte[] target type; the converter's output
            // replaces them. Images therefore match when their encoded bytes give equal SHA-256
            // digests.
            byte[] bmp1bytes = new byte[1];
            bmp1bytes = (byte[])converter.ConvertTo(bmp1, bmp1bytes.GetType());
            byte[] bmp2bytes = new byte[1];
            bmp2bytes = (byte[])converter.ConvertTo(bmp2, bmp2bytes.GetType());
            var SHhash = new System.Security.Cryptography.SHA256Managed();
            byte[] bmp1hash = SHhash.ComputeHash(bmp1bytes);
            byte[] bmp2hash = SHhash.ComputeHash(bmp2bytes);

            // Both SHA-256 digests are 32 bytes long, so the loop compares every byte and returns
            // false at the first difference.
            for (int i = 0; i < bmp1hash.Length && i < bmp2hash.Length; i++)
            {
                if (bmp1hash[i] != bmp2hash[i])
                    return false;
            }
            return true;
        }       
    }
}
