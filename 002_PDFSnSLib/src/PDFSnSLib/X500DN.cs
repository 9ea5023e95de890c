/*
 * Wraps an X500DistinguishedName so it can key dictionaries by its Name string. The hash and
 * equality both come from that text, compared ordinally and with case sensitivity.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    public class X500DN
    { 
        private X500DistinguishedName dn;
        public X500DN( X500DistinguishedName dn)
        {
            this.dn = dn;
        }

        public override int GetHashCode()
        {
            return dn.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            X500DN other = obj as X500DN;
            // Any object that is not an X500DN, null included, is unequal.
            if (other == null)
                return false;
            string s = other.dn.Name;
            return dn.Name.Equals(s);
        }

        public X500DistinguishedName DistinguishedName
        {
            get { return this.dn; }
            set { this.dn = value; }
        }
    }
}
