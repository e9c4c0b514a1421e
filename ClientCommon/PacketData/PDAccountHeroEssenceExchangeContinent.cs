namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeContinent
	{
	}
}
