using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Abstarct class Response derived from base class Message used as base class for responses sent by 
	/// singning server. This class define ResponseType strings as well as properties common for all types 
	/// of messages, ResponseStatsu, RequestID, ResponseID and ErrorMessage.
	/// </summary>
	abstract public class Response : Message
	{
		/// <summary>
		/// Define string containing value SV. 
		/// </summary>
		static public string RESPONSE_TYPE_SV ="SV";

		/// <summary>
		/// Define string containing value CV. 
		/// </summary>
		static public string RESPONSE_TYPE_CV ="CV";
		
		/// <summary>
		/// Define string containing value Success. 
		/// </summary>
		static public string RESULT_MAJOR_TYPE_Success ="Success";
		
		/// <summary>
		/// Define string containing value VersionMismatch. 
		/// </summary>
		static public string RESULT_MAJOR_TYPE_VersionMismatch ="VersionMismatch";
		
		/// <summary>
		/// Define string containing value Sender. 
		/// </summary>
		static public string RESULT_MAJOR_TYPE_Sender ="Sender";
		
		/// <summary>
		/// Define string containing value Receiver. 
		/// </summary>
		static public string RESULT_MAJOR_TYPE_Receiver ="Receiver";
		
		/// <summary>
		/// Define string containing value OTHER. 
		/// </summary>
		static public string RESULT_MAJOR_TYPE_OTHER ="OTHER";
		
		/// <summary>
		/// Define string containing value Incomplete. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_Incomplete ="Incomplete";
		
		/// <summary>
		/// Define string containing value TryLater. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_TryLater ="TryLater";
		
		/// <summary>
		/// Define string containing value SigRequired. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_SigRequired ="SigRequired";
		
		/// <summary>
		/// Define string containing value Failure. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_Failure ="Failure";
		
		/// <summary>
		/// Define string containing value Refused. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_Refused ="Refused";
		
		/// <summary>
		/// Define string containing value NoAuthentication. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_NoAuthentication ="NoAuthentication";

		/// <summary>
		/// Define string containing value MessageNotSupported. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_MessageNotSupported ="MessageNotSupported";

		/// <summary>
		/// Define string containing value TimeInstantOutOfRange. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_TimeInstantOutOfRange ="TimeInstantOutOfRange";

		/// <summary>
		/// Define string containing value OTHER. 
		/// </summary>
		static public string RESULT_MINOR_TYPE_OTHER ="OTHER";

		/// <summary>
		/// Define string containing value Trusted 
		/// </summary>
		static public string CONTENT_STATUS_Trusted ="Trusted";

		/// <summary>
		/// Define string containing value Notrusted. 
		/// </summary>
		static public string CONTENT_STATUS_NotTrusted = "NotTrusted";

		/// <summary>
		/// Define string containing value valid 
		/// </summary>
		static public string SIGNATURE_STATUS_Valid = "Valid";
		
		/// <summary>
		/// Define string containing value Invalid. 
		/// </summary>
		static public string SIGNATURE_STATUS_Invalid = "Invalid";
		
		/// <summary>
		/// Define string containing value Indeterminate. 
		/// </summary>
		static public string SIGNATURE_STATUS_Indeterminate = "Indeterminate";
	
		//Define member variable for ResponseStatus.
		private string m_Responsestatus = "";

		//Define member variable for ResponseID.
		private string m_ResponseID = "";

		//Define member variable for ErrorMessage.
		private string m_ErrorMessage = "";

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Response()
		{
		}

		/// <summary>
		/// Abstract method used for parsing response recieved.
		/// </summary>
		/// <param name="_document">XmlDocument containing response.</param>
		abstract protected void Parse(System.Xml.XmlDocument _document );

		/// <summary>
		/// Get/Set property for ErrorMessage common for all messages.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return m_ErrorMessage;
			}
			set
			{
				m_ErrorMessage = value;
			}
		}

		
		/// <summary>
		/// Get/Set property for ResponseId common for all messages.
		/// </summary>
		public string ResponseID
		{
			get
			{
				return m_ResponseID;
			}
			set
			{
				m_ResponseID = value;
			}
		}

		/// <summary>
		/// Get/Set common property for ResponseStatus common for all messages.
		/// </summary>
		public string ResponseStatus
		{
			get
			{
				// This stays empty unless Parse finds a ResponseStatus attribute.
				return m_Responsestatus;
			}
			set
			{
				m_Responsestatus = value;
			}
		}


	}
}
