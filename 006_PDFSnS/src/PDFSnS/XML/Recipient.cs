using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Recipient
    {
        private string recipientValueField;

        private Permission permissionField;

        /// <remarks/>
        public string RecipientValue
        {
            get
            {
                return this.recipientValueField;
            }
            set
            {
                this.recipientValueField = value;
            }
        }

        public Permission Permission
        {
            get
            {
                return this.permissionField;
            }
            set
            {
                this.permissionField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class List
    {
        private Recipient[] recipientField;

        private string nameField;

        /// <remarks/>
        [XmlElement("Recipient")]
        public Recipient[] Recipient
        {
            get
            {
                return this.recipientField;
            }
            set
            {
                this.recipientField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class CertificateBased
    {
        private RecipientList recipientListField;

        private string recipientListsField;

        private string algorithmField;

        /// <remarks/>
        public RecipientList RecipientList
        {
            get
            {
                return this.recipientListField;
            }
            set
            {
                this.recipientListField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string RecipientLists
        {
            get
            {
                return this.recipientListsField;
            }
            set
            {
                this.recipientListsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Algorithm
        {
            get
            {
                return this.algorithmField;
            }
            set
            {
                this.algorithmField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class RecipientList
    {
        private List[] listField;

        /// <remarks/>
        [XmlElement("List")]
        public List[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }
}
