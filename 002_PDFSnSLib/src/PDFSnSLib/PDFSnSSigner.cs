namespace PDFSnSLib
{
    /// <summary>Attribute identifiers of the signatures that the library makes.</summary>
    public static class PDFSnSSigner
    {
        /// <summary>The legal-attestation attribute that carries the legal notice.</summary>
        public const string PdfLegalAttributeOID = "1.2.840.113583.1.1.10";

        /// <summary>adbe-revocationInfoArchival, the revocation data embedded in a signature.</summary>
        public const string AdobeProprietaryOID = "1.2.840.113583.1.1.8";
    }
}
