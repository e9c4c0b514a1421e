namespace ClientCommon.PacketData
{
	public class PDLimitedProductBuyCount
	{
	}
}
