/*
 * Bundles the inputs of one revocation check: the certificate to check and its issuer, the OCSP
 * and CRL option objects, an optional verification time, connection details, a logger and a list
 * of ARP server entries. It carries no logic, and each property stores the reference it is given.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Utilities.Date;
using Org.BouncyCastle.Asn1;
using NLog;
using PDFSnSLib.Policy;


namespace PDFSnSLib
{
    public class RevArgs
    {
        private X509Certificate2 m_TargetCert;
        private X509Certificate2 m_IssuerCert;
        private PDFSnSLib.Policy.OCSPRevInfo m_OCSPRevInfo;
        private PDFSnSLib.Policy.CRLRevInfo m_CRLRevInfo;
        private DateTime? m_VerificationTime;
        private ConnectionInfo m_ConnectionInfo;
        private Logger m_Log;
        private List<ARPServerInfo> m_ARPServerInfo;

        public X509Certificate2 TargetCert
        {
            get { return m_TargetCert; }
            set { m_TargetCert = value; }
        }

        public X509Certificate2 IssuerCert
        {
            get { return m_IssuerCert; }
            set { m_IssuerCert = value; }
        }

        /// <summary>
        /// Nullable, so the time can stay unset; nothing here puts in a default such as the current
        /// time.
        /// </summary>
        public DateTime? VerificationTime
        {
            get { return m_VerificationTime; }
            set { m_VerificationTime = value; }
        }

        public ConnectionInfo ConnectionInfo
        {
            get
            {
                return m_ConnectionInfo;
            }

            set
            {
                m_ConnectionInfo = value;
            }
        }

        /// <summary>
        /// An NLog Logger, null unless assigned.
        /// </summary>
        public Logger Logger
        {
            get { return m_Log; }
            set { m_Log = value; }
        }

        public PDFSnSLib.Policy.OCSPRevInfo OCSPRevInfo
        {
            get
            {
                return m_OCSPRevInfo;
            }

            set
            {
                m_OCSPRevInfo = value;
            }
        }

        public PDFSnSLib.Policy.CRLRevInfo CRLRevInfo
        {
            get
            {
                return m_CRLRevInfo;
            }

            set
            {
                m_CRLRevInfo = value;
            }
        }

        public List<ARPServerInfo> ARPServerInfo
        {
            get
            {
                return this.m_ARPServerInfo;

            }
            set
            {
                this.m_ARPServerInfo = value;
            }
        }

        /// <summary>
        /// Leaves every field null, including both certificates.
        /// </summary>
        public RevArgs()
        {
        }

        /// <summary>
        /// Sets only the two certificates; the option objects, time, connection, logger and server
        /// list stay null until assigned.
        /// </summary>
        public RevArgs(X509Certificate2 TargetCert, X509Certificate2 IssuerCert)
        {
            m_TargetCert = TargetCert;
            m_IssuerCert = IssuerCert;
        }
    }

}
