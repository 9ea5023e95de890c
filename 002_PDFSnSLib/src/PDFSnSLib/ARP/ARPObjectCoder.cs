/*
 * Frames ARP requests for sending and turns received bytes into a response object. Encode puts the
 * request's byte count in front of its own encoding as a four-byte integer in machine byte order.
 * Decode reads a leading four-byte integer, uses it to pick the response type, and lets that
 * object read the rest of the stream.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
namespace PDFSnSLib.ARP
{
    class ARPObjectCoder
    {
        public static byte[] Encode(ARPRequest obj)
        {
            byte[] bytes = obj.Encode();
            byte[] final = new byte[4 + bytes.Length];
            int index = 0;

            Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, final, index, 4); index +=4;
            Buffer.BlockCopy(bytes, 0, final, index, bytes.Length);
            
            return final;
        }

        public static ARPResponse Decode(byte[] bytes)
        {
            System.IO.Stream stream = new System.IO.MemoryStream(bytes);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            int length = reader.ReadInt32();

            ARPResponse response = null;
            switch (length)
            {
                case 400:
                    response = new TestConnectionARPResponse();
                    break;
                case 401:
                    response = new RevocationResponse();
                    break;
                case 402:
                    response = new DetailedRevocationResponse();
                    break;
                // Codes other than 400, 401 and 402 return null, so callers have to check the
                // result.
                default:
                    return null;
            }
            response.Decode(stream);

            return response;
        }
    }
}
