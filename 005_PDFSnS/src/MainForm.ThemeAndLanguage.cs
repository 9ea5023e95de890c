/*
 * Applies the user's saved interface settings and the current language to the main ribbon form.
 * Saved quick access toolbar item names are matched against ribbon buttons, and the saved theme
 * name picks a global DotNetBar style and the check state of the style buttons. The language
 * submenu is built from the languages PLM reports, with an optional entry that opens the
 * branding's request link. SetControlsText then pulls every caption and super tooltip from PLM by
 * key, and each ribbon bar's layout is recalculated only after all of its text is assigned, so the
 * bars resize to the new strings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.XPath;

using System.Diagnostics;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using System.Management;


using NLog;

namespace PDFSnS
{
    /// <summary>
    /// Main Form member
    /// </summary>
    public partial class MainForm : Office2007RibbonForm
    {

        #region Quick Access Tool bar

        /// <summary>
        /// To get the quick access toolbar status
        /// </summary>
        private void LoadQATStatus()
        {
            // Walks the saved toolbar items in their stored order and re-adds the live ribbon
            // button whose field matches each saved Name. The saved items are only name carriers;
            // the buttons added are the form's own instances.
            foreach (Item bItem in this.ApplicationSettings.QuickAccessToolbar.Items)
            {
                // Matching is an exact, case-sensitive string comparison. There is no default
                // branch, so a saved name with no case here is skipped without error. A button
                // that should be restorable on the toolbar needs its own case.
                switch (bItem.Name)
                {
                    case "btnOpen":
                        ribbonMain.AddItemToQuickAccessToolbar(btnOpen);
                        break;
                    case "btnSave":
                        ribbonMain.AddItemToQuickAccessToolbar(btnSave);
                        break;
                    case "btnSaveAs":
                        ribbonMain.AddItemToQuickAccessToolbar(btnSaveAs);
                        break;
                    case "btnPrint":
                        ribbonMain.AddItemToQuickAccessToolbar(btnPrint);
                        break;
                    case "btnEmail":
                        ribbonMain.AddItemToQuickAccessToolbar(btnEmail);
                        break;
                    case "btnStickyNote":
                        ribbonMain.AddItemToQuickAccessToolbar(btnStickyNote);
                        break;
                    case "btnStamp":
                        ribbonMain.AddItemToQuickAccessToolbar(btnStamp);
                        break;
                    case "btnAttachFile":
                        ribbonMain.AddItemToQuickAccessToolbar(btnAttachFile);
                        break;
                    case "btnHandTool":
                        ribbonMain.AddItemToQuickAccessToolbar(btnHandTool);
                        break;
                    case "btnBack":
                        ribbonMain.AddItemToQuickAccessToolbar(btnBack);
                        break;
                    case "btnNext":
                        ribbonMain.AddItemToQuickAccessToolbar(btnNext);
                        break;
                    case "btnZoomIn":
                        ribbonMain.AddItemToQuickAccessToolbar(btnZoomIn);
                        break;
                    case "btnZoomOut":
                        ribbonMain.AddItemToQuickAccessToolbar(btnZoomOut);
                        break;
                    case "btnActualSize":
                        ribbonMain.AddItemToQuickAccessToolbar(btnActualSize);
                        break;
                    case "btnHistoryViewer":
                        ribbonMain.AddItemToQuickAccessToolbar(btnHistoryViewer);
                        break;
                    case "btnSign":
                        ribbonMain.AddItemToQuickAccessToolbar(btnSign);
                        break;
                    case "btnSeal":
                        ribbonMain.AddItemToQuickAccessToolbar(btnSeal);
                        break;
                    case "btnSignSeal":
                        ribbonMain.AddItemToQuickAccessToolbar(btnSignSeal);
                        break;
                    case "btnVerifySig":
                        ribbonMain.AddItemToQuickAccessToolbar(btnVerifySig);
                        break;
                    case "btnma":
                        ribbonMain.AddItemToQuickAccessToolbar(btnma);
                        break;
                    case "btnAddSigField":
                        ribbonMain.AddItemToQuickAccessToolbar(btnAddSigField);
                        break;
                    case "btnGetCert":
                        ribbonMain.AddItemToQuickAccessToolbar(btnGetCert);
                        break;
                    case "btnNotaryService":
                        ribbonMain.AddItemToQuickAccessToolbar(btnNotaryService);
                        break;
                    case "btnPreferences":
                        ribbonMain.AddItemToQuickAccessToolbar(btnPreferences);
                        break;
                    case "btnApplySavedBlankField":
                        ribbonMain.AddItemToQuickAccessToolbar(btnApplySavedBlankField);
                        break;
                    case "btnManualDrawField":
                        ribbonMain.AddItemToQuickAccessToolbar(btnManualDrawField);
                        break;
                    case "btnWatermark":
                        ribbonMain.AddItemToQuickAccessToolbar(btnWatermark);
                        break;
                    case "btnAddInkStamp":
                        ribbonMain.AddItemToQuickAccessToolbar(btnAddInkStamp);
                        // This is the last restorable button. A new button added to the toolbar by
                        // the user is kept across sessions only if a case with its exact Name is
                        // added to this switch.
                        break;
                }
            }
        }
        #endregion
        #region Theme
        /// <summary>
        /// theme load and set based on applicationSettings.theme value
        /// </summary>
        private void LoadTheme()
        {
            // Only the exact strings "Blue", "Black" and "Silver" select a style. A null Theme
            // also falls through to default, because a C# string switch treats null as matching no
            // case.
            switch(ApplicationSettings.Theme)
            {
                case "Blue":
                    {
                        // StyleManager.Style is static, so this restyles every DotNetBar control
                        // in the process, not just this form.
                        DevComponents.DotNetBar.StyleManager.Style = DevComponents.DotNetBar.eStyle.Office2007Blue;
                        // Each theme branch checks exactly one of the three style buttons and
                        // clears the other two, so the menu always shows the applied style.
                        buttonStyleOffice2007Blue.Checked = true;
                        buttonStyleOffice2007Black.Checked = false;
                        buttonStyleOffice2007Silver.Checked = false;
                        break;
                    }
                case "Black":
                    {
                        DevComponents.DotNetBar.StyleManager.Style = DevComponents.DotNetBar.eStyle.Office2007Black;
                        buttonStyleOffice2007Blue.Checked = false;
                        buttonStyleOffice2007Black.Checked = true;
                        buttonStyleOffice2007Silver.Checked = false;
                        break;
                    }
                case "Silver":
                    {
                        DevComponents.DotNetBar.StyleManager.Style = DevComponents.DotNetBar.eStyle.Office2007Silver;
                        buttonStyleOffice2007Blue.Checked = false;
                        buttonStyleOffice2007Black.Checked = false;
                        buttonStyleOffice2007Silver.Checked = true;
                        break;
                    }
                // For an unknown or missing theme, neither the global style nor the check states
                // are touched. They keep whatever the designer or an earlier call left.
                default:
                    {
                        break;
                    }
            }
        }
        #endregion


        /// <summary>
        /// Add languages Panel to Menu
        /// </summary>
        private void LoadLanguages()
        {
            // PLM.Languages supplies the display names. Each name becomes both the menu caption
            // and the value compared with PLM.CurrentLanguage.
            string[] lstLanguages = PLM.Languages;

            // A null list returns before the branding check, so in that case the request-language
            // entry is not added either.
            if (lstLanguages == null)
            {
                return;
            }

            foreach (string lang in lstLanguages)
            {
                // Null or empty entries are skipped, so they never produce blank menu items.
                if (!string.IsNullOrEmpty(lang))
                {
                    ButtonItem btItemLangauge = new ButtonItem();
                    btItemLangauge.Text = lang;
                    btItemLangauge.CanCustomize = false;
                    // All language items share one click handler. The item's Text is the only
                    // language-specific data attached to it, so the handler has to work out the
                    // choice from the sender.
                    btItemLangauge.Click += new EventHandler(this.btnLanguageChange_Click);
                    // This is plain string equality with the current language. At most names equal
                    // to it are checked; if no name matches, no item is checked.
                    if (btItemLangauge.Text == PLM.CurrentLanguage)
                    {
                        btItemLangauge.Checked = true;
                    }
                    // Nothing clears btnLanguage.SubItems beforehand, so each call appends a full
                    // new set of items and handlers. The method expects to run once per form.
                    btnLanguage.SubItems.Add(btItemLangauge);
                }
            }
            // The request entry is shown only when the branding supplies a non-empty
            // RequestOtherLanguages value. That same value is what the click later launches.
            if (string.IsNullOrEmpty(BrandingInfo.Instance.RequestOtherLanguages))
            {
                return;
            }
            requestLanguageItem.CanCustomize = false;
            // The handler is subscribed on every call that reaches this point. It is not guarded
            // against a second subscription.
            requestLanguageItem.Click += new EventHandler(this.requestLanguageItem_Click);
            btnLanguage.SubItems.Add(requestLanguageItem);
        }
       
        /// <summary>
        /// To expand the language panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLanguage_Click(object sender, EventArgs e)
        {
            // Setting Expanded opens the submenu when the button body is clicked, not only its
            // drop-down arrow.
            btnLanguage.Expanded = true;
        }

        /// <summary>
        /// Request Other languages handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void requestLanguageItem_Click(object sender, EventArgs e)
        {
            // The branding string goes straight to Process.Start, which asks the shell to open it.
            // A URL would therefore open in the default browser, and a failure would surface as an
            // exception from here.
            Process.Start(BrandingInfo.Instance.RequestOtherLanguages);
        }
        /// <summary>
        /// To update labels in all Panels
        /// </summary>
        private void SetControlsText()
        {
            // Menu Panel
            SetMainScreenText();

            // View Ribbon
            SetViewRibbonText();

            // Security Ribbon
            SetSecurityRibbonText();

            // Tools ribbon
            SetToolsRibbonText();

            // Help Menu
            SetHelpMenuText();

            //Form Ribbon
            SetFormToolbarText();

            //Collaborate ribbon
            SetCollaborateText();
        }

        /// <summary>
        /// Sets the window title and the tab captions, then delegates to the Home ribbon, the
        /// application menu items, the document properties tooltip and the quick access toolbar
        /// text. Everything else on the main screen is reached through SetControlsText by way of
        /// this method.
        /// </summary>
        private void SetMainScreenText()
        {
            // The title comes from PDFSnSUtils.ApplicationName, not from PLM, so it stays the same
            // in every language.
            this.Text = PDFSnSUtils.ApplicationName;
            ribbonTabItmHome.Text = PLM["MF_LBL_HOME"];
            ribbonTabItmView.Text = PLM["MF_RB_BTN_VIEW"];
            ribbonTabItemCollaborate.Text = PLM["MF_RB_BTN_COLLABORATE"];
            ribbonTabItemAdvance.Text = PLM["MF_RB_BTN_FORMS"];
            
            // The Home ribbon text is refreshed inside this method. SetControlsText has no
            // separate Home step, so removing this call would leave Home untranslated.
            SetHomeRibbonText();
            // menu panel

            btnMnuExit.Text = PLM["MF_RB_BTN_EXIT"];
            btnStyle.Text = PLM["MF_RB_BTN_STYLE"];

            // This caption is set even when LoadLanguages did not add the item to the menu. That
            // keeps the item's text current if it is shown later.
            requestLanguageItem.Text = PLM["MF_RB_BTN_LANGUAGE_REQUEST_LANGUAGE"];

            // A one-element array is used because SetSuperToolTip always takes a component list,
            // even for a single button.
            SetSuperToolTip(new System.ComponentModel.IComponent[] { 
                        this.btnDocProperties }
            , PLM["MF_DOC_PROPERTY_TT_HEADER"]
            , PLM["MF_DOC_PROPERTY_TT_BODY"]);

            SetQuickToolbarText();
        }
        /// <summary>
        /// to set super tooltip text.
        /// </summary>
        /// <param name="iComponents"></param>
        /// <param name="HeaderText"></param>
        /// <param name="BodyText"></param>
        private void SetSuperToolTip(System.ComponentModel.IComponent[] iComponents, string HeaderText, string BodyText)
        {
            // One SuperTooltipInfo holds the header and body and is handed to every component in
            // the list. Each call builds a fresh instance, so separate calls never share tooltip
            // objects.
            SuperTooltipInfo superTFall = new SuperTooltipInfo();
            superTFall.BodyText = BodyText;
            superTFall.HeaderText = HeaderText;
            foreach (System.ComponentModel.IComponent component in iComponents)
            {
                // The tooltip is registered on the form's superTooltip component, keyed by the
                // target component. Passing a component in several calls leaves it with the text
                // from the latest call.
                this.superTooltip.SetSuperTooltip(component, superTFall);
            }
        }

        /// <summary>
        /// To update the language in Home Ribbon
        /// </summary>
        private void SetHomeRibbonText()
        {
            this.btnMnuClose.Text = PLM["BTN_CLOSE"];

            // The chained assignment runs right to left and gives the same localized string to the
            // menu, ribbon and Home-tab Open buttons. The tooltip call below then covers all
            // three.
            this.btnMnuOpen.Text = this.btnOpen.Text = this.btnOpenPdf.Text = PLM["MF_RB_BTN_OPEN"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[]
            {
                this.btnMnuOpen,
                this.btnOpen,
                this.btnOpenPdf
            }, PLM["MF_RB_BTN_OPEN_TT_HEADER"] , PLM["MF_RB_BTN_OPEN_TT_BODY"]);


            this.ribbonBarHome.Text = PLM["MF_RB_PANEL_FILES"];
            // The menu, Home button and ribbon Save buttons share one caption and, just after, one
            // tooltip.
            this.btnMnuSave.Text = this.buttonSave.Text = this.btnSave.Text = PLM["MF_RB_BTN_SAVE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnMnuSave, this.buttonSave, this.btnSave }, PLM["MF_RB_BTN_SAVE_TT_HEADER"], PLM["MF_RB_BTN_SAVE_TT_BODY"]);

            this.btnSaveAs.Text = PLM["MF_RB_BTN_SAVEAS"];
            // The tooltip header reuses the button caption key MF_RB_BTN_SAVEAS instead of a
            // separate header key.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnSaveAs }, PLM["MF_RB_BTN_SAVEAS"], PLM["MF_RB_BTN_SAVEAS_BODY"]);


            // The recent-documents label and the recent files button share one string. Only the
            // button receives a tooltip.
            this.lblRecentDocuments.Text = this.btnRecentFiles.Text = PLM["MF_RB_BTN_RECENTFIELS"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnRecentFiles }, PLM["MF_RB_BTN_RECENTFIELS_TT_HEADER"], PLM["MF_RB_BTN_RECENTFIELS_TT_BODY"]);

            this.btnMnuPrint.Text = this.btnPrint.Text = PLM["MF_RB_BTN_PRINT"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnMnuPrint, this.btnPrint }, PLM["MF_RB_BTN_PRINT_TT_HEADER"], PLM["MF_RB_BTN_PRINT_TT_BODY"]);

            this.btnEmail.Text = PLM["MF_RB_BTN_EMAIL"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnEmail }, PLM["MF_RB_BTN_EMAIL_TT_HEADER"], PLM["MF_RB_BTN_EMAIL_TT_BODY"]);

            this.ribbonBarComment.Text = PLM["MF_RB_PANEL_COMMENTS_MARKUP"];
            this.btnStickyNote.Text = PLM["MF_RB_BTN_STICKY_NOTE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnStickyNote }, PLM["MF_RB_BTN_STICKY_NOTE"], PLM["MF_RB_BTN_STICKY_NOTE_TT_BODY"]);
            this.btnStamp.Text = PLM["MF_RB_BTN_STAMP"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnStamp }, PLM["MF_RB_BTN_STAMP"], PLM["MF_RB_BTN_STAMP_TT_BODY"]);
            this.lblItemStandardStamp.Text = PLM["MF_RB_LBL_STAMPS_STANDARD"];
            this.lblItemCustomStamp.Text = PLM["MF_RB_LBL_STAMPS_CUSTOM"];
            this.biManageStamps.Text = PLM["MF_RB_BTN_MANAGE_STAMPS"];
            SetSuperToolTip(new System.ComponentModel.IComponent[] { this.biManageStamps }, PLM["MF_RB_BTN_MANAGE_STAMPS"], PLM["MF_RB_BTN_MANAGE_STAMPS_TT_BODY"]);

            this.biCreateCustomStamp.Text = PLM["MF_RB_BTN_CREATE_NEW_STAMP"];
            // The create-stamp tooltip body reuses the manage-stamps body key, so both buttons
            // show the same explanatory text.
            SetSuperToolTip(new System.ComponentModel.IComponent[] { this.biCreateCustomStamp }, PLM["MF_RB_BTN_CREATE_NEW_STAMP"], PLM["MF_RB_BTN_MANAGE_STAMPS_TT_BODY"]);

            this.btnAttachFile.Text = PLM["MF_RB_BTN_ATTACH_FILE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnAttachFile }, PLM["MF_RB_BTN_ATTACH_FILE"], PLM["MF_RB_BTN_ATTACH_FILE_TT_BODY"]);



            // The Document bar caption comes from a signature-properties key,
            // FRM_SIG_PROP_TAB_DOCUMENT. Changing that string affects both places.
            this.ribbonBarDocument.Text = PLM["FRM_SIG_PROP_TAB_DOCUMENT"];
            this.btnWatermark.Text = PLM["MF_RB_BTN_WATERMARK"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnWatermark }, PLM["MF_RB_BTN_WATERMARK"], PLM["MF_RB_BTN_WATERMARK_TT_BODY"]);

            this.btnRotateRight.Text = PLM["MF_RB_BTN_ROTATERIGHT"];
            // The header is read back from btnRotateRight.Text, which only works because the
            // caption was assigned on the previous line. Swapping the two lines would show the
            // previous language's caption as the header.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnRotateRight}, this.btnRotateRight.Text, PLM["MF_RB_BTN_ROTATERIGHT_TT_BODY"]);

            this.btnRotateLeft.Text = PLM["MF_RB_BTN_ROTATELEFT"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnRotateLeft }, this.btnRotateLeft.Text, PLM["MF_RB_BTN_ROTATELEFT_TT_BODY"]);

            this.btnAddInkStamp.Text = PLM["FRM_ADD_INK_STMP_TITLE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnAddInkStamp }, PLM["FRM_ADD_INK_STMP_TITLE"], PLM["MF_RB_BTN_ADD_INK_TT_BODY"]);
            
            this.btnMergeFiles.Text = PLM["MF_RBN_BTN_MERGE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnMergeFiles }, PLM["MF_RBN_BTN_MERGE"], PLM["MF_RBN_BTN_MERGE_TT_BDY"]);
            
            btnOpenPdfFromUrl.Text = PLM["MF_RB_BTN_OPEN_PDF_FROM_URL"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnOpenPdfFromUrl }, PLM["MF_RB_BTN_OPEN_PDF_FROM_URL"], PLM["MF_RB_BTN_OPEN_PDF_FROM_URL_TT_BODY"]);

            btnExportPdfAsImages.Text = PLM["MF_RBN_BTN_EXPORT_PDF_AS_IMAGES"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnExportPdfAsImages }, PLM["MF_RBN_BTN_EXPORT_PDF_AS_IMAGES"], PLM["MF_RBN_BTN_EXPORT_PDF_AS_IMAGES_TT_BODY"]);

            btnCreatePDFFromScan.Text = PLM["MF_BTN_CREATE_PDF_FROM_SCAN"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnCreatePDFFromScan }, PLM["MF_BTN_CREATE_PDF_FROM_SCAN"], PLM["MF_BTN_CREATE_PDF_FROM_SCAN_TT_BODY"]);

            this.btnFullscreen.Text = PLM["MF_BTN_FULLSCREEN"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnFullscreen }, PLM["MF_BTN_FULLSCREEN"], PLM["MF_BTN_FULLSCREEN_TT_BODY"]);
            

            // Both convert buttons get one caption, and each is registered in its own tooltip call
            // with identical keys. The same pattern follows for the single-file and multiple-file
            // pairs.
            this.btnConvert.Text = this.btnConvertToPDF.Text = PLM["CONVERT_PDF_DLG_BTN_CONVERT"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvertToPDF }, PLM["CONVERT_PDF_DLG_BTN_CONVERT"], PLM["CONVERT_PDF_DLG_BTN_CONVERT_TT_BODY"]);
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvert }, PLM["CONVERT_PDF_DLG_BTN_CONVERT"], PLM["CONVERT_PDF_DLG_BTN_CONVERT_TT_BODY"]);
            this.btnConvertSingleFile.Text = this.btnConvertSingleFileToPDF.Text = PLM["MF_BTN_CONVERT_SINGLE_FILE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvertSingleFileToPDF }, PLM["MF_BTN_CONVERT_SINGLE_FILE"], PLM["MF_BTN_CONVERT_SINGLE_FILE_TT_BODY"]);
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvertSingleFile }, PLM["MF_BTN_CONVERT_SINGLE_FILE"], PLM["MF_BTN_CONVERT_SINGLE_FILE_TT_BODY"]);

            this.btnConvertMultipleFiles.Text = this.btnConvertMultipleFilesToPDF.Text = PLM["MF_BTN_CONVERT_MULTIPLE_FILES"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvertMultipleFilesToPDF }, PLM["MF_BTN_CONVERT_MULTIPLE_FILES"], PLM["MF_BTN_CONVERT_MULTIPLE_FILES_TT_BODY"]);
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnConvertMultipleFiles }, PLM["MF_BTN_CONVERT_MULTIPLE_FILES"], PLM["MF_BTN_CONVERT_MULTIPLE_FILES_TT_BODY"]);

            btnNew.Text = PLM["AWM_BTN_NEW"];
            // The tooltip header is read from btnNew.Text, so it must stay after the caption
            // assignment above it.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnNew }, this.btnNew.Text, PLM["MF_BTN_NEW_TT"]);

            // Each bar recalculates its item sizes once all of its new captions are in place.
            // PerformLayout on the parent and the Home panel then reflows the bars, so longer
            // translations do not overlap or clip.
            this.ribbonBarDocument.RecalcLayout();
            this.ribbonBarComment.RecalcLayout();
            this.ribbonBarHome.RecalcLayout();
            this.ribbonBarHome.Parent.PerformLayout();
            this.ribbonPnlHome.PerformLayout();
        }

        /// <summary>
        /// To update the language in View Ribbon
        /// </summary>
        private void SetViewRibbonText()
        {
            this.ribbonBarNav.Text = PLM["MF_RB_PANEL_NAVIGATION"];
            this.btnBack.Text = PLM["MF_RB_BTN_BACK"];
            // The same back tooltip is also registered on sbBtnBack, which gets no caption in this
            // method.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnBack,this.sbBtnBack }, PLM["MF_RB_BTN_BACK_TT_HEADER"], PLM["MF_RB_BTN_BACK_TT_BODY"]);
            

            this.btnHandTool.Text = PLM["MF_RB_BTN_HAND"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnHandTool }, PLM["MF_RB_BTN_HAND_TT_HEADER"], PLM["MF_RB_BTN_HAND_TT_BODY"]);


            this.btnNext.Text = PLM["MF_RB_BTN_NEXT"];
            // sbBtnNext shares the Next tooltip, mirroring how sbBtnBack is handled above.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnNext ,sbBtnNext}, PLM["MF_RB_BTN_NEXT_TT_HEADER"], PLM["MF_RB_BTN_NEXT_TT_BODY"]);



            this.ribbonBarZoom.Text = PLM["MF_RB_PANEL_ZOOM"];
            this.btnZoomIn.Text = PLM["MF_RB_BTN_ZOOMIN"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnZoomIn }, PLM["MF_RB_BTN_ZOOMIN_TT_HEADER"], PLM["MF_RB_BTN_ZOOMIN_TT_BODY"]);



            this.btnZoomOut.Text = PLM["MF_RB_BTN_ZOOMOUT"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnZoomOut }, PLM["MF_RB_BTN_ZOOMOUT_TT_HEADER"], PLM["MF_RB_BTN_ZOOMOUT_TT_BODY"]);



            this.ribbonBarPageFit.Text = PLM["MF_RB_PANEL_PAGEFIT"];
            this.btnActualSize.Text = PLM["MF_RB_BTN_ACTUALSIZE"];
            // sbBtnActualSize shares the actual-size tooltip. Its body key has no _TT_ segment,
            // unlike its header key.
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnActualSize,this.sbBtnActualSize }, PLM["MF_RB_BTN_ACTUALSIZE_TT_HEADER"], PLM["MF_RB_BTN_ACTUALSIZE_BODY"]);


            this.ribbonBarFind.Text = PLM["MF_RB_PANEL_FIND"];
            this.btnHistoryViewer.Text = PLM["MF_RB_BTN_HISTORYVIEWER"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.btnHistoryViewer }, PLM["MF_RB_BTN_HISTORYVIEWER_TT_HEADER"], PLM["MF_RB_BTN_HISTORYVIEWER_TT_BODY"]);


            this.chkThumbnails.Text = PLM["MF_RB_CHK_THUMBANILS"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.chkThumbnails }, PLM["MF_RB_CHK_THUMBANILS_TT_HEADER"], PLM["MF_RB_CHK_THUMBANILS_TT_BODY"]);
            this.chkSignature.Text = PLM["MF_RB_CHK_SIGNATURE"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.chkSignature }, PLM["MF_RB_CHK_SIGNATURE_TT_HEADER"], PLM["MF_RB_CHK_SIGNATURE_TT_BODY"]);
            // The bookmarks check box caption borrows the dock panel key CF_DOCK_PANEL_BOOKMARKS,
            // while its tooltip uses MF_RB_CHK_ keys.
            this.chkBookmarks.Text = PLM["CF_DOCK_PANEL_BOOKMARKS"];
            this.SetSuperToolTip(new System.ComponentModel.IComponent[] { this.chkBookmarks }, PLM["MF_RB_CHK_BOOKMARKS_TT_HEADER"], PLM["MF_RB_CHK_BOOKMARKS_TT_BODY"]);

            // The as cast yields null when no MDI child is active or the active child is another
            // form type. Both cases take the 0/0 branch below.
            MDIChildForm activeChildPdfForm = this.ActiveMdiChild as MDIChildForm;

            if (null != activeChildPdfForm && null != activeChildPdfForm.PdfDocument)
            {
                // CurrentPage is zero-based, so one is added for display. For example, CurrentPage
                // 4 in a 12-page document gives the localized page word followed by " 5/12".
                lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeChildPdfForm.CurrentPage + 1) + "/" + activeChildPdfForm.PdfDocument.NumberOfPages;
            }
            else
            {
                // With no child or no loaded document, the label shows " 0/0" after the localized
                // page word, so it still changes language.
                lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " 0/0";
            }

            // Each bar recalculates its own size first, and then its parent lays out again. Doing
            // this before the text changes would size the bars for the old captions.
            this.ribbonBarFind.RecalcLayout();
            this.ribbonBarFind.Parent.PerformLayout();
            this.ribbonBarNav.RecalcLayout();
            this.ribbonBarNav.Parent.PerformLayout();
            this.ribbonBarPageFit.RecalcLayout();
            this.ribbonBarPageFit.Parent.PerformLayout();
            this.ribbonBarZoom.RecalcLayout();
            this.ribbonBarZoom.Parent.PerformLayout();
            // The View panel is laid out last, after every bar inside it has settled its size.
            this.ribbonPnlView.PerformLayout();
        }
    }
}
