/*
 * Exception type for signalling a rejected password; its constructors pass the message and inner
 * exception to ApplicationException.
 */
using System;

namespace PDFSnS
{
    public class InvalidPasswordException:ApplicationException
    {
        public InvalidPasswordException()
        {

        }
        public InvalidPasswordException(string message, Exception inner)
            : base(message, inner)
        {}
         
        public InvalidPasswordException(string message) : base(message)
        {
        }
    }
}
