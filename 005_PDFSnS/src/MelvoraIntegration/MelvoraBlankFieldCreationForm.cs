using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFSnS.MelvoraIntegration
{
    public partial class MelvoraBlankFieldCreationForm : Form
    {
        /// <summary>
        /// Localized UI text is looked up from this shared instance by key.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        public MelvoraBlankFieldCreationForm()
        {
            InitializeComponent();
            SetLangauageSpecificData();
            // Starts with no indices, so SelectedContacts holds no selection until OK succeeds.
            _selectedContacts.SelectedContactIndices = null;
        }

        /// <summary>
        /// The caller supplies this test; it gets the trimmed field name and returns true when a
        /// field with that name already exists.
        /// </summary>
        public delegate bool DoesBlankFieldExist(string fieldName);

        private DoesBlankFieldExist _doesBlankFieldExist;
        private MelvoraCollaborationInfoManager _melvoraCollabInfoMananger;

        public MelvoraBlankFieldCreationForm(string sigName, MelvoraCollaborationInfoManager collaborationInfoManager, DoesBlankFieldExist doesBlankFieldExist)
        {
            InitializeComponent();
            SetLangauageSpecificData();

            // Checked before anything else, so a missing delegate stops construction even when a
            // manager is given.
            if (doesBlankFieldExist == null)
            {
                throw new System.Exception("Please specify doesBlankFieldExist delegate in blank field creation form.");
            }
            _doesBlankFieldExist = doesBlankFieldExist;

            // With no manager, the list columns, the field name and the contact and group controls
            // are all left as the designer built them.
            if(collaborationInfoManager == null)
            {
                return;
            }
            _melvoraCollabInfoMananger = collaborationInfoManager;
            
            lstvIndividuals.View = View.Details;
            lstvIndividuals.Columns.Add(PLM["MELVORA_BLNK_FLD_CREAT_TAB_INVDUL_COL_NAME"], 100, HorizontalAlignment.Left);
            lstvIndividuals.Columns.Add(PLM["MELVORA_BLNK_FLD_CREAT_TAB_INVDUL_COL_EMAIL"], 170, HorizontalAlignment.Left);

            // sigName must not be null here, since Trim is called on it directly.
            txtFieldName.Text = sigName.Trim();

            populateControls();
        }

        public string FieldName
        {
            // Reads trimmed text, while the setter stores the value exactly as given.
            get { return this.txtFieldName.Text.Trim(); }
            set
            {
                this.txtFieldName.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Manager index of the contact whose address equals the owner's; stays -1 when none
        /// matches.
        /// </summary>
        private int _ownerContactIndex = -1;

        /// <summary>
        /// Rebuilds both controls from scratch, so any earlier checks or selection are lost on each
        /// call.
        /// </summary>
        private void populateControls()
        {
            if (_melvoraCollabInfoMananger == null)
            {
                return;
            }

            lstvIndividuals.Items.Clear();
            string[] itemText = new string[2];
            int contactsCount = _melvoraCollabInfoMananger.GetContactsCount();
            for (int i = 0; i < contactsCount; i++)
            {
                MelvoraContact contact = _melvoraCollabInfoMananger.GetContact(i);
                if (contact != null)
                {
                    if (contact.EmailAddress != _melvoraCollabInfoMananger.OwnerEmailAddress)
                    {
                        itemText[0] = contact.Name;
                        itemText[1] = contact.EmailAddress;
                        ListViewItem item = lstvIndividuals.Items.Add(new ListViewItem(itemText));
                        // Tag keeps the manager index because list rows and manager indices differ
                        // once the owner is skipped. For contacts [A, Owner, B], rows are A (tag
                        // 0) and B (tag 2), and _ownerContactIndex becomes 1.
                        item.Tag = i;
                    }
                    else
                    {
                        _ownerContactIndex = i;
                    }
                }
            }

            atvGroups.Nodes.Clear();
            if (_melvoraCollabInfoMananger.HasGroups())
            {
                foreach(MelvoraGroup group in _melvoraCollabInfoMananger.Groups)
                {
                    // One top-level node per group, added in enumeration order, so node position i
                    // matches the i-th group; GetSelectedGroupIndex relies on this.
                    DevComponents.AdvTree.Node oGroup = new DevComponents.AdvTree.Node(group.GroupName);

                    if (group.ContactsInGroup != null)
                    {
                        foreach(Com.Dallanix.ADSS.Client.API.GoSign.Protocol.Contact contact in group.ContactsInGroup)
                        {
                            // Member nodes are labels only, shown as "Name (email)", with no check
                            // box.
                            DevComponents.AdvTree.Node oChild = new DevComponents.AdvTree.Node(contact.GetName() + " (" + contact.GetEmailAddress() + ")");
                            oGroup.Nodes.Add(oChild);
                        }
                    }
                    // Group nodes use radio-style check boxes, so at most one group can be picked.
                    oGroup.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                    oGroup.CheckBoxVisible = true;
                    oGroup.Checked = false;
                    atvGroups.Nodes.Add(oGroup);
                }
                atvGroups.ExpandAll();
                this.atvGroups.Invalidate();
            }
        }

        private MelvoraCollaborationInfoManager.SelectedContacts _selectedContacts = new MelvoraCollaborationInfoManager.SelectedContacts();
        public MelvoraCollaborationInfoManager.SelectedContacts SelectedContacts
        {
            get { return _selectedContacts; }
            set { _selectedContacts = value; }
        }
        /// <summary>
        /// Writes the chosen signers into _selectedContacts, based on which tab is showing. On the
        /// individuals tab it collects manager indices and sorts them. For owner 1 with B (2) and A
        /// (0) checked, [1, 2, 0] becomes [0, 1, 2]. On any other tab it stores the one checked
        /// group position, which is -1 when no group is checked.
        /// </summary>
        private void SaveSelectedIndices()
        {
            if (this.tabMain.SelectedTab == this.tabPageIndividuals)
            {
                ListView.CheckedIndexCollection indices = lstvIndividuals.CheckedIndices;
                List<int> selectedIndices = new List<int>();
                if (chkIWillSign.Checked)
                {
                    selectedIndices.Add(this._ownerContactIndex);
                }

                for (int i = 0; i < indices.Count; i++)
                {
                    int indice = (int)lstvIndividuals.Items[indices[i]].Tag;
                    selectedIndices.Add(indice);
                }
                selectedIndices.Sort();
                _selectedContacts.SelectedContactIndices = selectedIndices;
                _selectedContacts.SelectedContactType = MelvoraCollaborationInfoManager.ContactType.Contact;
            }
            else
            {
                List<int> selectedIndices = new List<int>();
                selectedIndices.Add(GetSelectedGroupIndex());
                _selectedContacts.SelectedContactIndices = selectedIndices;
                _selectedContacts.SelectedContactType = MelvoraCollaborationInfoManager.ContactType.Group;
            }
        }

        public bool HasSelectedItems()
        {
            if (this.tabMain.SelectedTab == this.tabPageIndividuals )
            {
                if(lstvIndividuals.CheckedIndices.Count > 0)
                {
                    return true;
                }
                else
                {
                    // "You have not selected any items from the contact panel. Please select contact(s) to sign the document."
                    // stop saving the empty blank field.
                    return false;
                }
            }
            else
            {
                return this.GetSelectedGroupIndex() != -1;
            }
        }

        private int GetSelectedGroupIndex()
        {
            // Returns the position of the first checked top-level node, or -1 if none is checked.
            for (int i = 0; i < atvGroups.Nodes.Count; i++)
            {
                DevComponents.AdvTree.Node node = atvGroups.Nodes[i];
                if (node.Checked)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks run in order: empty name, then duplicate name through the caller's delegate, then
        /// missing signer. The first one that fails shows its warning and returns false.
        /// </summary>
        private bool checkForRequiredInputs()
        {
            if (!string.IsNullOrEmpty(this.txtFieldName.Text.Trim()))
            {
                if (_doesBlankFieldExist.Invoke(this.txtFieldName.Text.Trim()))
                {
                    MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_SAME_FIELD_EXIST"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else if(!HasSelectedItems() && !chkIWillSign.Checked)
                {
                    MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_SIGNER_NOT_SELECT"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            else
            {
                MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_ENTER_FIELD_NAME"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false; 
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The && means the signer-count rules run only after the basic inputs pass, so at most
            // one warning appears per click.
            if (checkForRequiredInputs() &&  isBlankFieldCreationValid())
            {
                // Must come before Close so that SelectedContacts is filled by the time ShowDialog
                // returns OK to the caller.
                SaveSelectedIndices();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnAddContact_Click(object sender, System.EventArgs e)
        {
            MelvoraAddContactForm addContactForm = new MelvoraAddContactForm();
            // Because of the && the add-contact dialog opens only when a manager exists.
            if (_melvoraCollabInfoMananger != null && addContactForm.ShowDialog() == DialogResult.OK)
            {
                System.Collections.Generic.List<string> groups = null;

                // The new contact gets a null group list. A false result from AddNewContact shows
                // a warning and leaves the controls as they were.
                if (_melvoraCollabInfoMananger.AddNewContact(new MelvoraContact(addContactForm.ContactName,
                                                  addContactForm.EmailAddress,
                                                  groups,
                                                  true)))
                {
                    // Rebuilding also clears any check marks the user had made.
                    populateControls();
                }
                else
                {
                    MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_EMAIL_ALREADY_EXIST"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void lstvIndividuals_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView.CheckedListViewItemCollection collection = lstvIndividuals.CheckedItems;
            // Once any individual is checked, the self-sign box and the group tree are disabled;
            // unchecking the last one turns them back on.
            chkIWillSign.Enabled = collection.Count <= 0;
            atvGroups.Enabled = chkIWillSign.Enabled;
        }

        private void chkIWillSign_CheckedChanged(object sender, System.EventArgs e)
        {
            // Self-signing disables both other ways of choosing signers.
            lstvIndividuals.Enabled = !chkIWillSign.Checked;
            atvGroups.Enabled = lstvIndividuals.Enabled;
        }

        private void atvGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A selected group node disables the individual list and the self-sign box.
            chkIWillSign.Enabled = atvGroups.SelectedIndex < 0;
            lstvIndividuals.Enabled = chkIWillSign.Enabled;
        }

        /// <summary>
        /// Counts how many signers the new field would have and applies the manager's rules. If the
        /// manager reports a field assigned to several contacts, creation is refused outright. One
        /// signer is always allowed. Several signers are refused once any blank field exists, for
        /// example two checked contacts with one existing blank field. Zero signers returns false
        /// without a message.
        /// </summary>
        private bool isBlankFieldCreationValid()
        {
            if (this._melvoraCollabInfoMananger != null && this._melvoraCollabInfoMananger.MultipleContactsAssignedFieldPresent())
            {
                MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_BFLD_CREATION_ERR"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int selectedCount = 0;
            if (this.tabMain.SelectedTab == this.tabPageIndividuals)
            {
                ListView.CheckedListViewItemCollection collection = lstvIndividuals.CheckedItems;
                int selectedItemsCount = collection.Count;
                selectedCount += selectedItemsCount;
                // The self-sign box adds a signer only when it is both enabled and checked.
                if(chkIWillSign.Enabled & chkIWillSign.Checked)
                    selectedCount++;
            }
            else if (this.tabMain.SelectedTab == this.tabPageGroups)
            {
                if (GetSelectedGroupIndex() >= 0)
                {
                    selectedCount++;
                }
            }

            if (selectedCount == 1)
            {
                //new blank field to be created is for one person/group, any fields are allowed.
                return true;
            }
            else if (selectedCount > 1)
            {
                //new blank field to be created is for multiple person/groups, 
                //if one blank field exists, deny the signature.
                if (this._melvoraCollabInfoMananger.GetBlankFieldsCount() > 0)
                {
                    MessageBox.Show(PLM["MELVORA_BLNK_FLD_CREAT_MSG_BFLD_CREATION_ERR_MULTI_SIG"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs right after InitializeComponent in both constructors, so these localized strings
        /// replace the designer's fixed texts.
        /// </summary>
        void SetLangauageSpecificData()
        {
            lblFieldName.Text = PLM["MELVORA_BLNK_FLD_CREAT_LBL_NAME"];
            tabPageIndividuals.Text = PLM["MELVORA_BLNK_FLD_CREAT_TAB_INVDUL"];
            btnAddContact.Text = PLM["MELVORA_BLNK_FLD_CREAT_ADD_CONTACT"];
            lblNote.Text = PLM["MELVORA_BLNK_FLD_CREAT_NOTE"];
            tabPageGroups.Text = PLM["MELVORA_BLNK_FLD_CREAT_GROP"];
            chkIWillSign.Text = PLM["MELVORA_BLNK_FLD_CREAT_CHK_TXT"];
            
            this.Text = PLM["MELVORA_BLNK_FLD_CREAT_TITLE"];
            btnOK.Text = PLM["CSA_BTN_OK"];
            btnCancel.Text = PLM["SIGNING_BTN_CANCEL"];


        }
    }
}
