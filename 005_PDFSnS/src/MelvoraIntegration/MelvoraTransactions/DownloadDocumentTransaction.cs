using System;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// Fetches a shared document and what the server says about it. Declared for its callers;
    /// issue 14 completes it.
    /// </summary>
    public class DownloadDocumentTransaction : MelvoraTransaction
    {
        private string _docId;

        public DownloadDocumentTransaction(NLog.Logger logger, string docId)
            : base(logger)
        {
            _docId = docId;
        }

        public string SessionCookie { get; set; }

        public byte[] PDFBytes { get; set; }

        public MelvoraDocumentInformation DocumentInfo { get; set; }

        public override void SendReceive(bool bExecuteAsynchronously)
        {
            throw new NotImplementedException("issue 14");
        }
    }
}
