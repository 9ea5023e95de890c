/*
 * Plain data holders that report what was found for one signature field: the field itself, the
 * document revision it covers, the signer's certificate chain and trust, and the signing time with
 * its timestamp authority chain. SignatureFieldProperties ties these together through its
 * Document, Signer and DateTime references, and the signer and time holders each keep
 * per-certificate RevocationDetail entries keyed by X500DN. No class here checks or computes
 * anything; every property reads or writes its backing field directly, so whoever fills them
 * decides what is consistent. Some fields are internal, so code in the same assembly may set them
 * without going through the property, with the same result.
 */
using PDFSnSLib;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    /// <summary>
    /// The nested holders and the signed-file list are not created here, so Document, Signer,
    /// DateTime and SigndFiles stay null until assigned, and readers must allow for that.
    /// </summary>
    public class SignatureFieldProperties
    {
        private SignatureStatus status;
        private string name;
        private bool blank;
        private bool invisible;
        /// <summary>
        /// pageNo defaults to 0, and nothing here limits its range.
        /// </summary>
        private int pageNo;
        private string location;
        private string reason;
        private DocumentProperties document;
        private SignerProperties signer;
        private DateTimeProperties dateTime;

        private string legalText;

        private List<FileEntry> signedFiles;

        public SignatureStatus Status { get => status; set => status = value; }
        public string Name { get => name; set => name = value; }
        public bool Blank { get => blank; set => blank = value; }
        public bool Invisible { get => invisible; set => invisible = value; }
        public int PageNo { get => pageNo; set => pageNo = value; }
        public string Location { get => location; set => location = value; }
        public string Reason { get => reason; set => reason = value; }
        public DocumentProperties Document { get => document; set => document = value; }
        public SignerProperties Signer { get => signer; set => signer = value; }
        public DateTimeProperties DateTime { get => dateTime; set => dateTime = value; }
        public string LegalText { get => legalText; set => legalText = value; }
        public List<FileEntry> SigndFiles { get => signedFiles; set => signedFiles = value; }
    }

    public class FileEntry
    {
        /// <summary>
        /// The parameters arrive as name, type, size, but each is stored in its matching field;
        /// size is text, so no unit or number format is imposed.
        /// </summary>
        public FileEntry(string name, string type, string size)
        {
            this.name = name;
            this.size = size;
            this.fileType = type;
        }

        private string name, size, fileType;

        public string FileType { get => fileType; set => fileType = value; }
        public string Size { get => size; set => size = value; }
        public string Name { get => name; set => name = value; }
    }

    /// <summary>
    /// The revision fields default to 0 and false, and nothing checks that RevisionNo lies within
    /// TotalRevisions.
    /// </summary>
    public class DocumentProperties
    {
        /// <summary>
        /// Whether the document is Modified
        /// </summary>
        private bool documentModified;

        /// <summary>
        /// Whether the revision was modified
        /// </summary>
        private bool revisionModified;

        /// <summary>
        /// Revision Number to which the signature applies
        /// </summary>
        private int revisionNo;

        /// <summary>
        /// HashValue of the PDF Document Bytes 
        /// </summary>
        private byte[] revision;

        /// <summary>
        /// Total number of Revisions in PDF document
        /// </summary>
        private int totalRevisions;

        private CertifyLevel certifyLevel;

        public bool DocumentModified { get => documentModified; set => documentModified = value; }
        public bool RevisionModified { get => revisionModified; set => revisionModified = value; }
        public int RevisionNo { get => revisionNo; set => revisionNo = value; }
        /// <summary>
        /// The array reference is stored, not copied, so later changes to the caller's array show
        /// through this property.
        /// </summary>
        public byte[] Revision { get => revision; set => revision = value; }
        public int TotalRevisions { get => totalRevisions; set => totalRevisions = value; }
        public CertifyLevel CertifyLevel { get => certifyLevel; set => certifyLevel = value; }
    }

    public class RevocationDetail
    {
        /// <summary>
        /// Both collections are created here, so a new RevocationDetail starts with empty summaries
        /// instead of null ones; setting the properties later replaces them.
        /// </summary>
        public RevocationDetail()
        {
            this.CertChainSummary = new Dictionary<X500DN, X509Certificate2[]>();
            this.RevocationSummary = new MultiMap<X500DN, RevocationInfo>();
        }

        private RevocationStatus revStatus;

        private RevocationReason revocationReason;

        private string errorMessage;

        /// <summary>
        /// Each X500DN key maps to one certificate array, and adding a duplicate key through
        /// Dictionary.Add throws.
        /// </summary>
        private Dictionary<X500DN, X509Certificate2[]> certChainSummary;

        private MultiMap<X500DN, RevocationInfo> revocationSummary;

        public RevocationStatus RevStatus { get => revStatus; set => revStatus = value; }
        public RevocationReason RevocationReason { get => revocationReason; set => revocationReason = value; }
        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }

        public Dictionary<X500DN, X509Certificate2[]> CertChainSummary { get => certChainSummary; set => certChainSummary = value; }
        public MultiMap<X500DN, RevocationInfo> RevocationSummary { get => revocationSummary; set => revocationSummary = value; }
    }


    /// <summary>
    /// Unlike RevocationDetail, this class creates none of its lists, arrays or dictionaries, so
    /// each stays null until a caller assigns it.
    /// </summary>
    public class SignerProperties
    {
        private string name;
        private string contactInfo;
        private TrustStatus trustStatus;
        private List<PolicyCheckingResult> policyCheckingResults;

        /// <summary>
        /// These internal fields back the public properties below, so assembly code writing a field
        /// and callers using the matching property change the same value.
        /// </summary>
        internal RevocationStatus chainRevocationStatus;
        internal List<X509Certificate2> certificateChain;
        /// <summary>
        /// This is kept apart from the signing time in DateTimeProperties, and nothing here ties
        /// the two together.
        /// </summary>
        private DateTime validationTime;
        internal X509ChainStatus[] chainStatus;
        internal RevocationDetailSource revocationDetailFrom;

        private Dictionary<X500DN, RevocationDetail> revocationDetails;

        public string Name { get => name; set => name = value; }
        public string ContactInfo { get => contactInfo; set => contactInfo = value; }
        public TrustStatus TrustStatus { get => trustStatus; set => trustStatus = value; }
        public List<PolicyCheckingResult> PolicyCheckingResults { get => policyCheckingResults; set => policyCheckingResults = value; }
        public RevocationStatus ChainRevocationStatus { get => chainRevocationStatus; set => chainRevocationStatus = value; }
        public List<X509Certificate2> CertificateChain { get => certificateChain; set => certificateChain = value; }
        public DateTime ValidationTime { get => validationTime; set => validationTime = value; }
        public X509ChainStatus[] ChainStatus { get => chainStatus; set => chainStatus = value; }
        public RevocationDetailSource RevocationDetailFrom { get => revocationDetailFrom; set => revocationDetailFrom = value; }
        public Dictionary<X500DN, RevocationDetail> RevocationDetails { get => revocationDetails; set => revocationDetails = value; }
    }

    /// <summary>
    /// Mirrors the signer fields of SignerProperties for the timestamp authority chain, with the
    /// same null defaults for its chain, status array and detail dictionary.
    /// </summary>
    public class DateTimeProperties
    {
        private SignatureClock dateTimeFrom;
        private DateTime dateTime;
        private TrustStatus timestampStatus;
        internal RevocationStatus tsaChainRevocationStatus;
        internal List<X509Certificate2> tsaCertificateChain;
        /// <summary>
        /// This field is private while its neighbours are internal, so assembly code must go
        /// through ValidationTime to change it.
        /// </summary>
        private DateTime validationTime;
        internal X509ChainStatus[] tsaChainStatus;
        internal RevocationDetailSource tsaRevocationDetailFrom;

        private Dictionary<X500DN, RevocationDetail> tsaRevocationDetails;

        public SignatureClock DateTimeFrom { get => dateTimeFrom; set => dateTimeFrom = value; }
        public DateTime DateTime { get => dateTime; set => dateTime = value; }
        public TrustStatus TimestampStatus { get => timestampStatus; set => timestampStatus = value; }
        public RevocationStatus TSAChainRevocationStatus { get => tsaChainRevocationStatus; set => tsaChainRevocationStatus = value; }
        public List<X509Certificate2> TSACertificateChain { get => tsaCertificateChain; set => tsaCertificateChain = value; }
        public DateTime ValidationTime { get => validationTime; set => validationTime = value; }
        public X509ChainStatus[] TSAChainStatus { get => tsaChainStatus; set => tsaChainStatus = value; }
        public RevocationDetailSource TSARevocationDetailFrom { get => tsaRevocationDetailFrom; set => tsaRevocationDetailFrom = value; }
        public Dictionary<X500DN, RevocationDetail> TSARevocationDetails { get => tsaRevocationDetails; set => tsaRevocationDetails = value; }
    }
}
