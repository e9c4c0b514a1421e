/*
 * Empty command; the response returns monster damage entries, the caller's hero, other heroes and
 * monster instances.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BossAnnihilationEnterCommandBody : Body
	{
	}

	public class BossAnnihilationEnterResponseBody : Body
	{
		public PDMonsterDamage[] monsterDamages;
		public PDAccountHero myAccountHero;
		public PDAccountHero[] accountHeroes;
		public PDMonsterInstance[] monsters;
	}
}
