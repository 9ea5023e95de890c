/*
 * Asks the Melvora GoSign handler to verify a list of signatures in one document and turns the
 * reply into SignatureVerifyInfo objects. SendReceive validates its inputs, then runs
 * MelvoraVerifySignatures on a BackgroundWorker or inline, and the completion handler always
 * invokes the inherited _sendReceiveFinished callback. MelvoraVerifySignatures builds a "verify"
 * request that asks for SignatureVerifyInfo items and posts it with the session cookie as
 * multipart HTTP. It then logs request and response XML to files and sets the result flags. Only
 * on major success does it hand the response to parseVerifyResponse, which fills
 * SigVerifyInfoList.
 */
using System;
using System.Collections.Generic;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;
using System.Xml;
using System.ComponentModel;
using System.IO;
using NLog;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    class VerifySignaturesTransaction:MelvoraTransaction
    {
        string _docId;
        string _workflowId;
        List<Signature> _signatures;
        string _sessionCookie;
        /// <summary>
        /// Null until a response with major success has been parsed; each parse replaces it with a
        /// new list.
        /// </summary>
        List<SignatureVerifyInfo> _sigVerifyInfoList;     
       
        public string SessionCookie
        {
            get { return _sessionCookie; }
            set { _sessionCookie = value; }
        }
        public List<SignatureVerifyInfo> SigVerifyInfoList
        {
            get { return _sigVerifyInfoList; }
        }
        /// <summary>
        /// Read from the current response on every call, so it is empty before any response arrives
        /// and gives the server's result message afterwards, even after a success.
        /// </summary>
        public string ErrorDescription
        {
            get 
            {
                if (_response != null)
                {
                    return _response.GetResultMessage();
                }

                return string.Empty;                
            }
        }

        public VerifySignaturesTransaction(Logger logger, string docId, List<Signature> signatures, string workflowId)
            : base(logger)
        {
            _docId = docId;
            _signatures = signatures;
            _workflowId = workflowId;
        }

        public override void SendReceive(bool execAsync)
        {
            this._executeAsynchronously = execAsync;

            // Validation runs before the worker starts, so invalid arguments throw to the caller
            // and the callback is never raised.
            if (string.IsNullOrEmpty(_docId) || _signatures == null || _signatures.Count <= 0 || string.IsNullOrEmpty(_workflowId))
            {
                throw new ArgumentException("Invalid arguments to signature verification transaction.");
            }

            if (_executeAsynchronously)
            {
                ManageSignaturesVerificationAsync();
            }
            else
            {
                // In sync mode the handlers are called directly with null args, so DoWork cannot
                // record a result and a failure shows only in the success flag.
                signaturesVerificationManager_Dowork(null, null);
                signaturesVerificationManager_RunWorkerCompleted(null, null);
            }
        }
        private void ManageSignaturesVerificationAsync()
        {
            BackgroundWorker signaturesVerificationManager = new BackgroundWorker();
            signaturesVerificationManager.WorkerSupportsCancellation = true;
            signaturesVerificationManager.DoWork += new DoWorkEventHandler(signaturesVerificationManager_Dowork);
            signaturesVerificationManager.RunWorkerCompleted += new RunWorkerCompletedEventHandler(signaturesVerificationManager_RunWorkerCompleted);
            // RunWorkerCompleted fires after DoWork returns, on the calling thread's
            // synchronization context when it has one.
            signaturesVerificationManager.RunWorkerAsync();
        }
        private void signaturesVerificationManager_Dowork(object sender, DoWorkEventArgs e)
        {
            try
            {
                MelvoraVerifySignatures();
            }
            catch (Exception)
            {
                // Any exception, including the rethrows from MelvoraVerifySignatures and
                // parseVerifyResponse, clears the success flag. The early returns for a missing
                // cookie or a send failure never reach this and leave the flags unchanged.
                this._resultMajor = false;
                if (e != null)
                {
                    // e is null on the synchronous path, so this marker is stored only for the
                    // worker; the completion handler does not read it.
                    e.Result = "failed";
                }
            }
        }
        private void signaturesVerificationManager_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_sendReceiveFinished != null)
            {
                // Invoked whether verification succeeded, failed or returned early, so receivers
                // must check the flags and SigVerifyInfoList themselves.
                _sendReceiveFinished(this);
            }
        }

        private void MelvoraVerifySignatures()
        {
            _logger.Debug("perform Signature Verification");

            _requestId = DateTime.Now.ToFileTime().ToString();
            _request = new GoSignRequest("verify", _workflowId);
            _request.SetRequestId(_requestId);
            _request.AddDocumentInfo(_docId, "PDF");
            // Asking for SignatureVerifyInfo is what makes the server include the elements that
            // parseVerifyResponse reads.
            _request.AddResponseItem("SignatureVerifyInfo");

            foreach (Signature signature in _signatures)
            {
                _request.AddSignature(signature);
            }

            XmlDocument requestXml = _request.ToXML();
            byte[] requestData = Util.XmlElementToByte(requestXml.DocumentElement);
            string reqLogFilename = _createLogFileName(_docId, "Verify", "Request");
            // Logged before the cookie check, so a request file appears even if nothing is sent.
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + reqLogFilename, _request.ToXML().OuterXml);

            HttpConnection connection = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            if (string.IsNullOrEmpty(_sessionCookie))
            {
                _logger.Debug("Failed to perform Signature verification. Reason: Session cookie was either not present or marked http-only.");
                // Returns without touching _resultMajor, _resultMinor or _response, so
                // ErrorDescription stays empty and the callback still fires.
                return;
            }

            ((HttpWebConnection)connection).SessionCookie = _sessionCookie;

            HttpMultipartComposer multipartComposer;
            try
            {
                /**********************************************
                 * Compose Multipart Http Request
                 *********************************************/ 
                multipartComposer = new HttpMultipartComposer(connection);
                multipartComposer.SetParameter("GoSignRequest", "gosign_request.xml", requestData);
                if (_request.GetDocument() != null)
                {
                    multipartComposer.SetParameter("Document", "Document", _request.GetDocument());
                }

                multipartComposer.Send();
            }
            catch (Exception ex)
            {
                _logger.Debug("Failed to perform Signature verification. Exception: " + ex.Message);
                // Send errors are logged and swallowed here; the flags keep their earlier values.
                return;
            }

            HttpMultipartParser multipartParser;
            try
            {
                multipartParser = new HttpMultipartParser(connection);

                _response = new GoSignResponse("FAILED");
                _response.Parse(multipartParser.GetData("GoSignResponse"));

                /**********************************************
                 * Output Response XML
                 *********************************************/
                string responseLogFilename = _createLogFileName(_docId, "Verify", "Response");
                // The response is logged before its result is checked, so failed verifications
                // reach the disk too.
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + responseLogFilename, _response.ToXML().OuterXml);

                string major = _response.GetResultMajor();
                // This nullable operator is to avoid .equals in the conditional statement. The reason 
                // for this is possiblity that the following statement evaluates to "null"
                major = (major == null ? "" : major);
                this._resultMajor = major.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase);

                string minor = _response.GetResultMinor();
                minor = (minor == null ? "" : minor);
                this._resultMinor = minor.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase);

                // Only a SUCCESS major result, matched ignoring case, is parsed; on failure
                // SigVerifyInfoList keeps its earlier value, null for a new transaction.
                if (_resultMajor)
                {
                    // The parsed response is written back out as XML text, then loaded again as an
                    // XmlDocument for the element walk.
                    parseVerifyResponse(_response.ToXML().OuterXml);
                }
                else
                {                 
                    _logger.Debug(_response.GetResultMessage());
                }

                _logger.Debug("parsed Signature Verification result (" + reqLogFilename + "/" + responseLogFilename + ").");
            }
            catch (Exception ex)
            {
                _logger.Debug("Failed to perform Signature verification. Exception" + ex.Message + Environment.NewLine + ex.StackTrace);
                throw new Exception("Failed to perform Signature verification. Exception: " + ex.Message, ex);
            }
        }
        private void parseVerifyResponse(string responseXml)
        {
            if(string.IsNullOrEmpty(responseXml))
            {
                throw new Exception("Invalid Response xml in verify melvora signatures.");
            }

            try
            {
                XmlDocument responseDoc = new XmlDocument();
                responseDoc.LoadXml(responseXml);

                XmlNodeList verificationInfoNodes = null;
                // GetElementsByTagName matches elements of that name at any depth and returns an
                // empty list rather than null when none exist, so the Count test catches that
                // case.
                verificationInfoNodes = responseDoc.GetElementsByTagName("SignatureVerifyInfo");
                if (verificationInfoNodes == null || verificationInfoNodes.Count <= 0)
                {
                    // Caught below, logged and rethrown; in the end DoWork clears the success
                    // flag.
                    throw new Exception("No requestId in signatures verification response xml.");
                }

                _sigVerifyInfoList = new List<SignatureVerifyInfo>();

                foreach (XmlNode verificationInfoNode in verificationInfoNodes)
                {
                    // An element without an id attribute gives a null idAttr and a
                    // NullReferenceException here, which fails the whole parse through the catch
                    // below.
                    XmlAttribute idAttr = verificationInfoNode.Attributes["id"];
                    SignatureVerifyInfo signatureVerifyInfo = new SignatureVerifyInfo(idAttr.Value);

                    foreach (XmlNode piece in verificationInfoNode.ChildNodes)
                    {
                        // Child names are compared exactly, case and any prefix included, and
                        // other children are skipped; each setter receives the raw inner text.
                        switch (piece.Name)
                        {
                            case "AssertionStatus":
                                signatureVerifyInfo.SetAssertionStatus(piece.InnerText);
                                break;
                            case "KeyUsage":
                                signatureVerifyInfo.SetKeyUsages(piece.InnerText);
                                break;
                            case "ValidFrom":
                                signatureVerifyInfo.SetValidFrom(piece.InnerText);
                                break;
                            case "ValidTo":
                                signatureVerifyInfo.SetValidTo(piece.InnerText);
                                break;
                            case "IssuerName":
                                signatureVerifyInfo.SetIssuerName(piece.InnerText);
                                break;
                        }
                    }

                    // Entries keep document order: two SignatureVerifyInfo elements give a
                    // two-item list in the order they appear.
                    _sigVerifyInfoList.Add(signatureVerifyInfo);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(LogLevel.Error, "parseVerifyResponse() - error in parsing.", ex);
                // Logged at Error with the full exception; the new exception carries only the
                // message text.
                throw new Exception("Error occurred while parsing signatures verification response. " + ex.Message);
            }
        }
    }
}
