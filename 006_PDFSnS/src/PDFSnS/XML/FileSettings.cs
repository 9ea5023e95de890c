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
    public class FileSettings
    {
        private DefaultSourceDir defaultSourceDirField;

        private DefaultDestDir defaultDestDirField;

        private PostFix postFixField;

        private string ifSameOutputFileFoundField;

        /// <remarks/>
        public DefaultSourceDir DefaultSourceDir
        {
            get
            {
                return defaultSourceDirField;
            }
            set
            {
                defaultSourceDirField = value;
            }
        }

        /// <remarks/>
        public DefaultDestDir DefaultDestDir
        {
            get
            {
                return defaultDestDirField;
            }
            set
            {
                defaultDestDirField = value;
            }
        }

        /// <remarks/>
        public PostFix PostFix
        {
            get
            {
                return postFixField;
            }
            set
            {
                postFixField = value;
            }
        }

        /// <remarks/>
        public string IfSameOutputFileFound
        {
            get
            {
                return ifSameOutputFileFoundField;
            }
            set
            {
                ifSameOutputFileFoundField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class DefaultSourceDir
    {
        private bool enabledField;

        private string valueField;

        /// <remarks/>
        [XmlAttribute]
        public bool Enabled
        {
            get
            {
                return enabledField;
            }
            set
            {
                enabledField = value;
            }
        }

        /// <remarks/>
        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class DefaultDestDir
    {
        private bool enabledField;

        private string valueField;

        /// <remarks/>
        [XmlAttribute]
        public bool Enabled
        {
            get
            {
                return enabledField;
            }
            set
            {
                enabledField = value;
            }
        }

        /// <remarks/>
        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PostFix
    {
        private bool enabledField;

        private string valueField;

        /// <remarks/>
        [XmlAttribute]
        public bool Enabled
        {
            get
            {
                return enabledField;
            }
            set
            {
                enabledField = value;
            }
        }

        /// <remarks/>
        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
}
