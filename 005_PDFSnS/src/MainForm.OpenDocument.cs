/*
 * Localizes the main window's ribbon bars, buttons, quick access toolbar and super tooltips,
 * switches the interface language, and opens PDF files into MDI child windows. Every caption and
 * tooltip is looked up from PLM by a PSSResourceIDs key. Several ribbon bars are then re-laid out
 * so their sizes match the new text. A language click checks the chosen menu item, sets
 * PLM.CurrentLanguage, re-localizes each eligible MDI child, and reapplies the main form's text
 * inside a BeginUpdate/EndUpdate bracket. Opening a file runs OpenPdf (choose the file), then
 * _openPDF (skip files already open, build the window, update the MRU list), then ShowDocument
 * (size, dock and wire the window); LastOpenFilePath carries state from one open to the next.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


using PDFSnSLib;
using PDFSnSBizRules;

using PDFSnS.MelvoraIntegration;
using System.ComponentModel;

using DevComponents.DotNetBar;
using System.Net.NetworkInformation;
using System.Management;
using DevComponents.DotNetBar.Rendering;

namespace PDFSnS
{
    public partial class MainForm : Office2007RibbonForm
    {
        #region Update

        /// <summary>
        /// Sets captions and tooltips for the sign/seal, design, PKI and file-signing groups, then
        /// lays those bars out again so their widths fit the new strings.
        /// </summary>
        void SetSecurityRibbonText()
        {
            ribbonBarSignSeal.Text = PLM[PSSResourceIDs.MF_SIGNSEAL_GROUP];
            btnSign.Text = PLM[PSSResourceIDs.MF_RB_BTN_SIGN];
            SetSuperToolTip(btnSign, PLM[PSSResourceIDs.MF_RB_BTN_SIGN_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_SIGN_BODY]);
        
            btnSeal.Text = PLM[PSSResourceIDs.MF_RB_BTN_SEAL];
            SetSuperToolTip(btnSeal, PLM[PSSResourceIDs.MF_RB_BTN_SEAL_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_SEAL_TT_BODY]);
       
            btnSignSeal.Text = PLM[PSSResourceIDs.MF_RB_BTN_SIGN_SEAL];
            SetSuperToolTip(btnSignSeal, PLM[PSSResourceIDs.MF_RB_BTN_SIGN_SEAL_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_SIGN_SEAL_TT_BODY]);
      
            btnVerifySig.Text = PLM[PSSResourceIDs.MF_RB_BTN_VERIFYSIGNATURES];
            SetSuperToolTip(btnVerifySig, PLM[PSSResourceIDs.MF_RB_BTN_VERIFYSIGNATURES_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_VERIFYSIGNATURES_TT_BODY]);

            btnOneClickSign.Text = PLM[PSSResourceIDs.MF_RB_BTN_ONE_CLICK_SIGN];
            // The tooltip header reuses the button's own caption key, and the body comes from a
            // drag-and-sign key rather than a one-click key.
            SetSuperToolTip(btnOneClickSign, PLM[PSSResourceIDs.MF_RB_BTN_ONE_CLICK_SIGN], PLM[PSSResourceIDs.MF_BTN_DRAG_AND_SIGN_TT_BODY]);

            ribbonBarDesign.Text = PLM[PSSResourceIDs.MF_RB_PANEL_DESIGN];
            btnSignatureAppearance.Text = PLM[PSSResourceIDs.MF_RB_BTN_SIGNATURE_APPSRANCE];
            SetSuperToolTip(btnSignatureAppearance, PLM[PSSResourceIDs.MF_RB_BTN_SIGNATURE_APPSRANCE], PLM[PSSResourceIDs.MF_RB_BTN_SIGNATURE_APPSRANCE_TT_BODY]);
       
            btnma.Text = PLM[PSSResourceIDs.MF_RB_BTN_MANAGE_APPEARANCES];
            SetSuperToolTip(btnma, PLM[PSSResourceIDs.MF_RB_BTN_MANAGE_APPEARANCES_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_MANAGE_APPEARANCES_TT_BODY]);
        
            btnAddAppearance.Text = PLM[PSSResourceIDs.MF_RB_BTN_ADD_NEW_APPEARANCE];
            SetSuperToolTip(btnAddAppearance, PLM[PSSResourceIDs.MF_RB_BTN_ADD_NEW_APPEARANCE_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_ADD_NEW_APPEARANCE_TT_BODY]);
      
            btnAddSigField.Text = PLM[PSSResourceIDs.MF_RB_BTN_SIGNATUREFIELD];
            SetSuperToolTip(btnAddSigField, PLM[PSSResourceIDs.MF_RB_BTN_SIGNATUREFIELD_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_SIGNATUREFIELD_TT_BODY]);

            btnManualDrawField.Text = PLM[PSSResourceIDs.MF_RB_BTN_MANUAL_DRAW_FIELD];
            SetSuperToolTip(btnManualDrawField, PLM[PSSResourceIDs.MF_RB_BTN_MANUAL_DRAW_FIELD_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_MANUAL_DRAW_FIELD_TT_BODY]);
       
            btnApplySavedBlankField.Text = PLM[PSSResourceIDs.MF_RB_BTN_APPLY_SIGNATURE_FIELD];
            SetSuperToolTip(btnApplySavedBlankField, PLM[PSSResourceIDs.MF_RB_BTN_APPLY_SIGNATURE_FIELD_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_APPLY_SIGNATURE_FIELD_TT_BODY]);
       
            ribbonBarPKI.Text = PLM[PSSResourceIDs.MF_RB_PANEL_PKI];
            btnGetCert.Text = PLM[PSSResourceIDs.MF_RB_BTN_GETCERTIFICATE];
            SetSuperToolTip(btnGetCert, PLM[PSSResourceIDs.MF_RB_BTN_GETCERTIFICATE_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_GETCERTIFICATE_TT_BODY]);
       
            btnNotaryService.Text = PLM[PSSResourceIDs.MF_RB_BTN_TRUSTED_NOTARY_SERVICE];
            SetSuperToolTip(btnNotaryService, PLM[PSSResourceIDs.MF_RB_BTN_TRUSTED_NOTARY_SERVICE_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_TRUSTED_NOTARY_SERVICE_TT_BODY]);
        
            rbnFileSign.Text = PLM[PSSResourceIDs.MAIN_TAB_SSCURTY_GRM_FILE_SIGNSEAL_TXT];
            btnCreateFileSign.Text = PLM[PSSResourceIDs.MAIN_FRM_BTN_CREAT_FILE_SIGNSEAL_TT_H];
            SetSuperToolTip(btnCreateFileSign, PLM[PSSResourceIDs.MAIN_FRM_BTN_CREAT_FILE_SIGNSEAL_TT_H], PLM[PSSResourceIDs.MAIN_FRM_BTN_CREAT_FILE_SIGNSEAL_TT_BODY]);
        
            btnOpenFileSign.Text = PLM[PSSResourceIDs.MAIN_FRM_BTN_OPEN_FILE_SIGNSEAL_TT_H];
            SetSuperToolTip(btnOpenFileSign, PLM[PSSResourceIDs.MAIN_FRM_BTN_OPEN_FILE_SIGNSEAL_TT_H], PLM[PSSResourceIDs.MAIN_FRM_BTN_OPEN_FILE_SIGNSEAL_TT_BODY]);

            // Runs only after every caption is set, because RecalcLayout measures the current
            // text. PerformLayout on each parent then moves neighbouring bars when a translation
            // makes a bar wider or narrower.
            ribbonBarDesign.RecalcLayout();
            ribbonBarDesign.Parent.PerformLayout();
            ribbonBarPKI.RecalcLayout();
            ribbonBarPKI.Parent.PerformLayout();
            ribbonBarSignSeal.RecalcLayout();
            ribbonBarSignSeal.Parent.PerformLayout();
        }

        /// <summary>
        /// Localizes the tools bar. btnSettings gets a caption but no tooltip here, and the bar is
        /// re-laid out once at the end.
        /// </summary>
        void SetToolsRibbonText()
        {
            ribbonBarTools.Text = PLM[PSSResourceIDs.MF_RB_PANEL_TOOLS];

            btnPreferences.Text = PLM[PSSResourceIDs.MF_RB_BTN_PREFERENCES];
            SetSuperToolTip(btnPreferences, PLM[PSSResourceIDs.MF_RB_BTN_PREFERENCES_TT_HEADER], PLM[PSSResourceIDs.MF_RB_BTN_PREFERENCES_TT_BODY]);

            btnLanguage.Text = PLM[PSSResourceIDs.MF_RB_BTN_LANGUAGE];
            SetSuperToolTip(btnLanguage, PLM[PSSResourceIDs.MF_RB_BTN_LANGUAGE], PLM[PSSResourceIDs.MF_RB_BTN_LANGUAGE_TT]);


            btnExport.Text = PLM[PSSResourceIDs.ESF_BTN_EXP_SETING_TXT];
            SetSuperToolTip(btnExport, PLM[PSSResourceIDs.ESF_BTN_EXP_SETING_TXT], PLM[PSSResourceIDs.MF_BTN_EXPORT_TT_BODY]);

            btnImport.Text = PLM[PSSResourceIDs.ISF_BTN_IMPRT];
            SetSuperToolTip(btnImport, PLM[PSSResourceIDs.ISF_BTN_IMPRT], PLM[PSSResourceIDs.MF_BTN_IMPORT_TT_BODY]);

            btnSettings.Text = PLM[PSSResourceIDs.GB_DLG_STNG_TAB_GEN_STNG];
        
            ribbonBarTools.RecalcLayout();
            ribbonBarTools.Parent.PerformLayout();
        }

        /// <summary>
        /// Many help commands exist twice (btnX and btnX1). A chained assignment gives both copies
        /// the same caption, and each copy then gets its own tooltip. No bar layout is recalculated
        /// in this method.
        /// </summary>
        void SetHelpMenuText()
        {
            ribbonBarProduct.Text = PLM[PSSResourceIDs.MF_RB_PANEL_PRODUCT];

            ////Update menue buttons
            SetSuperToolTip(this.btnStyle, PLM[PSSResourceIDs.MF_RB_BTN_STYLE], PLM[PSSResourceIDs.MF_RB_BTN_STYLE_TT_BODY]);//of menu and ribbon bar

            btnAbout1.Text = btnAbout.Text = PLM[PSSResourceIDs.MF_RB_BTN_PDFSIGNnSEALABOUT];
            SetSuperToolTip(this.btnAbout, PLM[PSSResourceIDs.MF_RB_BTN_PDFSIGNnSEALABOUT], PLM[PSSResourceIDs.MF_BTN_ABOUT_TT_BODY]);
            SetSuperToolTip(this.btnAbout1, PLM[PSSResourceIDs.MF_RB_BTN_PDFSIGNnSEALABOUT], PLM[PSSResourceIDs.MF_BTN_ABOUT_TT_BODY]);


            btnCheckforUpdates1.Text = btnCheckforUpdates.Text = PLM[PSSResourceIDs.MF_RB_BTN_CHECK_FOR_UPDATES];
            // The tooltip header is read back from Text, so it must follow the assignment on the
            // line above or it would show the previous language.
            SetSuperToolTip(this.btnCheckforUpdates, this.btnCheckforUpdates.Text, PLM[PSSResourceIDs.MF_RB_BTN_CHECK_FOR_UPDATES_TT_BODY]);
            SetSuperToolTip(this.btnCheckforUpdates1, this.btnCheckforUpdates1.Text, PLM[PSSResourceIDs.MF_RB_BTN_CHECK_FOR_UPDATES_TT_BODY]);


            btnSupport1.Text=btnSupport.Text = PLM[PSSResourceIDs.MF_RB_BTN_FEEDBACK];
            SetSuperToolTip(this.btnSupport, this.btnSupport.Text, PLM[PSSResourceIDs.MF_RB_BTN_FEEDBACK_TT_BODY]);
            SetSuperToolTip(this.btnSupport1, this.btnSupport1.Text, PLM[PSSResourceIDs.MF_RB_BTN_FEEDBACK_TT_BODY]);


            btnDeactivateLicense1.Text=btnDeactivateLicense.Text = PLM[PSSResourceIDs.MF_RB_BTN_DEACTIVATE_LICENSE];
            SetSuperToolTip(this.btnDeactivateLicense, this.btnDeactivateLicense.Text, PLM[PSSResourceIDs.MF_RB_BTN_DEACTIVATE_LICENSE_TT_BODY]);
            SetSuperToolTip(this.btnDeactivateLicense1, this.btnDeactivateLicense1.Text, PLM[PSSResourceIDs.MF_RB_BTN_DEACTIVATE_LICENSE_TT_BODY]);


            btnActivateLicense1.Text = btnActivateLicense.Text = PLM[PSSResourceIDs.MF_RB_BTN_REGISTER];
            SetSuperToolTip(this.btnActivateLicense, this.btnActivateLicense.Text, PLM[PSSResourceIDs.MF_RB_BTN_REGISTER_TT_BODY]);
            SetSuperToolTip(this.btnActivateLicense1, this.btnActivateLicense1.Text, PLM[PSSResourceIDs.MF_RB_BTN_REGISTER_TT_BODY]);

            btnOrder1.Text = btnOrder.Text = PLM[PSSResourceIDs.MF_RB_BTN_ORDER];
            SetSuperToolTip(this.btnOrder, this.btnOrder.Text, PLM[PSSResourceIDs.MF_RB_BTN_ORDER_TT_BODY]);
            SetSuperToolTip(this.btnOrder1, this.btnOrder1.Text, PLM[PSSResourceIDs.MF_RB_BTN_ORDER_TT_BODY]);

            // One resource string is assigned to four targets: the help ribbon bar, the help tab,
            // and both help guide buttons.
            ribbonBarHelp.Text = ribbonTabItemHelp.Text = btnHelpGuide1.Text =btnHelpGuide.Text = PLM[PSSResourceIDs.MNU_MF_HELP];

            // The array overload applies one tooltip to several components. btnHelp gets this
            // tooltip, but its own Text is not set in this method.
            SetSuperToolTip(new IComponent[] { this.btnHelp, this.btnHelpGuide }, 
                btnHelpGuide.Text, PLM[PSSResourceIDs.MF_RB_BTN_PDFSIGNnSEALABOUT_TT_BOY]);

            SetSuperToolTip(new IComponent[] { this.btnHelpGuide1}, btnHelpGuide1.Text,
                    PLM[PSSResourceIDs.MF_RB_BTN_PDFSIGNnSEALABOUT_TT_BOY]);
        }

        /// <summary>
        /// Replaces the ribbon's built-in system strings for the quick access toolbar's customize
        /// menu and dialog, which are not ordinary buttons and so are not reached by the caption
        /// code above.
        /// </summary>
        void SetQuickToolbarText()
        {
            //QAT Items Text
            ribbonMain.SystemText.MaximizeRibbonText = PLM[PSSResourceIDs.MF_QAT_MAXIMIZE];
            ribbonMain.SystemText.MinimizeRibbonText = PLM[PSSResourceIDs.MF_QAT_MINIMIZE];
            ribbonMain.SystemText.QatCustomizeMenuLabel = PLM[PSSResourceIDs.MF_QAT_LBL_CUSTOMIZEMENUL];
            ribbonMain.SystemText.QatCustomizeText = PLM[PSSResourceIDs.MF_QAT_CUSTOMIZE];
            ribbonMain.SystemText.QatDialogAddButton = PLM[PSSResourceIDs.MF_QAT_DLG_BTN_ADD];
            // The dialog's Cancel button reuses the signing dialog's cancel string rather than a
            // toolbar-specific key.
            ribbonMain.SystemText.QatDialogCancelButton = PLM[PSSResourceIDs.SIGNING_BTN_CANCEL];
            ribbonMain.SystemText.QatDialogCaption = PLM[PSSResourceIDs.MF_QAT_DLG_CAPTION];
            ribbonMain.SystemText.QatDialogCategoriesLabel = PLM[PSSResourceIDs.MF_QAT_DLG_LBL_CATEGORIES];
            ribbonMain.SystemText.QatDialogOkButton = PLM[PSSResourceIDs.MF_QAT_DLG_BTN_OK];
            ribbonMain.SystemText.QatDialogPlacementCheckbox = PLM[PSSResourceIDs.MF_QAT_DLG_CHK_PLACEMENT];
            ribbonMain.SystemText.QatDialogRemoveButton = PLM[PSSResourceIDs.MF_QAT_DLG_BTN_REMOVE];
            // The above-ribbon text uses the same key as the placement checkbox on the line
            // before, so the two show identical wording.
            ribbonMain.SystemText.QatPlaceAboveRibbonText = PLM[PSSResourceIDs.MF_QAT_DLG_CHK_PLACEMENT];
            ribbonMain.SystemText.QatPlaceBelowRibbonText = PLM[PSSResourceIDs.MF_QAT_PLACEBELOW];
            ribbonMain.SystemText.QatAddItemText = PLM[PSSResourceIDs.MF_QAT_ADDITEM];
            ribbonMain.SystemText.QatRemoveItemText = PLM[PSSResourceIDs.MF_QAT_REMOVEITEM];
        }

        /// <summary>
        /// Captions are assigned before tooltips because each tooltip header reads back the
        /// button's Text.
        /// </summary>
        void SetFormToolbarText()
        {
            btnTextField.Text = PLM[PSSResourceIDs.MF_CREAT_TXT_FIELD];
            btnRadiobox.Text = PLM[PSSResourceIDs.MF_CREAT_RDO_BOX];
            btnCheckBox.Text = PLM[PSSResourceIDs.MF_CREAT_CHK_BOX];
            btnListBox.Text = PLM[PSSResourceIDs.MF_CREAT_LST_BOX];
            btnComboBox.Text = PLM[PSSResourceIDs.MF_CREAT_CMBO_BOX];
            btnSubmitButton.Text = PLM[PSSResourceIDs.MF_CREAT_SUMT_BUTTON];
            btnSigField.Text = PLM[PSSResourceIDs.MF_CREATE_BLNK_FIELD];
            
            rbnFields.Text = PLM[PSSResourceIDs.MF_ADD_FIELDS];

            SetSuperToolTip(btnTextField, btnTextField.Text, PLM[PSSResourceIDs.MF_CREAT_TXT_FIELD_TT]);
            SetSuperToolTip(btnRadiobox, btnRadiobox.Text, PLM[PSSResourceIDs.MF_CREAT_RDO_BOX_TT]);
            SetSuperToolTip(btnCheckBox, btnCheckBox.Text, PLM[PSSResourceIDs.MF_CREAT_CHK_BOX_TT]);
            SetSuperToolTip(btnListBox, btnListBox.Text, PLM[PSSResourceIDs.MF_CREAT_LST_BOX_TT]);
            SetSuperToolTip(btnComboBox, btnComboBox.Text, PLM[PSSResourceIDs.MF_CREAT_CMBO_BOX_TT]);
            SetSuperToolTip(btnSubmitButton, btnSubmitButton.Text, PLM[PSSResourceIDs.MF_CREAT_SUMT_BUTTON_TT]);
            SetSuperToolTip(btnSigField, btnSigField.Text, PLM[PSSResourceIDs.MF_CREATE_BLNK_FIELD_TT]);


        }

        /// <summary>
        /// Localizes the collaboration buttons. Of the bars touched here, only ribbonBarMelvoRa is
        /// re-laid out, and its parent gets no PerformLayout.
        /// </summary>
        void SetCollaborateText()
        {
            btnMelvora.Text = PLM[PSSResourceIDs.MF_COLLAB_BTN_LOGIN];
            btnMelvoraHelp.Text = PLM[PSSResourceIDs.MF_COLLAB_HELP];
            ribbonBarMelvoRa.Text = PLM[PSSResourceIDs.MF_COLLAB_RBN];
            btnRefreshMelvora.Text = PLM[PSSResourceIDs.MF_MELVORA_BTN_REFRESH_TXT];
            ribbonBarMelvoRa.RecalcLayout();
        }

        #endregion

        #region    Language
       
        /// <summary>
        /// handler for language change item click
        /// </summary>
        void btnLanguageChange_Click(object sender, EventArgs e)
        {
            // The sender is cast without a check, so this handler expects a ButtonItem. Clicking
            // the language that is already checked returns early and skips all re-localization.
            ButtonItem clickedItem = sender as ButtonItem;
            if (clickedItem.Checked)
                return;
            // Every sub item of btnLanguage is cast to ButtonItem and unchecked, so after the next
            // line the clicked item is the only checked one, provided it is one of these sub
            // items.
            foreach (var items in btnLanguage.SubItems)
                ((ButtonItem)items).Checked = false;

            clickedItem.Checked = true;
            // The item's displayed Text is what is passed as the language. This must come before
            // the child forms and SetControlsText read PLM strings again.
            PLM.CurrentLanguage = clickedItem.Text;
            foreach (Form mdiForm in this.MdiChildren)
            {
                // Browser windows are skipped, and so are disposed forms. Every other child must
                // be an MDIMelvoraChildForm or an MDIChildForm, or the cast below yields null.
                if (mdiForm is MelvoraBrowserForm || mdiForm.IsDisposed)
                    continue;
                // MDIMelvoraChildForm is tested first. Any child that is not one is treated as an
                // MDIChildForm.
                if (mdiForm as MDIMelvoraChildForm != null)
                    (mdiForm as MDIMelvoraChildForm).SetLanguageSpecificData();
                else
                    (mdiForm as MDIChildForm).SetLanguageSpecificData();
            }

            // requestLanguageItem is refreshed here, outside the update bracket that follows.
            this.requestLanguageItem.Text = PLM[PSSResourceIDs.MF_RB_BTN_LANGUAGE_REQUEST_LANGUAGE];
            // BeginupdateBars and EndUpdateBars must stay paired around the bulk text, field and
            // layout changes, so the suspended bars repaint once with the final content.
            BeginupdateBars();
            SetControlsText();
            LoadSignatureFields();
            RecalcLayoutRibbonsBars();
            this.ribbonMain.Invalidate(true);
            EndUpdateBars();
        }

        /// <summary>
        /// Only the comment, design and product bars are suspended; every other bar redraws as its
        /// text changes.
        /// </summary>
        void BeginupdateBars()
        {
            this.ribbonBarComment.BeginUpdate();
            this.ribbonBarDesign.BeginUpdate();
            this.ribbonBarProduct.BeginUpdate();
        }

        /// <summary>
        /// All three bars are resumed before any is invalidated, so each repaint sees the finished
        /// state of all of them.
        /// </summary>
        void EndUpdateBars()
        {
            this.ribbonBarDesign.EndUpdate();
            this.ribbonBarProduct.EndUpdate();
            this.ribbonBarComment.EndUpdate();
            this.ribbonBarComment.Invalidate();
            this.ribbonBarDesign.Invalidate();
            this.ribbonBarProduct.Invalidate();
        }

        #endregion

        #region    File Open, Save, Close and Print
        /// <summary>
        /// Open PDF
        /// </summary>
        void OpenPdf(object sender, EventArgs e)
        {
            OpenFileDialog oFLD = new OpenFileDialog();
            // The PDF filter is listed first, so it is the default choice; the second entry allows
            // any file.
            oFLD.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            oFLD.Title = PLM[PSSResourceIDs.MF_LBL_OPEN];
            
            // An enabled default source folder from preferences always wins. Otherwise the last
            // path is used, and when none is stored yet, the user's Personal (Documents) folder is
            // used and also saved as LastOpenFilePath.
            if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Enabled == true)
                oFLD.InitialDirectory = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Value;
            else if (string.IsNullOrEmpty(this.LastOpenFilePath))
            {
                LastOpenFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                oFLD.InitialDirectory = LastOpenFilePath;
            }
            else
            {
                oFLD.InitialDirectory = LastOpenFilePath;
            }

            // Cancelling returns here, before _openPDF is called or LastOpenFilePath is changed.
            if (DialogResult.OK != oFLD.ShowDialog())
                return;

            // _openPDF catches its own exceptions and returns silently for a file already open, so
            // the next line runs whatever the outcome.
            _openPDF(oFLD.FileName);
            this.LastOpenFilePath = oFLD.FileName;
        }



        /// <summary>
        /// Private function for opening pdf from datagrid, Tools, mruList and MainForm
        /// </summary>
        /// <param name="fileName">Name of the file to open</param>
        private void _openPDF(string fileName)
        {
            // When IsPDFLoaded reports true for this name, the method returns before logging,
            // creating a window or touching the MRU list.
            if (IsPDFLoaded(fileName))
                return;
            _logger.Info("Loading PDF file " + fileName);
            SetMenuStatus(false);
            try
            {
                // Any exception thrown from here through SaveMRUItem is handled by the catches
                // below, so all of these steps share one error path.
                MDIChildForm pdfSnSChildfrm = new MDIChildForm(fileName);
                //add tag to each child form.
                pdfSnSChildfrm.Tag = fileName;
                ShowDocument(pdfSnSChildfrm);
                // Files whose name contains the temp folder path anywhere, for example a PDF under
                // the user's Temp directory, are kept off the MRU list. This is a substring test,
                // not a prefix test.
                if (!fileName.Contains(System.IO.Path.GetTempPath()))
                    AddMruItem(fileName);
                //add recently opened file to Application Preference.
                SaveMRUItem();
                RecalcLayoutRibbonsBars();
                _logger.Info("PDF file successfully loaded");
            }
            catch (UnsupportedSecuritySchemeException)
            {
                MessageBox.Show(PSSLanguageManager.Instance[PSSResourceIDs.MAIN_FORM_MSG_BOX_LOAD_FILE_RIGHTS], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (InvalidPdfException)
            {
                MessageBox.Show(PSSLanguageManager.Instance[PSSResourceIDs.MAIN_FORM_MSG_BOX_NOT_VALID_PDF_ERROR], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // An exception whose message is exactly "Cancelled by user" (case-sensitive)
                // counts as a cancellation. It produces no message box and is only logged at debug
                // level.
                if (String.Compare(ex.Message, "Cancelled by user") != 0)
                {
                    // The error text is the localized prefix, then the file name, a line break and
                    // the exception message.
                    MessageBox.Show(PLM[PSSResourceIDs.MAIN_FORM_MSG_BOX_LOAD_FILE_ERROR] + fileName + Environment.NewLine + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _logger.DebugException("Error occurred while loading the file", ex);
                }
                else
                    _logger.DebugException("Error occurred on document loading", ex);   
            }           

        }

        /// <summary>Shows a document's window as a tab of this window (a file's, or a shared document's).</summary>
        private void ShowDocument(MDIChildForm pdfSnSChildfrm)
        {
            // The height subtracts the ribbon and status bar and adds 4 pixels. For example, a
            // 900-pixel form with a 150-pixel ribbon and a 22-pixel status bar gives 900 - 150 -
            // 22 + 4 = 732. The width is the client width.
            pdfSnSChildfrm.Size = new Size(this.ClientSize.Width, this.Size.Height - ribbonMain.Height - statusBar.Height + 4);
            pdfSnSChildfrm.WindowState = System.Windows.Forms.FormWindowState.Maximized;

            // MdiParent is set before Show so the window opens inside this form. The three dock
            // flags copy the current checkbox states, so a new document starts with the same side
            // panels as the toggles show.
            pdfSnSChildfrm.MdiParent = this;
            pdfSnSChildfrm.DockSignatures = chkSignature.Checked;
            pdfSnSChildfrm.DockThumbnails = chkThumbnails.Checked;
            pdfSnSChildfrm.DockBookmarks = chkBookmarks.Checked;

            // Each new window gets its own subscriptions to these form-level handlers, so events
            // from any open document reach this form.
            pdfSnSChildfrm.VisiblePageChanged += new MDIChildForm.VisiblePageChangedEventHandler(MyPDFSnSChildfrm_ThumbnailSelectionChanged);
            pdfSnSChildfrm.PageChangedEventHandler += new MDIChildForm.PageChanged(childFrm_PageChangedEventHandler);
            pdfSnSChildfrm.AutoHideChanged += new MDIChildForm.AutoHideChangedEventHandler(mdiChildfrm_AutoHideChanged);
            pdfSnSChildfrm.Show();
            // UseCurrentZoomFactor is set only after Show has displayed the window.
            pdfSnSChildfrm.UseCurrentZoomFactor = true;
        }

        #endregion

    }
}
