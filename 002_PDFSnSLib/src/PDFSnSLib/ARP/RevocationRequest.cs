/*
 * Builds and parses the binary body of an ARP request carrying an application name and two X.509
 * certificates, a target and its issuer. Encode writes a 4-byte request code, a fixed 256-byte
 * ASCII name field, then each certificate's DER bytes preceded by a 4-byte length. Decode reads
 * the same layout starting at the name field. The constructor or the three properties must fill
 * all three fields before Encode runs, because it reads each one directly.
 */
using System;
using System.IO;
using System.Text;

namespace PDFSnSLib.ARP
{
    class RevocationRequest : ARPRequest
    {
        private string _calling_app_name;
        private System.Security.Cryptography.X509Certificates.X509Certificate2 _target_cert;
        private System.Security.Cryptography.X509Certificates.X509Certificate2 _issuer_cert;

        public string CallingApplicationName
        {
            get { return _calling_app_name; }
            set { _calling_app_name = value; }
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2 TargetCertificate
        {
            get { return _target_cert; }
            set { _target_cert = value; }
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2 IssuerCertificate
        {
            get { return _issuer_cert; }
            set { _issuer_cert = value; }
        }

        public RevocationRequest()
        {
            // Sets the request code inherited from ARPRequest; both constructors set the same
            // value, so every instance of this type carries code 101.
            _code = 101;
        }

        public RevocationRequest(string callingAppName, System.Security.Cryptography.X509Certificates.X509Certificate2 targetCert, System.Security.Cryptography.X509Certificates.X509Certificate2 issuerCert)
        {
            _code = 101;
            _calling_app_name = callingAppName;
            _target_cert = targetCert;
            _issuer_cert = issuerCert;
        }

        public override byte[] Encode()
        {
            byte[] appnamebyte = System.Text.Encoding.ASCII.GetBytes(_calling_app_name);
            byte[] targetCerbyte = _target_cert.RawData;
            byte[] issuerCerbyte = _issuer_cert.RawData;
            
            // Worked size: with a 900-byte target and an 1100-byte issuer, 4 + 256 + 4 + 900 + 4 +
            // 1100 = 2264 bytes. The name always takes 256 bytes however short it is, and its
            // unused tail stays zero.
            byte[] bytes = new byte[sizeof(Int32) + 256 + sizeof(Int32) + targetCerbyte.Length + sizeof(Int32) + issuerCerbyte.Length];

            //Encoding the Code

            int offset = 0;
            // BitConverter writes in the machine's byte order, which matches the little-endian
            // BinaryReader.ReadInt32 in Decode on little-endian hosts.
            Buffer.BlockCopy(BitConverter.GetBytes(_code), 0, bytes, offset, sizeof(Int32));
            offset += sizeof(Int32);
            System.Buffer.BlockCopy(appnamebyte, 0, bytes, offset, appnamebyte.Length);
            // Advances by the fixed 256 rather than the name's length, so the target length always
            // starts at offset 260 (target DER at 264). Decode strips the zero padding with
            // TrimEnd.
            offset += 256;

            //Encoding target cert
            Buffer.BlockCopy(BitConverter.GetBytes(targetCerbyte.Length), 0, bytes, offset, sizeof(Int32));
            offset += sizeof(Int32);
            System.Buffer.BlockCopy(targetCerbyte, 0, bytes, offset, targetCerbyte.Length);
            offset += targetCerbyte.Length;
            
            //Encoding issuer cert
            Buffer.BlockCopy(BitConverter.GetBytes(issuerCerbyte.Length), 0, bytes, offset, sizeof(Int32));
            offset += sizeof(Int32);
            System.Buffer.BlockCopy(issuerCerbyte, 0, bytes, offset, issuerCerbyte.Length);

            return bytes;
        }

        public override void Decode(byte[] bytes)
        {
            // The buffer passed in must begin at the 256-byte name field, because no code field is
            // read before it. If the buffer ends early, ReadBytes returns fewer bytes than asked
            // and ReadInt32 throws EndOfStreamException.
            BinaryReader br = new BinaryReader(new MemoryStream(bytes));
            _calling_app_name = System.Text.Encoding.ASCII.GetString(br.ReadBytes(256)).TrimEnd('\0');
            
            int targetcerlength = br.ReadInt32();
            _target_cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(br.ReadBytes(targetcerlength));

            int issuercerlength = br.ReadInt32();
            _issuer_cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(br.ReadBytes(issuercerlength));
        }

        /// <summary>
        /// This overload writes nothing to the stream; only the byte-array Encode produces the
        /// message.
        /// </summary>
        public override void Encode(System.IO.Stream str)
        {
        }

        public override void Decode(System.IO.Stream str)
        {
        }
    }
}
