/*
 * Builds a SOAP SignRequest for one document, posts it over HTTP and turns the reply into a
 * SigningResponse. The constructor reads the file once: PDF and PKCS7 content is stored as Base64
 * text and XML content as raw text, and this choice fixes which input element Generate writes.
 * Generate writes the envelope with an XmlWriter and, for XML content, reloads it and grafts the
 * document's root under the empty XMLData element. Send and the ParseResponse overloads all pick
 * the reply type from the name of the body's first element.
 */
using System;
using System.Xml;
using System.Net;
using System.IO;
using System.Xml.Schema;
using System.Text;

namespace Dallanix.ADSS.Client
{
	public class SigningRequest:Request
	{
		private string _profileID;
		private ProfileAttribute _attributes;
		private string _orignatorKeyAlias;
		private string _password;
		/// <summary>
		/// Set only by the constructor; DocType and DocumentContent can change afterwards, but
		/// Generate still follows this flag.
		/// </summary>
		private bool _isBase64Data;
		private string _documentContent;
		private ContentMimeType _contentType;

		#region "Constructors"
		
		public SigningRequest(string originatorID, string certificateAlias, string filepath, ContentMimeType type)
		{
			base.OriginatorID = originatorID;
			_orignatorKeyAlias = certificateAlias;
			this._contentType = type;
			
			if(this._contentType == ContentMimeType.PDF || this._contentType == ContentMimeType.PKCS7)
			{
				this._isBase64Data = true;
				// Content comes from ADSSUtils.DocToBase64String and is written later as the
				// Base64Data text.
				this._documentContent = ADSSUtils.DocToBase64String(filepath);
			}
			else if (this._contentType == ContentMimeType.XML)
			{
				// XML is kept as text here and parsed again in Generate, so malformed XML fails
				// there with XmlException rather than here.
				this._documentContent = ReadXmlDocument(filepath);
				this._isBase64Data = false;
			}
			_attributes = new ProfileAttribute();
		}

        private string ReadXmlDocument(string xmlPath)
        {
            StreamReader objReader = new StreamReader(xmlPath);
            return objReader.ReadToEnd().ToString();
        }
		#endregion
		
		#region "Properties"
		
		public string ProfileID 
		{
			set {_profileID = value;}
			get {return _profileID;}
		}
		
		public ProfileAttribute Attributes
		{
			set{_attributes = value;}
			get{return _attributes;}
		}
		
		public string OrignatorKeyAlias
		{
			set
			{
				this._orignatorKeyAlias = value;
			}
			get{ return this._orignatorKeyAlias;}
		}
		
		public string Password 
		{
			set
			{
				this._password = value;
			}
			get 
			{
				return this._password;
			}
		}
		
		public ContentMimeType DocType
		{
			set
			{
				this._contentType = value;
			}
			get 
			{
				return this._contentType;
			}
		}
		
		public string DocumentContent
		{
			set
			{
				_documentContent = value;
			}
			get
			{
				return _documentContent;
			}
		}
		#endregion
		public override Response Send(  string url  )
		{
			// Create the request object
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			req.Method = "POST";

			req.ContentType = "text/xml";
			System.Xml.XmlDocument requestDoc = Generate();
			string strContent = requestDoc.InnerXml;
			// Fill the Stream with the soap envelope
			req.ContentLength = Encoding.UTF8.GetByteCount(strContent);
			StreamWriter writePostStream = new StreamWriter(req.GetRequestStream());
			writePostStream.Write(strContent);
			// Closing the writer also closes and completes the request stream before the response
			// is requested.
			writePostStream.Close();
			// Get the response from the server
			HttpWebResponse res = (HttpWebResponse) req.GetResponse();
			if(res == null)
				throw new SigningException("Unable to send assembly request soap envelope.");
			
			XmlDocument assemblyResponse = new XmlDocument();
			try
			{
				XmlTextReader reader = new XmlTextReader(res.GetResponseStream());
				// A null resolver keeps the reader from fetching external entities or DTDs.
				reader.XmlResolver = null;
				//Handle blank spaces
				reader.WhitespaceHandling = WhitespaceHandling.None;
				// Whitespace nodes are dropped on load so that the ChildNodes indexes used below
				// land on elements.
				assemblyResponse.Load(reader);
			}
			finally
			{
				// Runs even when loading fails, so the HTTP response is always released.
				res.Close();
			}

			// The name includes the prefix, so a fault only matches when its element is written as
			// SOAP:Fault.
			String responseTagName = assemblyResponse.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            SigningResponse response = null;

            switch (responseTagName)
			{
				case "SignResponse":
				{
					response = new SigningResponse(assemblyResponse);
					return response;
				}	
				case "SOAP:Fault":
					throw new SigningException("SOAP Fault returns from service.");
				default:
					throw new SigningException("Unknown response from ADSS Service.");
			}
		}

		public override System.Xml.XmlDocument ToXml()
		{
			return Generate();
		}

		public override Response ParseResponse(System.Xml.XmlDocument _document)
		{
			// Same dispatch as Send, except that a fault raises a plain Exception instead of
			// SigningException.
			String responseTagName = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            SigningResponse response = null;

            switch (responseTagName)
			{
				case "SignResponse":
				{
					response = new SigningResponse(_document);
					return response;
				}	
				case "SOAP:Fault":
					throw new Exception("SOAP:Fault response");
				default:
					throw new SigningException("Unknown response from ADSS Service.");
			}

		}

