/*
 * Edits two settings objects. MiscSettings covers the general options, the right-to-left font,
 * PDF/A signing and the Wacom tablet. ContextMenuSettings is an ordered list of named menu items,
 * each with operation flags and a show flag. Each property setter stores the object and pushes its
 * values into the controls, and each getter first pulls the control values back into it. Reading
 * ContextMenuSettings therefore also rewrites PSSContextMenu.dat. On the context menu tab, every
 * list entry is a ListViewItem whose Text is the item name and whose Tag is the int of
 * OperationsFlags bits. The Create, Save, Up, Down and Remove handlers all go through
 * SaveContextMenuTabValues to keep the settings object and the file in step with the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using PDFSnSBizRules;


namespace PDFSnS
{
    public partial class AdvanceSettingsControl : UserControl
    {
        /// <summary>
        /// Singleton language manager; its string indexer turns resource keys into the localized
        /// text used for every label, button and message box here.
        /// </summary>
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        /// <summary>
        /// Null until the MiscSettings setter runs; SaveControlValues and LoadControlValues both
        /// return early while it is null.
        /// </summary>
        private PDFSnS.XML.MiscSettings _miscSettings;
        /// <summary>
        /// May be null; SaveContextMenuTabValues creates an empty instance on demand, while
        /// LoadContextMenuSettingsTab simply returns.
        /// </summary>
        private PDFSnS.XML.ContextMenuSettings _contextMenuSettings;
        /// <summary>
        /// Held outside MiscSettings. LoadControlValues copies it into the checkbox, so assign
        /// DeleteOrignalFile before MiscSettings if the checkbox should show it.
        /// </summary>
        private bool _deleteOrignalFile;

        public AdvanceSettingsControl()
        {
            // Must run first: the controls that DisplayMember and the localized texts are applied
            // to only exist after it.
            this.InitializeComponent();

            //set the display member of the checkedlistbox items;
            chklstContextMenu.DisplayMember = "Text";

            //manage language translations...
            this.SetLangauageSpecificData();
        }

        public PDFSnS.XML.ContextMenuSettings ContextMenuSettings
        {
            get
            {
                // Copies the list box into the settings object and writes the context menu file
                // before returning, so every read has that side effect.
                SaveContextMenuTabValues();
                return _contextMenuSettings;
            }

            set
            {
                _contextMenuSettings = value;
                // Assigning null keeps the current list contents, because
                // LoadContextMenuSettingsTab returns on null.
                LoadContextMenuSettingsTab();
            }
        }

        public PDFSnS.XML.MiscSettings MiscSettings
        {
            get
            {
                // Pulls the current control states into the stored object, which is returned as
                // is, or null if none was assigned.
                SaveControlValues();
                return _miscSettings;
            }

            set
            {
                _miscSettings = value;
                // Runs LoadControlValues, which also refills the font combo from the installed
                // fonts.
                LoadControlValues();// Load values into the control
            }
        }

        /// <summary>
        /// Updated from the checkbox only inside SaveControlValues, so read it after reading
        /// MiscSettings to get the current checkbox state.
        /// </summary>
        public bool DeleteOrignalFile
        {
            get
            {
                return _deleteOrignalFile;
            }

            set
            {
                _deleteOrignalFile = value;
            }
        }

        private void SetLangauageSpecificData()
        {
            chkEnableInstantSigning.Text = PLM["PREF_ADV_CHK_LBL_INSTANT_SIGNING"];
            // A single ampersand in WinForms control text marks a mnemonic and is not drawn.
            // Doubling it shows a literal ampersand, as the designer text for this checkbox does.
            chkEnableInstantSigning.Text = chkEnableInstantSigning.Text.Replace("&", "&&");
            lblInstantSigningNote.Text = PLM["PREF_ADV_CHK_LBL_INSTANT_SIGNING_NOTE"];

            chkMaintainActionHistory.Text = PLM["PREF_ADV_CHK_LBL_MAINTAIN_HISTORY_ACTION"];
            chkMaintainActionHistory.Text = chkMaintainActionHistory.Text.Replace("&", "&&");

            // The remaining translated texts are assigned without ampersand doubling.
            chkAutoClose.Text = PLM["PREF_ADV_CHK_LBL_RESULT_PROGRESS_WINDOW"];

            chkDeleteOrignalFile.Text = PLM["CHB_DLG_PDF_SIG_STNG_DELETE_ORIGINAL_FILE_SAVE"];
            chkAutoCloseFile.Text = PLM["CHB_DLG_PDF_SIG_STNG_CLOSE_FILE_AFTER"];

            chkRightToLeft.Text = PLM["PREF_ADV_GENERAL_CHK_ENABLE_RTL"];
            chkShowInformationPanel.Text = PLM["PREF_ADV_GENERAL_CHK_SHOW_INFO_PANEL"];

            #region Context Menu Tab
            grpShowContextMenu.Text = PLM["PREF_ADV_CONTEXT_MENU_GRP_SHOW_CONTEXT_MENU"];
            btnUp.Text = PLM["PREF_ADV_CONTEXT_MENU_BTN_UP"];
            btnDown.Text = PLM["PREF_ADV_CONTEXT_MENU_BTN_DOWN"];
            btnRemove.Text = PLM["PREF_ADV_CONTEXT_MENU_BTN_REMOVE"];

            grpCreateMenuItems.Text = PLM["PREF_ADV_CONTEXT_MENU_GRP_CREATE_ITEM"];
            lblNewItemName.Text = PLM["PREF_ADV_CONTEXT_MENU_LBL_NEW_ITEM_NAME"];
            lblSelectOperations.Text = PLM["PREF_ADV_CONTEXT_MENU_LBL_SELECT_OPERATIONS"];

            chkCreatePDF.Text = PLM["PREF_ADV_CONTEXT_MENU_CHK_CREATE_PDF"];
            chkSignPDF.Text = PLM["PREF_ADV_CONTEXT_MENU_CHK_SIGN_PDF"];
            chkSealPDF.Text = PLM["PREF_ADV_CONTEXT_MENU_CHK_SEAL_PDF"];
            chkOpenPDF.Text = PLM["PREF_ADV_CONTEXT_MENU_OPEN_PDF"];
            chkEmailPDF.Text = PLM["PREF_ADV_CONTEXT_MENU_EMAIL_PDF"];

            btnCreateNewItem.Text = PLM["PREF_ADV_CONTEXT_MENU_BTN_CREATE_NEW_ITEM"];
            btnSaveItem.Text = PLM["PREF_ADV_CONTEXT_MENU_BTN_SAVE_ITEM"];
            lblNote.Text = PLM["PREF_ADV_CONTEXT_MENU_LBL_NOTE"];

            ContextMenuTab.Text = PLM["PREF_ADV_CONTEXT_MENU_TAB_TEXT"];
            #endregion

            #region PDF/A Tab
            this.chkEnablePDFA.Text = PLM["PREF_ADV_CHK_ENABLE_PDFA"];
            this.rdoPDFA1A.Text = PLM["PREF_ADV_RDO_SIGN_PDFA1A"];
            this.rdoPDFA1B.Text = PLM["PREF_ADV_RDO_SIGN_PDFA1B"];
            this.lblNoteTransImg.Text = PLM["PREF_ADV_CHK_LBL_NOTE_TRANSPARENT_IMG_SIGN"];
            this.chkReportError.Text = PLM["PREF_ADV_CHK_REPORT_ERROR_ON_SIGN_FAIL"];
            #endregion

            this.chkEnableSigDevice.Text = PLM["PREF_ADV_CHK_WACOM_ENABLE"];
        }

        /// <summary>
        /// Copies each general-tab control into _miscSettings and does nothing when no settings
        /// object is assigned. The MiscSettings getter calls it, and other code in the assembly can
        /// call it too.
        /// </summary>
        internal void SaveControlValues()
        {
            try
            {
                if (_miscSettings == null)
                { 
                    return;
                }

                // Save values from Control instance
                _miscSettings.InstantOperation = this.chkEnableInstantSigning.Checked;
                _miscSettings.MaintainActionHistory = this.chkMaintainActionHistory.Checked;
                _miscSettings.AutoCloseProgressWindow = this.chkAutoClose.Checked;
               _deleteOrignalFile = this.chkDeleteOrignalFile.Checked;
               _miscSettings.AutoCloseFile = this.chkAutoCloseFile.Checked;
               _miscSettings.RightToLeft = this.chkRightToLeft.Checked;

               // Font fallback order: the selected item, else the first listed font, else an empty
               // string. If the saved font is not installed, LoadControlValues leaves no
               // selection, so this stores the first font in the combo.
               if (this.cboRTLFont.SelectedItem != null)
               {
                   _miscSettings.RightToLeftFontName = this.cboRTLFont.SelectedItem as string;
               }
               else if (this.cboRTLFont.Items.Count > 0)
               {
                   _miscSettings.RightToLeftFontName = this.cboRTLFont.Items[0] as string;
               }
               else
               {
                   _miscSettings.RightToLeftFontName = "";
               }

               _miscSettings.ShowInformationPanel = this.chkShowInformationPanel.Checked;
               _miscSettings.EnablePDFA = this.chkEnablePDFA.Checked;
               // Both radio states are stored separately. The two buttons share a container, so
               // Windows Forms keeps at most one of them checked.
               _miscSettings.EnablePdfA1A = this.rdoPDFA1A.Checked;
               _miscSettings.EnablePdfA1B = this.rdoPDFA1B.Checked;
               _miscSettings.ReportErrorMessage = this.chkReportError.Checked;
               _miscSettings.EnableWacom = this.chkEnableSigDevice.Checked;
            }
            catch (NullReferenceException ex)
            {
                // Only NullReferenceException is wrapped with this message; any other exception
                // reaches the caller unchanged.
                throw new Exception("Unable to save Advance settings", ex);
            }
        }

        /// <summary>
        /// Rebuilds the settings from the list box in display order. Each entry gives its name from
        /// Text, its flags from the int Tag and its show flag from the check state. The method then
        /// writes the context menu file.
        /// </summary>
        private void SaveContextMenuTabValues()
        {
            if (_contextMenuSettings == null)
            { 
                _contextMenuSettings = new PDFSnS.XML.ContextMenuSettings(); 
            }

            _contextMenuSettings.Clear();

            for (int cnt = 0; cnt < chklstContextMenu.Items.Count; cnt++)
            {
                // Every entry this class adds is a ListViewItem with an int Tag, which the
                // unboxing cast on the next line relies on.
                ListViewItem item = chklstContextMenu.Items[cnt] as ListViewItem;

                // Save values from Control instance
                _contextMenuSettings.AddMenuItem(new PDFSnS.XML.ContextMenuItem(item.Text, (int)item.Tag, (chklstContextMenu.GetItemCheckState(cnt) == CheckState.Checked ? true : false)));
            }

            createContextMenuFile();            
        }

        /// <summary>
        /// Public counterpart of SaveControlValues; it fills the general-tab controls from
        /// _miscSettings.
        /// </summary>
        public void LoadControlValues()
        {
            try
            {
                if (_miscSettings == null)
                { 
                    return;
                }

                // Load values into the control
                this.chkEnableInstantSigning.Checked = _miscSettings.InstantOperation;
                this.chkMaintainActionHistory.Checked = _miscSettings.MaintainActionHistory;
                this.chkAutoClose.Checked = _miscSettings.AutoCloseProgressWindow;
                this.chkDeleteOrignalFile.Checked = _deleteOrignalFile;
                this.chkAutoCloseFile.Checked = _miscSettings.AutoCloseFile;
                this.chkRightToLeft.Checked = _miscSettings.RightToLeft;
                // Lists the font families installed on the machine, so the combo always reflects
                // the fonts present when the settings are loaded.
                InstalledFontCollection fonts = new InstalledFontCollection();
                this.cboRTLFont.Items.Clear();
                foreach (FontFamily font in fonts.Families)
                {
                    this.cboRTLFont.Items.Add(font.Name);
                }
                // FindStringExact returns -1 when the name is not found, which clears the
                // selection; SaveControlValues then falls back to the first font.
                this.cboRTLFont.SelectedIndex = this.cboRTLFont.FindStringExact(_miscSettings.RightToLeftFontName);

                this.chkShowInformationPanel.Checked = _miscSettings.ShowInformationPanel;
                // If this changes the checkbox value, chkEnablePDFA_CheckedChanged runs at once
                // and updates the enabled state of the PDF/A controls. The two radio lines that
                // follow then overwrite whatever radio state it chose.
                this.chkEnablePDFA.Checked = _miscSettings.EnablePDFA;
                this.rdoPDFA1A.Checked = _miscSettings.EnablePdfA1A;
                this.rdoPDFA1B.Checked = _miscSettings.EnablePdfA1B;
                this.chkReportError.Checked = _miscSettings.ReportErrorMessage;
                this.chkEnableSigDevice.Checked = _miscSettings.EnableWacom;
            }
            catch (NullReferenceException ex)
            {
                throw new Exception("Unable to load Advance settings", ex);
            }
        }

        /// <summary>
        /// Clears and refills the list box from _contextMenuSettings; the selection is lost, and
        /// callers that need it set SelectedIndex again afterwards.
        /// </summary>
        private void LoadContextMenuSettingsTab()
        {
            if (_contextMenuSettings == null)
            { 
                return;
            }

            chklstContextMenu.Items.Clear();

            for (int cnt = 0; cnt < _contextMenuSettings.AllItems.Count; cnt++)
            {
                // Load values into the control
                PDFSnS.XML.ContextMenuItem item;
                // Entries for which GetMenuItem returns false are skipped. The check state below
                // is set at position cnt, which lines up with the new list entry as long as no
                // earlier entry was skipped.
                if (_contextMenuSettings.GetMenuItem(cnt, out item))
                {
                    // The name becomes Text, shown through DisplayMember, and the flags ride in
                    // Tag for the selection and save handlers.
                    ListViewItem lvItem = new ListViewItem(item.Name);
                    lvItem.Tag = item.OperationFlags;

                    // Add item to the list box at first		    
                    chklstContextMenu.Items.Add(lvItem);

                    // Check the appropriate item value now.
                    chklstContextMenu.SetItemCheckState(cnt, (item.ShowItemInContextMenu == true ? CheckState.Checked : CheckState.Unchecked));
                }
            }
        }

        private void PreferencesAdvanceSettings_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Cancels validation of the whole control when any visible child control fails its own
        /// validation.
        /// </summary>
        private void AdvanceSettingsControl_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.ValidateChildren(ValidationConstraints.Visible);
        }

        private void ContextMenuTab_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes every item whose show flag is set, in list order, as one line of the form
        /// name=flags, with the flags as a decimal integer. For example, an item named Sign whose
        /// flags add up to 12 is written as Sign=12.
        /// </summary>
        private void createContextMenuFile()
        {
            // Create a PSSCONTEXTMENU.dat in PDFSnSAppData directory for access by external dlls such as the shell extensions dlls.
            string file = PDFSnSUtils.PDFSnSAppDataPath + @"\Configurations\PSSContextMenu.dat";
            // Removing the old file first means the content comes only from this call.
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter contextMenu = new StreamWriter(fs))
                {
                    // Positions the stream at the start of the new file before any line is
                    // written.
                    contextMenu.BaseStream.Seek(0, SeekOrigin.Begin);

                    for (int cmItems = 0; cmItems < _contextMenuSettings.AllItems.Count; cmItems++)
                    {
                        PDFSnS.XML.ContextMenuItem item;
                        if (_contextMenuSettings.GetMenuItem(cmItems, out item))
                        {
                            if (item.ShowItemInContextMenu)
                            {
                                contextMenu.WriteLine(item.Name + "=" + item.OperationFlags);
                                contextMenu.Flush();
                            }
                        }
                    }

                    // Closing the writer and stream here comes before the using blocks dispose
                    // them.
                    contextMenu.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Fills the editor fields with the selected entry's name and operation boxes. It returns
        /// when the selection is cleared (-1), which also happens whenever the list is rebuilt.
        /// </summary>
        private void chklstContextMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = chklstContextMenu.SelectedIndex;
            if (index == -1)
            { 
                return;
            }

            ListViewItem item = (ListViewItem)chklstContextMenu.Items[index];

            txtNewItemName.Text = item.Text;

            int operationFlags = (int)item.Tag;

            // Each operation box is checked only when all bits of its flag are present in the Tag
            // value.
            if ((operationFlags & (int)OperationsFlags.OpCreatePDF) == (int)OperationsFlags.OpCreatePDF)
            {
                chkCreatePDF.Checked = true;
            }
            else
            {
                chkCreatePDF.Checked = false;
            }

            if ((operationFlags & (int)OperationsFlags.OpSignPDF) == (int)OperationsFlags.OpSignPDF)
            {
                chkSignPDF.Checked = true;
            }
            else
            {
                chkSignPDF.Checked = false;
            }

            if ((operationFlags & (int)OperationsFlags.OpSealPDF) == (int)OperationsFlags.OpSealPDF)
            {
                chkSealPDF.Checked = true;
            }
            else
            {
                chkSealPDF.Checked = false;
            }

            if ((operationFlags & (int)OperationsFlags.OpOpenPDF) == (int)OperationsFlags.OpOpenPDF)
            {
                chkOpenPDF.Checked = true;
            }
            else
            {
                chkOpenPDF.Checked = false;
            }

            if ((operationFlags & (int)OperationsFlags.OpEmailPDF) == (int)OperationsFlags.OpEmailPDF)
            {
                chkEmailPDF.Checked = true;
            }
            else
            {
                chkEmailPDF.Checked = false;
            }

            // Save item is disabled in the designer and becomes usable only once an entry has been
            // selected.
            btnSaveItem.Enabled = true;
        }

        /// <summary>
        /// Appends a new, unchecked entry at the end of the list, so it stays out of the menu file
        /// until it is checked and saved again. It is not selected afterwards.
        /// </summary>
        private void btnCreateNewItem_Click(object sender, EventArgs e)
        {
            if (!ValidateMenuItemValues())
            { 
                return;
            }

            ListViewItem itemX = new ListViewItem(txtNewItemName.Text);
            itemX.Checked = false;
            // Starts from OpInvalidOperation and ORs in one flag per checked box, so any bits of
            // the starting value are kept in the result.
            int operationFlags = (int)OperationsFlags.OpInvalidOperation;

            if (chkCreatePDF.Checked)
            {
                operationFlags |= (int)OperationsFlags.OpCreatePDF;
            }

            if (chkSignPDF.Checked)
            {
                operationFlags |= (int)OperationsFlags.OpSignPDF;
            }

            if (chkSealPDF.Checked)
            {
                operationFlags |= (int)OperationsFlags.OpSealPDF;
            }

            if (chkOpenPDF.Checked)
            {
                operationFlags |= (int)OperationsFlags.OpOpenPDF;
            }

            if (chkEmailPDF.Checked)
            {
                operationFlags |= (int)OperationsFlags.OpEmailPDF;
            }

            itemX.Tag = operationFlags;

            chklstContextMenu.Items.Add(itemX);
            SaveContextMenuTabValues();
        }

        /// <summary>
        /// Swaps the selected entry with the one above it; returns when nothing is selected or the
        /// first row is selected.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            int tempIndex;
            int index = chklstContextMenu.SelectedIndex;

            if (index <= 0)
            { 
                return;
            }

            // Up, Down and Remove first copy the list box into the settings, then change the
            // settings list and reload the display. The file keeps the earlier order until the
            // next SaveContextMenuTabValues call.
            SaveContextMenuTabValues();
            // Read after the save, so the list position and the settings index refer to the same
            // item.
            PDFSnS.XML.ContextMenuItem tempItemCurrent = _contextMenuSettings.AllItems[index];
            PDFSnS.XML.ContextMenuItem tempItemUp = _contextMenuSettings.AllItems[index - 1];

            tempIndex = index - 1;

            PDFSnS.XML.ContextMenuItem temp = tempItemCurrent;
            tempItemCurrent = tempItemUp;
            tempItemUp = temp;

            try
            {
                _contextMenuSettings.AllItems[index] = tempItemCurrent;
                _contextMenuSettings.AllItems[index - 1] = tempItemUp;

                LoadContextMenuSettingsTab();
                // Re-selects the moved item at its new position, which fires SelectedIndexChanged
                // and refreshes the editor fields.
                chklstContextMenu.SelectedIndex = tempIndex;
            }
            catch (Exception ex)
            {
                // Any failure is shown in a warning box with its stack trace instead of being
                // rethrown.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click that moves the selection one row down; returns with no selection
        /// or when the last row is selected.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            int index = chklstContextMenu.SelectedIndex;

            if ((index == -1) || (index == (chklstContextMenu.Items.Count - 1)))
            { 
                return;
            }

            SaveContextMenuTabValues();
            PDFSnS.XML.ContextMenuItem tempItemCurrent = _contextMenuSettings.AllItems[index];
            PDFSnS.XML.ContextMenuItem tempItemDown = _contextMenuSettings.AllItems[index + 1];

            PDFSnS.XML.ContextMenuItem temp = tempItemCurrent;
            tempItemCurrent = tempItemDown;
            tempItemDown = temp;

            try
            {
                _contextMenuSettings.AllItems[index] = tempItemCurrent;
                _contextMenuSettings.AllItems[index + 1] = tempItemDown;

                LoadContextMenuSettingsTab();
                chklstContextMenu.SelectedIndex = index + 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Removes the selected entry and selects its neighbour. Removing index 2 of 4 selects
        /// index 1; removing index 0 of 3 selects the new index 0; removing the only entry leaves
        /// the selection at -1.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int index = chklstContextMenu.SelectedIndex;
            if (index != -1)
            {
                SaveContextMenuTabValues();
                _contextMenuSettings.AllItems.RemoveAt(index);

                LoadContextMenuSettingsTab();

                int newIndex = (index > 0 ? index - 1 : 0);
                newIndex = (_contextMenuSettings.AllItems.Count > 0 ? newIndex : -1);

                chklstContextMenu.SelectedIndex = newIndex;
            }
        }

        /// <summary>
        /// Overwrites the selected entry's name and flags from the editor fields. Validation runs
        /// before anything is changed, so a rejected edit leaves the entry as it was.
        /// </summary>
        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            int index = chklstContextMenu.SelectedIndex;

            if (index != -1)
            {
                if (!ValidateMenuItemValues())
                {
                    return;
                }

                ListViewItem item = (ListViewItem)chklstContextMenu.Items[index];
                item.Text = txtNewItemName.Text;
                int operationFlags = (int)OperationsFlags.OpInvalidOperation;

                if (chkCreatePDF.Checked)
                {
                    operationFlags |= (int)OperationsFlags.OpCreatePDF;
                }

                if (chkSignPDF.Checked)
                {
                    operationFlags |= (int)OperationsFlags.OpSignPDF;
                }

                if (chkSealPDF.Checked)
                {
                    operationFlags |= (int)OperationsFlags.OpSealPDF;
                }

                if (chkOpenPDF.Checked)
                {
                    operationFlags |= (int)OperationsFlags.OpOpenPDF;
                }

                if (chkEmailPDF.Checked)
                {
                    operationFlags |= (int)OperationsFlags.OpEmailPDF;
                }

                item.Tag = operationFlags;

                // Persists the edited entry and writes the file; Refresh then repaints the list so
                // the new name is drawn.
                SaveContextMenuTabValues();
                chklstContextMenu.Refresh();
            }
        }

        /// <summary>
        /// Checks in order that the name is not blank once trimmed, is not a reserved word, and
        /// that at least one operation is checked. It shows a warning for the first failed check
        /// and returns false. Duplicate names are not rejected, and the untrimmed text is what
        /// callers store.
        /// </summary>
        private bool ValidateMenuItemValues()
        {
            if (string.IsNullOrEmpty(txtNewItemName.Text.Trim()))
            {
                MessageBox.Show(PLM["PREF_ADV_CONTEXT_MENU_ERRMSG_INVALID_ITEMNAME"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            string enteredValue = txtNewItemName.Text.Trim();

            // Compared after trimming and ignoring case, so " Open " or "PRINT" is rejected.
            if (enteredValue.Equals("open", StringComparison.InvariantCultureIgnoreCase) ||
                enteredValue.Equals("print", StringComparison.InvariantCultureIgnoreCase))
            {
                MessageBox.Show(PLM["PREF_ADV_CONTEXT_MENU_ERRMSG_RESERVED_WORDS"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            bool noItemsChecked = true;
            if (chkCreatePDF.Checked)
            {
                noItemsChecked = false;
            }

            if (chkSignPDF.Checked)
            {
                noItemsChecked = false;
            }

            if (chkSealPDF.Checked)
            {
                noItemsChecked = false;
            }

            if (chkOpenPDF.Checked)
            {
                noItemsChecked = false;
            }

            if (chkEmailPDF.Checked)
            {
                noItemsChecked = false;
            }

            if (noItemsChecked)
            {
                MessageBox.Show(PLM["PREF_ADV_CONTEXT_MENU_ERRMSG_ALLCHECKS_OFF"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return !noItemsChecked;
        }

        private void chkEnablePDFA_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment gives all four PDF/A controls the enabled state of the
            // checkbox.
            this.lblNoteTransImg.Enabled = this.rdoPDFA1A.Enabled = this.rdoPDFA1B.Enabled = this.chkReportError.Enabled = this.chkEnablePDFA.Checked;
            
            // Makes sure one compliance level is selected, choosing 1b when neither radio button
            // is checked.
            if (!this.rdoPDFA1A.Checked && !this.rdoPDFA1B.Checked)
            {
                this.rdoPDFA1B.Checked = true;
            }
        }
    }
}
