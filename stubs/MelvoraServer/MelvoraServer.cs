// Stands in for the collaboration ("MelvoRa") web server that 005's MelvoraIntegration talks to.
// It listens on 127.0.0.1 only (HttpListener) and answers from the request:
//   GET  /WebPages/Login.aspx            a login form (UserName, Password)
//   POST /WebPages/Login.aspx            a known user: the cookie ASP.NET_SessionId (not HttpOnly) and a
//                                        redirect to the inbox; else the form again
//   GET  /WebPages/Inbox.aspx            the user's documents, one row each: "NAME (Id:ID)" and a
//                                        __doPostBack('gridInbox$ctl00...') link, as the browser form reads them
//   GET  /WebPages/ShareDocument.aspx    the document's signers;  GET /WebPages/Logout.aspx ends the session
//   POST /ValidAgents/Verifydocument.aspx  the notary service, no session needed: the posted PDF (the first
//                                        multipart part) verified with PDFSnSLib, as a page: its size and each
//                                        signature's name, signer and status
//   POST /gosign.aspx                    a multipart GoSign request (parts GoSignRequest and Document), answered
//                                        with a multipart reply (GoSignResponse, and Document or DocumentInfo):
//     workflow  the workflow file (Document part: <Workflows><Workflow Id Name/></Workflows>)
//     download  the document and its DocumentInfo part (<DocumentInfo Id Name Status UserEmail><ContactInfo>
//               base64 of the Contacts XML that MelvoraCollaborationInfoManager reads</ContactInfo></DocumentInfo>)
//     upload    keeps the Document part under the request's document id; ResultMinor TRUE when it holds
//               signatures and all verify
//     modify    keeps the Document part as the document's new version
//     update    keeps the blank fields and their signers (contacts or groups); new contacts join the address book
//     signing   signs the document with PDFSnSLib and the server's signer (a certificate in the Mono store)
//     verify    verifies the document's signatures with PDFSnSLib: one SignatureVerifyInfo each
//   Every GoSign request needs a live session; a failure answers ResultMajor FAILED with its reason.
// Users (e-mail / password): alice@example.test / alice, bob@example.test / bob.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using PDFSnSLib;
using Group = Com.Dallanix.ADSS.Client.API.GoSign.Protocol.Group;

namespace MelvoraServer
{
    public sealed class MelvoraServer : IDisposable
    {
        /// <summary>A shared document as the server keeps it.</summary>
        public sealed class Document
        {
            public string Id, Name, Owner, Status = "Draft";
            public byte[] Bytes;
            public List<BlankField> Fields = new List<BlankField>();
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _signer;
        private readonly Dictionary<string, string> _users = new Dictionary<string, string> { { "alice@example.test", "alice" }, { "bob@example.test", "bob" } };
        private readonly Dictionary<string, string> _contacts = new Dictionary<string, string> { { "alice@example.test", "Alice" }, { "bob@example.test", "Bob" }, { "carol@example.test", "Carol Ødegård" } };
        private readonly Dictionary<string, string[]> _groups = new Dictionary<string, string[]> { { "Approvers", new[] { "bob@example.test", "carol@example.test" } } };
        private readonly ConcurrentDictionary<string, string> _sessions = new ConcurrentDictionary<string, string>();
        public readonly ConcurrentDictionary<string, Document> Documents = new ConcurrentDictionary<string, Document>();

        /// <param name="signer">Subject of the certificate (with its key, in CurrentUser\My) that server signing uses.</param>
        public MelvoraServer(string signer, int port = 0)
        {
            _signer = signer;
            port = StandIns.LoopbackHttp.Port(port);
            Url = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Url + "/");
        }

        /// <summary>The base URL, without a trailing slash (the preferences' BaseUrl).</summary>
        public string Url { get; private set; }

