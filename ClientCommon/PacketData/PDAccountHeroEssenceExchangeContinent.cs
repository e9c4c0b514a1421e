namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeContinent
	{
		public int continentId;
		public int turn;
		public float turnRemainingTime;
		public PDAccountHeroEssenceExchangeRound round;
	}
}
