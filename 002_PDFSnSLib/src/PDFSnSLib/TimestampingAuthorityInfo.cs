using System.Security.Cryptography.X509Certificates;
using PDFSnSLib;

namespace PDFSnSLib
{
	/// <summary>
    /// RFC 3161 Timestamping Authority (TSA) informatinon
	/// </summary>
	public class TimestampingAuthorityInfo
	{
		/// <summary>
		/// TSA address
		/// </summary>
		private string tsaAddress;

		/// <summary>
        /// Says gettings password for HTTP identification or not
		/// </summary>
		private bool httpAuthenticationRequired;

		/// <summary>
		/// Username for HTTP identification
		/// </summary>
		private string tsaUsername;

		/// <summary>
		/// Password for HTTP identifiation
		/// </summary>
		private string tsaPassword;

		/// <summary>
		/// Add Nonce value in the timestamp request or not
		/// </summary>
		private bool addNonce;

		/// <summary>
		/// TSA issued OID
		/// </summary>
		private string tsaIssuedPolicy;
		/// <summary>
		/// Like every flag here this defaults to false, so a new instance asks for no nonce, no TSA
		/// certificate and no authentication.
		/// </summary>
		private bool askForTSACert;
		/// <summary>
		/// Does TSA has SSL protection
		/// </summary>
		private bool requireSslAuthentication;
		
		/// <summary>
		/// Client's certificate
		/// </summary>
		private X509Certificate2 clientCert;

		/// <summary>
		/// Gets or sets TSA address
		/// </summary>
		public string Address
		{
			// Stored as given; nothing here checks its format, and the parameterless constructor
			// leaves it null.
			get	{ return tsaAddress; }
			set	{ tsaAddress = value; }
		}

		/// <summary>
		/// Gets or sets the value whether or not to add a Nonce value in the timestamp request
		/// </summary>
		public bool AddNonce
		{
			get	{ return addNonce; }
			set	{ addNonce = value; }
		}

		/// <summary>
		/// Gets or sets TSA issued OID
		/// </summary>
		public string Policy
		{
			// Kept as text; nothing here checks that it is a dotted OID.
			get	{ return tsaIssuedPolicy; }
			set	{ tsaIssuedPolicy = value; }
		}

		/// <summary>
		/// Gets or sets the value whether or not to ask for the TSA's cert.
		/// </summary>
		public bool AskForTSACert
		{
			get	{ return askForTSACert; }
			set	{ askForTSACert = value; }
		}

		/// <summary>
		/// Gets or sets HTTP authentication is required or not
		/// </summary>
		public bool HttpAuthenticationRequired
		{
			// Independent of Username and Password. Setting credentials does not turn it on, and
			// clearing it does not clear them.
			get	{ return httpAuthenticationRequired; }
			set	{ httpAuthenticationRequired = value; }
		}


		/// <summary>
		/// Gets or sets username for HTTP authentication
		/// </summary>
		public string Username
		{
			get	{ return tsaUsername; }
			set	{ tsaUsername = value; }
		}


		/// <summary>
		/// Gets or sets password for HTTP authentication
		/// </summary>
		public string Password
		{
			get	{ return tsaPassword; }
			set	{ tsaPassword = value; }
		}

		/// <summary>
		/// Gets or sets the value as to wether or not SSL authentication is required
		/// </summary>
		public bool SslAuthenticationRequired
		{
			// Independent of SslClientAuthCert; a certificate can be set while this stays false.
			get	{ return requireSslAuthentication; }
			set	{ requireSslAuthentication = value; }
		}

		/// <summary>
		/// Gets and sets client's SSL certificate
		/// </summary>
		public X509Certificate2 SslClientAuthCert
		{
			get	{ return clientCert; }
			set	{ clientCert = value; }
		}

		/// <summary>
		/// Creates an TimestampingAuthorityInfo
		/// </summary>
		public TimestampingAuthorityInfo()
		{
		}

		/// <summary>
		/// Creates an TimestampingAuthorityInfo
		/// </summary>
		public TimestampingAuthorityInfo(string tsaAddress)
		{
			// Only the address is set; flags stay false and the other strings stay null.
			this.tsaAddress = tsaAddress;
		}		
	}

}
