using System;

namespace PDFSnSBizRules
{
    /// <summary>The licensing web service could not be reached with the connection settings.</summary>
    public class ConnectionSettingsException : Exception
    {
        public ConnectionSettingsException(string message, Exception innerException) : base(message, innerException) { }
    }
}
