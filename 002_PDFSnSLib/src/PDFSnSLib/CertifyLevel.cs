namespace PDFSnSLib
{
    public enum CertifyLevel
    {
        /// <summary>
        /// The signature is not a certification signature.
        /// </summary>
        NotCertified = 0,

        /// <summary>
        /// No changes to the document are permitted; any change to the document invalidates the signature.
        /// </summary>
        NoChangesAllowed = 1,

        /// <summary>
        /// Permitted changes are filling in forms, instantiating page templates, and signing;
        /// other changes invalidate the signature.
        /// </summary>
        FormFilling = 2,

        /// <summary>
        /// Permitted changes are the same as for FormFilling, 
        /// as well as annotation creation, deletion, and modification; other changes invalidate the signature.
        /// </summary>
        FormFillingAndAnnotations = 3
    }
}
