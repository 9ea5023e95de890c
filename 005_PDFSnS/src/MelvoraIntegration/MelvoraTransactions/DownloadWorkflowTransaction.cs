using System;
using System.IO;
using System.Xml;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// Fetches the user's workflows from the collaboration server (a GoSign "workflow" request; the
    /// reply's Document part is the workflow file, &lt;Workflows&gt;&lt;Workflow Id Name/&gt;...) and
    /// keeps it as MelvoraWorkflows.xml in the Melvora log folder. Its first workflow's id is the
    /// one that the document transactions name.
    /// </summary>
    public class DownloadWorkflowTransaction : MelvoraTransaction
    {
        public DownloadWorkflowTransaction(NLog.Logger logger)
            : base(logger)
        {
        }

        public string SessionCookie { get; set; }

        /// <summary>Where the downloaded workflow file is kept.</summary>
        public static string WorkflowFilePath
        {
            get { return PDFSnSUtils.MelvoraLogDirectoryPath() + "MelvoraWorkflows.xml"; }
        }

        /// <summary>The id of the first workflow in the downloaded file; null without one.</summary>
        public static string WorkflowId
        {
            get
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(WorkflowFilePath);
                    XmlElement workflow = doc.SelectSingleNode("/Workflows/Workflow") as XmlElement;
                    return workflow == null ? null : workflow.GetAttribute("Id");
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>Runs on the caller's thread either way: the login waits for the workflow file.</summary>
        public override void SendReceive(bool bExecuteAsynchronously)
        {
            _executeAsynchronously = bExecuteAsynchronously;
            _logger.Debug("perform Workflow request");
            _requestId = DateTime.Now.ToFileTime().ToString();
            _request = new GoSignRequest("workflow", null);
            _request.SetRequestId(_requestId);
            _request.AddResponseItem("Document");
            File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + _createLogFileName(null, "Workflow", "Request"), _request.ToXML().OuterXml);

            if (string.IsNullOrEmpty(SessionCookie))
            {
                _logger.Debug("Failed to perform Workflow. Reason: Session cookie was either not present or marked http-only.");
                return;
            }
            HttpWebConnection connection = new HttpWebConnection(MelvoraURLManager.GosignHandlerURLAbsolute);
            connection.SessionCookie = SessionCookie;
            try
            {
                HttpMultipartComposer composer = new HttpMultipartComposer(connection);
                composer.SetParameter("GoSignRequest", "gosign_request.xml", Util.XmlElementToByte(_request.ToXML().DocumentElement));
                composer.Send();

                HttpMultipartParser parser = new HttpMultipartParser(connection);
                _response = new GoSignResponse("FAILED");
                _response.Parse(parser.GetData("GoSignResponse"));
                string resultMajor = _response.GetResultMajor();
                _resultMajor = (resultMajor != null && resultMajor.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase));
                if (_resultMajor && parser.GetData("Document") != null)
                    File.WriteAllBytes(WorkflowFilePath, parser.GetData("Document"));
                File.WriteAllText(PDFSnSUtils.MelvoraLogDirectoryPath() + _createLogFileName(null, "Workflow", "Response"), _response.ToXML().OuterXml);
            }
            catch (Exception ex)
            {
                _errorMessage = ex.Message;
                _logger.Debug("Failed to perform Workflow. Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            if (_sendReceiveFinished != null)
                _sendReceiveFinished(this);
        }
    }
}
