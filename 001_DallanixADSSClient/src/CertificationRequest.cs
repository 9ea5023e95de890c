/*
 * Builds a certification request as a SOAP envelope, sends it over HTTP and turns the reply into a
 * CertificationResponse. Callers set the profile, request type and originator, and fill three
 * ordered lists: profile attributes to override, certificate info elements and the items to
 * respond with. Generate is the one place that serializes this state into XML. ToXml and Send both
 * call it, so the object's state at the moment of the call decides what is sent. Send and the
 * three ParseResponse overloads all pick the reply type the same way, by the name of the first
 * child of the second child of the envelope root.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Collections;
namespace Dallanix.ADSS.Client
{
    /// <summary>
    /// Holds the request state in mutable fields that Generate reads each time it runs, so changes
    /// made after one send show up in the next.
    /// </summary>
    public class CertificationRequest : Request
    {
        /// <summary>
        /// Written unconditionally as the ProfileID attribute of CertificateRequest, so an unset
        /// profile goes out as an empty attribute rather than being left out.
        /// </summary>
        private string m_ProfileID = "";
        /// <summary>
        /// Defaults to empty, so OriginatorInfo carries an empty RespondAddress element unless a
        /// caller sets one.
        /// </summary>
        private string _RespondAddress = "";
        private CertificationRequestTypeEnum m_requestType;
        /// <summary>
        /// Holds boxed CertificationRespondWithItemsEnum values; WriteRespondWithItems casts each
        /// one back and writes them in insertion order.
        /// </summary>
        private ArrayList m_RespondWithList = new ArrayList();
        /// <summary>
        /// Every entry must be a CertificateInfoElement, because WriteCertificateInfo casts each
        /// one without checking.
        /// </summary>
        private ArrayList m_certificateInfoElemntList = new ArrayList();
        /// <summary>
        /// Every entry must be a CertificationProfileAttribute, because WriteProfileAttributes
        /// casts each one without checking.
        /// </summary>
        private ArrayList m_ProfileAttributeList = new ArrayList();

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificationRequest"/> class.
        /// </summary>
        /// <param name="originatorID">The originator id.</param>
        /// <param name="requestType">The type of the request.</param>
        public CertificationRequest(string originatorID, CertificationRequestTypeEnum requestType)
            : base(originatorID)
        {
            m_requestType = requestType;
        }

        public string RespondAddress
        {
            get { return _RespondAddress; }
            set { _RespondAddress = value; }
        }
        /// <summary>
        /// Gets or sets the profile id.
        /// </summary>
        /// <value>The profile id.</value>
        public string ProfileID
        {
            get { return m_ProfileID; }
            set { m_ProfileID = value; }
        }

        /// <summary>
        /// Adds the respond with item.
        /// </summary>
        /// <param name="respondWithItem">The respond with item.</param>
        public void AddRespondWithItem(CertificationRespondWithItemsEnum respondWithItem)
        {
            // Duplicates are kept, and each one becomes its own ResponseItemID element.
            m_RespondWithList.Add(respondWithItem);
        }

        /// <summary>
        /// Gets the respond with items.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetRespondWithItems()
        {
            // Returns the live list rather than a copy, so changes made through it reach the next
            // Generate call.
            return m_RespondWithList;
        }

        /// <summary>
        /// Gets or sets the type of the request.
        /// </summary>
        /// <value>The type of the request.</value>
        public CertificationRequestTypeEnum RequestType
        {
            get { return m_requestType; }
            set { m_requestType = value; }
        }
        /// <summary>
        /// Adds the certificate info element.
        /// </summary>
        /// <param name="infoElement">The info element.</param>
        public void AddCertificateInfoElement(CertificateInfoElement infoElement)
        {
            m_certificateInfoElemntList.Add(infoElement);
        }
        /// <summary>
        /// Gets the certificate info e lements.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetCertificateInfoELements()
        {
            // Returns the live list, which WriteCertificateInfo also reads through this getter.
            return m_certificateInfoElemntList;
        }
        /// <summary>
        /// Adds the profile attribute to override.
        /// </summary>
        /// <param name="profileAttribute">The profile attribute.</param>
        public void AddProfileAttributeToOverride(CertificationProfileAttribute profileAttribute)
        {
            m_ProfileAttributeList.Add(profileAttribute);
        }
        /// <summary>
        /// Gets the profile attributes to override.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetProfileAttributesToOverride()
        {
            // Returns the live list, which WriteProfileAttributes reads through this getter.
            return m_ProfileAttributeList;
        }

        #region Parsing
        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="reader">The response reader.</param>
        /// <returns></returns>
        public override Response ParseResponse(StreamReader reader)
        {
            // Whitespace nodes are dropped so that the positional lookup below lands on element
            // nodes; DTDs and external resolution are turned off before loading.
            XmlTextReader txtReader = new XmlTextReader(reader);
            txtReader.WhitespaceHandling = WhitespaceHandling.None;
            txtReader.DtdProcessing = DtdProcessing.Prohibit;
            txtReader.XmlResolver = null;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.XmlResolver = null;
            document.Load(txtReader);

            // Assumes the envelope's second child is the Body, with the reply element first inside
            // it, as in the layout Generate writes. The name check includes the prefix, so a reply
            // that uses other prefixes reaches the unknown-response exception. A root with fewer
            // than two children makes Item return null, and the chained access then throws.
            string respType = document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            switch (respType)
            {
                case "ns2:CertificateResponse":
                    CertificationResponse response = new CertificationResponse(document);
                    return response;

                case "SOAP:Fault":
                    throw new Exception("SOAP:Fault response");
            }
            throw new Exception("Unknown response from ADSS Service.");

        }
        #endregion
        #region Parsing
        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        public override Response ParseResponse(string response)
        {
            // LoadXml on an XmlDocument whose PreserveWhitespace is false keeps no insignificant
            // whitespace, so the positional lookup below sees the same nodes as the reader
            // overload does.
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(response);
            string respType = document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            switch (respType)
            {
                case "ns2:CertificateResponse":
                    CertificationResponse certificationResponse = new CertificationResponse(document);
                    return certificationResponse;
                case "SOAP:Fault":
                    throw new Exception("SOAP:Fault response");
            }
            throw new Exception("Unknown response from ADSS Service.");
        }
        public override Response ParseResponse(System.Xml.XmlDocument _document)
        {
            // Works on a document the caller has already loaded, so whitespace handling is
            // whatever that caller used; any whitespace nodes kept would shift the Item(1) lookup.
            string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            switch (respType)
            {
                case "ns2:CertificateResponse":
                    CertificationResponse response = new CertificationResponse(_document);
                    return response;
                case "SOAP:Fault":
                    throw new Exception("SOAP:Fault response");
            }
            throw new Exception("Unknown response from ADSS Service.");

        }
        #endregion
        #region ToXml
        /// <summary>
        /// Transforms this certification request object into xml.
        /// </summary>
        /// <returns></returns>
        public override XmlDocument ToXml()
        {
            XmlDocument rtnDocument = new XmlDocument();
            // Round-trips the generated string through LoadXml, so the document always matches
            // what Send would post at that moment.
            string request = this.Generate().ToString();
            rtnDocument.LoadXml(request);
            return rtnDocument;
        }
        #endregion

        /// <summary>
        /// The names, not the numbers, go on the wire, through GetStringFromRequestType.
        /// </summary>
        public enum CertificationRequestTypeEnum
        {
            CREATE = 0,
            CHANGE_PASSWORD = 1,
            DELETE = 2
        }
        /// <summary>
        /// Turned into ResponseItemID text by GetStringFromRespondWithItem.
        /// </summary>
        public enum CertificationRespondWithItemsEnum
        {
            CERTIFICATE = 0,
            PKCS_12 = 1,
            PKCS_7 = 2,
            EXPIRY_DATE = 3
        }

        #region Send

        public override Response Send(string url)
        {
            try
            {
                // Prepare web request...
                HttpWebRequest myWebRequest = (HttpWebRequest)WebRequest.Create(url);
                myWebRequest.Method = "POST";
                myWebRequest.ContentType = "text/xml";
                // Generates the envelope once, so the byte count and the body that is written come
                // from the same string.
                string requestString = this.Generate();

                // The length is counted in UTF-8 bytes, not characters, because a non-ASCII
                // character such as é takes two bytes. StreamWriter's default encoding is UTF-8
                // without a byte-order mark, so the written body matches this count.
                myWebRequest.ContentLength = new UTF8Encoding(false).GetByteCount(requestString);
                StreamWriter requestWriter = new StreamWriter(myWebRequest.GetRequestStream());
                requestWriter.Write(requestString);
                // Closing the writer flushes the body to the request stream and ends it before
                // GetResponse is called.
                requestWriter.Close();

                // Get response stream...
                HttpWebResponse myWebResponse = (HttpWebResponse)myWebRequest.GetResponse();
                if (myWebResponse == null)
                {
                    throw new Exception("Unable to send assembly request soap envelope.");
                }

                // Uses the same reader setup as the stream ParseResponse overload: no whitespace
                // nodes, no DTDs and no resolver.
                XmlTextReader txtReader = new XmlTextReader(myWebResponse.GetResponseStream());
                txtReader.WhitespaceHandling = WhitespaceHandling.None;
                txtReader.DtdProcessing = DtdProcessing.Prohibit;
                txtReader.XmlResolver = null;
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                try
                {
                    document.Load(txtReader);
                }
                finally
                {
                    // The response is closed once the load finishes or fails; the document has
                    // already been read into memory by then.
                    myWebResponse.Close();
                }

                // The same positional lookup as ParseResponse, with the same assumptions about the
                // Body's position and the ns2 and SOAP prefixes.
                String respType = document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
                switch (respType)
                {
                    case "SOAP:Fault":
                        // Unlike ParseResponse, a fault here ends in a null return rather than an
                        // exception.
                        break;
                    case "ns2:CertificateResponse":
                        CertificationResponse response = new CertificationResponse(document);
                        return response;
                }
                // Reached for a fault or for any reply name that is not matched, so callers must
                // check for null.
                return null;
            }
            catch (Exception e)
            {
                // Every failure, including the HTTP error that GetResponse raises for error status
                // codes, is rethrown wrapped with the original as its inner exception.
                throw new Exception("Unable to send assembly request soap envelope.", e);
            }
        }

        #endregion

        #region Generate

        /// <summary>
        /// Generates this instance.
        /// </summary>
        /// <returns></returns>
        private String Generate()
        {
            StringBuilder returnBuffer = new StringBuilder();

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = System.Text.Encoding.UTF8;

                // Writes into the StringBuilder, so the result is a .NET string; the UTF-8 setting
                // only affects the declaration text written below.
                XmlWriter certificationRequest = XmlWriter.Create(returnBuffer, settings);
                // Writes the declaration by hand as the first node, so the output starts with a
                // UTF-8 declaration whatever the target's own encoding is.
                certificationRequest.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
                certificationRequest.WriteStartElement("SOAP", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                // The Header is written empty; the reply parsers depend on Body being the second
                // child of Envelope.
                certificationRequest.WriteStartElement("SOAP", "Header", null);
                certificationRequest.WriteEndElement();
                certificationRequest.WriteStartElement("SOAP", "Body", null);
                // Declares the ns2 prefix on Body so that the CertificateRequest element and every
                // child element written with ns2 resolve to it.
                certificationRequest.WriteAttributeString("xmlns", "ns2", null, "http://www.dallanix.com/products/adss/protocol/shared/certification/xml");
                certificationRequest.WriteStartElement("ns2", "CertificateRequest", null);
                certificationRequest.WriteAttributeString("ProfileID", ProfileID);
                // RequestID comes from the Request base class.
                certificationRequest.WriteAttributeString("RequestID", RequestID);

                // This call order fixes the child order inside CertificateRequest: profile
                // attributes, certificate info, respond-with items, request type, originator info.
                // Only the request type is always present; each of the others is skipped when its
                // list is empty or the originator ID is empty.
                WriteProfileAttributes(certificationRequest);
                WriteCertificateInfo(certificationRequest);
                WriteRespondWithItems(certificationRequest);
                WriteRequestType(certificationRequest);
                WriteOriginatorInfo(certificationRequest);

                // The three closes end CertificateRequest, Body and Envelope in that order; a new
                // element written above must be closed inside its own writer method to keep this
                // balance.
                certificationRequest.WriteEndElement();
                certificationRequest.WriteEndElement();
                certificationRequest.WriteEndElement();
                certificationRequest.WriteEndDocument();
                certificationRequest.Flush();
                certificationRequest.Close();
            }
            catch (Exception e)
            {
                // Wraps any writer failure; when this happens the partial buffer is never
                // returned.
                throw new Exception("Unable to create signing request soap envelope", e);
            }
            return returnBuffer.ToString();
        }


        /// <summary>
        /// Writes the profile attributes.
        /// </summary>
        /// <param name="certificationRequest">The certification request.</param>
        private void WriteProfileAttributes(XmlWriter certificationRequest)
        {
            // Writes nothing at all, not even an empty wrapper, when no attributes were added.
            if (GetProfileAttributesToOverride().Count != 0)
            {
                certificationRequest.WriteStartElement("ns2", "ProfileAttributes", null);

                ArrayList attributesList = new ArrayList();
                attributesList = GetProfileAttributesToOverride();
                for (int i = 0; i < attributesList.Count; i++)
                {
                    CertificationProfileAttribute attribute = (CertificationProfileAttribute)attributesList[i];
                    certificationRequest.WriteStartElement("ns2", "ProfileAttribute", null);
                    certificationRequest.WriteStartElement("ns2", "AttributeID", null);
                    certificationRequest.WriteString(GetStringFromAttributeID(attribute.AttributeID));
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteStartElement("ns2", "AttributeValue", null);
                    // Every attribute's value is written as a SubjectDN holding one RDNEntry,
                    // whatever its AttributeID is.
                    certificationRequest.WriteStartElement("ns2", "SubjectDN", null);
                    certificationRequest.WriteStartElement("ns2", "RDNEntry", null);
                    certificationRequest.WriteStartElement("ns2", "RDN", null);
                    certificationRequest.WriteString(GetStringFromRDN(attribute.RDN));
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteStartElement("ns2", "RDNValue", null);
                    certificationRequest.WriteString(attribute.RDNValue);
                    certificationRequest.WriteEndElement();
                    // These four closes end RDNEntry, SubjectDN, AttributeValue and
                    // ProfileAttribute.
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteEndElement();
                }
                certificationRequest.WriteEndElement();
            }
        }
        /// <summary>
        /// Writes the certificate info.
        /// </summary>
        /// <param name="certificationRequest">The certification request.</param>
        private void WriteCertificateInfo(XmlWriter certificationRequest)
        {
            // As with the profile attributes, the CertificateInfo wrapper is left out when the
            // list is empty.
            if (GetCertificateInfoELements().Count != 0)
            {
                certificationRequest.WriteStartElement("ns2", "CertificateInfo", null);
                ArrayList elements = new ArrayList();
                elements = GetCertificateInfoELements();

                for (int i = 0; i < elements.Count; i++)
                {
                    CertificateInfoElement infoElement = (CertificateInfoElement)elements[i];

                    certificationRequest.WriteStartElement("ns2", "CertificateInfoElement", null);
                    certificationRequest.WriteStartElement("ns2", "ElementID", null);
                    certificationRequest.WriteString(GetStringFromInfoELementID(infoElement.ElementID));
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteStartElement("ns2", "CertificateElement", null);
                    // The three type checks are independent; an element whose type matches none of
                    // them gets an empty CertificateElement.
                    if (infoElement.ElementType == CertificateInfoElement.CertificateInfoElementTypeEnum.Base64Value)
                    {
                        certificationRequest.WriteStartElement("ns2", "Base64Value", null);
                        certificationRequest.WriteString(infoElement.ELementBase64Value.ToString());
                        certificationRequest.WriteEndElement();
                    }
                    if (infoElement.ElementType == CertificateInfoElement.CertificateInfoElementTypeEnum.StringValue)
                    {
                        certificationRequest.WriteStartElement("ns2", "StringValue", null);
                        certificationRequest.WriteString(infoElement.ElementStringValue);
                        certificationRequest.WriteEndElement();
                    }
                    if (infoElement.ElementType == CertificateInfoElement.CertificateInfoElementTypeEnum.DateValue)
                    {
                        certificationRequest.WriteStartElement("ns2", "DateValue", null);
                        // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss value with no time
                        // zone part.
                        certificationRequest.WriteString(infoElement.ElementDateValue.ToString("s"));
                        certificationRequest.WriteEndElement();
                    }
                    // Closes CertificateElement and then CertificateInfoElement.
                    certificationRequest.WriteEndElement();
                    certificationRequest.WriteEndElement();
                }
                certificationRequest.WriteEndElement();
            }

        }
        /// <summary>
        /// Writes the respond with items.
        /// </summary>
        /// <param name="certificationRequest">The certification request.</param>
        private void WriteRespondWithItems(XmlWriter certificationRequest)
        {
            // Reads the field directly; an empty list leaves out the RespondWith element.
            if (m_RespondWithList.Count != 0)
            {
                certificationRequest.WriteStartElement("ns2", "RespondWith", null);
                for (int i = 0; i < m_RespondWithList.Count; i++)
                {
                    certificationRequest.WriteStartElement("ns2", "ResponseItemID", null);
                    certificationRequest.WriteString(GetStringFromRespondWithItem((CertificationRespondWithItemsEnum)m_RespondWithList[i]));
                    certificationRequest.WriteEndElement();
                }
                certificationRequest.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the originator info.
        /// </summary>
        /// <param name="certificationRequest">The certification request.</param>
        private void WriteOriginatorInfo(XmlWriter certificationRequest)
        {
            // An empty originator ID leaves out the whole OriginatorInfo block, RespondAddress
            // included.
            if (this.OriginatorID != "")
            {
                certificationRequest.WriteStartElement("ns2", "OriginatorInfo", null);
                certificationRequest.WriteStartElement("ns2", "OriginatorID", null);
                certificationRequest.WriteString(this.OriginatorID);
                certificationRequest.WriteEndElement();
                certificationRequest.WriteStartElement("ns2", "RespondAddress", null);
                certificationRequest.WriteString(RespondAddress);
                certificationRequest.WriteEndElement();
                certificationRequest.WriteEndElement();
            }
        }
        /// <summary>
        /// Writes the type of the request.
        /// </summary>
        /// <param name="certificationRequest">The certification request.</param>
        private void WriteRequestType(XmlWriter certificationRequest)
        {
            // Always written, because RequestType always holds a value, set by the constructor.
            certificationRequest.WriteStartElement("ns2", "RequestType", null);
            certificationRequest.WriteString(GetStringFromRequestType(this.RequestType));
            certificationRequest.WriteEndElement();
        }
        /// <summary>
        /// Gets the string from attribute ID.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetStringFromAttributeID(CertificationProfileAttribute.AttributeIDEnum value)
        {
            // Each case returns the enum member's own name; a value outside the listed members
            // falls to the default.
            switch (value)
            {
                case CertificationProfileAttribute.AttributeIDEnum.CA_ALIAS:
                    return "CA_ALIAS";

                case CertificationProfileAttribute.AttributeIDEnum.KEY_SIZE:
                    return "KEY_SIZE";

                case CertificationProfileAttribute.AttributeIDEnum.KEY_TYPE:
                    return "KEY_TYPE";

                case CertificationProfileAttribute.AttributeIDEnum.SUBJECT_DN:
                    return "SUBJECT_DN";

                case CertificationProfileAttribute.AttributeIDEnum.VALIDITY_PERIOD:
                    return "VALIDITY_PERIOD";

                // An unmapped value gives an empty string, which turns into an empty AttributeID
                // element rather than an error.
                default:
                    return "";
            }
        }
        /// <summary>
        /// Gets the string from RDN.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetStringFromRDN(CertificationProfileAttribute.RDNEnum value)
        {
            // Turns the RDN into its short name; a value outside the seven cases is written as an
            // empty RDN element.
            switch (value)
            {
                case CertificationProfileAttribute.RDNEnum.C:
                    return "C";

                case CertificationProfileAttribute.RDNEnum.CN:
                    return "CN";

                case CertificationProfileAttribute.RDNEnum.E:
                    return "E";

                case CertificationProfileAttribute.RDNEnum.L:
                    return "L";

                case CertificationProfileAttribute.RDNEnum.O:
                    return "O";

                case CertificationProfileAttribute.RDNEnum.OU:
                    return "OU";

                case CertificationProfileAttribute.RDNEnum.S:
                    return "S";

                default:
                    return "";

            }
        }
        /// <summary>
        /// Gets the string from info ELement ID.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetStringFromInfoELementID(CertificateInfoElement.CertificateInfoElementIDEnum value)
        {
            // Turns the element ID into its name; an unmapped value gives an empty ElementID.
            switch (value)
            {
                case CertificateInfoElement.CertificateInfoElementIDEnum.ALIAS:
                    return "ALIAS";

                case CertificateInfoElement.CertificateInfoElementIDEnum.CERTIFICATE:
                    return "CERTIFICATE";

                case CertificateInfoElement.CertificateInfoElementIDEnum.EXPIRY_DATE:
                    return "EXPIRY_DATE";

                case CertificateInfoElement.CertificateInfoElementIDEnum.NEW_PASSWORD:
                    return "NEW_PASSWORD";

                case CertificateInfoElement.CertificateInfoElementIDEnum.PASSWORD:
                    return "PASSWORD";

                case CertificateInfoElement.CertificateInfoElementIDEnum.PKCS_12:
                    return "PKCS_12";

                case CertificateInfoElement.CertificateInfoElementIDEnum.PKCS_7:
                    return "PKCS_7";

                default:
                    return "";

            }
        }
        /// <summary>
        /// Gets the string from respond with item.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetStringFromRespondWithItem(CertificationRespondWithItemsEnum value)
        {
            // Turns each respond-with item into its name; an unmapped value gives an empty
            // ResponseItemID.
            switch (value)
            {
                case CertificationRespondWithItemsEnum.CERTIFICATE:
                    return "CERTIFICATE";

                case CertificationRespondWithItemsEnum.EXPIRY_DATE:
                    return "EXPIRY_DATE";

                case CertificationRespondWithItemsEnum.PKCS_12:
                    return "PKCS_12";

                case CertificationRespondWithItemsEnum.PKCS_7:
                    return "PKCS_7";

                default:
                    return "";

            }
        }
        /// <summary>
        /// Gets the string from request type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetStringFromRequestType(CertificationRequestTypeEnum value)
        {
            // Turns the request type into its name; an unmapped value gives an empty RequestType
            // element.
            switch (value)
            {
                case CertificationRequestTypeEnum.CHANGE_PASSWORD:
                    return "CHANGE_PASSWORD";

                case CertificationRequestTypeEnum.CREATE:
                    return "CREATE";

                case CertificationRequestTypeEnum.DELETE:
                    return "DELETE";

                default:
                    return "";

            }
        }
        #endregion

    }
}
