using System;

namespace PDFSnSLib
{
    /// <summary>
    /// Derives from Exception directly, so a catch of ApplicationException never takes it.
    /// </summary>
    public class PdfConformanceException : Exception 
    {
        public PdfConformanceException():
            base()
        {
        }

        public PdfConformanceException(String @as,  Exception by):
            base(@as, by)
        {
        }

        public PdfConformanceException(String @as):
            base(@as)
        {
        }        
    }
}
