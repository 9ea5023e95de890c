// Stand-in for the GoSign namespace of the maker's GoSign client SDK (Com.Dallanix.ADSS.Client.API,
// not in the repo), written from its callers in 005's MelvoraIntegration: the request and response
// messages of the GoSign handler (BaseUrl + /gosign.aspx). The XML travels as the multipart part
// "GoSignRequest"/"GoSignResponse"; the document travels beside it as the part "Document", never
// inside the XML. The schema is this stand-in's own (the callers fix only the response's
// ResultMajor/ResultMinor/ResultMessage and SignatureVerifyInfo):
//   <GoSignRequest Type=".." WorkflowId=".." RequestId="..">          (Parse reads it back: the server's side)
//     <DocumentInfo Id=".." Type="PDF"/>*  <ResponseItem>..</ResponseItem>*  <SigningParameters/>?
//     <BlankField ../>*  <Signature/>*
//   </GoSignRequest>
//   <GoSignResponse RequestId="..">
//     <ResultMajor>SUCCESS</ResultMajor> <ResultMinor>TRUE</ResultMinor> <ResultMessage>..</ResultMessage>
//     <SignatureVerifyInfo id="..">..</SignatureVerifyInfo>*
//   </GoSignResponse>
// No namespace, no XML declaration; an attribute or element whose value is null is left out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using U = Com.Dallanix.ADSS.Client.API.Util.Util;

namespace Com.Dallanix.ADSS.Client.API.GoSign
{
    /// <summary>A GoSign message: its XML and the document that travels beside it.</summary>
    public abstract class GoSignMessage
    {
        private byte[] _document;

        public abstract XmlDocument ToXML();
        public abstract void Parse(byte[] xml);

        public void SetDocument(byte[] document) { _document = document; }
        /// <summary>Null when the message carries no document.</summary>
        public byte[] GetDocument() { return _document; }
    }

    public class GoSignRequest : GoSignMessage
    {
        private string _type;
        private string _workflowId;
        private string _requestId;
        private readonly List<string[]> _documentInfos = new List<string[]>();
        private readonly List<string> _responseItems = new List<string>();
        private SigningParameters _signingParameters;
        private readonly List<BlankField> _blankFields = new List<BlankField>();
        private readonly List<Signature> _signatures = new List<Signature>();

        /// <param name="requestType">"signing", "modify", "upload", "update" or "verify".</param>
        public GoSignRequest(string requestType, string workflowId)
        {
            _type = requestType;
            _workflowId = workflowId;
        }

        public void SetRequestId(string requestId) { _requestId = requestId; }
        public void AddDocumentInfo(string documentId, string documentType) { _documentInfos.Add(new string[] { documentId, documentType }); }
        /// <summary>What the reply is to carry: "Document" or "SignatureVerifyInfo".</summary>
        public void AddResponseItem(string responseItem) { _responseItems.Add(responseItem); }
        public void SetSigningParameters(SigningParameters signingParameters) { _signingParameters = signingParameters; }
        public void AddBlankField(BlankField blankField) { _blankFields.Add(blankField); }
        public void AddSignature(Signature signature) { _signatures.Add(signature); }

        public override XmlDocument ToXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = U.AddElement(doc, "GoSignRequest");
            U.SetAttribute(root, "Type", _type);
            U.SetAttribute(root, "WorkflowId", _workflowId);
            U.SetAttribute(root, "RequestId", _requestId);
            foreach (string[] info in _documentInfos)
            {
                XmlElement e = U.AddElement(root, "DocumentInfo");
                U.SetAttribute(e, "Id", info[0]);
                U.SetAttribute(e, "Type", info[1]);
            }
            foreach (string item in _responseItems)
                U.AddText(root, "ResponseItem", item);
            if (_signingParameters != null)
                _signingParameters.WriteTo(root);
            foreach (BlankField blankField in _blankFields)
                if (blankField != null)
                    blankField.WriteTo(root);
            foreach (Signature signature in _signatures)
                if (signature != null)
                    signature.WriteTo(root);
            return doc;
        }

