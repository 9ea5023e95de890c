using System;
using System.Collections;


namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Certificate info class defines properties of certificate in singning certificate and as subject 
	/// certificate in SignatureInfo class .
	/// </summary>
	public class CertificateInfo
	{

		/// <summary>
		/// Certificate type Enumeration.
		/// </summary>
		public enum CertificateTypeEnum {X509,PGP};
		
		//	declare member variable for respondWithList
		private ArrayList  _RespondWithList =  new ArrayList();
	
		//	declare member variable for id
		private string  _ID = "";
	
		//	declare member variable for certificateType
		private CertificateTypeEnum _CertificateType;
	
		//	declare member variable for historicalValidationTimeInstant
		private System.DateTime m_HistoricalValidationTimeInstant;
				
		//	declare member variable for certificate
		private string _Certificate = "";


		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="id">string containing Id.</param>
		public CertificateInfo(string id)
		{
			// The other fields keep their initial values: an empty certificate, the X509 type and
			// DateTime.MinValue.
			_ID = id;

		}

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public CertificateInfo()
		{
		
		}
		/// <summary>
		/// method to add RespondWith value To CertificateInfo. 
		/// </summary>
		/// <param name="RespondWith">string containing RespondWith.</param>
		public void AddRespondWithValue(string RespondWith)
		{
			// Values are appended in call order and duplicates are kept.
			_RespondWithList.Add(RespondWith);
		}

		/// <summary>
		/// Get array of RespondWith from CertificateInfo. 
		/// </summary>
		/// <returns>ArrayList containing respond with values.</returns>
		public ArrayList GetRespondWithValues()
		{
			// The live list is returned, so caller changes are kept in this object.
			return _RespondWithList;
		}

		/// <summary>
		/// Get/Set property to retrieve HistoricalValidationTimeInstant from CertificateInfo.
		/// </summary>	
		public System.DateTime HistoricalValidationTimeInstant 
		{	get
			{	return m_HistoricalValidationTimeInstant;}
			// The default is DateTime.MinValue, and nothing here marks the instant as unset.
			set
			{	m_HistoricalValidationTimeInstant = value;}
		}

		/// <summary>
		/// Get/Set property to retrieve ID from CertificateInfo.
		/// </summary>	
		public string ID 
		{	get
			{	return _ID;}
			set
			{	_ID = value;}
		}


		/// <summary>
		/// Get/Set property to retrieve CertificateType from CertificateInfo.
		/// </summary>	
		public CertificateTypeEnum certificateType 
		{	get
			{	return _CertificateType;}
			set
			{	_CertificateType = value;}
		}
				
		/// <summary>
		/// Get/Set property to retrieve Certificate from CertificateInfo.
		/// </summary>	
		public string Certificate 
		{	get
			{	return _Certificate;}
			set
			{	_Certificate = value;}
		}
		



	}
}
