/*
 * Thrown by the WindowsSigner constructor when no store certificate matches the given identifier.
 */
namespace PDFSnSLib
{
    public class SignerNotFoundException : System.ApplicationException
    {
        public SignerNotFoundException()
        {
        }

        public SignerNotFoundException(string message)
            : base(message)
        {
        }
    }
}
