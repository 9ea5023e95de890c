/*
 * Models an ASN.1 SEQUENCE of up to three optional, explicitly tagged SEQUENCEs: [0] holds CRLs,
 * [1] holds OCSP responses and [2] holds TypeValuePair values. Parsing walks the outer sequence
 * and stores each tagged part in its own field. The typed properties turn those fields into new
 * arrays on every read, and they wrap arrays back into DER sequences on write. ToAsn1Object
 * rebuilds the encoding from whichever fields are set.
 */
using System;
using System.Collections;
using Org.BouncyCastle.Utilities;

namespace Licensing
{
	internal class RevocationValues : Org.BouncyCastle.Asn1.Asn1Encodable
	{
		private Org.BouncyCastle.Asn1.Asn1Sequence crls;

		private Org.BouncyCastle.Asn1.Asn1Sequence ocspResponses;

		private Org.BouncyCastle.Asn1.Asn1Sequence otherRevVals;

		public RevocationValues(Org.BouncyCastle.Asn1.Asn1Sequence sequence)
		{
			IEnumerator enumerator = sequence.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Org.BouncyCastle.Asn1.Asn1Object asn1Object = (Org.BouncyCastle.Asn1.Asn1Object)enumerator.Current;
					// Elements that are not tagged objects are skipped without error. A tag that
					// is seen twice keeps the later value.
					if (!(asn1Object is Org.BouncyCastle.Asn1.Asn1TaggedObject))
					{
						continue;
					}
					Org.BouncyCastle.Asn1.Asn1TaggedObject asn1TaggedObject = (Org.BouncyCastle.Asn1.Asn1TaggedObject)asn1Object;
					switch (asn1TaggedObject.TagNo)
					{
						case 0:
						{
							// Passing true means explicit tagging, where the tagged object wraps a
							// complete SEQUENCE. This matches the DerTaggedObject(true, ...) used
							// by ToAsn1Object.
							this.crls = Org.BouncyCastle.Asn1.Asn1Sequence.GetInstance(asn1TaggedObject, true);
							continue;
						}
						case 1:
						{
							this.ocspResponses = Org.BouncyCastle.Asn1.Asn1Sequence.GetInstance(asn1TaggedObject, true);
							continue;
						}
						case 2:
						{
							this.otherRevVals = Org.BouncyCastle.Asn1.Asn1Sequence.GetInstance(asn1TaggedObject, true);
							continue;
						}
						default:
						{
							// Any tag number other than 0, 1 or 2 stops parsing with an
							// ArgumentException.
							throw new ArgumentException("!\0%&\u001b=4%=\u001d" + asn1TaggedObject.TagNo);
						}
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
		}

		/// <summary>
		/// A default instance has all three parts null and encodes as an empty SEQUENCE.
		/// </summary>
		public RevocationValues()
		{
		}

		public RevocationValues(Org.BouncyCastle.Asn1.X509.CertificateList[] certificateLists)
		{
			this.crls = new Org.BouncyCastle.Asn1.DerSequence(certificateLists);
		}

		public RevocationValues(Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] responses)
		{
			this.ocspResponses = new Org.BouncyCastle.Asn1.DerSequence(responses);
		}

		public RevocationValues(TypeValuePair[] values)
		{
			this.otherRevVals = new Org.BouncyCastle.Asn1.DerSequence(values);
		}

		public Org.BouncyCastle.Asn1.X509.CertificateList[] CRLs
		{
			get
			{
				if (this.crls == null)
				{
					return null;
				}
				// Each read builds a new array. Replacing entries in it does not change this
				// object, so changes must go back through the setter.
				Org.BouncyCastle.Asn1.X509.CertificateList[] certificateListArray = new Org.BouncyCastle.Asn1.X509.CertificateList[this.crls.Count];
				for (int i = 0; i < (int)certificateListArray.Length; i++)
				{
					certificateListArray[i] = Org.BouncyCastle.Asn1.X509.CertificateList.GetInstance(this.crls[i]);
				}
				return certificateListArray;
			}
			set
			{
				this.crls = new Org.BouncyCastle.Asn1.DerSequence(value);
			}
		}

