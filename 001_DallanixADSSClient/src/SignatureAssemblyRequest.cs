using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Class SignatureAssemblyRequest derived from Request class defines properties and methods 
	/// of request sent to singning server. It provide appropriate methods to serialize and send 
	/// request to Signing server and to parse response received from signing server.
	/// </summary>
	public class SignatureAssemblyRequest : Request
	{
		//	declare member variables for document
		private string _documentID;
		//	declare member variable for signature
		private string _signature;
		//	declare member variable for profileid
		private string _profileID;

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="originatorID">string containing OrignatorID.</param>
		/// <param name="documentID">string containing DocumentID</param>
		public SignatureAssemblyRequest(string originatorID, string documentID)
		{
			// Signature and ProfileID start empty. Generate requires a non-empty Signature, so it
			// must be set before ToXml or Send is called.
			_signature ="";
			_profileID ="";
			OriginatorID = originatorID;
			_documentID = documentID;
		}


	
		/// <summary>
		/// Get/Set property to retrieve DocumentID from SignatureAssemblyRequest.
		/// </summary>	
		public string DocumentID 
		{	get
			{	return _documentID;}
			set
			{	_documentID = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve Signature from SignatureAssemblyRequest.
		/// </summary>	
		public string Signature 
		{	get
			{	return _signature;}
			set
			{	_signature = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve ProfileID from SignatureAssemblyRequest.
		/// </summary>	
		public string ProfileID 
		{	get
			{	return _profileID;}
			set
			{	_profileID = value;}
		}

		/// <summary>
		/// Method to as appropriate serialize to xml signature  request.
		/// </summary>
		/// <returns>Serialized assembly request as XmlDocument.</returns>
		/// <exception cref="SignatureAssemblyException">Exception thrown when unable to  
		/// serialize request.</exception>
		override public System.Xml.XmlDocument ToXml()
		{
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();

			string envelope = Generate();

			document.LoadXml(envelope);

			return document;	
		}







		/// <summary>
		/// Method to send AssemblyRequest to singning server by serializing and creating Soap
		/// message envelope. 
		/// </summary>
		/// <param name="url">Supply URL of sning server.</param>
		/// <returns>SignatureAssemblyResponse with content of response received from used singning server.</returns>
		/// <exception cref="SignatureAssemblyException">Exception thrown when unable to send AssemblyRequest Soap 
		/// envelope or SignatureAssemblyResponse is null or some error occured while sending/ receiving request/response.</exception>
		override public Response Send(string url)
		{
			//	create http request
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			
			request.Method="POST";
			request.ContentType = "text/xml";
			
			string xmlEnvelope = Generate() ;

			// The length is counted in UTF-8 bytes, which matches the StreamWriter's default
			// encoding. Changing either one alone makes the body length wrong.
			request.ContentLength = Encoding.UTF8.GetByteCount(xmlEnvelope);

			//	write xml envelope to request stream
			StreamWriter writer = new StreamWriter(request.GetRequestStream());
			writer.Write(xmlEnvelope);
			writer.Close();

			//	get response
			HttpWebResponse HttpResponse = (HttpWebResponse)request.GetResponse();

			// Unlike the other failures here, this throws a plain Exception and not
			// SignatureAssemblyException.
			if(HttpResponse == null)
				throw new Exception("Unable to send assembly request soap envelope.");
			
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
				reader.Close();
				HttpResponse.Close();
			}

			// Whitespace is stripped so that ChildNodes index 1 is the Body; its first child is
			// taken as the response element.
			string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			SignatureAssemblyResponse response;
			switch(respType)
			{
				// Send accepts both prefixed names. The ParseResponse overloads below accept
				// these as well as the bare "AssemblyResponse".
				case "ns4:AssemblyResponse":
				case "ns2:AssemblyResponse":
				{		
					response = new SignatureAssemblyResponse(_document);
					return response;

				}
				case "SOAP:Fault":
				{
					throw new SignatureAssemblyException("SOAP:Fault response");
				}
			
			}
			throw new SignatureAssemblyException("Unknown Response From ADSS");

		}

		/// <summary>
		/// Method to parse SignatureAssemblyResponse response from Xml Document to SignatureAssemblyResponse object type.
		/// </summary>
		/// <param name="_document">XmlDocument.</param>
		/// <returns>SignatureAssemblyResponse object.</returns>
		/// <exception cref="SignatureAssemblyException">Exception thrown if response not parsed correctly.</exception>
		override public Response ParseResponse(System.Xml.XmlDocument _document)
		{
			string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			SignatureAssemblyResponse response;
			switch(respType)
			{
				// This compares the full Name, prefix included, so each accepted prefix is listed.
				case "AssemblyResponse":
				case "ns4:AssemblyResponse":
				case "ns2:AssemblyResponse":
				{
					response = new SignatureAssemblyResponse(_document);
					return response;
				}
				case "SOAP:Fault":
				{
					throw new SignatureAssemblyException("SOAP:Fault response");
				}
			
			}
			throw new SignatureAssemblyException("Unknown Response From ADSS");
		}

		/// <summary>
		/// Method to parse SignatureAssemblyResponse response from Xml Document to SignatureAssemblyResponse object type.
		/// </summary>
		/// <param name="reader">Streamreader containg xml response</param>
		/// <returns>SignatureAssemblyResponse object.</returns>
		/// <exception cref="SignatureAssemblyException">Exception thrown if response not parsed correctly.</exception>
		override public Response ParseResponse(System.IO.StreamReader reader)
		{
			// Whitespace is dropped so that the Body lands at child index 1.
			System.Xml.XmlTextReader _reader = new XmlTextReader(reader);	
			_reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			//	load document from xml text reader
			System.Xml.XmlDocument _document = new System.Xml.XmlDocument(); 
			_document.Load(_reader);

			string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			SignatureAssemblyResponse response;
			switch(respType)
			{
				case "AssemblyResponse":
				case "ns4:AssemblyResponse":
				case "ns2:AssemblyResponse":
				{
					response = new SignatureAssemblyResponse(_document);
					return response;
				}
				case "SOAP:Fault":
				{
					throw new SignatureAssemblyException("SOAP:Fault response");
				}
			
			}
			throw new SignatureAssemblyException("Unknown Response From ADSS");
		}


		/// <summary>
		/// Method to parse SignatureAssemblyResponse response from Xml Document which is in the form of string to SignatureAssemblyResponse object type.
		/// </summary>
		/// <param name="response">string containing xml response</param>
		/// <returns>SignatureAssemblyResponse object.</returns>
		/// <exception cref="SignatureAssemblyException">Exception thrown if response not parsed correctly.</exception>
		override public Response ParseResponse(String response)
		{
			System.Xml.XmlDocument _document = new System.Xml.XmlDocument(); 
			// Malformed text throws XmlException, not SignatureAssemblyException.
			_document.LoadXml(response);
			string respType = _document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			SignatureAssemblyResponse _response;
			switch(respType)
			{
				case "AssemblyResponse":
				case "ns4:AssemblyResponse":
				case "ns2:AssemblyResponse":
				{
					_response = new SignatureAssemblyResponse(_document);
					return _response;
				}
				case "SOAP:Fault":
				{
					throw new SignatureAssemblyException("SOAP:Fault response");
				}
			
			}
			throw new SignatureAssemblyException("Unknown Response From ADSS");
			
		}
		
		/// <summary>
		/// Generate text of Soap envelope containing serialized SignatureAssemblyRequest message.
		/// </summary>
		/// <returns>string containing serialized envelope.</returns>
		private string Generate()
		{
			// Unlike the empty-field generator, this has no try block, so the mandatory-field
			// exceptions reach the caller directly as SignatureAssemblyException.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			System.Xml.XmlWriterSettings settings = new XmlWriterSettings();

			settings.Encoding=System.Text.Encoding.UTF8;


			using(System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb,settings))
			{   
				writer.WriteProcessingInstruction("xml","version=\"1.0\" encoding=\"UTF-8\"");
				writer.WriteStartElement("SOAP","Envelope","http://schemas.xmlsoap.org/soap/envelope/");
				
				writer.WriteStartElement("SOAP","Header",null);
				writer.WriteEndElement();

				writer.WriteStartElement("SOAP","Body",null);
				writer.WriteStartElement("ns4","AssemblyRequest","http://www.dallanix.com/products/adss/module/signing");

				writer.WriteAttributeString("xmlns","ns4",null,"http://www.dallanix.com/products/adss/module/signing");
				writer.WriteAttributeString("xmlns","ns2",null,"http://www.docs.oasis-open.org/dss/oasis-dss-1.0-core-schema-cd-02.xsd");
				writer.WriteAttributeString("xmlns","ns3",null,"http://www.w3.org/2000/09/xmldsig#");

				// ProfileID and RequestID are optional here and are put in the ns2 namespace,
				// whereas the empty-field request uses ns4.
				if(ProfileID != "")
				{
					writer.WriteAttributeString("ns2","ProfileID", null, this.ProfileID);
				}

				if(RequestID != "")
				{
					writer.WriteAttributeString("ns2","RequestID", null, this.RequestID);
				}


				// The checks run in a fixed order: DocumentID, then Signature, then OriginatorID.
				// The first empty one is the one reported.
				if(DocumentID != "")
				{
					writer.WriteStartElement("ns4","DocumentID", null);
					writer.WriteString(DocumentID);
					writer.WriteEndElement();
				}
				else
				{
					throw new SignatureAssemblyException("DocumentID is Mandatory,request is not according to schema");
				}
				

				if(Signature != "")
				{
					writer.WriteStartElement("ns4","Signature",null);
					// Signature is written as escaped text content. Any markup in it becomes
					// character data, not child elements.
					writer.WriteString(Signature.ToString());
					writer.WriteEndElement();
				}
				else
				{
					throw new SignatureAssemblyException("Signature is mandatory element,request is not according to schema");
				}
				
				if(OriginatorID != "")
				{
					//	write Originator Info element
					writer.WriteStartElement("ns4","OriginatorInfo",null);
					writer.WriteStartElement("ns4","OriginatorID", null);
					writer.WriteString(OriginatorID);
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				else
				{
					throw new SignatureAssemblyException("OriginatorID is mandatory element,request is not according to schema");
				}

				// These close the request, Body and Envelope elements, in that order.
				writer.WriteEndElement();
				
				
				writer.WriteEndElement();
				
				writer.WriteEndElement();
				
				// The flush before the using block ends ensures the StringBuilder holds the whole
				// envelope before it is read.
				writer.Flush();
			}
			return sb.ToString();
		}

	}

}
