/*
 * Two resolution levels, Low as 0 and High as 1.
 */
namespace PDFSnSLib
{
    public enum Resolution
    {
        Low = 0,
        High = 1
    }
}
