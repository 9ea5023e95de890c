/*
 * Represents an ASN.1 pair of an object identifier and an arbitrary value, encoded with Bouncy
 * Castle as a two-element DER SEQUENCE. Instances come from a parsed sequence, from a dotted OID
 * string, or from an existing identifier, and GetInstance chooses among these by the runtime type
 * of its argument. ToAsn1Object writes the pair in the same order the sequence constructor reads
 * it, so a round trip keeps the type first and the value second.
 */
using Org.BouncyCastle.Asn1;
using System;

namespace Licensing
{
    internal class TypeValuePair : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        private Org.BouncyCastle.Asn1.DerObjectIdentifier objectType;
        private Org.BouncyCastle.Asn1.Asn1Encodable objectValue;
        /// <summary>
        /// Element 0 must be an OID or the cast throws; element 1 is kept as is, and any further
        /// elements are ignored.
        /// </summary>
        public TypeValuePair(Org.BouncyCastle.Asn1.Asn1Sequence sequence)
        {
            objectType = (Org.BouncyCastle.Asn1.DerObjectIdentifier)sequence[0];
            objectValue = sequence[1];
        }

        /// <summary>
        /// Null comes back as null, an IdentifiedValue is cast and returned, an Asn1Sequence is
        /// parsed, and every other type throws ArgumentException.
        /// </summary>
        public static TypeValuePair GetInstance(object obj)
        {
            object candidate = obj;

            if (candidate == null)
                return (TypeValuePair)obj;

            IdentifiedValue identified = obj as IdentifiedValue;

            if (identified == null)
            {
                Org.BouncyCastle.Asn1.Asn1Sequence sequence = obj as Org.BouncyCastle.Asn1.Asn1Sequence;

                if (sequence == null)
                {
                    throw new ArgumentException(StringLookup.auh("1876dce61662654e8b9c3530ecea836637014997e4c77c27ba6adc0f880371f13a291f57f28a69fafa7e95447b6c3a3cf54804a9"));
                }

                return new TypeValuePair(sequence);
            }
            else
            {
                return (TypeValuePair)obj;
            }
        }

        public TypeValuePair(string oid, Org.BouncyCastle.Asn1.Asn1Encodable value)
        {
            objectType = new Org.BouncyCastle.Asn1.DerObjectIdentifier(oid);
            objectValue = value;
        }

        public TypeValuePair(Org.BouncyCastle.Asn1.DerObjectIdentifier type, Org.BouncyCastle.Asn1.Asn1Encodable value)
        {
            objectType = type;
            objectValue = value;
        }

        public Org.BouncyCastle.Asn1.DerObjectIdentifier Type
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        public Org.BouncyCastle.Asn1.Asn1Encodable Value
        {
            get
            {
                return objectValue;
            }
            set
            {
                objectValue = value;
            }
        }

        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
        {
            Org.BouncyCastle.Asn1.Asn1Encodable[] elements = new Org.BouncyCastle.Asn1.Asn1Encodable[2];
            elements[0] = Type;
            elements[1] = objectValue;
            return new Org.BouncyCastle.Asn1.DerSequence(elements);
        }
    }
}
