/*
 * Plain holder for one response item's values and an ordered list of certificate strings; nothing
 * here parses or checks them.
 */
using System.Collections;
namespace Dallanix.ADSS.Client
{
	/// <summary>
	/// Summary description for ResponseItem.
	/// </summary>
	public class ResponseItem
	{
		#region "Private Member"
		private string _ID;
		private int _IntValue;
		/// <summary>
		/// Value, Base64Val and ItemValueType start as empty strings, while ID and StringValue
		/// start null and IntValue starts at zero.
		/// </summary>
		private string _Value="";
		private string _Base64Value="";
		private string _StringValue;
		private ArrayList _Certificate;
		private string _ValueType="";
		#endregion

		#region "Constructors"
		public ResponseItem()
		{
			this._Certificate = new ArrayList();
		}
		#endregion

		#region "Public Properties"
		public string ID
		{
			set
			{
				this._ID = value;
			}
			get
			{
				return this._ID;
			}
		}
		
		public int IntValue
		{
			set
			{
				this._IntValue = value;
			}
			get
			{
				return this._IntValue;
			}
		}
		
		public string Value
		{
			set
			{
				this._Value = value;
			}
			get
			{
				return this._Value;
			}
		}
		
		public string Base64Val
		{
			set
			{
				this._Base64Value = value;
			}
			get
			{
				return this._Base64Value;
			}
		}
		public string StringValue
		{
			set
			{
				this._StringValue = value;
			}
			get
			{
				return this._StringValue;
			}
		}
		#endregion

		#region "Public Methods"
		/// <summary>
		/// Returns the live list, so changes made through it or through AddCertificateIntoChain are
		/// seen by every holder.
		/// </summary>
		public ArrayList GetCertificatesChain()
		{
			return this._Certificate;
		}
		
		public void AddCertificateIntoChain(string certificate)
		{
			// Certificates are kept in the order added, with duplicates allowed.
			this._Certificate.Add(certificate);
		}

		public string ItemValueType
		{
			set{this._ValueType = value;}
			get{return this._ValueType;}
		}
		#endregion
	}
}
