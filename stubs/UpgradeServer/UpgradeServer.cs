// Stand-in for the maker's upgrade web service (SOAP 1.1, document/literal, namespace
// http://tempuri.org/: CheckForUpgrade and FinalizeUpgrade, as UpgradeClasses.UpgradeService in
// 006 calls them) and for the server that the upgrade is downloaded from (011). It listens on
// 127.0.0.1 only and computes its answers from the request:
// - CheckForUpgrade(version, build, fingerPrint, userName, serialNumber, companyName, ipAddress):
//   a version below the server's latest one gets ReturnCode 201, a message naming the latest
//   version, the download URL <server>/download/PSSUpgrade_<latest>.zip and an upgrade id made from
//   the SHA-1 of the fingerprint, serial number and version; any other version gets 205.
// - FinalizeUpgrade(upgradeId): true (and the id is kept in Finalized) for an id that it handed out,
//   else false.
// - GET /download/<name>.zip: a zip that holds one text file naming the upgrade.
// Anything else gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace UpgradeServer
{
    public sealed class UpgradeServer : IDisposable
    {
        private const string Tempuri = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Version latest;
        private readonly HashSet<long> offered = new HashSet<long>();

        /// <summary>The ids that FinalizeUpgrade was called with, in order.</summary>
        public readonly List<long> Finalized = new List<long>();

        public UpgradeServer(string latestVersion, int port = 0)
        {
            latest = Version.Parse(latestVersion);
            port = StandIns.LoopbackHttp.Port(port);
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }

        /// <summary>The service's address, as the preferences' SoftwareUpdateService link.</summary>
        public string Url => "http://127.0.0.1:" + Port + "/UpgradeService.asmx";

        public UpgradeServer Start()
        {
            StandIns.LoopbackHttp.Serve(listener, Serve);
            return this;
        }

        private void Serve(HttpListenerContext context)
        {
            byte[] reply;
            string type = "text/xml; charset=utf-8";
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "GET" && path.StartsWith("/download/") && path.EndsWith(".zip"))
                {
                    reply = Zip(Path.GetFileNameWithoutExtension(path));
                    type = "application/zip";
                }
                else if (context.Request.HttpMethod == "POST")
                {
                    XmlDocument request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                    ns.AddNamespace("t", Tempuri);
                    XmlElement call = (XmlElement)request.SelectSingleNode("//t:CheckForUpgrade|//t:FinalizeUpgrade", ns);
                    reply = Encoding.UTF8.GetBytes(Envelope(call.LocalName == "CheckForUpgrade" ? Check(call, ns) : Finalize(call, ns)));
                }
                else
                {
                    context.Response.StatusCode = 404;
                    reply = new byte[0];
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = Encoding.UTF8.GetBytes(Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElementEscape(ex.Message) + "</faultstring></soap:Fault>"));
            }
            context.Response.ContentType = type;
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        private string Check(XmlElement call, XmlNamespaceManager ns)
        {
            string version = Parameter(call, ns, "version");
            int code;
            string message, url = "";
            long id = 0;
            if (Version.Parse(version) < latest)
            {
                code = 201;
                message = "PDF Sign&Seal " + latest + " is available (you have " + version + ").";
                url = "http://127.0.0.1:" + Port + "/download/PSSUpgrade_" + latest + ".zip";
                byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(Parameter(call, ns, "fingerPrint") + "|" + Parameter(call, ns, "serialNumber") + "|" + version));
                id = BitConverter.ToInt64(hash, 0) & long.MaxValue;
                lock (offered)
                    offered.Add(id);
            }
            else
            {
                code = 205;
                message = "Version " + version + " is the latest.";
            }
            return "<CheckForUpgradeResponse xmlns=\"" + Tempuri + "\"><CheckForUpgradeResult><ReturnCode>" + code + "</ReturnCode><Message>" + SecurityElementEscape(message)
                + "</Message><DownloadURL>" + url + "</DownloadURL><UpgradeID>" + id + "</UpgradeID></CheckForUpgradeResult></CheckForUpgradeResponse>";
        }

        private string Finalize(XmlElement call, XmlNamespaceManager ns)
        {
            long id = long.Parse(Parameter(call, ns, "upgradeId"));
            bool known;
            lock (offered)
                known = offered.Contains(id);
            if (known)
                lock (Finalized)
                    Finalized.Add(id);
            return "<FinalizeUpgradeResponse xmlns=\"" + Tempuri + "\"><FinalizeUpgradeResult>" + (known ? "true" : "false") + "</FinalizeUpgradeResult></FinalizeUpgradeResponse>";
        }

        private static string Parameter(XmlElement call, XmlNamespaceManager ns, string name)
        {
            XmlNode node = call.SelectSingleNode("t:" + name, ns);
            return node == null ? "" : node.InnerText;
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>";
        }

        private static string SecurityElementEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>A zip of one text file that names the upgrade.</summary>
        private static byte[] Zip(string name)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("ReadMe.txt").Open()))
                    writer.WriteLine(name + ": the stand-in upgrade server's package.");
                return memory.ToArray();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
