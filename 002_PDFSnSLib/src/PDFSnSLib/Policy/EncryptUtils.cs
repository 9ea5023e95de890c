/*
 * Turns a string into Triple DES ciphertext and back, using one fixed key and IV held in static
 * fields, so Decrypt reverses Encrypt only for bytes produced with that same pair. Text is encoded
 * as UTF-8 before encryption and decoded as UTF-8 after decryption, using the provider's default
 * mode and padding.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;

using System.IO;

namespace PDFSnSLib.Policy
{
    public class EncryptUtils
    {
        /// <summary>
        /// Байты используемые для шифрования-дешифрования
        /// </summary>
        private static readonly byte[] initVectorBytes = Encoding.ASCII.GetBytes("IV_PLACEHOLDER");
        /// <summary>
        /// Both methods read these same arrays; Decrypt hands the provider copies made by Clone,
        /// while Encrypt passes the arrays themselves.
        /// </summary>
        private static readonly byte[] encryptionKey = Encoding.ASCII.GetBytes("REPLACE_WITH_24_BYTE_KEY");

        /// <summary>
        /// Шифрует входную строку
        /// </summary>
        /// <param name="str">входная строка</param>
        public static byte[] Encrypt(string str)
        {
            // Null and empty input both give null, so an empty string does not round-trip:
            // Decrypt(null) returns null, not an empty string.
            if (string.IsNullOrEmpty(str))
                return null;

            byte[] inputBytes = Encoding.UTF8.GetBytes(str);

            using (var outputMemStream = new MemoryStream())
            using (TripleDES TripleDes = new TripleDESCryptoServiceProvider())
            using (ICryptoTransform  encryptor = TripleDes.CreateEncryptor(encryptionKey, initVectorBytes))
                using (CryptoStream cryptoStream = new CryptoStream(outputMemStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(inputBytes, 0, inputBytes.Length);
                // FlushFinalBlock writes the padded last block; without it, ToArray would miss the
                // tail of the ciphertext.
                cryptoStream.FlushFinalBlock();
                return outputMemStream.ToArray();
            }
        }

        /// <summary>
        /// Дешифрует входную строку
        /// </summary>
        /// <param name="bytes">входная строка</param>
        public static string Decrypt(byte[] bytes)
        {
            // Null or empty bytes give null, matching what Encrypt returns for an empty string.
            if (bytes == null || bytes.Length == 0)
                return null;

            using (var outputMemStream = new MemoryStream())
            using (TripleDES TripleDes = new TripleDESCryptoServiceProvider())
            using (ICryptoTransform encryptor = TripleDes.CreateDecryptor((byte[])encryptionKey.Clone(), (byte[])initVectorBytes.Clone()))
                using (CryptoStream cryptoStream = new CryptoStream(outputMemStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(bytes, 0, bytes.Length);
                // Finishing the transform checks and strips the padding, so bytes not made with
                // this key and IV can throw CryptographicException here.
                cryptoStream.FlushFinalBlock();

                return Encoding.UTF8.GetString(outputMemStream.ToArray());
            }
        }
    }
}
