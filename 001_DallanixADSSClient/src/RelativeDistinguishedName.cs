using System;


namespace Dallanix.ADSS.Client
{
    /// <summary>
    /// This class is used to create Relative Distinguished Names.
	/// </summary>
	public class RelativeDistinguishedName
	{
        /// <summary>
        /// Both stay null after the parameterless constructor until set.
        /// </summary>
        private string _szKey;
        private string _szValue;
       

        #region " Public Properties "

        /// <summary>
        /// The string with the RDN key
        /// </summary>
        public string Key
        {
            get { return _szKey; }
            set { _szKey = value;}
        }

        /// <summary>
        /// The RDN value
        /// </summary>
        public string Value
        {
            get { return _szValue; }
            set { _szValue = value; }
        }

        #endregion

        #region " Public Methods "

        /// <summary>
        /// Public constructor
        /// </summary>
        public RelativeDistinguishedName() 
		{  
		}

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="szKey">input string with RDN key</param>
        /// <param name="szValue">The RDN value</param>
        public RelativeDistinguishedName(String szKey, String szValue)
        {
            _szKey = szKey;
            _szValue = szValue;
        }

        #endregion

        #region " Public operators "

        /// <summary>
        /// Compares two RDNs. It returns true if they are equal.
        /// </summary>
        /// <param name="RDN1">RDN1 to compare</param>
        /// <param name="RDN2">RDN2 to compare</param>
        /// <returns>True if both are equal</returns>
        public static bool operator == (RelativeDistinguishedName RDN1, RelativeDistinguishedName RDN2)
        {
            // ReferenceEquals is used because == on these operands would call this operator again
            // and recurse. Two nulls are equal; one null is never equal to a value.
            if (ReferenceEquals(RDN1, null) || ReferenceEquals(RDN2, null))
            {
                return ReferenceEquals(RDN1, RDN2);
            }

            // String == compares ordinally and is case-sensitive, so "CN" and "cn" differ. Two
            // null keys (or values) count as matching.
            if(RDN1._szKey==RDN2._szKey && RDN1._szValue == RDN2._szValue)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Compares two RDNs. It returns true if they are not equal.
        /// </summary>
        /// <param name="RDN1">RDN1 to compare</param>
        /// <param name="RDN2">RDN2 to compare</param>
        /// <returns>True if both are not equal</returns>
        public static bool operator != (RelativeDistinguishedName RDN1, RelativeDistinguishedName RDN2)
        {
            // Built on == so the null rules stay the same for both operators.
            return !(RDN1 == RDN2);
        }

        #endregion
    }
}
