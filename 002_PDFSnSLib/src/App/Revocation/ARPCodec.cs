/*
 * Wraps an ARP request in a length-prefixed frame and turns a response buffer into a typed
 * response object. Decode reads a leading Int32 code, picks the matching response class, and lets
 * that object read the rest of the same stream.
 */
using System;
using System.Text;
using System.IO;
using PDFSnSLib.ARP;

namespace App.Revocation
{
    class ARPCodec
    {
        public static byte[] Encode(ARPRequest arpReq)
        {
            byte[] buffer = arpReq.Encode();
            // Room for a 4-byte length prefix plus the payload. For example, a 10-byte request
            // gives 14 bytes, with the first four holding 10 in the machine's byte order.
            byte[] result = new byte[sizeof(int) + buffer.Length];
            int index = 0;

            //1. Insert Request Lenght
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, result, index, sizeof(int));
            index += sizeof(int);

            //2 Insert Request itself
            Buffer.BlockCopy(buffer, 0, result, index, buffer.Length);

            return result;
        }

        public static ARPResponse Decode(byte[] buffer)
        {
            MemoryStream stream = new MemoryStream(buffer);
            BinaryReader breader = new BinaryReader(stream);
            int responseCode = breader.ReadInt32();
            ARPResponse result = null;

            switch (responseCode)
            {
                case 400:
                    result = new TestConnectionARPResponse();
                    break;
                case 401:
                    result = new RevocationResponse();
                    break;
                case 402:
                    result = new ExtendedRevocationResponse();
                    break;

                default:
                    // An unrecognised code yields null, so callers must check the result.
                    return null;
            }
            // The reader has already consumed the 4-byte code, so the response decodes from the
            // bytes right after it.
            result.Decode(stream);

            return result;
        }
    }
}
