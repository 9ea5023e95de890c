using System;

namespace PDFSnS
{
    /// <summary>
    /// An exception that is returned when a problem during rendering happens.
    /// </summary>
    internal class PDFRenderingException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRenderingException"/> class.
        /// </summary>
        public PDFRenderingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRenderingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public PDFRenderingException(string message)
            : base(message)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRenderingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public PDFRenderingException(string message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
