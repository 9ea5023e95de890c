/*
 * Carries an optional message as an ApplicationException subtype and adds no members of its own.
 */
using System;
namespace PDFSnSLib
{
	public class CertificateValidationException : ApplicationException
	{
		public CertificateValidationException()
		{
		}
		public CertificateValidationException(string message) : base(message)
		{
		}
	}
}
