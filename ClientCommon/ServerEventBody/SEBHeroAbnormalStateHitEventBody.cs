/*
 * Reports the hit hero id, the attacker, damage and hpDamage, the remaining hp and a killer
 * record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroAbnormalStateHitEventBody : Body
	{
		public int accountHeroId;
		public PDAttacker attacker;
		public int damage;
		public int hp;
		public int hpDamage;
		public PDKiller killer;
	}
}
