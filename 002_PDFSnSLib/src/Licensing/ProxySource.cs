using System;
using System.Xml.Serialization;

namespace Licensing
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true)]
    enum ProxySource
    {
        // Fields
        CUSTOM = 0,
        IE = 1
    }
}
