/*
 * Pairs a hero snapshot with an int exp reward.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBExpDungeonFailEventBody : Body
	{
		public PDAccountHero accountHero;
		public int rewardExp;
	}
}
