/*
 * Holds an ASN.1 pair: an object identifier naming a kind of revocation value, and the value
 * itself. It is built in one of three ways: from an already parsed sequence (directly or through
 * GetInstance), from an identifier given as a dotted string, or from a DerObjectIdentifier.
 * ToAsn1Object writes the pair back as a two-element DER sequence, type first, which is the order
 * the sequence constructor reads it. Both parts stay changeable through their properties after
 * construction, so the encoding reflects whatever was set last.
 */
using System;
using Org.BouncyCastle.Asn1;

namespace PDFSnSLib
{
    class OtherRevVals : Asn1Encodable
    {
        private DerObjectIdentifier _otherRevValType;
        private Asn1Encodable _otherRevVals;

        public OtherRevVals(Asn1Sequence seq)
        {
            // Expects at least two elements and casts the type strictly. A wrong type element throws
            // InvalidCastException, and the value is kept as any Asn1Encodable.
            _otherRevValType = (DerObjectIdentifier)seq[0];
            _otherRevVals = seq[1];
        }
        /// <summary>
        /// A null argument returns null and an existing instance comes back unchanged. A sequence
        /// is parsed with the rules of the sequence constructor, and any other type throws
        /// ArgumentException.
        /// </summary>
        public static OtherRevVals GetInstance(
            object obj)
        {
            if (obj == null || obj is OtherRevVals)
            {
                return (OtherRevVals)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new OtherRevVals((Asn1Sequence)obj);
            }

            throw new ArgumentException("unknown object in factory");
        }

        public OtherRevVals(
            string type,
            Asn1Encodable value)
        {
            // The DerObjectIdentifier constructor parses the dotted string and throws if it is not
            // a valid identifier.
            this._otherRevValType = new DerObjectIdentifier(type);
            this._otherRevVals = value;
        }

        public OtherRevVals(
            DerObjectIdentifier type,
            Asn1Encodable value)
        {
            this._otherRevValType = type;
            this._otherRevVals = value;
        }

        public DerObjectIdentifier Type
        {
            get { return _otherRevValType; }
            set { this._otherRevValType = value; }
        }

        public Asn1Encodable Value
        {
            get { return _otherRevVals; }
            set { this._otherRevVals = value; }
        }

        public override Asn1Object ToAsn1Object()
        {
            // Type is read through the property, so a value set through the Type setter is what
            // gets encoded.
            return new DerSequence(this.Type, this._otherRevVals);
        }
    }
}
