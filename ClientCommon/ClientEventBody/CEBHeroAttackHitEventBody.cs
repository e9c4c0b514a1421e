/*
 * Event body holding int hero and attacker ids, an auto-battle flag and a long monster instance
 * id.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBHeroAttackHitEventBody : Body
	{
		public int accountHeroId;
		public int attackerId;
		public bool isAutoBattle;
		public long monsterInstanceId;
	}
}
