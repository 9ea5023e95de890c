/*
 * Base for coded requests that subclasses encode to, and decode from, a byte array or a stream.
 */
using System.IO;
namespace PDFSnSLib.ARP
{
public abstract class ARPRequest : IARPEncodable
{
protected int requestCode;
public int Code
{
get
{
return this.requestCode;
}
set
{
this.requestCode = value;
}
}
public abstract byte[] Encode();
public abstract void Decode(byte[] code);
public abstract void Encode(Stream encodeStream);
public abstract void Decode(Stream encodeStream);
}
}
