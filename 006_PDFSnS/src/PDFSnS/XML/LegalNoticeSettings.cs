using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class LegalNoticeSettings
    {
        private string legalNoticeField;

        private decimal signingPolicyField;

        private bool showField;

        public string LegalNotice
        {
            get
            {
                return legalNoticeField;
            }
            set
            {
                legalNoticeField = value;
            }
        }

        public decimal SigningPolicy
        {
            get
            {
                return signingPolicyField;
            }
            set
            {
                signingPolicyField = value;
            }
        }

        [XmlAttribute]
        public bool Show
        {
            get
            {
                return showField;
            }
            set
            {
                showField = value;
            }
        }
    }

}
