using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;


namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// DocumentHasingRequest defines a new ADSS HashRequest
	/// HashRequest is used to create hash with specified public key certificate
	/// </summary>
	public class DocumentHashingRequest:Request
	{
		#region Members

		private String _ProfileID;
		private String _document;
		private ArrayList _UserCertificateChain;
		private ProfileAttribute _ProfileAttribute;
		#endregion Members

		#region Contructor
		///<summary>
		///Constructor defines new Request for creating Document Hash
		///</summary>
		public DocumentHashingRequest()
		{
			_ProfileID=String.Empty;
			_document=String.Empty;
			_UserCertificateChain=new ArrayList();
			_ProfileAttribute=new ProfileAttribute();
		}
		///<summary>
		///Constructor defines new Request for creating Document Hash
		///</summary>
		public DocumentHashingRequest(String originatorID,String profileID)
		{
			_ProfileID=String.Empty;
			_document=String.Empty;
			_UserCertificateChain=new ArrayList();
			_ProfileAttribute=new ProfileAttribute();
			this.OriginatorID=originatorID;
			this._ProfileID=profileID;
		}
		#endregion Constructor

		#region Properties
		///<summary>
		///ProfileId should have the signing profile value
		///</summary>
		public String ProfileID 
		{
			get {return _ProfileID;}
			set {_ProfileID = value;}
		}
		///<summary>
		///Document is that one genrate hash against it.
		///</summary>
		public String Document 
		{
			get {return _document;}
			set {_document = value;}
		}
		

		#endregion Properties
		#region Functions
		///<summary>
		///AddUserCertificateIntoChain adds signer's certificate in the request.
		///</summary>
		public void AddUserCertificateIntoChain(String certificate)
		{
			_UserCertificateChain.Add(certificate);
		}
		///<summary>
		///GetUserCertificateChain returns the stored chain that is to be used in 
		///assembeling signature.
		///</summary>		
		public ArrayList GetUserCertificateChain()
		{
			return _UserCertificateChain;
		}
		///<summary>
		///ProfileAttributes contains profile attributes of request that
		///overrule the attributes defined in the environment profile.
		///</summary>
		public ProfileAttribute Attributes
		{
			get {return _ProfileAttribute;}
			set {_ProfileAttribute = value;}
		}
		///<summary>
		///Send on successfull call sends the request to the URLs 
		///and returns the response from ADSS server.
		///</summary>
		///<param name="url">URL is the address of service to which request is
		///to be sent</param>
		public override Response Send(String url)
		{
			// The request is a single POST of the whole SOAP envelope; nothing is streamed or
			// retried.
			HttpWebRequest request=(HttpWebRequest)WebRequest.Create(url);
			request.Method="POST";
			request.ContentType="text/xml";
			// Generate throws DocumentHashingException before any bytes are written when Document
			// or OriginatorID is empty, so a failed build leaves no half-sent request.
			String soapRequest=Generate();
			// ContentLength is the UTF-8 byte count, not the character count, so it matches what
			// the StreamWriter writes by default. A document with "é" gives 1 character but 2
			// bytes.
			request.ContentLength=Encoding.UTF8.GetByteCount(soapRequest);
			StreamWriter requestWriter=new StreamWriter(request.GetRequestStream());
			requestWriter.Write(soapRequest);
			// Closing the writer completes the request body; GetResponse must come after it.
			requestWriter.Close();
			HttpWebResponse response=(HttpWebResponse)request.GetResponse();
			if (response==null)
			{
				throw new Exception("Unable to send assembly request soap envelope.");
			}
			XmlTextReader textReader=new XmlTextReader(response.GetResponseStream());
			textReader.WhitespaceHandling=WhitespaceHandling.None;
			XmlDocument doc=new XmlDocument();
			try
			{
				doc.Load(textReader);
			}
			finally
			{
				response.Close();
			}
			// Expects SOAP Envelope with Header as child 0 and Body as child 1, and reads the
			// first element inside Body. Whitespace nodes are dropped above so these indexes are
			// not shifted by text nodes.
			String nodeName=doc.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch(nodeName)
			{
				// Matched by prefixed name, so a response using any other prefix for HashResponse
				// falls through to the default and throws.
				case "ns2:HashResponse":
				case "ns4:HashResponse":
				{
					DocumentHashingResponse docHashResponse=new DocumentHashingResponse(doc);
					return docHashResponse;
				}
				// Here a fault returns null, while the ParseResponse overloads throw on a fault;
				// callers of Send must check for null.
				case "SOAP:Fault":
				{
					return null;
				}
				default:
					throw new DocumentHashingException("Unknown response from ADSS Service.");
			}
		}
		///<summary>
		///ToXml generates the soap envelope of the request
		///</summary>
		///<returns> An XmlDocument object that holds the soap envelope</returns>
		public override XmlDocument ToXml()
		{
			XmlDocument doc = new XmlDocument();
			String s = Generate();
			doc.LoadXml(s);
			return doc;
		}
		///<summary>
		///Generate converts the bytes to string and returns the string
		///which is the request encoded in XML string.
		///</summary>
		private String Generate()
		{
			StringBuilder sb=new StringBuilder();
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.Encoding=System.Text.Encoding.UTF8;

			// Writing to a StringBuilder yields a UTF-16 string regardless of settings.Encoding,
			// so the declaration is written by hand as a processing instruction to state UTF-8.
			using (XmlWriter writer=XmlWriter.Create(sb,settings))
			{
				writer.WriteProcessingInstruction("xml","version=\"1.0\" encoding=\"UTF-8\"");
				writer.WriteStartElement("SOAP","Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
				// An empty Header is still written so the Body stays at child index 1, the
				// position the response parsing relies on.
				writer.WriteStartElement("SOAP","Header",null);
				writer.WriteEndElement();
				writer.WriteStartElement("SOAP","Body",null);
				writer.WriteStartElement("ns4","HashRequest","http://www.dallanix.com/products/adss/module/signing");
				// The prefixes are declared explicitly so ns2 and ns3 appear on HashRequest even
				// though only ns4 is used by the elements written here.
				writer.WriteAttributeString("xmlns","ns4",null,"http://www.dallanix.com/products/adss/module/signing");
				writer.WriteAttributeString("xmlns","ns2",null,"http://www.docs.oasis-open.org/dss/oasis-dss-1.0-core-schema-cd-02.xsd");
				writer.WriteAttributeString("xmlns","ns3",null,"http://www.w3.org/2000/09/xmldsig#");

				writer.WriteAttributeString("ns4","ProfileID",null,this.ProfileID);
				writer.WriteAttributeString("ns4","RequestID",null,this.RequestID);
				// Document is checked before any child element is written; an empty Document
				// aborts the whole build.
				if (this.Document!=String.Empty)
				{
					writer.WriteStartElement("ns4","Document",null);
					writer.WriteString(this.Document.ToString());
					writer.WriteEndElement();
				}
				else
				{
					throw new DocumentHashingException("Document is Mandatory element,Request is not according to schema");
				}
				// ProfileAttributes and UserCertificateChain are always written, even when empty,
				// so the element order stays fixed.
				writer.WriteStartElement("ns4","ProfileAttributes",null);
				_ProfileAttribute.WriteProfileAttributes(writer);
				writer.WriteEndElement();
				writer.WriteStartElement("ns4","UserCertificateChain",null);
				for (int i=0; i<_UserCertificateChain.Count;i++)
				{
					writer.WriteStartElement("ns4","X509Certificate",null);
					// The chain holds only strings added through AddUserCertificateIntoChain; any
					// other object placed in the returned ArrayList makes this cast throw.
					writer.WriteString((String)_UserCertificateChain[i]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				// OriginatorID is checked last, so an empty value throws only after the rest of
				// the body has been built in the buffer.
				if(this.OriginatorID!=String.Empty)
				{
					writer.WriteStartElement("ns4","OriginatorInfo",null);
					writer.WriteStartElement("ns4","OriginatorID",null);
					writer.WriteString(this.OriginatorID);
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				else
				{
					throw new DocumentHashingException("Originator ID is mandatory elemnt,Request is not acording to schema.");
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.Flush();
			}
			return sb.ToString();
		}
		///<summary>
		///ParseResponse parses the response into DocumentHashingResponse and returns
		///the response object contained in an XML document.
		///</summary>
		public override Response ParseResponse(XmlDocument _document)
		{
			String nodeName=_document.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch(nodeName)
			{
				// Like Send, these overloads accept the ns2 and ns4 prefixed names as well as the bare one.
				case "HashResponse":
				case "ns2:HashResponse":
				case "ns4:HashResponse":
				{
					DocumentHashingResponse docHashResponse=new DocumentHashingResponse(_document);
					return docHashResponse;
				}
				case "SOAP:Fault":
				{
					throw new Exception("SOAP:Fault response");
					
				}
				default:
					throw new DocumentHashingException("Unknown response from ADSS Service.");
					
			}
			
		}
		///<summary>
		///ParseResponse parses the response into assembly response and returns
		///the response object contained in StreamReader.
		///</summary>
		public override Response ParseResponse(StreamReader reader)
		{
			XmlTextReader textReader=new XmlTextReader(reader);
			textReader.WhitespaceHandling=WhitespaceHandling.None;
			XmlDocument doc=new XmlDocument();
			doc.Load(textReader);
			String nodeName=doc.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch(nodeName)
			{
				case "HashResponse":
				case "ns2:HashResponse":
				case "ns4:HashResponse":
				{
					DocumentHashingResponse docHashResponse=new DocumentHashingResponse(doc);
					return docHashResponse;
				}
				case "SOAP:Fault":
				{
					throw new Exception("SOAP:Fault response");					
				}
				default:
					throw new DocumentHashingException("Unknown response from ADSS Service.");					
			}
		}
		///<summary>
		///ParseResponse parses the response into assembly response and returns
		///the response object contained in a string.
		///</summary>
		public override Response ParseResponse(String response)
		{
			XmlDocument doc=new XmlDocument();
			doc.LoadXml(response);
			String nodeName=doc.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0).Name;
			switch(nodeName)
			{
				case "HashResponse":
				case "ns2:HashResponse":
				case "ns4:HashResponse":
				{
					DocumentHashingResponse docHashResponse=new DocumentHashingResponse(doc);
					return docHashResponse;
				}
				case "SOAP:Fault":
				{
					throw new Exception("SOAP:Fault response");					
				}
				default:
					throw new DocumentHashingException("Unknown response from ADSS Service.");					
			}
		}
		#endregion Functions
	}
}
