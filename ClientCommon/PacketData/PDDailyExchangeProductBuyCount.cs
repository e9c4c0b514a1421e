namespace ClientCommon.PacketData
{
	public class PDDailyExchangeProductBuyCount
	{
		public int productId;
		public int count;
	}
}
