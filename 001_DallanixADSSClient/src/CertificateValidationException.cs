/*
 * Application exception type for certificate validation errors, with or without a message.
 */
using System;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for CertificateValidationException.
	/// </summary>
	public class CertificateValidationException:ApplicationException 
	{
		public CertificateValidationException():base() {}
		public CertificateValidationException(string message):base(message) {}
	}
}
