/*
 * Four RSA signature algorithms that differ in SHA digest size, numbered 0 to 3.
 */
namespace PDFSnSLib
{
	public enum SignatureAlgorithms
	{
		SHA1withRSAEncryption = 0,
		SHA256withRSAEncryption = 1,
		SHA384withRSAEncryption = 2,
		SHA512withRSAEncryption = 3				
	}
}
