namespace PDFSnSLib
{
    public enum PolicyCheckingResult
    {
        /// <summary>
        /// Successful
        /// </summary>
        Successful = 0,

        /// <summary>
        /// The signer of the certificate is no end-entity
        /// </summary>
        SignerNotEndEntity = 1,

        /// <summary>
        /// Non-repudiation key has no usage permissions 
        /// in the end-entity certificate
        /// </summary>
        NonRepudiationUsageNotInEndEntity = 2,

        /// <summary>
        /// Digital signature key has no usage permissions
        /// in the end-entity certificate
        /// </summary>
        DigitalSignatureUsageNotInEndEntity = 3,

        /// <summary>
        /// Certificate signing key has no usage permissions
        /// in the CA certificate
        /// </summary>
        KeyCertSignUsageNotInCA = 4,

        /// <summary>
        /// The certificate policy is not acceptable
        /// </summary>
        CertificatePolicyNotAcceptable = 5,

        /// <summary>
        /// Unknown critical extension detected.
        /// </summary>
        UnknownCriticalExtension =6
    }
}
