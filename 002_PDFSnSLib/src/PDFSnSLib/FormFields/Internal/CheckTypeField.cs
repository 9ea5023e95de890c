using System.Xml.Serialization;

namespace PDFSnSLib.FormFields.Internal
{
	/// <summary>
	/// Check type field is either CheckBox or RadioButton FormField
	/// </summary>
	public class CheckTypeField : FormField
	{
		#region Implementation

		/// <summary>
		/// Stays null until set, because the constructor assigns nothing.
		/// </summary>
		private string m_GroupName;

		#endregion

		#region Interface

		/// <summary>
		/// Used only for Radio button, all radio buttons in the same group can
		/// help recognize which radio button is where in a
		/// SelectionCombo.
		/// </summary>        
		public string GroupName
		{
			get { return m_GroupName; }
			set { m_GroupName = value; }
		}

		#endregion

        public CheckTypeField()
        {
        }
	}
}
