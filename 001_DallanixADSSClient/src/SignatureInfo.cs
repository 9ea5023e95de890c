using System;
using System.Collections;

namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Class SignatureInfo defines properties such as Base64Signature, signerInfoType 
	/// and methods to serialize the content of class to xml document and to parse the xmldocument
	/// to SignatureInfo class object. It also provides methods for getting and adding content types.
	/// All optional and mandatory fields required by ADSS Signging server to create signature on the 
	/// supplied document, hash or signature can be set by using these classes.
	/// </summary>
	public class SignatureInfo
	{
		//Define Enumeration of different types of SignedDocument.
		public enum SignedDocumentTypeEnum {	PDF, XML, PKCS7, CMS,
												/// <summary>
												/// The order of members sets their integer values, so
												/// reordering changes any values that were cast or
												/// stored.
												/// </summary>
												SMIME, Other	};

		//Define Enumeration of multi signature formats.
		public enum MultiSignatureFormatEnum
		{
			/// <summary>
			/// Other is used as the default for this field.
			/// </summary>
			A, B, C, Other
		};

		//Define Enumeration of different types of signature.
		public enum SignatureTypeEnum { Base64Value,XML,OTHER};

		//Define Enumeration of different types of signerinfo.
		public enum SignerInfoTypeEnum { Certificate,IssuerAndSerialNumber, RetrievalMethod};

		
		//Define member variable for SignatureID.
		private string m_SignatureID = "";

		//Define member variable for SignedDocumentType.
		private SignedDocumentTypeEnum m_SignedDocumentType = SignedDocumentTypeEnum.Other;

		//Define member variable for MultiSignatureFormat.
		private MultiSignatureFormatEnum m_MultiSignatureFormat = MultiSignatureFormatEnum.Other;

		//Define member variable for SignatureType.
		private SignatureTypeEnum m_SignatureType = SignatureTypeEnum.OTHER;

		//Define member variable for XMLSignature.
		private string m_XMLSignature ="";

		//Define member variable for Base64Signature.
		private string m_Base64Signature;

		//Define member variable for certificates.
		private ArrayList m_certificates = new ArrayList();

		//Define member variable for SignerInfoType.
		private SignerInfoTypeEnum m_SignerInfoType;

		//Define member variable for respondWith.
		private ArrayList m_RespondWith = new ArrayList();

		//Define member variable for HashAlgo.
		private string m_HashAlgo = "";

		//Define member variable for HashInfo(Hash of Content).
		private string m_ContentHashInfo;

		//Define member variable for HistoricalValidationTimeInstant.
		private System.DateTime m_HistoricalValidationTimeInstant;

		/// <summary>
		/// Constuctor of SignatureInfo with signatureId as attribute.
		/// </summary>
		/// <param name="signatureID">string containing SignatureId.</param>
		public SignatureInfo(string signatureID)
		{
			// Everything else keeps its defaults: Other or OTHER for the enums, Certificate for
			// SignerInfoType, and DateTime.MinValue for the time.
			m_SignatureID = signatureID;
		}
	

		/// <summary>
		/// Get/Set HashAlgorithm.
		/// </summary>
		public string HashAlgorithm
		{
			set { m_HashAlgo = value;}
			get { return m_HashAlgo; }
		}

		/// <summary>
		/// Get/Set HashInfo.
		/// </summary>
		public string HashInfo
		{
			set { m_ContentHashInfo = value;}
			get { return m_ContentHashInfo; }
		}

		/// <summary>
		/// Get/Set HistoricalValidationTimeInstant.
		/// </summary>
		public System.DateTime HistoricalValidationTimeInstant
		{
			set { m_HistoricalValidationTimeInstant = value;}
			get { return m_HistoricalValidationTimeInstant; }
		}


		/// <summary>
		/// Get/Set SignatureID.
		/// </summary>
		public string SignatureID
		{
			get
			{
				return m_SignatureID;
			}
			set
			{
				m_SignatureID = value;
			}
		}

		/// <summary>
		/// Get/Set SignedDocumentType.
		/// </summary>
		public SignedDocumentTypeEnum SignedDocumentType
		{
			get
			{
				return m_SignedDocumentType;
			}
			set
			{
				m_SignedDocumentType =  value;
			}
		}

		
		/// <summary>
		/// Get/Set MultiSignatureFormat.
		/// </summary>
		public MultiSignatureFormatEnum MultiSignatureFormat
		{
			get
			{
				return m_MultiSignatureFormat;
			}
			set
			{
				m_MultiSignatureFormat =  value;
			}
		}

		/// <summary>
		/// Get/Set SignatureType.
		/// </summary>
		public SignatureTypeEnum SignatureType
		{
			get
			{
				return m_SignatureType;
			}
			set
			{
				m_SignatureType =  value;
			}
		}


		/// <summary>
		/// Get/Set XMLSignature.
		/// </summary>
		public string XMLSignature
		{
			set { m_XMLSignature = value;}
			get { return m_XMLSignature; }
		}

		/// <summary>
		/// Get/Set Base64Signature.
		/// </summary>
		public string Base64Signature
		{
			set { m_Base64Signature = value;}
			get { return m_Base64Signature; }
		}


		/// <summary>
		/// Get/Set SignerInfoType.
		/// </summary>
		public SignerInfoTypeEnum SignerInfoType
		{
			get
			{
				return m_SignerInfoType;
			}
			set
			{
				m_SignerInfoType =  value;
			}
		}

		/// <summary>
		/// method to add Certificate   value To SignatureInfo. 
		/// </summary>
		/// <param name="Base64Certificate">string containing Base64Certificate.</param>
		public void AddCertificate(string Base64Certificate)
		{
			// Certificates are kept in the order added, duplicates included. The list does not
			// check the data.
			m_certificates.Add(Base64Certificate);
		}

		/// <summary>
		/// Get array of certificates from SignatureInfo Class. 
		/// </summary>
		/// <returns>ArrayList containing X509 certificates.</returns>
		public ArrayList GetCertificates()
		{
			return m_certificates;
		}

		/// <summary>
		/// method to add RespondWith value To SignatureInfo. 
		/// </summary>
		/// <param name="RespondWith">string containing RespondWith.</param>
		public void AddRespondWithValue(ADSSUtils.RespondWithEnum RespondWith)
		{
			// The list holds boxed enum values, so readers must cast each entry back to
			// ADSSUtils.RespondWithEnum.
			m_RespondWith.Add(RespondWith);
		}

		/// <summary>
		/// Get array of RespondWith from SignatureInfo. 
		/// </summary>
		/// <returns>ArrayList containing respond with values.</returns>
		public ArrayList GetRespondWithValues()
		{
			// The live list is returned, so changes made through it persist.
			return m_RespondWith;
		}

	}

}
