/*
 * Holds the material gathered for validating one signature: the signature bytes, lists of encoded
 * certificates, CRLs and OCSP responses, three int arrays of references, and a date-time kept as a
 * string. Each field has a plain setter and getter that store and return the same reference, so
 * later changes a caller makes to a passed list or array show up here too. Nothing is checked,
 * copied or parsed, and every field stays null until its setter is called.
 */
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509.Store;

namespace PDFSnSLib.Policy
{
    public class SignatureValidationInformation
    {
        private byte[] m_byteArrSignature;
        private List<byte[]> m_listCerts;
        private List<byte[]> m_listCrls;
        private List<byte[]> m_listOcspResponses;

        /// <summary>
        /// These reference arrays are kept apart from the lists above; nothing here ties their
        /// lengths or values to those lists, so any indexing rule between them is up to the code
        /// that fills them.
        /// </summary>
        private int[] m_iCertsRefs;
        private int[] m_iCrlsRefs;
        private int[] m_iOcspResponseRefs;

        /// <summary>
        /// Kept as the caller's string; no date format is parsed or enforced here.
        /// </summary>
        private string m_strDateTime;

        public void SetSignature(byte[] a_byteArrSignature)
        {
            this.m_byteArrSignature = a_byteArrSignature;
        }

        public byte[] GetSignature()
        {
            return this.m_byteArrSignature;
        }

        public void SetCerts(List<byte[]> a_listCerts)
        {
            this.m_listCerts = a_listCerts;
        }

        public List<byte[]> GetCerts()
        {
            return this.m_listCerts;
        }

        public void SetCrls(List<byte[]> a_listCrls)
        {
            this.m_listCrls = a_listCrls;
        }

        public List<byte[]> GetCrls()
        {
            return this.m_listCrls;
        }

        public void SetOcspResponses(List<byte[]> a_listOcspResponses)
        {
            this.m_listOcspResponses = a_listOcspResponses;
        }

        public List<byte[]> GetOcspResponses()
        {
            return this.m_listOcspResponses;
        }

        public void SetCertsRefs(int[] a_iCertsRefs)
        {
            this.m_iCertsRefs = a_iCertsRefs;
        }

        public int[] GetCertsRefs()
        {
            return this.m_iCertsRefs;
        }

        public void SetCrlsRefs(int[] a_iCrlsRefs)
        {
            this.m_iCrlsRefs = a_iCrlsRefs;
        }

        public int[] GetCrlsRefs()
        {
            return this.m_iCrlsRefs;
        }

        public void SetOcspResponseRefs(int[] a_iOcspResponseRefs)
        {
            this.m_iOcspResponseRefs = a_iOcspResponseRefs;
        }

        public int[] GetOcspResponseRefs()
        {
            return this.m_iOcspResponseRefs;
        }

        public void SetDateTime(string a_strDateTime)
        {
            this.m_strDateTime = a_strDateTime;
        }

        public string GetDateTime()
        {
            return this.m_strDateTime;
        }

    }
}
