using System;
using System.Collections.Generic;
using System.Collections;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// A named signer group whose members are gosign Contact objects. The name is required by the
    /// constructor.
    /// </summary>
    public class MelvoraGroup
    {
        private string _groupName;

        private List<Contact> _contactsInGroup = null;

        /// <summary>
        /// Returns name of the group
        /// </summary>
        public string GroupName
        {
            get { return this._groupName; }
            set { this._groupName = value; }
        }

        /// <summary>
        /// Returns the contacts in this group in the form of
        /// a List of gosign api's contact objects.
        /// </summary>
        public List<Contact> ContactsInGroup
        {
            get { return this._contactsInGroup; }
            set { this._contactsInGroup = value; }
        }

        /// <summary>
        /// Returns the contacts of this group as a hashtable keyed by email address,
        /// as required by the ADSS gosign api.
        /// </summary>
        /// <returns>Hashtable of contacts, null if the group has no contacts.</returns>
        public Hashtable GetContactsForGosignAPI()
        {
            // Gives null rather than an empty table when the contact list was never set.
            if (_contactsInGroup == null)
                return null;

            Hashtable ht = new Hashtable();
            foreach (Contact c in _contactsInGroup)
            {
                // Hashtable.Add throws on a duplicate or null email, so group members must have
                // unique, non-null addresses.
                ht.Add(c.GetEmailAddress(), c);
            }
            return ht;
        }

        public void AddContact(Contact c)
        {
            if (c != null)
            {
                if (_contactsInGroup == null)
                    _contactsInGroup = new List<Contact>();
                else if (_contactsInGroup.Contains(c))
                    return;

                _contactsInGroup.Add(c);
            }
        }

        public MelvoraGroup(string name, List<Contact> contacts)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentException("Group name cannot be null or empty in MelvoraGroup ctor.");

            this._groupName = name;
            // The caller's list is stored as is, not copied, and may be null.
            this._contactsInGroup = contacts;
        }
    }
}
