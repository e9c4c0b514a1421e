/*
 * Hero essence exchange progress for one continent: current round, turn and float turn time left.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeContinent
	{
		public int continentId;
		public PDAccountHeroEssenceExchangeRound round;
		public int turn;
		public float turnRemainingTime;
	}
}
