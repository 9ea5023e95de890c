/*
 * Two verification time choices; CurrentTime is 0 and so the default.
 */
namespace PDFSnSLib
{
    public enum SignatureVerificationTime
    {
        CurrentTime = 0,
		
        TimeStamp = 1
    }
}
