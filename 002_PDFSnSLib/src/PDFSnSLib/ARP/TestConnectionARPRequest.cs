/*
 * A request with code 100. Its byte-array form is just that code from BitConverter, so it is four
 * bytes in the machine's byte order.
 */
using System;
using System.IO;
using System.Text;
namespace PDFSnSLib.ARP
{
public class TestConnectionARPRequest : ARPRequest
{
public TestConnectionARPRequest() : base() { this.Code = 100; }
public override byte[] Encode()
{
return BitConverter.GetBytes(Code);
}
public override void Decode(byte[] data) { }
public override void Encode(Stream encodeStream) {}
public override void Decode(Stream encodeStream) {}
}
}
