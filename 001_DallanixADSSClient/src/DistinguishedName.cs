/*
 * Represents a certificate distinguished name as an ordered list of key/value parts. The string
 * constructor parses text into that list through Construct, and AddRDN appends parts afterwards.
 * ToString and CertificateDN rebuild the text from whatever the list holds at that moment. The ==
 * operator and ContainsRDNs compare names by checking that each part of one name is matched in the
 * other, while ContainsRDN looks for a single part.
 */
using System;
using System.Collections.Generic;


namespace Dallanix.ADSS.Client
{
    public class DistinguishedName
    {
        /// <summary>
        /// Shared by parsing, AddRDN, ToString and the comparisons; the public setter can replace
        /// it wholesale.
        /// </summary>
        private List<RelativeDistinguishedName> _certificateRDNs;

		public string CertificateDN
		{
			// Rebuilt from the list on every read, so later AddRDN calls show up here.
			get { return ToString(); }
		}

        public List<RelativeDistinguishedName> CertificateRDNs
        {
            get { return _certificateRDNs; }
            set { _certificateRDNs = value; }
        }

        public DistinguishedName()
        {
            _certificateRDNs = new List<RelativeDistinguishedName>();
        }

        public DistinguishedName(string szDistinguishedName)
        {
            _certificateRDNs = new List<RelativeDistinguishedName>();
            Construct(szDistinguishedName);

        }

        /// <summary>
        /// Parses parts separated by a comma and an optional following space, so "CN=A, O=B" gives CN/A
        /// and O/B. Each part must contain "="; the key ends at the first "=", so a value may hold
        /// more "=" signs. An empty string leaves the list empty.
        /// </summary>
        private void Construct(string szDistinguishedName)
        {
            if (szDistinguishedName.Length <= 0)
            {
                return;
            }

            int nSplitLength = szDistinguishedName.Length;
            int nSplitPointer;

            // nSplitLength holds how much unparsed text remains; it reaches zero once the last
            // part has been taken.
            while (nSplitLength > 0)
            {
                nSplitPointer = szDistinguishedName.IndexOf(",");
                string s;
                if (nSplitPointer < 0)
                {
                    s = szDistinguishedName;
                    // With no comma left, the rest is the final part, so the loop ends after
                    // adding it.
                    nSplitLength = 0;
                }
                else
                {
                    s = szDistinguishedName.Substring(0, nSplitPointer);
                    // Drops the comma and a single space after it, if present.
                    int nSkip = (nSplitPointer + 1 < szDistinguishedName.Length && szDistinguishedName[nSplitPointer + 1] == ' ') ? 2 : 1;
                    szDistinguishedName = szDistinguishedName.Substring(nSplitPointer + nSkip);
                    // A trailing comma, as in "CN=A,", leaves an empty remainder here, so the loop
                    // stops without adding an empty part.
                    nSplitLength = szDistinguishedName.Length;
                }
                int nKeyValSpl;
                nKeyValSpl = s.IndexOf("=");
                RelativeDistinguishedName RDN = new RelativeDistinguishedName();
                RDN.Key = s.Substring(0, nKeyValSpl);
                RDN.Value = s.Substring(nKeyValSpl + 1, s.Length - nKeyValSpl - 1);
                _certificateRDNs.Add(RDN);
            }
        }

        /// <summary>
        /// Joins parts with "," and no space, so parsing "CN=A, O=B" and printing it gives
        /// "CN=A,O=B".
        /// </summary>
        public string ToString()
        {
            string szDN = "";
            bool bFirst = true;
            foreach (RelativeDistinguishedName RDN in _certificateRDNs)
            {
                if (!bFirst)
                {
                    szDN += ",";
                }
                szDN += RDN.Key;
                szDN += "=";
                szDN += RDN.Value;
                bFirst = false;
            }
            return szDN;
        }

        public void AddRDN(RelativeDistinguishedName RDN)
        {
            _certificateRDNs.Add(RDN);
        }

        public bool ContainsRDN(RelativeDistinguishedName RDN)
        {
            foreach (RelativeDistinguishedName r in _certificateRDNs)
            {
                // Matching relies on RelativeDistinguishedName's == operator.
                if (RDN == r)
                {
                    return true;
                }
            }
            return false;
        }

        public bool ContainsRDNs(DistinguishedName certificateDN)
        {
            // The argument goes on the left, so this returns true when every part of certificateDN
            // appears in this name.
            return (certificateDN == this);
        }

        /// <summary>
        /// This is a one-way subset test, not symmetric: {CN=A} == {CN=A, O=B} is true, but the
        /// reverse is false. A name with no parts on the left always matches. A null operand throws
        /// a NullReferenceException when CertificateRDNs is read.
        /// </summary>
        public static bool operator ==(DistinguishedName certificateDN1, DistinguishedName certificateDN2)
        {
            bool foundRDN;
            foreach (RelativeDistinguishedName rdn in certificateDN1.CertificateRDNs)
            {
                foundRDN = false;
                foreach (RelativeDistinguishedName j in certificateDN2.CertificateRDNs)
                {
                    if (rdn == j)
                    {
                        foundRDN = true;
                        break;
                    }
                }

                if (!foundRDN)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator !=(DistinguishedName certificateDN1, DistinguishedName certificateDN2)
        {
            // Inherits the same one-way subset meaning as ==.
            return !(certificateDN1 == certificateDN2);
        }
    }
}
