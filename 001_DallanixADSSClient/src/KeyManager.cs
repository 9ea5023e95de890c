/*
 * Lists certificates from a current-user X509 store that pass every criterion in a
 * CertificateFilter, and signs hashes with a chosen certificate through WindowsSigner.
 * EnumerateCertificates opens the store read-only, and ValidateCertificate checks each certificate
 * against each filter entry, rejecting it on the first mismatch. Policy filters are matched by
 * walking the DER bytes of the certificate policies extension with NamesPolicy and ReadLength.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Dallanix.ADSS.Client
{
    public class KeyManager
    {
        /// <summary>
        /// Default filter used by the parameterless GetCertificates; it starts empty, which lets
        /// every certificate in the store through.
        /// </summary>
        private CertificateFilter _filter;
        private StoreName _keyStore;
		#region "Properties"
        public StoreName KeyStore
        {
            get { return _keyStore; }
            set { _keyStore = value; }
        }
        public CertificateFilter Filter
        {
            set { _filter = value; }
        }
		#endregion
        
        public KeyManager()
        {
            _filter = new CertificateFilter();
            // Without an argument, the personal store (StoreName.My) is searched.
            _keyStore = StoreName.My;
        }
        public KeyManager(StoreName keyStore)
        {
            _filter = new CertificateFilter();
            _keyStore = keyStore;
        }
        #region "Public methods"
        public byte[] Sign(byte[] hash, X509Certificate2 signerCertificate)
        {
            WindowsSigner ms = new WindowsSigner(signerCertificate);
            return ms.Sign(hash);            
        }
        #endregion


        #region "Certificate list handling"
        
        public X509Certificate2Collection GetCertificates()
        {
            return EnumerateCertificates(this._keyStore, this._filter);
        }
        public X509Certificate2Collection GetCertificates(StoreName keyStore, CertificateFilter filter)
        {
            return EnumerateCertificates(keyStore, filter);
        }
        #endregion
        
        private X509Certificate2Collection EnumerateCertificates( StoreName keyStore, CertificateFilter filter)
        {
            X509Certificate2Collection coll = new X509Certificate2Collection();

            // Only the CurrentUser location is searched, whatever store name is given.
            X509Store _store = new X509Store(keyStore, StoreLocation.CurrentUser);
            _store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 x509 in _store.Certificates)
            {
                if (this.ValidateCertificate(x509, filter))
                {
                    coll.Add(x509);
                }
            }
            _store.Close();
            return coll;
        }
        private bool ValidateCertificate(X509Certificate2 certificate, CertificateFilter certificateFilter)
        {
            // Entries combine as AND: the certificate must pass all of them, and an empty
            // dictionary accepts it.
            Dictionary<CertificateFilter.FilterType, object> _filter = certificateFilter.Filters;
            foreach (KeyValuePair<CertificateFilter.FilterType, object> _filterItem in _filter)
            {

                switch (_filterItem.Key)
                {
                    case CertificateFilter.FilterType.SubjectDN:
                        DistinguishedName _subject = new DistinguishedName(certificate.Subject);
                        DistinguishedName _subjectFltr = _filterItem.Value as DistinguishedName;
                        if (!_subject.ContainsRDNs(_subjectFltr))
                            return false;
                        break;
                    case CertificateFilter.FilterType.IssuerDN:
                        DistinguishedName _issuer = new DistinguishedName(certificate.Issuer);
                        DistinguishedName _issuerFltr = _filterItem.Value as DistinguishedName;
                        if (!_issuer.ContainsRDNs(_issuerFltr))
                            return false;
                        break;
                    case CertificateFilter.FilterType.ExpiryDate:
                        DateTimeObject _expiryDate = _filterItem.Value as DateTimeObject;
                        // A certificate passes when NotAfter is at or after the filter's DateTime;
                        // one tick earlier and it is dropped.
                        if (certificate.NotAfter < _expiryDate.DateTime)
                            return false;
                        break;
                    case CertificateFilter.FilterType.KeyUsage:
                        X509ExtensionCollection _extCol = certificate.Extensions;
                        // Only key usage extensions are checked, so a certificate without one
                        // passes this filter.
                        foreach (X509Extension _ext in _extCol)
                        {
                            X509KeyUsageExtension _certificateKeyUsages = _ext as X509KeyUsageExtension;
                            if (_certificateKeyUsages != null)
                            {
                                KeyUsages _keyUsage = _filterItem.Value as KeyUsages;
                                if (!_keyUsage.CertificateContainsUsage(_certificateKeyUsages.KeyUsages))
                                    return false;
                            }
                        }                        
                        break;
                    case CertificateFilter.FilterType.SignatureAlgorithmOID:
                        SignatureAlgorithm _oid = _filterItem.Value as SignatureAlgorithm;
                        Oid _saOID = _oid.GetOID();
                        // Compared as dotted OID strings, so the match must be exact.
                        if (certificate.SignatureAlgorithm.Value != _saOID.Value)
                            return false;
                        break;
                    case CertificateFilter.FilterType.PolicyOID:
                        // The filter value is the policy's Oid; the certificate policies
                        // extension (2.5.29.32) must name it.
                        Oid _policyOID = _filterItem.Value as Oid;
                        X509Extension _policies = certificate.Extensions["2.5.29.32"];
                        // CryptoConfig.EncodeOID yields the full DER OID including its tag and
                        // length bytes, so NamesPolicy matches one OID exactly and not as a prefix
                        // of a longer one. A certificate with no policies extension fails.
                        if (_policies == null || !NamesPolicy(_policies.RawData, CryptoConfig.EncodeOID(_policyOID.Value)))
                            return false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Whether a certificate policies extension, a SEQUENCE OF PolicyInformation that each
        /// begin with their policy's OID, names the policy given in its DER encoding.
        /// </summary>
        private static bool NamesPolicy(byte[] der, byte[] policy)
        {
            // Trace with an outer SEQUENCE 30 08 holding one PolicyInformation 30 06 whose content
            // is a six-byte encoded OID: the first ReadLength leaves index at 2 and end at 10, the
            // inner one leaves index at 4 and next at 10, so bytes 4 to 9 are compared with the
            // policy.
            int index = 0;
            int end = ReadLength(der, ref index);
            end += index;
            while (index < end)
            {
                int next = ReadLength(der, ref index);
                next += index;
                int matched = 0;
                // Matching stops at the end of the current PolicyInformation, so bytes of the next
                // entry are never compared.
                while (matched < policy.Length && index + matched < next && der[index + matched] == policy[matched])
                    matched++;
                if (matched == policy.Length)
                    return true;
                // Skips any policy qualifiers and moves to the next PolicyInformation.
                index = next;
            }
            return false;
        }

        /// <summary>Steps over a DER tag and its length, and returns the length.</summary>
        private static int ReadLength(byte[] der, ref int index)
        {
            index++;
            int length = der[index++];
            // Above 0x7F, the low seven bits give how many length bytes follow, read big-endian:
            // 82 01 2C gives count 2 and length 0x012C, that is 300.
            if (length > 0x7F)
            {
                int count = length & 0x7F;
                for (length = 0; count > 0; count--)
                    length = (length << 8) | der[index++];
            }
            return length;
        }
    }
}
