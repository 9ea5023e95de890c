/*
 * An Exception subclass that only passes its message to the base constructor.
 */
using System;
namespace PDFSnSLib
{
	public class TrialExpireException : Exception
	{
		public TrialExpireException(string message) : base(message)
		{
		}
	}
}
