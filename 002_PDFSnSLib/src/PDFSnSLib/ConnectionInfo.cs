namespace PDFSnSLib
{
    /// <summary>How the library reaches servers (TSA, OCSP, CRL, ARP, form submission).</summary>
    public class ConnectionInfo
    {
        /// <summary>Timeout in seconds; 0 means no timeout.</summary>
        public int Timeout { get; set; }

        public bool UseIEProxySettings { get; set; }

        /// <summary>A custom proxy; null means a direct connection.</summary>
        public ProxyInfo Proxy { get; set; }

        public ConnectionInfo()
        {
        }
    }
}
