namespace ClientCommon.PacketData
{
	public class PDLimitedProductSellCount
	{
	}
}
