/*
 * Wraps a SOAP certification reply: the constructor stores the XmlDocument and parses it at once.
 * Parse takes the profile ID and status from the response element's attributes and passes each
 * ResponseItem child to GetResponseData, which files its value by the item's type name.
 * Certificate, PKCS#7 and PKCS#12 data stay as Base64 text and are decoded on each property read
 * or file write.
 */
using System;
using System.Xml;
using System.IO;
namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for CertificationResponse.
	/// </summary>
	public class CertificationResponse: Response
	{
		#region "Private Members"
		
		private string m_strProfileId = "";
		private DateTime m_dateExpiry;
		/// <summary>
		/// Base64 text as received; it stays null when the reply had no matching item.
		/// </summary>
		private string m_byteCertificate;
		private string m_bytePKCS7;
		private string m_bytePKCS12;
		private XmlDocument m_Response;
		private bool m_IsResponsesuccessful;

		#endregion

		#region "Constructors"
		public CertificationResponse(XmlDocument document)
		{
			m_Response = document;
			this.Parse(m_Response);
		}
		#endregion

		#region "Public properties"
		
		public string ProfileID
		{
			get {return this.m_strProfileId;}
		}
		
		public bool IsResponseSuccessful
		{
			get{return this.m_IsResponsesuccessful;}
		}
		
		public DateTime ExpiryDate
		{
			get{return this.m_dateExpiry;}
		}
		public byte[] Certificate
		{
			// Decodes afresh on each read; if no CERTIFICATE item was present the field is null
			// and Convert.FromBase64String throws.
			get{return Convert.FromBase64String(this.m_byteCertificate);} 
		}
		public byte[] PKCS7
		{
			get{return Convert.FromBase64String(this.m_bytePKCS7);}
		}
		public byte[] PKCS12
		{
			get{return Convert.FromBase64String(this.m_bytePKCS12);}
		}
		#endregion

		#region "Public Methods"
		public void WriteCertificateTo(string destinationPath)
		{
			byte[] b = (Convert.FromBase64String(this.m_byteCertificate));
			// FileMode.Create overwrites any existing file at the path.
			using (FileStream fs = new FileStream(destinationPath, FileMode.Create))
			{
				fs.Write(b, 0, b.Length);
			}
		}

		public void WritePKCS7To(string destinationPath)
		{
			byte[] b = (Convert.FromBase64String(this.m_bytePKCS7));
			using (FileStream fs = new FileStream(destinationPath, FileMode.Create))
			{
				fs.Write(b, 0, b.Length);
			}
		}
		
		public void WritePKCS12To(string destinationPath)
		{
			byte[] b = (Convert.FromBase64String(this.m_bytePKCS12));
			using (FileStream fs = new FileStream(destinationPath, FileMode.Create))
			{
				fs.Write(b, 0, b.Length);
			}
		}
		#endregion

		#region "Parsing Methods"
		
		/// <summary>
		/// Converts to xml response to XmlDocument
		/// </summary>
		public override XmlDocument ToXml()
		{
			return m_Response;
		}
		protected override void Parse(XmlDocument _document)
		{
			this.m_Response = _document;
			
			// parse base elements and check for response status to figure out Result.
			//------------------------------------
			
			XmlNode response = m_Response.DocumentElement.ChildNodes.Item(1).ChildNodes.Item(0);
				// response node has attributes: ID, RequestID, MajorVersion, MinorVersion, ProfileID, 
				// InResponseTo, ResultMajor, ResultMinor, ResultMessage, ResponseStatus
				XmlAttributeCollection attribs = response.Attributes;
			
				// Attributes are looked up by their prefixed name, so a reply that uses a prefix
				// other than ns2 makes the lookup return null.
				m_strProfileId = attribs["ns2:ProfileID"].Value;
				ResponseStatus = attribs["ns2:ResponseStatus"].Value;
			
				// Only the exact text SUCCESS counts as success; any other status, including a
				// different case, sets the flag false.
				if(this.ResponseStatus == "SUCCESS")
					this.m_IsResponsesuccessful = true;
				else this.m_IsResponsesuccessful = false;
			
			// Now pick result depending on it.
			XmlNode assertionNode = response.ChildNodes.Item(0);

			// get results within Assertion node
			XmlNodeList itemNodes = assertionNode.ChildNodes;
			foreach(XmlNode node in itemNodes)
			{
				switch(node.LocalName)
				{
					case "ResponseItem":
					{
						//The type of ResponseItem determines which value is taken
						//from the xml source
						this.GetResponseData(node);
						break;
					}
				}
			}
		}

		private void GetResponseData(XmlNode xmlNode)
		{
			// The first child's text names the item type and the second child's first child holds
			// its value; unknown types are ignored, and a repeated type overwrites the earlier
			// value.
			switch(xmlNode.ChildNodes.Item(0).InnerText)
			{
				case "PKCS_7":
				{
					this.m_bytePKCS7 = xmlNode.ChildNodes.Item(1).ChildNodes.Item(0).InnerText;
					break;
				}
				case "PKCS_12":
				{
					this.m_bytePKCS12 = xmlNode.ChildNodes.Item(1).ChildNodes.Item(0).InnerText;
					break;
				}
				case "EXPIRY_DATE":
				{
					String strDate = xmlNode.ChildNodes.Item(1).ChildNodes.Item(0).InnerText;
					// Convert.ToDateTime follows the current culture's date formats; without an
					// EXPIRY_DATE item, ExpiryDate stays DateTime.MinValue.
					this.m_dateExpiry = Convert.ToDateTime(strDate);
					break;
				}
				case "CERTIFICATE":
				{
					this.m_byteCertificate = xmlNode.ChildNodes.Item(1).ChildNodes.Item(0).InnerText;
					break;
				}
			}
		}
		#endregion
	}
}
