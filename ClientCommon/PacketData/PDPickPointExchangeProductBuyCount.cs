/*
 * Buy count of one pick point exchange product, by productId.
 */
namespace ClientCommon.PacketData
{
	public class PDPickPointExchangeProductBuyCount
	{
		public int count;
		public int productId;
	}
}
