using System;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// ElementID defines different type of ElementIDs.
	/// PKCS_7
	/// PKCS_12
	/// CERTIFICATE
	/// EXPIRY_DATE
	/// PASSWORD
	/// NEW_PAASWORD
	/// </summary>
	public class CertificateInfoElement
	{
		#region Enums

		/// <summary>
		/// The numeric values are fixed explicitly, so reordering the members would not change what
		/// each one stands for.
		/// </summary>
		public enum CertificateInfoElementIDEnum
		{
			ALIAS = 0,
			PKCS_7 = 1,
			PKCS_12 = 2,
			CERTIFICATE = 3,
			EXPIRY_DATE = 4,
			PASSWORD = 5,
			NEW_PASSWORD = 6
		};

		///<summary>
		///Base64Value    is used when encode and send bytes
		///StringValue    the value is already a string - no need to encode
		///DateValue      thi value is already a Date - no need to encode
		///</summary>

		public enum CertificateInfoElementTypeEnum
		{
			Base64Value,
			StringValue,
			DateValue
		};
		#endregion Enums

		#region members
		private CertificateInfoElementIDEnum m_ElementID;
		private CertificateInfoElementTypeEnum m_ElementType;
		/// <summary>
		/// String values start empty rather than null; ElementDateValue starts at DateTime.MinValue
		/// until set.
		/// </summary>
		private String m_ElementBase64Value = "";
		private String m_ElementStringValue = "";
		private DateTime m_ElementDateValue;
		#endregion Members

		#region Constructors
		///<summary>
		///Initializes new instance of CertificateInfoElement class.
		///It defines elementID of that specifies id of ADSS  profile
		///Element type deines whether the element value should be Base64 encoded string,
		///or it is String or DateTime 
		///</summary>
		public CertificateInfoElement(CertificateInfoElementIDEnum elementID)
		{
			// ElementType is not set here and so defaults to Base64Value, the first member of its
			// enum.
			m_ElementID = elementID;
		}
		#endregion Constructors

		#region Properties
		///<summary>
		///ElementID property defines the type of VerifyInfo element.
		///If ElementID is set to Certificate the its value is 
		///encoded in Base-64. See CertificateInfoElementIDEnum for valid values.
		///</summary>
		public CertificateInfoElementIDEnum ElementID 
		{
			get {return m_ElementID;}
			set {m_ElementID = value;}
		}
		///<summary>
		///ElementType determines the intended use of data in this element.
		///ElementType determines what properties of VerifyInfoElement are used.
		///If ElementType is Base64Value then ELementBase64Value property is used.
		///If Alias is used string element the ElementStringValue is set.
		///If expiry date is given then the ElementDateValue is set.
		///See CertificateInfoElementTypeEnum for valid values.
		///</summary>
		public CertificateInfoElementTypeEnum ElementType 
		{
			get {return m_ElementType;}
			set {m_ElementType = value;}
		}
		///<summary>
		///ELementBase64Value constains base64 encoded string for the value of this element.
		///</summary>
		public String ELementBase64Value 
		{
			get {return m_ElementBase64Value;}
			set {m_ElementBase64Value = value;}
		}
		///<summary>
		///ElementStringValue is used for string elements.
		///This property is set to Alias string.
		///</summary>
		public String ElementStringValue 
		{
			get {return m_ElementStringValue;}
			set {m_ElementStringValue = value;}
		}
		///<summary>
		///ElementDateValue is used to specify Date value for ExpiryDate element.
		///</summary>
		public DateTime ElementDateValue 
		{
			get {return m_ElementDateValue;}
			set {m_ElementDateValue = value;}
		}
		#endregion Properties
	}
}
