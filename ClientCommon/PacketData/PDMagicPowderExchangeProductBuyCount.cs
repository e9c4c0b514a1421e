namespace ClientCommon.PacketData
{
	public class PDMagicPowderExchangeProductBuyCount
	{
	}
}
