using NLog;

namespace PDFSnSLib
{
    /// <summary>What FileSnSManager needs to sign and seal a file that is not a PDF.</summary>
    public class FileSnSPolicy
    {
        public Logger Logger { get; set; }

        public SigningInfo Signing { get; set; }

        public SealingInfo Sealing { get; set; }
    }
}
