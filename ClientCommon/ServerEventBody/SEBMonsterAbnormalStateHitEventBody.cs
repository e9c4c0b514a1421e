/*
 * Reports abnormal state damage on a monster: the attacker, damage, hpDamage, hp, hero killer and
 * monster id.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterAbnormalStateHitEventBody : Body
	{
		public PDAttacker attacker;
		public int damage;
		public int hp;
		public int hpDamage;
		public PDHeroKiller killer;
		public long monsterInstanceId;
	}
}
