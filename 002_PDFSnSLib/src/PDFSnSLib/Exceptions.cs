/*
 * Defines three exception types for failed document opening, covering a rejected password, an
 * absent private key and a file that is not valid PDF, all derived from ApplicationException.
 */
using System;

namespace PDFSnSLib
{
    #region Custom Exceptions

    // Exception classes

    public class InvalidPasswordException : ApplicationException
    {
        public InvalidPasswordException() { }
        public InvalidPasswordException(string message, Exception inner) : base(message, inner) { }
        public InvalidPasswordException(string message) : base(message) { }
    }

    /// <summary>
    /// Its only constructor sets a fixed message, so callers cannot supply their own text or attach
    /// an inner exception.
    /// </summary>
    public class PrivateKeyNotFoundException : ApplicationException
    {
        public PrivateKeyNotFoundException() : base("The private key to open the document was not found.") { }
    }

    public class InvalidPdfException : ApplicationException
    {
        public InvalidPdfException() : base("The file is not a valid PDF document.") { }
        /// <summary>
        /// Lets the caller wrap the underlying exception so its details stay available through
        /// InnerException.
        /// </summary>
        public InvalidPdfException(string message, Exception inner) : base(message, inner) { }
        public InvalidPdfException(string message) : base(message) { }
    }

    #endregion
}
