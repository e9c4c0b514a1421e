namespace ClientCommon.PacketData
{
	public class PDPickPointExchangeProductBuyCount
	{
	}
}
