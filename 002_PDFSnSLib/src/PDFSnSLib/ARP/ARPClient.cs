using System.IO;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib.ARP
{
    public class ARPClient
    {
        private string hostname;
        private int port;
        private int timeout;
        private bool useSSL;

		public string Hostname
        {
            get { return hostname; }
            set { hostname = value; }
        }

		public int Port
        {
            get { return port; }
            set { port = value; }
        }
		public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

		public bool UseSSL
        {
            get { return useSSL; }
            set { useSSL = value; }
        }

		public ARPClient()
        {
        }

        /// <param name="hostname"></param>
        /// <param name="port"></param>
        /// <param name="timeout"></param>
        /// <param name="useSSL"></param>
		public ARPClient(string hostname, int port, int timeout, bool useSSL)
        {
            this.hostname = hostname;
            this.port = port;
            this.timeout = timeout;
            this.useSSL = useSSL;
        }

        /// <summary>
        /// Validates the server certificate for ssl comms
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="certificate">the certificate to be validated</param>
        /// <param name="chain">the certificate chain</param>
        /// <param name="sslPolicyErrors">the ssl policy errors if any</param>
        /// <returns></returns>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None) return true;
            else return false;
        }

        /// <summary>
        /// Sends an ARP request, and returns the response (blocking request)
        /// </summary>
        /// <param name="request">the ARP request to send</param>
        /// <returns>the ARP response</returns>
        /// <exception cref="IOException">throws an IOEXception indicating a connection problem, can ignore if want soft fail</exception>
		public ARPResponse SendRequest(ARPRequest request)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(hostname, port);
                client.ReceiveTimeout = client.SendTimeout = timeout * 1000;

                Stream stream = null;

                if (useSSL)
                {
                    RemoteCertificateValidationCallback callback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                    SslStream clStream = new SslStream(client.GetStream(), false, callback);
                    // A certificate that fails validation is a connection problem, as documented above.
                    try { clStream.AuthenticateAsClient(hostname); }
                    catch (AuthenticationException e) { throw new IOException(e.Message, e); }

                    if (clStream.IsAuthenticated)
                    {
                        stream = clStream;
                    }
                }
                else
                {
                    stream = client.GetStream();
                }

                byte[] requestBytes = App.Revocation.ARPCodec.Encode(request);
                stream.Write(requestBytes, 0, requestBytes.Length);

                using (BinaryReader br = new BinaryReader(stream))
                {
                    byte[] resBytes = Licensing.PdfHelpers.ReadAllBytes(br.BaseStream);
                    return App.Revocation.ARPCodec.Decode(resBytes);
                }
            }
        }
    }
}
