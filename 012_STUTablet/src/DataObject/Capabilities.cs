/*
 * Holds the device ranges reported at connection: the pen coordinate maxima, the maximum pressure
 * and the LCD size in pixels. The control uses these values to scale pen coordinates to LCD pixels
 * and to size rendered images.
 */
using System.Text;

namespace STUTablet.DataObject
{
	public class Capabilities
	{
		private int _max_x;
		private int _max_y;
		private int _maxPress;
		private int _lcdWidth;
		private int _lcdHeight;

		public int MaxX
		{
			get { return _max_x; }
			set { _max_x = value; }
		}

		public int MaxY
		{
			get { return _max_y; }
			set { _max_y = value; }
		}

		public int MaxPress
		{
			get { return _maxPress; }
			set { _maxPress = value; }
		}

		public int LCDWidth
		{
			get { return _lcdWidth; }
			set { _lcdWidth = value; }
		}

		public int LCDHeight
		{
			get { return _lcdHeight; }
			set { _lcdHeight = value; }
		}

		/// <summary>
		/// Formats every field as name=value, separated by spaces, for the connection log.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("_max_x=" + _max_x);
			sb.Append(" _max_y=" + _max_y);
			sb.Append(" _maxPress=" + _maxPress);
			sb.Append(" _lcdWidth=" + _lcdWidth);
			sb.Append(" _lcdHeight=" + _lcdHeight);
			return sb.ToString();
		}

	}
}
