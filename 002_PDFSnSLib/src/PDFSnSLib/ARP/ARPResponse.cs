/*
 * Base for ARP server replies. Each subclass supplies the byte-array and stream forms of encoding
 * and decoding.
 */
using System.IO;

namespace PDFSnSLib.ARP
{
    /// <summary>A reply of the ARP server.</summary>
    public abstract class ARPResponse : IARPEncodable
    {
        public abstract byte[] Encode();
        public abstract void Decode(byte[] code);
        public abstract void Encode(Stream encodeStream);
        public abstract void Decode(Stream encodeStream);
    }
}
