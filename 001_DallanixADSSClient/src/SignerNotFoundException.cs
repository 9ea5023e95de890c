using System;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for SignerNotFoundException.
	/// </summary>
	public class SignerNotFoundException:ApplicationException
	{
		public SignerNotFoundException():base(){}
		public SignerNotFoundException(string message):base(message){}
	}
}
