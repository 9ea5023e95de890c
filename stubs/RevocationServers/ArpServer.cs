// Stands in for the ARP revocation server: its own framed protocol over TCP, optionally in SSL.
// A request is a 4-byte little-endian length and a body (code 100 test connection; 101/102: a
// 256-byte calling-application name, then the target and the issuer certificate, each a 4-byte
// length and DER). The reply (400 test, 401 basic, 402 extended) begins with its type code; the
// server closes the connection after it. The status is computed from the test CA's revoked list,
// and the extended reply carries the CA's CRL as its revocation data.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace RevocationServers
{
    public sealed class ArpServer : IDisposable
    {
        private const int Good = 0, Revoked = 1, Unknown = 2;
        private readonly TestAuthority authority;
        private readonly System.Security.Cryptography.X509Certificates.X509Certificate2 sslCertificate;
        private readonly TcpListener listener;
        private int transaction;

        /// <param name="sslCertificate">the server's certificate with its private key; null serves plain TCP</param>
        public ArpServer(TestAuthority authority, int port = 0, System.Security.Cryptography.X509Certificates.X509Certificate2 sslCertificate = null)
        {
            this.authority = authority;
            this.sslCertificate = sslCertificate;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public ArpServer Start()
        {
            HttpStandIn.Accept(listener, Serve);
            return this;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    if (sslCertificate != null)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(sslCertificate);
                        stream = ssl;
                    }
                    BinaryReader reader = new BinaryReader(stream);
                    int length = reader.ReadInt32();
                    byte[] reply = Answer(new BinaryReader(new MemoryStream(ReadExactly(reader, length))));
                    stream.Write(reply, 0, reply.Length);
                    stream.Flush();
                    stream.Close();
                }
                catch (Exception)
                {
                    // a broken request gets no answer
                }
            }
        }

        private byte[] Answer(BinaryReader request)
        {
            MemoryStream buffer = new MemoryStream();
            BinaryWriter reply = new BinaryWriter(buffer);
            int code = request.ReadInt32();
            if (code == 100)
            {
                reply.Write(400);
                return buffer.ToArray();
            }

            request.ReadBytes(256);
            X509CertificateParser parser = new X509CertificateParser();
            X509Certificate target = parser.ReadCertificate(ReadExactly(request, request.ReadInt32()));
            int status = Unknown;
            if (authority.Issued(target))
                lock (authority.Revoked)
                    status = authority.Revoked.Contains(target.SerialNumber) ? Revoked : Good;

            reply.Write(code == 101 ? 401 : 402);
            reply.Write(Interlocked.Increment(ref transaction));
            reply.Write(status);
            reply.Write(status == Unknown ? 1 : 0);   // trust: 0 is trusted
            if (code == 101)
            {
                if (status == Revoked)
                    reply.Write(CrlReason.KeyCompromise);
                else if (status == Unknown)
                    WriteBlock(reply, Encoding.ASCII.GetBytes("Not issued by " + authority.Certificate.SubjectDN));
                return buffer.ToArray();
            }

            reply.Write(status == Revoked ? CrlReason.KeyCompromise : 0);
            reply.Write(0);
            if (status == Unknown)
            {
                reply.Write(0);   // no revocation summary
                reply.Write(0);
                reply.Write(0);   // no chain summary
                WriteBlock(reply, Encoding.ASCII.GetBytes("Not issued by " + authority.Certificate.SubjectDN));
                return buffer.ToArray();
            }

            reply.Write(1);
            WriteBlock(reply, target.SubjectDN.GetEncoded());
            MemoryStream infoBuffer = new MemoryStream();
            BinaryWriter info = new BinaryWriter(infoBuffer);
            info.Write(0);   // revocation object type: CRL
            WriteBlock(info, authority.Crl().GetEncoded());
            WriteBlock(info, Encoding.ASCII.GetBytes("arp://127.0.0.1:" + Port));
            WriteBlock(info, Encoding.ASCII.GetBytes(authority.Certificate.SubjectDN.ToString()));
            info.Write(4);   // used in: end entity
            info.Write(status);
            info.Write(status == Revoked ? CrlReason.KeyCompromise : 0);
            WriteBlock(info, new byte[0]);
            WriteBlock(info, new byte[0]);
            WriteBlock(reply, infoBuffer.ToArray());

            reply.Write(0);
            reply.Write(1);
            reply.Write(0);
            WriteBlock(reply, authority.Certificate.SubjectDN.GetEncoded());
            reply.Write(0);
            reply.Write(1);
            WriteBlock(reply, authority.Certificate.GetEncoded());
            WriteBlock(reply, new byte[0]);   // no error
            return buffer.ToArray();
        }

        private static void WriteBlock(BinaryWriter writer, byte[] block)
        {
            writer.Write(block.Length);
            writer.Write(block);
        }

        private static byte[] ReadExactly(BinaryReader reader, int length)
        {
            byte[] bytes = reader.ReadBytes(length);
            if (bytes.Length != length)
                throw new EndOfStreamException();
            return bytes;
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
