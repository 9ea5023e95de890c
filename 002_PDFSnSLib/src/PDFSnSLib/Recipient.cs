/*
 * Pairs an X509 certificate with a Permissions object. Both constructors reject a null
 * certificate, and the two-argument constructor also rejects null permissions.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
	public class Recipient
	{
		private X509Certificate2 certificate;

		private Permissions permissions;

		/// <summary>
		/// The setter does no null check, so Certificate can become null after construction.
		/// </summary>
		public X509Certificate2 Certificate
		{
			get
			{
				return certificate;
			}
			set
			{
				certificate = value;
			}
		}

		public Permissions Permissions
		{
			get
			{
				return permissions;
			}
			set
			{
				permissions = value;
			}
		}

		/// <summary>
		/// With this constructor, Permissions stays null until it is assigned.
		/// </summary>
		public Recipient(X509Certificate2 certificate)
		{
			X509Certificate2 value = certificate;
			if (value == null)
			{
				string message = StringLookup.auh("");
				throw new ArgumentNullException(message);
			}
			this.certificate = certificate;
		}

		public Recipient(X509Certificate2 certificate, Permissions permissions)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException(StringLookup.auh(""));
			}
			if (permissions == null)
			{
				throw new ArgumentNullException(StringLookup.auh(""));
			}
			this.certificate = certificate;
			this.permissions = permissions;
		}
	}
}
