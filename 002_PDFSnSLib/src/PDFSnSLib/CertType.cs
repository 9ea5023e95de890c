namespace PDFSnSLib
{
    public enum CertType
    {
        /// <summary>
        /// Time stamping authority
        /// </summary>
        TSA = 0,

        /// <summary>
        /// OCSP responder
        /// </summary>
        OCSPResponder = 1,

        /// <summary>
        /// CRL signing
        /// </summary>
        CRLSigner = 2,

        /// <summary>
        /// Certification authority
        /// </summary>
        CA = 3,

        /// <summary>
        /// End entity
        /// </summary>
        EE = 4,

        /// <summary>
        /// Other
        /// </summary>
        Other = 5
    }
}
