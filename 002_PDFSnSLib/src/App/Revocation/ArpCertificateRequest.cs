/*
 * Builds and reads back a binary certificate request that carries a caller name and two
 * certificates. Encode writes the request code, a fixed 256-byte ASCII name slot, and then each
 * certificate's DER bytes behind a 4-byte length. Decode reads the name and the certificates in
 * that same order, and the V2 subclass changes only the request code.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using PDFSnSLib.ARP;
namespace App.Revocation
{
    internal class ArpCertificateRequest : ARPRequest
    {
        private string _callingApplicationName;
        private X509Certificate2 _targetCertificate;
        private X509Certificate2 _issuerCertificate;
        public string CallingApplicationName
        {
            get { return _callingApplicationName; }
            set { _callingApplicationName = value; }
        }
        public X509Certificate2 TargetCertificate
        {
            get { return _targetCertificate; }
            set { _targetCertificate = value; }
        }
        public X509Certificate2 IssuerCertificate
        {
            get { return _issuerCertificate; }
            set { _issuerCertificate = value; }
        }
        public ArpCertificateRequest()
        {
            requestCode = 101;
        }
        public ArpCertificateRequest(string callingApplicationName, X509Certificate2 targerCert,X509Certificate2 issuerCert)
        {
            requestCode = 101;
            _callingApplicationName = callingApplicationName;
            _targetCertificate = targerCert;
            _issuerCertificate = issuerCert;
        }
        public override byte[]  Encode()
        {
            byte[] cAName = System.Text.ASCIIEncoding.ASCII.GetBytes(_callingApplicationName);
            byte[] tempSigner = _targetCertificate.RawData;
            byte[] issuerCert = _issuerCertificate.RawData;
            // The fixed parts are three 4-byte fields and the 256-byte name slot, so certificates
            // of 900 and 1000 bytes give 4+256+4+900+4+1000 = 2168 bytes.
            int arrayBufferSize = 4 + 256 + 4 + tempSigner.Length + 4 + issuerCert.Length;
            byte[] arrayBuffer = new byte[arrayBufferSize];
            int currIndex = 0;
            //1int 1bytearray 2bytearray
            Buffer.BlockCopy(BitConverter.GetBytes(requestCode), 0, arrayBuffer, currIndex, 4);
            currIndex += 4;
            Buffer.BlockCopy(cAName, 0, arrayBuffer, currIndex, cAName.Length);
            // The cursor skips the whole slot whatever the name's length. New arrays are
            // zero-filled, so unused bytes stay zero for Decode to trim, and the name must fit in
            // 256 bytes.
            currIndex += 256; 
            Buffer.BlockCopy(BitConverter.GetBytes(tempSigner.Length), 0, arrayBuffer, currIndex, 4);
            currIndex += 4;
            Buffer.BlockCopy(tempSigner, 0, arrayBuffer, currIndex, tempSigner.Length);
            currIndex += tempSigner.Length;
            Buffer.BlockCopy(BitConverter.GetBytes(issuerCert.Length), 0, arrayBuffer, currIndex, 4);
            currIndex += 4;
            Buffer.BlockCopy(issuerCert, 0, arrayBuffer, currIndex, issuerCert.Length);
            return arrayBuffer;
        }
        public override void Decode(byte[] buf)
        {
            System.IO.MemoryStream stream = new MemoryStream(buf);
            BinaryReader sr = new BinaryReader(stream);
            // Reading starts at the name slot and the leading 4-byte request code is not read, so
            // buf must begin just after it.
            _callingApplicationName = System.Text.ASCIIEncoding.ASCII.GetString(sr.ReadBytes(256)).TrimEnd('\0');
            int cLength = sr.ReadInt32();
            // Each certificate is read as its 4-byte length followed by that many DER bytes,
            // matching what Encode writes.
            _targetCertificate = new X509Certificate2(sr.ReadBytes(cLength));
            int caLength = sr.ReadInt32();
            _issuerCertificate = new X509Certificate2(sr.ReadBytes(caLength));
        }
        public override void  Encode(System.IO.Stream s)
        {
            
        }
        public override void Decode(System.IO.Stream s)
        {
            
        }
    }
    internal class ArpCertificateRequestV2 : ArpCertificateRequest
    {
        public ArpCertificateRequestV2(string callingApplicationName, X509Certificate2 targerCert, X509Certificate2 issuerCert)
            : base(callingApplicationName, targerCert, issuerCert)
        {
            // This assignment runs after the base constructor sets 101, so Encode writes 102 with
            // the same layout.
            requestCode = 102;
        }
    }
}