		public override Response ParseResponse(System.IO.StreamReader reader)
		{
			XmlTextReader xReader = new XmlTextReader(reader);
			xReader.XmlResolver = null;
			//Handle blank spaces
			xReader.WhitespaceHandling = WhitespaceHandling.None;
			XmlDocument assemblyResponse = new XmlDocument();
			assemblyResponse.Load(xReader);

            String responseTagName = assemblyResponse.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
            SigningResponse response = null;

            switch (responseTagName)
            {
                case "SignResponse":
                    {
                        response = new SigningResponse(assemblyResponse);
                        return response;
                    }
                case "SOAP:Fault":
                    throw new Exception("SOAP:Fault response");
                default:
                    throw new SigningException("Unknown response from ADSS Service.");
            }
		}
		public override Response ParseResponse(string response)
		{
			System.Xml.XmlDocument _doc = new XmlDocument();
			_doc.XmlResolver = null;
			// XmlDocument drops insignificant whitespace by default, which keeps the index-based
			// navigation in ParseResponse(XmlDocument) working.
			_doc.LoadXml(response);
			return this.ParseResponse(_doc);

		}
		#region "Private methods"
		
		private XmlDocument Generate()
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			
			settings.Encoding = Encoding.UTF8;
			XmlWriter writer = XmlWriter.Create(sb, settings);

			writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
			writer.WriteStartElement("SOAP", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
			writer.WriteStartElement("SOAP", "Header", null);
			writer.WriteEndElement();
			
			writer.WriteStartElement("SOAP", "Body", null);
			// Child order here matters, because the XML branch below navigates by position: Header
			// then Body, and inside SignRequest, OptionalInputs then InputDocuments.
			writer.WriteStartElement("SignRequest");
			writer.WriteAttributeString("xmlns", "ns2", null, "http://www.docs.oasis-open.org/dss/oasis-dss-1.0-core-schema-cd-02.xsd");
			writer.WriteAttributeString("xmlns", "ns3", null, "http://www.w3.org/2000/09/xmldsig#");
			writer.WriteAttributeString("xmlns", "ns4", null, "http://www.dallanix.com/products/adss/module/signing");

			writer.WriteAttributeString("RequestID", this.RequestID);
			writer.WriteAttributeString("Profile", this.ProfileID);
			
			writer.WriteStartElement("ns2", "OptionalInputs", null);
			writer.WriteStartElement("ProfileAttributesType");
			
			// ProfileAttribute writes its own children into the open ProfileAttributesType
			// element.
			this._attributes.WriteProfileAttributes(writer);
			writer.WriteFullEndElement();//ProfileAttributesType
			
			writer.WriteStartElement("OriginatorInfo");
			
			writer.WriteStartElement("ns4", "OriginatorID", null);
			writer.WriteString(this.OriginatorID);
			writer.WriteEndElement();
			
			writer.WriteStartElement("ns4", "RespondAddress", null);
			writer.WriteEndElement();
			
			writer.WriteFullEndElement();//OriginatorInfo

			writer.WriteStartElement("OriginatorKeyInfo");
			
			// A null alias or password leaves its element empty, since WriteString writes nothing
			// for null.
			writer.WriteStartElement("ns4", "Alias", null);
			writer.WriteString(this._orignatorKeyAlias);
			writer.WriteEndElement();
            writer.WriteStartElement("ns4", "Password", null);
            writer.WriteString(this._password);
            writer.WriteEndElement();

			writer.WriteFullEndElement();//OriginatorKeyInfo
			
			writer.WriteEndElement();//OptionalInputs


			writer.WriteStartElement("ns2", "InputDocuments", null);
			writer.WriteStartElement("ns2", "Document", null);
			
			if(_isBase64Data)
			{
				writer.WriteStartElement("ns2", "Base64Data", null);
				// MimeType is the enum name, for example PDF or PKCS7, taken from DocType at
				// generation time.
				writer.WriteAttributeString("MimeType", this.DocType.ToString());
				writer.WriteString(this.DocumentContent);
				writer.WriteEndElement();
			}
			else
			{
				// Left empty here; the XML document is inserted after the writer is closed.
				writer.WriteStartElement("ns2", "XMLData", null);
				writer.WriteEndElement();
			}
				
			writer.WriteEndElement();//Document
			writer.WriteEndElement();//InputDocuments
			writer.WriteEndElement();//SignRequest
			writer.WriteEndElement();//Body
			
			writer.WriteEndElement();//Envelope
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();

			string _string = sb.ToString();
            if(!this._isBase64Data)
            {
                XmlDocument _document = new XmlDocument();
                // The written text is parsed back into a DOM so the document can be inserted as
                // real nodes rather than escaped text.
                _document.LoadXml(sb.ToString());
                // Create a new XmlDocument object.
                XmlDocument docXML = new XmlDocument();
                docXML.LoadXml(this.DocumentContent);
                if (_document != null && docXML != null)
                {
                    // Import the root node and all of its children into the XMLData element.
                    XmlNode node = docXML.DocumentElement;
                    // A deep ImportNode is needed because a node cannot be appended to an
                    // XmlDocument other than the one that owns it.
                    XmlNode newNode = _document.ImportNode(node, true);
                    // Path by position: Envelope, then Body (child 1), SignRequest (0),
                    // InputDocuments (1, after OptionalInputs), Document (0) and XMLData (0);
                    // reordering the elements written above breaks it.
                    _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(0).AppendChild(newNode);
                }
                return _document;
            }
            else
            {
                XmlDocument _document = new XmlDocument();
                _document.LoadXml(_string);
                return _document;
            }
		}		
		#endregion

		public enum ContentMimeType
		{
			PDF,
			PKCS7,
			XML
		}
	}
}
