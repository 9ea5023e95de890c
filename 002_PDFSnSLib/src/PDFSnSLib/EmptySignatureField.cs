/*
 * A SignatureField subclass that adds no members of its own.
 */
namespace PDFSnSLib
{
	public class EmptySignatureField : SignatureField
	{
	}
}
