using System;

namespace PDFSnSLib
{
    /// <summary>
    /// Exception thrown when a certificate is expired.
    /// </summary>
    public class CertificateExpireException : ApplicationException
    {
        public CertificateExpireException():base()
        {
        }

        /// <summary>
        /// Keeps the underlying failure as InnerException so callers can still see the original
        /// cause.
        /// </summary>
        public CertificateExpireException(string message, Exception inner) : base(message, inner)
        {
        }

        public CertificateExpireException(string message):base(message)
        {
        }
    }
}
