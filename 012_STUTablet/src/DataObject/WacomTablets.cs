/*
 * One device entry found by listTablets: vendor id, product id and uid, copied from the native
 * struct.
 */
namespace STUTablet.DataObject
{
	public class WacomTablets
	{
		private int _vendorid;
		private int _productid;
		private int _uid;

		public int VendorId
		{
			get { return _vendorid; }
			set { _vendorid = value; }
		}

		public int ProductId
		{
			get { return _productid; }
			set { _productid = value; }
		}

		public int Uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

	}
}
