/*
 * Sell count of one limited product, keyed by productId.
 */
namespace ClientCommon.PacketData
{
	public class PDLimitedProductSellCount
	{
		public int count;
		public int productId;
	}
}
