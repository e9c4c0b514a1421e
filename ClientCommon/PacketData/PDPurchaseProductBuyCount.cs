/*
 * A product's buy count, with a separate eventCount.
 */
namespace ClientCommon.PacketData
{
	public class PDPurchaseProductBuyCount
	{
		public int count;
		public int eventCount;
		public int productId;
	}
}
