/*
 * Downloads one shared document from the collaboration server by its id, either on a
 * BackgroundWorker or on the caller's thread. SendReceive checks the id and starts the work.
 * DownloadDocument builds the GoSign request, logs it and posts it with the session cookie. On a
 * SUCCESS reply it fills PDFBytes and DocumentInfo, and the completed handler then raises the
 * finished callback. Callers set SessionCookie before SendReceive and read the result fields in
 * that callback.
 */
using System;
using System.ComponentModel;
using System.IO;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// Fetches a shared document and what the server says about it: a GoSign "download" request
    /// whose reply carries the PDF (part Document) and the document information (part DocumentInfo).
    /// Built like the other transactions.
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
            _executeAsynchronously = bExecuteAsynchronously;

            // An empty id throws at once, before any work starts and before the finished callback
            // can run.
            if (string.IsNullOrEmpty(_docId))
            {
                throw new ArgumentException("Invalid arguments to download document transaction.");
            }

            if (_executeAsynchronously)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(documentDownloadManager_Dowork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(documentDownloadManager_RunWorkerCompleted);
                // BackgroundWorker raises RunWorkerCompleted after DoWork ends. It is raised on
                // the starting thread when that thread has a synchronization context, such as the
                // UI thread.
                bw.RunWorkerAsync();
            }
            else
            {
                // Both handlers run in order on the caller's thread; they ignore their arguments,
                // so nulls are enough.
                documentDownloadManager_Dowork(null, null);
                documentDownloadManager_RunWorkerCompleted(null, null);
            }
        }

        private void documentDownloadManager_Dowork(object sender, DoWorkEventArgs e)
        {
            DownloadDocument();
        }

        private void documentDownloadManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This is raised after every run, including a missing cookie or a caught exception, so
            // listeners must tell the outcome from _resultMajor and _errorMessage.
            if (_sendReceiveFinished != null)
                _sendReceiveFinished(this);
        }

        private void DownloadDocument()
        {
            _logger.Debug("perform Download request");
            // The id is the local time in file-time units (100-nanosecond ticks), written as a
            // decimal string.
            _requestId = DateTime.Now.ToFileTime().ToString();
            // The workflow id comes from the file that DownloadWorkflowTransaction keeps. It is
            // null when that file is missing or holds no workflow.
            _request = new GoSignRequest("download", DownloadWorkflowTransaction.WorkflowId);
            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            _request.AddResponseItem("Document");
            byte[] content = Util.XmlElementToByte(_request.ToXML().DocumentElement);
            string requestLogFileName = _createLogFileName(_docId, "Download", "Request");
            // The request log is written before the cookie check, so a request file exists even
            // when nothing is sent.
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + requestLogFileName, _request.ToXML().OuterXml);

            if (string.IsNullOrEmpty(SessionCookie))
            {
                _logger.Debug("Failed to perform Download. Reason: Session cookie was either not present or marked http-only.");
                return;
            }
            HttpWebConnection connection = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            connection.SessionCookie = SessionCookie;

            try
            {
                HttpMultipartComposer composer = new HttpMultipartComposer(connection);
                composer.SetParameter("GoSignRequest", "gosign_request.xml", content);
                composer.Send();

                HttpMultipartParser parser = new HttpMultipartParser(connection);
                _response = new GoSignResponse("FAILED");
                _response.Parse(parser.GetData("GoSignResponse"));
                string resultMajor = _response.GetResultMajor();
                // The comparison ignores case, so "success" also counts; a missing result reads as
                // false.
                _resultMajor = (resultMajor != null && resultMajor.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase));
                string resultMinor = _response.GetResultMinor();
                _resultMinor = (resultMinor != null && resultMinor.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase));
                if (_resultMajor)
                {
                    // Both parts are read only on success. If DocumentInfo parsing throws, the
                    // catch below records the message while PDFBytes keeps the bytes already read.
                    PDFBytes = parser.GetData("Document");
                    DocumentInfo = MelvoraDocumentInformation.Parse(parser.GetData("DocumentInfo"));
                }

                // The response is logged whatever the result was.
                string responseLogFileName = _createLogFileName(_docId, "Download", "Response");
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + responseLogFileName, _response.ToXML().OuterXml);
                _logger.Debug("Successfully performed Download (" + requestLogFileName + "/" + responseLogFileName + ").");
            }
            catch (Exception ex)
            {
                _errorMessage = ex.Message;
                _logger.Debug("Failed to perform Download. Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
