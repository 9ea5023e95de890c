/*
 * Holds two options, Certificate as 0 and Custom as 1.
 */
namespace PDFSnSLib.Policy
{
    public enum SignByType
    {
        Certificate = 0,
        Custom = 1
    }
}
