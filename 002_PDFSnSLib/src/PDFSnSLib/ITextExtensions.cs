using System.Reflection;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>Members that the code calls and iTextSharp.LGPLv2.Core lacks, written on its API.</summary>
    internal static class ITextExtensions
    {
        extension(PdfReader reader)
        {
            /// <summary>True when the document is sealed for certificates (public-key security handler).</summary>
            public bool IsCertEncrypted()
            {
                PdfDictionary encrypt = reader.Trailer == null ? null : (PdfDictionary)PdfReader.GetPdfObject(reader.Trailer.Get(PdfName.Encrypt));
                return encrypt != null && new PdfName("Adobe.PubSec").Equals(encrypt.Get(PdfName.Filter));
            }

            public bool Is128KeyCert()
            {
                return reader.IsCertEncrypted() && reader.Is128Key();
            }
        }

        extension(PdfPkcs7 pkcs7)
        {
            /// <summary>The digest that an adbe.pkcs7.sha1 signature carries as its content; null for others.</summary>
            public byte[] RsaData
            {
                get { return ReadRsaData(pkcs7); }
            }
        }

        private static byte[] ReadRsaData(PdfPkcs7 pkcs7)
        {
            foreach (FieldInfo field in typeof(PdfPkcs7).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(byte[]) && field.Name.ToLowerInvariant().Contains("rsadata"))
                    return (byte[])field.GetValue(pkcs7);
            return null;
        }
    }
}
