/*
 * Sends a GoSign "update" request to the Melvora handler URL as an HTTP multipart post and reads
 * back the result. The request carries a document id and a list of blank field values, and the
 * post is authenticated by a session cookie. SendReceive validates its inputs, then runs
 * UpdateDocument either on a BackgroundWorker or inline. In both paths the completion handler then
 * invokes the inherited _sendReceiveFinished callback with this transaction, from which callers
 * read ResultMajor, ResultMinor and ErrorDescription. The request and response XML are also
 * written to the Melvora log directory.
 */
using System;
using System.Collections.Generic;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.Util;
using System.Xml;
using Com.Dallanix.ADSS.Client.API.Multipart;
using System.IO;
using System.ComponentModel;
using NLog;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    public class UpdateDocumentTransaction : MelvoraTransaction
    {
        string _docId;
        string _workflowId;
        List<BlankField> _blankFields;
        string _sessionCookie;
        string _errorDescription;

        public List<BlankField> BlankFields
        {
            get { return _blankFields; }
            set { _blankFields = value; }
        }
        public string SessionCookie
        {
            get { return _sessionCookie; }
            set { _sessionCookie = value; }
        }
        public bool ResultMajor
        {
            get { return _resultMajor; }
        }        
        public bool ResultMinor
        {
            get { return _resultMinor; }
            set { _resultMinor = value; }
        }
        public string ErrorDescription
        {
            get 
            {
                return _errorDescription;               
            }
        }

        public UpdateDocumentTransaction(Logger logger, string docId, List<BlankField> blankFields, string workflowId)
            : base(logger)
        {
            _docId = docId;
            _blankFields = blankFields;
            _workflowId = workflowId;
        }

        public override void SendReceive(bool bAsyncSendReceive)
        {
            _executeAsynchronously = bAsyncSendReceive;

            // Checked before any work starts, so bad arguments throw to the caller of SendReceive
            // even in asynchronous mode, and the callback is not raised.
            if (string.IsNullOrEmpty(_docId) || _blankFields == null || _blankFields.Count <= 0 || string.IsNullOrEmpty(_workflowId))
            {
                throw new ArgumentException("Invalid arguments to update document transaction.");
            }

            if (_executeAsynchronously)
            {
                ManageDocumentUpdateAsync();
            }
            else
            {
                // Called inline with null arguments; the DoWork handler never touches its event
                // args, so this runs the same code as the worker.
                documentUpdateManager_Dowork(null, null);
                documentUpdateManager_RunWorkerCompleted(null, null);
            }
        }
        private void ManageDocumentUpdateAsync()
        {
            BackgroundWorker documentUpdateManager = new BackgroundWorker();
            documentUpdateManager.WorkerSupportsCancellation = true;
            documentUpdateManager.DoWork += new DoWorkEventHandler(documentUpdateManager_Dowork);
            documentUpdateManager.RunWorkerCompleted += new RunWorkerCompletedEventHandler(documentUpdateManager_RunWorkerCompleted);
            // RunWorkerCompleted fires after DoWork returns, on the calling thread's
            // synchronization context when it has one.
            documentUpdateManager.RunWorkerAsync();            
        }
        private void documentUpdateManager_Dowork(object sender, DoWorkEventArgs e)
        {
            try
            {
                UpdateDocument();
            }
            catch (Exception ex)
            {
                // Every exception from UpdateDocument ends here and is only logged, so the
                // completion callback still fires and the result flags keep whatever values they
                // held at the point of failure.
                _logger.DebugException("Exception in update document send/receive. " + ex.Message, ex);
            }
        }
        private void documentUpdateManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_sendReceiveFinished != null)
            {
                _sendReceiveFinished(this);
            }
        }

        private void UpdateDocument()
        {
            _logger.Debug("perform Update request");

            // ToFileTime counts 100-nanosecond intervals since 1601 UTC, so the id is a long
            // decimal number taken from the current moment.
            _requestId = DateTime.Now.ToFileTime().ToString();
            _request = new GoSignRequest("update", _workflowId);

            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            
            foreach(BlankField blankField in _blankFields)
            {
                _request.AddBlankField(blankField);
            }
            
            XmlDocument requestXml = _request.ToXML();
            byte[] requestData = Util.XmlElementToByte(requestXml.DocumentElement);

            string reqLogFilename = _createLogFileName(_docId, "Update", "Request");
            // Logged before the session cookie check below, so a request file is written even when
            // nothing is sent.
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + reqLogFilename, _request.ToXML().OuterXml);            

            HttpConnection connection = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            // With no cookie the method returns without changing the result flags or
            // ErrorDescription, and the callback still reports completion.
            if (string.IsNullOrEmpty(_sessionCookie))
            {
                _logger.Debug("Failed to perform Upload. Reason: Session cookie was either not present or marked http-only.");
                return;
            }

            ((HttpWebConnection)connection).SessionCookie = _sessionCookie;

            HttpMultipartComposer multipartComposer;
            try
            {
                multipartComposer = new HttpMultipartComposer(connection);
                multipartComposer.SetParameter("GoSignRequest", "gosign_request.xml", requestData);
                // The Document part is added only when the request holds document content;
                // otherwise the server gets just the request XML.
                if(_request.GetDocument() != null)
                {
                    multipartComposer.SetParameter("Document", "Document", _request.GetDocument());
                }

                multipartComposer.Send();
            }
            catch (Exception ex)
            {
                // Send failures are logged and reported through the result flags and ErrorDescription.
                _logger.Debug("Failed to send Update request. Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
                this._resultMajor = false;
                this._resultMinor = false;
                this._errorDescription = ex.Message;
                return;
            }

            HttpMultipartParser multipartParser;
            try
            {
                multipartParser = new HttpMultipartParser(connection);

                /***********************************************
                 * Get Response Data
                 **********************************************/
                _response = new GoSignResponse("FAILED");
                // The response is read from the multipart part named GoSignResponse; a parse
                // failure goes to the catch below, which rethrows.
                _response.Parse(multipartParser.GetData("GoSignResponse"));

                string major = _response.GetResultMajor();
                // This nullable operator is to avoid .equals in the conditional statement. The reason 
                // for this is possiblity that the following statement evaluates to "null"
                major = (major == null ? "" : major);
                // The compare ignores case, so "success" also counts; a missing result major
                // becomes "" and gives false.
                this._resultMajor = major.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase);

                string minor = _response.GetResultMinor();
                minor = (minor == null ? "" : minor);
                this._resultMinor = minor.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase);

                if (!_resultMajor)
                {
                    // Set only on failure; after a success ErrorDescription keeps its earlier
                    // value, which is null on a new transaction.
                    this._errorDescription = _response.GetResultMessage();
                }

                string responseLogFilename = _createLogFileName(_docId, "Update", "Response");
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + responseLogFilename, _response.ToXML().OuterXml);               
                _logger.Debug("Successfully performed Update (" + reqLogFilename + "/" + responseLogFilename + ").");
            }
            catch (Exception ex)
            {
                string message = "Failed to perform Update. Exception: " + ex.Message;
                _logger.Debug(message + Environment.NewLine + ex.StackTrace);
                // The wrapped exception is caught and logged by the DoWork handler, so it never
                // reaches the caller of SendReceive.
                throw new Exception(message, ex);
            }
        }
    }
}
