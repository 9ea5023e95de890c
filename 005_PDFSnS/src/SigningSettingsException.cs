using System;

namespace PDFSnS
{
    /// <summary>
    /// The signing settings can't be carried out, for example when the signature tablet that they
    /// name is not connected.
    /// </summary>
    public class SigningSettingsException : Exception
    {
        public SigningSettingsException()
        {}

        public SigningSettingsException(string message) : base(message)
        {}

        public SigningSettingsException(string message, Exception inner) : base(message, inner)
        {}
    }
}
