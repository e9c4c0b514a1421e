/*
 * One essence exchange round: its number, a received flag and its entries.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeRound
	{
		public PDAccountHeroEssenceExchangeRoundEntry[] entries;
		public int no;
		public bool received;
	}
}
