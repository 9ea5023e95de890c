using System;
namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for SignatureAssemblyException.
	/// </summary>
	public class SignatureAssemblyException:Exception 
	{
		public SignatureAssemblyException(string message):base(message)
		{
		}
	}
}
