/*
 * Collects the settings for an OCSP revocation check: the nonce flag, flags for checking the
 * responder's revocation and authority, signer and response tolerance details, the HWAddresses
 * string list and an optional array of BouncyCastle OcspResponse objects. The class only stores
 * these values and does no checking or network access itself.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Date;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Asn1.Ocsp;



namespace PDFSnSLib.Policy
{
    public class OCSPRevInfo
    {
        private Boolean m_bnonce;
        private Boolean m_bCheckResponderRevocation;
        private Boolean m_bCheckResponderAuthority;
        private OCSPSignerInfo m_OCSPSignerInfo;
        private OCSPRespTolerenceInfo m_OCSPRespTolerenceInfo;
 
        private List<string> m_HWAddresses;
        private OcspResponse[] m_OcspResponses;


        /// <summary>
        /// Null until assigned; the setter keeps the array reference it is given.
        /// </summary>
        public OcspResponse[] OcspResponses
        {
            get
            {
                return m_OcspResponses;
            }

            set
            {
                m_OcspResponses = value;
            }
        }


        public Boolean nonce
        {
            get { return m_bnonce; }
            set { m_bnonce = value; }
        }

        public Boolean CheckResponderRevocation
        {
            get { return m_bCheckResponderRevocation; }
            set { m_bCheckResponderRevocation = value; }
        }

        public Boolean CheckResponderAuthority
        {
            get { return m_bCheckResponderAuthority; }
            set { m_bCheckResponderAuthority = value; }
        }

        public OCSPSignerInfo OCSPSignerInfo
        {
            get { return m_OCSPSignerInfo; }
            set { m_OCSPSignerInfo = value; }
        }

        public OCSPRespTolerenceInfo OCSPRespTolerenceInfo
        {
            get { return m_OCSPRespTolerenceInfo; }
            set { m_OCSPRespTolerenceInfo = value; }
        }


        public List<string> HWAddresses
        {
            set { m_HWAddresses = value; }
            get { return m_HWAddresses; }
        }

        /// <summary>
        /// Sets the three flags to false, which matches their defaults; every object and list
        /// property stays null, so readers have to check for null before use.
        /// </summary>
        public OCSPRevInfo()
        {
            m_bnonce = false;
            m_bCheckResponderAuthority = false;
            m_bCheckResponderRevocation = false;
        }

    }
}