        public MelvoraServer Start()
        {
            StandIns.LoopbackHttp.Serve(_listener, Serve);
            return this;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>Puts a document into alice's inbox.</summary>
        public Document AddDocument(string id, string name, byte[] bytes)
        {
            Document doc = new Document { Id = id, Name = name, Owner = "alice@example.test", Bytes = bytes };
            Documents[id] = doc;
            return doc;
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                string path = request.Url.AbsolutePath.ToLowerInvariant();
                Cookie cookie = request.Cookies["ASP.NET_SessionId"];
                string user;
                if (cookie == null || !_sessions.TryGetValue(cookie.Value, out user))
                    user = null;
                byte[] body;
                using (MemoryStream buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                if (path == "/gosign.aspx" && request.HttpMethod == "POST")
                    GoSign(user, request.ContentType, body, response);
                else if (path == "/webpages/login.aspx" && request.HttpMethod == "POST")
                    Login(Encoding.UTF8.GetString(body), response);
                else if (path == "/webpages/login.aspx")
                    Html(response, LoginPage(null));
                else if (path == "/validagents/verifydocument.aspx" && request.HttpMethod == "POST")
                    Html(response, VerificationReport(ReadParts(request.ContentType, body).Values.FirstOrDefault()));
                else if (user == null || path == "/webpages/logout.aspx")
                {
                    if (user != null)
                        _sessions.TryRemove(cookie.Value, out user);
                    response.Redirect(Url + "/WebPages/Login.aspx");
                }
                else if (path == "/webpages/inbox.aspx")
                    Html(response, Inbox(user));
                else if (path == "/webpages/sharedocument.aspx")
                    Html(response, Share(request.QueryString["DocId"]));
                else
                    response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                Console.Error.WriteLine(ex);
            }
            response.Close();
        }

        private static void Html(HttpListenerResponse response, string html)
        {
            byte[] bytes = Encoding.UTF8.GetBytes("<html><body>" + html + "</body></html>");
            response.ContentType = "text/html; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static string LoginPage(string error)
        {
            return (error == null ? "" : "<p>" + error + "</p>") +
                "<form method=\"post\" action=\"/WebPages/Login.aspx?UserAgent=PSS-Agent\">E-mail <input name=\"UserName\"/> " +
                "Password <input name=\"Password\" type=\"password\"/> <input type=\"submit\" value=\"Log in\"/></form>";
        }

        private void Login(string form, HttpListenerResponse response)
        {
            Dictionary<string, string> fields = form.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string user, password;
            if (!fields.TryGetValue("UserName", out user) || !_users.TryGetValue(user, out password) || fields["Password"] != password)
            {
                Html(response, LoginPage("Unknown e-mail address or wrong password."));
                return;
            }
            string session = Guid.NewGuid().ToString("N");
            _sessions[session] = user;
            response.AppendHeader("Set-Cookie", "ASP.NET_SessionId=" + session + "; path=/");
            response.Redirect(Url + "/WebPages/Inbox.aspx");
        }

        private string Inbox(string user)
        {
            StringBuilder html = new StringBuilder("<p>Inbox of " + SecurityElement.Escape(user) + " <a href=\"/WebPages/Logout.aspx\">Log out</a></p><table>");
            int row = 4;
            foreach (Document doc in Documents.Values.Where(d => Visible(d, user)).OrderBy(d => d.Id))
                html.Append("<tr><td>" + SecurityElement.Escape(doc.Name) + " (Id:" + doc.Id + ")</td><td><a href=\"javascript:__doPostBack('gridInbox$ctl00$ctl" +
                    (row++).ToString("00") + "$lnkOpen','')\">Open</a></td></tr>");
            return html.Append("</table>").ToString();
        }

        private string Share(string docId)
        {
            Document doc;
            if (docId == null || !Documents.TryGetValue(docId, out doc))
                return "<p>Unknown document.</p>";
            return "<p>" + SecurityElement.Escape(doc.Name) + ": " + string.Join(", ", doc.Fields.Select(f => SecurityElement.Escape(f.GetName()))) +
                "</p><a href=\"/WebPages/OpenDocument.aspx?DocId=" + doc.Id + "\">Back to the document</a>";
        }

        // The notary service: the posted document's signatures, verified with PDFSnSLib.
        private string VerificationReport(byte[] pdf)
        {
            try
            {
                List<SignatureFieldProperties> found = Verify(pdf);
                return "<p>Document of " + pdf.Length + " bytes: " + found.Count + " signatures.</p><table>" + string.Concat(found.Select(s => "<tr><td>" +
                    SecurityElement.Escape(s.Name) + "</td><td>" + SecurityElement.Escape(s.Signer == null ? "" : s.Signer.Name) + "</td><td>" + s.Status + "</td></tr>")) + "</table>";
            }
            catch (Exception ex)
            {
                return "<p>The document could not be verified: " + SecurityElement.Escape(ex.Message) + "</p>";
            }
        }

        // The owner and every signer named on one of its fields see a document.
        private bool Visible(Document doc, string user)
        {
            return doc.Owner == user || doc.Fields.Any(f => Signers(f).Contains(user));
        }

        private IEnumerable<string> Signers(BlankField field)
        {
            foreach (object signer in field.GetSignedBy() ?? new System.Collections.ArrayList())
            {
                if (signer is Contact)
                    yield return ((Contact)signer).GetEmailAddress();
                else if (signer is Group && _groups.ContainsKey(((Group)signer).GetName()))
                    foreach (string email in _groups[((Group)signer).GetName()])
                        yield return email;
            }
        }

        private void GoSign(string user, string contentType, byte[] body, HttpListenerResponse response)
        {
            Dictionary<string, byte[]> parts = ReadParts(contentType, body);
            GoSignRequest request = new GoSignRequest(null, null);
            List<KeyValuePair<string, byte[]>> reply = new List<KeyValuePair<string, byte[]>>();
            XmlDocument answer = new XmlDocument();
            XmlElement root = (XmlElement)answer.AppendChild(answer.CreateElement("GoSignResponse"));
            string major = "SUCCESS", minor = "TRUE", message;
            try
            {
                byte[] xml;
                request.Parse(parts.TryGetValue("GoSignRequest", out xml) ? xml : null);
                root.SetAttribute("RequestId", request.GetRequestId() ?? "");
                if (user == null)
                    throw new InvalidOperationException("Not logged in: the session is unknown or has ended.");
                string type = request.GetRequestType();
                Document doc = null;
                if (type != "workflow")
                {
                    string id = request.GetDocumentIds().FirstOrDefault();
                    if (id == null)
                        throw new InvalidDataException("The request names no document.");
                    if (type == "upload")
                        doc = Documents.GetOrAdd(id, _ => new Document { Id = id, Name = id + ".pdf", Owner = user });
                    else if (!Documents.TryGetValue(id, out doc) || !Visible(doc, user))
                        throw new InvalidDataException("Unknown document " + id + ".");
                }
                byte[] document;
                parts.TryGetValue("Document", out document);
                switch (type)
                {
                    case "workflow":
                        reply.Add(Part("Document", "<Workflows><Workflow Id=\"wf-1\" Name=\"Sign in order\"/></Workflows>"));
                        message = "1 workflow.";
                        break;
                    case "download":
                        reply.Add(new KeyValuePair<string, byte[]>("Document", doc.Bytes));
                        reply.Add(Part("DocumentInfo", DocumentInfo(doc, user)));
                        message = "Document " + doc.Id + ".";
                        break;
                    case "upload":
                    case "modify":
                        if (document == null || document.Length == 0)
                            throw new InvalidDataException("The request carries no document.");
                        doc.Bytes = document;
                        reply.Add(new KeyValuePair<string, byte[]>("Document", doc.Bytes));
                        List<SignatureFieldProperties> signatures = type == "upload" ? Verify(doc.Bytes) : null;
                        if (signatures != null)
                            minor = signatures.Count > 0 && signatures.All(s => s.Status == SignatureStatus.Valid) ? "TRUE" : "FALSE";
                        message = "Document " + doc.Id + " kept (" + doc.Bytes.Length + " bytes).";
                        break;
                    case "update":
                        Update(doc, request.GetBlankFields());
                        message = doc.Fields.Count + " blank fields: " + string.Join(", ", doc.Fields.Select(f => f.GetName() + " (" + string.Join(" ", Signers(f)) + ")"));
                        break;
                    case "signing":
                        doc.Bytes = Sign(doc.Bytes);
                        doc.Status = "IHaveApproved";
                        reply.Add(new KeyValuePair<string, byte[]>("Document", doc.Bytes));
                        message = "Signed for " + user + ".";
                        break;
                    case "verify":
                        List<SignatureFieldProperties> found = Verify(doc.Bytes);
                        foreach (SignatureFieldProperties s in found)
                            VerifyInfo(root, s);
                        minor = found.All(s => s.Status == SignatureStatus.Valid) ? "TRUE" : "FALSE";
                        message = found.Count + " signatures.";
                        break;
                    default:
                        throw new InvalidDataException("Unknown request type " + type + ".");
                }
            }
            catch (Exception ex)
            {
                major = "FAILED";
                minor = "FALSE";
                message = ex.Message;
                reply.Clear();
                root.RemoveAll();
            }
            root.PrependChild(answer.CreateElement("ResultMessage")).InnerText = message;
            root.PrependChild(answer.CreateElement("ResultMinor")).InnerText = minor;
            root.PrependChild(answer.CreateElement("ResultMajor")).InnerText = major;
            reply.Insert(0, Part("GoSignResponse", root.OuterXml));
            WriteParts(response, reply);
        }

        private string DocumentInfo(Document doc, string user)
        {
            XmlDocument xml = new XmlDocument();
            XmlElement contacts = (XmlElement)xml.AppendChild(xml.CreateElement("Contacts"));
            foreach (KeyValuePair<string, string> contact in _contacts)
            {
                XmlElement c = Add(contacts, "Contact");
                Add(c, "Name").InnerText = contact.Value;
                Add(c, "Email").InnerText = contact.Key;
                AddFields(c, doc.Fields.Where(f => (f.GetSignedBy() ?? new System.Collections.ArrayList()).OfType<Contact>().Any(s => s.GetEmailAddress() == contact.Key)));
            }
            foreach (KeyValuePair<string, string[]> group in _groups)
            {
                XmlElement g = Add(contacts, "Group");
                Add(g, "Name").InnerText = group.Key;
                AddFields(g, doc.Fields.Where(f => (f.GetSignedBy() ?? new System.Collections.ArrayList()).OfType<Group>().Any(s => s.GetName() == group.Key)));
                XmlElement members = Add(g, "Contacts");
                foreach (string email in group.Value)
                {
                    XmlElement c = Add(members, "Contact");
                    Add(c, "Name").InnerText = _contacts[email];
                    Add(c, "Email").InnerText = email;
                }
            }
            XmlElement info = xml.CreateElement("DocumentInfo");
            info.SetAttribute("Id", doc.Id);
            info.SetAttribute("Name", doc.Name);
            info.SetAttribute("Status", doc.Owner == user ? doc.Status : "WaitingMyApproval");
            info.SetAttribute("UserEmail", user);
            Add(info, "ContactInfo").InnerText = Convert.ToBase64String(Encoding.UTF8.GetBytes(contacts.OuterXml));
            return info.OuterXml;
        }

        private static void AddFields(XmlElement parent, IEnumerable<BlankField> fields)
        {
            XmlElement list = Add(parent, "BlankFields");
            foreach (BlankField field in fields)
            {
                XmlElement f = Add(list, "Field");
                Add(f, "Name").InnerText = field.GetName();
                Add(f, "Order").InnerText = field.GetOrder().ToString();
            }
        }

        private static XmlElement Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        // A field named again replaces the one kept; new contacts join the address book.
        private void Update(Document doc, List<BlankField> fields)
        {
            if (fields.Count == 0)
                throw new InvalidDataException("The request carries no blank fields.");
            foreach (BlankField field in fields)
            {
                doc.Fields.RemoveAll(f => f.GetName() == field.GetName());
                doc.Fields.Add(field);
                foreach (Contact c in (field.GetSignedBy() ?? new System.Collections.ArrayList()).OfType<Contact>())
                    if (c.GetEmailAddress() != null && !_contacts.ContainsKey(c.GetEmailAddress()))
                        _contacts[c.GetEmailAddress()] = c.GetName();
            }
        }

        private PDFSnSPolicy Policy()
        {
            PDFSnSPolicy policy = new PDFSnSPolicy();
            policy.Logger = NLog.LogManager.GetLogger("MelvoraServer");
            policy.VerificationID = "YOUR_VERIFICATION_ID";
            policy.ConformanceCheckInfo = new PDFSnSLib.Policy.PDFConformanceCheckInfo();
            policy.Signing = new SigningInfo();
            policy.Signing.Signer = new WindowsSigner(_signer);
            policy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField { Reason = "Approved on the collaboration server" } };
            policy.Signing.Verification = new VerificationInfo(RevocationProvider.PSS, SignatureVerificationTime.CurrentTime);
            return policy;
        }

        private byte[] Sign(byte[] pdf)
        {
            string input = Path.GetTempFileName(), output = input + ".signed.pdf";
            try
            {
                File.WriteAllBytes(input, pdf);
                PDFSnSManager.Sign(input, output, Policy());
                return File.ReadAllBytes(output);
            }
            finally
            {
                File.Delete(input);
                File.Delete(output);
            }
        }

        private List<SignatureFieldProperties> Verify(byte[] pdf)
        {
            string input = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(input, pdf);
                return PDFSnSManager.Verify(input, Policy()).Where(s => !s.Blank).ToList();
            }
            finally
            {
                File.Delete(input);
            }
        }

