using PDFSnSLib.Policy;

namespace PDFSnSLib
{
    /// <summary>The OCSP and CRL settings of the PSS revocation provider.</summary>
    public class PSSRevProviderInfo
    {
        public OCSPRevInfo OCSPRevInfo { get; set; }

        public CRLRevInfo CRLRevInfo { get; set; }

        public PSSRevProviderInfo(CRLRevInfo crlRevInfo, OCSPRevInfo ocspRevInfo)
        {
            CRLRevInfo = crlRevInfo;
            OCSPRevInfo = ocspRevInfo;
        }
    }
}
