/*
 * Boss annihilation fail body with fame point and gold rewards.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationFailEventBody : Body
	{
		public int rewardFamePoint;
		public int rewardOwnGold;
	}
}
