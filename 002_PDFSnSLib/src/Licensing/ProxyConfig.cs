using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Licensing
{
    [GeneratedCode("xsd", "2.0.50727.42"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlRoot(Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    internal class ProxyConfig
    {
        private ProxyServer customSettings;
        private ProxySource type;
        public ProxyServer CustomSettings
        {
            get
            {
                return this.customSettings;
            }
            set
            {
                this.customSettings = value;
            }
        }
        [XmlAttribute]
        internal ProxySource Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }
}
