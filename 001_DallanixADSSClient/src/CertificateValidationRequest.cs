/*
 * Builds a SOAP certificate-validation request, posts it over HTTP and turns the reply into a
 * VerificationResponse. Callers add CertificateInfo objects and set options, most of them
 * inherited from the base class. Generate then writes the envelope through the private Write
 * helpers, and the order of those calls fixes the order of the elements. Send posts the envelope
 * and parses the reply, and the three ParseResponse overloads apply the same reply check to XML
 * obtained some other way. A VerifyResponse whose ResponseType is SV or CV becomes a
 * VerificationResponse, any other ResponseType gives null, and a SOAP:Fault or an unknown element
 * throws.
 */
using System;
using System.Collections;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace Dallanix.ADSS.Client
{
    /// <summary>
    /// Certificate-validation request: it adds a certificate list and a respond address to the
    /// inherited transaction, originator, version and time data.
    /// </summary>
    public class CertificateValidationRequest : VerificationRequest
    {

        /// <summary>
        /// Holds the entries passed to AddCertificateInfo, in insertion order; that order becomes
        /// the order of the CertificateInfo elements in the envelope.
        /// </summary>
        private ArrayList m_CertifictaeInfoList = new ArrayList();

		/// <summary>
		/// The base constructor takes OriginatorId before version, while this constructor takes
		/// version first, so the arguments are passed in the base's order.
		/// </summary>
		public CertificateValidationRequest(string TransactionId, string version, string OriginatorId , DateTime timeInstant): base (TransactionId,OriginatorId, version, timeInstant)
		{    
		}

        //Private variables
        private string _RespondAddress = "";

        //Public properties
        public string RespondAddress
        {
            // Starts as an empty string; WriteOriginatorInfo always writes it, so an unset address
            // still produces an empty RespondAddress element.
            get { return _RespondAddress; }
            set { _RespondAddress = value; }
        }


        public void AddCertificateInfo(CertificateInfo certInfo)
        {
            // No null or duplicate check is made; every added entry is serialized, and each one
            // must be a CertificateInfo for the cast in WriteCertificatesInfo.
            m_CertifictaeInfoList.Add(certInfo);
        }

        public ArrayList GetCertificateInfo()
        {
            // Returns the list itself rather than a copy, so changes a caller makes to it show up
            // in the next Generate.
            return m_CertifictaeInfoList;
        }

        public override XmlDocument ToXml()
        {
            // Parsing the generated text back into a document means malformed output surfaces here
            // as an XmlException.
            XmlDocument xd = new XmlDocument();
            String Soap  = (Generate()).ToString();
            xd.LoadXml(Soap);
            return xd;
        }

        /// <summary>
        /// Posts the envelope to url and parses the reply. Any failure inside the try, including
        /// the SOAP:Fault and unknown-reply exceptions thrown below, reaches the caller wrapped in
        /// one outer exception whose inner exception holds the cause.
        /// </summary>
        public override Response Send(string url)
        {
            String Soap;
            StreamWriter Out;
            HttpWebResponse webResponse = null;
            XmlTextReader reader = null;
            XmlDocument document;

            try
            {
                // WebRequest.Create returns a non-HTTP request type for other schemes, so the cast
                // fails for such a url and the failure is wrapped by the catch below.
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);

                webReq.Method = "POST";
                webReq.ContentType = "text/xml";

                Soap = Generate();
                // The length is the UTF-8 byte count because a StreamWriter over a stream writes
                // UTF-8 without a byte order mark by default; a different writer encoding would
                // make the declared length wrong.
                webReq.ContentLength = Encoding.UTF8.GetByteCount(Soap);

                Out = new StreamWriter(webReq.GetRequestStream());
                Out.Write(Soap);
                // Closing the writer flushes the body and closes the request stream, which must
                // happen before GetResponse is called.
                Out.Close();

                // GetResponse throws a WebException for error HTTP statuses, so a fault sent with
                // such a status is wrapped by the catch and never reaches the SOAP:Fault case.
                webResponse = (HttpWebResponse)webReq.GetResponse();
                if (webResponse == null)
                {
                    throw new Exception("Unable to send assembly request soap envelope.");
                }

                reader = new XmlTextReader(webResponse.GetResponseStream());
                // Dropping whitespace nodes keeps the child indexes used below pointing at
                // elements rather than at indentation text.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // With no resolver, any external DTD or entity the reply refers to is not fetched.
                reader.XmlResolver = null;

                document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(reader);

                // Takes the root's second child and then its first child. For an Envelope holding
                // Header then Body, that is the first element inside Body. Without a Header,
                // Item(1) returns null and reading a child of it throws. Name is the qualified
                // name, so the cases below match only the exact prefix used in the reply.
                string respType = document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;


                VerificationResponse sigVerResp = null;

                switch (respType)
                {

                    case "VerifyResponse":

						// Reading Value throws if the element has no ResponseType attribute,
						// because the indexer then gives null.
						XmlAttributeCollection nodeAttributes = document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;

						//if the ReponseType tell us that the response type is signature verification then parse the response
						//to VerificationResponse class
						//Otherwise return the null to ADSS Client
						if(nodeAttributes["ResponseType"].Value.Equals("SV") || nodeAttributes["ResponseType"].Value.Equals("CV"))
							sigVerResp = new VerificationResponse(document);

                        // Null here means the reply was a VerifyResponse of another type, not a
                        // failure.
                        return sigVerResp;

                    case "SOAP:Fault":

                        throw new Exception("SOAP:Fault response");


                    default:
                        throw new Exception("Unknown response from ADSS Service.");

                }
            }
            catch (Exception ex)
            {
                // The same message is used for transport, parse and reply-type failures, so
                // callers must inspect the inner exception to tell them apart.
                throw new Exception("Unable to send assembly request soap envelope.", ex);
            }
            finally
            {
                // Runs on success and on failure, so the reader and the HTTP response are released
                // on every path.
                if (reader != null)
                {
                    reader.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }
        }
        /// <summary>
        /// Takes in the XML document to parse it to the VerificationResponse class
        /// </summary>
        /// <param name="_document">XML doc to be parsed</param>
        /// <returns>VerificationResponse class object. Null if signVer wasn't specified as a response type</returns>
        public override Response ParseResponse(XmlDocument _document)
        {
            VerificationResponse sigVerResp = null;
            // Same path as in Send: the first element inside the second child of the root.
            string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;

            switch (respType)
            {
                case "VerifyResponse":

					XmlAttributeCollection nodeAttributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;

					//if the ReponseType tell us that the response type is signature verification then parse the response
					//to VerificationResponse class
					//Otherwise return the null to ADSS Client
					if(nodeAttributes["ResponseType"].Value.Equals("SV") || nodeAttributes["ResponseType"].Value.Equals("CV"))
						sigVerResp = new VerificationResponse(_document);
                    
                    // Null when ResponseType is neither SV nor CV.
                    return sigVerResp;

                case "SOAP:Fault":

                    // Unlike Send, this exception reaches the caller directly.
                    throw new Exception("SOAP:Fault response");

                default:
                    throw new Exception("Unknown response from ADSS Service.");
            }
        }

        /// <summary>
        /// Converts the StreamReader object to the VerificationResponse class object
        /// </summary>
        /// <param name="reader">StreamReader object to be parsed to VerificationResponse</param>
        /// <returns>VerificationResponse object. Null if signVer wasn't specified as a response type</returns>
        public override Response ParseResponse(StreamReader reader)
        {
            XmlTextReader xReader = new XmlTextReader(reader);
            xReader.WhitespaceHandling = WhitespaceHandling.None;
            xReader.XmlResolver = null;

            XmlDocument _document = new XmlDocument();
            _document.XmlResolver = null;
            // Load throws an XmlException if the stream does not hold well-formed XML.
            _document.Load(xReader);

            // Indexing relies on the whitespace setting above to skip indentation nodes.
            string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;

			VerificationResponse verResp = null;

            switch (respType)
            {
                case "VerifyResponse":

					XmlAttributeCollection nodeAttributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;

					//if the ReponseType tell us that the response type is signature verification then parse the response
					//to VerificationResponse class
					//Otherwise return the null to ADSS Client
					if(nodeAttributes["ResponseType"].Value.Equals("SV") || nodeAttributes["ResponseType"].Value.Equals("CV"))
						verResp = new VerificationResponse(_document);
                    
                    return verResp;

                case "SOAP:Fault":

                    throw new Exception("SOAP:Fault response");

                default:
                    throw new Exception("Unknown response from ADSS Service.");
            }
        }


        /// <summary>
        /// Converts the text parameter to the VerificationResponse
        /// </summary>
        /// <param name="response">Text object to be parsed to VerificationResponse</param>
        /// <returns>VerificationResponse object. Null if signVer wasn't specified as a response type</returns>
        public override Response ParseResponse(string response)
        {
            VerificationResponse verResp = null;
            XmlDocument _document = new XmlDocument();
            _document.XmlResolver = null;
            // Throws an XmlException for malformed text, or an ArgumentNullException for null.
            _document.LoadXml(response);
            

            string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;

            switch (respType)
            {
                case "VerifyResponse":

					XmlAttributeCollection nodeAttributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;

					//if the ReponseType tell us that the response type is signature verification then parse the response
					//to VerificationResponse class
					//Otherwise return the null to ADSS Client
					if(nodeAttributes["ResponseType"].Value.Equals("SV") || nodeAttributes["ResponseType"].Value.Equals("CV"))
						verResp = new VerificationResponse(_document);
                    
                    return verResp;

                case "SOAP:Fault":

                    throw new Exception("SOAP:Fault response");

                default:
                    throw new Exception("Unknown response from ADSS Service.");
            }
        }


        /// <summary>
        /// Writes the whole envelope into a StringBuilder. The order is: TimeInstant, originator,
        /// gateway, quality levels, version, RespondWith entries, the historical time, then
        /// Request/CV/Certificates. Any writer error is rethrown wrapped.
        /// </summary>
        private string Generate()
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;

                XmlWriter VerifyCertificateRequest = XmlWriter.Create(builder, settings);
                // The declaration names UTF-8, which matches the encoding Send uses when posting
                // the text.
                VerifyCertificateRequest.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
                VerifyCertificateRequest.WriteStartElement("SOAP", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                // Passing null as the namespace makes the writer look up the SOAP prefix bound on
                // Envelope, so Header and Body land in the envelope namespace.
                VerifyCertificateRequest.WriteStartElement("SOAP", "Header", null);
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteStartElement("SOAP", "Body", null);
                // These declarations sit on Body, so the vas, ds and xsi prefixes are in scope for
                // every later element. The vas elements pass a null namespace and depend on this
                // binding, so these lines must stay before the first vas element.
                VerifyCertificateRequest.WriteAttributeString("xmlns", "ds", null, "http://www.w3.org/2000/09/xmldsig");
                VerifyCertificateRequest.WriteAttributeString("xmlns", "vas", null, "http://www.dnv.com/ict/va/xdsss/");
                VerifyCertificateRequest.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-Instance");
                VerifyCertificateRequest.WriteStartElement("vas", "VerifyRequest", null);
                VerifyCertificateRequest.WriteAttributeString("TransactionID", TransactionID);
                VerifyCertificateRequest.WriteStartElement("vas", "TimeInstant", null);
                // T is not a format specifier here, so it is copied literally, and zzz appends the
                // offset as +hh:mm. For example, 09:30:00 at UTC+2 ends in T09:30:00+02:00.
                string TimeStamp = TimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
                VerifyCertificateRequest.WriteString(TimeStamp);
                VerifyCertificateRequest.WriteEndElement();

                WriteOriginatorInfo(VerifyCertificateRequest);
                WriteGatewayOriginatorInfo(VerifyCertificateRequest);

                WriteQualityLevelRequest(VerifyCertificateRequest);

                WriteVersion(VerifyCertificateRequest);

                WriteHighLevelRespondWithList(VerifyCertificateRequest);

                WriteHighLevelHistoricalValidation(VerifyCertificateRequest);

               
                // Request, CV and Certificates are opened here and closed in reverse order by the
                // three WriteEndElement calls after the certificate block.
                VerifyCertificateRequest.WriteStartElement("vas", "Request", null);
                VerifyCertificateRequest.WriteStartElement("vas", "CV", null);
                VerifyCertificateRequest.WriteStartElement("vas", "Certificates", null);

                // With no certificates the Certificates element is still written, just empty.
                if (GetCertificateInfo().Count != 0)
                {
                    WriteCertificatesInfo(VerifyCertificateRequest);
                }

                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteEndElement();
                
                // vas element close //
                VerifyCertificateRequest.WriteEndElement();
                
                // soap:body element close //
                VerifyCertificateRequest.WriteEndElement(); 
                
                // soap:envelope element close //
                VerifyCertificateRequest.WriteEndElement();
                // WriteEndDocument closes any element still open; Flush and Close then push all
                // output into the builder before it is read.
                VerifyCertificateRequest.WriteEndDocument();
                VerifyCertificateRequest.Flush();
                VerifyCertificateRequest.Close();
            }
            catch (Exception ex)
            {
                // The inner exception carries the writer error or the cast failure from a helper.
                throw new Exception("Unable to create signing request soap envelope", ex);
            }

            // Reached only when every write succeeded.
            return builder.ToString();
        }

        /// <summary>
        /// Always writes OriginatorID and RespondAddress, both empty elements when their values are
        /// empty.
        /// </summary>
        private void WriteOriginatorInfo(XmlWriter VerifyCertificateRequest)
        {
            // Adding required element OriginatorInfo element
            VerifyCertificateRequest.WriteStartElement("vas", "OriginatorInfo", null);
            //Adding required element originatorID 
            VerifyCertificateRequest.WriteStartElement("vas", "OriginatorID", null);
            // OriginatorID comes from the base class and is set by the constructor.
            VerifyCertificateRequest.WriteString(OriginatorID);
            VerifyCertificateRequest.WriteEndElement();
            //Adding optional element RespondAddress
            VerifyCertificateRequest.WriteStartElement("vas", "RespondAddress", null);
            VerifyCertificateRequest.WriteString(RespondAddress);
            VerifyCertificateRequest.WriteEndElement();
            VerifyCertificateRequest.WriteEndElement();
        }

        /// <summary>
        /// Both gateway values must be non-empty; if only one is set, the whole GatewayInfo element
        /// is left out.
        /// </summary>
        private void WriteGatewayOriginatorInfo(XmlWriter VerifyCertificateRequest)
        {
            if ((GatewayOriginatorID != "") && (GatewayRespondAddress != ""))
            {
                // Adding the optional element Gateway Originator ID
                VerifyCertificateRequest.WriteStartElement("vas", "GatewayInfo", null);
                VerifyCertificateRequest.WriteStartElement("vas", "GatewayOriginatorID", null);
                VerifyCertificateRequest.WriteString(GatewayOriginatorID);
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteStartElement("vas", "GatewayRespondAddress", null);
                // The first WriteEndElement below closes GatewayRespondAddress and the second
                // closes GatewayInfo.
                VerifyCertificateRequest.WriteString(GatewayRespondAddress);

                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteEndElement();
            }
        }

        /// <summary>
        /// Always writes both quality levels, using 5 whenever a level is an empty string.
        /// SignQualityRequirements is added only when the key-usage list has entries.
        /// </summary>
        private void WriteQualityLevelRequest(XmlWriter VerifyCertificateRequest)
        {
            VerifyCertificateRequest.WriteStartElement("vas", "QualityLevelRequest", null);
            
            VerifyCertificateRequest.WriteStartElement("vas", "CertificateQualityLevel", null);
            // For example, with CertificateQualityLevel set to "" the element text becomes 5; with
            // "3" it stays 3.
            if (CertificateQualityLevel != "")
            {
                VerifyCertificateRequest.WriteString(CertificateQualityLevel);
            }
            else
            {
                VerifyCertificateRequest.WriteString("5");
            }

            VerifyCertificateRequest.WriteEndElement();
         
            VerifyCertificateRequest.WriteStartElement("vas" , "SignatureQualityLevel" , null);
            if(SignatureQualityLevel != "")
            {
                VerifyCertificateRequest.WriteString(SignatureQualityLevel);    
            }
            else
            {
                VerifyCertificateRequest.WriteString("5");    
            }
            VerifyCertificateRequest.WriteEndElement();

            // With no key usages, SignatureQualityRequirementsValue is not written at all.
            if (GetKeyUsageList().Count != 0)
            {
                VerifyCertificateRequest.WriteStartElement("vas", "SignQualityRequirements", null);

                ArrayList myKeyUsageList = new ArrayList();
                myKeyUsageList = GetKeyUsageList();

                for (int i = 0; i < myKeyUsageList.Count; i++)
                {
                    VerifyCertificateRequest.WriteStartElement("vas", "KeyUsage", null);
                    // Each entry is written through ToString, so any object type is accepted here.
                    VerifyCertificateRequest.WriteString(myKeyUsageList[i].ToString());
                    VerifyCertificateRequest.WriteEndElement();
                }

                // One Value element follows all the KeyUsage elements inside
                // SignQualityRequirements.
                VerifyCertificateRequest.WriteStartElement("vas", "Value", null);
                VerifyCertificateRequest.WriteString(SignatureQualityRequirementsValue);
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteEndElement();

            }

            VerifyCertificateRequest.WriteEndElement();
        }

        private void WriteVersion(XmlWriter VerifyCertificateRequest)
        {
            VerifyCertificateRequest.WriteStartElement("vas" , "Version" , null);
            // version is the inherited value set by the constructor; it is written as plain text.
            VerifyCertificateRequest.WriteString(version);
            VerifyCertificateRequest.WriteEndElement();
        }

        private void WriteHighLevelRespondWithList(XmlWriter VerifyCertificateRequest)
        {
            // Writes one RespondWith element per inherited entry, in list order, and nothing when
            // the list is empty.
            if (GetRespondWithItems().Count != 0)
            {
                ArrayList myRespondWithList = new ArrayList();
                myRespondWithList = GetRespondWithItems();
                //Adding optional element RespondWith
                for (int i = 0; i < myRespondWithList.Count; i++)
                {
                    VerifyCertificateRequest.WriteStartElement("vas", "RespondWith", null);
                    // Each entry must be a RespondWithEnum value; anything else fails the cast,
                    // and Generate wraps that failure.
                    VerifyCertificateRequest.WriteString(GetStringFromRespondWithEnum((ADSSUtils.RespondWithEnum)myRespondWithList[i]));
                    VerifyCertificateRequest.WriteEndElement();
                }
            }
        }

        private void WriteHighLevelHistoricalValidation(XmlWriter VerifyCertificateRequest)
        {
            // temp is the inherited value this field is compared against; the element is written
            // only when the two differ.
            if (HistoricalValidationTimeInstant != temp)
            { 
                VerifyCertificateRequest.WriteStartElement("vas", "HistoricalValidationTimeInstant", null);
                // Uses the same timestamp format as TimeInstant in Generate.
                string timestamp = HistoricalValidationTimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
                VerifyCertificateRequest.WriteString(timestamp);
                VerifyCertificateRequest.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one CertificateInfo element per list entry. Inside it come Id, CertificateType
        /// and CertificateToValidate/Certificate, then optional RespondWith entries and an optional
        /// HistoricalValidationTimeInstant.
        /// </summary>
        private void WriteCertificatesInfo(XmlWriter VerifyCertificateRequest)
        {
            for (int certificateCounter = 0; certificateCounter < GetCertificateInfo().Count; certificateCounter++)
            {
                CertificateInfo myCertInfo = new CertificateInfo();
                // The cast fails if a non-CertificateInfo object was put into the list through the
                // reference GetCertificateInfo returns.
                myCertInfo = (CertificateInfo)this.GetCertificateInfo()[certificateCounter];

                // Adding CertificateInfo element

                VerifyCertificateRequest.WriteStartElement("vas", "CertificateInfo", null);
                VerifyCertificateRequest.WriteStartElement("vas", "Id", null);
                VerifyCertificateRequest.WriteString(myCertInfo.ID);
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteStartElement("vas", "CertificateType", null);
                // A type other than X509 or PGP produces an empty CertificateType element.
                VerifyCertificateRequest.WriteString(GetStringFromCertificateTyepe(myCertInfo.certificateType));
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteStartElement("vas", "CertificateToValidate", null);
                VerifyCertificateRequest.WriteStartElement("vas", "Certificate", null);
                // The certificate text is whatever Certificate.ToString returns.
                VerifyCertificateRequest.WriteString(myCertInfo.Certificate.ToString());
                VerifyCertificateRequest.WriteEndElement();
                VerifyCertificateRequest.WriteEndElement();
                
                //Adding optional element RespondWith
                if (myCertInfo.GetRespondWithValues().Count != 0)
                {
                    ArrayList certRespWith = new ArrayList();
                    certRespWith = myCertInfo.GetRespondWithValues();
                    for (int i = 0; i < myCertInfo.GetRespondWithValues().Count; i++)
                    {
                        VerifyCertificateRequest.WriteStartElement("vas", "RespondWith", null);
                        // Per-certificate RespondWith entries are cast to string, unlike the
                        // request-level list, which holds enum values.
                        VerifyCertificateRequest.WriteString((string)certRespWith[i]);
                        VerifyCertificateRequest.WriteEndElement();
                    }
                }

                //Adding optional element Historical ValidationTimeInstant
                if (myCertInfo.HistoricalValidationTimeInstant != temp)
                {
                    string timestamp = myCertInfo.HistoricalValidationTimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
                    VerifyCertificateRequest.WriteStartElement("vas", "HistoricalValidationTimeInstant", null);
                    VerifyCertificateRequest.WriteString(timestamp);
                    VerifyCertificateRequest.WriteEndElement();
                }

                // Closes this certificate's CertificateInfo element before the next one starts.
                VerifyCertificateRequest.WriteEndElement();
            }
        }

        /// <summary>
        /// Maps the certificate type to its element text, with an empty string for any unmapped
        /// value.
        /// </summary>
        private string GetStringFromCertificateTyepe(CertificateInfo.CertificateTypeEnum value)
        {
            switch (value)
            {
                case CertificateInfo.CertificateTypeEnum.X509:
                    return "X509";

                case CertificateInfo.CertificateTypeEnum.PGP:
                    return "PGP";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Each mapped member returns a string that spells the member's own name; any other value
        /// returns an empty string, which becomes an empty RespondWith element.
        /// </summary>
        private string GetStringFromRespondWithEnum(ADSSUtils.RespondWithEnum value)
        {
            switch (value)
            {
                case ADSSUtils.RespondWithEnum.BasicConstraints:
                    return "BasicConstraints";

                case ADSSUtils.RespondWithEnum.CertificateQualityLevel:
                    return "CertificateQualityLevel";

                case ADSSUtils.RespondWithEnum.CertificateSerialNumber:
                    return "CertificateSerialNumber";

                case ADSSUtils.RespondWithEnum.Content:
                    return "Content";

                case ADSSUtils.RespondWithEnum.ContentHash:
                    return "ContentHash";

                case ADSSUtils.RespondWithEnum.CRLNumber:
                    return "CRLNumber";

                case ADSSUtils.RespondWithEnum.CRLUrl:
                    return "CRLUrl";

                case ADSSUtils.RespondWithEnum.ExtendedKeyUsage:
                    return "ExtendedKeyUsage";

                case ADSSUtils.RespondWithEnum.HashAlgorithm:
                    return "HashAlgorithm";

                case ADSSUtils.RespondWithEnum.IssuerName:
                    return "IssuerName";

                case ADSSUtils.RespondWithEnum.KeyUsage:
                    return "KeyUsage";

                case ADSSUtils.RespondWithEnum.KeyValue:
                    return "KeyValue";

                case ADSSUtils.RespondWithEnum.OCSP:
                    return "OCSP";

                case ADSSUtils.RespondWithEnum.SignatureQualityLevel:
                    return "SignatureQualityLevel";

                case ADSSUtils.RespondWithEnum.SignHash:
                    return "SignHash";

                case ADSSUtils.RespondWithEnum.SKI:
                    return "SKI";

                case ADSSUtils.RespondWithEnum.Timestamp:
                    return "Timestamp";

                case ADSSUtils.RespondWithEnum.ValidFrom:
                    return "ValidFrom";

                case ADSSUtils.RespondWithEnum.ValidTo:
                    return "ValidTo";

                case ADSSUtils.RespondWithEnum.X509CertificateChain:
                    return "X509CertificateChain";

                case ADSSUtils.RespondWithEnum.X509CRL:
                    return "X509CRL";

                case ADSSUtils.RespondWithEnum.LongTerm:
                    return "LongTerm";

                default:
                    return "";
            }
        }
    }
}
