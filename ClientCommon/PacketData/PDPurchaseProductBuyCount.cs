namespace ClientCommon.PacketData
{
	public class PDPurchaseProductBuyCount
	{
		public int productId;
		public int eventCount;
		public int count;
	}
}
