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
    public class Collaboration
    {
        private MelvoRaUrls melvoRaUrlsField;

        /// <remarks/>
        public MelvoRaUrls MelvoRaUrls
        {
            get
            {
                return melvoRaUrlsField;
            }
            set
            {
                melvoRaUrlsField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class MelvoRaUrls
    {
        private string baseUrlField;

        private string relativeGetInfoUrlField;

        private string relativeGosignHandlerUrlField;

        private string relativeInboxUrlField;

        private string relativeShareUrlField;

        private string relativeVerifyDocUrlField;

        private string helpUrlField;

        private bool enabledField;

        /// <remarks/>
        public string BaseUrl
        {
            get
            {
                return baseUrlField;
            }
            set
            {
                baseUrlField = value;
            }
        }

        /// <remarks/>
        public string RelativeGetInfoUrl
        {
            get
            {
                return relativeGetInfoUrlField;
            }
            set
            {
                relativeGetInfoUrlField = value;
            }
        }

        /// <remarks/>
        public string RelativeGosignHandlerUrl
        {
            get
            {
                return relativeGosignHandlerUrlField;
            }
            set
            {
                relativeGosignHandlerUrlField = value;
            }
        }

        /// <remarks/>
        public string RelativeInboxUrl
        {
            get
            {
                return relativeInboxUrlField;
            }
            set
            {
                relativeInboxUrlField = value;
            }
        }

        /// <remarks/>
        public string RelativeShareUrl
        {
            get
            {
                return relativeShareUrlField;
            }
            set
            {
                relativeShareUrlField = value;
            }
        }

        /// <remarks/>
        public string RelativeVerifyDocUrl
        {
            get
            {
                return relativeVerifyDocUrlField;
            }
            set
            {
                relativeVerifyDocUrlField = value;
            }
        }

        /// <remarks/>
        public string HelpUrl
        {
            get
            {
                return helpUrlField;
            }
            set
            {
                helpUrlField = value;
            }
        }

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
    }
}
