using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignedBy
    {
        private string _separator;
        private Subject_CN _subjectCnObj;
        private Subject_O _subjectOObj;
        private Subject_DN _subjectDnobj;
        private Subject_OU _subjectOUObj;


        /// <remarks/>
        [XmlAttribute()]
        public string Separator
        {
            get
            {
                return this._separator;
            }
            set
            {
                this._separator = value;
            }
        }

        /// <remarks/>
        public Subject_CN Subject_CN
        {
            get
            {
                return this._subjectCnObj;
            }
            set
            {
                this._subjectCnObj = value;
            }
        }


        /// <remarks/>
        public Subject_O Subject_O
        {
            get
            {
                return this._subjectOObj;
            }
            set
            {
                this._subjectOObj = value;
            }
        }

        /// <remarks/>
        public Subject_DN Subject_DN
        {
            get
            {
                return this._subjectDnobj;
            }
            set
            {
                this._subjectDnobj = value;
            }
        }


        /// <remarks/>
        public Subject_OU Subject_OU
        {
            get
            {
                return this._subjectOUObj;
            }
            set
            {
                this._subjectOUObj = value;
            }
        }

    }


    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Subject_CN
    {
        private string _showID;
        /// <remarks/>
        [XmlAttribute()]
        public string ShowId
        {
            get
            {
                return this._showID;
            }
            set
            {
                this._showID = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Subject_O
    {
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Subject_DN
    {
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Subject_OU
    {
    }
}
