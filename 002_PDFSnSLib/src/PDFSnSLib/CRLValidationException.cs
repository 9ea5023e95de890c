/*
 * Declares an ApplicationException subclass whose constructors forward their message and cause to
 * the base class.
 */
using System;

namespace PDFSnSLib
{
    public class CRLValidationException : ApplicationException
    {
        public CRLValidationException()
        { }

        /// <summary>
        /// The wrapped exception becomes InnerException, so the underlying failure stays available
        /// to callers.
        /// </summary>
        public CRLValidationException(string message, Exception ex)
            : base(message, ex)
        { }

        public CRLValidationException(string message)
            : base(message)
        { }
    }
}
