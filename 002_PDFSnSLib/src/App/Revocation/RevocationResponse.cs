/*
 * Decodes a revocation reply into a status, a transaction id, a trust flag and, depending on the
 * status, a revocation reason or an error message. ExtendedRevocationResponse derives from it and
 * uses its protected fields. The layout is three 4-byte integers (transaction id, status, trust
 * flag) followed by a tail that depends on the status. Text is carried as a 4-byte length followed
 * by ASCII bytes.
 */
using Licensing;

using PDFSnSLib;
using PDFSnSLib.ARP;

using System.IO;
using System.Text;

namespace App.Revocation
{
    internal class RevocationResponse : ARPResponse
    {
        protected RevocationStatus certificateStatus;
        protected int transactionId;
        protected bool trustStatus;
        protected RevocationReason revocationReason;
        protected string errorMessage;

        public RevocationStatus CertificateStatus
        {
            set { this.certificateStatus = value; }
            get { return this.certificateStatus; }
        }

        public int TransactionId
        {
            set { this.transactionId = value; }
            get { return this.transactionId; }
        }

        public bool TrustStatus
        {
            set { this.trustStatus = value; }
            get { return this.trustStatus; }
        }

        public RevocationReason RevocationReason
        {
            set { this.revocationReason = value; }
            get { return this.revocationReason; }
        }

        public string ErrorMessage
        {
            set { this.errorMessage = value; }
            get { return this.errorMessage; }
        }

        public override byte[] Encode()
        {
            return null;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream and delegates to the stream overload.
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
            // Any nonzero trust word counts as true, so both 1 and -1 give true.
            this.trustStatus = (bTrustStatus == 0) ? false : true;
            switch (certificateStatus)
            {
                // Good carries no further fields, so decoding ends right after the three header
                // integers.
                case (int)RevocationStatus.Good:
                    this.certificateStatus = RevocationStatus.Good;
                    break;

                case (int)RevocationStatus.Revoked:
                    this.certificateStatus = RevocationStatus.Revoked;
                    // The reason integer is cast without a range check, so any value read is
                    // stored as it is.
                    revocationReason = (RevocationReason)reader.ReadInt32();
                    break;

                case (int)RevocationStatus.Unknown:
                    this.certificateStatus = RevocationStatus.Unknown;
                    errorMessage = Encoding.ASCII.GetString(ReadBlock(reader));
                    break;
                 // An unrecognized status code becomes NotSet and leaves the reason and the
                 // message untouched.
                 default:
                    this.certificateStatus= RevocationStatus.NotSet;
                    break;
            }
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            // A negative length throws InvalidDataException, and zero returns an empty array,
            // which decodes to an empty message.
            int len = reader.ReadInt32();
            if (len < 0)
                throw new InvalidDataException();
            using (MemoryStream buffer = new MemoryStream())
            {
                byte[] chunk = new byte[4096];
                while (len > 0)
                {
                    int n = reader.Read(chunk, 0, chunk.Length < len ? chunk.Length : len);
                    // A read of zero bytes means the stream has ended, so the bytes read so far
                    // are returned.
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
