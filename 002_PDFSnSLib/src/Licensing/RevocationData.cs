/*
 * Holds revocation material as up to three optional lists: CRLs, OCSP responses and other
 * identified values. It converts between that object form and an ASN.1 SEQUENCE of explicitly
 * tagged sequences numbered 0, 1 and 2. Data enters through the decoding constructors and
 * GetInstance, or through the typed constructors and setters, and each list is kept as an
 * Asn1Sequence. The typed properties rebuild arrays on every read, and ToAsn1Object writes back
 * only the lists that are set.
 */
using System;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Utilities;

namespace Licensing
{
	internal class RevocationData : Asn1Encodable
	{
		/// <summary>
		/// A null list is omitted from the encoding, and its property returns null.
		/// </summary>
		private Asn1Sequence	crls = null;
		private Asn1Sequence	ocsps = null;
		private Asn1Sequence	otherRevInfos = null;

		public RevocationData(
			Asn1Sequence	seq)
		{
			// Untagged elements are skipped silently, and a tag number that appears twice keeps
			// only the later element.
			foreach (Asn1Object ob in seq)
			{
				if (!(ob is Asn1TaggedObject))
					continue;
				Asn1TaggedObject o = (Asn1TaggedObject)ob;
				switch (o.TagNo)
				{
				case 0:
					crls = Asn1Sequence.GetInstance(o, true);
					break;
				case 1:
					ocsps = Asn1Sequence.GetInstance(o, true);
					break;
				case 2:
					otherRevInfos = Asn1Sequence.GetInstance(o, true);
					break;
				default:
					throw new ArgumentException("Unknown tag encountered: " + o.TagNo);
				}
			}
		}

        public RevocationData()
        {
        }

        public RevocationData(CertificateList[] crls)
        {
            this.crls = new DerSequence(crls);
        }

        public RevocationData(Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] v)
		{
            this.ocsps = new DerSequence(v);
		}

        public RevocationData(IdentifiedValue[] v)
        {
            this.otherRevInfos = new DerSequence(v);
        }

        /// <summary>
        /// Each read converts every stored element into a new array, so editing the returned array
        /// leaves this object unchanged; assign the property to replace the list.
        /// </summary>
        public CertificateList[] CRLs
		{
            get
            {
                if (this.crls == null)
                    return null;
                CertificateList[] result = new CertificateList[this.crls.Count];
                for (int i = 0; i < this.crls.Count; i++)
                    result[i] = CertificateList.GetInstance(this.crls[i]);
                return result;
            }
            set
            {
                this.crls = new DerSequence(value);
            }
        }

        public Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] OCSPResponses
		{
            get
            {
                if (this.ocsps == null)
                    return null;
                Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] result = new Org.BouncyCastle.Asn1.Ocsp.OcspResponse[this.ocsps.Count];
                for (int i = 0; i < this.ocsps.Count; i++)
                    result[i] = Org.BouncyCastle.Asn1.Ocsp.OcspResponse.GetInstance(this.ocsps[i]);
                return result;
            }
            set
            {
                this.ocsps = new DerSequence(value);
            }
        }

        public IdentifiedValue[] OtherRevInfos
		{
            get
            {
                if (this.otherRevInfos == null)
                    return null;
                IdentifiedValue[] result = new IdentifiedValue[this.otherRevInfos.Count];
                for (int i = 0; i < this.otherRevInfos.Count; i++)
                    result[i] = IdentifiedValue.GetInstance(this.otherRevInfos[i]);
                return result;
            }
            set
            {
                this.otherRevInfos = new DerSequence(value);
            }
        }

        /**
        * Parsing.
        */
        public static RevocationData GetInstance(object o)
		{
			// An existing RevocationData comes back as the same instance and null stays null; any
			// input other than an Asn1Sequence throws ArgumentException.
			if (o == null || o is RevocationData)
                return (RevocationData)o;

			if (o is Asn1Sequence)
                return new RevocationData((Asn1Sequence)o);

			throw new ArgumentException(StringLookup.auh("9428775c998013855d8c833899baf180502b3b1fe57b515f172f864ef45df9b9"));
		}

        /// <summary>
        /// Only the first object of the stream is read, and the cast throws InvalidCastException
        /// unless it is a sequence.
        /// </summary>
        public RevocationData(Asn1InputStream ins)
            : this((Asn1Sequence)ins.ReadObject())
        {
        }

        public RevocationData(byte[] crls)
            : this(new Asn1InputStream(crls))
        {
        }

        public override Asn1Object ToAsn1Object()
        {
            // Lists are appended in tag order 0, 1, 2. For example, with only OCSP responses set,
            // the result is a sequence holding a single explicit [1] element.
            Asn1EncodableVector v = new Asn1EncodableVector();
            if (crls != null)
            {
                v.Add(new DerTaggedObject(true, 0, crls));
            }
            if (ocsps != null)
            {
                v.Add(new DerTaggedObject(true, 1, ocsps));
            }
            if (otherRevInfos != null)
            {
                v.Add(new DerTaggedObject(true, 2, otherRevInfos));
            }

            return new DerSequence(v);
		}
    }
}
