using System;
using System.IO;
using System.Text;

namespace PDFSnSLib.ARP
{
    /// <summary>
    /// Class for representing Revocation Responses 
    /// </summary>
    internal class RevocationResponse : ARPResponse
    {
        //Response
        protected RevocationStatus _cert_status;
        //Server Transaction Id
        protected Int32 _transaction_id;
        //Certificate Truststatus
        protected bool _trust_status;
        //Revocation Reason
        protected RevocationReason _revocation_reason;
        //Error Message
        protected string _error_message;

        /// <summary>
        /// Revocation Status
        /// </summary>
        public RevocationStatus CertificateStatus
        {
            get { return _cert_status; }
            set { _cert_status = value; }
        }


        /// <summary>
        /// Server Transaction Id
        /// </summary>
        public Int32 TransactionId
        {
            get { return _transaction_id; }
            set { _transaction_id = value; }
        }


        /// <summary>
        /// Trust Status of Certificate
        /// </summary>
        public bool TrustStatus
        {
            get { return _trust_status; }
            set { _trust_status = value; }
        }


        /// <summary>
        /// Reason for Revocation
        /// </summary>
        public RevocationReason RevocationReason
        {
            get { return _revocation_reason; }
            set { _revocation_reason = value; }
        }


        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage
        {
            get { return _error_message; }
            set { _error_message = value; }
        }


        /// <summary>
        /// Encode message into a byte array
        /// </summary>
        public override byte[] Encode()
        {
            return null;
        }


        /// <summary>
        /// Decode message from a byte array
        /// </summary>
        public override void Decode(byte[] bytes)
        {
            Decode(new MemoryStream(bytes));
        }


        /// <summary>
        /// Encode Message to a stream
        /// </summary>
        public override void Encode(Stream str)
        {
        }


        /// <summary>
        /// Decode message from a stream
        /// </summary>
        public override void Decode(Stream str)
        {
            // Fields are read in a fixed order: transaction id, status code, trust flag, then any
            // data that belongs to that status. Each value is a 4-byte little-endian integer, as
            // BinaryReader reads it.
            BinaryReader br = new BinaryReader(str);
            _transaction_id = br.ReadInt32();
            int cert_status = br.ReadInt32();
            // A trust value of 0 means trusted. Any other value, such as 1 or -1, means not
            // trusted.
            _trust_status = br.ReadInt32() == 0 ? true : false;
            switch (cert_status)
            {
                case 0:
                    _cert_status = RevocationStatus.Good; break;
                // Only the revoked status carries one more integer after the trust flag, and it
                // holds the reason.
                case 1:
                    _cert_status = RevocationStatus.Revoked;
                    RevocationReason = (RevocationReason)br.ReadInt32();
                    break;
                // Status 2 carries a length-prefixed ASCII message. For example, a length of 5
                // followed by 5 bytes gives a 5-character message. If the stream ends early, the
                // reader throws.
                case 2:
                    _cert_status = RevocationStatus.Unknown;
                    _error_message = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt32()));
                    break;
                // Unknown status codes do not read any more bytes, so any data that follows them
                // is left in the stream.
                default:
                    _cert_status = RevocationStatus.NotSet;
                    break;
            }
        }
    }
}
