// The plain HTTP/1.1 server under the stand-in TSA, OCSP responder and CRL source: it listens on
// 127.0.0.1 only, reads one request per connection and answers it, then closes the connection.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RevocationServers
{
    public abstract class HttpStandIn : IDisposable
    {
        private readonly TcpListener listener;

        protected HttpStandIn(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public string Url => "http://127.0.0.1:" + Port + "/";

        /// <summary>Answers one request: its status code, content type and body.</summary>
        protected abstract int Answer(string method, string contentType, byte[] body, out string replyType, out byte[] reply);

        public HttpStandIn Start()
        {
            Accept(listener, Serve);
            return this;
        }

        /// <summary>Starts the listener and serves each connection on the thread pool until the listener stops.</summary>
        internal static void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(_ => serve(client));
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string method = head[0].Split(' ')[0];
                    string contentType = null;
                    int length = 0;
                    foreach (string line in head)
                    {
                        int colon = line.IndexOf(':');
                        if (colon <= 0)
                            continue;
                        string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
                        if (name == "content-type")
                            contentType = value;
                        else if (name == "content-length")
                            length = int.Parse(value);
                    }
                    // Only a Content-Length body is read: a chunked request body
                    // (Transfer-Encoding: chunked) is left unread, and Answer gets an empty array,
                    // whereas an HTTP/1.1 server must decode it.
                    byte[] body = new byte[length];
                    for (int read = 0, n; read < length; read += n)
                        if ((n = stream.Read(body, read, length - read)) <= 0)
                            throw new EndOfStreamException();

                    string replyType;
                    byte[] reply;
                    int status = Answer(method, contentType, body, out replyType, out reply);
                    reply = reply ?? new byte[0];
                    // Every status other than 200 gets the reason phrase Error, so a 405 or 415
                    // goes out as "405 Error" or "415 Error" rather than with its standard phrase,
                    // and clients must go by the number.
                    byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\n" +
                        (replyType != null ? "Content-Type: " + replyType + "\r\n" : "") +
                        "Content-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(reply, 0, reply.Length);
                }
                catch (Exception)
                {
                    // a broken request gets no answer
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                head.Append((char)b);
            }
            return head.ToString();
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
