/*
 * Buy count of one limited product, keyed by productId.
 */
namespace ClientCommon.PacketData
{
	public class PDLimitedProductBuyCount
	{
		public int count;
		public int productId;
	}
}
