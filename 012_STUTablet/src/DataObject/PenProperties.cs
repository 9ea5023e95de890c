/*
 * Pen width and colour values as read back from the device.
 */
namespace STUTablet.DataObject
{
	public class PenProperties
	{
		private int _width;
		private int _colour;

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public int Colour
		{
			get { return _colour; }
			set { _colour = value; }
		}
	}
}
