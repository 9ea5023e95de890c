using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    #region Watermark


 
    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkSettings
    {

        private WatermarkSetting[] watermarkSettings;

        /// <remarks/>
        [XmlElementAttribute("WatermarkSetting")]
        public WatermarkSetting[] Settings
        {
            get
            {
                return this.watermarkSettings;
            }
            set
            {
                this.watermarkSettings = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkSetting
    {

        private WatermarkContent watermarkContent;

        private WatermarkAppearance watermarkAppearance;

        private WatermarkPageRange watermarkPageRange;
        
        private WatermarkPosition watermarkPosition;
        
        private Position watermarkBounds;
        
        private Position watermarkContainerBounds;

        private string name;

        /// <remarks/>
        public Position WatermarkBounds
        {
            get
            {
                return this.watermarkBounds;
            }
            set
            {
                this.watermarkBounds = value;
            }
        }

        /// <remarks/>
        public Position WatermarkContainerBounds
        {
            get
            {
                return this.watermarkContainerBounds;
            }
            set
            {
                this.watermarkContainerBounds = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <remarks/>
        public WatermarkContent Content
        {
            get
            {
                return this.watermarkContent;
            }
            set
            {
                this.watermarkContent = value;
            }
        }

        /// <remarks/>
        public WatermarkAppearance Appearance
        {
            get
            {
                return this.watermarkAppearance;
            }
            set
            {
                this.watermarkAppearance = value;
            }
        }

        /// <remarks/>
        public WatermarkPageRange PageRange
        {
            get
            {
                return this.watermarkPageRange;
            }
            set
            {
                this.watermarkPageRange = value;
            }
        }

        /// <remarks/>
        public WatermarkPosition Position
        {
            get
            {
                return this.watermarkPosition;
            }
            set
            {
                this.watermarkPosition = value;
            }
        }


        public override string ToString()
        {
            return Name;
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkPageRange
    {
        
        private bool allPages;

        private int fromPage;

        private int toPage;

        /// <remarks/>
        public bool AllPages
        {
            get
            {
                return this.allPages;
            }
            set
            {
                this.allPages = value;
            }
        }

        /// <remarks/>
        public int FromPage
        {
            get
            {
                return this.fromPage;
            }
            set
            {
                this.fromPage = value;
            }
        }

        /// <remarks/>
        public int ToPage
        {
            get
            {
                return this.toPage;
            }
            set
            {
                this.toPage = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkPosition
    {

        private PositionScaleFormat scaleFormat;

        private WatermarkVerticalDistance verticalDistance;

        private WatermarkHorizontalDistance horizonatalDistance;

        private Size size;

        /// <remarks/>
        public PositionScaleFormat ScaleFormat
        {
            get
            {
                return this.scaleFormat;
            }
            set
            {
                this.scaleFormat = value;
            }
        }

        /// <remarks/>
        public WatermarkHorizontalDistance HorizonatalDistance
        {
            get
            {
                return this.horizonatalDistance;
            }
            set
            {
                this.horizonatalDistance = value;
            }
        }

        /// <remarks/>
        public WatermarkVerticalDistance VerticalDistance
        {
            get
            {
                return this.verticalDistance;
            }
            set
            {
                this.verticalDistance = value;
            }
        }

        /// <remarks/>
        public Size Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkHorizontalDistance
    {

        private string distanceFrom;

        private float value;

        /// <remarks/>
        public float Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <remarks/>
        public string DistanceFrom
        {
            get
            {
                return this.distanceFrom;
            }
            set
            {
                this.distanceFrom = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkContent
    {
        private string textField;

        private string imageNameField;

        private Font fontField;

        private bool useTextField;

        /// <remarks/>
        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        /// <remarks/>
        public string ImageName
        {
            get
            {
                return this.imageNameField;
            }
            set
            {
                this.imageNameField = value;
            }
        }

        /// <remarks/>
        public Font Font
        {
            get
            {
                return this.fontField;
            }
            set
            {
                this.fontField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool UseText
        {
            get
            {
                return this.useTextField;
            }
            set
            {
                this.useTextField = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkAppearance
    {
        private int opacityField;

        private WatermarkLocation locationField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public int Opacity
        {
            get
            {
                return this.opacityField;
            }
            set
            {
                this.opacityField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public WatermarkLocation Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum WatermarkLocation
    {
        /// <remarks/>
        Above,
        /// <remarks/>
        Below,
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PositionScaleFormat
    {
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WatermarkVerticalDistance
    {
    }

    #endregion
}
