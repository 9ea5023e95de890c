/*
 * Abstract base that collects the options of a verification request, such as transaction, version
 * and time, an optional historical validation time, key usages, respond-with items, quality levels
 * and gateway details, for subclasses to use. It adds no request building of its own; subclasses
 * read these values through the properties and list getters.
 */
using System;
using System.Collections;
namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Base class for XML based signature verification request.
	/// </summary>
	public abstract class VerificationRequest:Request
	{
		// Required elements of the verification request.
		#region "Private Members"
		
		private string m_transactionID = "";
		private string m_version = "";
		private DateTime m_timeInstant;
		
		private DateTime m_HistoricalValidationTimeInstant;
		protected internal DateTime temp;
		
		/// <summary>
		/// These lists hold enum values as object in an untyped ArrayList, so readers cast them
		/// back.
		/// </summary>
		private ArrayList m_keyUsageList = new ArrayList();
		private ArrayList m_respondWithList = new ArrayList();
		
		private string m_certificateQualityLevel = "";
		private string m_SignatureQualityLevel = "";
		private string m_signatureQualityRequirementsValue = "";
		private string m_gatewayOriginatorID = "";
		private string m_gatewayRespondAddress = "";
		
		#endregion
		
		#region "Constructors"
		public VerificationRequest()
		{
		}
		/// <summary>
		/// Passes the originator ID to the Request base constructor; the parameterless constructor
		/// leaves the strings empty and the dates at default(DateTime).
		/// </summary>
		public VerificationRequest(string transactionID, string OriginatorID, string version, DateTime timeInstant):base(OriginatorID)
		{
			this.m_transactionID = transactionID  ;
			this.m_version = version;
			this.m_timeInstant = timeInstant ;
		}
		
		protected bool IsHistoricalValidationSet()
		{			
			// Compares with temp, not with a constant: while temp keeps its default, any
			// historical time other than default(DateTime) counts as set, and setting the property
			// back to that default clears it.
			if(this.m_HistoricalValidationTimeInstant != temp)
				return true;
			return false;
		}
		public void AddKeyUsage(ADSSUtils.KeyUsageEnum keyUsage )
		{
			this.m_keyUsageList.Add(keyUsage);
		}
		
		public void AddRespondWithItem(ADSSUtils.RespondWithEnum RespondWith)
		{
			this.m_respondWithList.Add(RespondWith);
		}
		
		public ArrayList GetRespondWithItems()
		{
			// Returns the live list; entries keep insertion order and may repeat, since
			// AddRespondWithItem does not check for duplicates.
			return this.m_respondWithList;
		}
		
		public ArrayList GetKeyUsageList()
		{
			return this.m_keyUsageList;
		}
		#endregion
		
		#region "Public Properties"
		public string CertificateQualityLevel
		{
			get{return this.m_certificateQualityLevel;}
			set{this.m_certificateQualityLevel = value;}
		}
		
		public string SignatureQualityLevel
		{
			get{return this.m_SignatureQualityLevel;}
			set{this.m_SignatureQualityLevel = value;}
		}
		
		public string SignatureQualityRequirementsValue
		{
			get{return this.m_signatureQualityRequirementsValue;}
			set{this.m_signatureQualityRequirementsValue = value;}
		}
		
		public string GatewayOriginatorID
		{
			get{return this.m_gatewayOriginatorID;}
			set{this.m_gatewayOriginatorID = value;}
		}
		
		public string GatewayRespondAddress
		{
			get{return this.m_gatewayRespondAddress;}
			set{this.m_gatewayRespondAddress = value;}
		}
		
		public System.DateTime HistoricalValidationTimeInstant
		{
			get{return m_HistoricalValidationTimeInstant;}
			set{this.m_HistoricalValidationTimeInstant = value;}
		}
		
		public DateTime TimeInstant
		{
			get{return m_timeInstant;}
			set{m_timeInstant = value;}
		}
		public string TransactionID
		{
			get{return m_transactionID;}
			set{m_transactionID = value;}
		}
		public string version
		{
			get{return m_version;}
			set{m_version = value;}
		}
		#endregion
	}
}
