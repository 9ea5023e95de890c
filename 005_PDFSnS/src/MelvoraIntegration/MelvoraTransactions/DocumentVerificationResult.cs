/*
 * Turns an XML string of input elements into typed verification properties. The constructor
 * rejects null or empty text and passes it to parseRawInfo. That method loads the XML, walks every
 * input element and switches on its name attribute. Boolean properties become true only on a
 * case-insensitive SUCCESS or TRUE, string properties copy the value as is, and unknown names are
 * ignored. The properties are plain read-write accessors, so callers may overwrite parsed values.
 */
using System;
using System.Xml;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    public class DocumentVerificationResult
    {
        #region Private Members

        private Boolean _resultMajor;
        private Boolean _resultMinor;
        private Boolean _openDocumentPassword;
        private String _hashedDocumentPin;
        private Boolean _duration;
        private String _from;
        private String _to;

        #endregion

        #region Ctors

        public DocumentVerificationResult(string rawInfo)
        {
            // Only null or empty text is caught here; whitespace or other non-XML text reaches
            // LoadXml and fails there.
            if (string.IsNullOrEmpty(rawInfo))
                throw new Exception("No data in the verification result to parse.");

            parseRawInfo(rawInfo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public and callable again on the same instance; fields are never reset, so names missing
        /// from a later string keep earlier values.
        /// </summary>
        public void parseRawInfo(string rawInfo)
        {
            XmlDocument parser = null;
            
            // Any load failure, such as malformed XML, is rethrown as a plain Exception,
            // discarding the parser's own message.
            try
            {
                parser = new XmlDocument();
                parser.LoadXml(rawInfo);
            }
            catch(Exception)
            {
                throw new Exception("Invalid raw verification result data.");
            }

            // Matches input elements at any depth in document order, so when a name repeats, the
            // last occurrence wins.
            XmlNodeList inputs = parser.GetElementsByTagName("input");

            for (int i = 0; i < inputs.Count; i++)
            {
                XmlNode input = inputs.Item(i);
                XmlAttribute name = input.Attributes["name"];
                XmlAttribute value = input.Attributes["value"];

                // A missing value attribute becomes an empty string, which sets a boolean property
                // to false and a string property to empty.
                String valueText = value == null ? "" : value.Value;
                
                // Inputs without a name attribute are skipped.
                if (name != null)
                {
                    switch (name.Value)
                    {
                        case "ResultMajor":

                            // Example: value "success" gives true; "OK" or an empty value gives
                            // false.
                            ResultMajor = valueText.Equals("SUCCESS", StringComparison.InvariantCultureIgnoreCase) ? true : false;
                            break;

                        case "ResultMinor":

                            // Same rule as the other flags: only "TRUE", in any case, gives true,
                            // so "1" or "yes" give false.
                            ResultMinor = valueText.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase) ? true : false;
                            break;

                        case "OpenDocumentPassword":

                            OpenDocumentPassword = valueText.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase) ? true : false;
                            break;

                        case "HashedDocumentPin":

                            HashedDocumentPin = valueText;
                            break;

                        case "Duration":

                            // Duration is a flag, not a time span; its text is treated like the
                            // other TRUE/FALSE values.
                            Duration = valueText.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase) ? true : false;
                            break;

                        case "From":

                            From = valueText;
                            break;

                        case "To":

                            To = valueText;
                            break;
                    }
                }
            }
        }

        #endregion

        #region Properties

        #region ResultMajor

        public Boolean ResultMajor
        {
            get
            {
                return _resultMajor;
            }
            set
            {
                _resultMajor = value;
            }
        }

        #endregion

        #region ResultMinor

        public Boolean ResultMinor
        {
            get
            {
                return _resultMinor;
            }
            set
            {
                _resultMinor = value;
            }
        }

        #endregion

        #region OpenDocumentPassword

        public Boolean OpenDocumentPassword
        {
            get 
            { 
                return _openDocumentPassword; 
            }
            set 
            { 
                _openDocumentPassword = value; 
            }
        }

        #endregion

        #region HashedDocumentPin

        public String HashedDocumentPin
        {
            get 
            { 
                return _hashedDocumentPin; 
            }
            set 
            { 
                _hashedDocumentPin = value; 
            }
        }

        #endregion

        #region Duration

        public Boolean Duration
        {
            get 
            { 
                return _duration; 
            }
            set 
            { 
                _duration = value; 
            }
        }

        #endregion

        #region From

        public String From
        {
            get 
            { 
                return _from; 
            }
            set 
            { 
                _from = value; 
            }
        }

        #endregion

        #region To

        public String To
        {
            get 
            { 
                return _to; 
            }
            set 
            { 
                _to = value; 
            }
        }

        #endregion

        #endregion
    }
}
