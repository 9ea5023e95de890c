/*
 * Models an ASN.1 revocation-archive value as a sequence holding up to three optional, explicitly
 * tagged inner sequences: CRLs under tag 0, OCSP responses under tag 1 and other revocation info
 * under tag 2. A value can be parsed from DER bytes, a stream or an existing sequence, or built
 * from typed arrays. The typed properties convert to and from the stored sequences on each access.
 * ToAsn1Object writes back only the parts that are set, in tag order.
 */
using System;
using System.Windows.Forms;
using PDFSnSLib.Utility;
using PDFSnSLib.StarterUI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Ocsp;


namespace PDFSnSLib
{
	internal class RevocationInfoArchival: Asn1Encodable
	{
		private Asn1Sequence _crls;
		private Asn1Sequence _ocsp_responses;
		private Asn1Sequence _other_rev_info;

		public RevocationInfoArchival(Asn1Sequence seq)
		{

			// Untagged elements are skipped without error, a repeated tag keeps the last value,
			// and any tag above 2 throws.
			foreach (Asn1Object obj in seq)
			{
				if (obj is Asn1TaggedObject)
				{
					Asn1TaggedObject o = (Asn1TaggedObject)obj;
					switch (o.TagNo)
					{
					case 0:
						// true means explicit tagging, so the tag wraps a complete inner sequence,
						// which matches how ToAsn1Object writes it.
						this._crls = Asn1Sequence.GetInstance(o, true);
						break;
					case 1:
						this._ocsp_responses = Asn1Sequence.GetInstance(o, true);
						break;
					case 2:
						this._other_rev_info = Asn1Sequence.GetInstance(o, true);
						break;
					default:
						throw new ArgumentException("unknown tag value " + o.TagNo);
					}
				}
			}
		}

		public RevocationInfoArchival() {}

		public RevocationInfoArchival(CertificateList[] crls)
		{
			this._crls = new DerSequence(crls);
		}

		public RevocationInfoArchival(OcspResponse[] ocspResponses)
		{
			this._ocsp_responses = new DerSequence(ocspResponses);
		}

		public RevocationInfoArchival(OtherRevInfo[] otherRevInfos)
		{
			this._other_rev_info = new DerSequence(otherRevInfos);
		}

		/// <summary>
		/// Each get builds a new array by converting every stored element, so changes to the
		/// returned array are not written back; to change the value, assign the property.
		/// </summary>
		public CertificateList[] CRLs
		{
			get
			{
                if (this._crls == null)
                {
                    return null;
                }
				CertificateList[] crlarr = new CertificateList[this._crls.Count];
				for (int index = 0; index < this._crls.Count; ++index)
				{
					crlarr[index] = CertificateList.GetInstance(_crls[index]);
				}
				return crlarr;
			}
			set {
                this._crls = new DerSequence(value);
			}
		}

		public OcspResponse[] OCSPResponses
		{
			get
			{
                if (this._ocsp_responses == null) 
                {
                    return null;
                }
				OcspResponse[] ocsparr = new OcspResponse[this._ocsp_responses.Count];
				for (int index = 0; index < this._ocsp_responses.Count; ++index)
				{
                    ocsparr[index] = OcspResponse.GetInstance(this._ocsp_responses[index]);
				}
				return ocsparr;
			}
			set { 
                this._ocsp_responses = new DerSequence(value);
			}
		}

        public OtherRevInfo[] OtherRevInfos
        {
            get
            {
                if (this._other_rev_info == null)
                {
                    return null;
                }
                OtherRevInfo[] OtherRevInfosArr = new OtherRevInfo[this._other_rev_info.Count];
                for (int index = 0; index < this._other_rev_info.Count; ++index)
                {
                    OtherRevInfosArr[index] = OtherRevInfo.GetInstance(_other_rev_info[index]);
                }
                return OtherRevInfosArr;
            }
            set { 
                this._other_rev_info = new DerSequence(value);
            }
        }

		public static RevocationInfoArchival GetInstance(Object obj)
		{
			// Null and existing instances are returned as they are, and only a raw sequence is
			// parsed.
			if (obj == null || obj is RevocationInfoArchival)
			{
                return (RevocationInfoArchival)obj;
			}

            if (obj is Asn1Sequence)
			{
                return new RevocationInfoArchival((Asn1Sequence)obj);
			}
			throw new ArgumentException("unknown object in factory");
		}

		/// <summary>
		/// Reads one object from the stream, and anything other than a sequence fails the cast.
		/// </summary>
		public RevocationInfoArchival(Asn1InputStream aIn) : this((Asn1Sequence)aIn.ReadObject()) {}

		public RevocationInfoArchival(byte[] derBytes) : this(new Asn1InputStream(derBytes)) {}

		public override Asn1Object ToAsn1Object()
		{
            // An instance with nothing set encodes as an empty sequence, and one holding only OCSP
            // responses encodes as SEQUENCE { [1] SEQUENCE { ... } }.
            Asn1EncodableVector v = new Asn1EncodableVector();

            if (this._crls != null)
            {
                v.Add(new DerTaggedObject(true, 0, this._crls));
            }

            if (this._ocsp_responses != null)
            {
                v.Add(new DerTaggedObject(true, 1, this._ocsp_responses));
            }
            if (this._other_rev_info != null)
            {
                v.Add(new DerTaggedObject(true, 2, this._other_rev_info));
            }
			return new DerSequence(v);
		}
    }
}
