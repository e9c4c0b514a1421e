namespace ClientCommon.PacketData
{
	public class PDLimitedProductSellCount
	{
		public int productId;
		public int count;
	}
}
