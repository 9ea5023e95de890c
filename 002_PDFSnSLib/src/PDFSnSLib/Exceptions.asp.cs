using System;

namespace PDFSnSLib
{
    #region Custom Exceptions

    // Exception classes

    public class InvalidPasswordException : ApplicationException
    {
        public InvalidPasswordException() { }
        /// <summary>
        /// Keeps the underlying cause reachable through InnerException for callers.
        /// </summary>
        public InvalidPasswordException(string message, Exception inner) : base(message, inner) { }
        public InvalidPasswordException(string message) : base(message) { }
    }

    #endregion
}
