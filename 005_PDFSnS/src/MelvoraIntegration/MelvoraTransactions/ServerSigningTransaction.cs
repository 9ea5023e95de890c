/*
 * Signs one PDF document on the signing server by sending a multipart GoSign request over an HTTP
 * connection and then parsing the multipart response for the result flags and the signed document
 * bytes. SendReceive checks the document id, signing parameters and workflow id, then runs the
 * work either on a BackgroundWorker or directly on the calling thread. In both modes the
 * SendReceiveFinished callback from the base class is invoked once the work ends. The session
 * cookie has to be set before SendReceive is called. Callers should read SignedPdfBytes,
 * ResultMajor and ResultMinor only after the callback fires or the synchronous call returns.
 */
using System;
using System.ComponentModel;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using System.IO;
using System.Xml;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;
using System.Diagnostics;
using NLog;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// This class implements the logic to handle server signing workflow
    /// </summary>
    class ServerSigningTransaction : MelvoraTransaction
    {
        #region Public
        /// <summary>
        /// Stores the three inputs only; they are checked when SendReceive runs, so a null or empty
        /// value here fails there with an ArgumentException instead.
        /// </summary>
        public ServerSigningTransaction(NLog.Logger logger, string docId, SigningParameters signingParams, string workflowId)
            : 
            base(logger)
        {
            _docId = docId;
            _signingParams = signingParams;
            _workflowId = workflowId;
        }

        public SigningParameters SigningParams
        {
            get
            {
                return _signingParams;
            }
            set
            {
                _signingParams = value;
            }
        }


        /// <summary>
        /// Write-only; ServerSign returns without sending anything when this is null or empty, so
        /// it must be assigned before SendReceive.
        /// </summary>
        public string SessionCookie
        {
            set
            {
                _sessionCookie = value;
            }
        }

        /// <summary>
        /// Null until a response carrying a Document part is parsed, and set to null again when
        /// sending fails.
        /// </summary>
        public byte[] SignedPdfBytes { get { return _signedPdfBytes; } }

        /// <summary>
        /// Unlike the base ResultMessage, this gives null rather than an empty string when no
        /// response exists yet.
        /// </summary>
        public string ResponseErrorMessage
        {
            get
            {
                if (_response != null)
                    return _response.GetResultMessage();

                return null;
            }
        } 

        #endregion

        #region Public Methods
        /// <summary>
        /// This method is used to sign a document on MELVORA Server.
        /// </summary>
        /// <param name="execAsync">Whether the signing should be executed asynchronously.</param>
        public override void SendReceive(bool execAsync)
        {
            _executeAsynchronously = execAsync;
            if (string.IsNullOrEmpty(_docId) || _signingParams == null || string.IsNullOrEmpty(_workflowId))
            {
                throw new ArgumentException("Invalid arguments to server signing transaction.");
            }

            // In asynchronous mode SendReceive returns at once, and the results are ready only
            // when SendReceiveFinished fires.
            if (_executeAsynchronously)
            {
                ManageServerSigningAsync();
            }
            else
            {
                // Calling the two handlers in order with null arguments repeats the worker
                // sequence on the current thread, so the callback fires before SendReceive
                // returns.
                this.serverSigningManager_Dowork(null, null);
                this.serverSigningManager_RunWorkerCompleted(null, null);
            }
        }
        #endregion

        #region Private Methods
        private void ManageServerSigningAsync()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(serverSigningManager_Dowork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(serverSigningManager_RunWorkerCompleted);

            // BackgroundWorker raises RunWorkerCompleted on the synchronization context of the
            // thread that called RunWorkerAsync when one exists, so a UI caller gets the callback
            // on its own thread.
            bw.RunWorkerAsync();
        }

        private void serverSigningManager_Dowork(object sender, DoWorkEventArgs e)
        {
            // Exceptions from ServerSign, including the rethrown parse failure, end here and are
            // only logged, so callers learn of a failure from the result flags and SignedPdfBytes
            // rather than from an exception.
            try
            {
                ServerSign();
            }
            catch(Exception x)
            {
                _logger.DebugException(x.Message + Environment.NewLine + x.StackTrace, x);
            }
        }

        private void serverSigningManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Skipped when nothing is subscribed, in which case completion is not reported in any
            // other way.
            if (_sendReceiveFinished != null)
            {
                _sendReceiveFinished(this);
            }
        }


        private void ServerSign()
        {
            _logger.Debug("perform Sign request");
            // The request id is the current local time as a Windows file time (100-nanosecond
            // ticks), written as a decimal string.
            _requestId = DateTime.Now.ToFileTime().ToString();
            _request = new GoSignRequest("signing", _workflowId);
            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            _request.AddResponseItem("Document");
            _request.SetSigningParameters(_signingParams);
            XmlDocument signXml = _request.ToXML();
            byte[] signInputBytes = Util.XmlElementToByte(signXml.DocumentElement);

            string requestFileName = _createLogFileName(_docId, "Sign", "Request");
            // The request XML is written to the log directory before the cookie check, so a
            // request file exists even when nothing is sent.
            System.IO.File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + requestFileName, _request.ToXML().OuterXml);

            HttpWebConnection httpWebCon = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            // This early return leaves _response, _signedPdfBytes and both result flags as they
            // were, and the finished callback still fires afterwards.
            if(string.IsNullOrEmpty(_sessionCookie))
            {
                _logger.Debug("Failed to perform Sign. Reason: Session cookie was either not present or marked http-only.");
                return;
            }
            httpWebCon.SessionCookie = _sessionCookie;


            HttpMultipartComposer signComposer = null;
            try
            {
                signComposer = new HttpMultipartComposer(httpWebCon);
                signComposer.SetParameter("GoSignRequest", "gosign_request.xml", signInputBytes);
                // The Document part is added only when the request object holds document content.
                if (_request.GetDocument() != null)
                {
                    signComposer.SetParameter("Document", "Document", _request.GetDocument());
                }
                signComposer.Send();
            }
            catch (Exception x)
            {
                // A send failure is logged and clears the result flags, signed bytes and response
                // from any earlier run.
                _logger.DebugException("Failed to send Sign request. Exception: " + x.Message, x);
                _response = null;
                _signedPdfBytes = null;
                _resultMajor = false;
                _resultMinor = false;
                return;
            }

            HttpMultipartParser signParser = null;
            string resultMajor, resultMinor;
            string responseFileName;
            try
            {
                signParser = new HttpMultipartParser(httpWebCon);
                _response = new GoSignResponse("FAILED");
                _response.Parse(signParser.GetData("GoSignResponse"));
                // A response without a Document part leaves _signedPdfBytes unchanged.
                if(signParser.GetData("Document") != null)
                {
                    _response.SetDocument(signParser.GetData("Document"));
                    _signedPdfBytes = _response.GetDocument();
                }

                // Result-Major becomes true only for SUCCESS in any letter case and false for any
                // other text; a null value leaves the flag as it was. Result-Minor below follows
                // the same rule with TRUE.
                resultMajor = _response.GetResultMajor();
                if (resultMajor != null)
                {
                    _resultMajor = (resultMajor.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase)) ? true : false;
                }

                resultMinor = _response.GetResultMinor();
                if (resultMinor != null)
                {
                    _resultMinor = (resultMinor.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase)) ? true : false;
                }

                responseFileName = _createLogFileName(_docId, "Sign", "Response");
                System.IO.File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + responseFileName, _response.ToXML().OuterXml);
                _logger.Debug("Successfully performed Sign (" + requestFileName + "/" + responseFileName + ").");

            }
            catch (Exception e) 
            {
                string errorMessage = "Failed to perform Sign. Exception: " + e.Message + Environment.NewLine + e.StackTrace;
                _logger.Debug(errorMessage);
                // The rethrown exception is caught in serverSigningManager_Dowork, so it is logged
                // a second time there and does not reach the caller.
                throw new Exception(errorMessage, e);
            }
        }
        #endregion

        #region Data Members
        private string _docId;
        private string _workflowId;
        private SigningParameters _signingParams;
        private string _sessionCookie;
        private byte[] _signedPdfBytes;

        #endregion
        
    }
}
