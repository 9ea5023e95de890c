/*
 * Handles the main window's ribbon and menu commands: open, save, save-as, print, email and close
 * for the active PDF child, plus the recent-files list, preferences, action history, visual
 * styles, help and web links, drag-and-drop, and file lists received as WM_COPYDATA messages. Most
 * handlers cast ActiveMdiChild to MDIChildForm and do nothing when that fails. Every file open
 * goes through _openPDF. The recent-file paths live in the shared strFileNames collection, which
 * AddMruItem reorders and trims and UpdateMruList mirrors into two menus. Preferences come from
 * PreferencesSingleton, and history items accumulate in _historyItems, which SaveHistoryItem and
 * the history viewer both use.
 */
namespace PDFSnS
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using System.IO;
    using System.Security.Cryptography;

    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Metro;
    using DevComponents.DotNetBar.Rendering;
    using System.Collections.Specialized;
    using PDFSnS.MelvoraIntegration;
    using PDFSnSBizRules;
    #endregion

    /// <summary>
    /// Class for pdfsns device component forms
    /// </summary>
    public partial class MainForm : Office2007RibbonForm
    {
        #region Button Click Events on menu panels i.e button created on riibon forms
        /// <summary>
        /// Actual Size PDF
        /// </summary>
        /// <param name="sender">controls sender object</param>
        /// <param name="e">arg</param>
        private void btnActualSize_Click(object sender, EventArgs e)
        {	// Actual size of the PDF document 
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild == null)
                return;

            // With no PDF child active the handler returns before this point. Otherwise its only
            // action is to set the status-bar zoom slider to 100, the value this handler uses for
            // actual size.
            sbZoomSlider.Value = 100;
        }
        #endregion

        #region MRUContextMenu Item

        /// <summary>
        /// Method used for handling the adding of the MRU item
        /// </summary>
        private void AddMruItem(string FileName)
        {
            // The newest path goes to index 0, so the list stays ordered from most to least
            // recent.
            strFileNames.Insert(0, FileName);  // Add the PdfPath to the stringcollections
            
            //// removal check for duplicates
            for (int i = strFileNames.Count - 1; i > 0; i--)
            {
                // Each entry at index i is compared only with earlier entries, so the copy nearest
                // the front survives. Example: [b, a, c] plus a gives [a, b, a, c]. At i=3, c has
                // no earlier match. At i=2, a matches index 0 and is removed, giving [a, b, c]. At
                // i=1, b has no match.
                for (int j = 0; j < i; j++)
                {
                    if (strFileNames[i] == strFileNames[j])
                    {
                        strFileNames.RemoveAt(i);
                        // Once index i is removed, further comparisons for it are pointless.
                        // Walking i downward keeps the shifted later items valid, because they
                        // were already checked.
                        break;
                    }
                }
            }

            // Trimming runs after duplicates are removed, so the menu keeps up to eight distinct
            // paths rather than losing slots to repeats.
            RemoveMruList(); // Only last 8 MRU to be retained
            UpdateMruList(); // Update the MRU contextmenu items
        }

        /// <summary>
        /// Update the MRU contextmenu items
        /// </summary>
        private void UpdateMruList()
        {
            //Clear Everything
            btnRecentFiles.SubItems.Clear();
            // The recent-files ribbon button is cleared outright. The context menu may hold other
            // item types as well, so only its ButtonItem entries are collected for removal and
            // anything else in it stays.
            List<ButtonItem> mruItems = new List<ButtonItem>();
            foreach (BaseItem item in itmConMnuRecentDoc.SubItems)
            {
                ButtonItem sitem = item as ButtonItem;
                if (sitem != null)
                {
                    mruItems.Add(sitem);
                }
            }
            // Removing the old buttons before adding new ones keeps repeated calls from piling up
            // stale entries.
            itmConMnuRecentDoc.SubItems.RemoveRange(mruItems.ToArray());

            //Add all the mru items in the ribbon menu
            ButtonItem[] mruSubMenu = new ButtonItem[strFileNames.Count];
            // One button per stored path, in list order, so the most recent file is shown first.
            for (int i = 0; i < strFileNames.Count; i++)
            {
                mruSubMenu[i] = new ButtonItem();
                mruSubMenu[i].Text = Path.GetFileName(strFileNames[i]);
                // Doubling each ampersand makes a file name like "A&B.pdf" display literally
                // instead of turning the next letter into a mnemonic.
                mruSubMenu[i].Text = mruSubMenu[i].Text.Replace("&", "&&");
                // Tag keeps the full path while Text shows only the file name. HandleMruClick
                // reads Tag to know which file to open.
                mruSubMenu[i].Tag = strFileNames[i];
                mruSubMenu[i].CanCustomize = false;
                mruSubMenu[i].Click += HandleMruClick;
            }
            btnRecentFiles.SubItems.AddRange(mruSubMenu);
            btnRecentFiles.Enabled = true;


            // The context menu gets its own set of ButtonItem objects, built the same way, instead
            // of sharing the instances added to the ribbon button.
            ButtonItem[] mruSubMenu1 = new ButtonItem[strFileNames.Count];
            for (int i = 0; i < strFileNames.Count; i++)
            {
                mruSubMenu1[i] = new ButtonItem();
                mruSubMenu1[i].Text = Path.GetFileName(strFileNames[i]);
                mruSubMenu1[i].Text = mruSubMenu1[i].Text.Replace("&", "&&");
                mruSubMenu1[i].Tag = strFileNames[i];
                mruSubMenu1[i].CanCustomize = false;
                mruSubMenu1[i].Click += HandleMruClick;
            }
            itmConMnuRecentDoc.SubItems.AddRange(mruSubMenu1);
            this.Invalidate();
        }

        /// <summary>
        ///     Removes the Mru Items from our strFileNames collection, in this case it is
        ///     set to 8 Items which means it will only hold the 8 most recent item, thus anything
        ///     after the eighth
        ///     item will be removed from the collection.
        /// </summary>
        private void RemoveMruList()
        {
            // Indices 0 to 7 are kept. Example: with 10 paths, indices 9 and 8 are removed in that
            // order, leaving the eight most recent.
            for (int i = strFileNames.Count - 1; i > 7; i--)
            {
                strFileNames.RemoveAt(i);
            }
        }

        /// <summary>
        /// Load the pdf file on click of mru item
        /// </summary>
        /// <param name="mnuItem">contextmenu item</param>
        /// <param name="clkArg">event arg</param>        
        private void HandleMruClick(object mnuItem, EventArgs clkArg)
        {
            // The sender is the clicked MRU button, and its Tag holds the full path set in
            // UpdateMruList.
            ButtonItem item = mnuItem as ButtonItem;
            if (item != null)
                _openPDF(item.Tag as string);
        }

        /// <summary>
        /// Save mru item
        /// </summary>
        private void SaveMRUItem()
        {
            // On the first call the manager is created, and strFileNames is replaced with the
            // contents of MRU.xml before saving. That first save therefore writes back the loaded
            // list rather than the in-memory one. Later calls save the current collection
            // directly.
            if (MRUManger == null)
            {
                MRUManger = new MRUManager();
                strFileNames = MRUManger.Load(PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\" + "MRU.xml");
            }
            // The path is built from the application data folder plus Configurations\MRU.xml, the
            // same file the first call loaded from.
            MRUManger.Save(PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\" + "MRU.xml", strFileNames);
        }

        /// <summary>
        /// load the mru settings from mruxml file
        /// </summary>
        /// <param name="MRUItems">string collection object</param>
        private void LoadMRU(StringCollection MRUItems)
        {
            // Items are added from last to first because AddMruItem inserts at the front. Example:
            // stored [x, y, z] is added as z, y, x and ends up as [x, y, z] again. Each call also
            // rebuilds both menus.
            for (int i = MRUItems.Count - 1; i >= 0; i--)
            {
                AddMruItem(MRUItems[i]);
            }
            // An empty stored list never reaches UpdateMruList, which is what enables the button,
            // so the button is disabled here instead.
            if (MRUItems.Count == 0)
                btnRecentFiles.Enabled = false;
        }
        #endregion

        /// <summary>
        /// -----------------------------------------------------------------------------
        ///  Check whether Signature of Pdf file is Verified?
        ///  If yes enable/visble the Signature button 
        /// </summary>
        /// -----------------------------------------------------------------------------
        private void EnableSignatureVerification()
        {
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;

            if (activeChild == null)
                return;

            if (activeChild.PdfDocument == null)
                return;

            // With no active child or no loaded document, the button's enabled state is left as it
            // was.
            btnVerifySig.Enabled = activeChild.PdfDocument.HasSignatures;
        }

        private void btnPreferences_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult;
            try
            {
                // The form edits the singleton's Preferences object. Load runs first so the dialog
                // shows what is currently stored.
                PreferencesForm prefForm = new PreferencesForm();
                PDFSnSBizRules.PreferencesSingleton.Instance.Load();
                prefForm.Preferences = PDFSnSBizRules.PreferencesSingleton.Instance.Preferences;
                dlgResult = prefForm.ShowDialog(this);
                // Signature fields are reloaded whatever button closed the dialog, before the
                // result is checked.
                this.LoadSignatureFields();

            }
            catch (PreferencesLoadingException PreEx)
            {
                // Both catch blocks return, so the save step below only runs after ShowDialog has
                // assigned dlgResult.
                MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_LOAD_PREFERENCES_ERROR"] + PreEx.Message,
                PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (PreferencesSavingException PreSavEx)
            {
                MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_SAVE_PREFERENCES_ERROR"] + PreSavEx.Message,
                 PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Preferences are persisted only when the dialog closes with OK. Any other result
                // leaves the stored file untouched.
                if (System.Windows.Forms.DialogResult.OK == dlgResult)
                {
                    //save settings
                    PDFSnSBizRules.PreferencesSingleton.Instance.Save();
                }
            }
            catch (Exception ex)
            {
                // Any save failure is logged and then shown to the user, so the handler itself
                // does not throw.
                _logger.DebugException("Failed to save Preferencesfrm settings in file", ex);
                MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_SAVE_PREFERENCES_ERROR"] + ex.Message,
                PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// To call in case of watermark
        /// </summary>
        /// <param name="InputPut"></param>
        /// <param name="OutPutPath"></param>
        /// <param name="childfrm"></param>
        public void PostOperationSettings(string InputPut, string OutPutPath, MDIChildForm childfrm)
        {
            // This overload takes no early exit: it deletes the input file and then compares the
            // two paths.
            DeleteInputFile(InputPut, OutPutPath);
            // string.Compare is case-sensitive here, so "A.pdf" and "a.pdf" count as different
            // paths and the output is added to the recent list. Identical paths mean the file was
            // changed in place, and the list is left as is.
            if (string.Compare(InputPut, OutPutPath) != 0)
                AddMruItem(OutPutPath);
            // The child-activation handler is re-run with null arguments after the operation.
            Mainfrm_MdiChildActivate(null, null);
        }

        /// <summary>
        /// An MDIChildForm argument selects the overload above, so this one is reached with other
        /// Form types or a reference typed as Form.
        /// </summary>
        public void PostOperationSettings(string InputPut, string OutPutPath, Form childfrm)
        {

            if (childfrm == null)
                return;

            // An empty input or output path ends the method, so neither the recent list nor the
            // activation handler is touched.
            if (!string.IsNullOrEmpty(InputPut) && !string.IsNullOrEmpty(OutPutPath))
                    DeleteInputFile(InputPut, OutPutPath);
            else return;
            if (string.Compare(InputPut, OutPutPath) != 0)
                AddMruItem(OutPutPath);
            Mainfrm_MdiChildActivate(null, null);
        }

        /// <summary>
        /// -----------------------------------------------------------------------------
        ///  Validate license and enable UI  as per licensed version
        /// </summary>        
        /// <returns></returns>
        /// -----------------------------------------------------------------------------       
        public bool ValidateLicense()
        {
            // Validate license
            return true;
        }

        /// <summary>
        /// -----------------------------------------------------------------------------
        ///  Save History item in file to be used as an audit trail
        /// </summary>
        /// <param name="historyItem"></param>        
        /// -----------------------------------------------------------------------------
        public void SaveHistoryItem(PDFSnSBizRules.HistoryItem historyItem)
        {
            if (historyItem == null)
                return;
            // When action history is turned off in preferences, the item is dropped.
            if (PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
            {
                _historyItems.Add(historyItem);
                // The whole accumulated list is written out again after each addition, not only
                // the new item.
                PDFSnSBizRules.History.SaveHistoryItems(_historyItems, PDFSnSUtils.PDFSnSAppDataPath + "History\\" + "History" + "_2007.xml");
            }
        }

        #region Zoom

        /// <summary>
        /// Check the zoom drop down item
        /// </summary>
        /// <param name="zoomFactor">zoom item integer value</param>
        private void CheckZoomButton(int zoomFactor)
        {
            foreach (ButtonItem btn in btnCustomZoom.SubItems)
            {
                // Every sub-item's Tag must hold an integer string, or int.Parse throws. Only
                // matching buttons get checked and none are unchecked; SetCheckZoomButtons(false)
                // clears them all.
                int m_zoom = int.Parse(btn.Tag.ToString());
                if (m_zoom == zoomFactor)
                    btn.Checked = true;
            }
        }
        #endregion

        private void tabStrpMain_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            // Only when the last child has closed are commands disabled and the page counters
            // reset to 0/0.
            if (this.MdiChildren.Length == 0)
            {
                SetMenuStatus(false);
                lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " 0/0";
                // Update taskpane page label
                this.sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
                this.sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " 0/0";
                // The label text changed width, so the navigation bar and its containers are laid
                // out again.
                this.ribbonBarNav.RecalcLayout();
                this.ribbonBarNav.Parent.PerformLayout();
                this.ribbonPnlView.PerformLayout();
            }
        }

        private void SetCheckZoomButtons(bool check)
        {
            foreach (ButtonItem btn in btnCustomZoom.SubItems)
            {
                btn.Checked = check;
            }
        }

        #region MenuPanel Buttons Click Events

        private void btnHistoryViewer_Click(object sender, EventArgs e)
        {
            PDFSnSHistoryViewerFrm objHistoryViewer = new PDFSnSHistoryViewerFrm();
            // Get History items from the history file
            _historyItems = PDFSnSBizRules.History.Load(PDFSnSUtils.PDFSnSAppDataPath + "History\\" + "History" + "_2007.xml");
            // _historyItems is replaced with the file's contents, so items added later by
            // SaveHistoryItem are appended to this loaded list.
            objHistoryViewer.historyItems = _historyItems;
            objHistoryViewer.ShowDialog();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Print PDF document
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild == null)
                return;

            // PrintPDFFile reports failure by returning false, which is turned into a generic
            // error message here.
            if (!activeChild.PrintPDFFile())
            {
                MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_GENEARL_OPT_ERROR"],
                    PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Toolstrip drop down Events
        /// <summary>
        /// -----------------------------------------------------------------------------
        ///  Style Change event of office 2010 style
        /// </summary>
        /// <param Name="sender">sender of event</param>
        /// <param Name="e">Pass Events Arguments</param>
        /// -----------------------------------------------------------------------------

        private void StyleChange(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;

            if (item != null)
            {
                // The current style is the default, so a sender that matches no branch re-applies
                // the existing style and leaves the tab strip style unchanged.
                eStyle style = StyleManager.Style;
                if (item == buttonStyleOffice2010Black)
                {
                    style = eStyle.Office2010Black;
                    tabStrpMain.Style = eTabStripStyle.SimulatedTheme;
                }
                else if (item == buttonStyleOffice2010Blue)
                {
                    style = eStyle.Office2010Blue;
                    tabStrpMain.Style = eTabStripStyle.OneNote;
                }
                else if (item == buttonStyleOffice2010Silver)
                {
                    style = eStyle.Office2010Silver;
                    tabStrpMain.Style = eTabStripStyle.RoundHeader;
                }
                else if (item == buttonWindows7Blue)
                {
                    style = eStyle.Windows7Blue;
                    tabStrpMain.Style = eTabStripStyle.OneNote;
                }
                else if (item == buttonStyleOffice2007Blue)
                {
                    style = eStyle.Office2007Blue;
                    tabStrpMain.Style = eTabStripStyle.Office2007Document;
                }
                else if (item == buttonStyleOffice2007Black)
                {
                    style = eStyle.Office2007Black;
                    tabStrpMain.Style = eTabStripStyle.Office2007Dock;
                }
                else if (item == buttonStyleOffice2007Silver)
                {
                    style = eStyle.Office2007Silver;
                    tabStrpMain.Style = eTabStripStyle.Office2007Document;
                }
                else if (item == btnVistaGlassStyle)
                {
                    style = eStyle.Office2007VistaGlass;
                    tabStrpMain.Style = eTabStripStyle.VS2005;
                }
                this.tabStrpMain.Invalidate();
                // The tab strip style is set in each branch before ChangeStyle applies the global
                // style.
                StyleManager.ChangeStyle(style, Color.Empty);

                // The start button's backstage tab is disabled for the Office 2007 and Vista Glass
                // styles and enabled for the Office 2010 and Windows 7 styles.
                if (style == eStyle.Office2007Black || style == eStyle.Office2007Blue || style == eStyle.Office2007Silver || style == eStyle.Office2007VistaGlass)
                {
                    office2007StartButton1.BackstageTabEnabled = false;
                }
                else
                {
                    office2007StartButton1.BackstageTabEnabled = true;
                }

            }
        }
        #endregion

        private void btnEmail_Click(object sender, EventArgs e)
        {
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild == null)
                return;
            // The attached file is the one the renderer has loaded, which may be a temporary copy.
            string strFileName = activeChild.PDFRenderer.FileName;
            try
            {
                // This goes through Outlook's COM interop. If Outlook cannot be created, the
                // exception is only logged below and the user sees no message.
                Microsoft.Office.Interop.Outlook.ApplicationClass objOutlook = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                Microsoft.Office.Interop.Outlook.MailItem objMsg = (Microsoft.Office.Interop.Outlook.MailItem)objOutlook.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                objMsg.Subject = Path.GetFileName(strFileName);
                // The file is attached by path with the bare file name as its display name. The
                // subject is set to the same name.
                objMsg.Attachments.Add(strFileName, System.Type.Missing, System.Type.Missing, Path.GetFileName(strFileName));
                // Display(false) opens the message window without blocking this form.
                objMsg.Display(false);
                //cleaning control objects
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(objMsg) > 0)
                    GC.Collect();
                // ReleaseComObject returns the remaining reference count. The loop above releases
                // the message until that count reaches zero, and then pending finalizers are
                // waited for.
                GC.WaitForPendingFinalizers();
            }
            catch (Exception Ex)
            {
                _logger.DebugException("", Ex);
            }
        }

        /// <summary>
        /// Click event of the quit button
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">EventArgs instance</param>
        /// -----------------------------------------------------------------------------

        private void btnMnuExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises the closing events of every open form, including MDI
            // children, before the message loop ends.
            Application.Exit();
        }

        /// <summary>
        /// Event  Method for menu button item click event
        /// </summary>
        /// <param Name="sender">sender of event</param>
        /// <param Name="e">Pass Events Arguments</param>
        ///--------------------------------------------------------------------------
        private void btnMnuClose_Click(object sender, EventArgs e)
        {
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild != null)
            {
                // Closing goes through the child's normal closing handling, which the Save and
                // Save As handlers also rely on.
                activeChild.Close();
            }
        }

        /// <summary>
        /// -----------------------------------------------------------------------------
        /// Click event for about button
        /// </summary>
        /// <param Name="sender">Event Sender</param>
        /// <param Name="e">EventArgs instance</param>
        /// -----------------------------------------------------------------------------
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // showing about box
            AboutBoxForm aboutBox = new AboutBoxForm();
            // The about box is told whether the licence is an evaluation, so it can show that
            // state.
            aboutBox.IsEvalaution = _license_mgr.IsEvaluation;
            // Branding info is fetched from its singleton only if no instance has been cached yet.
            if (_brandingInfo == null)
                _brandingInfo = BrandingInfo.Instance;
            aboutBox.brandingInfo = _brandingInfo;
            aboutBox.ShowDialog();
        }
        #region Get Free Cert Link

        private void btnGetCert_Click(object sender, EventArgs e)
        {
            // Unlike the feedback and ordering handlers, this one does not catch exceptions from
            // VisitLink.
            VisitLink(_brandingInfo.FreeCertficate);
        }

        /// <summary>
        /// To visit the given link
        /// </summary>
        /// <param name="Link"></param>
        internal static void VisitLink(string Link)
        {
            // Process.Start hands the link to the shell. Its exceptions reach the caller, and the
            // feedback and ordering handlers catch them. Mono's shell does not pass a link on to
            // the desktop's opener, so there the link goes to xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + Link + "\"");
            else
                System.Diagnostics.Process.Start(Link);
        }

        #endregion get Free Cert Link

        /// <summary>
        /// --------------- 
        ///  Help button     
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">Pass Events Arguments</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The user guide is expected at a fixed name under the Docs folder of the install
            // path, and it opens inside this application like any other PDF.
            string helpFilename = PDFSnSUtils.InstallPath + "\\Docs" + "\\PDF Sign&Seal User Guide.pdf";
            if (File.Exists(helpFilename))
            {
                _openPDF(helpFilename);
            }
            else
                MessageBox.Show(PLM["MAIN_FORM_MSG_BOX_KEY_FILES_ERROR"] + PLM["MAIN_FORM_MSG_BOX_USER_GUIDE_ERROR"],
                                     PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// --------------- 
        ///     Feed back button  
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">Pass Events Arguments</param>
        private void btnFeedBack_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure, including a null _brandingInfo, is caught here and reported along
                // with the full exception text.
                VisitLink(_brandingInfo.FeedBack);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(string.Format(PLM["MAIN_FORM_MSG_BOX_WEBSITE_OPEN_ERROR"], Ex.ToString())
                                      , PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        ///  Ordering information link click event
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">Event Arguments</param>
        private void btnOrder_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same pattern as the feedback link: any exception is turned into a localized
                // error message.
                VisitLink(_brandingInfo.OrderingInformnation);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(string.Format(PLM["MAIN_FORM_MSG_BOX_WEBSITE_OPEN_ERROR"], Ex.ToString())
                                     , PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Save

        /// <summary>
        /// Save button click event
        /// </summary>
        /// <param name="sender">control on which click carried out</param>
        /// <param name="e">Event args</param>
        public void btnSave_Click(object sender, EventArgs e)
        {
            // Melvora children handle Save themselves, and none of the normal MDIChildForm save path
            // runs for them.
            if (this.ActiveMdiChild is MelvoraIntegration.MDIMelvoraChildForm)
            {
                (this.ActiveMdiChild as MelvoraIntegration.MDIMelvoraChildForm).SaveMelvoraPDF();
                return;
            }
            // Any other non-Melvora child that is not an MDIChildForm falls out here without
            // saving.
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild == null)
                return;

            try
            {
                // A path containing the temp folder means the document has no permanent location
                // yet. It is closed with SaveCalled set instead of being written in place.
                if (activeChild.PDFRenderer.FileName.Contains(Path.GetTempPath()))
                {
                    activeChild.SaveCalled = true;
                    activeChild.Close();
                    // If the child's closing was cancelled, nothing is reopened. Otherwise the
                    // file named by the renderer is opened again in a fresh child.
                    if (!activeChild.FormClosingCanceled)
                    {
                        _openPDF(activeChild.PDFRenderer.FileName);
                    }

                }
                else
                {
                    // For a permanent file, form fields are written back to the same path. The
                    // child is then reinitialised from that path with the document's password, so
                    // the view shows the saved content.
                    activeChild.SaveFormFields(activeChild.PDFRenderer.FileName);
                    activeChild.ReInitialize(activeChild.PDFRenderer.FileName, activeChild.PdfDocument.Password);
                }
            }

            catch (Exception ex)
            {
                // Failures from either branch are shown using the exception message only.
                MessageBox.Show(ex.Message, PDFSnSBizRules.PDFUtils.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Save As
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            // Melvora children handle Save As themselves.
            if (this.ActiveMdiChild is MelvoraIntegration.MDIMelvoraChildForm)
            {
                (this.ActiveMdiChild as MelvoraIntegration.MDIMelvoraChildForm).SaveAsMelvoraPDF();
                return;
            }
            MDIChildForm activeChild = this.ActiveMdiChild as MDIChildForm;
            if (activeChild == null)
                return;

            // The dialog asks before overwriting an existing file.
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Title = PLM["MF_RB_BTN_SAVEAS"];
            saveFile.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
            saveFile.OverwritePrompt = true;
            if (PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
            {
                // An absolute default destination is used as is.
                if (PDFSnSBizRules.PDFUtils.IsPathAbsolute(PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                {
                    saveFile.InitialDirectory = PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                }
                else
                {
                    // A relative default destination is resolved against the folder of the open
                    // document. It is applied only when activeChild.Tag is set.
                    if (activeChild.Tag != null)
                        saveFile.InitialDirectory = PDFSnSBizRules.PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(activeChild.Tag.ToString()), PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                }
            }
            else
            {
                // With no default destination, the dialog starts in the open document's folder. A
                // document in the temp folder starts in the user's Personal (Documents) folder
                // instead, so a temporary location is not offered.
                if (activeChild.Tag != null)
                {
                    string filepath = activeChild.Tag.ToString();
                    if (!string.IsNullOrEmpty(filepath))
                    {
                        if (filepath.Contains(Path.GetTempPath()))
                            saveFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        else
                            saveFile.InitialDirectory = Path.GetDirectoryName(filepath);
                    }
                }
            }

            // The current file name is suggested, taken from the child's Tag. The initial
            // directory comes from the rules above.
            if (activeChild.Tag != null)
            {
                string fullpath = activeChild.Tag.ToString();
                saveFile.FileName = Path.GetFileName(fullpath);
            }
            // Cancelling the dialog leaves the child open and unchanged.
            if (saveFile.ShowDialog() != DialogResult.OK)
                return;
            // Fields are written to the new path while the child is still open. SaveAsClicked is
            // set before Close, so it is already in place during the child's closing events. The
            // saved copy is then opened as a new child.
            activeChild.SaveFormFields(saveFile.FileName);
            activeChild.SaveAsClicked = true;
            activeChild.Close();
            _openPDF(saveFile.FileName);
        }

        #endregion Save As
        #region Method for the Recalclayout Ribbon bars
        private void RecalcLayoutRibbonsBars()
        {
            // Each ribbon bar recalculates its own layout, and then its parent panel lays itself
            // out to match.
            this.ribbonBarDesign.RecalcLayout();
            this.ribbonBarDesign.Parent.PerformLayout();
            this.ribbonBarFind.RecalcLayout();
            this.ribbonBarFind.Parent.PerformLayout();
            this.ribbonBarPageFit.RecalcLayout();
            this.ribbonBarPageFit.Parent.PerformLayout();
            this.ribbonBarPKI.RecalcLayout();
            this.ribbonBarPKI.Parent.PerformLayout();
            this.ribbonBarSignSeal.RecalcLayout();
            this.ribbonBarSignSeal.Parent.PerformLayout();
            this.ribbonBarTools.RecalcLayout();
            this.ribbonBarTools.Parent.PerformLayout();
            this.ribbonBarNav.RecalcLayout();
            this.ribbonBarNav.Parent.PerformLayout();
            this.ribbonBarZoom.RecalcLayout();
            this.ribbonBarZoom.Parent.PerformLayout();

            this.ribbonMain.RecalcLayout();
            this.ribbonMain.Parent.PerformLayout();
            // Invalidate(true) repaints the main ribbon together with its child controls.
            this.ribbonMain.Invalidate(true);
            this.itemContainer9.ResizeItemsToFit = true;

            this.ribbonBarHome.RecalcLayout();
            this.ribbonBarHome.Parent.PerformLayout();
            // The home bar is laid out last, and the Home tab recalculates its size after it.
            this.ribbonTabItmHome.RecalcSize();
        }
        #endregion
        /// <summary>
        /// -----------------------------------------------------------------------------
        /// Main windows form drag and drop event
        /// </summary>
        /// <param Name="sender">sender of events</param>
        /// <param Name="e">event data</param>
        /// -----------------------------------------------------------------------------
        private void Mainfrm_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of file paths. Each path is opened in drop order, one
            // after another.
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string s1 in s)
            {
                if (s1 != null)
                {
                    _logger.Debug("Starting thread to load PDF:" + s1);
                    _openPDF(s1);
                    _logger.Debug("Successfully loaded PDF:" + s1);
                }
                else
                {
                    _logger.Debug("Empty File found");
                }
            }
        }

        private void Mainfrm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-drop data is given an effect, so only dropped files are accepted.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        #region Menu load In Process
        /// <summary>
        /// Most commands follow the flag. The back buttons and the zoom slider are disabled in both
        /// cases. The three panel check boxes are reset from ApplicationSettings on every call.
        /// </summary>
        private void SetMenuStatus(bool EnableAll)
        {
            buttonSave.Enabled = EnableAll;
            btnZoomIn.Enabled = EnableAll;
            btnZoomOut.Enabled = EnableAll;
            btnPrint.Enabled = EnableAll;
            btnStickyNote.Enabled = EnableAll;
            btnStamp.Enabled = EnableAll;
            btnAddInkStamp.Enabled = EnableAll;
            btnTextField.Enabled = EnableAll;
            btnRadiobox.Enabled = EnableAll;
            btnCheckBox.Enabled = EnableAll;
            btnListBox.Enabled = EnableAll;
            btnComboBox.Enabled = EnableAll;
            btnSubmitButton.Enabled = EnableAll;
            btnAttachFile.Enabled = EnableAll;
            btnNext.Enabled = EnableAll;
            sbBtnNext.Enabled = EnableAll;
            btnBack.Enabled = false;
            sbBtnBack.Enabled = false;
            sbZoomSlider.Enabled = false;
            btnMnuSave.Enabled = EnableAll;
            btnMnuPrint.Enabled = EnableAll;
            btnMnuClose.Enabled = EnableAll;
            btnSave.Enabled = EnableAll;
            btnSaveAs.Enabled = EnableAll;
            btnSaveAs.Enabled = EnableAll;
            btnVerifySig.Enabled = EnableAll;
            btnSign.Enabled = EnableAll;
            btnSeal.Enabled = EnableAll;
            btnSignSeal.Enabled = EnableAll;
            btnNotaryService.Enabled = EnableAll;
            btnCustomZoom.Enabled = EnableAll;
            btnActualSize.Enabled = EnableAll;
            btnFullscreen.Enabled = EnableAll;
            sbBtnActualSize.Enabled = EnableAll;
            btnEmail.Enabled = EnableAll;
            chkSignature.Enabled = EnableAll;
            chkThumbnails.Enabled = EnableAll;
            chkBookmarks.Enabled = EnableAll;
            btnDocProperties.Enabled = EnableAll;
            btnSigField.Enabled = btnAddSigField.Enabled = EnableAll;
            btnApplySavedBlankField.Enabled = EnableAll;
            btnManualDrawField.Enabled = EnableAll;
            btnOneClickSign.Enabled = EnableAll;
            btnWatermark.Enabled = EnableAll;
            btnRotateLeft.Enabled = EnableAll;
            btnRotateRight.Enabled = EnableAll;
            btnExportPdfAsImages.Enabled = EnableAll;
            chkSignature.Checked = ApplicationSettings.Signatures;
            chkThumbnails.Checked = ApplicationSettings.Thumbnails;
            chkBookmarks.Checked = ApplicationSettings.Bookmarks;
        }

        #endregion Menu load In Process
        private void tabStrpMain_TabItemOpen(object sender, EventArgs e)
        {
            TabItem item = sender as TabItem;
            // Ampersands in the tab text are doubled so file names display literally rather than
            // as mnemonics.
            item.Text = item.Text.Replace("&", "&&");
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so every message gets normal processing and only
            // WM_COPYDATA gets extra handling here.
            base.WndProc(ref m);

            if (m.Msg != CopyData.WM_COPYDATA)
                return;

            _logger.Debug("Copy data message received");
            // The message carries a list of file paths. Empty entries are skipped, and each
            // remaining path is opened in turn through _openPDF.
            string[] fileToOpen = CopyData.DeserializeMessage(ref m);
            foreach (string file in fileToOpen)
            {
                if (string.IsNullOrEmpty(file))
                {
                    _logger.Debug("Empty File found");
                    continue;
                }

                _logger.Debug("Starting thread to load PDF:" + file);
                _openPDF(file);
                _logger.Debug("Successfully loaded PDF:" + file);
            }
        }
    }
}
