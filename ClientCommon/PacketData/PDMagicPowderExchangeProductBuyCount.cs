/*
 * Buy count of one magic powder exchange product, by productId.
 */
namespace ClientCommon.PacketData
{
	public class PDMagicPowderExchangeProductBuyCount
	{
		public int count;
		public int productId;
	}
}
