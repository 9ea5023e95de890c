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
    public class SigningSettings
    {
        private Signer signerField;

        private PDFSignatureSettings pDFSignatureSettingsField;

        private TSAConfig tSAConfigField;

        private PolicyChecking policyCheckingField;

        /// <remarks/>
        public Signer Signer
        {
            get
            {
                return signerField;
            }
            set
            {
                signerField = value;
            }
        }

        /// <remarks/>
        public PDFSignatureSettings PDFSignatureSettings
        {
            get
            {
                return pDFSignatureSettingsField;
            }
            set
            {
                pDFSignatureSettingsField = value;
            }
        }

        /// <remarks/>
        public TSAConfig TSAConfig
        {
            get
            {
                return tSAConfigField;
            }
            set
            {
                tSAConfigField = value;
            }
        }

        /// <remarks/>
        public PolicyChecking PolicyChecking
        {
            get
            {
                return policyCheckingField;
            }
            set
            {
                policyCheckingField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class Signer
    {
        private Keystore keystoreField;

        private DefaultSignerAlias defaultSignerAliasField;

        /// <remarks/>
        public Keystore Keystore
        {
            get
            {
                return keystoreField;
            }
            set
            {
                keystoreField = value;
            }
        }

        /// <remarks/>
        public DefaultSignerAlias DefaultSignerAlias
        {
            get
            {
                return defaultSignerAliasField;
            }
            set
            {
                defaultSignerAliasField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class DefaultSignerAlias
    {
        private DefaultSignerAliasType typeField;

        private string valueField;

        /// <remarks/>
        [XmlAttribute]
        public DefaultSignerAliasType Type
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
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum DefaultSignerAliasType
    {
        /// <remarks/>
        CERTALIAS,
        /// <remarks/>
        THUMBPRINT,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class TSAConfig
    {
        private TSA[] tSAListField;

        /// <remarks/>
        [XmlArrayItem("TSA", IsNullable = false)]
        public TSA[] TSAList
        {
            get
            {
                return tSAListField;
            }
            set
            {
                tSAListField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class TSA
    {
        private string serverAddressField;

        private string usernameField;

        private string passwordField;

        private string sslClientCertThumbprintField;

        private PolicyOID policyOIDField;

        private bool enabledField;

        private bool enableHttpAuthenticationField;

        private bool enableSslAuthenticationField;

        private bool embedNonceField;

        private bool askForTSACertField;

        /// <remarks/>
        public string ServerAddress
        {
            get
            {
                return serverAddressField;
            }
            set
            {
                serverAddressField = value;
            }
        }

        /// <remarks/>
        public string Username
        {
            get
            {
                return usernameField;
            }
            set
            {
                usernameField = value;
            }
        }

        /// <remarks/>
        public string Password
        {
            get
            {
                return passwordField;
            }
            set
            {
                passwordField = value;
            }
        }

        /// <remarks/>
        public string SslClientCertThumbprint
        {
            get
            {
                return sslClientCertThumbprintField;
            }
            set
            {
                sslClientCertThumbprintField = value;
            }
        }

        /// <remarks/>
        public PolicyOID PolicyOID
        {
            get
            {
                return policyOIDField;
            }
            set
            {
                policyOIDField = value;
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

        /// <remarks/>
        [XmlAttribute]
        public bool EnableHttpAuthentication
        {
            get
            {
                return enableHttpAuthenticationField;
            }
            set
            {
                enableHttpAuthenticationField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool EnableSslAuthentication
        {
            get
            {
                return enableSslAuthenticationField;
            }
            set
            {
                enableSslAuthenticationField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool EmbedNonce
        {
            get
            {
                return embedNonceField;
            }
            set
            {
                embedNonceField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool AskForTSACert
        {
            get
            {
                return askForTSACertField;
            }
            set
            {
                askForTSACertField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PolicyOID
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

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PolicyChecking
    {
        private PolicyOids[] policyOidsField;

        private bool enableField;

        private int checkEEKeyUsageSetforSigningField;

        private bool checkSubCABasicConstraintSetField;

        private bool checkSubCAKeyUsageSetforCertandCRLField;

        /// <remarks/>
        [XmlElement("PolicyOids")]
        public PolicyOids[] PolicyOids
        {
            get
            {
                return policyOidsField;
            }
            set
            {
                policyOidsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool Enable
        {
            get
            {
                return enableField;
            }
            set
            {
                enableField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int CheckEEKeyUsageSetforSigning
        {
            get
            {
                return checkEEKeyUsageSetforSigningField;
            }
            set
            {
                checkEEKeyUsageSetforSigningField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool CheckSubCABasicConstraintSet
        {
            get
            {
                return checkSubCABasicConstraintSetField;
            }
            set
            {
                checkSubCABasicConstraintSetField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool CheckSubCAKeyUsageSetforCertandCRL
        {
            get
            {
                return checkSubCAKeyUsageSetforCertandCRLField;
            }
            set
            {
                checkSubCAKeyUsageSetforCertandCRLField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PolicyOids
    {
        private bool enableField;

        private string oIDField;

        /// <remarks/>
        [XmlAttribute]
        public bool Enable
        {
            get
            {
                return enableField;
            }
            set
            {
                enableField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string OID
        {
            get
            {
                return oIDField;
            }
            set
            {
                oIDField = value;
            }
        }
    }
}
