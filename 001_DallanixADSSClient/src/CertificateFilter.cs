/*
 * Holds certificate selection criteria as one value per FilterType in a dictionary, which
 * KeyManager reads back and matches against each certificate in a store.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Dallanix.ADSS.Client
{
    public class CertificateFilter
    {
        public Dictionary<FilterType, object> Filters 
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }
        Dictionary<FilterType, object> _filter;
        public CertificateFilter()
        {
            _filter = new Dictionary<FilterType,object>();
        }
        public enum FilterType
        {
            SubjectDN,
            IssuerDN,
            ExpiryDate,
            PolicyOID,
            KeyUsage,
            SignatureAlgorithmOID
        }
        #region Methods about filter
        public void Add(FilterType filterType, object filterValue)
        {
            // A second Add for the same FilterType throws ArgumentException, because the
            // dictionary keeps only one value per type.
            _filter.Add(filterType, filterValue);
        }

        public object Get(FilterType filterType)
        {
            // Throws KeyNotFoundException when no value was added for that type.
            return _filter[filterType];
        }
        #endregion
    }
}
