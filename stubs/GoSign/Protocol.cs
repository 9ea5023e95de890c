// Stand-in for the GoSign.Protocol namespace of the maker's GoSign client SDK
// (Com.Dallanix.ADSS.Client.API, not in the repo), written from its callers in 005's
// MelvoraIntegration: the value objects that a GoSign request carries or a response returns.
// Each writes itself as one element of the request/response XML (see GoSign.cs); scalars are
// attributes, except in SignatureVerifyInfo, whose children the callers read by name.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using U = Com.Dallanix.ADSS.Client.API.Util.Util;

namespace Com.Dallanix.ADSS.Client.API.GoSign.Protocol
{
    /// <summary>A signer: &lt;Contact Name=".." EmailAddress=".." Created="true|false"/&gt;.</summary>
    public class Contact
    {
        private string _name;
        private string _emailAddress;
        private bool _created;

        public void SetName(string name) { _name = name; }
        public string GetName() { return _name; }
        public void SetEmailAddress(string emailAddress) { _emailAddress = emailAddress; }
        public string GetEmailAddress() { return _emailAddress; }
        public void SetCreated(bool created) { _created = created; }

        internal void WriteTo(XmlNode parent)
        {
            XmlElement e = U.AddElement(parent, "Contact");
            U.SetAttribute(e, "Name", _name);
            U.SetAttribute(e, "EmailAddress", _emailAddress);
            e.SetAttribute("Created", XmlConvert.ToString(_created));
        }

        internal static Contact ReadFrom(XmlElement e)
        {
            Contact c = new Contact();
            c._name = e.HasAttribute("Name") ? e.GetAttribute("Name") : null;
            c._emailAddress = e.HasAttribute("EmailAddress") ? e.GetAttribute("EmailAddress") : null;
            c._created = e.GetAttribute("Created") == "true";
            return c;
        }
    }

    /// <summary>A group of signers: &lt;Group Name=".."&gt;&lt;Contact/&gt;...&lt;/Group&gt;, contacts in e-mail order.</summary>
    public class Group
    {
        private string _name;
        private Hashtable _contacts;

        public void SetName(string name) { _name = name; }
        public string GetName() { return _name; }
        /// <summary>Contacts keyed by e-mail address; null for none.</summary>
        public void SetContacts(Hashtable contacts) { _contacts = contacts; }
        public Hashtable GetContacts() { return _contacts; }

        internal void WriteTo(XmlNode parent)
        {
            XmlElement e = U.AddElement(parent, "Group");
            U.SetAttribute(e, "Name", _name);
            if (_contacts == null)
                return;
            List<string> keys = new List<string>();
            foreach (object key in _contacts.Keys)
                keys.Add((string)key);
            keys.Sort(System.StringComparer.Ordinal);
            foreach (string key in keys)
                ((Contact)_contacts[key]).WriteTo(e);
        }

        internal static Group ReadFrom(XmlElement e)
        {
            Group g = new Group();
            g._name = e.HasAttribute("Name") ? e.GetAttribute("Name") : null;
            foreach (XmlNode child in e.ChildNodes)
            {
                if (child.Name != "Contact")
                    continue;
                Contact c = Contact.ReadFrom((XmlElement)child);
                if (g._contacts == null)
                    g._contacts = new Hashtable();
                g._contacts[c.GetEmailAddress() ?? ""] = c;
            }
            return g;
        }
    }

    /// <summary>
    /// An empty signature field: &lt;BlankField Name Order Created X Y Width Height PageNo&gt;
    /// &lt;SignedBy&gt;Contact or Group elements&lt;/SignedBy&gt;&lt;/BlankField&gt; (SignedBy only when set).
    /// </summary>
    public class BlankField
    {
        private string _name;
        private int _order, _x, _y, _width, _height, _pageNo;
        private bool _created;
        private ArrayList _signedBy;

        public void SetName(string name) { _name = name; }
        public void SetOrder(int order) { _order = order; }
        public void SetCreated(bool created) { _created = created; }
        public void SetX(int x) { _x = x; }
        public void SetY(int y) { _y = y; }
        public void SetWidth(int width) { _width = width; }
        public void SetHeight(int height) { _height = height; }
        public void SetPageNo(int pageNo) { _pageNo = pageNo; }
        /// <summary>Contact or Group objects; null entries are skipped.</summary>
        public void SetSignedBy(ArrayList signedBy) { _signedBy = signedBy; }
        public string GetName() { return _name; }
        public int GetOrder() { return _order; }
        public int GetPageNo() { return _pageNo; }
        /// <summary>Contact or Group objects; null when not set.</summary>
        public ArrayList GetSignedBy() { return _signedBy; }

