namespace PDFSnSLib
{
    public enum TrustStatus
    {
        /// <summary>
        /// Signing certificate not trusted
        /// </summary>
        NotTrusted = 0,

        /// <summary>
        /// Signing certificate trusted
        /// </summary>
        Trusted = 1,
        /// <summary>
        /// Trust of the signing certificate not determined
        /// </summary>
        Unknown = 2
    }
}
