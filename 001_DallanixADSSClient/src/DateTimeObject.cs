using System;

namespace Dallanix.ADSS.Client
{
	public class DateTimeObject
	{
		#region Members

		private DateTime _dateTime;
		#endregion Members
		#region Properties

		///<summary>
		///DateTime property returns the DateTime object
		///</summary>
		public DateTime DateTime 
		{
			get {return _dateTime;}
			set {_dateTime = value;}
		}
		#endregion Properties
		#region Functions
		/// <summary>
		/// The value starts at local time, not UTC.
		/// </summary>
		public DateTimeObject()
		{
			//Initalize to current Date and Time
			_dateTime=DateTime.Now;
		}
		#endregion Functions
	}
}
