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
    public class Signature
    {
        private SignatureSignatureField signatureFieldField;

        private DefaultAdditionalInfo defaultAdditionalInfoField;

        private LegalNoticeSettings legalNoticeSettingsField;

        private LongTermSignature longTermSignatureField;

        /// <remarks/>
        public SignatureSignatureField SignatureField
        {
            get
            {
                return signatureFieldField;
            }
            set
            {
                signatureFieldField = value;
            }
        }

        /// <remarks/>
        public DefaultAdditionalInfo DefaultAdditionalInfo
        {
            get
            {
                return defaultAdditionalInfoField;
            }
            set
            {
                defaultAdditionalInfoField = value;
            }
        }

        /// <remarks/>
        public LegalNoticeSettings LegalNoticeSettings
        {
            get
            {
                return legalNoticeSettingsField;
            }
            set
            {
                legalNoticeSettingsField = value;
            }
        }

        /// <remarks/>
        public LongTermSignature LongTermSignature
        {
            get
            {
                return longTermSignatureField;
            }
            set
            {
                longTermSignatureField = value;
            }
        }
    }

    /// <summary>
    /// The SignatureField element. Not named SignatureField: callers import PDFSnSLib, whose SignatureField they use.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignatureSignatureField
    {
        private CreateNewField createNewFieldField;

        private SignExistingField[] signExistingFieldsField;

        private CertifiedSignatures certifiedSignaturesField;

        private SignatureFieldType typeField;

        /// <remarks/>
        public CreateNewField CreateNewField
        {
            get
            {
                return createNewFieldField;
            }
            set
            {
                createNewFieldField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("SignExistingField", IsNullable = false)]
        public SignExistingField[] SignExistingFields
        {
            get
            {
                return signExistingFieldsField;
            }
            set
            {
                signExistingFieldsField = value;
            }
        }

        /// <remarks/>
        public CertifiedSignatures CertifiedSignatures
        {
            get
            {
                return certifiedSignaturesField;
            }
            set
            {
                certifiedSignaturesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public SignatureFieldType Type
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
    public enum SignatureFieldType
    {
        /// <remarks/>
        Invisible,
        /// <remarks/>
        NewField,
        /// <remarks/>
        ExistingForms,
        /// <remarks>The name the PSS Manager uses for ExistingForms.</remarks>
        Existing = ExistingForms,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class CreateNewField
    {
        private FixedSignature[] fixedSignaturesField;

        private PreferredSignature[] preferredSignaturesField;

        private CreateNewFieldUse useField;

        private string defaultField;

        /// <remarks/>
        [XmlArrayItem("FixedSignature", IsNullable = false)]
        public FixedSignature[] FixedSignatures
        {
            get
            {
                return fixedSignaturesField;
            }
            set
            {
                fixedSignaturesField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("PreferredSignature", IsNullable = false)]
        public PreferredSignature[] PreferredSignatures
        {
            get
            {
                return preferredSignaturesField;
            }
            set
            {
                preferredSignaturesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public CreateNewFieldUse Use
        {
            get
            {
                return useField;
            }
            set
            {
                useField = value;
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
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum CreateNewFieldUse
    {
        /// <remarks/>
        Fixed,
        /// <remarks/>
        Preferred,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class FixedSignature
    {
        private SignOnPages signOnPagesField;

        private Size fixedSizeField;

        private FixedSignatureName nameField;

        private string signatureAppearanceNameField;

        /// <remarks/>
        public SignOnPages SignOnPages
        {
            get
            {
                return signOnPagesField;
            }
            set
            {
                signOnPagesField = value;
            }
        }

        /// <remarks/>
        public Size FixedSize
        {
            get
            {
                return fixedSizeField;
            }
            set
            {
                fixedSizeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public FixedSignatureName Name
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
        public string SignatureAppearanceName
        {
            get
            {
                return signatureAppearanceNameField;
            }
            set
            {
                signatureAppearanceNameField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum FixedSignatureName
    {
        /// <remarks/>
        TOP_LEFT,
        /// <remarks/>
        TOP_RIGHT,
        /// <remarks/>
        CENTER,
        /// <remarks/>
        BOTTOM_LEFT,
        /// <remarks/>
        BOTTOM_RIGHT,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PreferredSignature
    {
        private Position positionField;

        private SignOnPages signOnPagesField;

        private string nameField;

        private string signatureAppearanceNameField;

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
        public SignOnPages SignOnPages
        {
            get
            {
                return signOnPagesField;
            }
            set
            {
                signOnPagesField = value;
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
        public string SignatureAppearanceName
        {
            get
            {
                return signatureAppearanceNameField;
            }
            set
            {
                signatureAppearanceNameField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignOnPages
    {
        private PageType pageTypeField;

        private string pageNosField;

        /// <remarks/>
        [XmlAttribute]
        public PageType PageType
        {
            get
            {
                return pageTypeField;
            }
            set
            {
                pageTypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string PageNos
        {
            get
            {
                return pageNosField;
            }
            set
            {
                pageNosField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum PageType
    {
        /// <remarks/>
        FIRST,
        /// <remarks/>
        LAST,
        /// <remarks/>
        FIRST_LAST,
        /// <remarks/>
        SPECIFIC,
        /// <remarks>First, Last, AllPages and Others are the names the add-signature-field dialog uses
        /// for FIRST, LAST, FIRST_LAST and SPECIFIC; the file holds the upper-case names.</remarks>
        First = FIRST,
        /// <remarks/>
        Last = LAST,
        /// <remarks/>
        AllPages = FIRST_LAST,
        /// <remarks/>
        Others = SPECIFIC,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignExistingField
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
    public class CertifiedSignatures
    {
        private bool enabledField;

        private Allow allowField;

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
        public Allow Allow
        {
            get
            {
                return allowField;
            }
            set
            {
                allowField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum Allow
    {
        /// <remarks/>
        FORMFILL_ANNOT,
        /// <remarks/>
        NOCHANGE,
        /// <remarks/>
        ONLFORMFILL,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class DefaultAdditionalInfo
    {
        private string contactInfoField;

        private string reasonField;

        private string locationField;

        /// <remarks/>
        public string ContactInfo
        {
            get
            {
                return contactInfoField;
            }
            set
            {
                contactInfoField = value;
            }
        }

        /// <remarks/>
        public string Reason
        {
            get
            {
                return reasonField;
            }
            set
            {
                reasonField = value;
            }
        }

        /// <remarks/>
        public string Location
        {
            get
            {
                return locationField;
            }
            set
            {
                locationField = value;
            }
        }
    }
}
