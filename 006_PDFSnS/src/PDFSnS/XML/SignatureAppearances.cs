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
    public class SignatureAppearances
    {
        private List<SignatureAppearance> appearancesField;

        private string defaultField;

        /// <remarks/>
        [XmlArrayItem("SignatureAppearance", IsNullable = false)]
        public List<SignatureAppearance> Appearances
        {
            get
            {
                return appearancesField;
            }
            set
            {
                appearancesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Default
        {
            get
            {
                return defaultField;
            }
            set
            {
                defaultField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignatureAppearance
    {
        private AppearanceReadOnly appearanceReadOnlyField;

        private Size sizeField;

        private Border borderField;

        private Field[] fieldsField;

        private string nameField;

        /// <remarks/>
        public AppearanceReadOnly AppearanceReadOnly
        {
            get
            {
                return appearanceReadOnlyField;
            }
            set
            {
                appearanceReadOnlyField = value;
            }
        }

        /// <remarks/>
        public Size Size
        {
            get
            {
                return sizeField;
            }
            set
            {
                sizeField = value;
            }
        }

        /// <remarks/>
        public Border Border
        {
            get
            {
                return borderField;
            }
            set
            {
                borderField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("Field", IsNullable = false)]
        public Field[] Fields
        {
            get
            {
                return fieldsField;
            }
            set
            {
                fieldsField = value;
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

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class AppearanceReadOnly
    {
        private string valueField;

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
    public class Field
    {
        private string valueField;

        private Position positionField;

        private BorderPosition borderPositionField;

        private Font fontField;

        private string imageNameField;

        private string labelValueField;

        private bool labelSpecifiedField;

        private FieldType typeField;

        private string nameField;

        private bool visibleField;

        private bool borderField;

        private int signbyTypeField;

        /// <remarks/>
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

        /// <remarks/>
        public Position Position
        {
            get
            {
                return positionField;
            }
            set
            {
                positionField = value;
            }
        }

        /// <remarks/>
        public BorderPosition BorderPosition
        {
            get
            {
                return borderPositionField;
            }
            set
            {
                borderPositionField = value;
            }
        }

        /// <remarks/>
        public Font Font
        {
            get
            {
                return fontField;
            }
            set
            {
                fontField = value;
            }
        }

        /// <remarks/>
        public string ImageName
        {
            get
            {
                return imageNameField;
            }
            set
            {
                imageNameField = value;
            }
        }

        /// <remarks/>
        public string LabelValue
        {
            get
            {
                return labelValueField;
            }
            set
            {
                labelValueField = value;
            }
        }

        /// <remarks/>
        public bool LabelSpecified
        {
            get
            {
                return labelSpecifiedField;
            }
            set
            {
                labelSpecifiedField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public FieldType Type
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

        /// <remarks/>
        [XmlAttribute]
        public bool Visible
        {
            get
            {
                return visibleField;
            }
            set
            {
                visibleField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool Border
        {
            get
            {
                return borderField;
            }
            set
            {
                borderField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int SignbyType
        {
            get
            {
                return signbyTypeField;
            }
            set
            {
                signbyTypeField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum FieldType
    {
        /// <remarks/>
        IMAGE,
        /// <remarks/>
        TEXT,
        /// <remarks>The name the appearance editor writes for a text field; reads as TEXT.</remarks>
        Normal = TEXT,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Font
    {
        private Colour colourField;

        private string nameField;

        private float sizeField;

        private System.Drawing.FontStyle styleField;

        /// <remarks/>
        public Colour Colour
        {
            get
            {
                return colourField;
            }
            set
            {
                colourField = value;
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

        /// <remarks/>
        [XmlAttribute]
        public float Size
        {
            get
            {
                return sizeField;
            }
            set
            {
                sizeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public System.Drawing.FontStyle Style
        {
            get
            {
                return styleField;
            }
            set
            {
                styleField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Colour
    {
        private short rField;

        private short gField;

        private short bField;

        /// <remarks/>
        [XmlAttribute]
        public short R
        {
            get
            {
                return rField;
            }
            set
            {
                rField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public short G
        {
            get
            {
                return gField;
            }
            set
            {
                gField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public short B
        {
            get
            {
                return bField;
            }
            set
            {
                bField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Border
    {
        private Colour colourField;

        private bool enabledField;

        /// <remarks/>
        public Colour Colour
        {
            get
            {
                return colourField;
            }
            set
            {
                colourField = value;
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

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Size
    {
        private float widthField;

        private float hieghtField;

        /// <remarks/>
        [XmlAttribute]
        public float Width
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
        [XmlAttribute]
        public float Hieght
        {
            get
            {
                return hieghtField;
            }
            set
            {
                hieghtField = value;
            }
        }
    }
}
