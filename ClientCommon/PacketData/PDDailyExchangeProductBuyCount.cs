/*
 * Pairs a productId with its buy count for daily exchange products.
 */
namespace ClientCommon.PacketData
{
	public class PDDailyExchangeProductBuyCount
	{
		public int count;
		public int productId;
	}
}