		public Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] OCSPResponses
		{
			get
			{
				if (this.ocspResponses == null)
				{
					return null;
				}
				Org.BouncyCastle.Asn1.Ocsp.OcspResponse[] ocspResponse = new Org.BouncyCastle.Asn1.Ocsp.OcspResponse[this.ocspResponses.Count];
				for (int i = 0; i < (int)ocspResponse.Length; i++)
				{
					ocspResponse[i] = Org.BouncyCastle.Asn1.Ocsp.OcspResponse.GetInstance(this.ocspResponses[i]);
				}
				return ocspResponse;
			}
			set
			{
				this.ocspResponses = new Org.BouncyCastle.Asn1.DerSequence(value);
			}
		}

		public TypeValuePair[] OtherRevVals
		{
			get
			{
				if (this.otherRevVals == null)
				{
					return null;
				}
				TypeValuePair[] valueArray = new TypeValuePair[this.otherRevVals.Count];
				for (int i = 0; i < (int)valueArray.Length; i++)
				{
					valueArray[i] = TypeValuePair.GetInstance(this.otherRevVals[i]);
				}
				return valueArray;
			}
			set
			{
				this.otherRevVals = new Org.BouncyCastle.Asn1.DerSequence(value);
			}
		}

		/// <summary>
		/// Null and existing instances are returned unchanged, and an Asn1Sequence is parsed.
		/// Anything else raises an ArgumentException.
		/// </summary>
		public static RevocationValues GetInstance(object obj)
		{
			if (obj == null || obj is RevocationValues)
			{
				return (RevocationValues)obj;
			}
			if (!(obj is Org.BouncyCastle.Asn1.Asn1Sequence))
			{
				throw new ArgumentException(")%%#a$  &+@");
			}
			return new RevocationValues((Org.BouncyCastle.Asn1.Asn1Sequence)obj);
		}

		/// <summary>
		/// The first object in the stream must be a SEQUENCE, otherwise the cast throws an
		/// InvalidCastException.
		/// </summary>
		public RevocationValues(Org.BouncyCastle.Asn1.Asn1InputStream aInput) : this((Org.BouncyCastle.Asn1.Asn1Sequence)aInput.ReadObject())
		{
		}

		public RevocationValues(byte[] encoded) : this(new Org.BouncyCastle.Asn1.Asn1InputStream(encoded))
		{
		}

		public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object()
		{
			Org.BouncyCastle.Asn1.Asn1EncodableVector asn1EncodableVector = new Org.BouncyCastle.Asn1.Asn1EncodableVector(new Org.BouncyCastle.Asn1.Asn1Encodable[] {  });
			// Parts are emitted in tag order 0, 1, 2 and absent ones are left out. For example, an
			// object with only OCSP responses encodes as SEQUENCE { [1] SEQUENCE { ... } }.
			if (this.crls != null)
			{
				asn1EncodableVector.Add(new Org.BouncyCastle.Asn1.Asn1Encodable[] { new Org.BouncyCastle.Asn1.DerTaggedObject(true, 0, this.crls) });
			}
			if (this.ocspResponses != null)
			{
				asn1EncodableVector.Add(new Org.BouncyCastle.Asn1.Asn1Encodable[] { new Org.BouncyCastle.Asn1.DerTaggedObject(true, 1, this.ocspResponses) });
			}
			if (this.otherRevVals != null)
			{
				asn1EncodableVector.Add(new Org.BouncyCastle.Asn1.Asn1Encodable[] { new Org.BouncyCastle.Asn1.DerTaggedObject(true, 2, this.otherRevVals) });
			}
			return new Org.BouncyCastle.Asn1.DerSequence(asn1EncodableVector);
		}
	}
}
