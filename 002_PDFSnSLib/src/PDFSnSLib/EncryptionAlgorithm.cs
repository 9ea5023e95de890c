/*
 * Lists five encryption choices, numbered 0 to 4 in order.
 */
namespace PDFSnSLib
{
    public enum EncryptionAlgorithm
    {
        RC4_128 = 0,
        AES_128 = 1,
        AES_192 = 2,
        AES_256 = 3,
        TRIPLE_DES = 4
    }
}
