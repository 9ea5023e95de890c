using System;

namespace PDFSnS
{
    /// <summary>
    /// The document is protected by a security handler that the PDF engine cannot open.
    /// </summary>
    public class UnsupportedSecuritySchemeException : Exception
    {
        public UnsupportedSecuritySchemeException()
        {}

        public UnsupportedSecuritySchemeException(string message) : base(message)
        {}

        public UnsupportedSecuritySchemeException(string message, Exception inner) : base(message, inner)
        {}
    }
}
