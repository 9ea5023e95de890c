/*
 * Declares an assembly-internal exception type whose constructors pass an optional message and
 * inner cause to Exception.
 */
using System;

namespace PDFSnSLib
{
    internal class ResponderCertException :Exception
    {
        public ResponderCertException()
        {

        }
        /// <summary>
        /// Keeps the underlying exception as InnerException when wrapping another failure.
        /// </summary>
        public ResponderCertException(string message, Exception inner) : base(message, inner)
        {
        }
        public ResponderCertException(string message) : base(message)
        {

        }
    }
}
