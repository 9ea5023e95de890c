using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Class EmptySignatureFieldRequest derived from Request class defines properties and methods 
	/// of request sent to singning server to request empty signature fieild. It provide appropriate 
	/// methods to serialize and send request to Signing server and to parse response received from 
	/// signing server.
	/// </summary>
	public class EmptySignatureFieldRequest : Request
	{
		//	declare member variable for profileid
		private string _ProfileID;
		//	declare member variable for document
		private string _document;
		//	declare member variable for orignatorKeyAlias
		private string  _orignatorKeyAlias;
		//	declare member variable for password
		private string _password;
		//	declare member variable for profileAttributes
		private ArrayList _profileAttributes;
		//	declare member variable for signningInfoProfileID
		private string _SignningInfoProfileID;

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="originatorID">string containing OriginatorID.</param>
		/// <param name="profileID">string containing ProfileId.</param>
		public EmptySignatureFieldRequest(string originatorID, string profileID)
		{
			// ProfileID is always written as an attribute, so an empty profileID produces an empty
			// attribute rather than an error.
			OriginatorID = originatorID;
			_ProfileID = profileID;
			_profileAttributes = new ArrayList();
			_document = "";
			_orignatorKeyAlias = "";
			_password = "";
			_SignningInfoProfileID = "";
		}

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public EmptySignatureFieldRequest()
		{
			// Every string starts empty, because Generate tests for "" to decide which optional
			// elements to emit and which mandatory checks fail.
			_profileAttributes = new ArrayList();
			_document = "";
			_orignatorKeyAlias = "";
			_password = "";
			_SignningInfoProfileID = "";
			OriginatorID = "";
			_ProfileID = "";
		}

		/// <summary>
		/// Get/Set property to retrieve ProfileID from EmptySignatureFieldRequest.
		/// </summary>	
		public string ProfileID 
		{	get
			{	return _ProfileID;}
			set
			{	_ProfileID = value;}
		}

		/// <summary>
		///Get/Set property to retrieve Document from EmptySignatureFieldRequest.
		/// </summary>	
		public string document 
		{	get
			{	return _document;}
			set
			{	_document = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve OrignatorKeyAlias from EmptySignatureFieldRequest.
		/// </summary>	
		public string OrignatorKeyAlias 
		{	get
			{	return _orignatorKeyAlias;}
			set
			{	_orignatorKeyAlias = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve Password from EmptySignatureFieldRequest.
		/// </summary>	
		public string Password 
		{	get
			{	return _password;}
			set
			{	_password = value;}
		}


		/// <summary>
		/// method to add ProfileAttribute value To EmptySignatureFieldRequest. 
		/// </summary>
		/// <param name="attribute">ProfileAttribute.</param>
		public void AddProfileAttributesToOverride(ProfileAttribute attribute)
		{
			// The list is untyped, and Generate casts each entry to ProfileAttribute, so adding
			// anything else fails only when the envelope is built.
			_profileAttributes.Add(attribute);
		}

		/// <summary>
		/// Get array of Profile attribute from EmptySignatureFieldRequest. 
		/// </summary>
		/// <returns>ArrayList containing respond with values.</returns>
		public ArrayList GetProfileAttributes()
		{
			// This returns the live list, so changes made by the caller affect the next envelope.
			return _profileAttributes;
		}

		/// <summary>
		/// Set SigningInfo with value of profile id to EmptySignatureFieldResponse.
		/// </summary>
		/// <param name="profileID">Supply ProfileID</param>
		public void SetSigningInfo(string profileID)
		{
			// A non-empty value makes Generate wrap the key info in a SigningInfo element, and an
			// empty string turns it off.
			_SignningInfoProfileID = profileID;
		}

		/// <summary>
		/// Get Profile Id from EmptySignatureFieldResponse.
		/// </summary>
		/// <returns>string Profile Id.</returns>
		public string GetSignningInfo()
		{
			return _SignningInfoProfileID;
		}

		/// <summary>
		/// Method to send EmptySignatureFieldRequest to singning server by serializing and creating Soap
		/// message envelope. 
		/// </summary>
		/// <param name="url">Supply URL of sning server.</param>
		/// <returns>EmptySignatureFieldResponse with content of response recieved from userd singning server.</returns>
		/// <exception cref="EmptySignatureFieldException">Exception thrown when unable to send EmptySignatureFieldRequest Soap 
		/// envelope or EmptySignatureFieldResponse is null or some error occured while sending/ recieving request/response.</exception>
		public override Response Send(string url)
		{
			//	create http request
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			
			request.Method="POST";
			request.ContentType = "text/xml";
			
			// Generate runs before the request stream is opened, so a missing document or
			// originator fails before any connection data is sent.
			string xmlEnvelope = Generate() ;

			// The length is counted in UTF-8 bytes, not characters. For example, "é" is one
			// character but two bytes, so using the string length would cut the body short.
			request.ContentLength = Encoding.UTF8.GetByteCount(xmlEnvelope);

			//	write xml envelope to request stream
			StreamWriter writer = new StreamWriter(request.GetRequestStream());
			// The StreamWriter writes UTF-8 by default, which matches the byte count above.
			// Changing its encoding would make the body disagree with ContentLength.
			writer.Write(xmlEnvelope);
			writer.Close();

			//	get response
			HttpWebResponse HttpResponse = (HttpWebResponse)request.GetResponse();

			if(HttpResponse == null)
				throw new EmptySignatureFieldException("Unable to send assembly request soap envelope.");
			
			//	create xml text reader
			System.Xml.XmlTextReader reader = new XmlTextReader(HttpResponse.GetResponseStream());
			reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			
			//	load document from xml text reader
			System.Xml.XmlDocument _document = new System.Xml.XmlDocument(); 
			try
			{
				_document.Load(reader);
			}
			finally
			{
				HttpResponse.Close();
			}

			// The reply is expected to be Envelope with Header as child 0 and Body as child 1; the
			// first child of Body names the result. A missing Header or a leading comment shifts
			// these indices.
			string name = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			EmptySignatureFieldResponse response = null;
			switch(name)
			{
				// The server may bind the signing namespace to either prefix, so both spellings
				// are accepted here.
				case "ns2:EmptySigFieldResponse":
				case "ns4:EmptySigFieldResponse":
				{		
					response = new EmptySignatureFieldResponse(_document);
					return response;
				}
				// A fault is reported only by its name; its fault code and text are not copied
				// into the exception.
				case "SOAP:Fault":
				{
					throw new EmptySignatureFieldException("SOAP:Fault response");
				}
			
			}

			throw new EmptySignatureFieldException("Unknown response from ADSS Service.");
			
			
		}


		/// <summary>
		/// Method to as appropriate serialize to xml signature  request.
		/// </summary>
		/// <returns>Serialized assembly request as XmlDocument.</returns>
		/// <exception cref="EmptySignatureFieldException">Exception thrown when unable to  
		/// serialize request.</exception>
		public override System.Xml.XmlDocument ToXml()
		{
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();

			string envelope = Generate();

			document.LoadXml(envelope);

			return document;	
		}

		/// <summary>
		/// Method to parse EmptySignatureFieldResponse response from Xml Document to EmptySignatureFieldResponse object type.
		/// </summary>
		/// <param name="_document">XmlDocument.</param>
		/// <returns>EmptySignatureFieldResponse object.</returns>
		/// <exception cref="EmptySignatureFieldException">Exception thrown if response not parsed correctly.</exception>
		public override Response ParseResponse(XmlDocument _document)
		{
			// Like Send, this overload accepts both the ns2 and the ns4 prefix.
			string name = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			EmptySignatureFieldResponse response = null;
			switch(name)
			{
				case "ns2:EmptySigFieldResponse":
				case "ns4:EmptySigFieldResponse":
				{		
					response = new EmptySignatureFieldResponse(_document);
					return response;
				}
				case "SOAP:Fault":
				{
					throw new EmptySignatureFieldException("SOAP:Fault response");
				}
			
			}

			throw new EmptySignatureFieldException("Unknown response from ADSS Service.");
		}

		/// <summary>
		/// Method to parse EmptySignatureFieldResponse response from Xml Document to EmptySignatureFieldResponse object type.
		/// </summary>
		/// <param name="reader">Streamreader containg xml response</param>
		/// <returns>EmptySignatureFieldResponse object.</returns>
		/// <exception cref="EmptySignatureFieldException">Exception thrown if response not parsed correctly.</exception>
		public override Response ParseResponse(System.IO.StreamReader reader)
		{
			// Whitespace nodes are dropped so that ChildNodes index 1 is the Body and not a text
			// node between elements.
			System.Xml.XmlTextReader _reader = new XmlTextReader(reader);	
			_reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			
			//	load document from xml text reader
			System.Xml.XmlDocument _document = new System.Xml.XmlDocument(); 
			_document.Load(_reader);

			string name = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			EmptySignatureFieldResponse response = null;
			switch(name)
			{
				case "ns2:EmptySigFieldResponse":
				case "ns4:EmptySigFieldResponse":
				{		
					response = new EmptySignatureFieldResponse(_document);
					return response;
				}
				case "SOAP:Fault":
				{
					throw new EmptySignatureFieldException("SOAP:Fault response");
				}
			
			}

			throw new EmptySignatureFieldException("Unknown response from ADSS Service.");
		}

		/// <summary>
		/// Method to parse EmptySignatureFieldResponse response from Xml Document which is in the form of string to EmptySignatureFieldResponse object type.
		/// </summary>
		/// <param name="response">string containing xml response</param>
		/// <returns>EmptySignatureFieldResponse object.</returns>
		/// <exception cref="EmptySignatureFieldException">Exception thrown if response not parsed correctly.</exception>
		public override Response ParseResponse(String response)
		{
			System.Xml.XmlDocument _document = new System.Xml.XmlDocument(); 
			_document.LoadXml(response);
			// LoadXml throws XmlException on malformed text before any of the checks below are
			// reached.
			string name = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			EmptySignatureFieldResponse _response = null;
			switch(name)
			{
				case "ns2:EmptySigFieldResponse":
				case "ns4:EmptySigFieldResponse":
				{		
					_response = new EmptySignatureFieldResponse(_document);
					return _response;
				}
				case "SOAP:Fault":
				{
					throw new EmptySignatureFieldException("SOAP:Fault response");
				}
			
			}

			throw new EmptySignatureFieldException("Unknown response from ADSS Service.");
		}
		
		/// <summary>
		/// Generate text of Soap envelope containing serialized EmptySignatureFieldRequest message.
		/// </summary>
		/// <returns>string containing serialized envelope.</returns>
		private string Generate()
		{
			try
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				System.Xml.XmlWriterSettings settings = new XmlWriterSettings();

				settings.Encoding=System.Text.Encoding.UTF8;

				using(System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb,settings))
				{   
					// The declaration names UTF-8 even though the StringBuilder holds UTF-16 text;
					// Send encodes it as UTF-8 to match.
					writer.WriteProcessingInstruction("xml","version=\"1.0\" encoding=\"UTF-8\"");
					writer.WriteStartElement("SOAP","Envelope","http://schemas.xmlsoap.org/soap/envelope/");
				
					writer.WriteStartElement("SOAP","Header",null);
					writer.WriteEndElement();

					writer.WriteStartElement("SOAP","Body",null);
					writer.WriteStartElement("ns4","EmptySigFieldRequest","http://www.dallanix.com/products/adss/module/signing");

					// These declarations are written explicitly, so the ns2 and ns3 prefixes are
					// available to later elements.
					writer.WriteAttributeString("xmlns","ns4",null,"http://www.dallanix.com/products/adss/module/signing");
					writer.WriteAttributeString("xmlns","ns2",null,"http://www.docs.oasis-open.org/dss/oasis-dss-1.0-core-schema-cd-02.xsd");
					writer.WriteAttributeString("xmlns","ns3",null,"http://www.w3.org/2000/09/xmldsig#");

					writer.WriteAttributeString("ns4","ProfileID", null,this.ProfileID);
					writer.WriteAttributeString("ns4","RequestID", null,this.RequestID);
									
				
					// Document is mandatory. Its absence throws inside the try, so callers see it
					// wrapped in the generic exception below.
					if(this.document != "")
					{
						writer.WriteStartElement("ns4","Document", null);
						writer.WriteString(this.document);
						writer.WriteEndElement();
					}
					else
					{
						throw new EmptySignatureFieldException("document element is Mandatory,request is not according to schema.");
					}
				
					writer.WriteStartElement("ns4","OriginatorInfo",null);
					if(OriginatorID != "")
					{
						writer.WriteStartElement("ns4","OriginatorID", null);
						writer.WriteString(this.OriginatorID);
						writer.WriteEndElement();
					}
					else
					{
						throw new EmptySignatureFieldException("Originator ID is Mandatory,request is not according to schema.");
					}
				
					writer.WriteEndElement();
				
					// This opens SigningInfo but leaves it open. The matching close appears below,
					// after ProfileAttributes and OriginatorKeyInfo, so those become its children.
					if(this.GetSignningInfo() != "")
					{
						writer.WriteStartElement("ns4","SigningInfo",null);
						writer.WriteAttributeString("ns4","ProfileID",null,this.GetSignningInfo());	
					}
				
				
					ArrayList attributes = this.GetProfileAttributes();

					if(attributes.Count != 0)
					{
						writer.WriteStartElement("ns4","ProfileAttributes",null);

						for(int i=0;i<attributes.Count; i++)
						{
							ProfileAttribute attribute = (ProfileAttribute)attributes[i];
							attribute.WriteProfileAttributes(writer);
						}

						writer.WriteEndElement();
						
					}


					// Key info is written only when an alias is set. A password without an alias
					// is never sent.
					if(this.OrignatorKeyAlias != "")
					{
						writer.WriteStartElement("ns4","OriginatorKeyInfo",null);
						if(OrignatorKeyAlias != "")
						{
							writer.WriteStartElement("ns4","Alias", null);
							writer.WriteString(OrignatorKeyAlias);
							writer.WriteEndElement();
						}

						// The password is written as plain element text into the envelope.
						if(Password != "")
						{
							writer.WriteStartElement("ns4","Password",null);
							writer.WriteString(Password);
							writer.WriteEndElement();
						}

						writer.WriteEndElement();
					}
					// This must use the same condition as the open above, or the end-element calls
					// that follow will close the wrong elements.
					if(this.GetSignningInfo() != "")
					{
						writer.WriteEndElement();
					}

					// These three calls close the request, Body and Envelope elements, in that
					// order.
					writer.WriteEndElement();
				
					writer.WriteEndElement();
				
					writer.WriteEndElement();
				
					writer.Flush();
				}
				return sb.ToString();
			}
			catch(Exception e)
			{
				// Every failure, including the mandatory-field exceptions, reaches the caller as a
				// plain Exception with the original as InnerException.
				throw new Exception("Unable to create hash request soap envelope.",e);
			}
		}

	}
}
