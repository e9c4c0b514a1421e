namespace ClientCommon.PacketData
{
	public class PDLimitedProductBuyCount
	{
		public int productId;
		public int count;
	}
}
