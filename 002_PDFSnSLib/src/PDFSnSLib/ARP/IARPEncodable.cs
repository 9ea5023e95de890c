using System.IO;

namespace PDFSnSLib.ARP
{
    /// <summary>An object that travels in an ARP frame.</summary>
    public interface IARPEncodable
    {
        byte[] Encode();
        void Decode(byte[] code);
        void Encode(Stream encodeStream);
        void Decode(Stream encodeStream);
    }
}
