using System;
using System.Collections.Generic;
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
    public class OUKeys
    {
        private List<OUKey> OUkeyFields;
        /// <remarks/>
        [XmlElement("OUKey")]
        public List<OUKey> OUKeysObj
        {
            get
            {
                return this.OUkeyFields;
            }
            set
            {
                this.OUkeyFields = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class OUKey
    {
        private string Name;
        /// <remarks/>
        [XmlAttribute()]
        public string OUKeyVal
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

       
    }
}
