using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Licensing
{
    [GeneratedCode("xsd", "2.0.50727.42"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlRoot(Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    internal class ConnectionSettings2
    {
        private ProxyConfig proxy;
        private bool useProxy;
        private sbyte timeout;
        public ProxyConfig Proxy
        {
            get
            {
                return this.proxy;
            }
            set
            {
                this.proxy = value;
            }
        }
        [XmlAttribute]
        public bool UseProxy
        {
            get
            {
                return this.useProxy;
            }
            set
            {
                this.useProxy = value;
            }
        }
        [XmlAttribute]
        public sbyte Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }
    }
}
