/*
 * A text object that holds a rectangle and one of several date layouts. It is used to place the
 * signing date.
 */
using System.Drawing;

namespace PDFSnSLib.Policy
{
	public class SigningDateTextObject : TextObject
	{
		protected SigningDateTextObject.DateFormat dateFormat;

		public SigningDateTextObject.DateFormat Format
		{
			get
			{
				return this.dateFormat;
			}
			set
			{
				this.dateFormat = value;
			}
		}

		/// <summary>
		/// The bounds go into the inherited rect field.
		/// </summary>
		public SigningDateTextObject(RectangleF bounds, SigningDateTextObject.DateFormat format)
		{
			// Because rect is assigned here and not passed to a base constructor, the base's
			// parameterless constructor runs first.
			this.rect = bounds;
			this.dateFormat = format;
		}

		/// <summary>
		/// The REGIONAL_SETTINGS members name system-locale layouts. The others name fixed regional
		/// or ISO-style orders.
		/// </summary>
		public enum DateFormat
		{
			Short_US,
			DATE_TIME_ZONE_EU,
			DATE_TIME_ZONE_US,
			DATE_TIME_YYYY_MM_DD,
			FULL_DAY_DATE_TIME_ZONE,
			DATE_TIME_EU,
			DATE_TIME_US,
			DATE_EU,
			DATE_US,
			REGIONAL_SETTINGS_LONG,
			REGIONAL_SETTINGS_SHORT
		}
	}
}
