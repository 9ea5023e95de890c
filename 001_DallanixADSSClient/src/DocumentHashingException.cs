/*
 * Signals a hashing request missing mandatory fields or an unrecognized reply.
 */
using System;

namespace Dallanix.ADSS.Client
{
	public class DocumentHashingException:Exception
	{
		#region constructor
		public DocumentHashingException(String message):base(message)
		{
		}
		#endregion constructor
	}
}
