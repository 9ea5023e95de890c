/*
 * Defines an exception type derived from ApplicationException, so a catch for ApplicationException
 * catches it, unlike PdfConformanceException; its constructors only forward to the base.
 */
using System;

namespace PDFSnSLib
{
    public class TSPValidationException : ApplicationException 
    {

        public TSPValidationException():
            base()
        {
        }

        public TSPValidationException(String message, Exception innerException):
            base(message, innerException)
        {
        }

        public TSPValidationException(String message):
            base(message)
        {
        }        
    }
}
