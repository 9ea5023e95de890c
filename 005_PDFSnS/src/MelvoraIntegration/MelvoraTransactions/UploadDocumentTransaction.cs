/*
 * Uploads a PDF with its document ID and workflow ID to a GoSign "upload" endpoint as a multipart
 * HTTP request, then reads the multipart reply into a response object, a returned PDF and two
 * result flags. SendReceive checks the inputs, then runs the work either on a BackgroundWorker or
 * inline on the caller's thread, and calls the completion callback after the work ends. The
 * SessionCookie property must be set before SendReceive, or nothing is sent. The request XML and
 * the response XML are each written to their own log file.
 */
using System;
using System.ComponentModel;
using System.IO;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.GoSign;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    public class UploadDocumentTransaction : MelvoraTransaction
    {
        #region Private Members

        string _docId;
        byte[] _documentbytes;
        String _workflowId;

        /// <summary>
        /// Set only when the reply has a Document part, so it keeps its earlier value, null by
        /// default, when that part is missing or a step fails.
        /// </summary>
        byte[] _responsePdfBytes;

        /// <summary>
        /// Must be set through SessionCookie before SendReceive, because a null or empty value
        /// makes ModifyDocument return before sending anything.
        /// </summary>
        string _sessionCookie;

        #endregion


        #region Properties

        public byte[] ResponsePdfBytes
        {
            get
            {
                return _responsePdfBytes;
            }
            set
            {
                _responsePdfBytes = value;
            }
        }

        public string SessionCookie
        {
            get
            {
                return _sessionCookie;
            }
            set
            {
                _sessionCookie = value;
            }
        }
        #endregion

        public UploadDocumentTransaction(NLog.Logger logger, string docId, byte[] docBytes, string workflowId)
            : base(logger)
        {
            _docId = docId;
            _documentbytes = docBytes;
            _workflowId = workflowId;
        }

        /// <summary>
        /// Throws ArgumentException before any work if docId or workflowId is null or empty, or if
        /// the document has no bytes. With execAsync false, both handlers are called directly with
        /// null arguments, so the upload and then the callback run before this method returns. With
        /// execAsync true, it returns at once.
        /// </summary>
        public override void SendReceive(bool execAsync)
        {
            _executeAsynchronously = execAsync;

            if (string.IsNullOrEmpty(_docId) || string.IsNullOrEmpty(_workflowId) || (_documentbytes == null || _documentbytes.Length <= 0))
            {
                throw new ArgumentException("Invalid arguments to modify document transaction.");
            }

            if (_executeAsynchronously)
            {
                ManageDocumentUploadAsync();
            }
            else
            {
                documentUploadManager_Dowork(null, null);
                documentUploadManager_RunWorkerCompleted(null, null);
            }
        }

        /// <summary>
        /// DoWork runs ModifyDocument on a thread-pool thread, and RunWorkerCompleted then calls
        /// the callback, so the caller learns of the result only through that callback.
        /// </summary>
        private void ManageDocumentUploadAsync()
        {
            BackgroundWorker documentUploadManager = new BackgroundWorker();
            documentUploadManager.WorkerSupportsCancellation = true;

            documentUploadManager.DoWork += new DoWorkEventHandler(documentUploadManager_Dowork);
            documentUploadManager.RunWorkerCompleted += new RunWorkerCompletedEventHandler(documentUploadManager_RunWorkerCompleted);
            documentUploadManager.RunWorkerAsync();
        }


        private void documentUploadManager_Dowork(object sender, DoWorkEventArgs e)
        {
            ModifyDocument();
        }

        private void documentUploadManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The callback is optional. It also runs after a skipped upload or a caught failure,
            // so listeners must check the result flags rather than assume success.
            if (_sendReceiveFinished != null)
            {
                _sendReceiveFinished(this);
            }
        }


        private void ModifyDocument()
        {
            _logger.Debug("perform Upload request");

            // The request ID is the current local time as a Windows file time, a count of
            // 100-nanosecond ticks since 1601, written as a long decimal string.
            _requestId = DateTime.Now.ToFileTime().ToString();
            _request = new GoSignRequest("upload", _workflowId);
            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            _request.SetDocument(_documentbytes);
            _request.AddResponseItem("Document");
            // The request is built and logged before the session cookie is checked, so a request
            // log file exists even when the upload is then skipped.
            byte[] content = Util.XmlElementToByte(_request.ToXML().DocumentElement);
            string requestLogFileName = _createLogFileName(_docId, "Upload", "Request");
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + requestLogFileName, _request.ToXML().OuterXml);

            HttpWebConnection connection = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            if (string.IsNullOrEmpty(_sessionCookie))
            {
                _logger.Debug("Failed to perform Upload. Reason: Session cookie was either not present or marked http-only.");
                return;
            }
            connection.SessionCookie = _sessionCookie;

            try
            {
                HttpMultipartComposer composer = new HttpMultipartComposer(connection);
                composer.SetParameter("GoSignRequest", "gosign_request.xml", content);
                // The raw PDF is sent as its own multipart part, next to the XML request part.
                if (_request.GetDocument() != null)
                {
                    composer.SetParameter("Document", "Document", _request.GetDocument());
                }

                composer.Send();
            }
            catch (Exception ex)
            {
                _logger.Debug("Failed to perform Upload. Exception: " + ex.Message);
                return;
            }


            try
            {
                HttpMultipartParser parser = new HttpMultipartParser(connection);

                _response = new GoSignResponse("FAILED");
                _response.Parse(parser.GetData("GoSignResponse"));
                if (parser.GetData("Document") != null)
                {
                    _response.SetDocument(parser.GetData("Document"));
                    _responsePdfBytes = _response.GetDocument();
                }

                string resultMajor = _response.GetResultMajor();
                // Each flag is true only for a case-insensitive match. For example, "Success"
                // gives true, while "WARNING" or a null value gives false.
                _resultMajor = (resultMajor != null && resultMajor.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase));

                string resultMinor = _response.GetResultMinor();
                _resultMinor = (resultMinor != null && resultMinor.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase));


                string responseLogFileName = _createLogFileName(_docId, "Upload", "Response");
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + responseLogFileName, _response.ToXML().OuterXml);

                _logger.Debug("Successfully performed Upload (" + requestLogFileName + "/" + responseLogFileName + ").");
            }
            catch (Exception ex)
            {
                _logger.Debug("Failed to perform Upload. Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
