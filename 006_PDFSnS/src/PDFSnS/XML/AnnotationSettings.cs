using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class AnnotationSettings
    {
        private StampSettings stampSettingsField;

        /// <remarks/>
        public StampSettings StampSettings
        {
            get
            {
                return stampSettingsField;
            }
            set
            {
                stampSettingsField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class StampSettings
    {
        private List<Stamp> stampsField;

        /// <remarks/>
        [XmlArrayItem("Stamp", IsNullable = false)]
        public List<Stamp> Stamps
        {
            get
            {
                return stampsField;
            }
            set
            {
                stampsField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Stamp
    {
        private string imageFileField;

        private string nameField;

        /// <remarks/>
        public string ImageFile
        {
            get
            {
                return imageFileField;
            }
            set
            {
                imageFileField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }
    }
}
