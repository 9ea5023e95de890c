/*
 * Decodes an extended revocation reply from a binary stream: the same leading fields as
 * RevocationResponse, then a table of revocation entries per subject, a table of certificate
 * chains per subject and a trailing ASCII message. BinaryReader reads the integers as 4-byte
 * little-endian values. Every byte blob carries a 4-byte length prefix and is read by ReadBlock.
 * Both tables are keyed by X500DN, which compares subjects by their name text.
 */
using PDFSnSLib;
using PDFSnSLib.ARP;

using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace App.Revocation
{
    internal class ExtendedRevocationResponse : RevocationResponse
    {
        Dictionary<X500DN, X509Certificate2[]> certChainSummary;
        MultiMap<X500DN, RevocationInfo> revocationSummary;
        public Dictionary<X500DN, X509Certificate2[]> CertChainSummary
        {
            set { this.certChainSummary = value; }
            get { return this.certChainSummary; }
        }

        public MultiMap<X500DN, RevocationInfo> RevocationSummary
        {
            set { this.revocationSummary = value; }
            get { return this.revocationSummary; }
        }

        public override byte[] Encode()
        {
            return null;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream and hands them to the stream decoder, so both entry
        /// points share one layout.
        /// </summary>
        public override void Decode(byte[] data)
        {
            Decode(new MemoryStream(data));
        }

        public override void Encode(Stream stream)
        {
        }

        public override void Decode(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            transactionId = reader.ReadInt32();
            int certificateStatus = reader.ReadInt32();
            int bTrustStatus = reader.ReadInt32();
            this.trustStatus = (bTrustStatus == 0) ? false : true;
            // Words read into opaque are consumed only to stay aligned with the layout, and their
            // values are discarded. A Good or Unknown status is followed by one such word, Revoked
            // by the reason instead, and any other status by nothing.
            int opaque;
            switch (certificateStatus)
            {
                case (int)RevocationStatus.Good:
                    this.certificateStatus = RevocationStatus.Good;
                    opaque = reader.ReadInt32();
                    break;

                case (int)RevocationStatus.Revoked:
                    this.certificateStatus = RevocationStatus.Revoked;
                    revocationReason = (RevocationReason)reader.ReadInt32();
                    break;

                case (int)RevocationStatus.Unknown:
                    this.certificateStatus = RevocationStatus.Unknown;
                    opaque = reader.ReadInt32();
                    break;
                 default:
                    this.certificateStatus= RevocationStatus.NotSet;
                    break;
            }

            opaque = reader.ReadInt32();
            // A count of zero or less leaves the table empty.
            int cnt_it = reader.ReadInt32();
            revocationSummary = new MultiMap<X500DN, RevocationInfo>();
            for (int i = 0; i < cnt_it; i++)
            {
                X500DN xdn =new X500DN( new X500DistinguishedName(ReadBlock(reader)));
                RevocationInfo rev_info = new RevocationInfo();
                // RevocationInfo decodes straight from the underlying stream rather than through
                // reader, so the layout relies on it resuming right after the name block.
                rev_info.Decode(stream);
                revocationSummary.Add(xdn, rev_info);
            }

            opaque = reader.ReadInt32();
            cnt_it = reader.ReadInt32();
            certChainSummary = new Dictionary<X500DN, X509Certificate2[]>();
            for (int i = 0; i < cnt_it; i++)
            {
                opaque = reader.ReadInt32();
                X500DN xdn = new X500DN(new X500DistinguishedName(ReadBlock(reader)));
                opaque = reader.ReadInt32();
                int sz = reader.ReadInt32();
                if (sz < 0)
                    throw new InvalidDataException();
                var certs = new List<X509Certificate2>();
                for (int ii = 0; ii < sz; ii++)
                {
                    certs.Add(new X509Certificate2(ReadBlock(reader)));
                }
                // Dictionary.Add throws ArgumentException if two chains carry the same subject
                // name.
                certChainSummary.Add(xdn, certs.ToArray());
            }

            // The trailing message is read for every status here, whereas the base class reads a
            // message only for Unknown.
            errorMessage = Encoding.ASCII.GetString(ReadBlock(reader));
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            int len = reader.ReadInt32();
            if (len < 0)
                throw new InvalidDataException();
            using (MemoryStream buffer = new MemoryStream())
            {
                byte[] chunk = new byte[4096];
                while (len > 0)
                {
                    // Reads at most 4096 bytes per pass, so a length of 10000 is read as 4096,
                    // 4096 and 1808. A stream that ends early stops the loop, and the shorter
                    // array comes back without an error.
                    int n = reader.Read(chunk, 0, chunk.Length < len ? chunk.Length : len);
                    if (n == 0)
                        break;
                    buffer.Write(chunk, 0, n);
                    len -= n;
                }
                return buffer.ToArray();
            }
        }
    }
}
