/*
 * Builds a SOAP verification request from the properties set on the object and the signature
 * entries added to it, posts it over HTTP, and turns the reply into a VerificationResponse.
 * Generate is the single serializer: ToXml and Send both call it, so the XML always reflects the
 * property values at the time of the call. Generate writes the envelope skeleton and delegates
 * each section to a Write* helper, in the order the elements must appear. The helpers read
 * inherited settings and the list of SignatureInfo objects. The parse paths all expect the body
 * element at a fixed position under the root, and return null for any reply that is not a
 * recognized verification response.
 */
using System;
using static Dallanix.ADSS.Client.ADSSUtils;
using System.Xml;
using System.IO;
using System.Collections;
using System.Net;
using System.Text;


namespace Dallanix.ADSS.Client
{
	/// <summary>
	///	This class contains methods that build and send a signature verification request 
	///	to ADSS Server, as well as methods that process the response received.
	/// </summary>
	
	public class SignatureVerificationRequest: VerificationRequest
	{
		/// <summary>
		/// Holds the payload emitted inside vas:Base64Value, but only when ContentsType is
		/// Base64Value and this string is non-empty.
		/// </summary>
		private string m_base64Contents = "";
		/// <summary>
		/// Holds the payload emitted as CDATA inside vas:XML, but only when ContentsType is XML and
		/// this string is non-empty.
		/// </summary>
		private string m_xmlContents = "";
		/// <summary>
		/// A non-empty value here is the only switch that turns on the request-level ContentHash
		/// element.
		/// </summary>
		private string m_hashInfo = "";
		private string m_hashAlgo = "";
        /// <summary>
        /// Always written into OriginatorInfo, even when empty, so the RespondAddress element is
        /// present in every request.
        /// </summary>
        private string _RespondAddress = "";
        /// <summary>
        /// Defaults to OTHER, which leaves out the whole ContentInfo block until a caller picks
        /// another type.
        /// </summary>
        private ContentTypeEnum m_ContentType = ContentTypeEnum.OTHER;
		/// <summary>
		/// Holds SignatureInfo objects in insertion order, and each one becomes one
		/// vas:SignatureInfo element. Entries are cast back to SignatureInfo when written.
		/// </summary>
		private System.Collections.ArrayList m_Signatures = new System.Collections.ArrayList();


        /// <summary>
        /// The base constructor takes the originator before the version, so the arguments are
        /// reordered here relative to this constructor's own parameter list.
        /// </summary>
        public SignatureVerificationRequest(string TransactionId, string version, string OriginatorId, DateTime timeInstant)
			:base(TransactionId, OriginatorId, version, timeInstant)
		{
		}

