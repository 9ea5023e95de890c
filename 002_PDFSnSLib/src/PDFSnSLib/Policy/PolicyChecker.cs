/*
 * Two settings holders with no logic of their own. PolicyCheckingInfo carries acceptable policy
 * OIDs and three check settings. CRLRevInfo carries a set of CRLs, a list of strings and a cache
 * address.
 */
using System.Collections.Generic;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Ocsp;
using System.Net.Sockets;
namespace PDFSnSLib.Policy
{
    public class PolicyCheckingInfo
    {
        private string[] _acceptablePolicyOids;
        private bool _checkSubCABasicConstraintSet;
        private bool _checkSubCAKeyUsageSetforCertandCRL;
        /// <summary>
        /// Unlike the two bool settings beside it, this one is an int.
        /// </summary>
        private int _checkEEKeyUsageSetforSigning;
        public string[] AcceptablePolicyOids
        {
            get { return _acceptablePolicyOids; }
            set { _acceptablePolicyOids = value; }
        }
        public bool CheckSubCABasicConstraintSet
        {
            get { return _checkSubCABasicConstraintSet; }
            set { _checkSubCABasicConstraintSet = value; }
        }
        public bool CheckSubCAKeyUsageSetforCertandCRL
        {
            get { return _checkSubCAKeyUsageSetforCertandCRL; }
            set { _checkSubCAKeyUsageSetforCertandCRL = value; }
        }
        public int CheckEEKeyUsageSetforSigning
        {
            get { return _checkEEKeyUsageSetforSigning; }
            set { _checkEEKeyUsageSetforSigning = value; }
        }
        /// <summary>
        /// The array starts null, the flags start false and the int starts at zero until they are
        /// assigned.
        /// </summary>
        public PolicyCheckingInfo(){}
    }
    public class CRLRevInfo
    {
        private List<string> _hWAddresses;
        /// <summary>
        /// Each entry is a BouncyCastle ASN.1 CertificateList, the parsed structure of an X.509
        /// CRL.
        /// </summary>
        private CertificateList[] _crls;
        private string _cacheAddress;
        public CertificateList[] Crls
        {
            get { return _crls; }
            set { _crls = value; }
        }
        public List<string> HWAddresses
        {
            get { return _hWAddresses; }
            set { _hWAddresses = value; }
        }
        public string CacheAddress
        {
            get { return _cacheAddress; }
            set { _cacheAddress = value; }
        }
        /// <summary>
        /// Crls, HWAddresses and CacheAddress all start null, so readers must check before using
        /// them.
        /// </summary>
        public CRLRevInfo() { }
    }
}
