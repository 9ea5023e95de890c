using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PDFSnSPreferences : ICloneable
    {
        private string _version;
        private System.Boolean _isFileSealDialogDefault = false;
        SoftwareUpdateService softwareUpdateService;
        AnnotationSettings annotationSettings;
        private SigningSettings signingSettingsField;
        private FileSettings fileSettingsField;
        private MiscSettings miscSettingsField;
        private ConnectionSettings connectionSettingsField;
        SealingSettings sealingSettingsField;
        WatermarkSettings watermarkSettings;
        ContextMenuSettings contextMenuSettings;
        Collaboration collaboration;

        /// <remarks/>
        [XmlAttribute]
        public string Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public System.Boolean IsFileSignSealDialogDefault
        {
            get
            {
                return this._isFileSealDialogDefault;
            }
            set
            {
                this._isFileSealDialogDefault = value;
            }
        }

        /// <remarks/>
        public Collaboration Collaboration
        {
            get
            {
                return this.collaboration;
            }
            set
            {
                this.collaboration = value;
            }
        }

        /// <remarks/>
        public ContextMenuSettings ContextMenuSettings
        {
            get
            {
                return this.contextMenuSettings;
            }
            set
            {
                this.contextMenuSettings = value;
            }
        }

        /// <remarks/>
        public SoftwareUpdateService SoftwareUpdateService
        {
            get
            {
                return this.softwareUpdateService;
            }
            set
            {
                this.softwareUpdateService = value;
            }
        }

        /// <remarks/>
        public AnnotationSettings AnnotationSettings
        {
            get
            {
                return this.annotationSettings;
            }
            set
            {
                this.annotationSettings = value;
            }
        }

        /// <remarks/>
        public SigningSettings SigningSettings
        {
            get
            {
                return this.signingSettingsField;
            }
            set
            {
                this.signingSettingsField = value;
            }
        }

        /// <remarks/>
        public FileSettings FileSettings
        {
            get
            {
                return this.fileSettingsField;
            }
            set
            {
                this.fileSettingsField = value;
            }
        }

        /// <remarks/>
        public MiscSettings MiscSettings
        {
            get
            {
                return this.miscSettingsField;
            }
            set
            {
                this.miscSettingsField = value;
            }
        }

        /// <remarks/>
        public ConnectionSettings ConnectionSettings
        {
            get
            {
                return this.connectionSettingsField;
            }
            set
            {
                this.connectionSettingsField = value;
            }
        }

        /// <remarks/>
        public SealingSettings SealingSettings
        {
            get
            {
                return this.sealingSettingsField;
            }
            set
            {
                this.sealingSettingsField = value;
            }
        }

        /// <remarks/>
        public WatermarkSettings WatermarkSettings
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

        public Object Clone()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PDFSnSPreferences));
            MemoryStream ms = new System.IO.MemoryStream();

            serializer.Serialize(ms, this);
            ms.Position = 0;
            object obj = serializer.Deserialize(ms);

            return obj;
        }
    }

}
