using System;

namespace PDFSnS
{
    /// <summary>
    /// Signing could not be prepared or carried out.
    /// </summary>
    public class SigningException : Exception
    {
        public SigningException()
        {}

        public SigningException(string message) : base(message)
        {}

        public SigningException(string message, Exception inner) : base(message, inner)
        {}
    }
}
