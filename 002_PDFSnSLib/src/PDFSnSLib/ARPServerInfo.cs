/*
 * Holds a server's host name, port and SSL flag, stored exactly as given with no validation.
 */
namespace PDFSnSLib
{
    public class ARPServerInfo
    {
        private string _hostName;
        private int _port;
        private bool _useSSL;
        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public bool UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }
        public ARPServerInfo(string hostName, int port, bool usessl)
        {
            _hostName = hostName;
            _port = port;
            _useSSL = usessl;
        }
    }
}
