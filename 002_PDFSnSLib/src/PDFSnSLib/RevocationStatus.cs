namespace PDFSnSLib
{
    public enum RevocationStatus
    {
        /// <summary>
        /// Revocation status is not set.
        /// </summary>
        NotSet = -1,

        /// <summary>
        /// The signing certificate is not revoked.
        /// </summary>
        Good = 0,

        /// <summary>
        /// The signing certificate revoked
        /// </summary>
        Revoked = 1,

        /// <summary>
        /// It cannot be determined whether or not the signing digital signature certificate revoked
        /// </summary>
        Unknown = 2
    }
}