		public string Base64Contents
		{
			get
			{
				return m_base64Contents;
			}
			set
			{
				m_base64Contents = value;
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
		public string XmlContents
		{
			get
			{
				return m_xmlContents;
			}
			set
			{
				m_xmlContents = value;
			}
		}

		public string HashAlgorithm
		{
			get
			{
				return m_hashAlgo;
			}
			set
			{
				m_hashAlgo = value;
			}
		}
		public string HashInfo
		{
			get
			{
				return m_hashInfo;
			}
			set
			{
				m_hashInfo = value;
			}
		}
		public ContentTypeEnum ContentsType
		{
			get
			{
				return m_ContentType;
			}
			set
			{
				m_ContentType = value;
			}
		}
		/// <summary>
		/// Only Base64Value and XML produce a content payload. URI still emits an empty Content
		/// element, and OTHER suppresses ContentInfo entirely.
		/// </summary>
		public enum ContentTypeEnum
		{
			Base64Value,
			XML,
			URI,
			OTHER,
		}
		/// <summary>
		/// Appends without checking for duplicates, so adding the same object twice makes it appear
		/// twice in the request.
		/// </summary>
		public void AddSignatureInfo(SignatureInfo info)
		{
			m_Signatures.Add(info);
		}
		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it show up in the next
		/// Generate call.
		/// </summary>
		public System.Collections.ArrayList GetSignatures()
		{
			return m_Signatures;
		}
		/// <summary>
		/// Serializes to a string first and then parses it back, so the returned document is
		/// independent of this object after the call.
		/// </summary>
		public override XmlDocument ToXml()
		{
			XmlDocument xdoc = new XmlDocument();
            string _xmlRequestStr = Generate();
            xdoc.LoadXml(_xmlRequestStr);
			return xdoc;
		}
		/// <summary>
		/// Expects the reply's root to have the SOAP body as its second child (after the header),
		/// with the operation element as the body's first child. The element name comparison uses
		/// the qualified name, so a fault is recognized only when its prefix is exactly SOAP. A
		/// VerifyResponse whose ResponseType is anything other than SV or CV yields null, as does
		/// any other element name.
		/// </summary>
		public override Response ParseResponse(XmlDocument _document)
		{
			VerificationResponse _verificationResponse = null;
			string _tagname = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch (_tagname)
			{
				case "VerifyResponse":
					XmlAttributeCollection _attributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;
					if (_attributes["ResponseType"].Value == "SV" || _attributes["ResponseType"].Value == "CV")
					{
						_verificationResponse = new VerificationResponse(_document);
					}
					return _verificationResponse;
				
				case "SOAP:Fault":
					throw (new Exception("SOAP:Fault response"));
			}
			return null;
		}
		/// <summary>
		/// Turning off whitespace handling stops whitespace text nodes from taking child positions
		/// 0 and 1, which the fixed Item(1)/Item(0) lookup depends on. Clearing the resolver stops
		/// the reader from fetching external resources such as DTDs.
		/// </summary>
		public override Response ParseResponse(StreamReader reader)
		{
			XmlTextReader _reader = new XmlTextReader(reader);
			_reader.WhitespaceHandling = WhitespaceHandling.None;
			_reader.XmlResolver = null;
			XmlDocument _document = new XmlDocument();
			_document.Load(_reader);
			string _tagname = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			VerificationResponse _verificationResponse = null;
			switch (_tagname)
			{
				case "VerifyResponse":
					XmlAttributeCollection _attributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;
					if (_attributes["ResponseType"].Value == "SV" || _attributes["ResponseType"].Value == "CV")
					{
						_verificationResponse = new VerificationResponse(_document);
					}
					return _verificationResponse;
				
				case "SOAP:Fault":
					throw (new Exception("SOAP:Fault response"));
			}
			return null;
		}
		/// <summary>
		/// LoadXml leaves PreserveWhitespace at its default of false, so indentation between
		/// elements does not shift the child indexes used below.
		/// </summary>
		public override Response ParseResponse(string response)
		{
			VerificationResponse _verificationResponse = null;
			XmlDocument _document = new XmlDocument();
			_document.XmlResolver = null;
			_document.LoadXml(response);
			string _tagname = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch (_tagname)
			{
				case "VerifyResponse":
					XmlAttributeCollection _attributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;
					if (_attributes["ResponseType"].Value == "SV" || _attributes["ResponseType"].Value == "CV")
					{
						_verificationResponse = new VerificationResponse(_document);
					}
					return _verificationResponse;
				
				case "SOAP:Fault":
					throw (new Exception("SOAP:Fault response"));
			}
			return null;
		}

		/// <summary>
		/// Any failure inside the try block, including the SOAP:Fault exception raised below,
		/// reaches the caller wrapped in one outer exception with the original kept as the inner
		/// exception.
		/// </summary>
		public override Response Send(string url)
		{
			try 
			{
				HttpWebRequest _webrequest = (HttpWebRequest) WebRequest.Create(url);
				_webrequest.Method = "POST";
				_webrequest.ContentType = "text/xml";
                string _xmlRequestStr = Generate();
                // The content length is computed as UTF-8 bytes, which matches the StreamWriter
                // below because StreamWriter(Stream) writes UTF-8 without a byte-order mark. For
                // example, a request containing one two-byte character counts one more byte than
                // its character length.
                _webrequest.ContentLength = Encoding.UTF8.GetByteCount(_xmlRequestStr);
				StreamWriter _requestStream = new StreamWriter(_webrequest.GetRequestStream());
                _requestStream.Write(_xmlRequestStr);
				// Closing the writer flushes the body to the request stream, and this must happen
				// before GetResponse is called.
				_requestStream.Close();

				HttpWebResponse _webresponse = (HttpWebResponse)_webrequest.GetResponse();
				if (_webresponse == null)
				{
					throw new Exception("Unable to send assembly request soap envelope.");
				}
				XmlTextReader _reader = new XmlTextReader(_webresponse.GetResponseStream());
				_reader.WhitespaceHandling = WhitespaceHandling.None;
				_reader.XmlResolver = null;
				XmlDocument _document = new XmlDocument();
				try
				{
					_document.Load(_reader);
				}
				finally
				{
					// The response is closed whether or not loading succeeds. Everything after
					// this point works only on the in-memory document.
					_webresponse.Close();
				}
				string _tagname = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
				VerificationResponse _verificationResponse = null;
				switch (_tagname)
				{
					case "VerifyResponse":
						XmlAttributeCollection _attributes = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Attributes;
						if (_attributes["ResponseType"].Value == "SV" || _attributes["ResponseType"].Value == "CV")
						{
							_verificationResponse = new VerificationResponse(_document);
						}
						return _verificationResponse;
				
					case "SOAP:Fault":
						throw (new Exception("SOAP:Fault response"));
				}
				return null;
			}
			catch(Exception exception)
			{
				throw(new Exception("Unable to send assembly request soap envelope.", exception));
			}
		}
		/// <summary>
		/// Writes into a StringBuilder, so the Encoding setting does not change the produced
		/// string. The UTF-8 declaration is written explicitly instead. The Write* helpers are
		/// called while VerifyRequest is open, and their order fixes the element order in the
		/// output.
		/// </summary>
		private string Generate()
		{
			StringBuilder sb = new StringBuilder();
			try 
			{
				XmlWriterSettings _settings = new XmlWriterSettings();
				_settings.Encoding = Encoding.UTF8;
				XmlWriter _stream = XmlWriter.Create(sb, _settings);
				_stream.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
				_stream.WriteStartElement("SOAP", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
				// Passing a null namespace makes the writer resolve the SOAP prefix from the
				// declaration on Envelope. The vas elements resolve their prefix the same way from
				// Body.
				_stream.WriteStartElement("SOAP", "Header", null);
				_stream.WriteEndElement(); 
				_stream.WriteStartElement("SOAP", "Body", null); 
				// These namespace declarations must be written as attributes of Body before any
				// vas element starts, otherwise the vas prefix would have no namespace in scope
				// when the writer looks it up.
				_stream.WriteAttributeString("xmlns", "ds", null, "http://www.w3.org/2000/09/xmldsig");
				_stream.WriteAttributeString("xmlns", "vas", null, "http://www.dnv.com/ict/va/xdsss/");
				_stream.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-Instance");
				_stream.WriteStartElement("vas", "VerifyRequest", null); 
				_stream.WriteAttributeString("TransactionID", TransactionID);
				_stream.WriteStartElement("vas", "TimeInstant", null);
				// The literal T separates date from time, and zzz renders the local offset with a
				// colon, for example +02:00.
				string _temp = TimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
				_stream.WriteString(_temp);
				_stream.WriteEndElement(); 
				WriteOriginatorInfo(_stream);
                WriteGatewayOriginatorInfo(_stream);
				WriteQualityLevelRequest(_stream);
				WriteVersion(_stream);
				WriteHighLevelRespondWithList(_stream);
				WriteHighLevelHistoricalValidation(_stream);
				_stream.WriteStartElement("vas", "Request", null);
				_stream.WriteStartElement("vas", "SV", null);
				_stream.WriteStartElement("vas", "Signatures", null);
				// When no signatures were added, an empty vas:Signatures element is still written.
				if (m_Signatures.Count != 0)
				{
					WriteSignaturesInfo(_stream);
				}
				_stream.WriteEndElement(); 
				// For URI, or for Base64Value and XML with empty contents, an empty vas:Content
				// element is still written inside ContentInfo.
				if (ContentsType != ContentTypeEnum.OTHER)
				{
					_stream.WriteStartElement("vas", "ContentInfo", null);
					_stream.WriteStartElement("vas", "Content", null);
					if (ContentsType == ContentTypeEnum.Base64Value && Base64Contents != "") 
					{
						_stream.WriteStartElement("vas", "Base64Value", null);
						_stream.WriteString(Base64Contents.ToString());
						_stream.WriteEndElement(); 
					}
					else if (ContentsType == ContentTypeEnum.XML && XmlContents != "")
					{
						_stream.WriteStartElement("vas", "XML", null);
						// CDATA lets the XML payload pass through without escaping, unlike
						// signature XML, which WriteString escapes.
						_stream.WriteCData(XmlContents);
						_stream.WriteEndElement(); 
					}
					_stream.WriteEndElement(); 
					if (HashInfo != "")
					{
						_stream.WriteStartElement("vas", "ContentHash", null);
						_stream.WriteStartElement("vas", "HashAlgorithm", null);
						_stream.WriteString(HashAlgorithm);
						_stream.WriteEndElement(); 
						if (HashInfo != "")
						{
							_stream.WriteStartElement("vas", "HashInfo", null);
							_stream.WriteString(HashInfo);
							_stream.WriteEndElement(); 
						}
						_stream.WriteEndElement(); 
					}
					_stream.WriteEndElement(); 
				}
				// These five closes end, in order, SV, Request, VerifyRequest, Body and Envelope.
				// Adding or removing an element above means keeping this count balanced.
				_stream.WriteEndElement(); 
				_stream.WriteEndElement(); 
				_stream.WriteEndElement(); 
				_stream.WriteEndElement(); 
				_stream.WriteEndElement(); 
				_stream.WriteEndDocument();
				_stream.Flush();
				_stream.Close();
			}
			catch (Exception exception)
			{
				throw (new Exception("Unable to create signing request soap envelope", exception));
			}
			// Reached only if writing succeeded. Any writer failure is rethrown with the original
			// exception as the inner exception.
			return sb.ToString();
		}
		private void WriteOriginatorInfo(XmlWriter VerifySignatureRequest)
		{
			VerifySignatureRequest.WriteStartElement("vas", "OriginatorInfo", null);
			VerifySignatureRequest.WriteStartElement("vas", "OriginatorID", null);
			VerifySignatureRequest.WriteString(OriginatorID);
			VerifySignatureRequest.WriteEndElement();

			VerifySignatureRequest.WriteStartElement("vas", "RespondAddress", null);
			VerifySignatureRequest.WriteString(RespondAddress);
			VerifySignatureRequest.WriteEndElement();
			VerifySignatureRequest.WriteEndElement();
		}
        private void WriteGatewayOriginatorInfo(XmlWriter VerifySignatureRequest)
        {
            // Both gateway values must be non-empty. If either is empty, the whole GatewayInfo
            // element is left out.
            if (GatewayOriginatorID != "" && GatewayRespondAddress != "")
            {
                VerifySignatureRequest.WriteStartElement("vas", "GatewayInfo", null);
                VerifySignatureRequest.WriteStartElement("vas", "GatewayOriginatorID", null);
                VerifySignatureRequest.WriteString(GatewayOriginatorID);
                VerifySignatureRequest.WriteEndElement();

                VerifySignatureRequest.WriteStartElement("vas", "GatewayRespondAddress", null);
                VerifySignatureRequest.WriteString(GatewayRespondAddress);
                VerifySignatureRequest.WriteEndElement();
                VerifySignatureRequest.WriteEndElement();
            }
        }
		private void WriteVersion(XmlWriter VerifySignatureRequest)
		{
			VerifySignatureRequest.WriteStartElement("vas", "Version", null);
			VerifySignatureRequest.WriteString(version);
			VerifySignatureRequest.WriteEndElement();
		}
		/// <summary>
		/// Writes one RespondWith element per entry, in list order. Each entry is cast to
		/// RespondWithEnum, so the list must hold only that enum type.
		/// </summary>
		private void WriteHighLevelRespondWithList(XmlWriter VerifySignatureRequest)
		{
			if (GetRespondWithItems().Count != 0)
			{
				System.Collections.ArrayList _temp = new System.Collections.ArrayList();
				_temp = GetRespondWithItems();
				for (int i = 0 ; i < _temp.Count; i++)
				{
					VerifySignatureRequest.WriteStartElement("vas", "RespondWith", null);
					VerifySignatureRequest.WriteString(GetStringFromRespondWithEnum((RespondWithEnum)_temp[i]));
					VerifySignatureRequest.WriteEndElement();
				}
			}
		}
		/// <summary>
		/// An empty CertificateQualityLevel or SignatureQualityLevel is replaced by the string "5".
		/// SignQualityRequirements appears only when at least one key usage is listed, and its
		/// Value child appears only when that string is non-empty.
		/// </summary>
		private void WriteQualityLevelRequest(XmlWriter VerifySignatureRequest)
		{
			VerifySignatureRequest.WriteStartElement("vas", "QualityLevelRequest", null);
			VerifySignatureRequest.WriteStartElement("vas", "CertificateQualityLevel", null);
			if (CertificateQualityLevel != "")
			{
				VerifySignatureRequest.WriteString(CertificateQualityLevel);
			}
			else
			{
				VerifySignatureRequest.WriteString("5");
			}
			VerifySignatureRequest.WriteEndElement();
			VerifySignatureRequest.WriteStartElement("vas", "SignatureQualityLevel", null);
			if (SignatureQualityLevel != "")
			{
				VerifySignatureRequest.WriteString(SignatureQualityLevel);
			}
			else
			{
				VerifySignatureRequest.WriteString("5");
			}
			VerifySignatureRequest.WriteEndElement();
			if (GetKeyUsageList().Count != 0)
			{
				VerifySignatureRequest.WriteStartElement("vas", "SignQualityRequirements", null);
				for (int i=0 ; i < GetKeyUsageList().Count ; i++ )
				{
					string _temp = GetStringFromKeyUsageEnum((KeyUsageEnum)GetKeyUsageList()[i]);
					VerifySignatureRequest.WriteStartElement("vas", "KeyUsage", null);
					VerifySignatureRequest.WriteString(_temp);
					VerifySignatureRequest.WriteEndElement();
				}
				if (SignatureQualityRequirementsValue != "")
				{
					VerifySignatureRequest.WriteStartElement("vas", "Value", null);
					VerifySignatureRequest.WriteString(SignatureQualityRequirementsValue);
					VerifySignatureRequest.WriteEndElement();
				}
				VerifySignatureRequest.WriteEndElement();
			}
			VerifySignatureRequest.WriteEndElement();
		}
		private void WriteHighLevelHistoricalValidation(XmlWriter VerifySignatureRequest)
		{
            // The element is written only when the inherited instant differs from temp, and in
            // that case it uses the same timestamp format as TimeInstant.
            if (HistoricalValidationTimeInstant != temp)
			{
				string _temp = HistoricalValidationTimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
				VerifySignatureRequest.WriteStartElement("vas", "HistoricalValidationTimeInstant", null);
				VerifySignatureRequest.WriteString(_temp);
				VerifySignatureRequest.WriteEndElement();
			}
		}
		/// <summary>
		/// Each signature is written as Id, SignedDocumentType, MultiSignatureFormat and Signature,
		/// followed by any optional SignerInfo, RespondWith, ContentHash and
		/// HistoricalValidationTimeInstant children, in that order. The Signature element is always
		/// present. It is left empty when SignatureType is neither Base64Value nor XML.
		/// </summary>
		private void WriteSignaturesInfo(XmlWriter VerifySignatureRequest)
		{
			if (m_Signatures.Count == 0)
			{
				throw (new Exception("SignatureInfo is mandatory element, you must add it"));
			}
			for (int i=0 ; i < m_Signatures.Count ; i++)
			{
				SignatureInfo info = (SignatureInfo) m_Signatures[i];
				VerifySignatureRequest.WriteStartElement("vas", "SignatureInfo", null);
				VerifySignatureRequest.WriteStartElement("vas", "Id", null);
				VerifySignatureRequest.WriteString(info.SignatureID);
				VerifySignatureRequest.WriteEndElement();

				VerifySignatureRequest.WriteStartElement("vas", "SignedDocumentType", null);
				VerifySignatureRequest.WriteString(GetStringFromSignedDocumentType(info.SignedDocumentType));
				VerifySignatureRequest.WriteEndElement();

				VerifySignatureRequest.WriteStartElement("vas", "MultiSignatureFormat", null);
				VerifySignatureRequest.WriteString(GetStringFromMultiSignatureFormat(info.MultiSignatureFormat));
				VerifySignatureRequest.WriteEndElement();

				VerifySignatureRequest.WriteStartElement("vas", "Signature", null);
				if (info.SignatureType == SignatureInfo.SignatureTypeEnum.Base64Value)
				{
					VerifySignatureRequest.WriteStartElement("vas", "Base64Value", null);
					VerifySignatureRequest.WriteString(info.Base64Signature.ToString());
					VerifySignatureRequest.WriteEndElement();
				}
				else if (info.SignatureType == SignatureInfo.SignatureTypeEnum.XML)
				{
					VerifySignatureRequest.WriteStartElement("vas", "XML", null);
					VerifySignatureRequest.WriteString(info.XMLSignature);
					VerifySignatureRequest.WriteEndElement();
				}	
				VerifySignatureRequest.WriteEndElement(); 
				// SignerInfo is emitted only when the signer type is Certificate and at least one
				// certificate is present. Each certificate is written using its ToString text.
				if (info.SignerInfoType == SignatureInfo.SignerInfoTypeEnum.Certificate && info.GetCertificates().Count != 0)
				{
					VerifySignatureRequest.WriteStartElement("vas", "SignerInfo", null);
					VerifySignatureRequest.WriteStartElement("vas", "Certificate", null);
					System.Collections.ArrayList certs = new System.Collections.ArrayList();
					certs = info.GetCertificates();
					for (int index = 0; index < certs.Count; index ++)
					{
						VerifySignatureRequest.WriteStartElement("vas", "X509Certificate", null);
						VerifySignatureRequest.WriteString(certs[index].ToString());
						VerifySignatureRequest.WriteEndElement();
					}
					VerifySignatureRequest.WriteEndElement();
					VerifySignatureRequest.WriteEndElement();
				}
				if (info.GetRespondWithValues().Count != 0)
				{
					System.Collections.ArrayList _temp = new System.Collections.ArrayList();
					_temp = info.GetRespondWithValues();
					for (int index = 0; index < info.GetRespondWithValues().Count; index ++) 
					{
						VerifySignatureRequest.WriteStartElement("vas", "RespondWith", null);
						VerifySignatureRequest.WriteString(GetStringFromRespondWithEnum((RespondWithEnum)_temp[index]));
						VerifySignatureRequest.WriteEndElement();
					}
				}
				// Unlike the request-level hash, this per-signature ContentHash requires both the
				// algorithm and the hash info to be non-empty.
				if (info.HashAlgorithm != "" && info.HashInfo != "")
				{
					VerifySignatureRequest.WriteStartElement("vas", "ContentHash", null);
					VerifySignatureRequest.WriteStartElement("vas", "HashAlgorithm", null);
					VerifySignatureRequest.WriteString(info.HashAlgorithm);
					VerifySignatureRequest.WriteEndElement();
					VerifySignatureRequest.WriteStartElement("vas", "HashInfo", null);
					VerifySignatureRequest.WriteString(info.HashInfo.ToString());
					VerifySignatureRequest.WriteEndElement();
					VerifySignatureRequest.WriteEndElement();
				}
				// A per-signature historical instant is compared to temp independently of the
				// request-level one, so both can appear in the same request.
				if (info.HistoricalValidationTimeInstant != temp)
				{
					string _temp = info.HistoricalValidationTimeInstant.ToString("yyyy-MM-ddTHH:mm:sszzz");
					VerifySignatureRequest.WriteStartElement("vas", "HistoricalValidationTimeInstant", null);
					VerifySignatureRequest.WriteString(_temp);
					VerifySignatureRequest.WriteEndElement();
				}
				VerifySignatureRequest.WriteEndElement(); 
			}
		}
		/// <summary>
		/// Enum values that are not listed here map to an empty string, which produces an empty
		/// element rather than an error.
		/// </summary>
		private string GetStringFromMultiSignatureFormat(SignatureInfo.MultiSignatureFormatEnum value)
		{
			switch (value)
			{
				case SignatureInfo.MultiSignatureFormatEnum.A:
					return "A";
				case SignatureInfo.MultiSignatureFormatEnum.B:
					return "B";
				case SignatureInfo.MultiSignatureFormatEnum.C:
					return "C";
				case SignatureInfo.MultiSignatureFormatEnum.Other:
					return "Other";
				default:
					return "";
			}
		}
		private string GetStringFromSignedDocumentType(SignatureInfo.SignedDocumentTypeEnum value)
		{
			switch (value)
			{
				case SignatureInfo.SignedDocumentTypeEnum.CMS:
					return "CMS";
				case SignatureInfo.SignedDocumentTypeEnum.Other:
					return "Other";
				case SignatureInfo.SignedDocumentTypeEnum.PDF:
					return "PDF";
				case SignatureInfo.SignedDocumentTypeEnum.PKCS7:
					return "PKCS7";
				case SignatureInfo.SignedDocumentTypeEnum.SMIME:
					return "SMIME";
				case SignatureInfo.SignedDocumentTypeEnum.XML:
					return "XML";
				default:
					return "";
			}
		}
        /// <summary>
        /// Each output string is the member name spelled exactly as the enum declares it. Any
        /// unlisted value becomes an empty string, which the caller writes as empty KeyUsage text.
        /// </summary>
        private string GetStringFromKeyUsageEnum(KeyUsageEnum value)
		{
			switch (value)
			{
				case KeyUsageEnum.cRLSign:
					return "cRLSign";
				case KeyUsageEnum.dataEncipherment:
					return "dataEncipherment";
				case KeyUsageEnum.decipherOnly:
					return "decipherOnly";
				case KeyUsageEnum.digitalSignature:
					return "digitalSignature";
				case KeyUsageEnum.encipherOnly:
					return "encipherOnly";
				case KeyUsageEnum.keyAgreement:
					return "keyAgreement";
				case KeyUsageEnum.keyCertSign:
					return "keyCertSign";
				case KeyUsageEnum.keyEncipherment:
					return "keyEncipherment";
				case KeyUsageEnum.nonRepudiation:
					return "nonRepudiation";
				default:
					return "";

			}
		}
		/// <summary>
		/// This mapping is shared by the request-level and per-signature RespondWith lists. An
		/// unlisted enum value produces an empty RespondWith element.
		/// </summary>
		private string GetStringFromRespondWithEnum (RespondWithEnum value)
		{
			switch (value)
			{
				case RespondWithEnum.BasicConstraints:
					return "BasicConstraints";
				case RespondWithEnum.CertificateQualityLevel:
					return "CertificateQualityLevel";
                case RespondWithEnum.CertificateSerialNumber:
					return "CertificateSerialNumber";
				case RespondWithEnum.Content:
					return "Content";
				case RespondWithEnum.ContentHash:
					return "ContentHash";
				case RespondWithEnum.CRLNumber:
					return "CRLNumber";
                case RespondWithEnum.CRLUrl:
					return "CRLUrl";
				case RespondWithEnum.ExtendedKeyUsage:
					return "ExtendedKeyUsage";
				case RespondWithEnum.HashAlgorithm:
					return "HashAlgorithm";
				case RespondWithEnum.IssuerName:
					return "IssuerName";
				case RespondWithEnum.KeyUsage:
					return "KeyUsage";
				case RespondWithEnum.KeyValue:
					return "KeyValue";
				case RespondWithEnum.OCSP:
					return "OCSP";
				case RespondWithEnum.SignatureQualityLevel:
					return "SignatureQualityLevel";
				case RespondWithEnum.SignHash:
					return "SignHash";
				case RespondWithEnum.SKI:
					return "SKI";
				case RespondWithEnum.Timestamp:
					return "Timestamp";
				case RespondWithEnum.ValidFrom:
					return "ValidFrom";
				case RespondWithEnum.ValidTo:
					return "ValidTo";
				case RespondWithEnum.X509CertificateChain:
					return "X509CertificateChain";
				case RespondWithEnum.X509CRL:
					return "X509CRL";
                case RespondWithEnum.LongTerm:
                    return "LongTerm";
				default:
					return "";
			}
		}
	}
}
