/*
 * Holds the settings for a signature request and reads the XML replies to signing and verification
 * requests. ProfileAttribute keeps optional signing settings and writes each one that is set as an
 * ns4 ProfileAttribute element with an AttributeID and a typed value. VerificationResponse and
 * EmptySignatureFieldResponse each take an already parsed XmlDocument, store it, and run Parse
 * from the constructor. Parse finds the response element by position, as the first child of the
 * root's second child. It then copies attributes and child text into fields, so the object is
 * fully filled once construction returns. ToXml hands back the stored document unchanged.
 * VerificationResponse also builds a list of VerifyInfo objects, each carrying ResponseItem
 * entries.
 */
using System;
using System.Collections;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;


namespace Dallanix.ADSS.Client
{
    /// <summary>
    /// Signing settings sent with a request; every member starts unset (null strings, zero enums),
    /// and WriteProfileAttributes writes only the members that differ from that default.
    /// </summary>
    public class ProfileAttribute
    {
        /// <summary>
        /// ENVELOPED is the first member, so it has value 0 and is also the default of an unset
        /// field; WriteProfileAttributes cannot tell the two apart and writes neither.
        /// </summary>
        public enum DocSigRelationShip
        {
            ENVELOPED,
            ENVELOPING,
            DETACHED
        };
        /// <summary>
        /// Numbering starts at 1 so that 0 stays free to mean "no area chosen"; for example CENTER
        /// is 3 and BOTTOMRIGHT is 5.
        /// </summary>
        public enum SIGNING_AREA
        {
            TOPLEFT = 1, TOPRIGHT, CENTER, BOTTOMLEFT, BOTTOMRIGHT

        };
        /// <summary>
        /// String fields left null are omitted from the XML, while an empty string still produces
        /// an element whose value is empty.
        /// </summary>
        string _signingReason;
        string _signingLocation;
        string _signingField;
        string _signingPage;
        SIGNING_AREA _signingArea;
        string _visibility;
        string _contactInfo;
        /// <summary>
        /// Sent as a Base64Value element, so it must already hold base64 text; WriteString does not
        /// encode it.
        /// </summary>
        string _handSignature;
        /// <summary>
        /// Like _handSignature, this is written verbatim into a Base64Value element and must
        /// already be base64 text.
        /// </summary>
        string _companyLogo;
        DocSigRelationShip _docSigRelation;
        public DocSigRelationShip DocSigRelation
        {
            get { return _docSigRelation; }
            set { _docSigRelation = value; }
        }
        public string SigningReason
        {
            get { return _signingReason; }
            set { _signingReason = value; }
        }

        public string SigningLocation
        {
            get { return _signingLocation; }
            set { _signingLocation = value; }
        }
        public string SigningField
        {
            get { return _signingField; }
            set { _signingField = value; }
        }

        public string SigningPage
        {
            get { return _signingPage; }
            set { _signingPage = value; }
        }

        public SIGNING_AREA SigningArea
        {
            get { return _signingArea; }
            set { _signingArea = value; }
        }
        public string Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }
        public string ContactInfo
        {
            get { return _contactInfo; }
            set { _contactInfo = value; }
        }
        public string HandSignature
        {
            get { return _handSignature; }
            set { _handSignature = value; }
        }
        public string CompanyLogo
        {
            get { return _companyLogo; }
            set { _companyLogo = value; }
        }

