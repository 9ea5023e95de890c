using System;
using System.Security.Cryptography;

namespace Dallanix.ADSS.Client
{
	public class SignatureAlgorithm
	{
		#region Enums

		public enum Algorithm
		{
			dsaWithSHA,
			dsaWithSHA1,
			ecdsa_With_SHA1,
			md2WithRSAEncryption,
			md4WithRSAEncryption,
			md5WithRSAEncryption,
			rsaEncryption,
			rsaSignatureWithRipemd128,
			rsaSignatureWithRipemd160,
			sha1WithRSAEncryption,
			sha256WithRSAEncryption,
			sha384WithRSAEncryption,
			sha512WithRSAEncryption
		}
		#endregion Enums

		#region Members

		private Algorithm _signatrueAlgorithm;
		#endregion Members

		
		#region Fucntions

		/// <summary>
		/// SIG_Algorithm property gets and sets the signature algorithm
		/// SIG Algorithm specifies the algorithm to be used to assemble the signature.
		/// SIG_Algorithm should be complient with the Signature Algorithm listed in 
		/// the authentication credential. Although SIG_Algorithm and Signature Algorithm
		/// element both are separate things SIG_Algorithm should be according to Signature
		/// Algorithm element value.
		/// </summary>
		public Algorithm SIGAlgorithm
		{
			get {return _signatrueAlgorithm;}
			set {_signatrueAlgorithm = value;}
		}
		/// <summary>
		/// GetOID returns the OID type according to the Signature Algorithm defined
		/// </summary>
		public Oid GetOID()
		{
			// Throws for an algorithm value outside the enum, since GetStringOID has no mapping
			// for it.
			return new Oid(GetStringOID(_signatrueAlgorithm));
		}
		/// <summary>
		/// GetOID returns the OID type of the specified SIG_Algorithm.
		/// </summary>
		public static Oid GetOID(Algorithm signatureAlgorithm)
		{
			return new Oid(SignatureAlgorithm.GetStringOID(signatureAlgorithm));
		}
		/// <summary>
		/// GetStringOID is used internally to set the algorithm type.
		/// It sets the string to oid value.
		/// </summary>
		private static string GetStringOID(Algorithm sigAlgo)
		{
			// Each enum member maps to one fixed dotted OID string; adding a member without a case
			// here makes GetOID throw.
			switch(sigAlgo)
			{
				
				case Algorithm.dsaWithSHA:
					return "1.2.840.10040.4.3";			//DSA and SHA-1 Algorithm 
				case Algorithm.dsaWithSHA1:
					return "1.3.14.3.2.27";			//DSA and SHA-1 combination 
				case Algorithm.ecdsa_With_SHA1:
					return "1.2.840.10045.4.1";			//ECDSA with SHA-1
				case Algorithm.md2WithRSAEncryption:			//RSA Encryption with MD2 message digest
					return "1.2.840.113549.1.1.2";			
				case Algorithm.md4WithRSAEncryption:
					return "1.2.840.113549.1.1.3";
				case Algorithm.md5WithRSAEncryption:			//RSA Encryption with MD5 message digest
					return "1.2.840.113549.1.1.4";
				case Algorithm.rsaEncryption:
					return "1.2.840.113549.1.1.1";			// codes for RSA Encryprtion 
				case Algorithm.rsaSignatureWithRipemd128:
					return "1.3.36.3.3.1.3";
				case Algorithm.rsaSignatureWithRipemd160:
					return "1.3.36.3.3.1.2";
				case Algorithm.sha1WithRSAEncryption:			//RSA Signature with SHA-1
					return "1.2.840.113549.1.1.5";
				case Algorithm.sha256WithRSAEncryption:			//RSA Signature with SHA-256
					return "1.2.840.113549.1.1.11";
				case Algorithm.sha384WithRSAEncryption:			//RSA Signature with SHA-384
					return "1.2.840.113549.1.1.12";
				case Algorithm.sha512WithRSAEncryption:			//RSA Signature with SHA-512
					return "1.2.840.113549.1.1.13";
				default:
					throw new Exception("Algorithm not supported.");
			}
		}
		/// <summary>
		/// Initliaze and sets the algorithm to specified algorithm
		/// </summary>
		public SignatureAlgorithm(Algorithm sigAlgo)
		{
			_signatrueAlgorithm = sigAlgo;
		}

		#endregion Functions
	}
}
