using System;
using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for DocumentHashingResponse.
	/// </summary>
	public class DocumentHashingResponse : Response
	{
		//	declare member variable for document
		private XmlDocument _Document;
		//	declare member variable for profileid
		private string _ProfileID;
		//	declare member variable for message
		private string _Message;
		//	declare member variable for hash
		private string _Hash;
		//	declare member variable for DocumentID
		private string _DocumentID;
		//	declare member variable for RequestID
		private string _RequestID;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xmlDocument">XmlDocument containing Document Hashing Response.</param>
		///  <exception cref="DocumentHashingException">
		///  Exception thrown when unable to construct DocumentHashingResponse
		///	from xmlDocument.
		///	</exception>
		public DocumentHashingResponse(System.Xml.XmlDocument xmlDocument)
		{
			_ProfileID ="";
			_Message="";
			_Hash="";
			_DocumentID="";
			_RequestID="";
			// The original document is kept so that ToXml returns this same instance, not a copy.
			_Document = xmlDocument;
			// Fields are reset to empty before parsing, so any element missing from the reply
			// reads as "" and not null.
			Parse(xmlDocument);
		}

		/// <summary>
		/// Get/Set property to retrieve ProfileID from DocumentHashingResponse.
		/// </summary>
		public string ProfileID 
		{	get
			{	return _ProfileID;}
			set
			{	_ProfileID = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve RequestID from DocumentHashingResponse.
		/// </summary>
		public string RequestID 
		{	get
			{	return _RequestID;}
			set
			{	_RequestID = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve message from DocumentHashingResponse.
		/// </summary>
		public string message 
		{	get
			{	return _Message;}
			set
			{	_Message =value;}
		}


		/// <summary>
		/// Get/Set property to retrieve Hash from DocumentHashingResponse.
		/// </summary>
		public string Hash 
		{	get
			{	return _Hash;}
			set
			{	_Hash= value;}
		}

		
		
		/// <summary>
		/// Get/Set property to retrieve DocumentID from DocumentHashingResponse.
		/// </summary>
		public string DocumentID 
		{	get
			{	return _DocumentID;}
			set
			{	_DocumentID = value;}
		}

		/// <summary>
		/// Returns the document hashing response as XmlDocument.
		/// </summary>
		/// <returns>Document hashing response as XmlDocument.</returns>
		override public System.Xml.XmlDocument ToXml(){ return _Document;}

		/// <summary>
		/// Method used for parsing document hashing response recieved from Document hashing request.
		/// </summary>
		/// <param name="xmlDocument">XmlDocument containing document hashing response.</param>
		/// <exception cref="DocumentHashingException">
		/// Exception thrown when unable to parse received response.
		/// </exception>
		override protected void Parse(System.Xml.XmlDocument xmlDocument)
		{
			//	Get response node as it contains all the parsed response element.
			XmlNode node = xmlDocument.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);

			// The response node is found by position, as Envelope to Body (child 1) to its first
			// child. This depends on whitespace being stripped when the document was loaded.
			XmlAttributeCollection attributes = node.Attributes;

			//Get all the available attributes
			for (int i =0; i<attributes.Count; i++)
			{
				// Attribute names are matched with their prefix, and only ns2 and ns4 are
				// recognised. Any other prefix is silently ignored.
				string name = attributes.Item(i).Name;
				switch(name)
				{				
					//Get ProfileID
					case "ns2:ProfileID":
					case "ns4:ProfileID":
					{
						_ProfileID = attributes.Item(i).Value;
						break;
					}	
					//Get ResponseStatus
					case "ns2:ResponseStatus":
					case "ns4:ResponseStatus":
					{
						// This sets the inherited ResponseStatus. ProfileID and RequestID are
						// stored locally.
						ResponseStatus = attributes.Item(i).Value;
						break;
					}	
					//Get RequestID
					case "ns2:RequestID":
					case "ns4:RequestID":
					{
						_RequestID = attributes.Item(i).Value;
						break;
					}	
				}
			}
		


			//Get all the other available child nodes
			XmlNodeList childnodes = node.ChildNodes;
			foreach(XmlNode nd in childnodes)
			{
				// Child elements are matched by local name, so any prefix is accepted, unlike the
				// attributes above. If a name repeats, the last one wins.
				switch(nd.LocalName)
				{
					//Get Message
					case "Message":
					{
						this.message = nd.InnerText;
						break;
					}

					//Get Hash
					case "Hash":
					{
						this.Hash = nd.InnerText;
						break;
					}

					//Get DocumentID
					case "DocumentID":
					{
						this.DocumentID = nd.InnerText;
						break;
					}

				}
			}

		}


	}
}
