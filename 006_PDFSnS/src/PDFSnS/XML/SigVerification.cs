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
    public class SigVerification
    {
        private InternalRevocationProvider internalRevocationProviderField;

        private ARPServer[] aRPServerListField;

        private SigVerificationMechanism mechanismField;

        private bool certRevCheckField;

        private SigVerificationVerifySigAt verifySigAtField;

        /// <remarks/>
        public InternalRevocationProvider InternalRevocationProvider
        {
            get
            {
                return internalRevocationProviderField;
            }
            set
            {
                internalRevocationProviderField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("ARPServer", IsNullable = false)]
        public ARPServer[] ARPServerList
        {
            get
            {
                return aRPServerListField;
            }
            set
            {
                aRPServerListField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public SigVerificationMechanism Mechanism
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

        /// <remarks/>
        [XmlAttribute]
        public bool CertRevCheck
        {
            get
            {
                return certRevCheckField;
            }
            set
            {
                certRevCheckField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public SigVerificationVerifySigAt VerifySigAt
        {
            get
            {
                return verifySigAtField;
            }
            set
            {
                verifySigAtField = value;
            }
        }
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum SigVerificationMechanism
    {
        /// <remarks/>
        SSC,
        /// <remarks/>
        ARPEE,
        /// <remarks/>
        CAPI,
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum SigVerificationVerifySigAt
    {
        /// <remarks/>
        timestamp_ts___or___signing_time__sigtime__if_timestamp_could_not_be_verified,
        /// <remarks/>
        LocalTime,
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class InternalRevocationProvider
    {
        private OCSP oCSPField;

        private CRL cRLField;

        /// <remarks/>
        public OCSP OCSP
        {
            get
            {
                return oCSPField;
            }
            set
            {
                oCSPField = value;
            }
        }

        /// <remarks/>
        public CRL CRL
        {
            get
            {
                return cRLField;
            }
            set
            {
                cRLField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class OCSP
    {
        private string[] hardwiredAddressesField;

        private OcspResponseTolerance ocspResponseToleranceField;

        private SignOCSPRequest signOCSPRequestField;

        private bool checkResponderAuthorityField;

        private bool checkResponderRevocationField;

        private bool nonceField;

        /// <remarks/>
        [XmlArrayItem("Address", IsNullable = false)]
        public string[] HardwiredAddresses
        {
            get
            {
                return hardwiredAddressesField;
            }
            set
            {
                hardwiredAddressesField = value;
            }
        }

        /// <remarks/>
        public OcspResponseTolerance OcspResponseTolerance
        {
            get
            {
                return ocspResponseToleranceField;
            }
            set
            {
                ocspResponseToleranceField = value;
            }
        }

        /// <remarks/>
        public SignOCSPRequest SignOCSPRequest
        {
            get
            {
                return signOCSPRequestField;
            }
            set
            {
                signOCSPRequestField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool CheckResponderAuthority
        {
            get
            {
                return checkResponderAuthorityField;
            }
            set
            {
                checkResponderAuthorityField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool CheckResponderRevocation
        {
            get
            {
                return checkResponderRevocationField;
            }
            set
            {
                checkResponderRevocationField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool Nonce
        {
            get
            {
                return nonceField;
            }
            set
            {
                nonceField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class OcspResponseTolerance
    {
        private int thisUpdateField;

        private int nextUpdateField;

        private int producedAtField;

        /// <remarks/>
        [XmlAttribute]
        public int ThisUpdate
        {
            get
            {
                return thisUpdateField;
            }
            set
            {
                thisUpdateField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int NextUpdate
        {
            get
            {
                return nextUpdateField;
            }
            set
            {
                nextUpdateField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int ProducedAt
        {
            get
            {
                return producedAtField;
            }
            set
            {
                producedAtField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class SignOCSPRequest
    {
        private bool enabledField;

        private string thumbPrintField;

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
        public string ThumbPrint
        {
            get
            {
                return thumbPrintField;
            }
            set
            {
                thumbPrintField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class CRL
    {
        private string[] hardwiredAddressesField;

        /// <remarks/>
        [XmlArrayItem("Address", IsNullable = false)]
        public string[] HardwiredAddresses
        {
            get
            {
                return hardwiredAddressesField;
            }
            set
            {
                hardwiredAddressesField = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class ARPServer
    {
        private string hostNameField;

        private int portField;

        private bool useSSLField;

        /// <remarks/>
        [XmlAttribute]
        public string HostName
        {
            get
            {
                return hostNameField;
            }
            set
            {
                hostNameField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int Port
        {
            get
            {
                return portField;
            }
            set
            {
                portField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool UseSSL
        {
            get
            {
                return useSSLField;
            }
            set
            {
                useSSLField = value;
            }
        }
    }
}
