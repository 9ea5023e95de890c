/*
 * Keeps one signer's name, email address and the names of the blank fields assigned to them, plus
 * a created flag. The collaboration manager appends field names while parsing or through
 * AddBlankField, and strips a name through RemoveBlankField when that field is deleted.
 */
using System;
using System.Collections.Generic;
using ADSSGoSignSign = Com.Dallanix.ADSS.Client.API.GoSign.Protocol;

namespace PDFSnS.MelvoraIntegration
{
    public class MelvoraContact
    {
        private string _name;
        private string _emailAddress;
        /// <summary>
        /// Copied into the gosign Contact's created flag; the manager sets it false on every
        /// contact after an update round in which new contacts were added.
        /// </summary>
        private bool _createdInPSS;
        /// <summary>
        /// Null means no assigned fields: RemoveBlankField resets it to null once the last name is
        /// removed, and both Has checks treat null and empty alike.
        /// </summary>
        private List<string> _blankFieldNames;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string EmailAddress
        {
            get { return this._emailAddress; }
            set { this._emailAddress = value; }
        }

        public bool CreatedInPSS
        {
            get { return this._createdInPSS; }
            set { this._createdInPSS = value; }
        }

        public List<string> BlankFieldNames
        {
            get { return this._blankFieldNames; }
            set { this._blankFieldNames = value; }
        }

        /// <summary>
        /// Constructor for Contact class.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="email"></param>
        /// <param name="blankFieldNames"></param>
        /// <param name="isCreatedInPSS"></param>
        public MelvoraContact(string name, string email, List<string> blankFieldNames, bool isCreatedInPSS)
        {
            _name = name;
            _emailAddress = email;
            _blankFieldNames = blankFieldNames;
            _createdInPSS = isCreatedInPSS;
        }

        public bool HasBlankField(string fieldName)
        {
            if (_blankFieldNames == null || _blankFieldNames.Count <= 0)
                return false;

            foreach (String name in _blankFieldNames)
            {
                // Names match by exact, case-sensitive string equality.
                if (name == fieldName)
                    return true;
            }

            return false;
        }

        public bool HasBlankFields()
        {
            if (_blankFieldNames == null || _blankFieldNames.Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false and changes nothing when the name is already present. The manager's XML
        /// parsing appends to BlankFieldNames directly instead of calling this.
        /// </summary>
        public bool AddBlankField(string fieldName)
        {
            if (!HasBlankField(fieldName))
            {
                if (this._blankFieldNames == null)
                    this._blankFieldNames = new List<string>();
                this._blankFieldNames.Add(fieldName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes a blankfield from the list of assigned blankfields to the contact.
        /// </summary>
        /// <param name="blankfieldName">Name of the blankField to remove.</param>
        internal void RemoveBlankField(string blankfieldName)
        {
            if (String.IsNullOrEmpty(blankfieldName))
                return;

            // The list must be non-null here. List.Remove drops only the first matching entry.
            this._blankFieldNames.Remove(blankfieldName);

            if (this._blankFieldNames.Count == 0)
                this._blankFieldNames = null;
        }
    }
}
