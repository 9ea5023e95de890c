using System.IO;
using System.Xml;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Abstarct class Request derived from base class Message used to define methods for serialization of  
	/// signature request to XmlDocument and Parsing of Response Xml doc recieved from signing server. 
	/// This class also has properties common for all request messages sent to singing server, OriginatorId 
	/// and RequestId.
	/// </summary>
	abstract public class Request : Message	
	{
		//	declare member variable for OriginatorId
		private string _OriginatorID = "";
		//	declare member variable for RequestId
		private string _RequestID = "";

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Request()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="originatorID">string containing OriginatorID</param>
		public Request(string originatorID)
		{
			// The RequestID is left as an empty string here and remains so until it is set.
			_OriginatorID = originatorID;
		}
		/// <summary>
		/// Get/Set OriginatorID  property.
		/// </summary>
		public string OriginatorID 
		{	get
			{	return _OriginatorID;}
			// Null is accepted here, but the request generators compare against the empty string,
			// so a null ID is not caught by their mandatory-field checks.
			set
			{	_OriginatorID = value;}
		}

		/// <summary>
		/// Get/Set property for RequestId.
		/// </summary>
		public string RequestID 
		{	get
			{	return _RequestID;}
			// An empty RequestID is omitted from the assembly request, but the empty-field request
			// always writes it as an attribute, even when empty.
			set
			{	_RequestID = value;}
		}
		//	generic method to send the request 

		/// <summary>
		/// Defines abstarct method for class derived from Request class for sending Request to singning server.
		/// </summary>
		/// <param name="url">Supply fully qualify url to singning server.</param>
		/// <returns>Response object containing response from singning server to above request.</returns>
		abstract public Response Send(string url);

		/// <summary>
		/// Defines abstarct method for class derived from Request class to Parse response to 		
		/// appropriate Response type object.
		/// </summary>
		/// <returns>Response object containing response parsed from xml.</returns>
		abstract public Response ParseResponse(System.IO.StreamReader reader);

		/// <summary>
		/// Defines abstarct method for class derived from Request class to Parse response to 	
		/// appropriate Response type object.
		/// </summary>
		/// <param name="response">xml response as string</param>
		/// <returns>Response object containing response parsed from xml.</returns>
		abstract public Response ParseResponse(string response);

		/// <summary>
		/// Defines abstarct method for class derived from Request class to Parse response to 		
		/// appropriate Response type object.
		/// </summary>
		/// <param name="_document">xml response as XmlDocument</param>
		/// <returns>Response object containing response parsed from xml.</returns>
		abstract public Response ParseResponse(System.Xml.XmlDocument _document );


	}
}
