/*
 * Two clock choices; SignerClock is 0 and so the default.
 */
namespace PDFSnSLib
{
    public enum SignatureClock
    {
        SignerClock = 0,
        TSAClock = 1
    }
}
