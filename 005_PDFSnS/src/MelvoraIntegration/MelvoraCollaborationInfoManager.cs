using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Drawing;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// Holds the signer, group and blank-field data for one document. Contacts and groups are
    /// referenced by their position in the lists, so entries in those lists must never be reordered
    /// or removed while indices to them are stored.
    /// </summary>
    public class MelvoraCollaborationInfoManager
    {

        /// <summary>
        /// Keyed by field name. Every field named in the two mapping dictionaries below is expected
        /// to have an entry here.
        /// </summary>
        private Dictionary<string, MelvoraBlankFieldInfo> _blankFieldsList = null;
        /// <summary>
        /// Maps a field name to positions in _allContactsList. A field may have several contacts,
        /// and a loaded field may have a null list until it is first touched.
        /// </summary>
        private Dictionary<string, List<int>> _blankFieldContactsList = null;
        /// <summary>
        /// Contacts are unique by email address, as enforced by contactExists.
        /// </summary>
        private List<MelvoraContact> _allContactsList = null;
        
        private bool _newContactsAdded = false;
        private bool _newBlankFieldsAdded = false;
        private bool _blankFieldsModified = false;

        private string _ownerEmailAddress;

        //for groups
        private Dictionary<string, int> _blankFieldGroupsMapping = null;
        private List<MelvoraGroup> _allGroups = null;


        /// <summary>
        /// Returns true/false depending on whether the collaboration 
        /// info contains groups or not.
        /// </summary>
        /// <returns></returns>
        public bool HasGroups()
        {
            if (_allGroups != null && _allGroups.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the list of all groups contained in the document.
        /// </summary>
        /// <returns></returns>
        public List<MelvoraGroup> Groups
        {
            get { return _allGroups; }
        }

        /// <summary>
        /// Returns the MelvoraGroup object with the given name.
        /// </summary>
        /// <param name="name">name of the group.</param>
        /// <returns>MelvoraGroup with the name. Returns null if it doesnt exist.</returns>
        public MelvoraGroup GetGroup(string name)
        {
            int index;
            // The assignment inside the condition keeps the index, so the list is searched only
            // once.
            if ((index = GroupIndex(name)) != -1)
                return _allGroups[index];
            else
                return null;
        }
        
        /// <summary>
        /// Gets the group at the given index in the group list.
        /// Returns null if the index is found to be out of bounds.
        /// </summary>
        /// <param name="index">index of the group to retreive from the list.</param>
        /// <returns>MelvoraGroup at the given index, null otherwise (if index is out of bounds).</returns>
        public MelvoraGroup GetGroup(int index)
        {
            if (_allGroups != null && index >= 0 && index < _allGroups.Count)
                return _allGroups[index];
            else
                return null;
        }
        
        /// <summary>
        /// Returns the index of the group in the group list, given the name of group.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GroupIndex(string name)
        {
            if (_allGroups != null)
            {
                for (int i = 0; i < _allGroups.Count; i++)
                {
                    MelvoraGroup ag = _allGroups[i];
                    // The match is exact and case-sensitive, and the first group with the name
                    // wins. Loading skips duplicate names, so later groups with the same name are
                    // never added.
                    if (ag.GroupName == name)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns true if one or more blank fields are assigned to more than 1 contact.
        /// Otherwise it returns false.
        /// This method is used when saving a PDF without ADSS server, which blank
        /// fields are not supported.
        /// </summary>
        /// <returns></returns>
        public bool MultipleContactsAssignedFieldPresent()
        {
            if (_blankFieldContactsList != null)
            {
                foreach (KeyValuePair<string, List<int>> pair in _blankFieldContactsList)
                {
                    // A count above 1 means the field has more than one signer. Fields that are
                    // mapped only to a group are not counted here.
                    if (pair.Value.Count > 1)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the MelvoraGroup assigned to the given blank field.
        /// Returns null if no group is assigned to the given field.
        /// </summary>
        /// <param name="fieldName">Name of the field for which the group is needed to be searched.</param>
        /// <returns>MelvoraGroup if found, null otherwise.</returns>
        public MelvoraGroup GetGroupAssignedToField(string fieldName)
        {
            // All five checks are needed: the mapping can hold names of fields that were never
            // added to _blankFieldsList, and the mapping dictionary may still be null.
            if (_blankFieldsList != null && _blankFieldsList.ContainsKey(fieldName)
                && _allGroups != null && _blankFieldGroupsMapping != null
                && _blankFieldGroupsMapping.ContainsKey(fieldName))
            {
                int index = _blankFieldGroupsMapping[fieldName];
                return _allGroups[index];
            }

            return null;
        }

        /// <summary>
        /// Assigns a group to the given field.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="groupIndex"></param>
        public void AssignGroupToField(string fieldName, int groupIndex)
        {
            if (String.IsNullOrEmpty(fieldName) || groupIndex < 0)
                return;

            if (_allGroups == null || _blankFieldsList == null)
                return;
            
            // Only existing fields and in-range groups are mapped. Dictionary.Add throws if the
            // field already has a group, so a field cannot be reassigned through this method.
            if (_blankFieldsList.ContainsKey(fieldName) && this.GetGroup(groupIndex) != null)
            {
                if(_blankFieldGroupsMapping==null)
                    this._blankFieldGroupsMapping = new Dictionary<string,int>();
                _blankFieldGroupsMapping.Add(fieldName, groupIndex);
            }
        }

        /// <summary>
        /// The three flags drive CollaborationInfoModified. LoadMelvoraContacts clears them and
        /// UpdateCollabInfoAfterMelvoRaUpdate resets them.
        /// </summary>
        public bool NewContactsAdded
        {
            get { return this._newContactsAdded; }
            set { this._newContactsAdded = value; }
        }

        public bool NewBlankFieldsAdded
        {
            get { return this._newBlankFieldsAdded; }
            set { this._newBlankFieldsAdded = value; }
        }

        public bool BlankFieldsModified
        {
            get { return this._blankFieldsModified; }
            set { this._blankFieldsModified = value; }
        }

        public string OwnerEmailAddress
        {
            get { return this._ownerEmailAddress; }
            set { this._ownerEmailAddress = value; }
        }

        /// <summary>
        /// Contructor for MelvoraCollaboration Manager Object.
        /// MelvoraCollaborationManager is instantiated when a document containing
        /// melvora contact information requires digital signing.
        /// </summary>
        /// <param name="contactInfoInBase64">Contact infromation embedded in documents.
        /// This is base64 format of an xml string.</param>
        public MelvoraCollaborationInfoManager(string contactInfoInBase64, string ownerEmailAddress)
        {
            // With no owner address, nothing is loaded and every collection stays null. Most
            // queries then return null or -1 instead of data.
            if (String.IsNullOrEmpty(ownerEmailAddress))
                return;

            _ownerEmailAddress = ownerEmailAddress;
            LoadMelvoraContacts(contactInfoInBase64);
        }

        /// <summary>
        /// Loads the Melvora contact information from the given Base
        /// 64 encoded string.
        /// </summary>
        /// <param name="contactInfoInBase64">Base 64 string containing xml data
        /// about the melvora contacts.</param>
        public void LoadMelvoraContacts(string contactInfoInBase64)
        {
            // A null or empty input leaves the current state, including the change flags,
            // untouched.
            if (String.IsNullOrEmpty(contactInfoInBase64))
                return;

            string contactInfoXml;
            try
            {
                // The payload is UTF-8 XML. Invalid Base64 is swallowed here and treated the same
                // as having no data.
                contactInfoXml = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(contactInfoInBase64));
            }
            catch (Exception ex)
            {
                contactInfoXml = null;
            }

            if (String.IsNullOrEmpty(contactInfoXml))
                return;

            try
            {
                //load the xml to parse the signers.
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(contactInfoXml);

                //Parse the contacts
                XmlNodeList xnl = xd.SelectNodes("/Contacts/Contact");
                // A document with groups but no top-level Contact elements returns here, so its
                // groups are never loaded.
                if (xnl == null || (xnl.Count == 0))
                    return;

                if (this._blankFieldsList == null)
                    this._blankFieldsList = new Dictionary<string, MelvoraBlankFieldInfo>();                

                if (this._allContactsList == null)
                    this._allContactsList = new List<MelvoraContact>();

                if (this._blankFieldContactsList == null)
                    this._blankFieldContactsList = new Dictionary<string, List<int>>();

                foreach (XmlNode contact in xnl)
                {
                    // The name and email are read by child position, not by element name: child 0
                    // is the name and child 1 is the email. Whitespace text nodes would shift
                    // these positions.
                    string cname = contact.ChildNodes[0].InnerText;
                    string cemail = contact.ChildNodes[1].InnerText;

                    // A contact whose email is already known is skipped entirely, including its
                    // fields, so the first occurrence wins.
                    if (!contactExists(cemail))
                    {
                        //create a contact
                        MelvoraContact ac = new MelvoraContact(cname, cemail, null, false);
                        _allContactsList.Add(ac);
                        // This position is what the field-to-contact map stores. It stays valid
                        // only because contacts are only ever appended.
                        int index = _allContactsList.Count - 1;

                        XmlNodeList blankFields = ((XmlElement)contact).GetElementsByTagName("BlankFields");
                        if (blankFields != null && (blankFields.Count > 0))
                        {
                            XmlNodeList fields = ((XmlElement)blankFields[0]).GetElementsByTagName("Field");
                            if (fields != null && (fields.Count > 0))
                            {
                                foreach (XmlNode field in fields)
                                {
                                    string bfname = field.ChildNodes[0].InnerText;

                                    // The first occurrence of a field name fixes its order. Later
                                    // occurrences only add more signers.
                                    if (this._blankFieldsList != null && !_blankFieldsList.ContainsKey(bfname))
                                    {
                                        int order;
                                        try
                                        {
                                            // A missing or non-numeric order becomes 0, which puts
                                            // that field at the front of the signing sequence.
                                            order = int.Parse(field.ChildNodes[1].InnerText);
                                        }
                                        catch (Exception ex)
                                        {
                                            order = 0;
                                        }

                                        // Loaded fields have no geometry yet: an empty rectangle
                                        // and page -1.
                                        MelvoraBlankFieldInfo abfi = new MelvoraBlankFieldInfo(bfname, order, false, new Rectangle(), -1);
                                        _blankFieldsList.Add(bfname, abfi);
                                    }

                                    //update the HAshmap that holds info about which blankFIelds are assigned to which
                                    //contact?
                                    //advantage is we dont need to loop through all indiviual contacts to check this.
                                    //the disadv is we need an extra int array here aswell. Lets see if it improves performance.
                                    if (!this._blankFieldContactsList.ContainsKey(bfname))
                                        this._blankFieldContactsList.Add(bfname, null);

                                    List<int> l = this._blankFieldContactsList[bfname];
                                    if (l == null)
                                    {
                                        l = new List<int>();
                                        this._blankFieldContactsList[bfname] = l;
                                    }
                                    // If the same field appears twice under one contact, the index
                                    // is added twice, and the contact's name list gets a duplicate
                                    // too.
                                    l.Add(index);

                                    //update the MelvoraContact object as well
                                    if (ac.BlankFieldNames == null)
                                        ac.BlankFieldNames = new List<string>();
                                    ac.BlankFieldNames.Add(bfname);
                                }
                            }
                        }
                    }
                }

                //load groups if they exist
                XmlNodeList groups = xd.SelectNodes("/Contacts/Group");
                if (groups != null && (groups.Count > 0))
                {
                    foreach (XmlNode group in groups)
                    {
                        XmlNode groupNameNode = group.SelectSingleNode("Name");
                        if (groupNameNode != null && !String.IsNullOrEmpty(groupNameNode.InnerText))
                        {
                            string groupName = groupNameNode.InnerText;
                            MelvoraGroup groupObject = new MelvoraGroup(groupName, null);
                            if (this._allGroups == null)
                                this._allGroups = new List<MelvoraGroup>();
                            // Only the first group with a given name is kept. Its duplicates, with
                            // their fields and contacts, are ignored.
                            if (this.GetGroup(groupName) == null)
                            {
                                _allGroups.Add(groupObject);
                                // Fields below map to this position in _allGroups.
                                int groupIndex = _allGroups.Count - 1;
                                Console.WriteLine("group: " + groupName);

                                //Parse the Blank fields that belong to this group.
                                XmlNode blankFieldsNode = group.SelectSingleNode("BlankFields");
                                if (blankFieldsNode != null)
                                {
                                    XmlNodeList fields = blankFieldsNode.SelectNodes("Field");
                                    if (fields != null && (fields.Count > 0))
                                    {
                                        foreach (XmlNode field in fields)
                                        {
                                            string bfname = field.ChildNodes[0].InnerText;

                                            if (this._blankFieldsList != null && !_blankFieldsList.ContainsKey(bfname))
                                            {
                                                int order;
                                                try
                                                {
                                                    order = int.Parse(field.ChildNodes[1].InnerText);
                                                }
                                                catch (Exception ex)
                                                {
                                                    order = 0;
                                                }

                                                MelvoraBlankFieldInfo abfi = new MelvoraBlankFieldInfo(bfname, order, false, new Rectangle(), -1);
                                                _blankFieldsList.Add(bfname, abfi);
                                                Console.WriteLine("\tBlandField: " + bfname);
                                            }

                                            if (this._blankFieldGroupsMapping == null)
                                                this._blankFieldGroupsMapping = new Dictionary<string, int>();
                                            // A field that is listed under several groups keeps
                                            // the first group only.
                                            if(!_blankFieldGroupsMapping.ContainsKey(bfname))
                                                this._blankFieldGroupsMapping.Add(bfname, groupIndex);
                                        }
                                    }
                                }

                                //Parse the contacts in this group.
                                XmlNode contactsNode = group.SelectSingleNode("Contacts");
                                if (contactsNode != null)
                                {
                                    XmlNodeList cnodes = contactsNode.SelectNodes("Contact");
                                    if (cnodes != null && (cnodes.Count > 0))
                                    {
                                        List<Contact> contactsList = groupObject.ContactsInGroup;
                                        if (contactsList == null)
                                        {
                                            contactsList = new List<Contact>();
                                            groupObject.ContactsInGroup = contactsList;
                                        }
                                        foreach (XmlNode cnode in cnodes)
                                        {
                                            string cname = cnode.ChildNodes[0].InnerText;
                                            string cemail = cnode.ChildNodes[1].InnerText;

                                            Contact melvoraContact = new Contact();
                                            melvoraContact.SetName(cname);
                                            melvoraContact.SetEmailAddress(cemail);
                                            melvoraContact.SetCreated(false);

                                            // Group members are stored as gosign Contact objects,
                                            // not MelvoraContact. They are never added to
                                            // _allContactsList, so they are not checked by
                                            // CanSignField.
                                            contactsList.Add(melvoraContact);
                                            Console.WriteLine("\tGContact: " + cname + " (" + cemail + ")");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //No changes previously
                this._blankFieldsModified = false;
                this._newContactsAdded = false;
                this._newBlankFieldsAdded = false;
            }
            catch (Exception ex)
            {
                // Any parsing failure, including a missing child node, is wrapped with the
                // original exception as the inner exception.
                throw new Exception("loadMelvoraContacts encountered an error during parsing.", ex);
            }
        }

        /// <summary>
        /// Tries to add the given contact to the list of MelvoraContacts.
        /// </summary>
        /// <param name="melvoraContact">MelvoraContact to add.</param>
        /// <returns>true if new contact is added, false otherwise.</returns>
        public bool AddNewContact(MelvoraContact melvoraContact)
        {
            //first check if contact already present in the list.
            if (melvoraContact!= null && !contactExists(melvoraContact.EmailAddress))
            {
                // This throws if nothing was loaded, because _allContactsList is still null then.
                // The new contact has no fields yet, and its position is Count-1.
                _allContactsList.Add(melvoraContact);
                this._newContactsAdded = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a new BlanField to the document. Adds the blank field only if it
        /// does not already exist in the collection.
        /// </summary>
        /// <param name="melvoraBlankFieldInfo"></param>
        /// <returns>returns 1 to show field was added. Returns -1 if 
        /// field already exists, returns 0 if field was not added due to other reasons.</returns>
        public int AddNewBlankField(MelvoraBlankFieldInfo melvoraBlankFieldInfo, SelectedContacts selectedContacts)
        {
            // A null selectedContacts itself is not guarded against and throws.
            if (melvoraBlankFieldInfo == null || selectedContacts.SelectedContactIndices == null
                || selectedContacts.SelectedContactIndices.Count <= 0)
            {
                return 0;
            }

            // This also throws on a null _blankFieldsList, which means no data was loaded.
            if (!_blankFieldsList.ContainsKey(melvoraBlankFieldInfo.Name))
            {
                //add the field info.
                _blankFieldsList.Add(melvoraBlankFieldInfo.Name, melvoraBlankFieldInfo);

                if (selectedContacts.SelectedContactType == ContactType.Contact)
                {
                    //update the fields list
                    _blankFieldContactsList.Add(melvoraBlankFieldInfo.Name, selectedContacts.SelectedContactIndices);

                    //update the contacts to refer to the blankfield as well
                    foreach (int i in selectedContacts.SelectedContactIndices)
                    {
                        this._allContactsList[i].AddBlankField(melvoraBlankFieldInfo.Name);
                    }
                }
                else
                {
                    //update mapping if multiple contacts are in the contactIndices list
                    if (this._blankFieldGroupsMapping == null)
                        this._blankFieldGroupsMapping = new Dictionary<string, int>();
                    // Without loaded groups, the field is added with no signer mapping at all.
                    if ( this._allGroups != null )
                    {
                            int index = selectedContacts.SelectedContactIndices[0];
                            this._blankFieldGroupsMapping.Add(melvoraBlankFieldInfo.Name, index);
                    }
                }

                //update the sequence of fields.
                if (melvoraBlankFieldInfo.Order == -1)
                {
                    int maxOrder = this.GetMaxOrderValue();
                    melvoraBlankFieldInfo.Order = maxOrder+1;
                }

                //set the flag saying that new blank field was added
                this._newBlankFieldsAdded = true;
                // This returns 1 even if the field ended up mapped to neither contacts nor a
                // group.
                return 1;
            }
            else
                return -1;
        }

        /// <summary>
        ///  Removes the blank field from the document.
        /// </summary>
        /// <param name="blankfieldName">Name of the blankfield to remove</param>
        internal void RemoveBlankField(string blankfieldName)
        {
            if (String.IsNullOrEmpty(blankfieldName))
                return;

            // This returns without doing anything unless all three collections exist, so it needs
            // data to have been loaded.
            if (this._blankFieldsList == null || this._allContactsList == null || this._blankFieldContactsList == null)
                return;

            if (this._blankFieldsList.ContainsKey(blankfieldName))
            {
                //remove the entry from blankfields list
                this._blankFieldsList.Remove(blankfieldName);
                this._blankFieldsModified = true;

                if (this._blankFieldGroupsMapping != null)
                    this._blankFieldGroupsMapping.Remove(blankfieldName);

                // The contact mapping is cleaned up below.
                if (this._blankFieldContactsList.ContainsKey(blankfieldName))
                {
                    //and also from the contact list map of blankfields.
                    List<int> indices = this._blankFieldContactsList[blankfieldName];
                    foreach (int index in indices)
                    {
                        MelvoraContact contact = this._allContactsList[index];
                        contact.RemoveBlankField(blankfieldName);
                    }

                    //remove the entry from the map for this field
                    this._blankFieldContactsList.Remove(blankfieldName);
                }
            }
        }

        /// <summary>
        /// Gets the max order value in the set of
        /// blank fields defined in the document.
        /// </summary>
        /// <returns>int order, 0 if no blank fields are defined.</returns>

        private int GetMaxOrderValue()
        {

            // Starting at 0 means negative orders never count. With an empty or null list, the
            // next field gets order 1.
            int maxOrder = 0;
            if (_blankFieldsList != null)
            {
                foreach (String s in _blankFieldsList.Keys)
                {
                    MelvoraBlankFieldInfo info = _blankFieldsList[s];

                    if (info != null && info.Order > maxOrder)
                        maxOrder = info.Order;
                }
            }
            return maxOrder;
        }

        /// <summary>
        /// Returns the minimum order value present in
        /// the set of blank field in this document.
        /// </summary>
        /// <returns></returns>
        public int GetMinBlankFieldOrder()
        {
            if (_blankFieldsList == null || _blankFieldsList.Count <= 0)
                return -1;

            // Orders of 100 or above are never reported as the minimum; 100 is returned instead.
            // For example, orders {150, 200} give 100.
            int minOrderValue = 100; //default value of max order
            MelvoraBlankFieldInfo abfi = null;
            foreach (String key in _blankFieldsList.Keys)
            {
                abfi = _blankFieldsList[key];
                // A null field entry here throws.
                if (abfi.Order < minOrderValue)
                    minOrderValue = abfi.Order;
            }

            return minOrderValue;
        }

        /// <summary>
        /// Returns true if contacts info has been modified .
        /// </summary>
        /// <returns></returns>
        public bool CollaborationInfoModified()
        {
            if (_newBlankFieldsAdded || _newContactsAdded || _blankFieldsModified)
                return true;
            else
                return false;
        }

        public int GetContactsCount()
        {
            if (_allContactsList != null)
                return _allContactsList.Count;
            else 
                return -1;
        }

        public MelvoraContact GetContact(int index)
        {            
            // Negative indices are not checked, and this throws if no contacts were loaded.
            if (index < _allContactsList.Count)
                return _allContactsList[index];
            else
                return null;
        }

        /// <summary>
        /// Returns the list of contacts assigned to this blankField.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public List<MelvoraContact> GetContactsAssignedToField(string fieldName)
        {
            if (_blankFieldContactsList != null && _blankFieldContactsList.Count > 0)
            {
                if (!String.IsNullOrEmpty(fieldName) && _blankFieldContactsList.ContainsKey(fieldName))
                {
                    List<MelvoraContact> list = new List<MelvoraContact>();

                    List<int> contactIndices = _blankFieldContactsList[fieldName];
                    for (int i = 0; i < contactIndices.Count; i++)
                    {
                        int index = contactIndices[i];
                        // The upper bound uses <=, so an index equal to Count passes this check.
                        if (index >= 0 && index <= _allContactsList.Count)
                            list.Add(_allContactsList[index]);
                    }
                    return list;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the array of all Blankfields stored in the document level 
        /// data structure for communication with melvora.
        /// </summary>
        /// <returns></returns>
        public List<BlankField> getBlankFieldsForMelvoraUpdate()
        {
            if (_blankFieldsList != null)
            {
                List<BlankField> bfs = new List<BlankField>();
                foreach (String key in _blankFieldsList.Keys)
                {
                    BlankField bf = PSSToMelvoraBlankField(_blankFieldsList[key]);
                    bfs.Add(bf);

                    //sign signedBy list for melvora
                    if (_blankFieldContactsList.ContainsKey(key))
                    {
                        List<int> l = _blankFieldContactsList[key];
                        ArrayList contacts = new ArrayList();
                        foreach (int i in l)
                        {
                            contacts.Add(PSSToMelvoraContact(_allContactsList[i]));
                        }
                        bf.SetSignedBy(contacts);
                    }

                    //set the signedBy list for blankfield with groups also
                    if (_blankFieldGroupsMapping != null && _blankFieldGroupsMapping.ContainsKey(key))
                    {
                        int groupIndex = _blankFieldGroupsMapping[key];
                        MelvoraGroup group = _allGroups[groupIndex];

                        Group gosignGroup = PSSToGosignGroup(group);
                        ArrayList groups = new ArrayList();
                        groups.Add(gosignGroup);
                        // If a field also has contacts, the group list set here replaces them as
                        // the field's signedBy.
                        bf.SetSignedBy(groups);
                    }
                }
                return bfs;
            }
            else
                return null;
        }

        /// <summary>
        /// Call this after the server has accepted an update. It marks every field and contact, not
        /// only the changed ones, as IsCreated and CreatedInPSS false, and clears the matching
        /// flags.
        /// </summary>
        public void UpdateCollabInfoAfterMelvoRaUpdate()
        {
            //if blankFields were moded in the UI, then we will indicate 
            //that they have been updated as soon as we hear back from melvora.
            if (_blankFieldsModified || _newBlankFieldsAdded)
            {
                if (_blankFieldsList != null)
                {
                    foreach (String bfName in _blankFieldsList.Keys)
                    {
                        MelvoraBlankFieldInfo bf = _blankFieldsList[bfName];
                        bf.IsCreated = false;
                    }
                }
                _blankFieldsModified = false;
                _newBlankFieldsAdded = false;
            }

            if (_newContactsAdded)
            {
                if (_allContactsList != null)
                {
                    foreach (MelvoraContact ac in _allContactsList)
                    {
                        ac.CreatedInPSS = false;
                    }
                }
                _newContactsAdded = false;
            }
        }

        private Group PSSToGosignGroup(MelvoraGroup gp)
        {
            if (gp == null)
                return null;

            Group g = new Group();
            g.SetName(gp.GroupName);

            g.SetContacts(gp.GetContactsForGosignAPI());
            return g;
        }

        private Contact PSSToMelvoraContact(MelvoraContact melvoraContact)
        {
            if (melvoraContact != null)
            {
                Contact c = new Contact();
                c.SetCreated(melvoraContact.CreatedInPSS);
                c.SetEmailAddress(melvoraContact.EmailAddress);
                c.SetName(melvoraContact.Name);
                return c;
            }
            else
                return null;
        }

        /// <summary>
        /// Crates an MelvoraBlankField from ProSelfSIgn blankfield.
        /// This is necessary to send the blankfield details in the signingParam.
        /// </summary>
        /// <param name="melvoraBlankField"></param>
        /// <returns></returns>
        private BlankField PSSToMelvoraBlankField(MelvoraBlankFieldInfo melvoraBlankField)
        {
            if (melvoraBlankField != null)
            {
                BlankField bf = new BlankField();
                bf.SetName(melvoraBlankField.Name);
                bf.SetOrder(melvoraBlankField.Order);
                bf.SetCreated(melvoraBlankField.IsCreated);
                bf.SetX(melvoraBlankField.BoundingRect.X);
                bf.SetY(melvoraBlankField.BoundingRect.Y);
                bf.SetWidth(melvoraBlankField.BoundingRect.Width);
                bf.SetHeight(melvoraBlankField.BoundingRect.Height);
                bf.SetPageNo(melvoraBlankField.Page);

                return bf;
            }
            else
                return null;
        }

        /// <summary>
        /// Checks, in order: that the field exists, that the email is a known contact, that the
        /// field is mapped to that contact, and then the order. Group members are not considered.
        /// </summary>
        public CanSignFieldEnum CanSignField(string fieldName, string emailAddress)
        {
            if (String.IsNullOrEmpty(fieldName) || String.IsNullOrEmpty(emailAddress))
                throw new ArgumentException("Field name or Email Address cannot be null in canSignField.");

            if (this._allContactsList == null || _blankFieldContactsList == null)
            {
                //no contacts information present in the document
                return CanSignFieldEnum.ContactNotPresent;
            }

            //check that the user is indeed entitled to sign the given field
            MelvoraBlankFieldInfo abfi = GetBlankField(fieldName);
            if (abfi != null)
            {
                bool found = false;
                int index;
                for (index = 0; index < _allContactsList.Count; index++)
                {
                    MelvoraContact c = _allContactsList[index];
                    // The email must match exactly, including case.
                    if (c.EmailAddress == emailAddress)
                    {
                        found = true;
                        break;
                    }
                }

                //check if current contact exists in the collab object
                if (!found)
                    return CanSignFieldEnum.ContactNotPresent;


                //found the currentSigner and also the required blank field
                //check if the blankField is associated with the given sgner.
                List<int> indices = _blankFieldContactsList.ContainsKey(fieldName) ? _blankFieldContactsList[fieldName] : null;
                if (indices == null || indices.Count <= 0 || !indices.Contains(index))
                {
                    return CanSignFieldEnum.MappingNotPresent;
                }
                else
                {
                    //Rule: The current blankfield in should be the one with lowest order number
                    //in the signers set of blank fields.
                    int min = GetMinBlankFieldOrder();
                    if (min < 0)
                        return CanSignFieldEnum.Error;
                    else
                    {
                        if (abfi.Order > min)
                            return CanSignFieldEnum.OrderNotValid;
                        else
                            return CanSignFieldEnum.CanSign;
                    }
                }
            }
            else
            {
                return CanSignFieldEnum.FieldNotPresent;
            }
        }

        public List<MelvoraBlankFieldInfo> GetAssignedBlankFields()
        {
            if (_blankFieldContactsList != null && _blankFieldContactsList.Count > 0)
            {
                List<MelvoraBlankFieldInfo> list = new List<MelvoraBlankFieldInfo>();
                foreach (String key in _blankFieldContactsList.Keys)
                {
                    // Only fields mapped to contacts are returned. Fields with a group only are
                    // skipped.
                    list.Add(_blankFieldsList[key]);
                }
                return list;
            }

            return null;
        }

        public void UpdateBlankFieldOrder(string bfName, int newOrder)
        {
            // The new order must be 1 or more. An unknown field name throws KeyNotFoundException
            // from the indexer.
            if (!String.IsNullOrEmpty(bfName) && (newOrder > 0) && _blankFieldsList != null)
            {
                MelvoraBlankFieldInfo bf = _blankFieldsList[bfName];

                if (bf != null && bf.Order != newOrder)
                {
                    bf.Order = newOrder;
                    _blankFieldsModified = true;
                }
            }
        }

        public List<string> GetContactEmailAddresses(string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
                return null;

            List<MelvoraContact> contacts = GetContactsAssignedToField(fieldName);
            List<string> emailAddresses = new List<string>();
            if (contacts != null)
            {
                foreach (MelvoraContact ac in contacts)
                {
                    // This collects each contact's email address. An unknown field
                    // gives an empty list, not null.
                    emailAddresses.Add(ac.EmailAddress);
                }
            }

            return emailAddresses;
        }

        public MelvoraBlankFieldInfo GetBlankField(string blankFieldName)
        {
            if (_blankFieldsList == null || string.IsNullOrEmpty(blankFieldName))
            {
                return null;
            }

            if (_blankFieldsList.ContainsKey(blankFieldName))
                return _blankFieldsList[blankFieldName];
            else
                return null;
        }

        /// <summary>
        /// Gets the blank field with the lowest order value.
        /// </summary>
        /// <returns></returns>
        public MelvoraBlankFieldInfo GetTopOrderBlankField()
        {
            if (_blankFieldsList != null)
            {
                String desiredKey = null;
                // Fields with order 1000 or above are never chosen. Among equal orders, the first
                // one in enumeration order wins.
                int orderMax = 1000;
                foreach (KeyValuePair<String, MelvoraBlankFieldInfo> pair in _blankFieldsList)
                {
                    MelvoraBlankFieldInfo bf = pair.Value;
                    if (bf.Order < orderMax)
                    {
                        orderMax = bf.Order;
                        desiredKey = bf.Name;
                    }
                }

                if (desiredKey != null)
                    return _blankFieldsList[desiredKey];
            }
            return null;
        }

        public List<String> GetBlankFieldNames()
        {
            if (_blankFieldsList == null)
                return null;

            if (_blankFieldsList != null)
            {
                List<String> l = new List<string>();
                foreach (String key in _blankFieldsList.Keys)
                {
                    l.Add(key);
                }
                return l;
            }
            return null;
        }

        internal int GetBlankFieldsCount()
        {
            if (_blankFieldsList != null)
                return _blankFieldsList.Count;
            else
                return -1;
        }

        private bool contactExists(string email)
        {
            // An empty email never counts as existing, so contacts with no email can be added more
            // than once.
            if(String.IsNullOrEmpty(email))
                return false;

            if (_allContactsList != null && (_allContactsList.Count > 0))
            {
                foreach (MelvoraContact ac in _allContactsList)
                {
                    if (ac.EmailAddress == email)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The caller's selection for a new field. For the Contact type, the indices are contact
        /// positions; for the Group type, the first index is a group position.
        /// </summary>
        public class SelectedContacts
        {
            public ContactType SelectedContactType;

            private List<int> _selectedContactIndices;

            public List<int> SelectedContactIndices
            {
                get { return this._selectedContactIndices; }
                set { this._selectedContactIndices = value; }
            }

            public SelectedContacts()
            {
            }
        }

        // Enumerations

        public enum CanSignFieldEnum
        {
            Error = 0,
            CanSign = 1,
            FieldNotPresent = 2,
            ContactNotPresent = 3,
            MappingNotPresent = 4,
            OrderNotValid = 5
        }

        public enum ContactType
        {
            Contact = 0,
            Group = 1
        }
    }
}
