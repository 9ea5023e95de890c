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
    public class ConnectionSettings
    {
        private Proxy proxyField;

        private bool useProxyField;

        private sbyte timeoutField;

        /// <remarks/>
        public Proxy Proxy
        {
            get
            {
                return proxyField;
            }
            set
            {
                proxyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool UseProxy
        {
            get
            {
                return useProxyField;
            }
            set
            {
                useProxyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public sbyte Timeout
        {
            get
            {
                return timeoutField;
            }
            set
            {
                timeoutField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Proxy
    {
        private CustomSettings customSettingsField;

        private ProxyType typeField;

        /// <remarks/>
        public CustomSettings CustomSettings
        {
            get
            {
                return customSettingsField;
            }
            set
            {
                customSettingsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public ProxyType Type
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
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum ProxyType
    {
        /// <remarks/>
        CUSTOM,
        /// <remarks/>
        IE,
        /// <remarks>The system (IE) proxy under the name the upgrade downloader uses; reads as IE.</remarks>
        SYSTEM = IE,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class CustomSettings
    {
        private string addressField;

        private int portField;

        private bool byPassProxyField;

        private Authentication authenticationField;

        /// <remarks/>
        public string Address
        {
            get
            {
                return addressField;
            }
            set
            {
                addressField = value;
            }
        }

        /// <remarks/>
        public int Port
        {
            get
            {
                return portField;
            }
            set
            {
                portField = value;
            }
        }

        /// <remarks/>
        public bool ByPassProxy
        {
            get
            {
                return byPassProxyField;
            }
            set
            {
                byPassProxyField = value;
            }
        }

        /// <remarks/>
        public Authentication Authentication
        {
            get
            {
                return authenticationField;
            }
            set
            {
                authenticationField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Authentication
    {
        private string userIdField;

        private string passwordField;

        private bool enabledField;

        /// <remarks/>
        public string UserId
        {
            get
            {
                return userIdField;
            }
            set
            {
                userIdField = value;
            }
        }

        /// <remarks/>
        public string Password
        {
            get
            {
                return passwordField;
            }
            set
            {
                passwordField = value;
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