        /// <summary>
        /// Writes one ProfileAttribute element per set member, in a fixed order: relationship,
        /// area, contact info, field, location, page, reason, visibility, logo, then hand
        /// signature. No namespace URI is passed, so the ns4 prefix must already be declared by an
        /// enclosing element that the caller has written. Each element has the shape
        /// ProfileAttribute &gt; AttributeID (the name) + AttributeValue &gt; StringValue or
        /// Base64Value (the value).
        /// </summary>
        internal void WriteProfileAttributes(XmlWriter xmlWriter)
        {
            // Only ENVELOPING or DETACHED pass this test; the value goes out as the enum member
            // name, e.g. "DETACHED".
            if (DocSigRelation != 0)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("DOCUMENT_SIGNATURE_RELATIONSHIP");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(DocSigRelation.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            // The area is sent as its number, not its name: TOPRIGHT becomes "2".
            if (SigningArea != 0)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("SIGNING_AREA");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(((int)SigningArea).ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            // Each of the string members below is skipped only when null, and WriteString escapes
            // any markup characters in the value.
            if (ContactInfo != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("CONTACT_INFO");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(ContactInfo);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (SigningField != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("SIGNING_FIELD");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(SigningField);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (SigningLocation != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("SIGNING_LOCATION");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(SigningLocation);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (SigningPage != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("SIGNING_PAGE");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(SigningPage);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (SigningReason != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("SIGNING_REASON");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(SigningReason);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (Visibility != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("VISIBILITY");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "StringValue", null);
                xmlWriter.WriteString(Visibility);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            // The two image-like values use Base64Value instead of StringValue; the rest of the
            // element shape is the same.
            if (CompanyLogo != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("COMPANY_LOGO");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "Base64Value", null);
                xmlWriter.WriteString(CompanyLogo);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            if (HandSignature != null)
            {
                xmlWriter.WriteStartElement("ns4", "ProfileAttribute", null);
                xmlWriter.WriteStartElement("ns4", "AttributeID", null);
                xmlWriter.WriteString("HAND_SIGNATURE");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ns4", "AttributeValue", null);
                xmlWriter.WriteStartElement("ns4", "Base64Value", null);
                xmlWriter.WriteString(HandSignature);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
        }
    }

    #region VerificationResponse

    /// <summary>
    /// Reply to a verification request. It is filled entirely by Parse during construction, and
    /// fields that have no matching element keep the defaults set below.
    /// </summary>
    public class VerificationResponse : Response
    {
        /// <summary>
        /// Left null only until Parse runs; Parse always assigns it either the SV or the CV
        /// constant.
        /// </summary>
        string _ReponseType;
        string _VASID = "";
        string _CertificateQualityLevel = "";
        string _SignatureQualityLevel = "";
        string _TimeInstant = "";
        string _Version = "";
        string _OriginatorID = "";
        string _RespondAddress = "";
        /// <summary>
        /// "OTHER" remains when the reply carries no ResultMajor or ResultMinor element.
        /// </summary>
        string _ResultMajor = "OTHER";
        string _ResultMinor = "OTHER";
        Int32 _ErrorCode = 0;
        string _OverallAssertionStatus = "";
     
        /// <summary>
        /// Receives one VerifyInfo per VerifyInfo element, in document order, appended by
        /// GetVerifyInfo.
        /// </summary>
        ArrayList _VerifyInfoList = new ArrayList();
        /// <summary>
        /// The initial empty document is replaced by the constructor argument, and ToXml returns
        /// that argument.
        /// </summary>
        XmlDocument _Document = new XmlDocument();

        /// <summary>
        /// Parsing happens here, so any malformed input makes the constructor throw, for example a
        /// NullReferenceException when a required attribute is missing.
        /// </summary>
        public VerificationResponse(XmlDocument document)
        {
            this._Document = document;
            Parse(this._Document);
        }
        public string ResponseType
        {
            get
            {
                return _ReponseType;
            }
            set
            {
                _ReponseType = value;
            }
        }
        public string VASID
        {
            get
            {
                return _VASID;
            }
            set
            {
                _VASID = value;
            }
        }
        public string CertificateQualityLevel
        {
            get
            {
                return _CertificateQualityLevel;
            }
            set
            {
                _CertificateQualityLevel = value;
            }
        }
        public string SignatureQualityLevel
        {
            get
            {
                return _SignatureQualityLevel;
            }
            set
            {
                _SignatureQualityLevel = value;
            }
        }
        public string TimeInstant
        {
            get
            {
                return _TimeInstant;
            }
            set
            {
                _TimeInstant = value;
            }
        }
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }
        public string OriginatorID
        {
            get
            {
                return _OriginatorID;
            }
            set
            {
                _OriginatorID = value;
            }
        }
        public string RespondAddress
        {
            get
            {
                return _RespondAddress;
            }
            set
            {
                _RespondAddress = value;
            }
        }
        public string ResultMajor
        {
            get
            {
                return _ResultMajor;
            }
            set
            {
                _ResultMajor = value;
            }
        }
        public string ResultMinor
        {
            get
            {
                return _ResultMinor;
            }
            set
            {
                _ResultMinor = value;
            }
        }
        public Int32 ErrorCode
        {
            get
            {
                return _ErrorCode;
            }
            set
            {
                _ErrorCode = value;
            }
        }
        public string OverallAssertionStatus
        {
            get
            {
                return _OverallAssertionStatus;
            }
            set
            {
                _OverallAssertionStatus = value;
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy; any change a caller makes shows up in later
        /// calls.
        /// </summary>
        public ArrayList GetVerifyInfoList()
        {
            return _VerifyInfoList;
        }

        /// <summary>
        /// Reads the response element's ResponseID and ResponseType attributes, then walks its
        /// direct children, dispatching on LocalName so that namespace prefixes on these children
        /// are ignored. If an element repeats, the last one wins.
        /// </summary>
        protected override void Parse(XmlDocument doc)
        {
            this._Document = doc;
            // The lookup is purely positional: the root's second child, then that child's first
            // child. Any other node in those positions, such as a comment, shifts the path. A
            // missing index makes Item return null, and the next access then throws.
            XmlNode SignResponseNode = this._Document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);
            XmlAttributeCollection SignResponseElements = SignResponseNode.Attributes;
            // Both attributes are required; a missing one gives a null indexer result and the
            // .Value access throws.
            this.ResponseID = SignResponseElements["ResponseID"].Value;
            string strRespType = SignResponseElements["ResponseType"].Value;
            // Only the exact text "SV" selects the SV type; every other value, including different
            // casing, becomes CV.
            if (strRespType == "SV")
            {
                _ReponseType = Response.RESPONSE_TYPE_SV;
            }
            else
            {
                _ReponseType = Response.RESPONSE_TYPE_CV;
            }
           
            XmlNodeList childNodes = SignResponseNode.ChildNodes;

            foreach (XmlNode signResponseChildNode in childNodes)
            {
                switch (signResponseChildNode.LocalName)
                {
                    case "VASID":
                        {
                            this._VASID = signResponseChildNode.InnerText;
                            break;
                        }

                    case "QualityLevelResponse":
                        {
                            GetQualityLevelResponse(signResponseChildNode);
                            break;
                        }
                    case "TimeInstant":
                        {
                            _TimeInstant = signResponseChildNode.InnerText;
                            break;
                        }
                    case "Version":
                        {
                            _Version = signResponseChildNode.InnerText;
                            break;
                        }
                    case "OriginatorInfo":
                        {
                            GetOriginatorInfo(signResponseChildNode);
                            break;
                        }
                    case "ResultMajor":
                        {
                            GetResultMajor(signResponseChildNode);
                            break;
                        }
                    case "ResultMinor":
                        {
                            GetResultMinor(signResponseChildNode);
                            break;
                        }
                    
                    // Convert.ToInt32 throws FormatException for empty or non-numeric text and
                    // OverflowException for numbers outside the Int32 range, so a bad ErrorCode
                    // aborts construction.
                    case "ErrorCode":
                        {
                            string ErrorCode = signResponseChildNode.InnerText;
                            _ErrorCode = Convert.ToInt32(ErrorCode);
                            break;
                        }
                    case "ContentsVerifyResult":
                        {                           
                            GetContentsVerifyResult(signResponseChildNode);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Matching in this helper and the ones below uses the qualified Name, not LocalName, so
        /// these inner children are recognised only when they have no prefix.
        /// </summary>
        private void GetQualityLevelResponse(XmlNode xmlNode)
        {
            XmlNodeList qualityLevelResponseChildNodes = xmlNode.ChildNodes;
            foreach (XmlNode node in qualityLevelResponseChildNodes)
            {
                switch (node.Name)
                {
                    case "CertificateQualityLevel":
                        _CertificateQualityLevel = node.InnerText;
                        break;
                    case "SignatureQualityLevel":
                        _SignatureQualityLevel = node.InnerText;
                        break;

                }
            }


        }
        private void GetOriginatorInfo(XmlNode xmlNode)
        {
            XmlNodeList signResponseChildNodes = xmlNode.ChildNodes;
            foreach (XmlNode node in signResponseChildNodes)
            {
                switch (node.Name)
                {
                    case "OriginatorID":
                        _OriginatorID = node.InnerText;
                        break;
                    case "RespondAddress":
                        _RespondAddress = node.InnerText;
                        break;
                }
            }
        }
        /// <summary>
        /// The whole InnerText is kept, so any nested elements have their text joined together.
        /// </summary>
        private void GetResultMajor(XmlNode xmlNode)
        {
           
                _ResultMajor = xmlNode.InnerText;
          
        }
        private void GetResultMinor(XmlNode xmlNode)
        {
           
                _ResultMinor = xmlNode.InnerText;
           
        }

        /// <summary>
        /// Handles each ContentVerifyInfo child. Its OverallAssertionStatus attribute is required,
        /// and with several such children the last one decides the stored status. Inside it,
        /// VerifyInfo elements are parsed and added to the list, while a Reason element's text goes
        /// to the inherited ErrorMessage.
        /// </summary>
        private void GetContentsVerifyResult(XmlNode xmlNode)
        {
            XmlNodeList signResponseChildNodes = xmlNode.ChildNodes;
            foreach (XmlNode elementNode in signResponseChildNodes)
            {
                switch (elementNode.Name)
                {
                    case "ContentVerifyInfo":
                        XmlAttributeCollection ContentVerifyInfo = elementNode.Attributes;
                        string OverallAssertionStatus = ContentVerifyInfo["OverallAssertionStatus"].Value;
                        // Only the exact value "Trusted" maps to the trusted constant; anything
                        // else, such as "Untrusted" or an empty string, becomes NotTrusted.
                        if(OverallAssertionStatus == "Trusted")
                            _OverallAssertionStatus = Response.CONTENT_STATUS_Trusted;
                        else
                            _OverallAssertionStatus =Response.CONTENT_STATUS_NotTrusted;

                        XmlNodeList ContentVerifyInfoNodes = elementNode.ChildNodes;
                        foreach (XmlNode verifyInfoNode in ContentVerifyInfoNodes)
                        {
                            switch (verifyInfoNode.Name)
                            {
                                case "VerifyInfo":
                                    GetVerifyInfo(verifyInfoNode);
                                    break;
                                case "Reason":
                                    this.ErrorMessage = verifyInfoNode.InnerText;
                                    break;
                            }

                        }
                        break;
                    
                }
            }
        }
        /// <summary>
        /// Builds one VerifyInfo from a VerifyInfo element and appends it to _VerifyInfoList only
        /// after all of its children are processed. The AssertionStatus and Id attributes must both
        /// be present.
        /// </summary>
        private void GetVerifyInfo(XmlNode xmlNode2)
        {
            VerifyInfo Info = new VerifyInfo();
            XmlAttributeCollection verifyInfoAttributes = xmlNode2.Attributes;
            string AssertionStatus = verifyInfoAttributes["AssertionStatus"].Value;
            Info.ID = verifyInfoAttributes["Id"].Value;
            // A status other than these three exact strings leaves Info.AssertionStatus at
            // whatever value VerifyInfo gives it by default.
            if (AssertionStatus == "Valid")
                Info.AssertionStatus =Response.SIGNATURE_STATUS_Valid;
            else if (AssertionStatus == "Invalid")
                Info.AssertionStatus = Response.SIGNATURE_STATUS_Invalid;
            else if (AssertionStatus == "Indeterminate")
                Info.AssertionStatus = Response.SIGNATURE_STATUS_Indeterminate;

            XmlNodeList verifyInfoChildNodes = xmlNode2.ChildNodes;
            foreach (XmlNode verifyInfoChildNode in verifyInfoChildNodes)
            {
                switch (verifyInfoChildNode.Name)
                {
                    // Each child here must be an element with an Id attribute; a text node has no
                    // attribute collection, and the indexer call then throws.
                    case "SignatureAuxInfo":
                        XmlNodeList signatureAuxInfoItems = verifyInfoChildNode.ChildNodes;
                        foreach (XmlNode auxInfoItemNode in signatureAuxInfoItems)
                        {
                            ResponseItem item = new ResponseItem();
                            XmlAttributeCollection auxInfoItemAttributes = auxInfoItemNode.Attributes;
                            string ID = auxInfoItemAttributes["Id"].Value;
                            item.ID = ID;
                            // The Id only sets ItemValueType as a label. An Id not in this table
                            // leaves it unset, and the value itself is read below from the first
                            // child's element name, independent of this label.
                            switch (ID)
                            {
                                case "KeyValue":
                                    item.ItemValueType = "Base64Value";
                                    break;
                                case "X509CertificateChain":
                                    item.ItemValueType = "Certificate";
                                    break;
                                case "X509CRL":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "SKI":
                                    item.ItemValueType = "Base64Value";
                                    break;
                                case "OCSP":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "Timestamp":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "SignHash":
                                    item.ItemValueType = "Base64Value";
                                    break;
                                case "ContentHash":
                                    item.ItemValueType = "Base64Value";
                                    break;
                                case "SignatureQualityLevel":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "CertificateQualityLevel":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "KeyUsage":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "ExtendedKeyUsage":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "BasicConstraints":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "ValidFrom":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "ValidTo":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "CertificateSerialNumber":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "IssuerName":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "CRLUrl":
                                    item.ItemValueType = "StringValue";
                                    break;
                                case "CRLNumber":
                                    item.ItemValueType = "IntValue";
                                    break;
                            }
                                                        
                            // The item must have at least one child node, otherwise FirstChild is
                            // null and .Name throws. For example, Id "CRLNumber" with
                            // <IntValue>42</IntValue> yields ItemValueType "IntValue" and IntValue
                            // 42.
                            XmlNode node1 = auxInfoItemNode.FirstChild;
                            switch (node1.Name)
                            {
                                case "StringValue":
                                    // The scalar cases store the InnerText of the whole item, not
                                    // just of node1, so text from any sibling elements would be
                                    // appended.
                                    item.StringValue = auxInfoItemNode.InnerText;
                                    break;
                                case "Base64Value":
                                    item.Base64Val = auxInfoItemNode.InnerText;
                                    break;
                                case "Value":
                                    item.Value = auxInfoItemNode.InnerText;
                                    break;
                                case "IntValue":
                                    // Non-numeric or out-of-range text throws here, just as for
                                    // ErrorCode.
                                    item.IntValue = Convert.ToInt32(auxInfoItemNode.InnerText);
                                    break;
                                case "Certificate":
                                    // Each child of the Certificate element adds its text as one
                                    // chain entry, in document order.
                                    XmlNodeList certChain = node1.ChildNodes;
                                    foreach (XmlNode node in certChain)
                                    {
                                        item.AddCertificateIntoChain(node.InnerText);
                                    }
                                    break;
                            }
                            Info.AddRespondItem(item);
                        }
                        break;
                    // Reads the update times from ValidityInfo and the certificate text from a
                    // sibling Certificate element; a repeated element overwrites the earlier
                    // value.
                    case "CertificateValidityInfo":
                        XmlNodeList CertificateValidityInfoNodes = verifyInfoChildNode.ChildNodes;
                        foreach (XmlNode node in CertificateValidityInfoNodes)
                        {
                            if (node.Name == "ValidityInfo")
                            {
                                XmlNodeList ChildNode = node.ChildNodes;
                                foreach (XmlNode node0 in ChildNode)
                                {
                                    if (node0.Name == "ThisUpdate")
                                    {
                                        Info.ThisUpdate = node0.InnerText;
                                    }
                                    if (node0.Name == "NextUpdate")
                                    {
                                        Info.NextUpdate = node0.InnerText;
                                    }
                                }
                            }
                            if (node.Name == "Certificate")
                            {
                                Info.certificate = node.InnerText;
                            }

                        }

                        break;
                    
                    case "FailureReason":
                        Info.FailureReason = verifyInfoChildNode.InnerText;
                        break;
                    case "Name":
                        Info.Name = verifyInfoChildNode.InnerText;
                        break;
                    // ValidDate and ValidTime are stored as raw text; no date parsing happens
                    // here.
                    case "HistoricalValidation":
                        XmlNodeList VnodeChildNodes = verifyInfoChildNode.ChildNodes;
                        foreach (XmlNode node in VnodeChildNodes)
                        {
                            if (node.Name == "ValidDate")
                            {
                                Info.ValidDate = node.InnerText;
                            }
                            if (node.Name == "ValidTime")
                            {
                                Info.ValidTime = node.InnerText;
                            }
                                
                        }
                        break;
                }
            }

            _VerifyInfoList.Add(Info);
            
        }

        /// <summary>
        /// Returns the same document passed to the constructor, not one rebuilt from the
        /// properties, so setting a property does not change this output.
        /// </summary>
        public override XmlDocument ToXml()
        {
            return this._Document;
        }
    }
    #endregion

    #region SigningException

    /// <summary>
    /// Exception that carries only a message; it adds nothing to System.Exception.
    /// </summary>
    public class SigningException : System.Exception
    {
        public SigningException(string message)
            : base(message) { }
    }

    #endregion

    #region EmptySignatureFieldResponse

    /// <summary>
    /// Reply to an empty-signature-field request. As with VerificationResponse, all parsing happens
    /// in the constructor, and values that are absent stay as empty strings.
    /// </summary>
    public class EmptySignatureFieldResponse : Response
    {
        string _ProfileID;
        XmlDocument _Document;
        string _Message;
        string res_Document;
        /// <summary>
        /// The fields are set to "" before Parse runs, so a missing attribute or child reads back
        /// as an empty string rather than null.
        /// </summary>
        public EmptySignatureFieldResponse(XmlDocument xmlDocument)
        {
            _ProfileID = "";
            _Message = "";
            res_Document = "";
            _Request_ID = "";
            // This new document is replaced on the next line; ToXml returns the caller's document.
            this._Document = new XmlDocument();
            this._Document = xmlDocument;
            this.Parse(xmlDocument);
        }


        public override XmlDocument ToXml()
        {
            return _Document;
        }

        public string ProfileID
        {
            get { return _ProfileID; }
            set { _ProfileID = value; }
        }
        string _Request_ID;
        public string RequestID
        {
            get { return _Request_ID; }
            set { _Request_ID = value; }
        }

        public string message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        /// <summary>
        /// Holds the text content of the reply's Document element; this is separate from the
        /// XmlDocument that ToXml returns.
        /// </summary>
        public string Document
        {
            get { return res_Document; }
            set { res_Document = value; }
        }

        /// <summary>
        /// Uses the same positional path as VerificationResponse to reach the response element. It
        /// then reads its attributes and its Message and Document children.
        /// </summary>
        protected override void Parse(XmlDocument xmlDocument)
        {
            XmlNode eSignResponse = xmlDocument.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);
            XmlAttributeCollection eSignRess = eSignResponse.Attributes;

            // Attributes are matched by exact qualified name and only with the ns2 or ns4 prefix,
            // so an unprefixed ProfileID, or one with another prefix, is ignored. ResponseStatus
            // is stored in the inherited property.
            for (int i = 0; i < eSignRess.Count; i++)
            {
                string str = eSignRess.Item(i).Name;
                switch (str)
                {
                    case "ns2:ProfileID":
                    case "ns4:ProfileID":
                        _ProfileID = eSignRess.Item(i).Value;
                        break;
                    case "ns2:ResponseStatus":
                    case "ns4:ResponseStatus":
                        ResponseStatus = eSignRess.Item(i).Value;
                        break;
                    case "ns2:RequestID":
                    case "ns4:RequestID":
                        _Request_ID = eSignRess.Item(i).Value;
                        break;
                }
            }

            XmlNodeList childNodes = eSignResponse.ChildNodes;

            // Children are matched by LocalName, so prefixes do not matter here, unlike for the
            // attributes above; a repeated element keeps its last value.
            foreach (XmlNode node in childNodes)
            {
                switch (node.LocalName)
                {
                    case "Message":
                        message = node.InnerText;
                        break;
                    case "Document":
                        Document = node.InnerText;
                        break;
                }
            }
        }

    }

    #endregion
}
