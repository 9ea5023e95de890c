namespace PDFSnSLib
{
    /// <summary>
    /// Information needed while verifying a PDF signature against revocation data
    /// </summary>
    public class VerificationInfo
    {
        /// <summary>
        /// The time at which the signature validation is done. 
        /// </summary>
        private SignatureVerificationTime verifySignatureAt;


        /// <summary>
        /// What kind of revocation checks need to be done while verifying the signature
        /// Only Ocsp, Crl or Both OCsp and Crl
        /// </summary>
        private RevocationProvider revocationProvider;


        /// <summary>
        /// Flag to determine whether to check for revocation while verifying PDF Signatures
        /// </summary>
        private bool toCheckRevocation;

        /// <summary>
        /// The time at which the signature validation is done. 
        /// </summary>
        public SignatureVerificationTime VerifySignatureAt
        {
            get
            {
                return verifySignatureAt;
            }
            set
            {
                verifySignatureAt = value;
            }
        }

        /// <summary>
        /// What kind of revocation checks need to be done while verifying the signature
        /// Only Ocsp, Crl or Both OCsp and Crl
        /// </summary>
        public RevocationProvider RevocationProvider
        {
            get
            {
                return revocationProvider;
            }
            set
            {
                revocationProvider = value;
            }
        }

        /// <summary>
        /// Flag to determine whether to check for revocation while verifying PDF Signatures
        /// </summary>
        public bool ToCheckRevocation
        {
            get
            {
                return toCheckRevocation;
            }
            set
            {
                toCheckRevocation = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VerificationInfo()
        {

        }

        /// <summary>
        /// Constructor with initial values
        /// </summary>
        /// <param name="provider">Revocation Provider</param>
        /// <param name="verifyTime">Verification Time</param>
        public VerificationInfo(RevocationProvider provider, SignatureVerificationTime verifyTime)
        {
            revocationProvider = provider;
            verifySignatureAt = verifyTime;
        }
    }
}
