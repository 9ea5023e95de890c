/*
 * Represents a response with no payload: every Encode and Decode override does nothing, and the
 * byte-array Encode returns null.
 */
using System.IO;

namespace PDFSnSLib.ARP
{
	public class TestConnectionARPResponse : ARPResponse
	{
		public override byte[] Encode()
		{
			return null;
		}

		public override void Decode(byte[] byteIn)
		{
		}

		public override void Encode(Stream streamOut)
		{
		}

		public override void Decode(Stream streamIn)
		{
		}
	}
}
