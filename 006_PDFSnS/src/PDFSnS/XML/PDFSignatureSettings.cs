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
using PDFSnS;
using PDFSnSLib;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class PDFSignatureSettings
    {
        private string _defaultHashAlgo;
        private Signature signatureField;
        private SigVerification sigVerificationField;
        private SignatureAppearances signatureAppearancesField;
        private Boolean verifySignatureOnPDFOpenField;
        private Boolean refreshKeyStoreOnVerifyField;
        private Boolean deleteOriginalFileField;
        private SignatureAlgorithms signatureAlgorithm;

        /// <remarks/>
        public Signature Signature
        {
            get
            {
                return signatureField;
            }
            set
            {
                signatureField = value;
            }
        }

        /// <remarks/>
        public SigVerification SigVerification
        {
            get
            {
                return sigVerificationField;
            }
            set
            {
                sigVerificationField = value;
            }
        }

        /// <remarks/>
        public SignatureAppearances SignatureAppearances
        {
            get
            {
                return signatureAppearancesField;
            }
            set
            {
                signatureAppearancesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string DefaultHashAlgorithm
        {
            get
            {
                return this._defaultHashAlgo;
            }
            set
            {
                this._defaultHashAlgo = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public Boolean VerifySignatureOnPDFOpen
        {
            get
            {
                return verifySignatureOnPDFOpenField;
            }
            set
            {
                verifySignatureOnPDFOpenField = value;
            }
        }
        /// <remarks/>
        [XmlAttribute()]
        public Boolean RefreshKeyStoreOnVerify
        {
            get
            {
                return refreshKeyStoreOnVerifyField;
            }
            set
            {
                refreshKeyStoreOnVerifyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public Boolean DeleteOriginalFile
        {
            get
            {
                return deleteOriginalFileField;
            }
            set
            {
                deleteOriginalFileField = value;
            }
        }



        [XmlAttribute()]
        public SignatureAlgorithms SignatureAlgorithm
        {
            get
            {
                return signatureAlgorithm;
            }

            set
            {
                signatureAlgorithm = value;
            }
        }
    }
}
