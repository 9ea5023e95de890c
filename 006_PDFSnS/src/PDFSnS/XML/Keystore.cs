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
    public class Keystore
    {
        private ModuleDetails moduleDetailsField;

        private PFXDetails pFXDetailsField;

        private KeystoreType typeField;

        /// <remarks/>
        public ModuleDetails ModuleDetails
        {
            get
            {
                return moduleDetailsField;
            }
            set
            {
                moduleDetailsField = value;
            }
        }

        /// <remarks/>
        public PFXDetails PFXDetails
        {
            get
            {
                return pFXDetailsField;
            }
            set
            {
                pFXDetailsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public KeystoreType Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PFXDetails
    {
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum KeystoreType
    {
        /// <remarks/>
        Windows,
        /// <remarks/>
        PFX,
        /// <remarks/>
        SmartCard,
    }
}
