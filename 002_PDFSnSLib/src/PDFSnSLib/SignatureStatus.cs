namespace PDFSnSLib
{
    public enum SignatureStatus
    {
        Unknown = 0,

        /// <summary>
        /// Certified
        /// </summary>
        Certified = 1,

        /// <summary>
        /// Valid signature
        /// </summary>
        Valid = 2,

        /// <summary>
        /// Invalid form signature or altered form
        /// </summary>
        Invalid = 3,

        /// <summary>
        /// Signing certificate revoked
        /// </summary>
        Revoked = 4
    }
}
