using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Licensing
{
    [GeneratedCode("xsd", "2.0.50727.42"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlRoot(Namespace = "", IsNullable = false), XmlType(AnonymousType = true)]
    internal class ProxyServer
    {
        private string address;
        private int port;
        private bool byPassProxy;
        private ProxyCredentials authentication;
        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
            }
        }
        public int Port
        {
            get
            {
                return this.port;
            }
            set
            {
                this.port = value;
            }
        }
        public bool ByPassProxy
        {
            get
            {
                return this.byPassProxy;
            }
            set
            {
                this.byPassProxy = value;
            }
        }
        internal ProxyCredentials Authentication
        {
            get
            {
                return this.authentication;
            }
            set
            {
                this.authentication = value;
            }
        }
    }
}
