/*
 * Lists conformance levels; 0 is none, and values 1 and 2 are unused.
 */
namespace PDFSnSLib.Policy
{
    public enum PDFConformanceLeave
    {
        PDFXNONE = 0,
        PDFA1A = 3,
        PDFA1B = 4
    }
}
