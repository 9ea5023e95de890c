/*
 * Models two ASN.1 structures used for revocation data: OtherRevInfo, a type OID paired with an
 * octet string, and RevocationValues, a sequence of up to three explicitly tagged, optional lists
 * of CRLs, OCSP responses and other revocation values. Each class is built from a parsed
 * Asn1Sequence, from typed values, or through a GetInstance factory. Each turns back into DER
 * through ToAsn1Object. RevocationValues keeps its lists as raw sequences and converts elements to
 * typed arrays only when a property is read.
 */
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;

namespace PDFSnSLib
{
    /*
    OtherRevInfo ::= SEQUENCE {
      type  OBJECT IDENTIFIER,
      value OCTET STRING}
    */
    class OtherRevInfo : Asn1Encodable
    {
        private DerObjectIdentifier _type;
        private Asn1OctetString _value;

        public OtherRevInfo(Asn1Sequence seq)
        {
            // Elements are taken by position without type checks beyond the cast. A sequence with
            // fewer than two elements, or with elements of other types, throws instead of
            // producing a partial object.
            _type = (DerObjectIdentifier)seq[0];
            _value = (Asn1OctetString)seq[1];
        }

        public static OtherRevInfo GetInstance(object obj)
        {
            // Null returns null, and an existing instance is returned as is rather than copied.
            if (obj == null || obj is OtherRevInfo)
            {
                return (OtherRevInfo)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new OtherRevInfo((Asn1Sequence)obj);
            }

            throw new ArgumentException("unknown object in factory");
        }

        public OtherRevInfo(string type, byte[] value)
        {
            // The string must be a dotted OID such as "1.2.3"; DerObjectIdentifier rejects
            // anything else.
            _type = new DerObjectIdentifier(type);
            _value = new DerOctetString(value);
        }

        public OtherRevInfo(DerObjectIdentifier type, Asn1OctetString value)
        {
            _type = type;
            _value = value;
        }


        public DerObjectIdentifier Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public Asn1OctetString Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public override Asn1Object ToAsn1Object()
        {
            // Always emits exactly two elements, type then value, mirroring the sequence
            // constructor's positional read.
            return new DerSequence(new Asn1Encodable[] { this.Type, _value });
        }
    }

    /*
     * 
     * RevocationValues ::= SEQUENCE {
        crlVals             [0] SEQUENCE OF CertificateList  OPTIONAL,
        ocspVals            [1] SEQUENCE OF OCSPResponse OPTIONAL,
        otherRevVals        [2] OtherRevVals OPTIONAL}
     */
    class RevocationValues : Asn1Encodable
    {
        private Asn1Sequence _crlVals;
        private Asn1Sequence _ocspVals;
        private Asn1Sequence _otherRevVals;

        public RevocationValues(Asn1Sequence seq)
        {

            // Untagged elements are skipped silently. A repeated tag number overwrites the earlier
            // list, so only the last one survives.
            foreach (Asn1Object obj in seq)
            {
                if (obj is Asn1TaggedObject)
                {
                    Asn1TaggedObject t = (Asn1TaggedObject)obj;

                    switch (t.TagNo)
                    {
                        case 0:
                            // The true argument reads the tag as explicit, matching the explicit
                            // DerTaggedObject written by ToAsn1Object, so decoding and encoding
                            // round-trip.
                            _crlVals = Asn1Sequence.GetInstance(t, true);
                            break;
                        case 1:
                            _ocspVals = Asn1Sequence.GetInstance(t, true);
                            break;
                        case 2:
                            _otherRevVals = Asn1Sequence.GetInstance(t, true);
                            break;
                        default:
                            // Only tags 0, 1 and 2 are valid. Any other tag aborts the whole
                            // parse.
                            throw new ArgumentException("unknown tag value " + t.TagNo);
                    }
                }
            }
        }

        public RevocationValues()
        {
        }

        /// <summary>
        /// Each typed constructor fills only one of the three lists and leaves the other two null,
        /// so they are omitted when encoding.
        /// </summary>
        public RevocationValues(CertificateList[] crls)
        {
            _crlVals = new DerSequence(crls);
        }

