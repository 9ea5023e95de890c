/*
 * Holds one revocation observation: the raw revocation object with its kind, a source address, a
 * provider name, a CertType, a status and reason, failure text and OCSP request bytes. Decode
 * fills every field from a binary stream of little-endian Int32 values and length-prefixed byte
 * blocks, so the input must follow exactly the order in which they are read. The nested
 * RevocationDS pairs DER bytes with a tag saying whether they are a CRL, an OCSP response or a CRL
 * describer.
 */
using System;
using System.Text;
using System.IO;
using PDFSnSLib.ARP;

namespace PDFSnSLib
{
    public class RevocationInfo : IARPEncodable
    {
        private RevocationDS revocationObject;
        private string sourceAddress;
        private string revocationProvider;
        private string failureReason;
        private CertType revocationUsedIn;
        private RevocationStatus revStatus;
        private RevocationReason revocationReason;
        private byte[] ocspRequest;

		public RevocationDS RevocationObject
        {
            get { return revocationObject; }
            set { revocationObject = value; }
        }
		public string SourceAddress
        {
            get { return sourceAddress; }
            set { sourceAddress = value; }
        }
		public string RevocationProvider
        {
            get { return revocationProvider; }
            set { revocationProvider = value; }
        }
		public string FailureReason
        {
            get { return failureReason; }
            set { failureReason = value; }
        }
		public CertType RevocationUsedIn
        {
            get { return revocationUsedIn; }
            set { revocationUsedIn = value; }
        }
		public RevocationStatus RevStatus
        {
            get { return revStatus; }
            set { revStatus = value; }
        }
		public byte[] OCSPRequest
        {
            get { return ocspRequest; }
            set { ocspRequest = value; }
        }
		public RevocationReason RevocationReason
        {
            get { return revocationReason; }
            set { revocationReason = value; }
        }

        public byte[] Encode()
        {
            return null;
        }
        public void Decode(byte[] encoded)
        {
            // Wraps the array in a MemoryStream and reuses the stream-based reader.
            Decode(new MemoryStream(encoded));
        }
		public void Encode(Stream destination)
        {

        }
		public void Decode(Stream source)
        {
            // The BinaryReader is not disposed here, so the caller's stream stays open after
            // decoding.
            BinaryReader br = new BinaryReader(source);
            int iLength = br.ReadInt32();
            // Enum casts accept any Int32, so an unknown value is stored as it is rather than
            // rejected. The same holds for CertType, RevocationStatus and RevocationReason below.
            RevocationDS.RevocationDSType type = (RevocationDS.RevocationDSType)br.ReadInt32();
            // Each block is an Int32 count followed by that many bytes. ReadBytes returns fewer
            // bytes if the stream ends early, whereas ReadInt32 throws an EndOfStreamException.
            byte[] btRevDSBytes = br.ReadBytes(br.ReadInt32());
            revocationObject = new RevocationDS(btRevDSBytes, type);
            // For example, a count of 3 followed by 0x61 0x62 0x63 yields "abc". ASCII decoding
            // turns any byte above 0x7F into '?'.
            sourceAddress = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt32()));
            revocationProvider = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt32()));
            revocationUsedIn = (CertType)br.ReadInt32();
            revStatus = (RevocationStatus)br.ReadInt32();
            revocationReason = (RevocationReason)br.ReadInt32();
            failureReason = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt32()));
            ocspRequest = br.ReadBytes(br.ReadInt32());
        }

        /// <summary>
        /// Keeps the encoded revocation object and its kind together. The bytes are stored as given
        /// and are not parsed here.
        /// </summary>
        public class RevocationDS
        {
            private byte[] derBytes;
            private RevocationDSType type;

            public byte[] DerBytes
            {
                get { return derBytes; }
                set { derBytes = value; }
            }

            public RevocationDSType Type
            {
                get { return type; }
                set { type = value; }
            }

            public RevocationDS()
            {
                // NotSet (-1) marks an object whose kind has not been assigned, as opposed to CRL,
                // which is 0.
                type = RevocationDSType.NotSet;
            }

            /// <param name="derBytes">the bytes that hold the certificate observation (required)</param>
            /// <param name="rDst">the type of object in the der bytes</param>
			public RevocationDS(byte[] derBytes, RevocationDSType rDst)
            {
                this.derBytes = derBytes;
                type = rDst;
            }

            /// <summary>
            /// RevocationDSType 枚举
            /// </summary>
			public enum RevocationDSType
            {
                NotSet = -1,
                CRL = 0,
                OCSPResponse = 1,
                CRLDescriber = 2,
            }
        }
    }
}
