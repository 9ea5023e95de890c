using System;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for EmptySignatureFieldException.
	/// </summary>
	public class EmptySignatureFieldException : Exception 
	{
		public EmptySignatureFieldException(String message):base(message )
		{
			
		}
	}
}
