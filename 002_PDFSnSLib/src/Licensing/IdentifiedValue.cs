/*
 * Models an ASN.1 pair of an object identifier and an octet string. It can be built from a parsed
 * sequence, from a dotted OID string plus raw bytes, or from BouncyCastle objects that already
 * exist, and it encodes back as a two-element DER sequence with the identifier first.
 */
using System;

using Org.BouncyCastle.Asn1;

namespace Licensing {
  internal class IdentifiedValue : Asn1Encodable {
    private DerObjectIdentifier objectType;
    private Asn1OctetString objectValue;
    /// <summary>
    /// Takes element 0 as the OID and element 1 as the octet string; either cast throws
    /// InvalidCastException if that element has another type.
    /// </summary>
    public IdentifiedValue(Asn1Sequence sq) {
      objectType = (DerObjectIdentifier)sq[0];
      objectValue = (Asn1OctetString)sq[1];
    }
    /// <summary>
    /// Returns null and existing instances unchanged, wraps a sequence, and throws
    /// ArgumentException for anything else.
    /// </summary>
    public static IdentifiedValue GetInstance(Object obj) {
      if (obj == null || obj is IdentifiedValue) {
        return (IdentifiedValue)obj;
      } else if (obj is Asn1Sequence) {
        return new IdentifiedValue((Asn1Sequence)obj);
      }
      throw new ArgumentException("ls");
    }
    public IdentifiedValue(string type, byte[] value) {
      objectType = new DerObjectIdentifier(type);
      objectValue = new DerOctetString(value);
    }
    public IdentifiedValue(DerObjectIdentifier type, Asn1OctetString value) {
      objectType = type;
      objectValue = value;
    }
    public DerObjectIdentifier Type {
      get { return objectType; }
      set { this.objectType = value; }
    }
    public Asn1OctetString Value {
      get { return objectValue; }
      set { this.objectValue = value; }
    }
    public override Asn1Object ToAsn1Object() {
      return new DerSequence(Type, objectValue);
    }
  }
}
