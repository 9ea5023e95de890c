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
    public class SealingSettings
    {
        private CertificateBased certificateBasedField;

        private PasswordBased passwordBasedField;

        private SealingSettingsMechanism mechanismField;

        /// <remarks/>
        public CertificateBased CertificateBased
        {
            get
            {
                return certificateBasedField;
            }
            set
            {
                certificateBasedField = value;
            }
        }

        /// <remarks/>
        public PasswordBased PasswordBased
        {
            get
            {
                return passwordBasedField;
            }
            set
            {
                passwordBasedField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public SealingSettingsMechanism Mechanism
        {
            get
            {
                return mechanismField;
            }
            set
            {
                mechanismField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum SealingSettingsMechanism
    {
        /// <remarks/>
        PASSWORD_BASED,
        /// <remarks/>
        CERTIFICATE_BASED,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PasswordBased
    {
        private OpenPassword openPasswordField;

        private PasswordBasedPermissions permissionsField;

        private string algorithmField;

        /// <remarks/>
        public OpenPassword OpenPassword
        {
            get
            {
                return openPasswordField;
            }
            set
            {
                openPasswordField = value;
            }
        }

        /// <remarks/>
        public PasswordBasedPermissions Permissions
        {
            get
            {
                return permissionsField;
            }
            set
            {
                permissionsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Algorithm
        {
            get
            {
                return algorithmField;
            }
            set
            {
                algorithmField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class OpenPassword
    {
        private bool enabledField;

        private string valueField;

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

    /// <summary>
    /// The Permissions element. Not named Permissions: callers import PDFSnSLib, whose Permissions they use.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PasswordBasedPermissions
    {
        private string permissionPasswordField;

        private Permission permissionField;

        private bool enabledField;

        /// <remarks/>
        public string PermissionPassword
        {
            get
            {
                return permissionPasswordField;
            }
            set
            {
                permissionPasswordField = value;
            }
        }

        /// <remarks/>
        public Permission Permission
        {
            get
            {
                return permissionField;
            }
            set
            {
                permissionField = value;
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
    public class Permission
    {
        private AllowPrinting allowPrintingField;

        private bool allowCommentingField;

        private bool allowModifyField;

        private bool allowCopyingField;

        private bool allowAssemblyField;

        private bool allowFormFillingField;

        private bool enableTextField;

        /// <remarks/>
        public AllowPrinting AllowPrinting
        {
            get
            {
                return allowPrintingField;
            }
            set
            {
                allowPrintingField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AllowCommenting
        {
            get
            {
                return allowCommentingField;
            }
            set
            {
                allowCommentingField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AllowModify
        {
            get
            {
                return allowModifyField;
            }
            set
            {
                allowModifyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AllowCopying
        {
            get
            {
                return allowCopyingField;
            }
            set
            {
                allowCopyingField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AllowAssembly
        {
            get
            {
                return allowAssemblyField;
            }
            set
            {
                allowAssemblyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AllowFormFilling
        {
            get
            {
                return allowFormFillingField;
            }
            set
            {
                allowFormFillingField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool EnableText
        {
            get
            {
                return enableTextField;
            }
            set
            {
                enableTextField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class AllowPrinting
    {
        private bool enabledField;

        private bool highResolutionField;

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

        /// <remarks/>
        [XmlAttribute]
        public bool HighResolution
        {
            get
            {
                return highResolutionField;
            }
            set
            {
                highResolutionField = value;
            }
        }
    }
}
