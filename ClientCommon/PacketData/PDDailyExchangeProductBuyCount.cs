namespace ClientCommon.PacketData
{
	public class PDDailyExchangeProductBuyCount
	{
	}
}
