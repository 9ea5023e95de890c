/*
 * Abstract encryptor: subclasses provide the algorithm, and Seal returns bytes for the PDF at a
 * path.
 */
namespace PDFSnSLib
{
    /// <summary>Encrypts a PDF.</summary>
    public abstract class Sealer
    {
        protected EncryptionAlgorithm encAlgorithm;

        public abstract EncryptionAlgorithm EncryptionAlgorithm { get; set; }

        public abstract byte[] Seal(string path);
    }
}
