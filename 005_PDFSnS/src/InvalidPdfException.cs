/*
 * Declares an ApplicationException subclass whose constructors pass an optional message and inner
 * exception to the base class.
 */
using System;

namespace PDFSnS
{
    public class InvalidPdfException : ApplicationException
    {
        public InvalidPdfException()
        {}

        /// <summary>
        /// The inner exception is kept as InnerException, so callers can still see the underlying
        /// cause.
        /// </summary>
        public InvalidPdfException(string message, Exception inner): base(message, inner)
        {}

        public InvalidPdfException(string message) : base(message)
        {}
    }
}
