using System.Collections.Generic;

namespace PDFSnSLib.Policy
{
	/// <summary>
	/// The date formats that a date field of a signature appearance names, in the order ConvertUtils reads them
	/// </summary>
	public static class DateFormatLookup
	{
		public static readonly Dictionary<string, int> Entries = new Dictionary<string, int>
		{
			{ "DATE_TIME_ZONE_EU", 0 }, { "DATE_TIME_ZONE_US", 1 }, { "FULL_DAY_DATE_TIME_ZONE", 2 },
			{ "DATE_TIME_EU", 3 }, { "DATE_TIME_US", 4 }, { "DATE_EU", 5 }, { "DATE_US", 6 },
			{ "REGIONAL_SETTINGS_LONG", 7 }, { "REGIONAL_SETTINGS_SHORT", 8 }, { "DATE_TIME_YYYY_MM_DD", 9 }
		};
	}
}
