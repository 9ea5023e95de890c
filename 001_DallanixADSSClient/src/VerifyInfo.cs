using System;
using System.Collections;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Holds verification result fields as plain strings; every field starts empty, never null, and
	/// nothing here parses or checks the values.
	/// </summary>
	public class VerifyInfo
	{
		#region members
		private String _OverallAssertionStatus=String.Empty;
		private String _AssertionStatus=String.Empty;
		private String _ID=String.Empty;
		/// <summary>
		/// The list is never replaced, so the reference from GetRespondItems stays valid and shows
		/// later additions.
		/// </summary>
		private ArrayList _ResponseItems = new ArrayList();
		private String _ThisUpdate = String.Empty;
		private String _NextUpdate=String.Empty;
		private String _Certificate=String.Empty;
		private String _FailureReason=String.Empty;
		private String _Name=String.Empty;
		private String _ValidDate=String.Empty;
		private String _ValidTime=String.Empty;
		#endregion Members

		#region Constructors
		///<summary>
		///Default construstor
		///</summary>
		public VerifyInfo()
		{

		}
		#endregion Constructors

		#region Properties
		///<summary>
		///See the enum OverallAssertionStatusEnum for valid values.
		///</summary>
		public String OverallAssertionStatus 
		{
			get {return _OverallAssertionStatus;}
			set {_OverallAssertionStatus = value;}
		}
		///<summary>
		///See the enum AssertionStatusEnum for valid values.
		///</summary>
		public String AssertionStatus
		{
			get {return _AssertionStatus;}
			set {_AssertionStatus = value;}
		}
		///<summary>
		///Item element specifies the TSA CRL or OCSP response 
		///depending on RespondWithEnum specified.
		///ID attribute is unique to identfy the specified response item.
		///</summary>
		public String ID 
		{
			get {return _ID;}
			set {_ID = value;}
		}
		///<summary>
		///Next four propeties thisUpdate, nextUpdate, certificate, validDate
		///valieTime are part of Item element. These properties are valid in response only.
		///thisUpdate specifies the wake time of CRL or OCSP signing time (DateTime).	
		///</summary>
		public String ThisUpdate 
		{
			get {return _ThisUpdate;}
			set {_ThisUpdate = value;}
		}
		///<summary>
		///nextUpdate specifies nextUpdate time of CRL or OCSP signing time (DateTime).	
		///</summary>
		public String NextUpdate 
		{
			get {return _NextUpdate;}
			set {_NextUpdate = value;}
		}
		///<summary>
		///Certificate specifies response signed by the key with this certificate.
		///String is the base 64 representaion of the certificate.
		///</summary>
		public String certificate
		{
			get {return _Certificate;}
			set {_Certificate = value;}
		}
		///<summary>
		///FailureReason is valid in response when the status returned is
		///SERVER_FAILURE or NON_RESPONSIVE_SERVER
		///This property is set to some detail why this error was reported 
		///by the server.
		///</summary>
		public String FailureReason 
		{
			get {return _FailureReason;}
			set {_FailureReason = value;}
		}
		///<summary>
		///Name attribute of optionalInput is valid for LookupObjectList 
		///included in request and with those attributes of Objects when TSA service is used.
		///Name specifies the object used in STORE LOOK
		///</summary>
		public String Name 
		{
			get {return _Name;}
			set {_Name = value;}
		}
		///<summary>
		///Validdate of Item element specifies SELECT attribute 
		///for Signer certificate.
		///When verification is done against a given certificate
		///SELECT="0" the crl with result is included in the response.
		///</summary>
		public String ValidDate 
		{
			get {return _ValidDate;}
			set {_ValidDate = value;}
		}
		///<summary>
		///ValidTime of Item element is valid only when the VerifyTimeData is 
		///used with OCSP in the soap envelope in request.
		///specifies SELECT attribute for Signer certificate.
		///When verification is done against a given time and date
		///SELECT="0" OCSP response is included in the response.
		///</summary>
		public String ValidTime 
		{
			get {return _ValidTime;}
			set {_ValidTime = value;}
		}
		#endregion Properties

		#region Functions


		///<summary>
		///This adds RespondItem objects.
		///The property is valid in response and contains CRL or OCSP bytes.
		///</summary>
		public void AddRespondItem(ResponseItem respondItem)
		{
			_ResponseItems.Add(respondItem);
		}
		///<summary>
		///This returns the RespondItem objects.
		///The property is valid in response and contains CRL or OCSP bytes.
		///</summary>
		public ArrayList GetRespondItems()
		{
			// Returns the internal list itself, so callers that add or remove items change this
			// object.
			return _ResponseItems;
		}
		#endregion Functions
	}
}
