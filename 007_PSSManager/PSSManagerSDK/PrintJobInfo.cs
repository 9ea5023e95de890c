using System;

namespace PSSManagerSDK.ColorpilotHandler
{
    /// <summary>The state of one print-to-PDF job, as the printer handler reports it to the manager.</summary>
    [Serializable]
    public class PrintJobInfo
    {
        public bool ConversionStatus;
        public string PdfFilePath;
        public int PageCount;
        public string SourceFileName;
        public string UserName;
    }
}