        internal void WriteTo(XmlNode parent)
        {
            XmlElement e = U.AddElement(parent, "BlankField");
            U.SetAttribute(e, "Name", _name);
            e.SetAttribute("Order", _order.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Created", XmlConvert.ToString(_created));
            e.SetAttribute("X", _x.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Y", _y.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Width", _width.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Height", _height.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("PageNo", _pageNo.ToString(CultureInfo.InvariantCulture));
            if (_signedBy == null)
                return;
            XmlElement signedBy = U.AddElement(e, "SignedBy");
            foreach (object o in _signedBy)
            {
                if (o is Contact)
                    ((Contact)o).WriteTo(signedBy);
                else if (o is Group)
                    ((Group)o).WriteTo(signedBy);
            }
        }

        internal static BlankField ReadFrom(XmlElement e)
        {
            BlankField f = new BlankField();
            f._name = e.HasAttribute("Name") ? e.GetAttribute("Name") : null;
            f._order = Int(e, "Order");
            f._created = e.GetAttribute("Created") == "true";
            f._x = Int(e, "X");
            f._y = Int(e, "Y");
            f._width = Int(e, "Width");
            f._height = Int(e, "Height");
            f._pageNo = Int(e, "PageNo");
            foreach (XmlNode child in e.ChildNodes)
            {
                if (child.Name != "SignedBy")
                    continue;
                f._signedBy = new ArrayList();
                foreach (XmlNode signer in child.ChildNodes)
                {
                    if (signer.Name == "Contact")
                        f._signedBy.Add(Contact.ReadFrom((XmlElement)signer));
                    else if (signer.Name == "Group")
                        f._signedBy.Add(Group.ReadFrom((XmlElement)signer));
                }
            }
            return f;
        }

        private static int Int(XmlElement e, string name)
        {
            int value;
            return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    /// <summary>Parameters of a server signing. No caller sets any, so it is written as an empty &lt;SigningParameters/&gt;.</summary>
    public class SigningParameters
    {
        internal void WriteTo(XmlNode parent)
        {
            U.AddElement(parent, "SigningParameters");
        }
    }

    /// <summary>A signature to verify. No caller sets anything on it, so it is written as an empty &lt;Signature/&gt;.</summary>
    public class Signature
    {
        internal void WriteTo(XmlNode parent)
        {
            U.AddElement(parent, "Signature");
        }
    }

    /// <summary>
    /// One verified signature in a verify response:
    /// &lt;SignatureVerifyInfo id=".."&gt;&lt;AssertionStatus/&gt;&lt;KeyUsage/&gt;&lt;ValidFrom/&gt;&lt;ValidTo/&gt;&lt;IssuerName/&gt;&lt;/SignatureVerifyInfo&gt;
    /// (unprefixed, as VerifySignaturesTransaction reads it; an element whose value is null is left out).
    /// </summary>
    public class SignatureVerifyInfo
    {
        private string _id, _assertionStatus, _keyUsages, _validFrom, _validTo, _issuerName;

        public SignatureVerifyInfo(string id) { _id = id; }

        public string GetId() { return _id; }
        public string GetAssertionStatus() { return _assertionStatus; }

        public void SetAssertionStatus(string assertionStatus) { _assertionStatus = assertionStatus; }
        public void SetKeyUsages(string keyUsages) { _keyUsages = keyUsages; }
        public void SetValidFrom(string validFrom) { _validFrom = validFrom; }
        public void SetValidTo(string validTo) { _validTo = validTo; }
        public void SetIssuerName(string issuerName) { _issuerName = issuerName; }

        internal void WriteTo(XmlNode parent)
        {
            XmlElement e = U.AddElement(parent, "SignatureVerifyInfo");
            U.SetAttribute(e, "id", _id);
            U.AddText(e, "AssertionStatus", _assertionStatus);
            U.AddText(e, "KeyUsage", _keyUsages);
            U.AddText(e, "ValidFrom", _validFrom);
            U.AddText(e, "ValidTo", _validTo);
            U.AddText(e, "IssuerName", _issuerName);
        }

        internal static SignatureVerifyInfo ReadFrom(XmlElement e)
        {
            SignatureVerifyInfo info = new SignatureVerifyInfo(e.HasAttribute("id") ? e.GetAttribute("id") : null);
            foreach (XmlNode child in e.ChildNodes)
            {
                switch (child.Name)
                {
                    case "AssertionStatus": info._assertionStatus = child.InnerText; break;
                    case "KeyUsage": info._keyUsages = child.InnerText; break;
                    case "ValidFrom": info._validFrom = child.InnerText; break;
                    case "ValidTo": info._validTo = child.InnerText; break;
                    case "IssuerName": info._issuerName = child.InnerText; break;
                }
            }
            return info;
        }
    }
}