        private static void VerifyInfo(XmlElement root, SignatureFieldProperties signature)
        {
            XmlElement info = Add(root, "SignatureVerifyInfo");
            info.SetAttribute("id", signature.Name);
            Add(info, "AssertionStatus").InnerText = signature.Status.ToString();
            X509Certificate2 cert = signature.Signer != null && signature.Signer.CertificateChain != null ? signature.Signer.CertificateChain.FirstOrDefault() : null;
            if (cert == null)
                return;
            X509KeyUsageExtension usage = cert.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
            Add(info, "KeyUsage").InnerText = usage == null ? "" : usage.KeyUsages.ToString();
            Add(info, "ValidFrom").InnerText = cert.NotBefore.ToUniversalTime().ToString("s");
            Add(info, "ValidTo").InnerText = cert.NotAfter.ToUniversalTime().ToString("s");
            Add(info, "IssuerName").InnerText = cert.Issuer;
        }

        private static KeyValuePair<string, byte[]> Part(string name, string text)
        {
            return new KeyValuePair<string, byte[]>(name, new UTF8Encoding(false).GetBytes(text));
        }

        // multipart/form-data: each part found by the name in its Content-Disposition.
        private static Dictionary<string, byte[]> ReadParts(string contentType, byte[] body)
        {
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            Match boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
            if (!boundary.Success)
                return parts;
            // Latin-1 keeps one char per byte, so string positions are byte positions.
            Encoding latin1 = Encoding.GetEncoding(28591);
            string text = latin1.GetString(body);
            string delimiter = "--" + boundary.Groups[1].Value;
            int pos = text.IndexOf(delimiter, StringComparison.Ordinal);
            while (pos >= 0)
            {
                int start = pos + delimiter.Length;
                if (text.Length >= start + 2 && text.Substring(start, 2) == "--")
                    break;
                int headersEnd = text.IndexOf("\r\n\r\n", start, StringComparison.Ordinal);
                int next = headersEnd < 0 ? -1 : text.IndexOf("\r\n" + delimiter, headersEnd + 4, StringComparison.Ordinal);
                if (next < 0)
                    break;
                Match name = Regex.Match(text.Substring(start, headersEnd - start), "name=\"([^\"]*)\"");
                if (name.Success)
                    parts[name.Groups[1].Value] = latin1.GetBytes(text.Substring(headersEnd + 4, next - headersEnd - 4));
                pos = next + 2;
            }
            return parts;
        }

        private static void WriteParts(HttpListenerResponse response, List<KeyValuePair<string, byte[]>> parts)
        {
            string boundary = "MelvoraBoundary" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (KeyValuePair<string, byte[]> part in parts)
            {
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + part.Key + "\"; filename=\"" + part.Key +
                    "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(head, 0, head.Length);
                body.Write(part.Value, 0, part.Value.Length);
                body.Write(new byte[] { 13, 10 }, 0, 2);
            }
            byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            response.ContentType = "multipart/form-data; boundary=" + boundary;
            response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
        }
    }
}