        /// <summary>
        /// Reads a GoSignRequest document (the request's "GoSignRequest" part) back into this
        /// request, as the handler receives it: everything ToXML writes.
        /// </summary>
        public override void Parse(byte[] xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml", "The request has no GoSignRequest part.");
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(xml));
            XmlElement root = doc.DocumentElement;
            if (root.Name != "GoSignRequest")
                throw new XmlException("Not a GoSignRequest: " + root.Name);
            _type = root.HasAttribute("Type") ? root.GetAttribute("Type") : null;
            _workflowId = root.HasAttribute("WorkflowId") ? root.GetAttribute("WorkflowId") : null;
            _requestId = root.HasAttribute("RequestId") ? root.GetAttribute("RequestId") : null;
            foreach (XmlNode child in root.ChildNodes)
            {
                XmlElement e = child as XmlElement;
                if (e == null)
                    continue;
                switch (e.Name)
                {
                    case "DocumentInfo": _documentInfos.Add(new string[] { e.GetAttribute("Id"), e.GetAttribute("Type") }); break;
                    case "ResponseItem": _responseItems.Add(e.InnerText); break;
                    case "SigningParameters": _signingParameters = new SigningParameters(); break;
                    case "BlankField": _blankFields.Add(BlankField.ReadFrom(e)); break;
                    case "Signature": _signatures.Add(new Signature()); break;
                }
            }
        }

        // Read by the handler after Parse.
        public string GetRequestType() { return _type; }
        public string GetWorkflowId() { return _workflowId; }
        public string GetRequestId() { return _requestId; }
        /// <summary>The ids of the DocumentInfo elements, in order.</summary>
        public List<string> GetDocumentIds() { return _documentInfos.ConvertAll(i => i[0]); }
        public List<string> GetResponseItems() { return _responseItems; }
        public List<BlankField> GetBlankFields() { return _blankFields; }
    }

    public class GoSignResponse : GoSignMessage
    {
        private string _requestId;
        private string _resultMajor;
        private string _resultMinor;
        private string _resultMessage;
        private readonly List<SignatureVerifyInfo> _signatureVerifyInfos = new List<SignatureVerifyInfo>();

        /// <param name="initialResultMajor">What GetResultMajor gives until Parse reads a ResultMajor.</param>
        public GoSignResponse(string initialResultMajor)
        {
            _resultMajor = initialResultMajor;
        }

        /// <summary>May be null.</summary>
        public string GetResultMajor() { return _resultMajor; }
        /// <summary>May be null.</summary>
        public string GetResultMinor() { return _resultMinor; }
        /// <summary>May be null.</summary>
        public string GetResultMessage() { return _resultMessage; }

        /// <summary>
        /// Reads a GoSignResponse document (the reply's "GoSignResponse" part): the root's
        /// RequestId and its child elements ResultMajor, ResultMinor, ResultMessage and
        /// SignatureVerifyInfo; a result element that is absent leaves its value as it was.
        /// </summary>
        public override void Parse(byte[] xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml", "The reply has no GoSignResponse part.");
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(xml));
            XmlElement root = doc.DocumentElement;
            if (root.Name != "GoSignResponse")
                throw new XmlException("Not a GoSignResponse: " + root.Name);
            if (root.HasAttribute("RequestId"))
                _requestId = root.GetAttribute("RequestId");
            _signatureVerifyInfos.Clear();
            foreach (XmlNode child in root.ChildNodes)
            {
                switch (child.Name)
                {
                    case "ResultMajor": _resultMajor = child.InnerText; break;
                    case "ResultMinor": _resultMinor = child.InnerText; break;
                    case "ResultMessage": _resultMessage = child.InnerText; break;
                    case "SignatureVerifyInfo": _signatureVerifyInfos.Add(SignatureVerifyInfo.ReadFrom((XmlElement)child)); break;
                }
            }
        }

        public override XmlDocument ToXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = U.AddElement(doc, "GoSignResponse");
            U.SetAttribute(root, "RequestId", _requestId);
            U.AddText(root, "ResultMajor", _resultMajor);
            U.AddText(root, "ResultMinor", _resultMinor);
            U.AddText(root, "ResultMessage", _resultMessage);
            foreach (SignatureVerifyInfo info in _signatureVerifyInfos)
                info.WriteTo(root);
            return doc;
        }
    }
}
