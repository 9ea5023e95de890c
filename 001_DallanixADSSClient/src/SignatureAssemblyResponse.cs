/*
 * Wraps an ADSS signature assembly SOAP reply. The constructor empties its string fields and keeps
 * the document for ToXml. Parse then copies the ProfileID, ResponseStatus and RequestID attributes
 * and the Message and Document children of the body's first element into properties; values the
 * reply lacks stay empty.
 */
using System;
using System.Xml;

namespace Dallanix.ADSS.Client
{
	public class SignatureAssemblyResponse:Response
	{
		private String _ProfileID;
		private String _Message;
		private String res_Document;
		private String _RequestID;
		private XmlDocument _Document;
		
		
		public SignatureAssemblyResponse(XmlDocument xmlDocument):base()
		{
			_ProfileID=String.Empty;
			_Message=String.Empty;
			res_Document=String.Empty;
			this.RequestID=String.Empty;
			_Document=xmlDocument;
			// Parse runs last so the empty defaults above are overwritten only by values the reply
			// carries.
			Parse(xmlDocument);
		}
		public String ProfileID 
		{
			get {return _ProfileID;}
			set {_ProfileID = value;}
		}
		public String Message 
		{
			get {return _Message;}
			set {_Message = value;}
		}
		public String RequestID
		{
			get {return _RequestID;}
			set {_RequestID = value;}
		}
		public String Document 
		{
			get {return res_Document;}
			set {res_Document = value;}
		}


		public override XmlDocument ToXml()
		{
			// Returns the same XmlDocument passed to the constructor, so changes to it show
			// through both.
			return _Document;
		}

		protected override void Parse(XmlDocument xmlDocument)
		{
			// Item(1) of the envelope is taken as Body, with Header first; Item(0) of Body is the
			// response element.
			XmlNode nodeBody=xmlDocument.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);

			XmlAttributeCollection attributes=nodeBody.Attributes;
			for (int i=0;i<attributes.Count;i++)
			{
                // Names are matched with their prefix, so only ns4 and ns2 forms are read; if both
                // appear, the later one wins.
                switch(attributes.Item(i).Name)
                {
                        //ADSS 4.x
                    case "ns4:ProfileID":
                        {
                            ProfileID=attributes.Item(i).Value;
                            break;
                        }
                        //ADSS 3.x
                    case "ns2:ProfileID":
                        {
                            ProfileID=attributes.Item(i).Value;
                            break;
                        }
                        //ADSS 4.x
                    case "ns4:ResponseStatus":
                        {
                            this.ResponseStatus=attributes.Item(i).Value;
                            break;
                        }
                        //ADSS 3.x
                    case "ns2:ResponseStatus":
                        {
                            this.ResponseStatus=attributes.Item(i).Value;
                            break;
                        }
                        //ADSS 4.x
                    case "ns4:RequestID":
                        {
                            this.RequestID=attributes.Item(i).Value;
                            break;
                        }
                        //ADSS 3.x
                    case "ns2:RequestID":
                        {
                            this.RequestID=attributes.Item(i).Value;
                            break;
                        }
                }
			}
			XmlNodeList list=nodeBody.ChildNodes;
			//Parse the body
			foreach (XmlNode childNode in list)
			{
				// Matched by LocalName, so any prefix works; a repeated Message or Document child
				// overwrites the earlier value.
				switch (childNode.LocalName)
				{
					case "Message":
					{
						this.Message=childNode.InnerText;
						break;
					}
					case "Document":
					{
						this.Document=childNode.InnerText;
						break;
					}
				}
			}
		}
	}
}
