/*
 * Event handlers for the main PDF window: ribbon buttons, popup menus, keys and window events,
 * plus the preferences upgrade chain, fullscreen switching and two background-worker bodies. Most
 * document commands first cast ActiveMdiChild to MDIChildForm or MDIMelvoraChildForm and return
 * quietly when it is neither, then forward to a method on that child. The stamp,
 * signature-appearance and one-click-sign menus are rebuilt from PreferencesSingleton.Instance
 * every time their popup opens, so edits saved through the dialogs here show up on the next open.
 * Shared state is the preferences singleton, _appSettings, bFullscreenMode and the saved tab-strip
 * size and position.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using Size = System.Drawing.Size;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using PDFSnS.XML;
using PDFSnSLib;
using PDFSnSLib.XML;
using PDFSnSBizRules;
using PDFSnSBizRules.Upgrade;
using PDFSnS.MelvoraIntegration;

namespace PDFSnS
{
	public partial class MainForm : Office2007RibbonForm
	{ 

        #region Event Handlers

        /// <summary>
        /// Both branches do the same work on different child types. The slider value is a
        /// percentage and Zoom receives its offset from 100, so a value of 150 gives Zoom(50), 100
        /// gives Zoom(0) and 40 gives Zoom(-60). Zoom in stays enabled while zoomFactor is below
        /// 1500, and zoom out is disabled only when zoomFactor is exactly -90.
        /// </summary>
        private void sbZoomSlider_ValueChanged(object sender, EventArgs e)
        {
            // Melvora children are handled first; every other child must be an MDIChildForm or the
            // change is ignored.
            if (ActiveMdiChild is MDIMelvoraChildForm)
            {
                MDIMelvoraChildForm form = ActiveMdiChild as MDIMelvoraChildForm;
                if (form == null) return;

                SetCheckZoomButtons(false);
                sbZoomSlider.Text = sbZoomSlider.Value + " %";
                btnCustomZoom.Text = sbZoomSlider.Value + "%";
                CheckZoomButton(sbZoomSlider.Value);

                // Zoom acts on the active child and is called before zoomFactor is read, so the
                // button states below reflect the new zoom.
                Zoom(sbZoomSlider.Value - 100);
                btnZoomIn.Enabled = form.zoomFactor < 1500 ? true : false;
                btnZoomOut.Enabled = form.zoomFactor == -90 ? false : true;

                RecalcLayoutRibbonsBars();
                // Gives keyboard focus back to the main form, so the shortcut keys handled in
                // MainForm_KeyDown keep working after a slider drag.
                Focus();
            }
            else
            {
                MDIChildForm form = ActiveMdiChild as MDIChildForm;
                if (form == null) return;

            
                SetCheckZoomButtons(false);
                sbZoomSlider.Text = sbZoomSlider.Value + " %";
                btnCustomZoom.Text = sbZoomSlider.Value + "%";
                CheckZoomButton(sbZoomSlider.Value);

                Zoom(sbZoomSlider.Value - 100);
                btnZoomIn.Enabled = form.zoomFactor < 1500 ? true : false;
                btnZoomOut.Enabled = form.zoomFactor == -90 ? false : true;

                RecalcLayoutRibbonsBars();
                Focus();
            }
        }

        /// <summary>
        /// Saves the quick access toolbar and window placement on a normal close. Windows shutdown
        /// and Task Manager closes return at once and write nothing.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown) return;
            if (e.CloseReason == CloseReason.TaskManagerClosing) return;

            ApplicationSettings.QuickAccessToolbar.Items.Clear();
            // The saved toolbar list is rebuilt from the ribbon's current quick toolbar items and
            // keeps only each item's Name, in the ribbon's order.
            foreach (DevComponents.DotNetBar.BaseItem item in ribbonMain.QuickToolbarItems)
            {
                _appSettings.QuickAccessToolbar.Items.Add(new Item(item.Name));
            }

            _appSettings.DisplayLocation = Location;
            // A maximized window stores a size of 0 x 0 instead of its real size, while the
            // location is saved in both cases.
            _appSettings.DisplaySize = (WindowState == FormWindowState.Maximized) ? new Size(0, 0) : this.Size;
            ObjectXMLSerializer<AppSettings>.Save(_appSettings, PDFSnSUtils.PDFSnSAppDataPath + @"Configurations\AppSettings.xml");
        }

        /// <summary>
        /// The stored Bookmarks flag is flipped rather than read from the event args, so it must
        /// stay in step with the check box. With no plain PDF child open, the method returns before
        /// the flag changes.
        /// </summary>
        private void chkBookmarks_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {

            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            ApplicationSettings.Bookmarks = !ApplicationSettings.Bookmarks;

            // With thumbnails only on, the thumbnails pane is shown. With bookmarks only, or with
            // both on, bookmarks are shown. With neither, the side bar is undocked.
            if (ApplicationSettings.Thumbnails || ApplicationSettings.Bookmarks)
            {
                form.DockThumbnailsBar(true);
                if (ApplicationSettings.Thumbnails && !ApplicationSettings.Bookmarks)
                    form.ActivateThumbs();
                else if (!ApplicationSettings.Thumbnails && ApplicationSettings.Bookmarks)
                    form.ActivateBookMarks();
                else if (ApplicationSettings.Thumbnails && ApplicationSettings.Bookmarks)
                    form.ActivateBookMarks();
            }
            else
                form.DockThumbnailsBar(false);
        }

        private void btnNotaryService_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;
            form.DoOnlinePdfVerification();
        }

        private void btnDocProperties_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            DocumentPropertiesForm dialog = new DocumentPropertiesForm(form.PdfDocument);
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Ctrl+D passes null sender and args, which the properties handler never reads. Esc and F5
        /// go through ToggleFullscreen, which does nothing when the window is already in the
        /// requested mode.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Show properties  
            if (e.Control && e.KeyCode == Keys.D)
                btnDocProperties_Click(null, null);

            // Esc to exit fullscreen
            else if (e.KeyCode == Keys.Escape)
                ToggleFullscreen(false);
           
            // F5 to go fullscreen
            else if (e.KeyCode == Keys.F5)
                ToggleFullscreen(true);
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // All five tab logos share one point, 10 px in from the right edge of the display
            // area, at the home logo's height. For example, a display rectangle with Right 1000
            // and a logo 80 px wide puts every logo at x = 910.
            Point _location = new Point(DisplayRectangle.Right - pbHomeLogo.Width - 10, pbHomeLogo.Location.Y);
            pbHelpLogo.Location = pbHomeLogo.Location = pbViewLogo.Location = pbFormsLogo.Location = pbCollaborationLogo.Location = _location;
        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            VisitLink(BrandingInfo.Instance.WebSiteLink);
        }

        private void btnStickyNote_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            form.StickyNoteClicked();
        }

        /// <summary>
        /// Compares the two aspect ratios by cross-multiplying, so there is no fractional division,
        /// and returns the largest size with the image's ratio that fits inside pbSize. For
        /// example, a 200 x 100 image in an 87 x 41 box gives 41*200 = 8200, which is not more than
        /// 87*100 = 8700, so the else branch returns (41*200)/100 = 82 by 41. Integer division
        /// truncates.
        /// </summary>
        static Size ScaleToFit(Size imageSize, Size pbSize)
        {
            // check if resizing will increase or decrease size ratio
            if (pbSize.Height * imageSize.Width > pbSize.Width * imageSize.Height)
            {
                // if image is too tall, reduce height
                return new Size(pbSize.Width, (pbSize.Width * imageSize.Height) / imageSize.Width);
            }
            else
            {
                // if image is too wide, reduce width
                return new Size((pbSize.Height * imageSize.Width) / imageSize.Height, pbSize.Height);
            }
        }

        /// <summary>
        /// Shared click handler for every stamp button. The button's Tag carries the Stamp to
        /// place. Standard buttons hold a Stamp with only Name set, and custom ones hold the Stamp
        /// object from preferences.
        /// </summary>
        private void bi_StampClick(Object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            ButtonItem bi = sender as ButtonItem;
            if (bi == null) return;

            Stamp stamp = bi.Tag as Stamp;
            if (stamp == null) return;

            form.StampClicked(stamp);
        }

        /// <summary>
        /// Builds one built-in stamp button with a fixed 87 x 41 size and the menu image from
        /// StandardStampFactory for that name, and adds it to the standard gallery group.
        /// </summary>
        private void LoadStamp(string name)
        {
            ButtonItem btnStamp = new ButtonItem();
            btnStamp.Size = btnStamp.FixedSize = new Size(87, 41);
            Image img = StandardStampFactory.GetMeunImage(name);
            btnStamp.Image = img;

            Stamp _stamp = new Stamp();
            _stamp.Name = name;
            btnStamp.Tag = _stamp;
            btnStamp.Click += new EventHandler(bi_StampClick);
            galleryContainer1.SetGalleryGroup(btnStamp, galleryGroupStandard);
            galleryContainer1.SubItems.Add(btnStamp);
        }

        /// <summary>
        /// Runs on every popup open. Both galleries are cleared first, so opening the menu again
        /// does not duplicate buttons.
        /// </summary>
        private void LoadStamps()
        {
            galleryContainer1.SubItems.Clear();
            galleryContainer2.SubItems.Clear();

            LoadStamp("Approved");
            LoadStamp("Completed");
            LoadStamp("Confidential");
            LoadStamp("Draft");
            LoadStamp("Final");
            LoadStamp("For Comments");
            LoadStamp("For Public Release");
            LoadStamp("Not For Public Release");
            LoadStamp("Preliminary Results");
            LoadStamp("Void");

            // When there are no custom stamps, or the list is null, the custom gallery and its
            // label are hidden and only the ten built-in stamps appear.
            List<Stamp> customStamps = PreferencesSingleton.Instance.Preferences.AnnotationSettings.StampSettings.Stamps;
            if (null == customStamps || customStamps.Count == 0)
            {
                galleryContainer2.Visible = lblItemCustomStamp.Visible = false;
                return;
            }

            galleryContainer2.Visible = lblItemCustomStamp.Visible = true;

            foreach (Stamp stamp in customStamps)
            {
                ButtonItem btnStamp = new ButtonItem(stamp.Name);
                btnStamp.Size = btnStamp.FixedSize = new Size(87, 41);

                // The image is read from the path stored with the stamp. A missing or unreadable
                // file makes Image.FromFile throw, which leaves the loop with later custom stamps
                // not added.
                Image img = Image.FromFile(stamp.ImageFile);
                // Uses ScaleToFit against the 87 x 41 button, so the thumbnail keeps the image's
                // aspect ratio inside the button.
                Size imageSize = ScaleToFit(img.Size, btnStamp.Size);

                // GetThumbnailImage is given no abort callback and zero callback data.
                btnStamp.Image = img.GetThumbnailImage(imageSize.Width, imageSize.Height, null, new IntPtr());
                btnStamp.Tag = stamp;
                btnStamp.Click += new EventHandler(bi_StampClick);
                galleryContainer2.SetGalleryGroup(btnStamp, galleryGroupCustom);
                galleryContainer2.SubItems.Add(btnStamp);
            }
        }

        private void btnStamp_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            LoadStamps();
        }

        private void btnAttachFile_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            form.FileAttachmentClicked();
        }

        /// <summary>
        /// Requires a valid licence. The preferences are reloaded from storage before the dialog
        /// opens, so it edits the saved state.
        /// </summary>
        private void btnManageAppearance_Click(object sender, EventArgs e)
        {

            if (!ValidateLicense())
                return;
            
            PreferencesSingleton.Instance.Load();
            PDFSnSSignatureAppearancefrm signatureAppearanceDialog = new PDFSnSSignatureAppearancefrm();
            signatureAppearanceDialog.signatureAppearances = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;

            // The default reason is passed only when DefaultAdditionalInfo exists. Otherwise the
            // dialog keeps its own default.
            if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo != null)
                signatureAppearanceDialog.DefaultReason = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo.Reason;

            DialogResult DR = signatureAppearanceDialog.ShowDialog(this);
            if (DialogResult.OK != DR)
                return;

            // Only OK replaces the stored appearance set with the dialog's and saves it. Cancel
            // leaves the reloaded preferences unsaved.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances = signatureAppearanceDialog.signatureAppearances;
            PreferencesSingleton.Instance.Save();
        }

        private void btnAddAppearance_Click(object sender, EventArgs e)
        {
            AppearanceEditorForm aef = new AppearanceEditorForm();
            aef.BackColor = BackColor;
            DialogResult DR = aef.ShowDialog(this);
            if (DialogResult.OK != DR)
                return;

            // The new appearance is XML-encoded and appended to the in-memory list before saving.
            // The preferences are not reloaded first.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances.Add(aef.SignatureAppearance.GetXMLEncoded());
            PreferencesSingleton.Instance.Save();
        }

        private void bi_Click(Object sender, EventArgs e)
        {
            ButtonItem bi = sender as ButtonItem;
            // The Tag is the XML SignatureAppearance object taken from the preferences list when
            // the popup was built, so editing it changes that list entry in place.
            SignatureAppearance sa =  bi.Tag as SignatureAppearance;

            // The editor works on a PreferedSigAppearance wrapper, and OK copies the edits back
            // into the same XML object by ref before the save.
            PreferedSigAppearance.SignatureAppearance appr = new PDFSnS.PreferedSigAppearance.SignatureAppearance(sa);
            AppearanceEditorForm aef = new AppearanceEditorForm(appr);
            aef.BackColor = BackColor;
            if (DialogResult.OK != aef.ShowDialog(this))
                return;

            appr.GetXMLEncoded(ref sa);
            PreferencesSingleton.Instance.Save();
        }

        private void btnSignatureAppearance_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Rebuilt on each open. Every insert goes at index 0, so appearances appear in reverse
            // list order with the fixed items above them. For appearances A then B, the menu reads
            // btnAddAppearance, btnma, labelItem7, B, A.
            btnSignatureAppearance.SubItems.Clear();
            SignatureAppearances appearanceSet = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;
            foreach(SignatureAppearance item in appearanceSet.Appearances)
            {
                ButtonItem bi1 = new ButtonItem(item.Name);
                bi1.Text = item.Name;
                bi1.Tag = item;
                bi1.Click += new EventHandler(bi_Click);
                btnSignatureAppearance.SubItems.Insert(0,bi1);
            }
            btnSignatureAppearance.SubItems.Insert(0, labelItem7);
            btnSignatureAppearance.SubItems.Insert(0, btnma);
            btnSignatureAppearance.SubItems.Insert(0, btnAddAppearance);
        }

        private void btnClickOnce_Click(object sender, EventArgs e)
        {
            //Get pdf form details
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;
           
            ButtonItem bi = sender as ButtonItem;
            SignatureAppearance appr = bi.Tag as SignatureAppearance;
            // A sender with no SignatureAppearance in its Tag falls back to the appearance whose
            // name equals the preferences' Default. The name comparison is exact and
            // case-sensitive.
            if (appr == null)
            {
                //Loads appearance by default which name is set in preference
                //Get SignatureAppearances
                List<SignatureAppearance> appearances = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances;

                string defaultApp = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Default;

                //Get Signature Appearance by Name
                foreach (var item in appearances)
                {
                    if (item.Name == defaultApp)
                    {
                        appr = item;
                        break;
                    }

                }
                // When no appearance matches the default name, nothing is signed and no message is
                // shown.
                if (appr==null)
                    return;
            }
           
            String outPDFName, outPDFVersionedName;
            HistoryItem historyItem;
            // The evaluation state of the licence manager is passed in. Post-signing actions and
            // the history entry happen only when OneClickSign reports success, and in that order.
            if (form.OneClickSign(out outPDFName, out outPDFVersionedName, out historyItem, _license_mgr.IsEvaluation, appr))
            {
                PostOperationSettings(outPDFName, outPDFVersionedName, form);
                SaveHistoryItem(historyItem);
            }
        }

        private void btnOneClickSign_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Same reverse-order build as the signature appearance menu, with no fixed items. Each
            // entry signs at once with its appearance through btnClickOnce_Click.
            btnOneClickSign.SubItems.Clear();
            SignatureAppearances appearanceSet = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;
            foreach (SignatureAppearance item in appearanceSet.Appearances)
            {
                ButtonItem bi1 = new ButtonItem(item.Name);
                bi1.Text = item.Name;
                bi1.Tag = item;
                bi1.Click += new EventHandler(btnClickOnce_Click);
                btnOneClickSign.SubItems.Insert(0, bi1);
            }
        }

        private void btnAddSigField_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            LoadSignatureFields();
        }

        private void btnWatermark_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            form.AddWatermark();
        }

        private void biManageStamps_Click(object sender, EventArgs e)
        {
            ManageStampsForm dialog = new ManageStampsForm();
            // The dialog is handed the live stamp list. Its list is written back and saved
            // whatever the dialog result, so closing without OK still saves.
            dialog.Stamps = PreferencesSingleton.Instance.Preferences.AnnotationSettings.StampSettings.Stamps;
            dialog.ShowDialog(this);

            PreferencesSingleton.Instance.Preferences.AnnotationSettings.StampSettings.Stamps = dialog.Stamps;
            PreferencesSingleton.Instance.Save();
        }

        private void biCreateCustomStamp_Click(object sender, EventArgs e)
        {
            CreateStampForm dialog = new CreateStampForm();
            DialogResult DR = dialog.ShowDialog(this);
            if (DialogResult.OK != DR)
                return;

            // Only an OK result appends the new stamp. It appears in the custom gallery the next
            // time the stamp popup opens.
            PreferencesSingleton.Instance.Preferences.AnnotationSettings.StampSettings.Stamps.Add(dialog.Stamp);
            PreferencesSingleton.Instance.Save();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            ExportSettingForm dialog = new ExportSettingForm();
            // Preferences are reloaded before export, so the exported settings are the saved ones
            // rather than unsaved changes in memory.
            PreferencesSingleton.Instance.Load();
            dialog.Loger = _logger;
            dialog.Preferences = PreferencesSingleton.Instance.Preferences;
            dialog.ShowDialog(this);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportSettingForm dialog = new ImportSettingForm();
            // The import dialog gets only the logger and is not handed the current preferences.
            dialog.Loger = _logger;
            dialog.ShowDialog(this);
        }

        private void btnActivateLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result, such as a declined or failed registration, leaves the buttons as
                // they are. Any exception is shown in an error box.
                if (!LicenseMgr.RegisterProduct())
                    return;

                // Each licence command exists twice, as the button and its counterpart with the
                // suffix 1, and both copies are switched together.
                btnActivateLicense1.Enabled = btnActivateLicense.Enabled = false;
                btnDeactivateLicense1.Enabled = btnDeactivateLicense.Enabled = true;
                btnCheckforUpdates1.Enabled = btnCheckforUpdates.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDeactivateLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // After a successful deactivation the whole application exits. A false result
                // leaves it running.
                if (!LicenseMgr.DeactivateLicense())
                    return;

                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCheckforUpdates_Click(object sender, EventArgs e)
        {
            try
            {
                // The upgrade manager gets the licence manager and the NLog configuration, and the
                // service link from preferences. Errors from the upgrade are shown in a message
                // box instead of propagating.
                PSSUpgradeManager upgradeManager = new PSSUpgradeManager(_license_mgr, LogManager.Configuration);
                upgradeManager.UpgradeWebServiceLink = PreferencesSingleton.Instance.Preferences.SoftwareUpdateService.Link;
                upgradeManager.UpgradePSS();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void biAddInkStamp_Click(object sender, EventArgs e)
        {
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            // Ink stamps need Microsoft Office installed. Without it, a localized message from PLM
            // is shown and nothing is drawn.
            if (!IsMSOfficeInstall)
            {
                MessageBox.Show(PLM["INK_REQUIRED_MSOFFICE_ERR_MSG"], PDFUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Puts the zoom slider back at 100 % before ink drawing starts on the document.
            sbZoomSlider.Value = 100;
            form.AddInkStamp();
        }

        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            // Melvora documents are rotated in place by 270 degrees for a left turn. Plain
            // documents take the path below.
            if (ActiveMdiChild is MDIMelvoraChildForm)
            {
                ((MDIMelvoraChildForm)ActiveMdiChild).RotateMelvoraPdf(270);
                return;
            }

            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            // The rotation is applied to the file, then the child is closed and the same file
            // reopened, so the view shows the rotated pages.
            form.RotatePDF(270);
            form.Close();
            _openPDF(form.PDFRenderer.FileName);
        }

        private void btnRotateRight_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild is MDIMelvoraChildForm)
            {
                ((MDIMelvoraChildForm)ActiveMdiChild).RotateMelvoraPdf(90);
                return;
            }

            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null) return;

            // Same close-and-reopen path as the left rotation, with 90 degrees for a right turn.
            form.RotatePDF(90);
            form.Close();
            _openPDF(form.PDFRenderer.FileName);
        }

        private void DeleteInputFile(string InputFilePath, string OutputFilePath)
        {
            // Deletes the source only when the DeleteOriginalFile preference is on and the output
            // path differs. The comparison is ordinal and case-sensitive, so the same path in
            // different letter case counts as different.
            if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DeleteOriginalFile && !InputFilePath.Equals(OutputFilePath))
            {
                try
                {
                    // Forcing a collection and waiting for finalizers gives unreferenced objects a
                    // chance to close their handles on the input file before it is deleted.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // Any failure to delete is swallowed, so deletion is best effort and the
                    // caller never learns of it.
                    File.Delete(InputFilePath);
                }
                catch (Exception)
                {
                }
            }
        }

        private void btnAddTxtField_Click(object sender, EventArgs e)
        {
            // Plain PDF children are tried first, then Melvora children. Any other child is ignored.
            MDIChildForm form = ActiveMdiChild as MDIChildForm;
            if (form == null)
            {
                MDIMelvoraChildForm melvoraForm = ActiveMdiChild as MDIMelvoraChildForm;
                if (melvoraForm == null) return;

                melvoraForm.DrawFormField(FormFieldType.TextBox);
                return;
            }

            form.DrawFormField(FormFieldType.TextBox);
        }

        #endregion

        private void UpdatePreferenceFile()
        {
            // Walks the upgrade chain one step at a time. Each step sets the next version and
            // saves, so the loop goes 4.2.0, 4.3.0, 4.4.0, 5.0.0, 6.0.0, 6.0.2, 6.1.0 and then
            // PreferenceVersion. A file at 4.4.0 runs the 4.4.0, 5.0.0, 6.0.0, 6.0.2 and 6.1.0
            // steps.
            while (!PreferencesSingleton.Instance.Preferences.Version.Trim().Equals(PreferenceVersion))
            {
                switch (PreferencesSingleton.Instance.Preferences.Version)
                {
                    case "4.2.0":
                        UpdatePreferencesFrom420();
                        break;
                    case "4.3.0":
                        UpdatePreferencesFrom430();
                        break;
                    case "4.4.0":
                        UpdatePreferencesFrom440();
                        break;
                    case "5.0.0":
                        UpdatePreferencesFrom500();
                        break;
                    case "6.0.0":
                        UpdatePreferencesFrom600();
                        break;
                    case "6.0.2":
                        UpdatePreferencesFrom602();
                        break;
                    case "6.1.0":
                        UpdatePreferencesFrom610();
                        break;
                    // An unknown version stops the upgrade and leaves the preferences at that
                    // version.
                    default:
                        return;
                }
            }
        }

        private void UpdatePreferencesFrom420()
        {
            // Sets AutoCloseFile to false and moves the version to 4.3.0. Saving after each step
            // means an interrupted chain resumes from the last saved version.
            PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile = false;
            PreferencesSingleton.Instance.Preferences.Version = "4.3.0";
            PreferencesSingleton.Instance.Save();
        }

        private void UpdatePreferencesFrom430()
        {
            // Adds five context menu entries, each shown in the menu and tied to an operation
            // flag.
            ContextMenuItem createPdfItem = new ContextMenuItem();
            ContextMenuItem signItem = new ContextMenuItem();
            ContextMenuItem sealItem = new ContextMenuItem();
            ContextMenuItem signSealItem = new ContextMenuItem();
            ContextMenuItem openItem = new ContextMenuItem();

            createPdfItem.Name = "Create PDF";
            createPdfItem.OperationFlags = (int)OperationsFlags.OpCreatePDF;
            createPdfItem.ShowItemInContextMenu = true;

            signItem.Name = "Sign File(s)";
            signItem.OperationFlags = (int)OperationsFlags.OpSignPDF;
            signItem.ShowItemInContextMenu = true;

            sealItem.Name = "Seal File(s)";
            sealItem.OperationFlags = (int)OperationsFlags.OpSealPDF;
            sealItem.ShowItemInContextMenu = true;

            // In Windows Forms menu text, a doubled ampersand shows as one literal ampersand. The
            // flags here combine sign and seal with a bitwise OR.
            signSealItem.Name = "Sign&&Seal File(s)";
            signSealItem.OperationFlags = (int)(OperationsFlags.OpSignPDF | OperationsFlags.OpSealPDF);
            signSealItem.ShowItemInContextMenu = true;

            openItem.Name = "Open PDF Sign&&Seal";
            openItem.OperationFlags = (int)OperationsFlags.OpOpenPDF;
            openItem.ShowItemInContextMenu = true;

            // Creates the settings object when the file has none, so the AddMenuItem calls below
            // have a target.
            if (PreferencesSingleton.Instance.Preferences.ContextMenuSettings == null)
                PreferencesSingleton.Instance.Preferences.ContextMenuSettings = new ContextMenuSettings();

            PreferencesSingleton.Instance.Preferences.ContextMenuSettings.AddMenuItem(createPdfItem);
            PreferencesSingleton.Instance.Preferences.ContextMenuSettings.AddMenuItem(signItem);
            PreferencesSingleton.Instance.Preferences.ContextMenuSettings.AddMenuItem(sealItem);
            PreferencesSingleton.Instance.Preferences.ContextMenuSettings.AddMenuItem(signSealItem);
            PreferencesSingleton.Instance.Preferences.ContextMenuSettings.AddMenuItem(openItem);

            PreferencesSingleton.Instance.Preferences.Version = "4.4.0";
            PreferencesSingleton.Instance.Save();
        }

        private void UpdatePreferencesFrom440()
        {
            PreferencesSingleton.Instance.Preferences.MiscSettings.ShowInformationPanel = true;
            PreferencesSingleton.Instance.Preferences.Version = "5.0.0";
            PreferencesSingleton.Instance.Save();
        }

        private void UpdatePreferencesFrom500()
        {
            // Replaces any existing Collaboration section with a fresh one holding the base and
            // relative service URLs.
            PreferencesSingleton.Instance.Preferences.Collaboration = new Collaboration();
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls = new MelvoRaUrls();
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.BaseUrl = "http://docs.example";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.Enabled = true;
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.RelativeGetInfoUrl = "/ValidAgents/GetInfo.aspx";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.RelativeGosignHandlerUrl = "/gosign.aspx";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.RelativeInboxUrl = "/WebPages/Inbox.aspx";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.RelativeShareUrl = "/WebPages/ShareDocument.aspx";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.RelativeVerifyDocUrl = "/ValidAgents/Verifydocument.aspx";
            PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls.HelpUrl = "http://manuals.example/DocsUserGuide/default.aspx";
            // Resets the signature algorithm to the enum's default value.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAlgorithm = default(SignatureAlgorithms);
            PreferencesSingleton.Instance.Preferences.Version = "6.0.0";
            PreferencesSingleton.Instance.Save();
        }

        // The steps from 6.0.0 to 6.2.0 change no setting that this code reads: each moves the version on.
        private void UpdatePreferencesFrom600()
        {
            PreferencesSingleton.Instance.Preferences.Version = "6.0.2";
            PreferencesSingleton.Instance.Save();
        }

        private void UpdatePreferencesFrom602()
        {
            PreferencesSingleton.Instance.Preferences.Version = "6.1.0";
            PreferencesSingleton.Instance.Save();
        }

        private void UpdatePreferencesFrom610()
        {
            // The last step jumps straight to PreferenceVersion, which makes the loop condition in
            // UpdatePreferenceFile true and ends it.
            PreferencesSingleton.Instance.Preferences.Version = PreferenceVersion;
            PreferencesSingleton.Instance.Save();
        }

        /// <summary>
        /// Fullscreen shows only the documents: the ribbon, the status bar and the tab strip are
        /// hidden, and each document hides its side bars.
        /// </summary>
        private void ToggleFullscreen(bool fullscreen)
        {
            // Returning when the mode is unchanged keeps a second F5 from overwriting the saved
            // tab-strip size and position with fullscreen values.
            if (fullscreen == bFullscreenMode)
                return;
            bFullscreenMode = fullscreen;
            if (fullscreen)
            {
                // The tab strip's size and position are saved before maximizing and put back after
                // restoring.
                OldTabSize = tabStrpMain.Size;
                OldTabPosition = tabStrpMain.Location;
                formState.Maximize(this);
            }
            else
            {
                formState.Restore(this);
                tabStrpMain.Size = OldTabSize;
                tabStrpMain.Location = OldTabPosition;
            }
            // Leaving fullscreen shows the ribbon, status bar and tab strip again.
            ribbonMain.Visible = statusBar.Visible = tabStrpMain.Visible = !fullscreen;
            // Only children that are MDIChildForm are told to change their side bars.
            foreach (Form child in MdiChildren)
                if (child is MDIChildForm)
                    ((MDIChildForm)child).UpdateForFullscreen(fullscreen);
        }

        /// <summary>Runs the background operations of the main window: the preferences upgrade at load.</summary>
        private void PSSOperationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The argument must be a PSSOperationsParam. Any operation other than
            // UpgradePreference does nothing here.
            if (((PSSOperationsParam)e.Argument).Operation == PSSOperation.UpgradePreference)
                UpdatePreferenceFile();
        }

        /// <summary>Validates the licence through the licence manager while the window starts.</summary>
        private void LicenseValidationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The result is the validation outcome. Any exception is logged at debug level and
                // reported as false, so the consumer of the result sees a failed validation
                // instead of an error.
                e.Result = _license_mgr.ValidateLicense();
            }
            catch (Exception ex)
            {
                _logger.DebugException("License validation failed", ex);
                e.Result = false;
            }
        }
	}
}
