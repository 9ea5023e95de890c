/*
 * Wraps a point list as the root object for XML signature serialisation.
 */
namespace STUTablet.DataObject
{
	public class SignatureData
	{
		private PenPointList _points;

		public PenPointList Points
		{
			get { return _points; }
			set { _points = value; }
		}
	}
}
