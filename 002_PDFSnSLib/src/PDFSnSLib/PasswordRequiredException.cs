/*
 * Declares two exception types derived from ApplicationException, each with the three usual
 * constructors that pass an optional message and wrapped cause unchanged to the base class.
 */
using System;

namespace PDFSnSLib
{
    public class PasswordRequiredException : System.ApplicationException
    {
        public PasswordRequiredException() : base()
        {
        }
        public PasswordRequiredException(string msg) : base(msg)
        {
        }
        /// <summary>
        /// The wrapped exception becomes InnerException, so callers can still reach the original
        /// failure and its stack trace.
        /// </summary>
        public PasswordRequiredException(String msg, Exception e) : base(msg, e)
        {
        }
    }

    public class OCSPValidationException : System.ApplicationException
    {
        public OCSPValidationException() : base()
        {
        }
        public OCSPValidationException(string msg) : base(msg)
        {
        }
        public OCSPValidationException(String msg, Exception e) : base(msg, e)
        {
        }
    }
}
