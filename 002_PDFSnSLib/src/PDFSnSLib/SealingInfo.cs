/*
 * Holds the Sealer that is linked with a sealing operation.
 */
namespace PDFSnSLib
{
	public class SealingInfo
	{
		public Sealer Sealer
		{
			get;
			set;
		}
	}
}
