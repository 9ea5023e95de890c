using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Position
    {
        private decimal yField;

        private decimal xField;

        private decimal widthField;

        private decimal heightField;

        [XmlAttribute]
        public decimal Y
        {
            get
            {
                return yField;
            }
            set
            {
                yField = value;
            }
        }

        [XmlAttribute]
        public decimal X
        {
            get
            {
                return xField;
            }
            set
            {
                xField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public decimal Width
        {
            get
            {
                return widthField;
            }
            set
            {
                widthField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public decimal Height
        {
            get
            {
                return heightField;
            }
            set
            {
                heightField = value;
            }
        }
    }

}
