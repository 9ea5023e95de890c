/*
 * Holds two OCSP request policy settings, a flag for signing the request and a signer thumbprint
 * string, both stored as plain properties.
 */
namespace PDFSnSLib.Policy
{
    public class OCSPSignerInfo
    {
        private bool signRequest;
        /// <summary>
        /// OCSP Request must be signed? default: false
        /// </summary>
        public bool SignRequest
        {
            get { return signRequest; }
            set { signRequest = value; }
        }

        private string signerThumbprint;
        public string SignerThumbprint
        {
            get { return signerThumbprint; }
            set { signerThumbprint = value; }
        }
    }


}