        public RevocationValues(OcspResponse[] ocspResponses)
        {
            _ocspVals = new DerSequence(ocspResponses);
        }

        public RevocationValues(OtherRevVals[] otherRevVals)
        {
            _otherRevVals = new DerSequence(otherRevVals);
        }

        public CertificateList[] CRLs
        {
            get
            {
                // A missing list yields null, not an empty array. Callers must tell these apart:
                // an encoded but empty [0] gives a zero-length array.
                if (_crlVals == null)
                    return null;

                // The array is rebuilt on every read, so changing its elements does not change
                // this object. Assign the property to replace the list.
                CertificateList[] tmp = new CertificateList[_crlVals.Count];

                for (int i = 0; i < _crlVals.Count; ++i)
                {
                    tmp[i] = CertificateList.GetInstance(_crlVals[i]);
                }

                return tmp;
            }
            set
            {
                _crlVals = new DerSequence(value);
            }
        }

        public OcspResponse[] OCSPResponses
        {
            get
            {
                if (_ocspVals == null)
                    return null;

                OcspResponse[] tmp = new OcspResponse[_ocspVals.Count];

                for (int i = 0; i < _ocspVals.Count; ++i)
                { 
                    tmp[i] = OcspResponse.GetInstance(_ocspVals[i]);
                }

                return tmp;
            }
            set
            {
                _ocspVals = new DerSequence(value);
            }
        }

        public OtherRevVals[] OtherRevVals
        {
            get
            {
                if (_otherRevVals == null)
                    return null;

                OtherRevVals[] tmp = new OtherRevVals[_otherRevVals.Count];

                for (int i = 0; i < _otherRevVals.Count; ++i)
                {
                    // The type name is fully qualified because inside this class the bare name
                    // OtherRevVals refers to this property.
                    tmp[i] = PDFSnSLib.OtherRevVals.GetInstance(_otherRevVals[i]);
                }

                return tmp;
            }
            set
            {
                _otherRevVals = new DerSequence(value);
            }
        }

        public static RevocationValues GetInstance(object obj)
        {
            // Same contract as OtherRevInfo.GetInstance: null passes through, an instance is
            // returned unchanged, a sequence is parsed, and anything else throws
            // ArgumentException.
            if (obj == null || obj is RevocationValues)
            {
                return (RevocationValues)obj;
            }

            if (obj is Asn1Sequence)
            {
                return new RevocationValues((Asn1Sequence)obj);
            }

            throw new ArgumentException("unknown object in factory");
        }

        /**
         * Generate a RevocationValue from an Asn1InputStream.
         *
         * @param in the Asn1 encoded data.
         */
        public RevocationValues(Asn1InputStream aIn) : this((Asn1Sequence)aIn.ReadObject()) { }


        /**
         * Generate a <code>RevocationValues</code> from a byte array containing
         * the DER encoded object.
         *
         * @param derBytes The DER encoded byte array.
         */
        public RevocationValues(byte[] derBytes) : this(new Asn1InputStream(derBytes)) { }

        /**
         * Generate a Asn1Object representation of the RevocationValues.
         *
         * <pre>
         * RevocationValues ::= SEQUENCE {
         *      crlVals             [0] SEQUENCE OF CertificateList  OPTIONAL,
         *      ocspVals            [1] SEQUENCE OF OcspResponse OPTIONAL,
         *      otherRevVals        [2] OtherRevVals OPTIONAL
         * }
         * </pre>
         */
        public override Asn1Object ToAsn1Object()
        {
            // The vector starts empty. With all three lists null, the result is an empty SEQUENCE,
            // which is still valid since every field is optional.
            Asn1EncodableVector v = new Asn1EncodableVector(new Asn1Encodable[0]);

            if (_crlVals != null)
            {
                // Lists are written in tag order 0, 1, 2, as the DER definition requires, and each
                // is wrapped in an explicit tag.
                v.Add(new DerTaggedObject(true, 0, _crlVals));
            }

            if (_ocspVals != null)
            {
                v.Add(new DerTaggedObject(true, 1, _ocspVals));
            }

            if (_otherRevVals != null)
            {
                v.Add(new DerTaggedObject(true, 2, _otherRevVals));
            }

            return new DerSequence(v);
        }
    }
}
