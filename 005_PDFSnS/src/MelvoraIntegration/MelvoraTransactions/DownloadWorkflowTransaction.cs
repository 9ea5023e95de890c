using System;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// Fetches the user's workflows from the collaboration server. Declared for its callers;
    /// issue 14 completes it.
    /// </summary>
    public class DownloadWorkflowTransaction : MelvoraTransaction
    {
        public DownloadWorkflowTransaction(NLog.Logger logger)
            : base(logger)
        {
        }

        public string SessionCookie { get; set; }

        public override void SendReceive(bool bExecuteAsynchronously)
        {
            throw new NotImplementedException("issue 14");
        }
    }
}
