using System;

namespace PDFSnSLib
{
    /// <summary>
    /// Abstract class containing common properties of signature field
    /// </summary>
    public abstract class SignatureField
    {
        /// <summary>
        /// SignField Name
        /// </summary>
        protected string signatureName;

        /// <summary>
        /// SignField Appearance, Applies only if signature field is visible
        /// </summary>
        protected SignatureAppearance appearance;

        /// <summary>
        /// SignField Position
        /// </summary>
        protected SignaturePosition position;


        /// <summary>
        /// SignField signing algorithm
        /// </summary>
        private SignatureAlgorithms signingAlgorithm;



        /// <summary>
        /// SignField Name
        /// </summary>
        public string Name
        {
            get
            {
                return signatureName;
            }
            set
            {
                signatureName = value;
            }
        }


        /// <summary>
        /// SignField Appearance, Applies only if signature field is visible
        /// </summary>
        public SignatureAppearance Appearance
        {
            get
            {
                return appearance;
            }
            set
            {
                appearance = value;
            }
        }

        /// <summary>
        /// SignField Position
        /// </summary>
        public SignaturePosition Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }


        /// <summary>
        /// Signature Algorithm used for this signature field
        /// </summary>
        public SignatureAlgorithms SigningAlgorithm
        {
            get
            {
                return signingAlgorithm;
            }
            set
            {
                signingAlgorithm = value;
            }
        }
    }

    /// <summary>
    /// SignatureField to be used while Signing a PDF Document or Extending an existing signature field
    /// </summary>
    public class FilledSignatureField : SignatureField
    {
        /// <summary>
        /// If the SignField is signed by a Certify Signer.
        /// </summary>
        private bool certify;

        /// <summary>
        /// Certify Level at which the PDF Document is Certified
        /// </summary>
        private CertifyLevel certifyLevel;

        /// <summary>
        /// SignField Signer name obtained from the signer cert
        /// </summary>
        private string signedBy;

        /// <summary>
        /// Reason for the signature
        /// </summary>
        private string reason;

        /// <summary>
        /// Location where the PDF was signed
        /// </summary>
        private string location;

        /// <summary>
        /// Signer Contact Information
        /// </summary>
        private string contactInfo;

        /// <summary>
        /// Any Legal Notices that the Signer wants to add. GACP Notice for example
        /// </summary>
        private string legalNotice;

        /// <summary>
        /// Date Time at which the signature was done
        /// </summary>
        private DateTime time;

        /// <summary>
        /// Revision of PDF document when the signfield was signed
        /// </summary>
        private int revisionNumber;

        /// <summary>
        /// Whether signature timestamp is present or not
        /// </summary>
        private bool isSignatureTimestamped;

        private bool isEmbeddedRevocationFound;

        /// <summary>
        /// If the SignField is signed by a Certify Signer.
        /// </summary>
        public bool Certify
        {
            get
            {
                return certify;
            }
            set
            {
                certify = value;
            }
        }

        /// <summary>
        /// Certify Level at which the PDF Document is Certified
        /// </summary>
        public CertifyLevel CertifyLevel
        {
            get
            {
                return certifyLevel;
            }
            set
            {
                certifyLevel = value;
            }
        }

        /// <summary>
        /// SignField Signer name obtained from the signer cert
        /// </summary>
        public string SignedBy
        {
            get
            {
                return signedBy;
            }
            set
            {
                signedBy = value;
            }
        }

        /// <summary>
        /// Reason for the signature
        /// </summary>
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        /// <summary>
        /// Location where the PDF was signed
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Signer Contact Information
        /// </summary>
        public string ContactInfo
        {
            get
            {
                return contactInfo;
            }
            set
            {
                contactInfo = value;
            }
        }

        /// <summary>
        /// Any Legal Notices that the Signer wants to add. GACP Notice for example
        /// </summary>
        public string LegalNotice
        {
            get
            {
                return legalNotice;
            }
            set
            {
                legalNotice = value;
            }
        }

        /// <summary>
        /// Date Time at which the signature was done
        /// </summary>
        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// Revision of PDF document when the signfield was signed
        /// </summary>
        public int RevisionNumber
        {
            get
            {
                return revisionNumber;
            }
            set
            {
                revisionNumber = value;
            }
        }

        /// <summary>
        /// Whether signature timestamp is present or not
        /// </summary>
        public bool IsSignatureTimestamped
        {
            get
            {
                return isSignatureTimestamped;
            }
            set
            {
                isSignatureTimestamped = value;
            }
        }

        public bool IsEmbeddedRevocationFound
        {
            get
            {
                return isEmbeddedRevocationFound;
            }
            set
            {
                isEmbeddedRevocationFound = value;
            }
        }

        /// <summary>
        /// FilledSignatureField Constructor
        /// </summary>
        public FilledSignatureField()
        {

        }

        /// <summary>
        /// Constructor with Signature Appearance
        /// </summary>
        /// <param name="appearance">Appearance of the signature</param>
        public FilledSignatureField(SignatureAppearance appearance)
        {
            this.appearance = appearance;
        }

        /// <summary>
        /// Constructor with Signature Appearance and signature position
        /// </summary>
        public FilledSignatureField(SignatureAppearance appearance, SignaturePosition position)
        {
            this.appearance = appearance;
            this.position = position;
        }
    }
}
