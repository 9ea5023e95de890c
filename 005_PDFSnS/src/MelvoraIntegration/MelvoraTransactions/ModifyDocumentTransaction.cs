/*
 * Sends a PDF document to a signing server as a "modify" request and collects the document that
 * comes back. A caller constructs the transaction with a document id, the document bytes and a
 * workflow id, sets SessionCookie, then calls SendReceive. SendReceive checks the inputs and runs
 * ModifyDocument either on the calling thread or on a BackgroundWorker, which invokes the
 * inherited finished callback when it completes. ModifyDocument sends a multipart message holding
 * the request XML and the document, and writes both the request and the response XML to a log
 * directory. It then parses the reply into ResponsePdfBytes and the inherited result flags,
 * catching and logging send and parse exceptions instead of throwing them.
 */
using System;
using System.ComponentModel;
using System.IO;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;
using NLog;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    public class ModifyDocumentTransaction : MelvoraTransaction
    {
        #region Member Variables

        private string _docId;
        private byte[] _documentbytes;
        private string _workflowId;

        private byte[] _responsePdfBytes;
        /// <summary>
        /// Must be set before SendReceive; if it is null or empty, ModifyDocument logs the problem
        /// and returns without contacting the server.
        /// </summary>
        private string _sessionCookie;

        #endregion

        #region Public Properties

        public byte[] ResponsePdfBytes
        {
            get { return _responsePdfBytes; }
            set { _responsePdfBytes = value; }
        }

        public string SessionCookie
        {
            set { _sessionCookie = value; }
            get { return _sessionCookie; }
        }

        #endregion

        #region Constructor

        public ModifyDocumentTransaction(Logger logger, string docId, byte[] docBytes, string workflowId)
            : base(logger)
        {
            _docId = docId;
            _documentbytes = docBytes;
            _workflowId = workflowId;
        }

        #endregion

        public override void SendReceive(bool execAsync)
        {
            _executeAsynchronously = execAsync;

            // The check runs before branching, so bad input throws on the caller's thread even in
            // async mode; a zero-length byte array counts as invalid.
            if (string.IsNullOrEmpty(_docId) || string.IsNullOrEmpty(_workflowId) || _documentbytes == null || _documentbytes.Length <= 0)
            {
                throw new ArgumentException("Invalid arguments to modify document transaction.");                
            }

            // In async mode SendReceive returns immediately, and the results can only be read
            // after _sendReceiveFinished has been called.
            if (_executeAsynchronously)
            {
                ManageDocumentModifyAsync();
            }
            else
            {
                ModifyDocument();
            }
        }

        #region private methods

        private void ManageDocumentModifyAsync()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(documentModifyManager_Dowork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(documentModifyManager_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        private void documentModifyManager_Dowork(object sender, DoWorkEventArgs e)
        {
            ModifyDocument();
        }

        private void documentModifyManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fires after DoWork ends, including when ModifyDocument returned early, so a
            // subscriber must check the result flags rather than assume success.
            if (_sendReceiveFinished != null)
                _sendReceiveFinished(this);
        }

        //
        // Implements melvora document modify transaction
        //
        private void ModifyDocument()
        {            
            _logger.Debug("perform Modify request");
            // The local clock's file time, written as a decimal string, serves as the request id,
            // so two calls within the same clock tick get the same id.
            _requestId = DateTime.Now.ToFileTime().ToString();

            _request = new GoSignRequest("modify", _workflowId);
            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            _request.SetDocument(_documentbytes);
            _request.AddResponseItem("Document");
            
            // Build multipart request data
            byte[] requestdata = Util.XmlElementToByte(((GoSignMessage)_request).ToXML().DocumentElement);
            string sendFilename = _createLogFileName(_docId, "Modify", "Request");
            // The request is logged before the cookie check, so a request log file is written even
            // when nothing is sent.
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + sendFilename,((GoSignMessage)_request).ToXML().OuterXml);

            HttpWebConnection con = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            if (string.IsNullOrEmpty(_sessionCookie))
            {
                _logger.Debug("Failed to perform Modify. Reason: Session cookie was either not present or marked http-only.");
                return;
            }

            con.SessionCookie = _sessionCookie;
            
            HttpMultipartComposer composer = null;
            try
            {
                composer = new HttpMultipartComposer((HttpConnection)(con));

                composer.SetParameter("GoSignRequest", "gosign_request.xml", requestdata);

                if (_request.GetDocument() != null)
                {
                    composer.SetParameter("Document", "Document", _request.GetDocument());
                }
                composer.Send();
            }
            catch (Exception ex)
            {
                _logger.Debug("Failed to perform Modify. Exception: " + ex.Message);
                return;
            }

            // Receive response data from server
            HttpMultipartParser parser;
            String resultMajor, resultMinor, receiveFilename;
            try
            {
                parser = new HttpMultipartParser((HttpConnection)(con));
                _response = new GoSignResponse("FAILED");
                ((GoSignMessage)_response).Parse(parser.GetData("GoSignResponse"));
                // The Document part is optional; when it is absent, ResponsePdfBytes keeps its
                // previous value, which is null on a new transaction.
                if (parser.GetData("Document") != null)
                {
                    _response.SetDocument(parser.GetData("Document"));
                    _responsePdfBytes = _response.GetDocument();
                }

                resultMajor = _response.GetResultMajor();
                // Only "SUCCESS" in any letter case sets _resultMajor to true, so "success" gives
                // true, while null or "FAILED" gives false.
                _resultMajor = (resultMajor != null && resultMajor.Equals("SUCCESS", System.StringComparison.InvariantCultureIgnoreCase));
                resultMinor = _response.GetResultMinor();
                // The same rule applies to the minor result with "TRUE", so "true" gives true and
                // any other value or null gives false.
                _resultMinor = (resultMinor != null && resultMinor.Equals("TRUE", System.StringComparison.InvariantCultureIgnoreCase));

                receiveFilename = _createLogFileName(_docId, "Modify", "Response");
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + receiveFilename,((GoSignMessage)_response).ToXML().OuterXml);

                _logger.Debug("Successfully performed Modify (" + sendFilename + "/" + receiveFilename + ").");
            }
            catch (Exception x)
            {
                // If parsing fails partway, the result flags and ResponsePdfBytes keep whatever
                // values were assigned before the exception.
                _logger.Debug("Failed to perform Modify. Exception: " + x.Message + Environment.NewLine + x.StackTrace);
            }
        }

        #endregion
    }
}
