namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for CertificationProfileAttribute.
	/// </summary>
	public class CertificationProfileAttribute
	{
		/// <summary>
		/// These values are declared in this order, so their integer values depend on it.
		/// Reordering them changes any stored or cast numbers.
		/// </summary>
		public enum AttributeIDEnum {SUBJECT_DN, KEY_SIZE, KEY_TYPE,
			VALIDITY_PERIOD, CA_ALIAS};

		public enum RDNEnum {CN,OU,O,C,L,S,E};

		/// <summary>
		/// Without assignment, AttributeID defaults to SUBJECT_DN and RDN defaults to CN, the first
		/// member of each enum.
		/// </summary>
		AttributeIDEnum  m_AttributeID;
		RDNEnum m_RDN ;
		string m_RDNValue ="";
 
		/// <summary>
		/// Get/Set ProfileAttribute
		/// </summary>
		public AttributeIDEnum AttributeID
		{
			set { m_AttributeID = value;}
			get { return m_AttributeID; }
		}

		/// <summary>
		/// Get/Set RDM
		/// </summary>
		public RDNEnum RDN
		{
			set { m_RDN = value;}
			get { return m_RDN; }
		}

		/// <summary>
		///Get/Set RDM Value 
		/// </summary>
		public string RDNValue
		{
			set { m_RDNValue = value;}
			get { return m_RDNValue; }
		}
	}
}
