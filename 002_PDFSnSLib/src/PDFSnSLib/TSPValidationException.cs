using System;

namespace PDFSnSLib
{
    /// <summary>
    /// Derives from ApplicationException, so catching that base type also catches this one.
    /// </summary>
    public class TSPValidationException : ApplicationException 
    {

        public TSPValidationException():
            base()
        {
        }

        public TSPValidationException(String @as, Exception by):
            base(@as, by)
        {
        }

        public TSPValidationException(String @as):
            base(@as)
        {
        }        
    }
}
