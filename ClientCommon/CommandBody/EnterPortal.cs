/*
 * Request names a portalId; the reply lists heroes, drop objects, monsters and statues, with
 * myAccountHero sent apart from accountHeroes.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EnterPortalCommandBody : Body
	{
		public int portalId;
	}

	public class EnterPortalResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDArenaStatue arenaStatue;
		public PDDropObject[] dropObjects;
		public PDGuildBattlefieldStatue guildBattlefieldStatue;
		public PDMonsterInstance[] monsters;
		public PDAccountHero myAccountHero;
	}
}
