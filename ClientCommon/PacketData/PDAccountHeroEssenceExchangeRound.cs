namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeRound
	{
	}
}
