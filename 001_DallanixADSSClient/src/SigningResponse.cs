using System;
using System.Xml;

namespace Dallanix.ADSS.Client
{

	/// <summary>
	/// Response defines a new ADSS SigningResponse
	/// SigningResponse contains Document which is either base64 of XMLData.
	/// ADSS profile used, requestID against which this response is generated.
	/// And if this response includes Signature object, then this will be the 
	/// Assembeled signature (base64). 
	/// The response also includes signature type.
	/// </summary>
	public class SigningResponse:Response
	{

		#region Members
		private XmlDocument _Document;
		private String _Profile;
		private String _RequestID;
		private String res_Document;
		private String _SignatureType;
		private String _SignatureValue;		//base 64 of signature bytes
		private String _ResultMajor;
		private String _ResultMinor;
		private String _ResultMessage;
		#endregion Members

		#region Constructor
		///<summary>
		///SigningReponse defines a new SigningResponse Object.
		///It parses the XML document recursively into this object
		///and returns the response.
		///</summary>
		///<param name="xmlDocument">XMLDocument that contains the Response in XML Format</param>
		public SigningResponse(XmlDocument xmlDocument)
		{
			// All string fields start empty so any element missing from the response reads as an
			// empty string rather than null.
			res_Document=String.Empty;
			_Profile=String.Empty;
			_RequestID=String.Empty;
			_SignatureType=String.Empty;
			_SignatureValue=String.Empty;		//base 64 of signature bytes
			_ResultMajor=String.Empty;
			_ResultMinor=String.Empty;
			_ResultMessage=String.Empty;
			// This new document is immediately replaced by the caller's document, which is kept by
			// reference and returned unchanged by ToXml.
			_Document=new XmlDocument();
			_Document=xmlDocument;
			Parse(xmlDocument);
		}
		#endregion Constructor
		#region Properties
		///<summary>
		///Profile Property returns the Profile that is used to generate this response
		///ADSS may return the SignRespone with some signing profile, if the signing profile 
		///is not specified in the request.
		///</summary>
		public String Profile 
		{
			get {return _Profile;}
			set {_Profile = value;}
		}
		///<summary>
		///RequestID property returns the ID of the request against which, this response is generated. 
		///</summary>
		public String RequestID
		{
			get {return _RequestID;}
			set {_RequestID = value;}
		}
		///<summary>
		///Document property returns the Document included in the request, either the base64 of the Document Or its XML data
		///</summary>
		public String Document 
		{
			get {return res_Document;}
			set {res_Document = value;}
		}
		///<summary>
		///SignatureType property returns the type of response 
		///XML or PKCS7
		///</summary>
		public String SignatureType
		{
			get {return _SignatureType;}
			set {_SignatureType = value;}
		}
		///<summary>
		///SignatureValue property returns the assembled signature base64.
		///</summary>
		public String SignatureValue 
		{
			get {return _SignatureValue;}
			set {_SignatureValue = value;}
		}
		///<summary>
		///ResultMajor property returns the result major value of the response object
		///</summary>
		public String ResultMajor 
		{
			get {return _ResultMajor;}
			set {_ResultMajor = value;}
		}
		///<summary>
		///ResultMinor property returns the result minor value of the response object
		///useful for error reporting
		///</summary>
		public String ResultMinor 
		{
			get {return _ResultMinor;}
			set {_ResultMinor = value;}
		}
		///<summary>
		///ResultMessage property returns the result Message value of the response object
		///useful for error reporting
		///</summary>
		public String ResultMessage 
		{
			get {return _ResultMessage;}
			set {_ResultMessage = value;}
		}
		#endregion Properties

		#region Functions
		///<summary>
		///ToXml returns the soap envelope of the response
		///</summary>
		public override XmlDocument ToXml()
		{
			return _Document;
		}
		///<summary>
		///Parses the Signature Response
		///</summary>
		protected override void Parse(XmlDocument xmlDocument)
		{
			try
			{
				// Same layout rule as the requests: Body is child 1 of the envelope and the
				// response element is its first child.
				XmlNode nodeBody=xmlDocument.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);

				XmlAttributeCollection attributes=nodeBody.Attributes;
				// Profile and RequestID are required; a missing attribute makes the indexer return
				// null and the access throws, which is rewrapped below.
				Profile=attributes["Profile"].Value;
				RequestID=attributes["RequestID"].Value;

				XmlNodeList list=nodeBody.ChildNodes;
				//Parse the body
				foreach (XmlNode childNode in list)
				{
					switch (childNode.LocalName)
					{
						case "Result":
						{
							GetResultsFromResponse(childNode);
							break;
						}
						case "OptionalOutputs":
						{
							//Select the first node
							XmlNode resBase64Node=childNode.ChildNodes.Item(0);
							// An empty OptionalOutputs leaves Document empty; a non-empty one must
							// nest at least two further levels or the next lines throw.
							if (resBase64Node != null)
							{
								XmlNode schemaNode=resBase64Node.ChildNodes.Item(0);
								XmlNode nodeBase64=schemaNode.ChildNodes.Item(0);
								// XMLData content is kept as markup through InnerXml; any other
								// node is treated as text, such as base64, and loses its tags.
								if(nodeBase64.Name !="ns2:XMLData")
								{
									this.Document=nodeBase64.InnerText;								
								}
								else
								{
									this.Document=nodeBase64.InnerXml;
								}
							}
							break;
						}
						case "SignatureObject":
						{
							XmlNode signatureNode=childNode.ChildNodes.Item(0);
							if(signatureNode != null)
							{
								XmlAttributeCollection attribCollection=signatureNode.Attributes; 
								// The signature element must carry a Type attribute, otherwise
								// this throws and the whole parse fails.
								SignatureType=attribCollection["Type"].InnerText;
								SignatureValue=signatureNode.InnerText;
							}
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				// Every parse failure surfaces as this one exception, with the original kept as
				// the inner exception.
				throw new Exception("Unable to parse assembly response data",e);
			}
		}
		///<summary>
		///GetResultsFromResponse get the results back 
		///in the signature response from Signature Assembly 
		///module
		///xmlResults node has got results majors and results minors and results messages
		///</summary>
		///<param name="xmlResultsNode">XmlNode of type Result</param>
		private void GetResultsFromResponse(XmlNode xmlResultsNode)
		{
			XmlNodeList listResults=xmlResultsNode.ChildNodes;
			foreach(XmlNode childNode in listResults)
			{
				// Matched by local name, so the namespace prefix of the result elements does not
				// matter here; a repeated element keeps the last value.
				switch(childNode.LocalName)
				{
					case "ResultMajor":
					{
						_ResultMajor=childNode.InnerText;
						break;
					}
					case "ResultMinor":
					{
						_ResultMinor=childNode.InnerText;
						break;
					}
					case "ResultMessage":
					{
						_ResultMessage=childNode.InnerText;
						break;
					}
				}
			}
		}
		#endregion Functions
	}
}
