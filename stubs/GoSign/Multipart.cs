// Stand-in for the Multipart namespace of the maker's GoSign client SDK (Com.Dallanix.ADSS.Client.API,
// not in the repo), written from its callers in 005's MelvoraIntegration: one HTTP POST of a
// multipart/form-data body (RFC 7578) and the multipart reply read back from the same connection.
// Each part is sent as
//   --BOUNDARY CRLF
//   Content-Disposition: form-data; name="NAME"; filename="FILENAME" CRLF
//   Content-Type: application/octet-stream CRLF CRLF
//   DATA CRLF
// and the body ends with --BOUNDARY-- CRLF. The reply is read the same way: its Content-Type
// must be multipart with a boundary, and each part is found by the name in its Content-Disposition.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Com.Dallanix.ADSS.Client.API.Multipart
{
    /// <summary>A connection that posts one request body and keeps the reply.</summary>
    public abstract class HttpConnection
    {
        internal byte[] ResponseBody;
        internal string ResponseContentType;

        internal abstract void Post(string contentType, byte[] body);
    }

    /// <summary>HTTP POST to a URL through HttpWebRequest, with the ASP.NET session cookie.</summary>
    public class HttpWebConnection : HttpConnection
    {
        private readonly string _url;

        public HttpWebConnection(string url)
        {
            _url = url;
        }

        /// <summary>The value of the ASP.NET_SessionId cookie sent with the request; none when null or empty.</summary>
        public string SessionCookie { get; set; }

        /// <summary>Throws WebException when the server can't be reached or answers with an error status.</summary>
        internal override void Post(string contentType, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "POST";
            request.ContentType = contentType;
            request.ContentLength = body.Length;
            if (!string.IsNullOrEmpty(SessionCookie))
                request.Headers.Set("Cookie", "ASP.NET_SessionId=" + SessionCookie);
            using (Stream s = request.GetRequestStream())
                s.Write(body, 0, body.Length);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream s = response.GetResponseStream())
            {
                MemoryStream buffer = new MemoryStream();
                s.CopyTo(buffer);
                ResponseContentType = response.ContentType;
                ResponseBody = buffer.ToArray();
            }
        }
    }

    /// <summary>Builds a multipart/form-data body from named parts and posts it on the connection.</summary>
    public class HttpMultipartComposer
    {
        private readonly HttpConnection _connection;
        private readonly List<KeyValuePair<string, KeyValuePair<string, byte[]>>> _parts = new List<KeyValuePair<string, KeyValuePair<string, byte[]>>>();

        public HttpMultipartComposer(HttpConnection connection)
        {
            _connection = connection;
        }

        /// <summary>Adds the part NAME (replacing one of the same name), sent with the file name FILENAME.</summary>
        public void SetParameter(string name, string fileName, byte[] data)
        {
            _parts.RemoveAll(p => p.Key == name);
            _parts.Add(new KeyValuePair<string, KeyValuePair<string, byte[]>>(name, new KeyValuePair<string, byte[]>(fileName, data)));
        }

        public void Send()
        {
            string boundary = "GoSignBoundary" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (var part in _parts)
            {
                Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + part.Key + "\"; filename=\"" + part.Value.Key
                    + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(part.Value.Value, 0, part.Value.Value.Length);
                Write(body, "\r\n");
            }
            Write(body, "--" + boundary + "--\r\n");
            _connection.Post("multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        private static void Write(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>Reads the multipart reply of the request last sent on the connection.</summary>
    public class HttpMultipartParser
    {
        private readonly Dictionary<string, byte[]> _parts = new Dictionary<string, byte[]>();

        /// <summary>A reply that isn't multipart gives no parts.</summary>
        public HttpMultipartParser(HttpConnection connection)
        {
            if (connection.ResponseBody == null)
                throw new InvalidOperationException("Nothing was received on this connection.");
            Match m = Regex.Match(connection.ResponseContentType ?? "", "boundary=(?:\"([^\"]+)\"|([^;\\s]+))", RegexOptions.IgnoreCase);
            if (!m.Success)
                return;
            byte[] body = connection.ResponseBody;
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value));
            byte[] endOfHeaders = { 13, 10, 13, 10 };
            // The first delimiter may open the body without a CRLF before it: search from -2.
            int pos = IndexOf(body, delimiter, 0, true);
            while (pos != -1)
            {
                int after = pos + delimiter.Length;
                if (after + 1 < body.Length && body[after] == '-' && body[after + 1] == '-')
                    break; // the closing delimiter
                int lineEnd = IndexOf(body, new byte[] { 13, 10 }, after, false);
                int headersEnd = lineEnd < 0 ? -1 : IndexOf(body, endOfHeaders, lineEnd, false);
                int next = headersEnd < 0 ? -1 : IndexOf(body, delimiter, headersEnd + 4, false);
                if (next < 0)
                    break; // a truncated body
                string headers = Encoding.UTF8.GetString(body, lineEnd + 2, Math.Max(0, headersEnd - lineEnd - 2));
                Match name = Regex.Match(headers, "^Content-Disposition:.*?\\bname=(?:\"([^\"]*)\"|([^;\\s]+))", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                if (name.Success)
                {
                    string key = name.Groups[1].Success ? name.Groups[1].Value : name.Groups[2].Value;
                    byte[] data = new byte[next - headersEnd - 4];
                    Array.Copy(body, headersEnd + 4, data, 0, data.Length);
                    if (!_parts.ContainsKey(key))
                        _parts[key] = data;
                }
                pos = next;
            }
        }

        /// <summary>The data of the part of that name, or null when the reply has none.</summary>
        public byte[] GetData(string name)
        {
            byte[] data;
            return _parts.TryGetValue(name, out data) ? data : null;
        }

        // Index of pattern in data from start; with atStart, the pattern's leading CRLF may be
        // missing at the very beginning of data (then -2 is returned, as if the CRLF were there).
        private static int IndexOf(byte[] data, byte[] pattern, int start, bool atStart)
        {
            if (atStart && data.Length >= pattern.Length - 2)
            {
                bool match = true;
                for (int j = 2; j < pattern.Length && match; j++)
                    match = data[j - 2] == pattern[j];
                if (match)
                    return -2;
            }
            for (int i = start; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
