namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeRound
	{
		public int no;
		public bool received;
		public PDAccountHeroEssenceExchangeRoundEntry[] entries;
	}
}
