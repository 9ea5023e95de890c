/*
 * Defines an exception type derived directly from Exception; its three constructors add no state
 * and pass any message and inner exception straight to the base class.
 */
using System;

namespace PDFSnSLib
{
    public class PdfConformanceException : Exception 
    {
        public PdfConformanceException():
            base()
        {
        }

        public PdfConformanceException(String message,  Exception innerException):
            base(message, innerException)
        {
        }

        public PdfConformanceException(String message):
            base(message)
        {
        }        
    }
}
