/*
 * Pairs a hero snapshot with int exp and gold rewards.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBStoryDungeonFailEventBody : Body
	{
		public PDAccountHero accountHero;
		public int rewardExp;
		public int rewardOwnGold;
	}
}
