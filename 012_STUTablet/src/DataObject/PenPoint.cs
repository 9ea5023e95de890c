/*
 * Holds one pen sample: X and Y scaled to LCD pixels, RawX and RawY in tablet units, and pressure
 * and time as the device reported them. The default constructor leaves every field at zero.
 */
namespace STUTablet.DataObject
{
	public class PenPoint
	{
		private int _raw_x;
		private int _raw_y;
		private int _pressure;
		private int _time;
		private int _x;
		private int _y;

		public int RawX
		{
			get { return _raw_x; }
			set { _raw_x = value; }
		}

		public int RawY
		{
			get { return _raw_y; }
			set { _raw_y = value; }
		}

		public int Pressure
		{
			get { return _pressure; }
			set { _pressure = value; }
		}

		public int Time
		{
			get { return _time; }
			set { _time = value; }
		}

		public int X
		{
			get { return _x; }
			set { _x = value; }
		}

		public int Y
		{
			get { return _y; }
			set { _y = value; }
		}

		public PenPoint() { }
		public PenPoint(int x, int y, int pressure, int time, int raw_x, int raw_y)
		{
			_x = x;
			_y = y;
			_pressure = pressure;
			_time = time;
			_raw_x = raw_x;
			_raw_y = raw_y;
		}

		/// <summary>
		/// Copies every field into a new PenPoint, so changing the copy leaves the original alone.
		/// </summary>
		public PenPoint Clone()
		{
			return new PenPoint(_x, _y, _pressure, _time,_raw_x,_raw_y);
		}
	}
}
